/*
 * Checks an anchor under allowable stress design against both the shaft section and the thread
 * section, and lets the weaker one govern. The working load is the axial ULS reaction per anchor
 * from the base class.
 */
using Kernel.Durability.Anchoring.ASD;
using Business.Durability.Interface;
using Business.Shared;
using System;
using System.Linq;
using Business.Durability.Anchor;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.ASD.Interfaces;
using Common;
using Common.Extensions;
using Common.Enums;
using Common.Configuration;

namespace Kernel.Durability.Anchoring.ASD
{
    public class AnchorAsdoAsdCheck : AbstractAsdoAsdCheck, IAnchorAsdoAsdCheck
    {
        #region ctor
        public AnchorAsdoAsdCheck(IDurabilityScenario scenario, IAnchorage anchorage, IAnchorFixationContext anchorFixationContext, ISheetSection sheetSection, IGammaFactors gammaFactors, IAnchorSfFactors sfFactors) : base(scenario, anchorage, anchorFixationContext, sheetSection, gammaFactors, sfFactors)
        {
        }
        #endregion

        #region Working Load

        // 11.4.2.3.4.5 Profili – verifica delle sezioni di ancoraggio
        public double AllowableStressInTheShaftSection
        {
            get
            {
                // The seismic case scales the shaft allowable stress by the same constant that the
                // thread section uses.
                if (Anchorage.SismicalCheck)
                {
                    return AnchorFixationContext.AnchorFixation.Fy / SfFactors.SfAsdoShaft * Constants.ASDSismicalValue;
                }
                return AnchorFixationContext.AnchorFixation.Fy / SfFactors.SfAsdoShaft;
            }
        }

        public double AllowableWorkingLoadInShaftSection
        {
            get => AllowableStressInTheShaftSection * AnchorFixationContext.AgRed;
        }
        #endregion

        /// <summary>
        /// Example: Fy 500 with shaft factor 2 and AgRed 10 gives 250 × 10 = 2500; thread factor
        /// 2.5 with AsRed 8 gives 200 × 8 = 1600; the allowable load is 1600.
        /// </summary>
        public override double AllowableWorkingLoad => Math.Min(AllowableWorkingLoadInShaftSection, AllowableWorkingLoadInThreadSection);

        public override double WorkingLoad => ReactionAxialUlsPerAnchor;

        /// <summary>
        /// A zero load skips the check, and a load exactly equal to the allowable still passes.
        /// </summary>
        public override bool Needed => WorkingLoad != 0;
        public override bool Valid => WorkingLoad <= AllowableWorkingLoad;
    }
}
