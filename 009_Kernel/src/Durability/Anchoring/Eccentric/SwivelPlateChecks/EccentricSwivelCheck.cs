/*
 * Checks a swivel plate of an eccentric anchorage against its nut and plate. It applies size
 * limits on the swivel width, height and thickness, a punching check of the body, and a local
 * punching check of the semi-round part; each punching check compares the design force Fed with a
 * resistance. Fed is the horizontal ULS reaction per anchor, shared out over N when a waling
 * exists. Every value is a getter recomputed on each read from the stored inputs, so Valid follows
 * the current Swivel, which stays settable.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Shared;
using System;

namespace Kernel.Durability.Anchoring.Eccentric.SwivelPlateChecks
{
    public class EccentricSwivelCheck : IEccentricSwivelCheck
    {
        private bool _existWaling;
        private IDurabilityScenario _durabilityScenario;
        private IWallAnchorParameters _wallAnchorParameters;

        public EccentricSwivelCheck(IDurabilityScenario durabilityScenario, 
                                    ISwivel swivel, 
                                    IPlate plate, 
                                    IAnchorage anchorLevel, 
                                    IWallAnchorParameters wallAnchorParameters, 
                                    IGammaFactors gammaFactors, 
                                    ISheetSection sheetSection,
                                    bool existWaling)
        {
            _durabilityScenario = durabilityScenario;
            Swivel = swivel;
            AnchorLevel = anchorLevel;
            Plate = plate;
            GammaFactors = gammaFactors;
            SheetSection = sheetSection;
            _existWaling = existWaling;
            _wallAnchorParameters = wallAnchorParameters;
        }

        public ISwivel Swivel { get; set; }
        public IPlate Plate { get; }
        private IAnchorage AnchorLevel { get; set; }
        public IGammaFactors GammaFactors { get; }
        private ISheetSection SheetSection { get; set; }

        public int N
        {
            get 
            { 
                // Without a sheet section or a waling, the whole reaction goes to one swivel;
                // otherwise N is the anchor spacing divided by Bd and rounded up, e.g. spacing 2.5
                // and Bd 0.6 give ceil(4.17) = 5.
                if (SheetSection == null || !_existWaling) { return 1; } 
                return Convert.ToInt32(Math.Ceiling(AnchorUtilities.GetSpacing(_durabilityScenario, AnchorLevel, SheetSection, AnchorLevel.HeadWallParameters.EccentricCase) / SheetSection.Bd));
            }
        }

        public double Fed { 
            get { 
                // With a waling the per-anchor reaction is split evenly over N; the reaction uses
                // the main picker's sheet section, not the SheetSection given to this check.
                return 
                    !_existWaling ? 
                    AnchorUtilities.ReactionUlsHorizontalPerAnchor(_durabilityScenario, AnchorLevel, _durabilityScenario.HeadWall.MainPicker.SheetSection, AnchorLevel.HeadWallParameters.EccentricCase) :
                    AnchorUtilities.ReactionUlsHorizontalPerAnchor(_durabilityScenario, AnchorLevel, _durabilityScenario.HeadWall.MainPicker.SheetSection, AnchorLevel.HeadWallParameters.EccentricCase) / N;
            }
        }

        public double BspMaxValue
        {
            // The upper bound for Bsp is the nut's Dsg plus the swivel thickness on both sides,
            // e.g. Dsg 60 and Tsp 20 give 100; the lower bound is the nut's E.
            get { return Plate.Nut.Dsg + 2 * Swivel.Tsp; }
        }

        public double BspMinValue
        {
            get { return Plate.Nut.E; }
        }

        public bool BspLessThanMaxValue
        {
            get { return Swivel.Bsp <= BspMaxValue; }
        }

        public bool BspMoreThanMinValue
        {
            get { return Swivel.Bsp >= BspMinValue; }
        }

        public bool BspValid
        {
            get { return BspLessThanMaxValue && BspMoreThanMinValue; }
        }

        public double HspMaxValue
        {
            get { return Plate.Nut.Dsg + 2 * Swivel.Tsp; }
        }

        public double HspMinValue
        {
            get { return Plate.Nut.E; }
        }

        public bool HspLessThanMaxValue
        {
            get { return Swivel.Hsp <= BspMaxValue; }
        }

        public bool HspMoreThanMinValue
        {
            get { return Swivel.Hsp >= BspMinValue; }
        }

        public bool HspValid
        {
            get { return HspLessThanMaxValue && HspMoreThanMinValue; }
        }

        public double TspMinValue
        {
            get { return Plate.Da / 2.0; }
        }

        public bool TspValid
        {
            get { return Swivel.Tsp >= TspMinValue; }
        }

        public bool DimensionsValid
        {
            get { return BspValid && HspValid && TspValid; }
        }

        public double FRdl1
        {
            // A Gamma0 of zero or less yields zero resistance, so the punching check then fails
            // for any positive Fed; the outer Max keeps the result from going negative when Dsp
            // exceeds Dsg.
            get { return Math.Max(0, GammaFactors.Gamma0 > 0 ? Math.PI / (2 * Math.Sqrt(2)) * (Math.Pow(Plate.Nut.Dsg, 2) - Math.Pow(Swivel.Dsp, 2)) * Swivel.Fy / GammaFactors.Gamma0 : 0); }
        }

        public double FRdl2
        {
            get { return GammaFactors.Gamma0 > 0 ? 1 / Math.Sqrt(3) * Math.PI * Plate.Nut.Dsg * Swivel.Tsp * Swivel.Fy / GammaFactors.Gamma0 : 0; }
        }

        public double FRdl
        {
            get { return Math.Min(FRdl1, FRdl2); }
        }

        public bool PunchingBodyValid
        {
            get { return Fed <= FRdl; }
        }

        public double C
        {
            get { return Math.Min(Plate.Ba, Swivel.Bsp); }
        }

        public double Dloc
        {
            get { return Math.Max(Plate.D, Swivel.Dsp); }
        }

        public double FlocRd
        {
            // Local resistance uses the net width C minus Dloc; e.g. Ba 120, Bsp 100, D 40 and Dsp
            // 45 give C 100 and Dloc 45, so a net 55 times Wsp. A negative net width is clamped to
            // zero.
            get { return Math.Max(0, GammaFactors.Gamma0 > 0 ? Swivel.Wsp * (C - Dloc) * Swivel.Fy / GammaFactors.Gamma0 : 0); }
        }

        public bool PunchingSemiRoundPartValid
        {
            get { return Fed <= FlocRd; }
        }

        public bool Needed
        {
            get { return _wallAnchorParameters.EccentricCase.IsSwivelPresent; }
        }

        public bool Valid
        {
            get { return DimensionsValid && PunchingBodyValid && PunchingSemiRoundPartValid; }
        }
    }
}
