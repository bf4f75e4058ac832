/*
 * Eccentric plate check for a bolted fixation. Everything comes from AbstractEccentricPlateCheck
 * except the design force, which is taken per bolt rather than per anchor.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eccentric.PlatesChecks.Interfaces;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks;
using Kernel.Durability.Anchoring.Shared;

namespace Kernel.Durability.Anchoring.Eccentric.PlatesChecks
{
    public class EccentricPlateBoltCheck :AbstractEccentricPlateCheck, IEccentricPlateBoltCheck
    {
        public EccentricPlateBoltCheck(IDurabilityScenario durabilityScenario, ISheetSection sheetSection, IAnchorage anchorage, IWallAnchorParameters wallAnchorParameters, IAnchorFixationContext anchorFixationContext, IPlate plate, EnumCasePlate casePlate, IGammaFactors gammaFactors)
            : base(durabilityScenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, casePlate, gammaFactors)
        {
        }

        public override double Fed
        {
            get
            {
                // Uses the head wall's main-picker sheet section and the anchorage's own
                // HeadWallParameters.EccentricCase, whereas the anchor plate variants use
                // WallAnchorParameters.EurocodeCase.
                return AnchorUtilities.ReactionUlsHorizontalPerBolt(_durabilityScenario, Anchorage, _durabilityScenario.HeadWall.MainPicker.SheetSection, Anchorage.HeadWallParameters.EccentricCase);
            }
        }
    }
}
