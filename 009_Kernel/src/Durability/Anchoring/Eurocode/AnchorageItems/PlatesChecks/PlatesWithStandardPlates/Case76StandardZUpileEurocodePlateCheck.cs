/*
 * Sizes and checks an anchor plate bearing on a waling, for either a U-pile or a Z-pile sheet
 * section. CalculateSuggestedValues first derives a suggested width Ba, then a height Ha from Ba
 * and the waling spacing limit, then a thickness Ta from the largest of three minimums, and sizes
 * Ta a second time with the yield strength that matches it. The suggested Ba must be fixed before
 * Ta is computed, because the bending minimum divides by BaSuggested − D. A later Z-pile step may
 * still change Ba without recomputing Ta.
 */
using System;
using System.Linq;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.ASD;
using DurabilityAnchorUtilities = Kernel.Durability.Anchoring.Shared.AnchorUtilities;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesUpiles;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates;
using Common;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithStandardPlates
{
    public class Case76StandardZUpileEurocodePlateCheck : AbstractStandardEurocodePlateCheck, ICase76StandardZUpileEurocodePlateCheck
    {
        public Case76StandardZUpileEurocodePlateCheck(IDurabilityScenario scenario, ISheetSection sheetSection, IAnchorage anchorage, IWallAnchorParameters wallAnchorParameters, IAnchorFixationContext anchorFixationContext, IPlate plate, IGammaFactors gammaFactors)
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors)
        { }

        #region SET OF CHECKS
        /// <summary>
        /// Al menos se han de cumplir los tres checks de cargas
        /// </summary>
        public override bool LoadsCheck
        {
            // Passes only when FMV,Rd and both the L1 and L2 resistances are valid; any one
            // failing makes the load check fail.
            get { return FMVRdValid && FRdL1Valid && FRdL2Valid; }
        }
        #endregion

        #region BOXES LIMITS
        /// <summary>
        /// Ba
        /// </summary>
        public override double BaMin
        {
            get
            {
                // The limit is one and a half times the plate height, so Ha = 0.2 gives 0.3.
                return 1.5 * Plate.Ha;
            }
        }
        public override bool BaValid
        {
            // True when the plate width does not exceed BaMin, so here BaMin acts as the upper
            // bound on Ba.
            get { return Plate.Ba <= BaMin; }
        }
        #endregion

        #region Suggested Values

        /// <summary>
        /// Cálculo de los valores sugeridos
        /// </summary>
        public override void CalculateSuggestedValues()
        {
            // Without a sheet section nothing is computed, and the previous suggested values stay
            // as they were.
            if (SheetSection == null)
                return;

            // U-piles start from 0.8 of the flange width Bf (Bf = 0.25 gives 0.2), rounded up to
            // three decimals; other sections take the Z-pile first-step width.
            this.BaSuggested = DurabilityAnchorUtilities.RoundUpNumberOfDecimals(
                SheetSection.Type == Common.Enums.SheetPileType.UPile ?
                    DurabilityAnchorUtilities.RoundUpNumberOfDecimals(0.8 * SheetSection.Bf, 3) :
                    BaZpileStep1(this.EurocodeAnchoringCase), 3);

            WalingCheck walingCheck = new WalingCheck(this._durabilityScenario, WallAnchorParameters.WalingContext, this.Anchorage, this.SheetSection, null);
            double baSegunReq = (double)2 / 3 * BaSuggested;
            // Ha must reach two thirds of Ba and also the height the waling spacing check needs,
            // and the larger governs. With Ba = 0.3 and a waling minimum of 0.25, Ha becomes 0.25.
            double haMinSegunReq = HaMinForSmaxGreatherThanSmin(walingCheck.SMin);

            this.HaSuggested = DurabilityAnchorUtilities.RoundUpNumberOfDecimals(Math.Max(baSegunReq, haMinSegunReq), 3);

            // When the waling minimum governs, Ba is widened to 1.5·Ha rounded down, which
            // restores the ratio: Ha = 0.25 gives Ba = 0.375.
            if (haMinSegunReq > baSegunReq)
                this.BaSuggested = DurabilityAnchorUtilities.RoundDownNumberOfDecimals(1.5F * this.HaSuggested, 3);

            //
            // Como el límite elástico de la chapa depende del espesor que le calculemos, tenemos que buscar el Fy que sea consistente
            // con el espesor del plate, para ello uso iteraciones.
            //
            TaSuggested = CalculateSuggestedValuesTaSuggestedCalculation(Plate.SteelGrade.GetFy(0.0));

            // This is a single refinement pass, not a loop to convergence; Ta is sized again only
            // if Fy at the first Ta differs from Fy at zero thickness.
            if (Math.Abs(Plate.SteelGrade.GetFy(TaSuggested) - Plate.SteelGrade.GetFy(0.0)) > Constants.DoubleAccuracy)
                TaSuggested = CalculateSuggestedValuesTaSuggestedCalculation(Plate.SteelGrade.GetFy(TaSuggested));

            // Only Z-piles whose suggested thickness falls below TaLimitValueStep2 get a second
            // width from BaZpileStep2, and Ta is not recomputed for that new Ba.
            if (SheetSection.Type == Common.Enums.SheetPileType.ZPile && TaSuggested < Constants.TaLimitValueStep2)
            {
                BaSuggested = BaZpileStep2(
                    TaSuggested,
                    SheetSection,
                    this.EurocodeAnchoringCase);
            }
        }

        private double CalculateSuggestedValuesTaSuggestedCalculation(double Fy)
        {
            // This lower bound comes from the anchor: one third of the upset thread diameter, so
            // 0.036 gives 0.012.
            double taMinSegunReq = AnchorFixationContext.AnchorFixation.UpsetThreadDiameter / 3F;

            // The bending thickness solves a quadratic in Ta over the waling span S − D'.
            double taFlexionSegunReq =
                Math.Sqrt(1.0 / 3.0 * (
                    -Math.Pow((WallAnchorParameters.WalingContext.S - DPrime), 2F)
                    + Math.Pow(((((3.0F * Fed / 2.0F) / (BaSuggested - Plate.D)) * GammaFactors.Gamma0) / Fy + WallAnchorParameters.WalingContext.S - DPrime), 2F)
                ));
            // A negative radicand gives NaN, which is set to zero so this term drops out of the
            // maximum.
            if (Double.IsNaN(taFlexionSegunReq))
                taFlexionSegunReq = 0;


            // The shear thickness depends only on the ring between the nut bearing diameter Dsg
            // and the hole D, divided by Dsg.
            double taCizaduraSegunReq =
                Math.Sqrt(3.0F) / 2.0F / Math.Sqrt(2.0F) * (Math.Pow(Plate.Nut.Dsg, 2F) - Math.Pow(Plate.D, 2F)) / Plate.Nut.Dsg;

            // The largest of the three minimums governs, rounded up to three decimals so the
            // result is not below any of them.
            return DurabilityAnchorUtilities.RoundUpNumberOfDecimals(Math.Max(taMinSegunReq, Math.Max(taFlexionSegunReq, taCizaduraSegunReq)), 3);
        }
        #endregion

        public override bool IsBolt
        {
            get { return false; }
        }

        #region L1 PARAMETERS
        /// <summary>
        /// The L1 check here spans the waling distance S over the plate width Ba, whereas the
        /// Z-pile cases in this document use ZpileG or Ha.
        /// </summary>
        public override double FlexuralWidth
        {
            get { return WallAnchorParameters.WalingContext.S; }
        }
        public override double FlexuralHeight
        {
            get { return Plate.Ba; }
        }
        #endregion
    }
}
