/*
 * Presents an eccentric anchor plate check under Eurocode. The injected constructor hands an
 * EccentricPlateAnchorCheckWithEurocodeData to the base, and Result exposes the stored result as
 * IEurocodePlateCheck. Every other member returns a constant, whatever the result holds: case and
 * table flags are false, IsDoubleCentric and IsEccentric are true, strings are empty, numbers are
 * zero, validity flags are true and the Show flags are mixed.
 */
using Business.Durability.Interface;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability.Anchoring.Eccentric.PlatesChecks;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks;
using ViewModels.Shared;
using Unity;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public class EccentricAnchorPlateResultViewModelAtEurocode : EccentricPlateResultViewModel, IEurocodeAnchorPlateResultViewModel,
        IHandleDataViewModel<IDurabilityScenario>
    {
        /// <summary>
        /// Passes nothing to the base; unlike the injected constructor, no result is supplied.
        /// </summary>
        public EccentricAnchorPlateResultViewModelAtEurocode()
        {
        }
        [InjectionConstructor]
        public EccentricAnchorPlateResultViewModelAtEurocode(IMessenger messenger, EccentricPlateAnchorCheckWithEurocodeData result)
            : base(messenger, result)
        {
        }
        public IEurocodePlateCheck Result
        {
            get
            {
                // The as cast gives null if the stored result does not implement
                // IEurocodePlateCheck, so callers must allow for null.
                return _result as IEurocodePlateCheck;
            }
        }
        public bool IsTable63 { get { return false; } }
        public bool IsTable613 { get { return false; } }
        public bool IsTable614 { get { return false; } }
        /// <summary>
        /// These are the only true geometry flags; every table, case, swivel and bolt flag around
        /// them is false.
        /// </summary>
        public bool IsDoubleCentric { get { return true; } }
        public bool IsEccentric { get { return true; } }
        /// <summary>
        /// Limit and resistance texts are empty strings rather than zero values.
        /// </summary>
        public string BaMin { get { return ""; } }
        public string HaMax { get { return ""; } }
        public string TaMin { get { return ""; } }
        public string MMax { get { return ""; } }
        public string VMax { get { return ""; } }
        public string Mpl { get { return ""; } }
        public string Vpl { get { return ""; } }
        public string FrdM { get { return ""; } }
        public string FEd { get { return ""; } }
        public bool IsZPile74Or75 { get { return false; } }
        public bool IsSwivelPresent { get { return false; } }
        public bool IsSwivelPresentAndCase74Or75 { get { return false; } }
        public bool IsCase74NotBolt { get { return false; } }
        public bool IsZPilesSwivel74Or75 { get { return false; } }
        public bool IsZPile { get { return false; } }
        public bool IsBolt { get { return false; } }
        public bool IsCase74 { get { return false; } }
        public bool IsCase75 { get { return false; } }
        public bool IsCase74Or75 { get { return false; } }
        public bool IsCase74NotBoltZPile { get { return false; } }
        public bool IsCase76 { get { return false; } }
        /// <summary>
        /// Each validity flag is true and each value is 0, so every check reads as passed.
        /// </summary>
        public bool FPVRdValid { get { return true; } }
        public double FPVRd { get { return 0; } }
        public bool FVRdValid { get { return true; } }
        public double FVRd { get { return 0; } }
        public bool FWMVRdValid { get { return true; } }
        /// <summary>
        /// ShowFMVRdValidSwivel and ShowMedValid return true, while SHowFWMVRdValidSwivel,
        /// SHowFWMVRdValid and ShowVedValid return false; the differing capitalization is part of
        /// the member names.
        /// </summary>
        public bool ShowFMVRdValidSwivel { get { return true; } }
        public bool FMVRdValid { get { return true; } }
        public double FwEd { get { return 0; } }
        public double Ved { get { return 0; } }
        public bool VedValid { get { return true; } }
        public double VplDiv2 { get { return 0; } }
        public double Med { get { return 0; } }
        public bool MedValid { get { return true; } }
        public bool ShowMedValid { get { return true; } }
        public bool SHowFWMVRdValidSwivel { get { return false; } }
        public double FWMVRd { get { return 0; } }
        public double FpEd { get { return 0; } }
        public double FMRd { get { return 0; } }
        public bool FMRdValid { get { return true; } }
        public double FPMRd { get { return 0; } }
        public bool FPMRdValid { get { return true; } }
        /// <summary>
        /// Dimension values and their minimums, from A to G, are all 0.
        /// </summary>
        public double A { get { return 0; } }
        public double MinA1 { get { return 0; } }
        public double MinA2 { get { return 0; } }
        public double L { get { return 0; } }
        public double MinL { get { return 0; } }
        public double F { get { return 0; } }
        public double E { get { return 0; } }
        public double C { get { return 0; } }
        public double G { get { return 0; } }
        /// <summary>
        /// ShowGDiffD and ShowMvRdSwivel are false, while CValid and GDiffDValid below stay true.
        /// </summary>
        public bool ShowGDiffD { get { return false; } }
        public bool ShowMvRdSwivel { get { return false; } }
        public bool Frdl1Valid { get { return true; } }
        public double Frdl1 { get { return 0; } }
        public bool Frdl2Valid { get { return true; } }
        public double Frdl2 { get { return 0; } }
        public double BaMultiplier { get { return 0; } }
        public double Bsp { get { return 0; } }
        public bool CValid { get { return true; } }
        public double GDiffD { get { return 0; } }
        public bool GDiffDValid { get { return true; } }
        public double CDiffG { get { return 0; } }
        public bool SHowFWMVRdValid { get { return false; } }
        public bool ShowVedValid { get { return false; } }
    }
}
