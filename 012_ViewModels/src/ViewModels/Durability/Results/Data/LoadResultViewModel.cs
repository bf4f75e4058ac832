/*
 * Holds the results of one durability check at a depth z and formats them for display. Raw values
 * sit in underscore-named properties as UnitsNet quantities or doubles, and each has a string
 * counterpart that formats it for the unit system in UndoRedoViewModel.CurrentSystemUnit. The many
 * boolean flags pick which verification blocks and lines the view shows. Apart from IsToPrint, no
 * setter raises a change notification, so whoever fills the results must call Update afterwards to
 * refresh bindings. A language-change message re-raises only the translated strings, and
 * SetProjectContext passes the project down to the nested sheet pile view model.
 */
using System;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;
using Unity;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Results.Data
{
    public class LoadResultViewModel : HandleConversionViewModel<IDurabilityScenario>
    {

        /// <summary>
        /// Starts at positive infinity until a result is assigned; the design-time constructor sets
        /// it to 1, and SfDisplay formats it with F2.
        /// </summary>
        public double Sf { get; set; } = double.PositiveInfinity;
        /// <summary>
        /// Each flag below starts true and is a plain auto-property, so a bound view sees a new
        /// value only after Update raises its name.
        /// </summary>
        public bool IsComputationValid { get; set; } = true;
        public bool IsBendingOk { get; set; } = true;
        public bool IsBendingNeeded { get; set; } = true;

        public bool IsBendingAndShearOk { get; set; } = true;
        public bool IsBendingShearNeeded { get; set; } = true;
        public bool IsBendingShearMReductionNeeded { get; set; } = true;

        public bool IsBendingAndShearComparisonOnMOk { get; set; } = true;
        public bool IsBendingAndShearComparisonOnMNeeded { get; set; } = true;
        public bool IsBendingAndShearComparisonOnVOk { get; set; } = true;
        public bool IsBendingShearAndAxialOk { get; set; } = true;
        public bool IsBendingShearAndAxialNeeded { get; set; } = true;
        public bool BendingShearAndAxialShowLine1 { get; set; } = true;
        public bool BendingShearAndAxialShowLine2 { get; set; } = true;
        public bool BendingShearAndAxialShowLine3 { get; set; } = true;
        public bool BendingShearAndAxialShowLine4 { get; set; } = true;

        public bool IsWebShearBucklingOk { get; set; } = true;
        public bool IsWebShearBucklingNeeded { get; set; } = true;
        public bool ShowWebShearBucklingCriterion2 { get; set; } = true;
        public bool ShowWebShearBucklingLambdaAndFbv { get; set; } = true;
        public bool IsBucklingOk { get; set; } = true;
        public bool IsBucklingNeeded { get; set; } = true;
        public bool IsBucklingCriterion1Ok { get; set; } = true;
        public bool IsBucklingCriterion2Ok { get; set; } = true;
        public bool IsBucklingCriterion3Ok { get; set; } = true;
        public bool ShowBucklingCriterion2 { get; set; } = true;
        public bool ShowBucklingCriterion3 { get; set; } = true;
        public bool ShowBucklingCriterion3NEd { get; set; } = true;
        public bool ShowBucklingCriterion3MEd { get; set; } = true;
        public bool ShowBucklingCriterion3Full { get; set; } = true;

        public bool IsBendingAxialOk { get; set; } = true;
        public bool IsBendingAxialNeeded { get; set; } = true;
        public bool IsBendingAxialCriterion1Ok { get; set; } = true;
        public bool IsBendingAxialCriterion2Ok { get; set; } = true;
        public bool IsBendingAxialCriterion3Ok { get; set; } = true;

        public bool IsASDVisible { get; set; } = true;
        public bool IsAsdValid { get; set; } = true;

        /// <summary>
        /// Passes a null messenger with RegisterToken.None and leaves SheetPile null. When
        /// IsInDesignMode is true, it fills a few sample values so the designer has something to
        /// render.
        /// </summary>
        public LoadResultViewModel() : base(null, RegisterToken.None)
        {
            if (IsInDesignMode)
            {
                ShowLocalEffectsOfWaterPressure = true;
                IsBendingAxialCriterion2Ok = false;
                // Assigns the raw backing values directly, since the formatted strings are
                // computed from them on each read.
                _btMinEpsilon = 65;
                BtMinEpsilonTooHigh = true;
                CalculationMethod = CalculationMethod.EC3;
                _mEd = Force.FromKilonewtons(100);
                _nEd = Force.FromKilonewtons(100);
                Sf = 1;
                BendingShearAndAxialShowLine4 = true;
                BendingShearAndAxialShowLine3 = true;
                BendingShearAndAxialShowLine2 = true;
            }
        }

        /// <summary>
        /// Unity's InjectionConstructor attribute makes the container choose this overload, so
        /// SheetPile is created and the language subscription exists only on this path.
        /// </summary>
        [InjectionConstructor]
        public LoadResultViewModel(IMessenger messenger) : base(messenger, RegisterToken.All)
        {
            SheetPile = new ReducedSheetPileViewModel(messenger);
            // The handler takes no data from the message; it only re-raises the language-dependent
            // properties.
            messenger.Register<OnChangeLanguageMessage>(this, x =>
            {
                ChangeLanguage();
            });
        }

        /// <summary>
        /// Title and With are the only members here built from LanguageProvider, so raising them is
        /// enough for a view to pick up a new language.
        /// </summary>
        private void ChangeLanguage()
        {
            RaisePropertyChanged("Title");
            RaisePropertyChanged("With");
        }

        /// <summary>
        /// Joins the translated CheckDetails text, the check number, the formatted depth and the
        /// unit text from UnitHandler. With Number 3 and a depth formatted as 4.50, the text ends
        /// in "3 (z = 4.50 " followed by the unit and a closing parenthesis.
        /// </summary>
        public string Title => LanguageProvider.Get("CheckDetails") + $"{Number} (z = {Z} {UnitHandler.Instance.UnitMOrFt})";
        /// <summary>
        /// Changing this does not refresh Title on its own; Update or a language change must
        /// follow.
        /// </summary>
        public int Number { get; set; }

        public string With => LanguageProvider.Get("With");

        public IReducedSheetPileViewModel SheetPile { get; set; }

        /// <summary>
        /// The null check covers the design-time constructor, where SheetPile is never set; in that
        /// case the result is false.
        /// </summary>
        public bool IsClass3 => SheetPile != null && SheetPile._class == 3;

        public CalculationMethod CalculationMethod { get; set; }

        public bool IsCalculationMethodEc3 => CalculationMethod == CalculationMethod.EC3;

        /// <summary>
        /// True only when all three hold: class 4, no fy reduction for class 3 on the wall, and the
        /// EC3 method. For example, class 4 with EC3 and ReduceFyForClass3 false gives true; with
        /// ReduceFyForClass3 true it gives false.
        /// </summary>
        public bool IsDisabled => SheetPile._class == 4 && !_wall.ReduceFyForClass3 && IsCalculationMethodEc3;

        private bool _isToPrint;

        /// <summary>
        /// This is the one property here that notifies on its own. The equality check means that
        /// setting the same value again raises nothing.
        /// </summary>
        public bool IsToPrint
        {
            get { return _isToPrint; }
            set
            {
                if (value == _isToPrint) return;
                _isToPrint = value;
                RaisePropertyChanged("IsToPrint");
            }
        }


        /// <summary>
        /// The raw depth; Z re-formats it on every read, so a unit-system switch shows up once
        /// Update raises Z.
        /// </summary>
        public Length _z { get; set; }

        /// <summary>
        /// Reads the static CurrentSystemUnit each time, with a format string supplied for each
        /// unit system.
        /// </summary>
        public string Z => _z.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F2", "F2");

        public string SfDisplay => Sf.FromDouble("F2");

        public double _inputSf { get; set; }

        public string InputSf => _inputSf.FromDouble("F2");

        public Volume _w { get; set; }

        public string W => _w.FromCentimeters3OrInches3ByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        public Force _mEd { get; set; }

        /// <summary>
        /// In the metric system the kilonewton value is floored before F0 formatting, so 123.9 kN
        /// shows as 123 rather than 124, and -0.5 kN shows as -1. Every other system goes through
        /// FromKNewtonsOrKips with F0 or F1.
        /// </summary>
        public string MEd
        {
            get
            {
                string result = null;
                if (UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Metric)
                {
                    result = $"{Math.Floor(_mEd.Kilonewtons):F0}";
                }
                else
                {
                    result = _mEd.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

                }
                return result;
            }
        }

        public Force _nEd { get; set; }

        public string NEd => _nEd.FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        public EnumResistantModulus Modulus { get; set; }

        public string ModulusType
        {
            // Only Elastic yields the W_{el} label; every other enum value yields W_{pl}.
            get { return Modulus != EnumResistantModulus.Elastic ? "W_{pl}" : "W_{el}"; }
        }

        public double _btMinEpsilon { get; set; }

        public string BtMinEpsilon => _btMinEpsilon.FromDouble("F1");

        public bool BtMinEpsilonTooHigh { get; set; }

        public bool _showBtMinEpsilon { get; set; }

        /// <summary>
        /// All three conditions must hold: the value is too high, IsBendingNeeded is true and
        /// _showBtMinEpsilon is true.
        /// </summary>
        public bool ShowBtMinEpsilonImage => BtMinEpsilonTooHigh && ShowBtMinEpsilon;

        /// <summary>
        /// This is simply the inverse of BtMinEpsilonTooHigh, so the two never show the same state.
        /// </summary>
        public bool BtMinEpsilonResult => !BtMinEpsilonTooHigh;

        public bool ShowBtMinEpsilon => IsBendingNeeded && _showBtMinEpsilon;

        /// <summary>
        /// Takes the absolute difference of the back and front ZW values as meters, so their order
        /// does not matter: 5 and 3 both ways give 2.00 in metric. It reads the wall geometry on
        /// every call.
        /// </summary>
        public string DeltaW => Length.FromMeters(Math.Abs(_wall.Geometry.ZWBack - _wall.Geometry.ZWFront)).FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F2", "F2");

        /// <summary>
        /// Shown only when the comparison on M is required and has failed.
        /// </summary>
        public bool ShowBendingAndShearMResult => !IsBendingAndShearComparisonOnMOk && IsBendingAndShearComparisonOnMNeeded;


        public bool BendingShearAndAxialShowCriterion2ResultDisplay => !IsBendingShearAndAxialOk;


        public Pressure _bendingShearAndAxialFyred { get; set; }

        public string BendingShearAndAxialFyred => _bendingShearAndAxialFyred.FromMegaPascalOrKsi(UndoRedoViewModel.CurrentSystemUnit, "F1", "N2");

        public bool ShowWebShearBucklingCriterion2Result => !IsWebShearBucklingOk && ShowWebShearBucklingCriterion2;

        /// <summary>
        /// True when Ncr is non-zero, or whenever NEd is exactly zero, whatever Ncr is. For
        /// example, Ncr 0 with NEd 0 gives true, while Ncr 0 with NEd 50 kN gives false. Both
        /// checks are exact comparisons against 0 kN.
        /// </summary>
        public bool IsNcrNotNull => _ncr.Kilonewtons != 0 || _nEd.Kilonewtons == 0;

        /// <summary>
        /// Reports that no buckling verification is needed when criterion 3 is hidden and the Ncr
        /// check above passes.
        /// </summary>
        public bool BucklingNoVerificationNeeded => !ShowBucklingCriterion3 && IsNcrNotNull;

        public bool ShowBucklingCriterion3Result => !IsBucklingCriterion3Ok && ShowBucklingCriterion3;

        /// <summary>
        /// True only when criteria 2 and 3 have both failed.
        /// </summary>
        public bool ShowBendingAxialCriterion3 => !IsBendingAxialCriterion3Ok && !IsBendingAxialCriterion2Ok;

        public Force _nplRd { get; set; }

        public string NplRd => _nplRd.FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        public Force _mcRd { get; set; }

        public string McRd => _mcRd.FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        public Force _vplRd { get; set; }

        public string VplRd => _vplRd.FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        /// <summary>
        /// Halves the force with the UnitsNet division operator before formatting, so 300 kN
        /// displays as 150.
        /// </summary>
        public string VplRdDiv2 => (_vplRd / 2).FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        public Force _vEd { get; set; }

        public string VEd => _vEd.FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        public Force _mvRd { get; set; }

        public string MvRd => _mvRd.FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        public double _rho { get; set; }

        public string Rho => _rho.FromDouble("F3");

        public double _rhoP { get; set; }

        public string RhoP => _rhoP.FromDouble("F3");

        public double _cTwEpsilon { get; set; }

        public string CTwEpsilon => _cTwEpsilon.FromDouble("F1");

        public Pressure _fbv { get; set; }

        public string Fbv => _fbv.FromMegaPascalOrKsi(UndoRedoViewModel.CurrentSystemUnit, "F1", "N2");

        public double _lambdaBar { get; set; }

        public string LambdaBar => _lambdaBar.FromDouble("F3");

        public double _lambda { get; set; }

        public string Lambda => _lambda.FromDouble("F3");

        /// <summary>
        /// Also feeds IsNcrNotNull, so a change here alters BucklingNoVerificationNeeded as well.
        /// </summary>
        public Force _ncr { get; set; }

        public string Ncr => _ncr.FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        public Force _nedNcr { get; set; }

        public string NedNcr => _nedNcr.FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        public double _alpha { get; set; }

        public string Alpha => _alpha.FromDouble("F3");

        public double _phi { get; set; }

        public string Phi => _phi.FromDouble("F3");

        public double _xi { get; set; }

        public string Xi => _xi.FromDouble("F3");

        public double _k1 { get; set; }

        public string K1 => _k1.FromDouble("N2");

        public double _k2 { get; set; }

        public string K2 => _k2.FromDouble("N2");

        public Pressure _fyred { get; set; }

        public string Fyred => _fyred.FromMegaPascalOrKsi(UndoRedoViewModel.CurrentSystemUnit, "F1", "N2");

        public Force _nplRdred { get; set; }

        public string NplRdred => _nplRdred.FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        public Force _mcRdred { get; set; }

        public string McRdred => _mcRdred.FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        public Force _mNRdred { get; set; }

        public string MNRdred => _mNRdred.FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        public bool ShowLocalEffectsOfWaterPressure { get; set; }

        public Force _k1nplRd { get; set; }

        public string K1NplRd => _k1nplRd.FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        public Force _mNRd { get; set; }

        public string MNRd => _mNRd.FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        public Force _vbRd { get; set; }

        public string VbRd => _vbRd.FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F0", "F1");

        public double _bucklingCriterionLeft { get; set; }

        public string BucklingCriterionLeft => _bucklingCriterionLeft.FromDouble("F3");

        public double _bucklingCriterionRight { get; set; }

        public string BucklingCriterionRight => _bucklingCriterionRight.FromDouble("F3");

        /// <summary>
        /// Combines the first-part and third-part flags with OR; IsASDSecondPartVisible does not
        /// enter into it.
        /// </summary>
        public bool IsASDFirstOrSecondPartVisible => IsASDFirstPartVisible || IsASDThirdPartVisible;

        /// <summary>
        /// Shown whenever MEd is not exactly zero kN.
        /// </summary>
        public bool IsASDFirstPartVisible => _mEd.Kilonewtons != 0.0;

        /// <summary>
        /// Needs both a non-zero eccentricity and a non-zero NEd; either one being exactly zero
        /// hides this part.
        /// </summary>
        public bool IsASDSecondPartVisible => _e.Meters != 0.0 && _nEd.Kilonewtons != 0.0;

        /// <summary>
        /// Returns "red" for a corroded sheet pile and "ini" otherwise. It requires SheetPile to be
        /// set, which only the messenger constructor does.
        /// </summary>
        public string RedOrIni
        {
            get
            {
                if (SheetPile.IsCorroded)
                    return "red";
                return "ini";
            }
        }

        /// <summary>
        /// Shown only when both parts on either side of it are visible. With MEd 100 kN and NEd 0
        /// only the first part shows, so there is no separator.
        /// </summary>
        public bool IsASDSeparatorVisible => IsASDFirstPartVisible && IsASDThirdPartVisible;

        /// <summary>
        /// Depends on NEd alone, so any non-zero axial force brings this part in and makes
        /// IsASDFirstOrSecondPartVisible true.
        /// </summary>
        public bool IsASDThirdPartVisible => _nEd.Kilonewtons != 0.0;


        public Area _a { get; set; }

        public string A => _a.FromCentimeters2OrInches2ByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F1", "F2");

        public Length _e { get; set; }

        public string E => _e.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "F2", "F2");

        public Pressure _sigmaApplied { get; set; }

        public string SigmaApplied => _sigmaApplied.FromMegaPascalOrKsi(UndoRedoViewModel.CurrentSystemUnit, "F1", "N2");

        public Pressure _sigmaAllowable { get; set; }

        public string SigmaAllowable => _sigmaAllowable.FromMegaPascalOrKsi(UndoRedoViewModel.CurrentSystemUnit, "F1", "N2");




        public Pressure _fy { get; set; }

        public string Fy => _fy.FromMegaPascalOrKsi(UndoRedoViewModel.CurrentSystemUnit, "F1", "N2");
        public double _fs { get; set; }

        public string Fs => _fs.FromDouble("N2");

        /// <summary>
        /// Left empty, so nothing is cleared here; the raw values keep whatever was last assigned
        /// to them.
        /// </summary>
        public override void ResetValues()
        {

        }

        /// <summary>
        /// Left empty, so nothing is pulled from the model here; results reach this object only
        /// through its setters.
        /// </summary>
        public override void SyncWithModel()
        {

        }

        /// <summary>
        /// Raises PropertyChanged for each result member by string name, so views re-read the flags
        /// and formatted strings after the raw values are set. Call it after every batch of
        /// assignments, and after a unit-system switch. Because the names are string literals,
        /// renaming a property means renaming its entry here too.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged("IsCalculationMethodEc3");
            RaisePropertyChanged("IsClass3");
            RaisePropertyChanged("RedOrIni");
            RaisePropertyChanged("IsBendingAndShearComparisonOnMNeeded");
            RaisePropertyChanged("IsBendingAxialNeeded");
            RaisePropertyChanged("IsBendingNeeded");
            RaisePropertyChanged("IsBendingShearAndAxialNeeded");
            RaisePropertyChanged("IsBendingShearNeeded");
            RaisePropertyChanged("IsBucklingNeeded");
            RaisePropertyChanged("IsWebShearBucklingNeeded");
            RaisePropertyChanged("ShowWebShearBucklingLambdaAndFbv");
            RaisePropertyChanged("ShowBendingAndShearMResult");
            RaisePropertyChanged("IsAsdValid");
            RaisePropertyChanged("IsBendingAxialCriterion1Ok");
            RaisePropertyChanged("IsBendingAxialCriterion2Ok");
            RaisePropertyChanged("IsBendingAxialCriterion3Ok");
            RaisePropertyChanged("IsBucklingCriterion1Ok");
            RaisePropertyChanged("IsBucklingCriterion2Ok");
            RaisePropertyChanged("IsBucklingCriterion3Ok");
            RaisePropertyChanged("IsBendingAndShearComparisonOnMOk");
            RaisePropertyChanged("IsBendingAndShearComparisonOnVOk");
            RaisePropertyChanged("IsBendingShearAndAxialOk");
            RaisePropertyChanged("IsWebShearBucklingOk");
            RaisePropertyChanged("IsBendingOk");
            RaisePropertyChanged("MEd");
            RaisePropertyChanged("NEd");
            RaisePropertyChanged("McRd");
            RaisePropertyChanged("BtMinEpsilon");
            RaisePropertyChanged("BtMinEpsilonTooHigh");
            // Covers changes to _showBtMinEpsilon and IsBendingNeeded, because the raw field has
            // no entry of its own.
            RaisePropertyChanged("ShowBtMinEpsilon");
            RaisePropertyChanged("ShowBtMinEpsilonImage");
            RaisePropertyChanged("BtMinEpsilonResult");
            RaisePropertyChanged("W");
            RaisePropertyChanged("VEd");
            RaisePropertyChanged("VplRd");
            RaisePropertyChanged("VplRdDiv2");
            RaisePropertyChanged("MvRd");
            RaisePropertyChanged("Rho");
            RaisePropertyChanged("RhoP");
            RaisePropertyChanged("CTwEpsilon");
            RaisePropertyChanged("Lambda");
            RaisePropertyChanged("Fbv");
            RaisePropertyChanged("LambdaBar");
            RaisePropertyChanged("Z");
            RaisePropertyChanged("Title");
            RaisePropertyChanged("NplRd");
            RaisePropertyChanged("VbRd");
            RaisePropertyChanged("Ncr");
            RaisePropertyChanged("NedNcr");
            RaisePropertyChanged("Alpha");
            RaisePropertyChanged("Phi");
            RaisePropertyChanged("Xi");
            RaisePropertyChanged("BucklingCriterionLeft");
            RaisePropertyChanged("BucklingNoVerificationNeeded");
            RaisePropertyChanged("IsNcrNotNull");
            RaisePropertyChanged("BucklingCriterionRight");
            RaisePropertyChanged("K1");
            RaisePropertyChanged("K2");
            RaisePropertyChanged("NplRdred");
            RaisePropertyChanged("McRdred");
            RaisePropertyChanged("Fyred");
            RaisePropertyChanged("A");
            RaisePropertyChanged("E");
            RaisePropertyChanged("Fy");
            RaisePropertyChanged("ShowWebShearBucklingCriterion2Result");
            RaisePropertyChanged("IsBendingShearMReductionNeeded");
            RaisePropertyChanged("ShowWebShearBucklingCriterion2");
            RaisePropertyChanged("ShowBucklingCriterion3");
            RaisePropertyChanged("ShowBucklingCriterion3Result");
            RaisePropertyChanged("ShowBucklingCriterion3MEd");
            RaisePropertyChanged("ShowBucklingCriterion3NEd");
            RaisePropertyChanged("ShowBucklingCriterion3Full");
            RaisePropertyChanged("ShowBucklingCriterion2");
            RaisePropertyChanged("BendingShearAndAxialFyred");
            RaisePropertyChanged("BendingShearAndAxialShowLine1");
            RaisePropertyChanged("BendingShearAndAxialShowLine2");
            RaisePropertyChanged("BendingShearAndAxialShowLine3");
            RaisePropertyChanged("BendingShearAndAxialShowLine4");
            RaisePropertyChanged("InputSf");
            RaisePropertyChanged("SfDisplay");
            RaisePropertyChanged("Sf");
            RaisePropertyChanged("With");
            RaisePropertyChanged("IsDisabled");
            RaisePropertyChanged("IsASDVisible");
            RaisePropertyChanged("IsASDFirstPartVisible");
            RaisePropertyChanged("IsASDFirstOrSecondPartVisible");
            RaisePropertyChanged("IsASDSecondPartVisible");
            RaisePropertyChanged("IsASDSeparatorVisible");
            RaisePropertyChanged("IsASDThirdPartVisible");

            RaisePropertyChanged("DeltaW");
        }

        /// <summary>
        /// The base class gets the project first, and then the nested sheet pile view model
        /// receives the same project. SheetPile must be set, so this path needs the messenger
        /// constructor.
        /// </summary>
        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
            base.SetProjectContext(project);
            SheetPile.SetProjectContext(project);
        }
    }

}
