/*
 * Base for Z-pile double centric swivel plate checks. It raises the Ha limit to 2.5·Ba and sets a
 * minimum Ha from the nut and swivel diameters plus tolerance. It fills the suggested Ba, Ta and
 * Ha by rounding the minima to three decimals, then caps Ha by both the geometric limit and the
 * subclass's GetHaMaxForFMVRdCheck.
 */
using System;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithSwivelPlates;
using Kernel.Durability.Anchoring.Shared;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithSwivelPlates.Zpiles
{
    public abstract class AbstractZpileDoubleCentricAnchoringSwivelEurocodePlateCheck : AbstractSwivelPlateEurocodePlateCheck, IZpileSwivelEurocodePlateCheck
    {
        #region Constructor

        public AbstractZpileDoubleCentricAnchoringSwivelEurocodePlateCheck(
            IDurabilityScenario scenario, ISheetSection sheetSection,
            IAnchorage anchorage, IWallAnchorParameters wallAnchorParameters,
            IAnchorFixationContext anchorFixationContext, IPlate plate, IGammaFactors gammaFactors) : base(scenario,
            sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors)
        {
        }

        #endregion

        #region Public

        public override double HaMax { get { return GetHaMax(Plate.Ba); } }

        private double GetHaMax(double ba)
        {
            return 2.5 * ba;
        }

        #endregion

        /// <summary>
        /// Example: Dsg = 0.08, Dsp = 0.10, tolerance = 0.005 gives 0.11.
        /// </summary>
        protected double HaMin { get { return Math.Max(Plate.Nut.Dsg, Plate.Swivel.Dsp) + 2 * Plate.LengthTolerance; }
        }

        public override void CalculateSuggestedValues()
        {
            // Rounding down and then adding 0.001 when the value falls short gives the smallest
            // three-decimal value not below BaMin, e.g. 0.3386 becomes 0.338 and then 0.339.
            BaSuggested = BaMin.RoundDownNumberOfDecimals(3);
            if (BaSuggested - BaMin < 0)
                BaSuggested += 0.001;
            TaSuggested = TaMin.RoundUpNumberOfDecimals(3);
            if (TaSuggested - TaMin < 0)
                TaSuggested += 0.001;
            HaSuggested = HaMin.RoundUpNumberOfDecimals(3);
            if (HaSuggested - HaMin < 0)
                TaSuggested += 0.001;
            // The cap uses BaSuggested rather than Plate.Ba. The capped value is rounded down,
            // e.g. HaSuggested = 0.11 with limits 0.85 and 0.0957 becomes 0.095, which can fall
            // below HaMin.
            var haMax = GetHaMax(BaSuggested);
            var haMaxFMVRdCheck = GetHaMaxForFMVRdCheck();
            if (HaSuggested > haMax ||HaSuggested>haMaxFMVRdCheck)
                HaSuggested = (Math.Min(haMax, haMaxFMVRdCheck)).RoundDownNumberOfDecimals(3);
        }

        public abstract double GetHaMaxForFMVRdCheck();
    }
}
