/*
 * Computes the Eurocode design resistances of an anchor fixation from the fixation context's
 * reduced areas and steel strengths, each divided by a gamma factor. FtRd is the ULS tensile
 * resistance and Ftser is the serviceability resistance. Derived classes supply the ULS and SLS
 * reactions and the validity flags that compare those reactions against these two values.
 */
using System;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Kernel.Durability.Anchoring.Eurocode.AnchorFixation.Interfaces;
using Kernel.Durability.Anchoring.Shared;


namespace Kernel.Durability.Anchoring.Eurocode
{
    public abstract class AbstractEurocodeAnchorFixationCheck : AbstractAnchorFixationCheck, IAbstractEurocodeAnchorFixationCheck
    {
        public AbstractEurocodeAnchorFixationCheck()
        {
        }

        public AbstractEurocodeAnchorFixationCheck(IDurabilityScenario scenario, IAnchorage anchorage, IAnchorFixationContext anchorFixationContext, ISheetSection sheetSection, IGammaFactors gammaFactors) : base(scenario, anchorage, anchorFixationContext, sheetSection, gammaFactors)
        {
        }


        public override CalculationMethod CalculationMethod => CalculationMethod.EC3;

        /// <summary>
        /// Tension resistance over the reduced stress area: Kt times Fua times AsRed, divided by
        /// Gamma2. For example, Kt 0.9, Fua 800, AsRed 100 and Gamma2 1.25 give 57600.
        /// </summary>
        public double FttRd => AnchorFixationContext.Kt * AnchorFixationContext.AnchorFixation.Fua * AnchorFixationContext.AsRed / GammaFactors.Gamma2;

        public double FtgRd => AnchorFixationContext.AgRed * AnchorFixationContext.AnchorFixation.Fy / GammaFactors.Gamma0;

        /// <summary>
        /// This is the design tensile resistance that UlsValid in derived classes compares against,
        /// and the lower of the two formulas governs.
        /// </summary>
        public double FtRd => Math.Min(FttRd, FtgRd);

        /// <summary>
        /// Uses the smaller of AsRed and AgRed with yield strength Fy over GammaMtser. On a tie
        /// AsRed is taken, which is the same value.
        /// </summary>
        public double Ftser => (AnchorFixationContext.AsRed <= AnchorFixationContext.AgRed ? AnchorFixationContext.AsRed : AnchorFixationContext.AgRed) * AnchorFixationContext.AnchorFixation.Fy / GammaFactors.GammaMtser;

        public abstract double ReactionSLS { get; }

        public abstract double ReactionULS { get; }

        public abstract bool SlsValid { get; }

        public abstract bool UlsValid { get; }

        public abstract bool IsBolt { get; }

    }
}
