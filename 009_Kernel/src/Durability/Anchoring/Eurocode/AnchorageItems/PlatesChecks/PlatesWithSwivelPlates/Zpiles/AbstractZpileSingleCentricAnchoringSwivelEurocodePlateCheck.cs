/*
 * Resistances for a swivel plate bearing centrically on a Z-pile, where the bending lever uses
 * ZpileG instead of the plate width. Condition1 and Condition2 are exact complements for the same
 * Bsp, ZpileG and D. So either the pair FMRd/FVRd (formulas 6.16, 6.17) can validate, or FMVRd
 * (6.15) can, never both.
 */
using System;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithSwivelPlates;
using Business.Durability.Anchor;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithSwivelPlates.Zpiles
{
    /// <summary>
    /// Contract check for "standard" anchoring
    /// </summary>
    [Serializable]
    public abstract class AbstractZpileSingleCentricAnchoringSwivelEurocodePlateCheck : AbstractSwivelPlateEurocodePlateCheck, IZpileSwivelEurocodePlateCheck
    {
        /// <summary>
        /// Constructor that intializes the analysis concerning anchors and sheet material.
        /// </summary>
        public AbstractZpileSingleCentricAnchoringSwivelEurocodePlateCheck(
            IDurabilityScenario scenario,
            ISheetSection sheetSection,
            IAnchorage anchorage,
            IWallAnchorParameters wallAnchorParameters,
            IAnchorFixationContext anchorFixationContext,
            IPlate plate,
            IGammaFactors gammaFactors
        )
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors) { }

        #region Results

        /// <summary>
        /// EN1993-1-1 Formule 6.16
        /// </summary>
        public override double FMRd
        {
            // Example: Ta = 10, Ha − D = 50 and 2·ZpileG − Bsp − D = 100 give 2·100·50/100 = 100
            // times Fy / Gamma0.
            get { return 2.0 * Math.Pow(Plate.Ta, 2.0) * (Plate.Ha - Plate.D) / (2.0 * ZpileG - Plate.Swivel.Bsp - Plate.D) * Plate.Fy / GammaFactors.Gamma0; }
        }


        /// <summary>
        /// EN1993-1-1 Formule 6.17
        /// </summary>
        public override double FVRd
        {
            get { return FPVRd; }
        }

        /// <summary>
        /// EN1993-1-1 Formule 6.15
        /// </summary>
        public override double FMVRd
        {
            // Combined bending and shear form, used when the swivel overhangs ZpileG (Condition2).
            // Bsp − ZpileG appears squared and to the fourth power, so it grows steeply with the
            // overhang.
            get { return 1.0 / 3.0 * Math.Pow(Plate.Swivel.Bsp - ZpileG, 2.0) / (Plate.Swivel.Bsp - Plate.D) * (-1.0 + Math.Sqrt(1.0 + 12.0 * Math.Pow(Plate.Ta, 2.0) * Math.Pow(Plate.Swivel.Bsp - Plate.D, 2.0) / Math.Pow(Plate.Swivel.Bsp - ZpileG, 4.0))) * Plate.Ha * Plate.Fy / GammaFactors.Gamma0; }
        }


        public Boolean Condition1
        {
            // Holds when the swivel is no wider than ZpileG, or when it overhangs but ZpileG − D
            // is at least √2 times the overhang. Example: ZpileG = 100, D = 40, Bsp = 130 gives 60
            // ≥ 42.4, so Condition1 is true.
            get { return Plate.Swivel.Bsp <= ZpileG || (Plate.Swivel.Bsp > ZpileG && ZpileG - Plate.D >= Math.Sqrt(2.0) * (Plate.Swivel.Bsp - ZpileG)); }
        }


        public Boolean Condition2
        {
            // The complement of Condition1. With Bsp = 150 in the example above, 60 < 70.7, so
            // Condition2 is true.
            get { return Plate.Swivel.Bsp > ZpileG && ZpileG - Plate.D < Math.Sqrt(2.0) * (Plate.Swivel.Bsp - ZpileG); }
        }


        /// <summary>
        /// EN1993-1-1 5.4.6 (2)
        /// </summary>
        public override Boolean FMRdValid
        {
            get
            {
                // Formule 6.16
                return
                    Condition1 &&
                    Fed <= FMRd;
            }
        }


        /// <summary>
        /// EN1993-1-1 5.4.6 (2)
        /// </summary>
        public override Boolean FVRdValid
        {
            get
            {
                // Formule 6.17
                return
                    Condition1 &&
                    Fed <= FVRd;
            }
        }


        /// <summary>
        ///  EN1993-1-1 5.4.6 (2)
        /// </summary>
        public override Boolean FMVRdValid
        {
            get
            {
                // Formule 6.15
                return
                    Condition2 &&
                    Fed <= FMVRd;
            }
        }

        #endregion
    }
}
