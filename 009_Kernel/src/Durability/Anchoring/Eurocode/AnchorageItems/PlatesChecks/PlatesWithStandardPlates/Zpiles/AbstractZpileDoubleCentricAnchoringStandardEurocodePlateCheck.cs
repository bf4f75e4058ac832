/*
 * Holds the rules common to double centric Z-pile plates: the L1 span is Ha over Ba, Ha is limited
 * to 2.5·Ba, L2 shear resistance is taken around the hole, and suggested dimensions are built from
 * minimums. CalculateSuggestedValues sets Ba from BaMin and Ta from the largest of three minimums.
 * It then sets Ha from HaMin, capped by both 2.5·BaSuggested and the subclass's
 * GetHaMaxForFMVRdCheck.
 */
using System;
using System.Linq;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Business.Shared;
using DurabilityAnchorUtilities = Kernel.Durability.Anchoring.Shared.AnchorUtilities;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesZpiles;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithStandardPlates.Zpiles
{
    public abstract class AbstractZpileDoubleCentricAnchoringStandardEurocodePlateCheck : AbstractStandardEurocodePlateCheck, IZpileStandardEurocodePlateCheck
    {
        public AbstractZpileDoubleCentricAnchoringStandardEurocodePlateCheck(IDurabilityScenario scenario, ISheetSection sheetSection, IAnchorage anchorage, IWallAnchorParameters wallAnchorParameters, IAnchorFixationContext anchorFixationContext, IPlate plate, IGammaFactors gammaFactors)
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors)
        { }

        #region L1 PARAMETERS
        public override double FlexuralWidth
        {
            get { return Plate.Ha; }
        }
        public override double FlexuralHeight
        {
            get { return Plate.Ba; }
        }
        #endregion

        #region BOXES LIMITS
        /// <summary>
        /// Ha
        /// </summary>
        public override double HaMax
        {
            get
            {
                // HaMax follows the current plate width, so Ba = 0.12 gives 0.3.
                return GetHaMax(Plate.Ba);
            }
        }

        private double GetHaMax(double ba)
        {
            return 2.5F * ba;
        }
        #endregion

        #region FORCES AND STRENGTHS
        public override double FRdL2
        {
            get
            {
                // This is the shear resistance of the cylinder of diameter D and thickness Ta,
                // using Fy/√3 as the shear strength and dividing by γ0.
                return Math.PI * Plate.D * Plate.Ta / Math.Sqrt(3.0F) * Plate.Fy / GammaFactors.Gamma0;
            }
        }
        #endregion

        #region Suggested values

        protected double HaMin
        {
            get
            {
                // The nut bearing diameter plus a length tolerance on each side.
                return Plate.Nut.Dsg + 2.0F * Plate.LengthTolerance;
            }
        }

        public override void CalculateSuggestedValues()
        {
            this.BaSuggested = DurabilityAnchorUtilities.RoundUpNumberOfDecimals(this.BaMin, 3);
            // If rounding left Ba below BaMin, one 0.001 step is added to bring the suggestion up
            // to it.
            if (this.BaSuggested - this.BaMin < 0)
                this.BaSuggested = this.BaSuggested + 0.001;
            this.TaSuggested = DurabilityAnchorUtilities.RoundUpNumberOfDecimals(GetTaSuggested(), 3);
            this.HaSuggested = DurabilityAnchorUtilities.RoundUpNumberOfDecimals(HaMin, 3);

            // This cap uses the suggested Ba, while GetHaMaxForFMVRdCheck reads the plate's
            // current Ba and Ta rather than the suggested ones.
            double haMaxCalculado = GetHaMax(BaSuggested);

            double haMaxGammas = GetHaMaxForFMVRdCheck();
            // Either cap can pull Ha below HaMin: HaMin 0.07 with caps of 0.3 and 0.05 gives Ha =
            // 0.05.
            if (this.HaSuggested > haMaxCalculado || this.HaSuggested > haMaxGammas)
                this.HaSuggested = Math.Min(haMaxCalculado, haMaxGammas);
        }

        private double GetTaSuggested()
        {
            double taMinSegunReq = AnchorFixationContext.AnchorFixation.UpsetThreadDiameter / 3F;
            // The second minimum is twice the sheet section's TfIni.
            double taMinSegun710cReq = 2.0F * SheetSection.TfIni;
            // The shear minimum here divides by the hole diameter D.
            double taCizaduraSegunReq =
                Math.Sqrt(3.0F) / 2.0F / Math.Sqrt(2.0F)
                 * (Math.Pow(Plate.Nut.Dsg, 2.0F) - Math.Pow(Plate.D, 2.0F)) / Plate.D;
            // Not rounded here; the caller rounds up to three decimals.
            return Math.Max(taMinSegunReq, Math.Max(taMinSegun710cReq, taCizaduraSegunReq));
        }

        /// <summary>
        /// Each subclass supplies the largest Ha at which its FMV,Rd still meets Fed.
        /// </summary>
        public abstract double GetHaMaxForFMVRdCheck();
        #endregion

    }
}
