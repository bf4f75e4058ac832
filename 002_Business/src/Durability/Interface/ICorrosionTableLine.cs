/*
 * One table row: a Surroundings label and a list of int-to-double value pairs.
 */
using Common.Utils;
using System.Collections.Generic;

namespace Business.Durability.Interface
{
    public interface ICorrosionTableLine
    {
        ICorrosionTableLine CopyFrom();

        string Surroundings { get; set; }

        List<Pair<int, double>> Values { get; set; }
    }
}
