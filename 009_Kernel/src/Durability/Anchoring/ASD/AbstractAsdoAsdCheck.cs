/*
 * Computes the threaded-section capacity shared by the anchor and bolt checks that derive from it.
 * The steel yield stress is divided by the thread safety factor, and the resulting allowable
 * stress is multiplied by the reduced area AsRed to give a load.
 */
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
    public abstract class AbstractAsdoAsdCheck : AbstractAsdAnchorFixationCheck, IAbstractAsdoAsdCheck
    {
        public AbstractAsdoAsdCheck(IDurabilityScenario scenario, IAnchorage anchorage, IAnchorFixationContext anchorFixationContext, ISheetSection sheetSection, IGammaFactors gammaFactors, IAnchorSfFactors sfFactors) : base(scenario, anchorage, anchorFixationContext, sheetSection, gammaFactors, sfFactors)
        {
        }

        // 11.4.2.3.4.6 Profili – verifica delle sezioni filettate
        public double AllowableStressInThreadSection
        {
            get
            {
                // When the anchorage asks for a seismic check, the allowable stress is scaled by
                // Constants.ASDSismicalValue; otherwise it is used unscaled.
                if (Anchorage.SismicalCheck)
                {
                    return AnchorFixationContext.AnchorFixation.Fy / SfFactors.SfAsdoThread * Constants.ASDSismicalValue;
                }

                return AnchorFixationContext.AnchorFixation.Fy / SfFactors.SfAsdoThread;
            }
        }

        public double AllowableWorkingLoadInThreadSection
        {
            get => AllowableStressInThreadSection * AnchorFixationContext.AsRed;
        }
    }
}
