/*
 * Checks a swivel plate against its nut and the anchor. Geometric checks cover Bsp, Hsp, Dsg and
 * Tsp, and load checks compare the per-anchor design reaction Fed with two ring resistances and a
 * local resistance. Every value is computed on read from the plate, its swivel and nut, and the
 * fixation context given to the constructor. Valid requires the Bsp, Hsp and Tsp checks and all
 * three load checks to pass. Needed requires both a swivel in the wall's case and a non-zero Fed.
 */
using System;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SwivelPlateChecks.Interfaces;
using Kernel.Durability.Anchoring.Shared;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SwivelPlateChecks
{
    public class EurocodeSwivelCheck : IEurocodeSwivelCheck
    {
        #region Global variables

        #region Common variables

        /// <summary>
        /// The scenario is read only by Fed, which takes the head wall's main section from it.
        /// </summary>
        protected IDurabilityScenario _durabilityScenario;


        #endregion

        #endregion

        #region Constructor

        public EurocodeSwivelCheck(IDurabilityScenario durabilityScenario, ISheetSection sheetsection,
                                   IAnchorage anchorage, IWallAnchorParameters wallAnchorParameters,
                                   IAnchorFixationContext anchorFixationContext, IPlate plate, IGammaFactors gammaFactors)
        {
            _durabilityScenario = durabilityScenario;
            SheetSection = sheetsection;
            Anchorage = anchorage;
            WallAnchorParameters = wallAnchorParameters;
            AnchorFixationContext = anchorFixationContext;
            Plate = plate;
            GammaFactors = gammaFactors;
        }
        #endregion

        #region Properties

        private ISheetSection SheetSection { get; }
        private IAnchorage Anchorage { get; }
        private IWallAnchorParameters WallAnchorParameters { get; }
        private IAnchorFixationContext AnchorFixationContext;
        private IPlate Plate { get; }
        public IGammaFactors GammaFactors { get; }
        private ISwivel Swivel { get { return Plate.Swivel; } }

        /// <summary>
        /// Example: dsg = 0.08, tsp = 0.02, e = 0.10 gives max(0.12, 0.10) = 0.12.
        /// </summary>
        private double DistanceValue(double dsg, double tsp, double e)
        {
            return Math.Max(dsg + 2*tsp, e);
        }
        public double Bsp { get { return Swivel.Bsp; } }
        /// <summary>
        /// Bsp and Hsp share the same limit, but BspValid uses a strict comparison while HspValid
        /// allows equality.
        /// </summary>
        public double BspMax { get { return DistanceValue(Plate.Nut.Dsg, Swivel.Tsp, Plate.Nut.E); } }
        public bool BspValid { get { return Bsp < BspMax; } }
        public double Hsp { get { return Swivel.Hsp; } }
        public double HspMax { get { return DistanceValue(Plate.Nut.Dsg, Swivel.Tsp, Plate.Nut.E); } }
        public bool HspValid { get { return Hsp <= HspMax; } }
        public double Dsg { get { return Plate.Nut.Dsg; } }
        public double DsgMin { get { return Plate.Nut.E; } }
        public bool DsgValid { get { return Dsg <= DsgMin; } }
        public double Tsp { get { return Swivel.Tsp; } }
        private double Da { get
        {
            // Without a fixation Da is 0, so TspMin is 0 and any Tsp passes.
            if (AnchorFixationContext.AnchorFixation == null)
                return 0;
            return AnchorFixationContext.AnchorFixation.UpsetThreadDiameter - AnchorFixationContext.LossOfDiameter;
        } }
        /// <summary>
        /// Example: upset diameter 0.060 with a loss of 0.002 gives Da = 0.058 and TspMin = 0.029.
        /// </summary>
        public double TspMin { get { return Da / 2; } }
        public bool TspValid { get { return Tsp >= TspMin; } }
        private double Wsp { get { return Swivel.Wsp; } }

        #endregion

        #region Methods

        /// <summary>
        /// Always uses the per-anchor reaction; there is no bolt variant here.
        /// </summary>
        public double Fed { get { return AnchorUtilities.ReactionUlsHorizontalPerAnchor(_durabilityScenario, Anchorage, _durabilityScenario.HeadWall.MainPicker.SheetSection, Anchorage.HeadWallParameters.EurocodeCase); } }

        /// <summary>
        /// Example: Dsg = 0.08, Wsp = 0.06 gives 1.1107·(0.0064 − 0.0036) ≈ 0.00311 times
        /// Fy/Gamma0.
        /// </summary>
        public double FRDL1 { get { return (Math.PI / 2) / Math.Sqrt(2) * (Math.Pow(Plate.Nut.Dsg, 2) - Math.Pow(Swivel.Wsp, 2)) * Swivel.Fy / GammaFactors.Gamma0; } }
        public bool FRDL1Valid { get { return Fed <= FRDL1   ; } }
        public double FRDL2 { get { return (1 / Math.Sqrt(3)) * Math.PI * Plate.Nut.Dsg * Tsp * Swivel.Fy / (GammaFactors.Gamma0); } }
        /// <summary>
        /// This compares the two resistances with each other, strictly, rather than with Fed.
        /// </summary>
        public bool FRDL2Valid { get { return FRDL1 < FRDL2; } }
        /// <summary>
        /// The local resistance uses the swivel width minus the plate's hole diameter D.
        /// </summary>
        public double Floc { get { return Wsp * (Bsp - Plate.D) * Swivel.Fy / GammaFactors.Gamma0; } }
        public bool FlocValid { get { return Fed <= Floc; } }
        #endregion

        #region Interface implementation

        /// <summary>
        /// The swivel check applies only when the wall's case has a swivel and the design load is
        /// non-zero.
        /// </summary>
        public bool Needed { get { return WallAnchorParameters.EurocodeCase.IsSwivelPresent && Fed != 0; } }
        public bool Valid { get { return BspValid && HspValid && TspValid && FRDL1Valid && FRDL2Valid && FlocValid; } }
        #endregion

    }
}
