/*
 * Provides the FMV,Rd bending resistance and the Ha limit shared by double centric Z-pile plates
 * that follow Ec 6.13, where the anchor count N comes from the Eurocode case. The constructor
 * computes the suggested values at once. The inherited routine caps the suggested Ha with
 * GetHaMaxForFMVRdCheck, which inverts the FMVRd formula for Ha using the plate's current Ta, Ba
 * and Fy.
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
    public abstract class AbstractTable613DoubleCentricAnchorStandardZpileEurocodePlateCheck : AbstractZpileDoubleCentricAnchoringStandardEurocodePlateCheck, IAbstractTable613DoubleCentricAnchorStandardZpileEurocodePlateCheck
    {
        public AbstractTable613DoubleCentricAnchorStandardZpileEurocodePlateCheck(IDurabilityScenario scenario, ISheetSection sheetSection, IAnchorage anchorage, IWallAnchorParameters wallAnchorParameters, IAnchorFixationContext anchorFixationContext, IPlate plate, IGammaFactors gammaFactors)
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors)
        {
            // This virtual call runs the most derived CalculateSuggestedValues after the base
            // constructors, so derived overrides such as a per-bolt Fed already apply.
            CalculateSuggestedValues();
        }

        /// <summary>
        /// DEFINICIÓN Ec 6.13
        /// </summary>
        public double X
        {
            // The lever term grows with the anchor count: N = 1 leaves Ha − D', and N = 2 adds 2(S
            // − D').
            get { return Plate.Ha - DPrime + 2.0F * (WallAnchorParameters.WalingContext.S - DPrime) * (N - 1.0F); }
        }

        /// <summary>
        /// FMV,Rd ANCLAJE DOBLE TIPO C EC6
        /// </summary>
        public override double FMVRd
        {
            // Resistance falls as X grows, so a taller plate resists less. With N = 1 the factor
            // (2N − 1)² is 1 and the leading coefficient is 4/3.
            get { return 1.3333333333333333 * N / ConstantOnN * (-X + Math.Sqrt(Math.Pow(X, 2F) + 3.0F * Math.Pow(Plate.Ta, 2F) * ConstantOnN)) * (Plate.Ba - Plate.D) * Plate.Fy / GammaFactors.Gamma0; }
        }

        public override double GetHaMaxForFMVRdCheck()
        {
            // loadTerm is the value that −X + sqrt(X² + 3Ta²(2N−1)²) must reach for FMVRd to equal
            // Fed. Solving for X and removing the N terms gives the largest Ha, rounded down so
            // the limit stays on the resisting side. With N = 1, loadTerm = 0.01 and Ta = 0.02,
            // the result is 0.06 − 0.005 + D' = 0.055 + D'.
            double loadTerm =
                (3.0F / 4.0F) * ConstantOnN / N * GammaFactors.Gamma0 / Plate.Fy * Fed / (Plate.Ba - Plate.D);
            double haMax =
                DurabilityAnchorUtilities.RoundDownNumberOfDecimals(
                                (
                                    (3.0 / 2.0 / loadTerm * Math.Pow(Plate.Ta, 2.0F) * Math.Pow(2.0F * N - 1.0F, 2.0F))
                                    - loadTerm / 2.0F
                                    - (2.0F * (WallAnchorParameters.WalingContext.S - Plate.DPrime) * (N - 1.0F))
                                    + Plate.DPrime
                                ), 3);
            return haMax;
        }

        private double N
        {
            get
            {
                // The case's N is converted to double so the formulas stay in floating point.
                return Convert.ToDouble(Anchorage.HeadWallParameters.EurocodeCase.N);
            }
        }

        private double ConstantOnN
        {
            get
            {
                // This is (2N − 1)², so N = 2 gives 9.
                return Math.Pow(2F * N - 1.0F, 2F);
            }
        }

        public override bool LoadsCheck
        {
            get { return FMVRdValid && FRdL1Valid && FRdL2Valid; }
        }
    }
}
