/*
 * Checks a bolt under allowable stress design using only its threaded section, unlike the anchor
 * variant, which also limits the shaft section.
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

namespace Kernel.Durability.Anchoring.ASD
{
    public class BoltAsdoAsdCheck : AbstractAsdoAsdCheck, IBoltAsdoAsdCheck
    {
        #region ctor
        public BoltAsdoAsdCheck(IDurabilityScenario scenario, IAnchorage anchorage, IAnchorFixationContext anchorFixationContext, ISheetSection sheetSection, IGammaFactors gammaFactors, IAnchorSfFactors sfFactors) : base(scenario, anchorage, anchorFixationContext, sheetSection, gammaFactors, sfFactors)
        {
        }
        #endregion

        public override double AllowableWorkingLoad
        {
            get
            {
                return AllowableWorkingLoadInThreadSection;
            }
        }

        /// <summary>
        /// The per-bolt ULS reaction. A zero value makes the check not needed, and Valid passes
        /// while it does not exceed the thread section load.
        /// </summary>
        public override double WorkingLoad => ReactionUlsPerBolt;
        public override bool Needed => WorkingLoad != 0;
        public override bool Valid => WorkingLoad <= AllowableWorkingLoad;
    }
}
