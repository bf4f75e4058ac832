/*
 * Plate check for an anchor fixation: the plate case comes from the wall's eccentric case, and the
 * design force is the horizontal ULS reaction per system.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eccentric.PlatesChecks.Interfaces;
using Kernel.Durability.Anchoring.Shared;
namespace Kernel.Durability.Anchoring.Eccentric.PlatesChecks
{
    public class EccentricPlateAnchorCheck : AbstractEccentricPlateCheck, IEccentricPlateAnchorCheck
    {
        #region Constructor
        /// <summary>
        /// wallAnchorParameters is dereferenced in the base call to read InternalCase, so it must
        /// be non-null before any other setup runs.
        /// </summary>
        public EccentricPlateAnchorCheck(IDurabilityScenario durabilityScenario,
            ISheetSection sheetSection,
                                   IAnchorage anchorage,
                                   IWallAnchorParameters wallAnchorParameters,
                                   IAnchorFixationContext anchorFixationContext,
                                   IPlate plate,
                                   IGammaFactors gammaFactors)
            : base(durabilityScenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, wallAnchorParameters.EccentricCase.InternalCase, gammaFactors)
        {
            _durabilityScenario = durabilityScenario;
        }
        #endregion

        #region Properties


        /// <summary>
        /// AnchorUtilities computes the reaction from the head wall's main picker section, not the
        /// SheetSection given to this check, together with the waling flag of the wall's eccentric
        /// case.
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
