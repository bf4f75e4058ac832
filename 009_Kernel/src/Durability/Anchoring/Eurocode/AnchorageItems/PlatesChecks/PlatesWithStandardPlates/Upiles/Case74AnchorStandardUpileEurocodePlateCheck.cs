/*
 * Checks a standard U-pile plate for an anchor, not a bolt, under case 74. Flexural width and
 * height are taken directly as Ba and Ha, and sizes are suggested by the shared U-pile routine.
 */
using System;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesUpiles;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithStandardPlates.Upiles
{
    public class Case74AnchorStandardUpileEurocodePlateCheck : AbstractUpileStandardEurocodePlateCheck, ICase74AnchorStandardUpileEurocodePlateCheck
    {
        public Case74AnchorStandardUpileEurocodePlateCheck(IDurabilityScenario scenario, 
                                                           ISheetSection sheetSection, 
                                                           IAnchorage anchorage, 
                                                           IWallAnchorParameters wallAnchorParameters, 
                                                           IAnchorFixationContext anchorFixationContext, 
                                                           IPlate plate, 
                                                           IGammaFactors gammaFactors) 
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors)
        {
        }
        public override bool IsBolt
        {
            get { return false; }
        }

        public override double FlexuralWidth
        {
            get { return Plate.Ba; }
        }

        public override double FlexuralHeight
        {
            get { return Plate.Ha; }
        }

        public override double FWMVRd
        {
            get {
                // The resistance uses the lever S − DPrime instead of S, e.g. S 0.05 and DPrime
                // 0.02 give 0.03 in both the negated term and the root.
                return 2.0 / 3.0 * (-(WallAnchorParameters.WalingContext.S - DPrime) + Math.Sqrt(Math.Pow(WallAnchorParameters.WalingContext.S - DPrime, 2) + 3 * Math.Pow(Plate.Ta, 2))) * (Plate.Ba - Plate.D) * Plate.Fy / GammaFactors.Gamma0;
            }
        }

        public override bool LoadsCheck
        {
            // All four conditions must hold: FpEd against FMVRd, FwEd against FWMVRd, Fed against
            // FRdL1, and FRdL1 not above FRdL2.
            get { return FpEd <= FMVRd && FwEd <= FWMVRd && Fed <= FRdL1 && FRdL1 <= FRdL2; }
        }

        /// <summary>
        /// Reuses Method01, which reads BaMin, Fed and the waling SMin to build the width, height
        /// and thickness in turn.
        /// </summary>
        public override void CalculateSuggestedValues()
        {
            CalculateSuggestedValues_Upiles_Method01();
        }
    }
}
