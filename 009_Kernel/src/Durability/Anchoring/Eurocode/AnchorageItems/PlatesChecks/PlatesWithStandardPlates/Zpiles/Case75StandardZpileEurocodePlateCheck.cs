/*
 * Single centric Z-pile plate for case 75 and related cases. It is sized by the first method with
 * the ZpileG width and checked on the three load checks only.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesZpiles;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates;
using Common;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithStandardPlates.Zpiles
{
    public class Case75StandardZpileEurocodePlateCheck : AbstractZpileSingleCentricAnchoringStandardEurocodePlateCheck, ICase75StandardZpileEurocodePlateCheck
    {
        public Case75StandardZpileEurocodePlateCheck(IDurabilityScenario scenario, ISheetSection sheetSection, IAnchorage anchorage, IWallAnchorParameters wallAnchorParameters, IAnchorFixationContext anchorFixationContext, IPlate plate, IGammaFactors gammaFactors)
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors)
        { }

        #region BOXES LIMITS
        /// <summary>
        /// Ba
        /// </summary>
        public override double kBaMin
        {
            get
            {
                // Cases 75b and 76 take kBaMinValue1; every other case, including plain 75, takes
                // kBaMinValue08.
                return EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75b || EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case76 ? Constants.kBaMinValue1 :
                        Constants.kBaMinValue08;
            }
        }
        #endregion

        public override bool IsBolt
        {
            get { return false; }
        }
        #region L1 PARAMETERS
        public override double FlexuralWidth
        {
            // L1 spans ZpileG over Ha.
            get { return ZpileG; }
        }
        public override double FlexuralHeight
        {
            get { return Plate.Ha; }
        }
        #endregion

        #region SET OF CHECKS
        /// <summary>
        /// Al menos se han de cumplir los tres checks de cargas
        /// </summary>
        public override bool LoadsCheck
        {
            // All three load checks must pass; there is no moment check.
            get { return FMVRdValid && FRdL1Valid && FRdL2Valid; }
        }
        #endregion

        #region Suggested Values

        public override void CalculateSuggestedValues()
        {
            // Passes ZpileG as the width and this check's own anchoring case to the first method.
            CalculateSuggestedValuesZpilesMethod01(ZpileG, this.EurocodeAnchoringCase);
        }

        #endregion
    }
}
