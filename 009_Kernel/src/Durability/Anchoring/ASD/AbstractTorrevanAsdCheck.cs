using Kernel.Durability.Anchoring.ASD;
using Kernel.Durability.Anchoring.ASD.Interfaces;
using Business.Durability.Interface;
using Business.Shared;
using Business.Durability.Anchor;
using Business.Shared.Interface;
using Common;
using Common.Extensions;
using Common.Enums;
using Common.Configuration;

namespace Kernel.Durability.Anchoring.ASD
{
    /// <summary>
    /// ASD check for Torrevan fixations: the working load is compared with the allowable stress on the
    /// reduced net area AsRed.
    /// </summary>
    public abstract class AbstractTorrevanAsdCheck : AbstractAsdAnchorFixationCheck, ITorrevanAsdCheck
    {
        public AbstractTorrevanAsdCheck(IDurabilityScenario scenario, IAnchorage anchorage, IAnchorFixationContext anchorFixationContext, ISheetSection sheetSection, IGammaFactors gammaFactors, IAnchorSfFactors sfFactors) : base(scenario, anchorage, anchorFixationContext, sheetSection, gammaFactors, sfFactors)
        {
        }

        public override CalculationMethod CalculationMethod
        {
            get => CalculationMethod.ASD;
        }


        // 11.4.2.3.5 Tiranti di ancoraggio - verifica della resistenza allo SLU delle sezioni critiche del tirante nella configurazione finale
        public double AllowableStressNetArea
        {
            get
            {
                // The seismic case raises the allowable stress by 15%, e.g. Fy 500 with Sf 2 gives
                // 250, or 287.5 when seismic.
                if (Anchorage.SismicalCheck)
                {
                    return AnchorFixationContext.AnchorFixation.Fy / SfFactors.SfTorrevanNetArea * Constants.ASDSismicalValue;
                }
                return AnchorFixationContext.AnchorFixation.Fy / SfFactors.SfTorrevanNetArea;
            }
        }

        public override double AllowableWorkingLoad
        {
            get => AllowableStressNetArea * AnchorFixationContext.AsRed;
        }

        public override bool Needed => WorkingLoad != 0;
        /// <summary>
        /// Equality passes, so a load exactly at the allowable value is accepted.
        /// </summary>
        public override bool Valid => WorkingLoad <= AllowableWorkingLoad;
    }
}
