/*
 * Sheet-pile check at an anchor point whose design force is the reaction per bolt rather than per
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
    public class EccentricSheetPileBoltAtAnchorPointCheck : AbstractEccentricSheetPileAnchorageItemsCheck,
        IEccentricSheetPileBoltAtAnchorPointCheck
    {
        protected IDurabilityScenario _durabilityScenario;

        #region Constructor
        public EccentricSheetPileBoltAtAnchorPointCheck(IDurabilityScenario durabilityScenario,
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
        /// AnchorUtilities gives the per-bolt reaction from the head wall's main picker section and
        /// eccentric case; unlike the per-system variant, no waling flag is passed.
        /// </summary>
        public override double Fed
        {
            get
            {
                return AnchorUtilities.ReactionUlsHorizontalPerBolt(_durabilityScenario, Anchorage,
                                                           _durabilityScenario.HeadWall.MainPicker.SheetSection,
                                                           Anchorage.HeadWallParameters.EccentricCase);
            }
        }
        #endregion
    }
}
