/*
 * Bolted variant of the single centric Z-pile plate: it takes the design force per bolt and is
 * sized by the first method with the ZpileG width.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using DurabilityAnchorUtilities = Kernel.Durability.Anchoring.Shared.AnchorUtilities;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesZpiles;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithStandardPlates.Zpiles
{
    public class Case74BoltZpileEurocodePlateCheck : AbstractZpileSingleCentricAnchoringStandardEurocodePlateCheck, ICase74BoltZpileEurocodePlateCheck
    {
        public Case74BoltZpileEurocodePlateCheck(IDurabilityScenario scenario, ISheetSection sheetSection, IAnchorage anchorage, IWallAnchorParameters wallAnchorParameters, IAnchorFixationContext anchorFixationContext, IPlate plate, IGammaFactors gammaFactors)
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors)
        { }


        #region Force
        /// <summary>
        /// The design force per bolt comes from the horizontal ULS reaction. It uses the scenario
        /// head wall's main sheet section and the anchorage's Eurocode case rather than this
        /// check's own SheetSection.
        /// </summary>
        public override double Fed
        {
            get { return DurabilityAnchorUtilities.ReactionUlsHorizontalPerBolt(this._durabilityScenario, this.Anchorage, this._durabilityScenario.HeadWall.MainPicker.SheetSection, this.Anchorage.HeadWallParameters.EurocodeCase); }
        }
        public override bool IsBolt
        {
            get { return true; }
        }
        #endregion

        #region CHECK L1:
        /// <summary>
        /// L1 spans ZpileG over Ha.
        /// </summary>
        public override double FlexuralWidth
        {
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
            // There is no moment check here, unlike the anchor variant of case 74.
            get { return FMVRdValid && FRdL1Valid && FRdL2Valid; }
        }
        #endregion

        #region Suggested Values

        public override void CalculateSuggestedValues()
        {
            // Runs the first method with ZpileG; its Ta, and any Ba from the second Z-pile step,
            // depend on the per-bolt Fed above.
            CalculateSuggestedValuesZpilesMethod01(ZpileG, this.EurocodeAnchoringCase);
        }

        #endregion
    }
}
