/*
 * Presents one Eurocode anchor plate check result to a WPF view. Every bound property reads the
 * injected IEurocodePlateCheck when it is accessed and turns it into display strings, validity
 * flags and visibility switches. Lengths are read as metres, and forces and moments are scaled by
 * 1000 into kilonewton units. Both are then formatted through unit extensions for the unit system
 * held by UndoRedoViewModel. A set of boolean properties classifies the check by anchoring case,
 * pile type, bolt or anchor, and swivel presence. The Show* flags combine these with the check's
 * own verdicts to decide which warnings appear. Result is fixed at construction and no computed
 * value is cached, so the view sees new values only when Update raises change notifications; a
 * command opens the loads image dialog through the base class messenger.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Business.Durability;
using Business.Durability.Anchor;
using Business.Shared;
using Common.Enums;
using Common.Extensions;
using GalaSoft.MvvmLight.Command;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithSwivelPlates.Zpiles;
using UnitsNet;
using Unity;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public class EurocodeAnchorPlateResultViewModel
        : HandleConversionViewModel<Business.Durability.Interface.IDurabilityScenario>,
            IEurocodeAnchorPlateResultViewModel
    {
        /// <summary>
        /// Set only by the injection constructor. C reads it only for bolts and requires both
        /// HasValue and true, so null and false behave alike there.
        /// </summary>
        readonly bool? _isFrontPlate;
        /// <summary>
        /// All three states matter here. True collapses the case 74 bolt layout in
        /// CollapsedIfCase74BoldBack, while null (not false) collapses the case 75b anchor layout
        /// in CollapsedIfCase75AnchorFront.
        /// </summary>
        readonly bool? _isBackPlate;
        /// <summary>
        /// Passed as is to the dialog message in ShowLoadsImage; no getter reads it.
        /// </summary>
        readonly ILoadsImageViewModel _loadsImageViewModel;
        /// <summary>
        /// Supplies the wall's Eurocode case, which CanShowLoadsImageCommand and IsSwivelPresent
        /// read instead of the case carried by Result.
        /// </summary>
        readonly IWallAnchorParameters _wallParameters;

        
        /// <summary>
        /// Parameterless constructor for no-argument creation such as the XAML designer. It
        /// registers with no messenger and RegisterToken.None, and outside design mode it leaves
        /// Result null, so the null-guarded getters show "0" or false.
        /// </summary>
        public EurocodeAnchorPlateResultViewModel() : base(null, RegisterToken.None)
        {
            if (IsInDesignMode)
            {
                // Builds a sample case 74 Z-pile swivel check from default business objects, so
                // the designer has a populated Result to render.
                Result = new Case74AnchorSwivelZpileEurocodePlateCheck(new DurabilityScenario(), new SheetSection() { Type = SheetPileType.ZPile }, new Anchorage(), new WallAnchorParameters() { EurocodeCase = new EurocodeAnchorCase(EnumEurocodeAnchoringCase.Case74) }, new AnchorContext(), new Plate(true) { SteelGrade = new PlateSteelGrade() }, new GammaFactors());
            }
        }


        /// <summary>
        /// Unity picks this constructor because of the attribute. The two nullable flags stay null
        /// when the registration does not supply them.
        /// </summary>
        [InjectionConstructor]
        public EurocodeAnchorPlateResultViewModel(ILoadsImageViewModel loadsImageViewModel, IWallAnchorParameters wallParameters, Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.IEurocodePlateCheck result, GalaSoft.MvvmLight.Messaging.IMessenger messenger, bool? isFrontPlate = null, bool? isBackPlate = null)
            : base(
                messenger, RegisterToken.All)
        {
            _isFrontPlate = isFrontPlate;
            _isBackPlate = isBackPlate;
            _loadsImageViewModel = loadsImageViewModel;
            _wallParameters = wallParameters;
            // Result has no setter, so the constructors are the only places it is assigned. Later
            // changes reach the view only through values inside the check object and a call to
            // Update.
            Result = result;
        }


        /// <summary>
        /// Collapsed when either of the two rules below collapses, otherwise Visible.
        /// ParamsCollapsedIfCase74BoldBack applies the same test to pick its label.
        /// </summary>
        public Visibility CollapsedIfCase74BoldBack_Or_CollapsedIfCase75AnchorFront
        {
            get
            {
                if (CollapsedIfCase74BoldBack == Visibility.Collapsed)
                {
                    return Visibility.Collapsed;
                }
                if (CollapsedIfCase75AnchorFront == Visibility.Collapsed)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }


        public Visibility CollapsedIfCase74BoldBack
        {
            get
            {
                var result = Result;
                // Only the plain Case74 matches, not Case74_Swivel, and a null Result compares as
                // not equal and stays Visible. Example: case 74, bolt, back plate gives Collapsed;
                // the same with a front plate or with _isBackPlate null gives Visible.
                if (result?.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case74 && IsBolt)
                {
                    if (_isBackPlate == true)
                    {
                        return Visibility.Collapsed;
                    }
                }
                return Visibility.Visible;
            }
        }


        public Visibility CollapsedIfCase75AnchorFront
        {
            get
            {
                var result = Result;
                // Collapses only for plain Case75b (not the swivel variant) with an anchor rather
                // than a bolt, and only when no back-plate flag was given. Passing false for
                // isBackPlate keeps it Visible.
                if (result?.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75b)
                {
                    if (IsBolt == false)
                    {
                        if (_isBackPlate == null)
                        {
                            return Visibility.Collapsed;
                        }
                    }
                }
                return Visibility.Visible;
            }
        }
        
        /// <summary>
        /// Returns "b{a}" in exactly the cases where
        /// CollapsedIfCase74BoldBack_Or_CollapsedIfCase75AnchorFront is Collapsed, and "g"
        /// otherwise, so the label follows the hidden layout.
        /// </summary>
        public string ParamsCollapsedIfCase74BoldBack
        {
            get
            {
                if (CollapsedIfCase74BoldBack == Visibility.Collapsed || CollapsedIfCase75AnchorFront == Visibility.Collapsed)
                {
                    return "b{a}";
                }
                return "g";
            }
        }     

        ICommand _showLoadsImageCommand;
        public ICommand ShowLoadsImageCommand
        {
            get
            {
               // Created on first read and cached, so bindings always get the same instance. The
               // bound command parameter must be a Window, which becomes the dialog owner.
               return _showLoadsImageCommand ?? (_showLoadsImageCommand = new RelayCommand<Window>(ShowLoadsImage));
            }
        }

        public bool CanShowLoadsImageCommand
        {
            get
            {
                // Taken together, the checks return false whenever the section is a Z or U pile
                // and the wall case is plain 75a, 75b or 76. Swivel variants, other pile types,
                // and a null Result or wall case all fall through to true. The case is read from
                // _wallParameters, not from Result.
                if (Result?.SheetSection?.Type == SheetPileType.UPile && _wallParameters?.EurocodeCase?.Case == EnumEurocodeAnchoringCase.Case75b)
                {
                    return false;
                }
                if (Result?.SheetSection?.Type == SheetPileType.UPile && _wallParameters?.EurocodeCase?.Case == EnumEurocodeAnchoringCase.Case75a)
                {
                    return false;
                }
                if (Result?.SheetSection?.Type == SheetPileType.UPile && _wallParameters?.EurocodeCase?.Case == EnumEurocodeAnchoringCase.Case76)
                {
                    return false;
                }
                if ((Result?.SheetSection?.Type == SheetPileType.ZPile || Result?.SheetSection?.Type == SheetPileType.UPile) && 
                    (_wallParameters?.EurocodeCase?.Case == EnumEurocodeAnchoringCase.Case76 || _wallParameters?.EurocodeCase?.Case == EnumEurocodeAnchoringCase.Case75a || _wallParameters?.EurocodeCase?.Case == EnumEurocodeAnchoringCase.Case75b)
                    )
                {
                    return false;
                }
                return true;
            }
        }



        /// <summary>
        /// Assigned once by a constructor. Every computed property below reads it on each access
        /// instead of copying its values.
        /// </summary>
        public IEurocodePlateCheck Result { get; }



        /// <summary>
        /// True only for the four double-centric cases when they are checked with a bolt.
        /// </summary>
        public bool IsTable63
        {
            get { return IsDoubleCentric && IsBolt; }
        }



        /// <summary>
        /// A null Result gives false. This matches Double_Case_C_A_E with an anchor, and IsTable614
        /// is the same test for Double_Case_D_A_E, so at most one of the two is true.
        /// </summary>
        public bool IsTable613
        {
            get
            {
                if (Result == null)
                {
                    return false;
                }
                return IsBolt == false && Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Double_Case_C_A_E;
            }
        }

        public bool IsTable614
        {
            get
            {
                if (Result == null)
                {
                    return false;
                }
                return IsBolt == false && Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Double_Case_D_A_E;
            }
        }




        /// <summary>
        /// Groups the four Double_Case_*_A_E values (C, D, E and F); IsTable63 builds on it.
        /// </summary>
        public bool IsDoubleCentric
        {
            get
            {
                return Result != null && (Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Double_Case_C_A_E || Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Double_Case_D_A_E || Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Double_Case_E_A_E || Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Double_Case_F_A_E);
            }
        }

        /// <summary>
        /// A null Result counts as not a bolt. The case flags that use IsBolt == false also require
        /// a Result, so null still yields false there.
        /// </summary>
        public bool IsBolt
        {
            get
            {
                if (Result == null)
                {
                    return false;
                }
                return Result.IsBolt;
            }
        }



        /// <summary>
        /// Fixed false; it does not read Result.
        /// </summary>
        public bool IsEccentric
        {
            get { return false; }
        }


        /// <summary>
        /// False when there is no Result or no section. Anything not a Z pile, including U piles
        /// and missing section data, therefore takes the IsZPile == false branches.
        /// </summary>
        public bool IsZPile
        {
            get
            {
                if (Result?.SheetSection == null)
                {
                    return false;
                }
                return Result.SheetSection.Type == SheetPileType.ZPile;
            }
        }

        /// <summary>
        /// Covers the six case 74 and 75 values, swivel variants included. IsCase74 and IsCase75
        /// split the same set, so this equals IsCase74 || IsCase75.
        /// </summary>
        public bool IsCase74Or75
        {
            get
            {
                return Result != null && (Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case74
                                          || Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case74_Swivel
                                          || Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75a
                                          || Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75a_Swivel
                                          || Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75b
                                          || Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75b_Swivel);
            }
        }

        /// <summary>
        /// Example: Z pile, Case75a_Swivel, anchor with a swivel, CGValid false and GDiffDValid
        /// true gives true. Flipping GDiffDValid to false or CGValid to true makes it false. It
        /// gates ShowFMVRdValidSwivel.
        /// </summary>
        public bool IsCase74Or75ZPileSwivelWithCGCondition
        {
            get { return IsCase74Or75 && IsZPile && IsSwivelPresent && !CValid && GDiffDValid; }
        }

        public bool IsCase76
        {
            get
            {
                return Result != null && (Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case76
                                          || Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case76_Swivel);
            }
        }

        /// <summary>
        /// Includes Case74_Swivel, unlike the plain-Case74 tests in the visibility rules and in C.
        /// </summary>
        public bool IsCase74
        {
            get
            {
                return Result != null && (Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case74 || Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case74_Swivel);
            }
        }


        public bool IsCase74NotBolt
        {
            get { return IsCase74 && IsBolt == false; }
        }

        public bool IsCase74NotBoltUPileNoSwivel
        {
            get
            {
                // Requires the plain Case74, and the Case74_Swivel counterpart below is otherwise
                // identical. Both count any non-Z section, including a missing one, on the U-pile
                // side.
                return Result != null && Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case74 && IsBolt == false && IsZPile == false;
            }
        }

        public bool IsCase74NotBoltUPileSwivel
        {
            get
            {
                return Result != null && Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case74_Swivel && IsBolt == false && IsZPile == false;
            }
        }

        public bool IsCase74NotBoltZPile
        {
            get { return IsCase74NotBolt && IsZPile; }
        }

        public bool IsCase75
        {
            get {
                return Result != null && (Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75a
                                          || Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75a_Swivel
                                          || Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75b
                                          || Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75b_Swivel);
            }
        }

        /// <summary>
        /// Matches both the plain and the swivel 75b values; BaMultiplier repeats this test inline.
        /// </summary>
        public bool IsCase75b
        {
            get
            {
                return Result != null && (Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75b
                                          || Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75b_Swivel);
            }
        }

        /// <summary>
        /// Forwards a flag decided by the check itself. It feeds IsSwivelPresentAndCase74Or75 and
        /// ShowMvRdSwivel.
        /// </summary>
        public bool ShowFMRDAndFvRd
        {
            get
            {
                return Result != null && Result.ShowFMRDAndFvRd;
            }
        }

        public bool IsSwivelPresent
        {
            // The swivel flag comes from the wall case, but a bolt never counts as having a
            // swivel, so bolt results always take the non-swivel layout.
            get { return _wallParameters.EurocodeCase.IsSwivelPresent && IsBolt == false; }
        }

        public bool IsSwivelPresentAndCase74Or75
        {
            get { return IsSwivelPresent && IsCase74Or75 && ShowFMRDAndFvRd; }
        }

        public bool IsZPile74Or75
        {
            get { return IsZPile && (IsCase74 || IsCase75); }
        }

        /// <summary>
        /// Gives the same result as IsZPile74Or75 &amp;&amp; IsSwivelPresent, written as nested
        /// checks.
        /// </summary>
        public bool IsZPilesSwivel74Or75
        {
            get
            {
                if (IsZPile)
                {
                    if (IsCase74 || IsCase75)
                    {
                        return IsSwivelPresent;
                    }
                }
                return false;
            }

        }

        /// <summary>
        /// Example: Z pile, case 74, anchor with a swivel and CGValid false shows it; CGValid true
        /// hides it.
        /// </summary>
        public bool ShowGDiffD
        {
            get { return IsZPilesSwivel74Or75 && !CValid; }
        }

        public bool ShowMvRdSwivel
        {
            // Complements IsSwivelPresentAndCase74Or75. With a swivel present exactly one of the
            // two is true, because this one takes every case outside 74/75 and every case where
            // the check does not ask for FMRd and FvRd.
            get { return IsSwivelPresent && (IsCase74Or75 == false || ShowFMRDAndFvRd == false); }
        }

        /// <summary>
        /// Plate dimensions are read as metres and formatted as millimetres or inches for the
        /// current unit system. A missing Result or plate shows "0".
        /// </summary>
        public string Ba { get { return Result?.Plate == null ? "0" : Length.FromMeters(Result.Plate.Ba).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F0", "F2"); } }

        public string BaMin
        {
            get
            {
                // For an anchor on a Z pile in Double_Case_C_A_E, the minimum shown is the
                // section's Bc instead of Result.BaMin. BaMultiplierLetter switches to "bc" on the
                // same condition, so label and value agree. A null Result short-circuits the chain
                // and falls through to "0".
                if (Result?.SheetSection.Type == SheetPileType.ZPile && Result?.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Double_Case_C_A_E && IsBolt == false)
                {
                    return Length.FromMeters(Result.SheetSection.Bc).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F0", "F2");
                }
                return Result == null ? "0" : Length.FromMeters(Result.BaMin).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F0", "F2");
            }
        }

        public string BaMultiplier
        {
            get
            {
                if (Result != null && (Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75b || Result.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75b_Swivel))
                {
                    return "";
                }
                // Results for 75b, plain or swivel, show no factor; every other result shows 0.8
                // formatted through ToStrInvariant.
                return (0.8).ToStrInvariant();
            }
        }

        public string BaMultiplierLetter
        {
            get
            {
                if (Result?.SheetSection.Type == SheetPileType.ZPile && Result?.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Double_Case_C_A_E && IsBolt == false)
                {
                    return "bc";
                }
                return "b";
            }
        }

        /// <summary>
        /// Each *Valid flag forwards the check's own verdict and reads false when there is no
        /// Result, so missing data displays as failed.
        /// </summary>
        public bool BaValid { get { return Result == null ? false : Result.BaValid; } }

        public bool HaValid { get { return Result == null ? false : Result.HaValid; } }

        public string Ha { get { return Result?.Plate == null ? "0" : Length.FromMeters(Result.Plate.Ha).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F0", "F2"); } }
        public string HaMax { get { return Result == null ? "0" : Length.FromMeters(Result.HaMax).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F0", "F2"); } }

        public bool TaValid { get { return Result == null ? false : Result.TaValid; } }

        public string TaMin { get { return Result == null ? "0" : Length.FromMeters(Result.TaMin).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F0", "F2"); } }

        public string Ta { get { return Result?.Plate == null ? "0" : Length.FromMeters(Result.Plate.Ta).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F0", "F2"); } }

        /// <summary>
        /// Z-pile geometry values pass F1 as the first format string, except D, L, GDiffD and
        /// CDiffG, which pass F2.
        /// </summary>
        public string A { get { return Result == null ? "0" : Length.FromMeters(Result.ZpileA).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F1", "F2"); } }
        /// <summary>
        /// Fixed minimums that do not depend on Result. 0.003 m is 3 mm and 0.0005 m is 0.5 mm;
        /// MinL below is 0.015 m, or 15 mm.
        /// </summary>
        public string MinA1 { get { return Length.FromMeters(0.003).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F1", "F2"); } }
        public string MinA2 { get { return Length.FromMeters(0.0005).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F1", "F2"); } }
        public string D { get { return Result == null ? "0" : Length.FromMeters(Result.ZpileCorbelSide).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F2", "F2"); } }
        public string L { get { return Result == null ? "0" : Length.FromMeters(Result.ZpileL).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F2", "F2"); } }
        public string MinL { get { return Length.FromMeters(0.015).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F1", "F2"); } }

        public string F { get { return Result == null ? "0" : Length.FromMeters(Result.ZpileF).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F1", "F2"); } }
        public string E { get { return Result == null ? "0" : Length.FromMeters(Result.ZpileE).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F1", "F2"); } }
        public string DPrime { get { return Result == null ? "0" : Length.FromMeters(Result.DPrime).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F1", "F2"); } }
        public string C { get {
                // Only plain Case74 and Case75a on a Z pile can switch to the section's C_Plate,
                // and then only for an anchor or for a bolt on a front plate. Example: Case75a, Z
                // pile, bolt with isFrontPlate true uses C_Plate. The same bolt with isFrontPlate
                // null or false, a swivel case or a U pile uses Result.C.
                if (Result?.SheetSection.Type == SheetPileType.ZPile && (Result?.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case74 || Result?.EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75a))
                {
                    if ((IsBolt == false || (IsBolt && _isFrontPlate.HasValue && _isFrontPlate.Value)))
                    {
                        return Length.FromMeters(Result.SheetSection.C_Plate).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F1", "F2");
                    }
                }
                return Result == null ? "0" : Length.FromMeters(Result.C).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F1", "F2");
            } }
        /// <summary>
        /// Named after C but forwards Result.CGValid. ShowGDiffD and
        /// IsCase74Or75ZPileSwivelWithCGCondition need it to be false.
        /// </summary>
        public bool CValid { get { return Result == null ? false : Result.CGValid; } }

        /// <summary>
        /// Expects Result.Plate.Swivel to exist whenever Result is set, since only Result itself is
        /// tested for null.
        /// </summary>
        public string Bsp { get { return Result == null ? "0" : Length.FromMeters(Result.Plate.Swivel.Bsp).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F0", "F2"); } }
        public string G { get { return Result == null ? "0" : Length.FromMeters(Result.ZpileG).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F1", "F2"); } }
        public string GDiffD { get { return Result == null ? "0" : Length.FromMeters(Result.GDiffD).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F2", "F2"); } }
        public string CDiffG { get { return Result == null ? "0" : Length.FromMeters(Result.CDiffG).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F2", "F2"); } }
        
        public bool GDiffDValid { get { return Result == null ? false : Result.GDiffDValid; } }

        /// <summary>
        /// Forces from the check are multiplied by 1000 and then read as kilonewtons, so a Fed of
        /// 0.25 becomes 250 kN before conversion to kN or kips. The format strings F0 and F1 are
        /// passed along.
        /// </summary>
        public string FEd{ get { return Result == null ? "0" : Force.FromKilonewtons(Result.Fed * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); } }
        public string FpEd { get { return Result == null ? "0" : Force.FromKilonewtons(Result.FpEd * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); } }
        public string FwEd { get { return Result == null ? "0" : Force.FromKilonewtons(Result.FwEd * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); } }
        public bool FMVRdValid { get { return Result == null ? false : Result.FMVRdValid; } }
        /// <summary>
        /// Shown only for the Z-pile swivel 74/75 configuration with the C/G condition, and only
        /// when the FMVRd check failed.
        /// </summary>
        public bool ShowFMVRdValidSwivel { get { return Result != null && IsCase74Or75ZPileSwivelWithCGCondition && FMVRdValid == false; } }
        public string FMVRd { get { return Result == null ? "0" : Force.FromKilonewtons(Result.FMVRd * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); } }
        public bool FWMVRdValid { get { return Result == null ? false : Result.FWMVRdValid; } }
        /// <summary>
        /// The two warnings split failed case 74 anchors on non-Z sections by case value: plain
        /// Case74 uses this one and Case74_Swivel uses the next.
        /// </summary>
        public bool SHowFWMVRdValid { get { return IsCase74NotBoltUPileNoSwivel && FWMVRdValid == false; } }
        public bool SHowFWMVRdValidSwivel { get { return IsCase74NotBoltUPileSwivel && FWMVRdValid == false; } }

        public string FWMVRd { get { return Result == null ? "0" : Force.FromKilonewtons(Result.FWMVRd * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); } }
        public bool FVRdValid { get { return Result == null ? false : Result.FVRdValid; } }
        public string FVRd { get { return Result == null ? "0" : Force.FromKilonewtons(Result.FVRd * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); } }
        public bool FPVRdValid { get { return Result == null ? false : Result.FPVRdValid; } }
        public string FPVRd { get { return Result == null ? "0" : Force.FromKilonewtons(Result.FPVRd * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); } }
        public bool FPMRdValid { get { return Result == null ? false : Result.FPMRdValid; } }
        /// <summary>
        /// ShowFPMRdValid and ShowFMRdValid split by pile type. A failed FPMRd warns only on non-Z
        /// sections and a failed FMRd only on Z piles.
        /// </summary>
        public bool ShowFPMRdValid { get { if (Result == null) return false; return IsZPile == false && Result.FPMRdValid == false; } }
        public string FPMRd { get { return Result == null ? "0" : Force.FromKilonewtons(Result.FPMRd * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); } }
        /// <summary>
        /// Moments get the same 1000 scaling and are read as kilonewton-metres before conversion to
        /// kilonewton-metres or kilopound-force-feet.
        /// </summary>
        public string Med { get { return Result == null ? "0" : Torque.FromKilonewtonMeters(Result.Med * 1000).FromKiloNewtonMeterOrKiloPoundForceFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); } }
        /// <summary>
        /// Ved is formatted as a force per length, while VMax below formats the same Result.Ved as
        /// a plain force; likewise MMax repeats the Med value.
        /// </summary>
        public string Ved { get { return Result == null ? "0" : Force.FromKilonewtons(Result.Ved * 1000).FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); } }
        public bool MedValid { get { return Result == null ? false : Result.MedValid; } }
        /// <summary>
        /// Both warnings appear only for case 74 anchors on Z piles whose check failed.
        /// </summary>
        public bool ShowMedValid { get { return Result != null && IsCase74NotBoltZPile && MedValid == false; } }
        public bool ShowVedValid { get { return Result != null && IsCase74NotBoltZPile && VedValid == false; } }

        public bool Frdl1Valid { get { return Result == null ? false : Result.FRdL1Valid; } }
        public string Frdl1 { get { return Result == null ? "0" : Force.FromKilonewtons(Result.FRdL1 * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); } }
        public bool Frdl2Valid { get { return Result == null ? false : Result.FRdL2Valid; } }
        public string Frdl2 { get { return Result == null ? "0" : Force.FromKilonewtons(Result.FRdL2 * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); } }

        public bool FMRdValid { get { return Result == null ? false : Result.FMRdValid; } }
        public bool ShowFMRdValid { get { if (Result == null) return false; return IsZPile && Result.FMRdValid == false; } }
        public string FMRd { get { return Result == null ? "0" : Force.FromKilonewtons(Result.FMRd * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); } }
        public string MMax { get { return Result == null ? "0" : Torque.FromKilonewtonMeters(Result.Med * 1000).FromKiloNewtonMeterOrKiloPoundForceFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); } }
        public string VMax { get { return Result == null ? "0" : Force.FromKilonewtons(Result.Ved * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); } }
        public string Mpl { get { return Result == null ? "0" : Torque.FromKilonewtonMeters(Result.MplRd * 1000).FromKiloNewtonMeterOrKiloPoundForceFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); } }
        public string Vpl { get { return Result == null ? "0" : Force.FromKilonewtons(Result.VplRd * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); } }
        public string VplDiv2 { get { return Result == null ? "0" : Force.FromKilonewtons(Result.VplRdDiv2 * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); } }
        public bool VedValid { get { return Result == null ? false : Result.VedValid; } }
        public string FrdM { get { return Result == null ? "0" : Force.FromKilonewtons(Result.FRdM * 1000).FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1"); } }

        public bool Valid { get { return Result == null ? false : Result.Valid; } }

        public string X {  
            get
            {
                if (Result == null)
                {
                    return "0";
                }
                // Only checks that implement
                // IAbstractTable613DoubleCentricAnchorStandardZpileEurocodePlateCheck carry X. Any
                // other check, like a missing one, shows "0".
                var table = Result as Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesZpiles.IAbstractTable613DoubleCentricAnchorStandardZpileEurocodePlateCheck;
                if (table == null)
                {
                    return "0";
                }

                return Length.FromMeters(table.X).FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "F0", "F2");
            } 
        }

        /// <summary>
        /// These members return fixed values and never read Result, so every binding to them sees
        /// true, 0 or false whatever check is displayed. IsCaseA through IsCaseEOrF are all false.
        /// </summary>
        public bool PlateResistanceValid {  get { return true; } }
        public double Fed { get { return 0; } }
        public double FrdL1 { get { return 0; } }
        public double FrdL2 { get { return 0; } }
        public double FrdL { get { return 0; } }
        public bool PlatePunchingValid { get { return true; } }
        public bool BaLessThanMaxValue { get { return true; } }
        public double BaMaxValue { get { return 0; } }
        public bool BaMoreThanMinValue { get { return true; } }
        public double BaMinValue { get { return 0; } }
        public double HaMaxValue { get { return 0; } }
        public bool TaMoreThanMinValue1 { get { return true; } }
        public double TaMinValue1 { get { return 0; } }
        public bool TaMoreThanMinValue2 { get { return true; } }
        public double TaMinValue2 { get { return 0; } }
        public bool TaMoreThanMinValue3 { get { return true; } }
        public double TaMinValue3 { get { return 0; } }
        public bool IsCaseA { get { return false; } }
        public bool IsCaseB { get { return false; } }
        public bool IsCaseC { get { return false; } }
        public bool IsCaseD { get { return false; } }
        public bool IsCaseE { get { return false; } }
        public bool IsCaseF { get { return false; } }
        public bool IsCaseAOrB { get { return false; } }
        public bool IsCaseCOrD { get { return false; } }
        public bool IsCaseEOrF { get { return false; } }
        /// <summary>
        /// Nothing to reset or sync here. No displayed value is stored in this class; each is
        /// recomputed from Result when read.
        /// </summary>
        public override void ResetValues()
        {
        }
        public override void SyncWithModel()
        {
        }
        /// <summary>
        /// Raises change notifications so the bindings re-read the computed values. A property left
        /// out of this list keeps its old value on screen. For example, the Collapsed*
        /// visibilities and TooltipInformation are not listed.
        /// </summary>
        public override void Update()
        {
            // Each notification makes bound controls call that getter again. A change to
            // UndoRedoViewModel.CurrentSystemUnit or to values inside Result reaches the screen
            // only once Update runs.
            RaisePropertyChanged(() => this.A); 
            RaisePropertyChanged(() => this.Bsp);
            RaisePropertyChanged(() => this.MinA1);
            RaisePropertyChanged(() => this.MinA2);
            RaisePropertyChanged(() => this.L);
            RaisePropertyChanged(() => this.F);
            RaisePropertyChanged(() => this.E);
            RaisePropertyChanged(() => this.G);
            RaisePropertyChanged(() => this.FEd);
            RaisePropertyChanged(() => this.FpEd);
            RaisePropertyChanged(() => this.FwEd);
            RaisePropertyChanged(() => this.GDiffD);
            RaisePropertyChanged(() => this.CDiffG);
            RaisePropertyChanged(() => this.IsCase74Or75ZPileSwivelWithCGCondition);
            RaisePropertyChanged(() => this.GDiffDValid);
            RaisePropertyChanged(() => this.FMRd);
            RaisePropertyChanged(() => this.FMRdValid);
            RaisePropertyChanged(() => this.ShowFMRdValid);
            RaisePropertyChanged(() => this.ShowFPMRdValid);
            RaisePropertyChanged(() => this.Frdl2);
            RaisePropertyChanged(() => this.Frdl2Valid);
            RaisePropertyChanged(() => this.Frdl1);
            RaisePropertyChanged(() => this.Frdl1Valid);
            RaisePropertyChanged(() => this.FVRd);
            RaisePropertyChanged(() => this.FVRdValid);
            RaisePropertyChanged(() => this.Med);
            RaisePropertyChanged(() => this.MedValid);
            RaisePropertyChanged(() => this.Ved);
            RaisePropertyChanged(() => this.FWMVRd);
            RaisePropertyChanged(() => this.FWMVRdValid);
            RaisePropertyChanged(() => this.SHowFWMVRdValid);
            RaisePropertyChanged(() => this.SHowFWMVRdValidSwivel);
            RaisePropertyChanged(() => this.CValid);
            RaisePropertyChanged(() => this.ShowGDiffD);
            RaisePropertyChanged(() => this.ShowVedValid);
            RaisePropertyChanged(() => this.ShowMedValid);
            RaisePropertyChanged(() => this.IsZPilesSwivel74Or75);
            RaisePropertyChanged(() => this.IsCase74NotBolt);
            RaisePropertyChanged(() => this.IsCase74NotBoltZPile);
            RaisePropertyChanged(() => this.IsCase74NotBoltUPileNoSwivel);
            RaisePropertyChanged(() => this.IsCase74NotBoltUPileSwivel);
            RaisePropertyChanged(() => this.IsBolt);
            RaisePropertyChanged(() => this.IsZPile);
            RaisePropertyChanged(() => this.IsCase74);
            RaisePropertyChanged(() => this.IsCase75);
            RaisePropertyChanged(() => this.IsCase75b);
            RaisePropertyChanged(() => this.IsCase74Or75);
            RaisePropertyChanged(() => this.IsCase76);
            RaisePropertyChanged(() => this.IsSwivelPresent);
            RaisePropertyChanged(() => this.IsSwivelPresentAndCase74Or75);
            RaisePropertyChanged(() => this.IsZPile74Or75);
            RaisePropertyChanged(() => this.Ba);
            RaisePropertyChanged(() => this.BaMin);
            RaisePropertyChanged(() => this.BaValid);
            RaisePropertyChanged(() => this.BaMultiplier);
            RaisePropertyChanged(() => this.HaMax);
            RaisePropertyChanged(() => this.HaValid);
            RaisePropertyChanged(() => this.Ha);
            RaisePropertyChanged(() => this.Ta);
            RaisePropertyChanged(() => this.TaMin);
            RaisePropertyChanged(() => this.TaValid);
            RaisePropertyChanged(() => this.MMax);
            RaisePropertyChanged(() => this.VMax);
            RaisePropertyChanged(() => this.Mpl);
            RaisePropertyChanged(() => this.FrdM);
            RaisePropertyChanged(() => this.Vpl);
            RaisePropertyChanged(() => this.VplDiv2);
            RaisePropertyChanged(() => this.FMVRd);
            RaisePropertyChanged(() => this.Valid);
            RaisePropertyChanged(() => this.IsTable63);
            RaisePropertyChanged(() => this.IsTable613);
            RaisePropertyChanged(() => this.IsTable614);
            RaisePropertyChanged(() => this.X);
            RaisePropertyChanged(() => this.DPrime);
            RaisePropertyChanged(() => this.C);
            RaisePropertyChanged(() => this.D);
            RaisePropertyChanged(() => this.FPVRd);
            RaisePropertyChanged(() => this.FPMRd);
        }
        /// <summary>
        /// Invoked through ShowLoadsImageCommand. The message carries the loads image view model
        /// and the owner window, and a listener on the messenger opens the dialog.
        /// </summary>
        private void ShowLoadsImage(Window parent)
        {
            this.Messenger.Send(new Messages.Shared.OnOpenDialogMessage(this._loadsImageViewModel, parent));
        }

        public string TooltipInformation
        {
            get
            {
                // Null means no tooltip is shown. The message appears whenever FMVRdValid is
                // false, and that includes the case of a missing Result.
                string result = null;
                if (FMVRdValid == false)
                {
                    result = "Reconsider the plate dimensions";
                }
                return result;
            }

        }

       
    }
}
