/*
 * Sheet-pile check at an anchor point whose design force is the horizontal ULS reaction per
 * system.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eccentric.SheetPileChecks.Interfaces;
using Kernel.Durability.Anchoring.Shared;

namespace Kernel.Durability.Anchoring.Eccentric.SheetPileChecks
{
    public class EccentricSheetPileAnchorAtAnchorPointCheck : AbstractEccentricSheetPileAnchorageItemsCheck,
        IEccentricSheetPileAnchorAtAnchorPointCheck
    {
        /// <summary>
        /// Kept here because the base class takes no scenario, and Fed reads the head wall from it.
        /// </summary>
        protected IDurabilityScenario _durabilityScenario;

        #region Constructor
        public EccentricSheetPileAnchorAtAnchorPointCheck(IDurabilityScenario durabilityScenario,
                                   ISheetSection sheetSection,
                                   IAnchorage anchorage,
                                   IWallAnchorParameters wallAnchorParameters,
                                   IAnchorFixationContext anchorFixationContext,
                                   double ztopWall,
                                   IGammaFactors gammaFactors)
            : base(sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, ztopWall, gammaFactors)
        {
            _durabilityScenario = durabilityScenario;
        }
        #endregion

        #region Properties


        /// <summary>
        /// Uses the head wall's main picker section and the waling flag of the wall's eccentric
        /// case, the same inputs as the plate anchor check, so both compare the same force.
        /// </summary>
        public override double Fed
        {
            get
            {
                return AnchorUtilities.ReactionUlsHorizontalPerSystem(_durabilityScenario, Anchorage,
                                                           _durabilityScenario.HeadWall.MainPicker.SheetSection,
                                                           Anchorage.HeadWallParameters.EccentricCase,
                                                           WallAnchorParameters.EccentricCase.IsWalingPresent);
            }
        }

        #endregion
    }
}
