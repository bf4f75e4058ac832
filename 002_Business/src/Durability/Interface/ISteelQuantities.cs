/*
 * Two settable lengths, LWall and LSsp, with CopyFrom.
 */
using System.Diagnostics.CodeAnalysis;
using Common.Language;

namespace Business.Durability.Interface
{
    public interface ISteelQuantities
    {
        ISteelQuantities CopyFrom();

        double LWall { get; set; }

        double LSsp { get; set; }
    }
}
