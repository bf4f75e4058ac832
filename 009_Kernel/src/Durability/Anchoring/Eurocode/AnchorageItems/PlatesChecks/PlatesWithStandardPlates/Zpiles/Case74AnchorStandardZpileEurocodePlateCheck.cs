/*
 * Single centric Z-pile anchor plate that is sized by the second method, using ZpileG for bending
 * and the waling S as its second width. It adds the moment check MedValid to the three load
 * checks.
 */
using System;
using System.Linq;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesZpiles;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithStandardPlates.Zpiles
{
    public class Case74AnchorStandardZpileEurocodePlateCheck : AbstractZpileSingleCentricAnchoringStandardEurocodePlateCheck, ICase74AnchorStandardZpileEurocodePlateCheck
    {
        public Case74AnchorStandardZpileEurocodePlateCheck(IDurabilityScenario scenario, ISheetSection sheetSection, IAnchorage anchorage, IWallAnchorParameters wallAnchorParameters, IAnchorFixationContext anchorFixationContext, IPlate plate, IGammaFactors gammaFactors)
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors)
        {
        }

        #region Suggested values
        public override void CalculateSuggestedValues()
        {
            // ZpileG feeds the bending thickness, and S feeds the further thickness terms of the
            // second method.
            CalculateSuggestedValues_Zpiles_Method02(ZpileG, WallAnchorParameters.WalingContext.S);
        }
        #endregion


        #region SET OF CHECKS
        /// <summary>
        /// Al menos se han de cumplir los tres checks de cargas y el de momento, porque la diferencia con el Case75 es ése. Ved Ec.
        /// </summary>
        public override bool LoadsCheck
        {
            // MedValid is required on top of the three load checks.
            get { return FMVRdValid && FRdL1Valid && FRdL2Valid && MedValid; }
        }
        #endregion

        public override bool IsBolt
        {
            get { return false; }
        }

        #region CHECK L1:
        /// <summary>
        /// L1 spans ZpileG over the plate height Ha.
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

        #region CHECK L3:
        /// <summary>
        /// Med,Ed,II
        /// </summary>
        public override double Med
        {
            // The moment is a quarter of FwEd times S − D', clamped at zero. FwEd = 100 and S − D'
            // = 0.2 give 5, and a negative product gives 0.
            get { return Math.Max(0.0F, FwEd / 4.0F * (WallAnchorParameters.WalingContext.S - DPrime)); }
        }

        /// <summary>
        /// Ved
        /// </summary>
        /// <returns></returns>
        public override double Ved
        {
            // Shear is half of FwEd, clamped at zero, so FwEd = 100 gives 50.
            get { return Math.Max(0.0F, FwEd / 2.0F); }
        }
        #endregion
    }
}
