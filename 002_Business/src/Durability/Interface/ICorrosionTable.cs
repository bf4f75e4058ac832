/*
 * A named corrosion table holding its lines and a list of int Years, with CopyFrom.
 */
using Business.Interfaces;
using Common.Enums;
using Common.Language;
using System.Collections.Generic;
using Common.Utils;

namespace Business.Durability.Interface
{
    public interface ICorrosionTable
    {
        ICorrosionTable CopyFrom();

        string Name { get; set; }

        List<ICorrosionTableLine> Lines { get; set; }

        List<int> Years { get; set; }
    }
}
