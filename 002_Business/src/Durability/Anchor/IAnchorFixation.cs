/*
 * Describes one anchor fixation as a name, an AnchorType and numeric properties, with CopyFrom
 * returning an IAnchorFixation. DiameterInitialEquivalent and AgIni are get-only, so callers
 * cannot set them.
 */
using Business.Durability.Interface;
using Business.Interfaces;
using Common.Enums;
using System.Diagnostics.CodeAnalysis;

namespace Business.Durability.Anchor
{
    public interface IAnchorFixation
    {
        IAnchorFixation CopyFrom();

        string Name { get; set; }

        double Fy { get; set; }

        double Fua { get; set; }

        double UpsetThreadDiameter { get; set; }

        double OptimumShaftDiameter { get; set; }

        double DiameterInitialEquivalent { get; }
        
        double DistA { get; set; }

        double AsIni { get; set; }

        double AgIni { get; }

        /// <summary>
        /// Plate.Refresh and Swivel.Refresh compare this with AnchorType.TORREVAN to choose which
        /// steel grade list the provider returns.
        /// </summary>
        AnchorType AnchorType { get; set; }

        double Tolerance { get; set; }

        double C { get; set; }

        double E { get; set; }
    }
}
