/*
 * Double centric Z-pile plate for Table 6.3 whose FMV,Rd is twice the inherited value and whose Ha
 * limit comes from a closed formula. Its constructor computes the suggested values, which runs
 * that Ha limit as a cap.
 */
using System;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using DurabilityAnchorUtilities = Kernel.Durability.Anchoring.Shared.AnchorUtilities;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesZpiles;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithStandardPlates.Zpiles
{
    public class Table63AnchorDoubleCentricAnchorStandardZpileEurocodePlateCheck : AbstractZpileDoubleCentricAnchoringStandardEurocodePlateCheck, ITable63AnchorDoubleCentricAnchorStandardZpileEurocodePlateCheck
    {
        public Table63AnchorDoubleCentricAnchorStandardZpileEurocodePlateCheck(IDurabilityScenario scenario, ISheetSection sheetSection, IAnchorage anchorage, IWallAnchorParameters wallAnchorParameters, IAnchorFixationContext anchorFixationContext, IPlate plate, IGammaFactors gammaFactors)
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors)
        {
            // The base class constructor does not compute the suggestions, so this call fills them
            // at construction.
            this.CalculateSuggestedValues();
        }

        /// <summary>
        /// FMV,Rd ANCLAJE DOBLE TIPO C TABLA 6.3
        /// </summary>
        public override double FMVRd
        {
            get
            {
                // Doubles the resistance from the base class.
                return 2F * base.FMVRd;
            }
        }

        public override bool IsBolt
        {
            get { return true; }
        }

        public override bool LoadsCheck
        {
            // Three load checks, with no moment check.
            get { return FMVRdValid && FRdL1Valid && FRdL2Valid; }
        }

        #region Suggested values

        public override double GetHaMaxForFMVRdCheck()
        {
            // With A = Ta²·(Fy/γ0)·(Ba − D)/Fed, the limit is 2A − 3Ta²/(8A) + D', rounded down to
            // three decimals. A = 0.05 and Ta = 0.02 give 0.1 − 0.003 = 0.097 plus D'. Both terms
            // lower the limit as Fed grows.
            return
                DurabilityAnchorUtilities.RoundDownNumberOfDecimals(
                    2.0F * Math.Pow(Plate.Ta, 2.0F) * Plate.Fy / GammaFactors.Gamma0 * (Plate.Ba - Plate.D) / Fed
                    - 3.0F / 8.0F * GammaFactors.Gamma0 / Plate.Fy * Fed / (Plate.Ba - Plate.D)
                    + Plate.DPrime, 3);
        }

        #endregion
    }
}
