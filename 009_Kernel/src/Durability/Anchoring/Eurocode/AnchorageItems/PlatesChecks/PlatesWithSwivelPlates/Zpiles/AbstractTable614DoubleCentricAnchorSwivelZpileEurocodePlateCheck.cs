/*
 * Handles the Table614 double centric anchor case on Z piles. It computes the combined resistance
 * FMVRd from the case's N, the waling spacing S and the plate dimensions. It then inverts that
 * relation as GetHaMaxForFMVRdCheck to find the largest Ha that still carries Fed, which the
 * parent class uses to cap the suggested Ha. The load check reduces to Fed ≤ FMVRd.
 */
using System;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithSwivelPlates.InterfacesZpiles;
using Kernel.Durability.Anchoring.Shared;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithSwivelPlates.Zpiles
{
    public abstract class AbstractTable614DoubleCentricAnchorSwivelZpileEurocodePlateCheck : AbstractZpileDoubleCentricAnchoringSwivelEurocodePlateCheck, IAbstractTable614DoubleCentricAnchorSwivelZpileEurocodePlateCheck
    {
        public AbstractTable614DoubleCentricAnchorSwivelZpileEurocodePlateCheck(IDurabilityScenario scenario, ISheetSection sheetSection, IAnchorage anchorage, IWallAnchorParameters wallAnchorParameters, IAnchorFixationContext anchorFixationContext, IPlate plate, IGammaFactors gammaFactors) : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors)
        {
            // This runs again after the base constructors, and this time it does not depend on a
            // fixation being present.
            CalculateSuggestedValues();
        }

        #region Global methods

        #region Common methods

        /// <summary>
        /// Example: Ha = 0.2, S = 0.5, N = 2 gives 0.2 + 2·0.5·1 = 1.2.
        /// </summary>
        private double FlexuralWidth { get { return Plate.Ha + 2 * (WallAnchorParameters.WalingContext.S*(Convert.ToDouble(Anchorage.HeadWallParameters.EurocodeCase.N)-1)); } }
        public override double FMVRd { get
        {
            // With N = 1 this reduces to (4/3)·(√(W² + 3·Ta²) − W)·(Ba − D)·Fy/Gamma0, where W is
            // FlexuralWidth. The resistance falls as Ha, and so W, grows.
            return (4.0/3.0) * Convert.ToDouble(Anchorage.HeadWallParameters.EurocodeCase.N) / Math.Pow(2* Convert.ToDouble(Anchorage.HeadWallParameters.EurocodeCase.N) -1,2) * (-FlexuralWidth + Math.Sqrt(Math.Pow(FlexuralWidth, 2) + 3 * Math.Pow(Plate.Ta, 2) * Math.Pow(2 * Convert.ToDouble(Anchorage.HeadWallParameters.EurocodeCase.N)- 1, 2))) * (Plate.Ba - Plate.D) * Plate.Fy / GammaFactors.Gamma0; } }

        /// <summary>
        /// The result is rounded down to three decimals so the capped Ha does not exceed the bound.
        /// Fed = 0 makes the first term infinite.
        /// </summary>
        public override double GetHaMaxForFMVRdCheck() { return (2 * N * Math.Pow(Plate.Ta, 2) * Plate.Fy / GammaFactors.Gamma0 * (Plate.Ba - Plate.D) / (Fed) - .375 * ConstantOnN / N * GammaFactors.Gamma0 / Plate.Fy * Fed / (Plate.Ba - Plate.D) - 2 * WallAnchorParameters.WalingContext.S * (N - 1)).RoundDownNumberOfDecimals(3); }
    

        #endregion
        #endregion

        private double N { get { return Convert.ToDouble(Anchorage.HeadWallParameters.EurocodeCase.N); } }
        /// <summary>
        /// Example: N = 2 gives (2·2 − 1)² = 9.
        /// </summary>
        private double ConstantOnN { get { return Math.Pow(2 * N - 1, 2); } }

        /// <summary>
        /// Only the combined resistance check counts towards Valid here.
        /// </summary>
        public override bool LoadsCheck { get { return FMVRdValid; } }
    }
}
