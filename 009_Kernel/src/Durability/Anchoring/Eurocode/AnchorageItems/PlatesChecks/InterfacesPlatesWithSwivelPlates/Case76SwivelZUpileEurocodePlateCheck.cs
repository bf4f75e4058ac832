/*
 * Checks a plate with a swivel on U or Z sheet piles and proposes plate sizes. The bending
 * resistance FMVRd uses the waling gap S. CalculateSuggestedValues first picks a width, then a
 * height that also satisfies the waling SMin, then a thickness solved from FMVRd with the design
 * force Fed, adjusting the width where the later steps require it.
 */
using System;
using System.Linq;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common;
using Common.Enums;
using Kernel.Durability.Anchoring.ASD;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesUZpiles;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithSwivelPlates;
using Kernel.Durability.Anchoring.Shared;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithSwivelPlates
{
    public class Case76SwivelZUpileEurocodePlateCheck : AbstractSwivelPlateEurocodePlateCheck, ICase76SwivelZUpileEurocodePlateCheck
    {
        public Case76SwivelZUpileEurocodePlateCheck(IDurabilityScenario scenario, 
                                                    ISheetSection sheetSection, 
                                                    IAnchorage anchorage, 
                                                    IWallAnchorParameters wallAnchorParameters, 
                                                    IAnchorFixationContext anchorFixationContext, 
                                                    IPlate plate, IGammaFactors gammaFactors) 
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors)
        {
        }

        public override double TaMin
        {          
            // Without an anchor fixation the minimum thickness falls to zero, which leaves the
            // thickness to the load-based value.
            get { return AnchorFixationContext.AnchorFixation == null ? 0 : AnchorFixationContext.AnchorFixation.UpsetThreadDiameter / 3.0; }
        }

        public override double BaMin
        {   
            get { return 1.5 * Plate.Ha; }
        }

        public override bool BaValid
        {
            get { return Plate.Ba <= BaMin; }
        }

        public override bool LoadsCheck
        {
            get { return FMVRdValid; }
        }

        public override bool IsBolt
        {
            get { return false; }
        }

        public override double FMVRd
        {
            get
            {
                return 2.0 / 3.0 * (-WallAnchorParameters.WalingContext.S + Math.Sqrt(Math.Pow(WallAnchorParameters.WalingContext.S, 2) + 3 * Math.Pow(Plate.Ta, 2))) * (Plate.Ba - Plate.D) * Plate.Fy / GammaFactors.Gamma0;
            }
        }
     
        public override void CalculateSuggestedValues()
        {
            if (SheetSection == null) { return; }

            // U piles take 0.8 of the flange width Bf as the first width; any other section type
            // uses the Z-pile step 1 rule.
            BaSuggested = SheetSection.Type == SheetPileType.UPile ? BaSuggested = AnchorUtilities.RoundUpNumberOfDecimals(0.8 * SheetSection.Bf, 3) : (BaSuggested = BaZpileStep1(EurocodeAnchoringCase));
            
            WalingCheck walingCheck = new WalingCheck(_durabilityScenario, WallAnchorParameters.WalingContext, Anchorage, SheetSection);

            double valHaMin1 = 2.0 / 3.0 * BaSuggested;
            double valHaMin2 = HaMinForSmaxGreatherThanSmin(walingCheck.SMin);

            HaSuggested = AnchorUtilities.RoundUpNumberOfDecimals(Math.Max(valHaMin1, valHaMin2), 3);

            // When the SMin-driven height governs, the width is rebuilt from it so the 1.5 ratio
            // to the height holds, e.g. Ha 0.15 gives Ba 0.225 before rounding.
            if (valHaMin2 > valHaMin1)
            {                
                BaSuggested = AnchorUtilities.RoundUpNumberOfDecimals(1.5 * HaSuggested, 3);
            }

            // Fy depends on thickness, so the thickness is first solved with Fy at zero thickness
            // and solved once more if Fy at the found thickness differs.
            TaSuggested = CalculateSuggestedValuesTaSuggestedCalculation(Plate.SteelGrade.GetFy(0.0));

            if (Math.Abs(Plate.SteelGrade.GetFy(TaSuggested) - Plate.SteelGrade.GetFy(0.0)) > Constants.DoubleAccuracy)
            {
                TaSuggested = CalculateSuggestedValuesTaSuggestedCalculation(Plate.SteelGrade.GetFy(TaSuggested));
            }

            // A Z-pile plate thinner than the step 2 limit gets its width recomputed from the
            // final thickness.
            if (SheetSection.Type == SheetPileType.ZPile && TaSuggested < Constants.TaLimitValueStep2)
            {
                BaSuggested = BaZpileStep2(TaSuggested, SheetSection, EurocodeAnchoringCase);
            }
        }

        private double CalculateSuggestedValuesTaSuggestedCalculation(double Fy)
        {
            var taMin = TaMin;
            
            // Solves FMVRd = Fed for Ta: with X = 1.5·Fed·Gamma0/((Ba − D)·Fy), Ta = sqrt(((X +
            // S)² − S²)/3), using the suggested width.
            var taMin2 = Math.Sqrt(1.0 / 3.0 * (
                -Math.Pow(WallAnchorParameters.WalingContext.S, 2.0) + Math.Pow(
                    (3.0 * Fed / 2.0) / (BaSuggested - Plate.D) * GammaFactors.Gamma0 / Fy
                    +
                    WallAnchorParameters.WalingContext.S
                    , 2.0)
                )
            );

            // A NaN from the root is replaced by 0 so the result falls back to TaMin.
            if (double.IsNaN(taMin2)) { taMin2 = 0; }

            return AnchorUtilities.RoundUpNumberOfDecimals(Math.Max(taMin, taMin2), 3);
        }
    }

}
