/*
 * Pairs each filter value with a bool switch, one for diameter and one for Fy, and adds CopyFrom.
 */
using Business.Interfaces;
using System.Diagnostics.CodeAnalysis;
using Common.Utils;

namespace Business.Durability.Anchor
{
    public interface IFilterAnchor
    {
        IFilterAnchor CopyFrom();

        bool FilterOnDiameter { get; set; }
        double FilterDiameter { get; set; }
        bool FilterOnFy { get; set; }
        double FilterFy { get; set; }
    }
}
