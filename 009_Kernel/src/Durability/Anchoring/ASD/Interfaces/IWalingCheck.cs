/*
 * Contract for the waling check. It covers spacing limits, the horizontal ULS reaction per metre,
 * applied and allowable bending, the seismic factor, section design values and an Errors list.
 */
using System.Collections.Generic;
using Business.Durability.Anchor;
using Business.Shared;

namespace Kernel.Durability.Anchoring.ASD.Interfaces
{
    public interface IWalingCheck : ICheck
    {
        IAnchorage Anchorage { get; }
        IWalingContext WalingContext { get; }
        double SMin { get; }
        /// <summary>
        /// Takes the back-plate and bolt flags, so the maximum spacing can differ for each
        /// configuration.
        /// </summary>
        double SMax(bool hasBackPlate, bool hasBolt);
        double ReactionUlsHorizontalPerMeter { get; }
        double BendingApplied { get; }
        double SeismicFactor { get; }
        double AllowableStress { get; }
        double SectionModulusDesignValue { get; }
        double SectionAreaDesignValue { get; }
        double BendingAllowable { get; }
        List<string> Errors { get; }
    }
}
