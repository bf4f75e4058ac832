/*
 * Runs the Torrevan net area check for a bolt. The allowable load, Needed and Valid come from the
 * Torrevan base, and only the load source changes.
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
    /// <summary>
    /// Bolt variant of the Torrevan check; only the working load differs, taken per bolt.
    /// </summary>
    public class BoltTorrevanAsdCheck : AbstractTorrevanAsdCheck, IBoltTorrevanAsdCheck
    {
        #region ctor
        public BoltTorrevanAsdCheck(IDurabilityScenario scenario, IAnchorage anchorage, IAnchorFixationContext anchorFixationContext, ISheetSection sheetSection, IGammaFactors gammaFactors, IAnchorSfFactors sfFactors) : base(scenario, anchorage, anchorFixationContext, sheetSection, gammaFactors, sfFactors)
        {
        }
        #endregion

        /// <summary>
        /// Uses the per-bolt ULS reaction, where the anchor variant uses the axial reaction per
        /// anchor.
        /// </summary>
        public override double WorkingLoad => ReactionUlsPerBolt;

    }
}
