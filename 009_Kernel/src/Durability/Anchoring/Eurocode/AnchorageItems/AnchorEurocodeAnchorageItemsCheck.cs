/*
 * Chooses, once at construction, which swivel check and which plate check apply to an anchor, and
 * combines them with a transverse-shear check of the sheet pile into one validity result. When
 * isAnchorWall is true, the checks are tied to the back plate and only the presence of a swivel
 * picks the plate check. Otherwise they use the front plate, and the Eurocode anchoring case,
 * together with the sheet-pile type, picks the plate check. Valid then reads the swivel check, a
 * newly built transverse-shear check and the base class result, in that order, and stops at the
 * first failure.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.Interfaces;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithSwivelPlates;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithStandardPlates;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithStandardPlates.Upiles;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithStandardPlates.Zpiles;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithSwivelPlates.Upiles;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithSwivelPlates.Zpiles;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SheetPileChecks;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SheetPileChecks.Interfaces;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SwivelPlateChecks;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SwivelPlateChecks.Interfaces;
using Kernel.Durability.Anchoring.Eccentric.PlatesChecks;
using Common.Enums;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems
{
    public class AnchorEurocodeAnchorageItemsCheck : AbstractEurocodeAnchorageItemsCheck, IAnchorEurocodeAnchorageItemsCheck
    {
        /// <summary>
        /// isAnchorWall is the only argument not passed on to the base constructor; it decides
        /// whether the checks built here use the back plate or the front plate.
        /// </summary>
        public AnchorEurocodeAnchorageItemsCheck(
            IDurabilityScenario scenario, ISheetSection sheetSection, IAnchorage anchorage, IWallAnchorParameters wallAnchorParameters, IAnchorFixationContext anchorFixationContext, 
            IGammaFactors gammaFactors, IBetaFactors betaFactors, bool isAnchorWall, IWalingSfFactor walingSfFactor) :
            base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, gammaFactors, betaFactors, walingSfFactor)
        {
            
            // In the anchor-wall branch the case switch is never consulted, so every anchoring
            // case gets a Case 76 plate check, either the swivel or the standard one.
            if (isAnchorWall)
            {
                // The swivel check is built whether or not a swivel is present; SwivelCheckNeeded
                // decides later whether its result counts.
                SwivelCheck = new EurocodeSwivelCheck(scenario, sheetSection, Anchorage, WallAnchorParameters, anchorFixationContext, anchorFixationContext.BackPlate, GammaFactors);

                if (WallAnchorParameters.EurocodeCase.IsSwivelPresent)
                    PlateCheck = new Case76SwivelZUpileEurocodePlateCheck(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, anchorFixationContext.BackPlate, GammaFactors);
                else
                    PlateCheck = new Case76StandardZUpileEurocodePlateCheck(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, anchorFixationContext.BackPlate, GammaFactors);
            }
            else
            {
                // The head-wall side builds the same swivel check, but on the front plate.
                SwivelCheck = new EurocodeSwivelCheck(scenario, sheetSection, Anchorage, WallAnchorParameters, anchorFixationContext, anchorFixationContext.FrontPlate, GammaFactors);

                // Only the listed cases assign PlateCheck here; any other case value leaves it
                // untouched by this constructor.
                switch (EurocodeAnchoringCase)
                {
                    // Case 76 uses one plate-check class for Z and U piles alike, unlike cases 74
                    // and 75, which branch on the pile type.
                    case  EnumEurocodeAnchoringCase.Case76:
                        PlateCheck = new Case76StandardZUpileEurocodePlateCheck(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, anchorFixationContext.FrontPlate, GammaFactors);
                        break;
                    case EnumEurocodeAnchoringCase.Case76_Swivel:
                        PlateCheck = new Case76SwivelZUpileEurocodePlateCheck(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, anchorFixationContext.FrontPlate, GammaFactors);
                        break;
                    case EnumEurocodeAnchoringCase.Case74:
                        // A null sheet section makes this comparison false, so the U-pile check is
                        // built.
                        if (sheetSection?.Type == SheetPileType.ZPile)
                            PlateCheck = new Case74AnchorStandardZpileEurocodePlateCheck(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, anchorFixationContext.FrontPlate, GammaFactors);
                        else
                            PlateCheck = new Case74AnchorStandardUpileEurocodePlateCheck(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, anchorFixationContext.FrontPlate, GammaFactors);
                        break;
                    case EnumEurocodeAnchoringCase.Case74_Swivel:
                        if (sheetSection?.Type == SheetPileType.ZPile)
                            PlateCheck = new Case74AnchorSwivelZpileEurocodePlateCheck(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, anchorFixationContext.FrontPlate, GammaFactors);
                        else
                            PlateCheck = new Case74AnchorSwivelUpileEurocodePlateCheck(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, anchorFixationContext.FrontPlate, GammaFactors);
                        break;
                    // Cases 75a and 75b build the same plate check; 75b only changes the Ss width
                    // used by ShearResistanceToLocalTransverseForceCheck.
                    case EnumEurocodeAnchoringCase.Case75a:
                    case EnumEurocodeAnchoringCase.Case75b:
                        if (sheetSection?.Type == SheetPileType.ZPile)
                            PlateCheck = new Case75StandardZpileEurocodePlateCheck(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, anchorFixationContext.FrontPlate, GammaFactors);
                        else
                            PlateCheck = new Case75StandardUpileEurocodePlateCheck(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, anchorFixationContext.FrontPlate, GammaFactors);

                        break;
                    case EnumEurocodeAnchoringCase.Case75a_Swivel:
                    case EnumEurocodeAnchoringCase.Case75b_Swivel:
                        if (sheetSection?.Type == SheetPileType.ZPile)
                            PlateCheck = new Case75SwivelZpileEurocodePlateCheck(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, anchorFixationContext.FrontPlate, GammaFactors);
                        else
                            PlateCheck = new Case75SwivelUpileEurocodePlateCheck(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, anchorFixationContext.FrontPlate, GammaFactors);
                        break;
                    // Each of the four double cases maps to one class whatever the pile type; E
                    // and F use the eccentric plate checks, and F takes the swivel variant.
                    case EnumEurocodeAnchoringCase.Double_Case_C_A_E:
                        PlateCheck = new Table613AnchorDoubleCentricAnchorStandardZpileEurocodePlateCheck(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, anchorFixationContext.FrontPlate, GammaFactors);
                        break;
                    case EnumEurocodeAnchoringCase.Double_Case_D_A_E:
                        PlateCheck = new Table614AnchorDoubleCentricAnchorSwivelZpileEurocodePlateCheck(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, anchorFixationContext.FrontPlate, GammaFactors);
                        break;
                    case EnumEurocodeAnchoringCase.Double_Case_E_A_E:
                        PlateCheck = new EccentricPlateAnchorCheckWithEurocodeData(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, anchorFixationContext.FrontPlate, GammaFactors);
                        break;
                    case EnumEurocodeAnchoringCase.Double_Case_F_A_E:
                        PlateCheck = new EccentricPlateAnchorCheckWithEurocodeDataWithSwivel(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, anchorFixationContext.FrontPlate, GammaFactors);
                        break;

                }
            }
        }

        /// <summary>
        /// Read from the wall parameters on every access, whichever constructor branch was taken.
        /// </summary>
        public bool SwivelCheckNeeded => WallAnchorParameters.EurocodeCase.IsSwivelPresent;

        public IEurocodeSwivelCheck SwivelCheck { get; protected set; }

        public bool NeedToCheckShearResistanceToLocalTransverseForce => WallAnchorParameters.EurocodeCase.NeedToCheckShearResistanceToLocalTransverseForce;
         
       /// <summary>
       /// Every get builds a new check on the front plate, with the base Fed and the wall load and
       /// waling context, even for an anchor-wall instance; it returns null when the case does not
       /// require the check.
       /// </summary>
       public IShearResistanceToLocalTransverseForceCheck ShearResistanceToLocalTransverseForceCheck 
       { 
           get
           { 
               if (NeedToCheckShearResistanceToLocalTransverseForce == false )
                   return null;
               else 
                   return new ShearResistanceToLocalTransverseForceCheck(_scenario, Anchorage, Fed, AnchorFixationContext.FrontPlate, SheetSection, GammaFactors, BetaFactors, WallAnchorParameters.Load, WallAnchorParameters.WalingContext, WallAnchorParameters);
           }
       }

        /// <summary>
        /// The two flags are tested before the sub-checks, so SwivelCheck.Valid and the transverse
        /// check are evaluated only when required; without this guard the transverse getter would
        /// return null.
        /// </summary>
        public override bool Valid
        {
            get
            {
                if (SwivelCheckNeeded==true && SwivelCheck.Valid == false)
                    return false;
                if (NeedToCheckShearResistanceToLocalTransverseForce == true && ShearResistanceToLocalTransverseForceCheck.Valid == false)
                    return false;

                // The base result decides only once both optional checks pass or are not required.
                return base.Valid;
            }
        }
    }
}
