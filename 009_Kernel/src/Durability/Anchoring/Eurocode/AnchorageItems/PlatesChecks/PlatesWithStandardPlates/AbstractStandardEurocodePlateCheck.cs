using System;
using System.Linq;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Business.Durability.Anchor;
using Common.Enums;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithStandardPlates
{
    /// <summary>
    /// Contract check for "standard" anchoring
    /// </summary>
    [Serializable]
    public abstract class AbstractStandardEurocodePlateCheck : AbstractEurocodePlateCheck, IStandardEurocodePlateCheck
    {
        #region Constructor & public methods

        /// <summary>
        /// Constructor that intializes the analysis concerning anchors and sheet material.
        /// </summary>
        public AbstractStandardEurocodePlateCheck(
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

        #region Check values

        /// <summary>
        /// EN1993-1-1 6.2.7
        /// </summary>
        public override double DPrime
        {
            // Effective diameter is the mean of the hole diameter and the nut's Dsg; it is used as
            // the offset in FMVRd.
            get { return 0.5 * (Plate.D + Plate.Nut.Dsg); }
        }

        /// <summary>
        /// EN1993-1-1 Formule 6.15: "Folgens breukschouw uitgewaaierd" error in the pdf because they use Bap and a in this section but a in this section comes from the analysis of the documentation "UITWAAIERD" that is mentionded in the pdf. In this documentation the W[t | h] definition using Bap is not used. This is fixed here
        /// </summary>
        public override double FMVRd
        {
            get
            {
                double x = FlexuralWidth;
                // For a steel pile in case 61, the back plate of a bolt uses its own width Ba
                // instead of FlexuralWidth. The comparison Plate ==
                // Anchorage.BoltContext.BackPlate dereferences BoltContext without a null check.
                if (SheetSection?.Type == SheetPileType.ZPile && EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case74 && IsBolt && Plate == Anchorage.BoltContext.BackPlate)
                {
                    x = Anchorage?.BoltContext?.BackPlate?.Ba ?? 0.0;
                }
                else if (SheetSection?.Type == SheetPileType.ZPile && EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75b && !IsBolt)
                {
                    // In case 75, a plate that is neither the bolt's front plate nor its back
                    // plate uses its own width Ba.
                    if (Plate != Anchorage?.BoltContext?.FrontPlate && Plate != Anchorage?.BoltContext?.BackPlate)
                    {
                        x = Plate.Ba;
                    }
                }

                const double eta = 2.0 / 3.0;
                // c = −(x − D′) + √((x − D′)² + 3Ta²) is never negative. Example: x − D′ = 0.1 and
                // Ta = 0.02 gives about 0.0058.
                double c = -(x - DPrime) + Math.Sqrt(Math.Pow(x - DPrime, 2.0) + 3.0 * Math.Pow(Plate.Ta, 2.0));
                return eta * c * (FlexuralHeight - Plate.D) * Plate.Fy / GammaFactors.Gamma0;
            }
        }

        /// <summary>
        /// FRd,L1, Governs if Dsg >= Dg + sqrt(2) Ta  <=> UIT
        /// </summary>
        public override double FRdL1
        {
            // Clamped at zero for a nut smaller than the hole (Dsg < D).
            get { return Math.Max(0.0, Math.PI / (2.0 * Math.Sqrt(2.0)) * (Math.Pow(Plate.Nut.Dsg, 2.0) - Math.Pow(Plate.D, 2.0)) * Plate.Fy / GammaFactors.Gamma0); }
        }

        /// <summary>
        /// FRd,L2, Governs if Dsg < Dg + sqrt(2) Ta  <=> NIET UIT
        /// </summary>
        public override double FRdL2
        {
            get { return Math.PI * Plate.Nut.Dsg * Plate.Ta / Math.Sqrt(3.0) * Plate.Fy / GammaFactors.Gamma0; }
        }

        /// <summary>
        /// The width that will be used in the calcualtion
        /// </summary>
        public abstract double FlexuralWidth { get; }


        /// <summary>
        /// The height that will be used in the calcualtion
        /// </summary>
        public abstract double FlexuralHeight { get; }
        #endregion
    }
}
