using Business;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.Shared;

namespace ViewModels.ViewModels.Durability.Results.Data
{
    /// <summary>
    /// ReducedSheetPileViewModel
    /// </summary>
    public class ReducedSheetPileViewModel : SheetPileViewModel, IReducedSheetPileViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReducedSheetPileViewModel"/> class.
        /// </summary>
        public ReducedSheetPileViewModel()
            : base(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReducedSheetPileViewModel"/> class.
        /// </summary>
        [InjectionConstructor]
        public ReducedSheetPileViewModel(IMessenger messenger)
            : base(messenger)
        {
        }


        /// <summary>
        /// Gets or sets the sheet pile.
        /// </summary>
        /// <value>The sheet pile.</value>
        public override ISheetSection SheetPile { get; set; }

        /// <summary>
        /// Gets the caption of the section column.
        /// </summary>
        public string SectionName => !IsCalculationMethodEC3 ? LanguageProvider.Get("Section") : LanguageProvider.Get("SectionClassification");

        /// <summary>
        /// Gets the caption of the initial value column.
        /// </summary>
        public string InitialName => !IsCalculationMethodEC3 ? LanguageProvider.Get("Value") : LanguageProvider.Get("Initial");

        /// <summary>
        /// Gets the current calculation method.
        /// </summary>
        /// <value>
        /// The calculation method.
        /// </value>
        public CalculationMethod _calculationMethod => _scenarioManager.CurrentScenario.CalculationMethod;

        /// <summary>
        /// Gets if the current calculation method equals EC3.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is EC3 calculation method; otherwise, <c>false</c>.
        /// </value>
        public bool IsCalculationMethodEC3 => _calculationMethod == CalculationMethod.EC3;

        /// <summary>
        /// Get if the currently active AnchorCalculationMethod is EC3.
        /// </summary>
        public virtual bool IsAnchorCalculationMethodEC3 => _scenarioManager.CurrentScenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35;

        /// <summary>
        /// Gets the epsilon.
        /// </summary>
        /// <value>
        /// The epsilon.
        /// </value>
        public double _epsilon => SheetPile?.Epsilon ?? double.NaN;

        /// <summary>
        /// <para>Short: <strong>e</strong></para>
        /// <para>Description: eε = 235/fy</para>
        /// </summary>
        public string Epsilon => _epsilon.FromDouble("N3");


        /// <summary>
        /// Result after reduction for corrosion
        /// </summary>
        /// <value>
        /// The eps reduced.
        /// </value>
        public double _epsilonRed { get; set; }


        /// <summary>
        /// <para>Short: <strong>e</strong></para>
        /// <para>Description: eε = 235/fy</para>
        /// <para>Description: <strong>After reduction for corrosion</strong></para>
        /// </summary>
        public string EpsilonRed => _epsilonRed.ToString("N3");


        /// <summary>
        /// Gets a value indicating whether the sheet pile has corrosion.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is corroded; otherwise, <c>false</c>.
        /// </value>
        public bool IsCorroded => SheetPile?.Corrosion > 0;

        /// <value>
        ///   <c>true</c> if [show reduced properties]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowReducedProperties => IsCorroded;

        /// <value>
        ///   <c>true</c> if [Show reduced properties Eurocode]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowReducedPropertiesEurocode => ShowReducedProperties && IsCalculationMethodEC3;

        /// <value>
        ///   <c>true</c> if [show ini class3]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowIniClass3 => _classIni == 4 && IsCalculationMethodEC3;

        /// <value>
        ///   <c>true</c> if [show red class3]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowRedClass3 => _class == 4 && ShowReducedProperties && IsCalculationMethodEC3 && _wall.ReduceFyForClass3;

        /// <summary>
        /// Show reduced data when the initial or the reduced class is 4.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show anchor red]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowAnchorRed => _classIni == 4 || _class == 4;

        /// <value>
        /// The class.
        /// </value>
        public int _class => SheetPile?.Class ?? int.MaxValue;

        /// <summary>
        /// Return Class property
        /// </summary>
        public string Class => _class.FromInt("");

        /// <value>
        /// The initial class.
        /// </value>
        public int _classIni => SheetPile?.ClassIni ?? int.MaxValue;

        /// <summary>
        /// Return ClassIni property
        /// </summary>
        public string ClassIni => _classIni.FromInt("");

        /// <summary>
        /// Resets the values.
        /// </summary>
        public override void ResetValues()
        {
            // Nothing is added on top of the base reset. The reduced values (_epsilonRed, _fyred
            // and the Class 3 fields) are set from outside and keep their last values until they
            // are assigned again.
            base.ResetValues();

        }



        /// <summary>
        /// Raises the property changes of the displayed values.
        /// </summary>
        public override void Update()
        {
            // The base update runs first so the inherited section values are raised before the
            // reduced values that are shown next to them.
            base.Update();

            // The captions are computed properties that switch on the calculation method. WPF only
            // reads them again when they are raised, so they must be raised whenever the
            // scenario's method may have changed.
            RaisePropertyChanged(nameof(SectionName));
            RaisePropertyChanged(nameof(InitialName));

            // All displayed strings below are computed on each read from the underlying fields or
            // SheetPile. Raising them here is the only way the screen learns of new values,
            // because the auto-properties behind them raise nothing when they are set.
            RaisePropertyChanged(nameof(Epsilon));
            RaisePropertyChanged(nameof(EpsilonRed));
            // With no SheetPile, _class and _classIni fall back to int.MaxValue rather than 0.
            // Class and ClassIni then show whatever FromInt makes of that value.
            RaisePropertyChanged(nameof(Class));
            RaisePropertyChanged(nameof(ClassIni));
            RaisePropertyChanged(nameof(Fyred));
            // IsCorroded compares a nullable with 0. A null SheetPile therefore gives false, which
            // hides the reduced rows instead of throwing.
            RaisePropertyChanged(nameof(ShowReducedProperties));
            RaisePropertyChanged(nameof(ShowReducedPropertiesEurocode));
            // ShowRedClass3 also reads _wall.ReduceFyForClass3, so a change to that wall setting
            // only reaches the screen through this call. The wall is the head wall or the anchor
            // wall, depending on the derived class.
            RaisePropertyChanged(nameof(ShowRedClass3));
            // ShowIniClass3 only tests _classIni against 4. The int.MaxValue fallback therefore
            // keeps the row hidden when there is no sheet pile.
            RaisePropertyChanged(nameof(ShowIniClass3));
            RaisePropertyChanged(nameof(FyIniClass3));
            RaisePropertyChanged(nameof(EpsilonIniClass3));
            RaisePropertyChanged(nameof(BTfEpsilonIniClass3));
            RaisePropertyChanged(nameof(ClassIniClass3));
            RaisePropertyChanged(nameof(FyClass3));
            RaisePropertyChanged(nameof(EpsilonClass3));
            RaisePropertyChanged(nameof(BTfEpsilonClass3));
            RaisePropertyChanged(nameof(ClassClass3));
            // The flags are raised after the values that depend on them, but WPF re-evaluates each
            // binding on its own. The order within this block does not affect the result.
            RaisePropertyChanged(nameof(IsCalculationMethodEC3));
            // This property is virtual. The anchor wall view model always returns true, so for
            // that wall this notification never changes what is shown.
            RaisePropertyChanged(nameof(IsAnchorCalculationMethodEC3));
            // ShowAnchorRed ignores corrosion and the calculation method. It is true whenever
            // either the initial class or the reduced class is 4. The int.MaxValue fallback keeps
            // it false when no sheet pile is set.
            RaisePropertyChanged(nameof(ShowAnchorRed));
            RaisePropertyChanged(nameof(FyRedAnchor));
        }

        /// <summary>
        /// result after reduction for corrosion
        /// </summary>
        /// <value>
        /// The FyRed.
        /// </value>
        public UnitsNet.Pressure _fyred { get; set; }

        /// <summary>
        /// Return Fyred property
        /// </summary>
        public string Fyred => _fyred.FromMegaPascalOrKsi(UndoRedoViewModel.CurrentSystemUnit, "N1", "N1");

        /// <summary>
        /// result after reduction for corrosion for Class 3
        /// </summary>
        /// <value>
        /// The FyClass3.
        /// </value>
        public UnitsNet.Pressure _fyClass3 { get; set; }

        /// <summary>
        /// Return FyClass3 property
        /// </summary>
        public string FyClass3 => _fyClass3.FromMegaPascalOrKsi(UndoRedoViewModel.CurrentSystemUnit, "N1", "N1");

        /// <summary>
        /// result after reduction for corrosion for the anchor
        /// </summary>
        /// <value>
        /// The FyRedAnchor.
        /// </value>
        public UnitsNet.Pressure _fyRedAnchor { get; set; }

        /// <summary>
        /// Return FyRedAnchor property
        /// </summary>
        public string FyRedAnchor => _fyRedAnchor.FromMegaPascalOrKsi(UndoRedoViewModel.CurrentSystemUnit, "N1", "N1");

        /// <summary>
        /// result after reduction for corrosion for Class 3
        /// </summary>
        /// <value>
        /// The epsClass3.
        /// </value>
        public double _epsilonClass3 { get; set; }

        /// <summary>
        /// Return EpsilonClass3 property
        /// </summary>
        public string EpsilonClass3 => _epsilonClass3.ToString("N3");

        /// <summary>
        /// b/Tf after reduction for corrosion and eps - for Class 3 
        /// </summary>
        /// <value>
        /// The BTf epsilon class3.
        /// </value>
        public double _bTfEpsilonClass3 { get; set; }

        /// <summary>
        /// Return BTfEpsilonClass3 property
        /// </summary>
        public string BTfEpsilonClass3 => _bTfEpsilonClass3.FromDouble("N0");

        /// <summary>
        /// result after reduction for corrosion for Class 3
        /// </summary>
        /// <value>
        /// The ClassClass3.
        /// </value>
        public int _classClass3 { get; set; }

        /// <summary>
        /// Return classClass3 property
        /// </summary>
        public string ClassClass3 => _classClass3.FromInt("");

        #region Ini - Standard Class 3

        /// <summary>
        /// initial value for Class 3
        /// </summary>
        /// <value>
        /// The FyIniClass3.
        /// </value>
        public UnitsNet.Pressure _fyIniClass3 { get; set; }

        /// <summary>
        /// Return FyIniClass3 property
        /// </summary>
        public string FyIniClass3 => _fyIniClass3.FromMegaPascalOrKsi(UndoRedoViewModel.CurrentSystemUnit, "N1", "N1");

        /// <summary>
        /// initial value for Class 3
        /// </summary>
        /// <value>
        /// The epsIniClass3.
        /// </value>
        public double _epsilonIniClass3 { get; set; }

        /// <summary>
        /// Return EpsilonIniClass3 property
        /// </summary>
        public string EpsilonIniClass3 => _epsilonIniClass3.ToString("N3");

        /// <summary>
        /// initial b/Tf and eps - for Class 3 
        /// </summary>
        /// <value>
        /// The BTf epsilon ini class3.
        /// </value>
        public double _bTfEpsilonIniClass3 { get; set; }

        /// <summary>
        /// Return BTfEpsilonIniClass3 property
        /// </summary>
        public string BTfEpsilonIniClass3 => _bTfEpsilonIniClass3.FromDouble("N0");

        /// <summary>
        /// initial value for Class 3
        /// </summary>
        /// <value>
        /// The classIniClass3.
        /// </value>
        public int _classIniClass3 { get; set; }

        /// <summary>
        /// Return classIniClass3 property
        /// </summary>
        public string ClassIniClass3 => _classIniClass3.FromInt("");

        #endregion
    }
}
