/*
 * Feeds the Torrevan net area check with the axial ULS reaction per anchor; the allowable load,
 * Needed and Valid all come from the Torrevan base.
 */
using Kernel.Durability.Anchoring.ASD;
using Kernel.Durability.Anchoring.ASD.Interfaces;
using Business.Durability.Interface;
using Business.Durability.Anchor;
using Business.Shared.Interface;

namespace Kernel.Durability.Anchoring.ASD
{
    /// <summary>
    /// Anchor variant of the Torrevan check, loaded by the axial reaction per anchor.
    /// </summary>
    public class AnchorTorrevanAsdCheck : AbstractTorrevanAsdCheck, IAnchorTorrevanAsdCheck
    {
        #region ctor
        public AnchorTorrevanAsdCheck(IDurabilityScenario scenario, IAnchorage anchorage, IAnchorFixationContext anchorFixationContext, ISheetSection sheetSection, IGammaFactors gammaFactors, IAnchorSfFactors sfFactors) : base(scenario, anchorage, anchorFixationContext, sheetSection, gammaFactors, sfFactors)
        {
        }

        #endregion

        /// <summary>
        /// Uses the same source as the Asdo anchor check, so both fixation types are tested against
        /// the same load.
        /// </summary>
        public override double WorkingLoad => ReactionAxialUlsPerAnchor;
    }
}
