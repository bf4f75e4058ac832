/*
 * Adds the allowable stress design layer to the anchor fixation checks. The base receives every
 * input except the safety factors, which are kept here for subclasses. Each subclass supplies the
 * allowable working load and the working load that it compares.
 */
using Kernel.Durability.Anchoring.ASD;
using Kernel.Durability.Anchoring.ASD.Interfaces;
using Business.Durability.Interface;
using Business.Shared;
using Business.Durability.Anchor;
using Business.Shared.Interface;
using Common.Extensions;
using Common.Enums;
using Common.Configuration;
using Kernel.Durability.Anchoring.Shared;

namespace Kernel.Durability.Anchoring.ASD
{
    public abstract class AbstractAsdAnchorFixationCheck : AbstractAnchorFixationCheck, IAbstractAsdAnchorFixationCheck
    {
        public AbstractAsdAnchorFixationCheck(IDurabilityScenario scenario, IAnchorage anchorage, IAnchorFixationContext anchorFixationContext, ISheetSection sheetSection, IGammaFactors gammaFactors, IAnchorSfFactors sfFactors) : base(scenario, anchorage, anchorFixationContext, sheetSection, gammaFactors)
        {
            SfFactors = sfFactors;
        }

        public override CalculationMethod CalculationMethod => CalculationMethod.ASD;

        // 11.4.2.3.5 Tiranti di ancoraggio - verifica della resistenza allo SLU delle sezioni critiche del tirante nella configurazione finale

        public abstract double AllowableWorkingLoad { get; }


        /// <summary>
        /// Paired with AllowableWorkingLoad. In the subclasses shown, Valid passes when this is at
        /// most that value, and Needed holds when this is non-zero.
        /// </summary>
        public abstract double WorkingLoad { get; }

        public IAnchorSfFactors SfFactors { get; }
    }
}
