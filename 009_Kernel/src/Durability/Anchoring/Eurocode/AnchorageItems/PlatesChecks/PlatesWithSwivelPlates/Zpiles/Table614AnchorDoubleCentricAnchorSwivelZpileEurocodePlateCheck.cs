using System;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithSwivelPlates.InterfacesZpiles;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithSwivelPlates;
using Kernel.Durability.Anchoring.Shared;
using Business.Durability.Anchor;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithSwivelPlates.Zpiles
{
    /// <summary>
    /// Verification for plates ral-k-6.14 case 74
    /// </summary>
    [Serializable]
    public class Table614AnchorDoubleCentricAnchorSwivelZpileEurocodePlateCheck : AbstractTable614DoubleCentricAnchorSwivelZpileEurocodePlateCheck, ITable614AnchorDoubleCentricAnchorSwivelZpileEurocodePlateCheck
    {
        #region Constructor & destructors

        public Table614AnchorDoubleCentricAnchorSwivelZpileEurocodePlateCheck(
            IDurabilityScenario scenario,
            ISheetSection sheetSection,
            IAnchorage anchorage,
            IWallAnchorParameters wallAnchorParameters,
            IAnchorFixationContext anchorFixationContext,
            IPlate plate,
            IGammaFactors gammaFactors
)
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors) { }

        #endregion

        /// <summary>
        /// This method is true if the "CurrentObject" analysed is a bolt analysed
        /// ei. this is for a bolt, false for a standard anchoring
        /// </summary>
        public override bool IsBolt
        {
            get { return false; }
        }
    }

    /// <summary>
    /// Verification for plates ral-k-6.14 case 74
    /// </summary>
    [Serializable]
    public class Table614BoltDoubleCentricAnchorSwivelZpileEurocodePlateCheck : AbstractTable614DoubleCentricAnchorSwivelZpileEurocodePlateCheck, ITable614BoltDoubleCentricAnchorSwivelZpileEurocodePlateCheck
    {
        #region Constructor & destructors

        public Table614BoltDoubleCentricAnchorSwivelZpileEurocodePlateCheck(
            IDurabilityScenario scenario,
            ISheetSection sheetSection,
            IAnchorage anchorage,
            IWallAnchorParameters wallAnchorParameters,
            IAnchorFixationContext anchorFixationContext,
            IPlate plate,
            IGammaFactors gammaFactors
)
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors) { }

        #endregion

        #region Results

        /// <summary>
        /// Startverbinding
        /// </summary>
        public override double Fed
        {
            // Bolt variant: the load is the per-bolt horizontal ULS reaction, taken from the head
            // wall's sheet section and Eurocode case rather than this check's own section.
            get { return AnchorUtilities.ReactionUlsHorizontalPerBolt(_durabilityScenario, Anchorage, ((Business.Shared.IScenario)_durabilityScenario).HeadWall.MainPicker.SheetSection, Anchorage.HeadWallParameters.EurocodeCase); }
        }

        #endregion

        /// <summary>
        /// This method is true if the "CurrentObject" analysed is a bolt analysed
        /// ei. this is for a bolt, false for a standard anchoring
        /// </summary>
        public override bool IsBolt
        {
            get { return true; }
        }
    }



    /// <summary>
    /// Verification for plates ral-k-6.6 case 74
    /// </summary>
    [Serializable]
    public class Table66AnchorDoubleCentricAnchorSwivelZpileEurocodePlateCheck : AbstractZpileDoubleCentricAnchoringSwivelEurocodePlateCheck, ITable66AnchorDoubleCentricAnchorSwivelZpileEurocodePlateCheck
    {
        #region Constructor & destructors

        public Table66AnchorDoubleCentricAnchorSwivelZpileEurocodePlateCheck(
            IDurabilityScenario scenario,
            ISheetSection sheetSection,
            IAnchorage anchorage,
            IWallAnchorParameters wallAnchorParameters,
            IAnchorFixationContext anchorFixationContext,
            IPlate plate,
            IGammaFactors gammaFactors
        )
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors) { CalculateSuggestedValues(); }

        #endregion

        #region Results

        /// <summary>
        /// EN1993-1-1 Formule 6.20 & NA.2.4 -> van bovenaf gezien is dit wanneer breuk optreedt in de sectie A-A afgeleid uit Henkel voor opgelaste platen
        /// Henkel waren in N! Maar uit Gent bleek dat de best horizontale reactie moest zijn, dus edit van 2016
        /// </summary>
        public override double FMVRd
        {
            // Only the height-direction failure (section A-A) is checked, so LoadsCheck depends on
            // this value alone.
            get { return 4.0 / 3.0 * (-Plate.Ha + Math.Sqrt(Math.Pow(Plate.Ha, 2.0) + 3.0 * Math.Pow(Plate.Ta, 2.0))) * (Plate.Ba - Plate.D) * Plate.Fy / GammaFactors.Gamma0; }
        }

        #endregion

        /// <summary>
        /// EN1993-1-1 5.4.6 (2)
        /// </summary>
        public override bool LoadsCheck
        {
            get { return FMVRdValid; }
        }



        public override double GetHaMaxForFMVRdCheck()
        {
            // Largest Ha for which FMVRd ≥ Fed, obtained by solving 6.20 for Ha and rounding down
            // so the bound holds; it divides by Fed and by Ba − D.
            return AnchorUtilities.RoundDownNumberOfDecimals(2.0 * Math.Pow(Plate.Ta, 2.0) * Plate.Fy / GammaFactors.Gamma0 * (Plate.Ba - Plate.D) / Fed - 0.375 * GammaFactors.Gamma0 / Plate.Fy * Fed / (Plate.Ba - Plate.D), 3);
        }
    }
}
