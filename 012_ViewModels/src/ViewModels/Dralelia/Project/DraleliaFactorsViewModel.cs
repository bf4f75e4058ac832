/*
 * Backs a dialog for the factors of a Dralelia scenario. Each factor property reads a value from
 * _scenarioManager.CurrentScenario, checks it again with one of eight validatable objects and
 * returns it as text. Each setter parses the text through SetPropertyNew, writes the result back
 * into the scenario and sends OnDataChangedMessage to IDraleliaViewModel recipients.
 * SetProjectContext builds the validatables from the current scenario, and those fields are null
 * until it runs, so it must come before any validated getter is read. Update raises
 * PropertyChanged for the bound values so the view reads and checks them again, while Load, Close
 * and ValidateCommand handle the dialog window.
 */
namespace ViewModels.ViewModels.Dralelia.Project
{
    using System.Windows;
    using System.Windows.Input;

    using Common.Enums;
    using Common.Extensions;
    using Common.Language;

    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using Messages;

    using global::ViewModels.Shared;
    using UnitsNet;

    using Unity;

    using Business.Dralelia;
    using Business.Dralelia.Interface;
    using Business.Shared.Interface;

    /// <summary>
    /// _scenarioManager, _provider, Messenger, SetPropertyNew, CheckFieldInError and
    /// CurrentSystemUnit are used here but not declared in this class. No property keeps its own
    /// copy of a value: every read and write goes straight to the current scenario or to its
    /// Factors object.
    /// </summary>
    public class DraleliaFactorsViewModel : HandleDataViewModel<IDraleliaScenario>, IDraleliaFactorsViewModel
    {
        #region Fields

        /// <summary>
        /// Assigned on the first read of ValidateCommand and reused afterwards, so the view always
        /// binds to one command instance per view model.
        /// </summary>
        private ICommand _validateCommand;

        /// <summary>
        /// Backs the Factors-level checks: ClassicalSf, GammaPa, GammaPaStb, GammaPb, GammaPwDst,
        /// GammaPwStb, GammaW, UndrainedGammaC, GammaAnc and GammaKrz all validate through it.
        /// </summary>
        private EurocodeDraleliaFactorsValidatable _validatable;
        /// <summary>
        /// Checks values stored on the scenario itself rather than on Factors, namely DeltaE
        /// (stored as DeltaF) and PercentageOfF0.
        /// </summary>
        private DraleliaScenarioValidatable _scenarioValidatable;
        /// <summary>
        /// Drained backs DrainedGammaPhi and DrainedGammaC; the undrained one backs only
        /// UndrainedGammaPhi.
        /// </summary>
        private SoilParametersFactorsValidatable _drainedSoilParametersvalidatable;
        private SoilParametersFactorsValidatable _undrainedSoilParametersvalidatable;
        /// <summary>
        /// Each of the four load validatables is paired with one load set of Factors and serves
        /// that set's G and Q properties, so a favourable and an unfavourable value are checked
        /// against their own set.
        /// </summary>
        private LoadsFactorsValidatable _soilFavorableFactorsvalidatable;
        private LoadsFactorsValidatable _soilUnfavorableFactorsvalidatable;
        private LoadsFactorsValidatable _wallFavorableFactorsvalidatable;
        private LoadsFactorsValidatable _wallUnfavorableFactorsvalidatable;

        /// <summary>
        /// Held only so that Close can act on it; until Load stores a window, Close does nothing
        /// because of the null-conditional call.
        /// </summary>
        private Window _window;

        #endregion //Fields

        #region Constructor

        /// <summary>
        /// Leaves every validatable and the window null, so SetProjectContext has to run before any
        /// factor getter is read.
        /// </summary>
        public DraleliaFactorsViewModel()
        { }

        /// <summary>
        /// The attribute makes Unity pick this constructor. The messenger and
        /// RegisterToken.Dralelia are passed on to the base.
        /// </summary>
        [InjectionConstructor]
        public DraleliaFactorsViewModel(IMessenger messenger) : base(messenger, RegisterToken.Dralelia)
        {
            UndoRootValue = this;
        }

        #endregion //Constructor

        #region Properties

        /// <summary>
        /// The command parameter is the window to close. A null parameter is tolerated because
        /// Validate uses a null-conditional Close.
        /// </summary>
        public ICommand ValidateCommand => _validateCommand ?? (_validateCommand = new RelayCommand<Window>(x =>
        {
            Validate(x);
        }));

        public bool CanBeClosed => true;

        /// <summary>
        /// Looked up on every read, so raising PropertyChanged for Title (as OnChangeLanguage does)
        /// is enough to show the text in the new language.
        /// </summary>
        public string Title => LanguageProvider.Get("Factors");

        public double Width => 520;

        public double MinWidth => 474;

        /// <summary>
        /// Picks a fixed window height from the scenario state, for example 230 for the classical
        /// method, 850 with anchor factors shown, otherwise 775.
        /// </summary>
        public double Height
        {
            get
            {
                // Tested first, so a classical scenario gets 230 even when it has a project
                // anchor.
                if (IsCalculationMethodClassical)
                    return 230;

                // Anchor factors add rows to the dialog, so it needs 75 more than the plain
                // layout.
                if (ShowAnchorFactors)
                    return 850;

                return 775;
            }
        }

        /// <summary>
        /// Follows Height, for example 775 / 1.19 ≈ 651.26, 850 / 1.19 ≈ 714.29 and 230 / 1.19 ≈
        /// 193.28.
        /// </summary>
        public double MinHeight => Height / 1.19;

        /// <summary>
        /// A plain flag: nothing in this class reads or sets it.
        /// </summary>
        public bool IsOpened { get; set; }

        /// <summary>
        /// A pattern shared by every factor property: the getter re-checks the stored number and
        /// returns it as text, and the setter parses, checks, stores and notifies.
        /// </summary>
        public string ClassicalSf
        {
            get
            {
                // The check runs on every read, not only on set, so a stored value that never
                // passed through the setter is still checked whenever the view shows the field.
                CheckFieldInError(nameof(ClassicalSf), _validatable.CheckClassicalSf(_scenarioManager.CurrentScenario.Factors.ClassicalSf), DataValueType.ClassicalSf);
                return _scenarioManager.CurrentScenario.Factors.ClassicalSf.FromDouble("N2");
            }
            set
            {
                // SetPropertyNew receives the typed text, the stored value, the current display
                // string, the property name, the data type, double.NaN in the slot where DeltaE
                // passes its current value, and the validator. Its result is written straight back
                // into Factors.ClassicalSf.
                _scenarioManager.CurrentScenario.Factors.ClassicalSf = SetPropertyNew<double>(value, _scenarioManager.CurrentScenario.Factors.ClassicalSf, ClassicalSf, nameof(ClassicalSf), DataValueType.ClassicalSf, double.NaN,
                    x => _validatable.CheckClassicalSf(x));

                // The target type IDraleliaViewModel means MvvmLight delivers the message only to
                // registered recipients of that type. It is sent after the write, so receivers see
                // the new value.
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Read straight from the scenario flag each time; it is not stored in this view model.
        /// </summary>
        public bool EnableOverLength => _scenarioManager.CurrentScenario.UseOverLength;

        /// <summary>
        /// Wraps the scenario's DeltaF, which is stored as plain meters, in a UnitsNet Length so
        /// that SetPropertyNew&lt;Length&gt; can work in units. For example, DeltaF 1.5 reads as
        /// 1.5 m, and writing back a Length of 1 ft stores 0.3048.
        /// </summary>
        private Length _deltaE
        {
            get
            {
                return Length.FromMeters(_scenarioManager.CurrentScenario.DeltaF);
            }
            set
            {
                _scenarioManager.CurrentScenario.DeltaF = value.Meters;
            }
        }

        public string DeltaE
        {
            get
            {
                // Validates the raw DeltaF in meters, so the result does not depend on the unit
                // system used for display.
                CheckFieldInError(nameof(DeltaE), _scenarioValidatable.CheckDeltaE(_scenarioManager.CurrentScenario.DeltaF), DataValueType.DeltaE);
                // Only the returned text is converted, according to CurrentSystemUnit; the stored
                // number stays in meters.
                return _deltaE.FromMetersOrFeet(CurrentSystemUnit);
            }
            // The validator reads x.Meters, so an entry made in feet is checked in meters, the
            // same way the getter checks it.
            set
            {
                // A rejected entry keeps the value as it was (UnitsNet holds no NaN).
                _deltaE = SetPropertyNew<Length>(value, _deltaE, DeltaE, nameof(DeltaE), DataValueType.DeltaE, _deltaE,
                    x => _scenarioValidatable.CheckDeltaE(x.Meters));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Pass-through to the scenario's PercentageOfF0, giving SetPropertyNew&lt;double&gt; a
        /// readable and writable target.
        /// </summary>
        private double _percentageOfF0
        {
            get
            {
                return _scenarioManager.CurrentScenario.PercentageOfF0;
            }
            set
            {
                _scenarioManager.CurrentScenario.PercentageOfF0 = value;
            }
        }

        public string PercentageOfF0
        {
            get
            {
                // Uses the scenario validatable rather than the Factors one, because this value
                // lives on the scenario.
                CheckFieldInError(nameof(PercentageOfF0), _scenarioValidatable.CheckPercentageOfF0(_scenarioManager.CurrentScenario.PercentageOfF0), DataValueType.PercentageOfF0);
                return _percentageOfF0.FromDouble("N2");
            }
            set
            {
                // Passes 20 in the slot where the Factors doubles pass double.NaN and DeltaE
                // passes its current value.
                _percentageOfF0 = SetPropertyNew<double>(value, _percentageOfF0, PercentageOfF0, nameof(PercentageOfF0), DataValueType.PercentageOfF0, 20,
                    x => _scenarioValidatable.CheckPercentageOfF0(x));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// A plain boolean with no parsing or validation, but it still notifies IDraleliaViewModel
        /// recipients after the write.
        /// </summary>
        public bool DifferentiateDestStab
        {
            get
            {
                return _scenarioManager.CurrentScenario.Factors.DifferentiateDestStab;
            }
            set
            {
                _scenarioManager.CurrentScenario.Factors.DifferentiateDestStab = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// True only for DiaphragmWall, ContiguousBoreholePile and WheelingPile projects; every
        /// other project type hides the option.
        /// </summary>
        public bool ShowDifferentiateDestStab => _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.DiaphragmWall ||
            _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.ContiguousBoreholePile ||
            _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.WheelingPile;

        /// <summary>
        /// Reads and writes Factors.GammaPaDst.
        /// </summary>
        public string GammaPa
        {
            get
            {
                // The GammaPaError text is passed so that a failed check reports a message
                // specific to this field. The same error key also goes to SetPropertyNew in the
                // setter.
                CheckFieldInError(nameof(GammaPa), _validatable.CheckGamma(_scenarioManager.CurrentScenario.Factors.GammaPaDst), DataValueType.GammaFactors, LanguageProvider.GetError("GammaPaError"));
                return _scenarioManager.CurrentScenario.Factors.GammaPaDst.FromDouble("N2");
            }
            set
            {
                _scenarioManager.CurrentScenario.Factors.GammaPaDst = SetPropertyNew<double>(value, _scenarioManager.CurrentScenario.Factors.GammaPaDst, GammaPa, nameof(GammaPa), DataValueType.GammaFactors, double.NaN,
                   x => _validatable.CheckGamma(x), LanguageProvider.GetError("GammaPaError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// The stabilising earth-pressure factor shows only when the project type offers the split
        /// and the user has switched it on.
        /// </summary>
        public bool ShowGammaPaStb => DifferentiateDestStab && ShowDifferentiateDestStab;

        /// <summary>
        /// Reads and writes Factors.GammaPaStb with the same gamma check as GammaPa but its own
        /// error key.
        /// </summary>
        public string GammaPaStb
        {
            get
            {
                CheckFieldInError(nameof(GammaPaStb), _validatable.CheckGamma(_scenarioManager.CurrentScenario.Factors.GammaPaStb), DataValueType.GammaFactors, LanguageProvider.GetError("GammaPaStbError"));
                return _scenarioManager.CurrentScenario.Factors.GammaPaStb.FromDouble("N2");
            }
            set
            {
                _scenarioManager.CurrentScenario.Factors.GammaPaStb = SetPropertyNew<double>(value, _scenarioManager.CurrentScenario.Factors.GammaPaStb, GammaPaStb, nameof(GammaPaStb), DataValueType.GammaFactors, double.NaN,
                   x => _validatable.CheckGamma(x), LanguageProvider.GetError("GammaPaStbError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }


        /// <summary>
        /// Factors.GammaPb goes through the Factors-level gamma check with the GammaPbError
        /// message.
        /// </summary>
        public string GammaPb
        {
            get
            {
                CheckFieldInError(nameof(GammaPb), _validatable.CheckGamma(_scenarioManager.CurrentScenario.Factors.GammaPb), DataValueType.GammaFactors, LanguageProvider.GetError("GammaPbError"));
                return _scenarioManager.CurrentScenario.Factors.GammaPb.FromDouble("N2");
            }
            set
            {
                _scenarioManager.CurrentScenario.Factors.GammaPb = SetPropertyNew<double>(value, _scenarioManager.CurrentScenario.Factors.GammaPb, GammaPb, nameof(GammaPb), DataValueType.GammaFactors, double.NaN,
                   x => _validatable.CheckGamma(x), LanguageProvider.GetError("GammaPbError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// The water factors come as a GammaPwDst and GammaPwStb pair, each with its own error key.
        /// Unlike GammaPaStb, the stabilising one has no Show flag in this class.
        /// </summary>
        public string GammaPwDst
        {
            get
            {
                CheckFieldInError(nameof(GammaPwDst), _validatable.CheckGamma(_scenarioManager.CurrentScenario.Factors.GammaPwDst), DataValueType.GammaFactors, LanguageProvider.GetError("GammaPwDstError"));
                return _scenarioManager.CurrentScenario.Factors.GammaPwDst.FromDouble("N2");
            }
            set
            {
                _scenarioManager.CurrentScenario.Factors.GammaPwDst = SetPropertyNew<double>(value, _scenarioManager.CurrentScenario.Factors.GammaPwDst, GammaPwDst, nameof(GammaPwDst), DataValueType.GammaFactors, double.NaN,
                   x => _validatable.CheckGamma(x), LanguageProvider.GetError("GammaPwDstError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Same shape as GammaPwDst, bound to Factors.GammaPwStb.
        /// </summary>
        public string GammaPwStb
        {
            get
            {
                CheckFieldInError(nameof(GammaPwStb), _validatable.CheckGamma(_scenarioManager.CurrentScenario.Factors.GammaPwStb), DataValueType.GammaFactors, LanguageProvider.GetError("GammaPwStbError"));
                return _scenarioManager.CurrentScenario.Factors.GammaPwStb.FromDouble("N2");
            }
            set
            {
                _scenarioManager.CurrentScenario.Factors.GammaPwStb = SetPropertyNew<double>(value, _scenarioManager.CurrentScenario.Factors.GammaPwStb, GammaPwStb, nameof(GammaPwStb), DataValueType.GammaFactors, double.NaN,
                   x => _validatable.CheckGamma(x), LanguageProvider.GetError("GammaPwStbError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Stored in Factors.GammaWallWeight under the shorter property name GammaW.
        /// </summary>
        public string GammaW
        {
            get
            {
                CheckFieldInError(nameof(GammaW), _validatable.CheckGamma(_scenarioManager.CurrentScenario.Factors.GammaWallWeight), DataValueType.GammaFactors, LanguageProvider.GetError("GammaWError"));
                return _scenarioManager.CurrentScenario.Factors.GammaWallWeight.FromDouble("N2");
            }
            set
            {
                _scenarioManager.CurrentScenario.Factors.GammaWallWeight = SetPropertyNew<double>(value, _scenarioManager.CurrentScenario.Factors.GammaWallWeight, GammaW, nameof(GammaW), DataValueType.GammaFactors, double.NaN,
                   x => _validatable.CheckGamma(x), LanguageProvider.GetError("GammaWError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Reads FavorableSoilLoads.GammaLoadsSoilG and checks it with the favourable soil
        /// validatable, not the Factors-level one.
        /// </summary>
        public string FavorableSoilGammaG
        {
            get
            {
                CheckFieldInError(nameof(FavorableSoilGammaG), _soilFavorableFactorsvalidatable.CheckGamma(_scenarioManager.CurrentScenario.Factors.FavorableSoilLoads.GammaLoadsSoilG), DataValueType.GammaFactors, LanguageProvider.GetError("SoilGammaGError"));
                return _scenarioManager.CurrentScenario.Factors.FavorableSoilLoads.GammaLoadsSoilG.FromDouble("N2");
            }
            set
            {
                _scenarioManager.CurrentScenario.Factors.FavorableSoilLoads.GammaLoadsSoilG = SetPropertyNew<double>(value, _scenarioManager.CurrentScenario.Factors.FavorableSoilLoads.GammaLoadsSoilG, FavorableSoilGammaG, nameof(FavorableSoilGammaG), DataValueType.GammaFactors, double.NaN,
                   x => _soilFavorableFactorsvalidatable.CheckGamma(x), LanguageProvider.GetError("SoilGammaGError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Shares the SoilGammaGError key with FavorableSoilGammaG, so both fields show the same
        /// message; only the validatable and the load set differ.
        /// </summary>
        public string UnfavorableSoilGammaG
        {
            get
            {
                CheckFieldInError(nameof(UnfavorableSoilGammaG), _soilUnfavorableFactorsvalidatable.CheckGamma(_scenarioManager.CurrentScenario.Factors.UnfavorableSoilLoads.GammaLoadsSoilG), DataValueType.GammaFactors, LanguageProvider.GetError("SoilGammaGError"));
                return _scenarioManager.CurrentScenario.Factors.UnfavorableSoilLoads.GammaLoadsSoilG.FromDouble("N2");
            }
            set
            {
                _scenarioManager.CurrentScenario.Factors.UnfavorableSoilLoads.GammaLoadsSoilG = SetPropertyNew<double>(value, _scenarioManager.CurrentScenario.Factors.UnfavorableSoilLoads.GammaLoadsSoilG, UnfavorableSoilGammaG, nameof(UnfavorableSoilGammaG), DataValueType.GammaFactors, double.NaN,
                   x => _soilUnfavorableFactorsvalidatable.CheckGamma(x), LanguageProvider.GetError("SoilGammaGError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// G and Q of one load set share a validatable; FavorableSoilGammaQ reads GammaLoadsSoilQ
        /// of the same set as FavorableSoilGammaG.
        /// </summary>
        public string FavorableSoilGammaQ
        {
            get
            {
                CheckFieldInError(nameof(FavorableSoilGammaQ), _soilFavorableFactorsvalidatable.CheckGamma(_scenarioManager.CurrentScenario.Factors.FavorableSoilLoads.GammaLoadsSoilQ), DataValueType.GammaFactors, LanguageProvider.GetError("SoilGammaQError"));
                return _scenarioManager.CurrentScenario.Factors.FavorableSoilLoads.GammaLoadsSoilQ.FromDouble("N2");
            }
            set
            {
                _scenarioManager.CurrentScenario.Factors.FavorableSoilLoads.GammaLoadsSoilQ = SetPropertyNew<double>(value, _scenarioManager.CurrentScenario.Factors.FavorableSoilLoads.GammaLoadsSoilQ, FavorableSoilGammaQ, nameof(FavorableSoilGammaQ), DataValueType.GammaFactors, double.NaN,
                   x => _soilFavorableFactorsvalidatable.CheckGamma(x), LanguageProvider.GetError("SoilGammaQError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public string UnfavorableSoilGammaQ
        {
            get
            {
                CheckFieldInError(nameof(UnfavorableSoilGammaQ), _soilUnfavorableFactorsvalidatable.CheckGamma(_scenarioManager.CurrentScenario.Factors.UnfavorableSoilLoads.GammaLoadsSoilQ), DataValueType.GammaFactors, LanguageProvider.GetError("SoilGammaQError"));
                return _scenarioManager.CurrentScenario.Factors.UnfavorableSoilLoads.GammaLoadsSoilQ.FromDouble("N2");
            }
            set
            {
                _scenarioManager.CurrentScenario.Factors.UnfavorableSoilLoads.GammaLoadsSoilQ = SetPropertyNew<double>(value, _scenarioManager.CurrentScenario.Factors.UnfavorableSoilLoads.GammaLoadsSoilQ, UnfavorableSoilGammaQ, nameof(UnfavorableSoilGammaQ), DataValueType.GammaFactors, double.NaN,
                   x => _soilUnfavorableFactorsvalidatable.CheckGamma(x), LanguageProvider.GetError("SoilGammaQError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// The wall load sets store their values in members named GammaLoadsSoilG and
        /// GammaLoadsSoilQ, the same names as the soil sets; what separates them is
        /// FavorableWallLoads and the wall validatable.
        /// </summary>
        public string FavorableWallGammaG
        {
            get
            {
                CheckFieldInError(nameof(FavorableWallGammaG), _wallFavorableFactorsvalidatable.CheckGamma(_scenarioManager.CurrentScenario.Factors.FavorableWallLoads.GammaLoadsSoilG), DataValueType.GammaFactors, LanguageProvider.GetError("WallGammaGError"));
                return _scenarioManager.CurrentScenario.Factors.FavorableWallLoads.GammaLoadsSoilG.FromDouble("N2");
            }
            set
            {
                _scenarioManager.CurrentScenario.Factors.FavorableWallLoads.GammaLoadsSoilG = SetPropertyNew<double>(value, _scenarioManager.CurrentScenario.Factors.FavorableWallLoads.GammaLoadsSoilG, FavorableWallGammaG, nameof(FavorableWallGammaG), DataValueType.GammaFactors, double.NaN,
                   x => _wallFavorableFactorsvalidatable.CheckGamma(x), LanguageProvider.GetError("WallGammaGError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Uses the UnfavorableWallLoads set with its own validatable and shares the
        /// WallGammaGError key with FavorableWallGammaG.
        /// </summary>
        public string UnfavorableWallGammaG
        {
            get
            {
                CheckFieldInError(nameof(UnfavorableWallGammaG), _wallUnfavorableFactorsvalidatable.CheckGamma(_scenarioManager.CurrentScenario.Factors.UnfavorableWallLoads.GammaLoadsSoilG), DataValueType.GammaFactors, LanguageProvider.GetError("WallGammaGError"));
                return _scenarioManager.CurrentScenario.Factors.UnfavorableWallLoads.GammaLoadsSoilG.FromDouble("N2");
            }
            set
            {
                _scenarioManager.CurrentScenario.Factors.UnfavorableWallLoads.GammaLoadsSoilG = SetPropertyNew<double>(value, _scenarioManager.CurrentScenario.Factors.UnfavorableWallLoads.GammaLoadsSoilG, UnfavorableWallGammaG, nameof(UnfavorableWallGammaG), DataValueType.GammaFactors, double.NaN,
                   x => _wallUnfavorableFactorsvalidatable.CheckGamma(x), LanguageProvider.GetError("WallGammaGError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public string FavorableWallGammaQ
        {
            get
            {
                CheckFieldInError(nameof(FavorableWallGammaQ), _wallFavorableFactorsvalidatable.CheckGamma(_scenarioManager.CurrentScenario.Factors.FavorableWallLoads.GammaLoadsSoilQ), DataValueType.GammaFactors, LanguageProvider.GetError("WallGammaQError"));
                return _scenarioManager.CurrentScenario.Factors.FavorableWallLoads.GammaLoadsSoilQ.FromDouble("N2");
            }
            set
            {
                _scenarioManager.CurrentScenario.Factors.FavorableWallLoads.GammaLoadsSoilQ = SetPropertyNew<double>(value, _scenarioManager.CurrentScenario.Factors.FavorableWallLoads.GammaLoadsSoilQ, FavorableWallGammaQ, nameof(FavorableWallGammaQ), DataValueType.GammaFactors, double.NaN,
                   x => _wallFavorableFactorsvalidatable.CheckGamma(x), LanguageProvider.GetError("WallGammaQError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Uses the UnfavorableWallLoads set with its own validatable and shares the
        /// WallGammaQError key with FavorableWallGammaQ.
        /// </summary>
        public string UnfavorableWallGammaQ
        {
            get
            {
                CheckFieldInError(nameof(UnfavorableWallGammaQ), _wallUnfavorableFactorsvalidatable.CheckGamma(_scenarioManager.CurrentScenario.Factors.UnfavorableWallLoads.GammaLoadsSoilQ), DataValueType.GammaFactors, LanguageProvider.GetError("WallGammaQError"));
                return _scenarioManager.CurrentScenario.Factors.UnfavorableWallLoads.GammaLoadsSoilQ.FromDouble("N2");
            }
            set
            {
                _scenarioManager.CurrentScenario.Factors.UnfavorableWallLoads.GammaLoadsSoilQ = SetPropertyNew<double>(value, _scenarioManager.CurrentScenario.Factors.UnfavorableWallLoads.GammaLoadsSoilQ, UnfavorableWallGammaQ, nameof(UnfavorableWallGammaQ), DataValueType.GammaFactors, double.NaN,
                   x => _wallUnfavorableFactorsvalidatable.CheckGamma(x), LanguageProvider.GetError("WallGammaQError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Reads Factors.Drained.GammaPhi through the drained soil-parameter validatable.
        /// </summary>
        public string DrainedGammaPhi
        {
            get
            {
                CheckFieldInError(nameof(DrainedGammaPhi), _drainedSoilParametersvalidatable.CheckGamma(_scenarioManager.CurrentScenario.Factors.Drained.GammaPhi), DataValueType.GammaFactors, LanguageProvider.GetError("GammaPhiError"));
                return _scenarioManager.CurrentScenario.Factors.Drained.GammaPhi.FromDouble("N2");
            }
            set
            {
                _scenarioManager.CurrentScenario.Factors.Drained.GammaPhi = SetPropertyNew<double>(value, _scenarioManager.CurrentScenario.Factors.Drained.GammaPhi, DrainedGammaPhi, nameof(DrainedGammaPhi), DataValueType.GammaFactors, double.NaN,
                   x => _drainedSoilParametersvalidatable.CheckGamma(x), LanguageProvider.GetError("GammaPhiError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Same drained validatable as DrainedGammaPhi, applied to Factors.Drained.GammaC.
        /// </summary>
        public string DrainedGammaC
        {
            get
            {
                CheckFieldInError(nameof(DrainedGammaC), _drainedSoilParametersvalidatable.CheckGamma(_scenarioManager.CurrentScenario.Factors.Drained.GammaC), DataValueType.GammaFactors, LanguageProvider.GetError("GammaCError"));
                return _scenarioManager.CurrentScenario.Factors.Drained.GammaC.FromDouble("N2");
            }
            set
            {
                _scenarioManager.CurrentScenario.Factors.Drained.GammaC = SetPropertyNew<double>(value, _scenarioManager.CurrentScenario.Factors.Drained.GammaC, DrainedGammaC, nameof(DrainedGammaC), DataValueType.GammaFactors, double.NaN,
                   x => _drainedSoilParametersvalidatable.CheckGamma(x), LanguageProvider.GetError("GammaCError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Uses the undrained validatable and shares the GammaPhiError key with DrainedGammaPhi.
        /// </summary>
        public string UndrainedGammaPhi
        {
            get
            {
                CheckFieldInError(nameof(UndrainedGammaPhi), _undrainedSoilParametersvalidatable.CheckGamma(_scenarioManager.CurrentScenario.Factors.Undrained.GammaPhi), DataValueType.GammaFactors, LanguageProvider.GetError("GammaPhiError"));
                return _scenarioManager.CurrentScenario.Factors.Undrained.GammaPhi.FromDouble("N2");
            }
            set
            {
                _scenarioManager.CurrentScenario.Factors.Undrained.GammaPhi = SetPropertyNew<double>(value, _scenarioManager.CurrentScenario.Factors.Undrained.GammaPhi, UndrainedGammaPhi, nameof(UndrainedGammaPhi), DataValueType.GammaFactors, double.NaN,
                   x => _undrainedSoilParametersvalidatable.CheckGamma(x), LanguageProvider.GetError("GammaPhiError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Checked through _validatable's CheckGamma, the Factors-level check, while
        /// UndrainedGammaPhi goes through the undrained soil-parameter validatable.
        /// </summary>
        public string UndrainedGammaC
        {
            get
            {
                CheckFieldInError(nameof(UndrainedGammaC), _validatable.CheckGamma(_scenarioManager.CurrentScenario.Factors.Undrained.GammaC), DataValueType.GammaFactors, LanguageProvider.GetError("GammaCError"));
                return _scenarioManager.CurrentScenario.Factors.Undrained.GammaC.FromDouble("N2");
            }
            set
            {
                _scenarioManager.CurrentScenario.Factors.Undrained.GammaC = SetPropertyNew<double>(value, _scenarioManager.CurrentScenario.Factors.Undrained.GammaC, UndrainedGammaC, nameof(UndrainedGammaC), DataValueType.GammaFactors, double.NaN,
                   x => _validatable.CheckGamma(x), LanguageProvider.GetError("GammaCError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Shown in the view only when ShowGammaAnc is true, but read and checked whenever the
        /// binding asks for it.
        /// </summary>
        public string GammaAnc
        {
            get
            {
                CheckFieldInError(nameof(GammaAnc), _validatable.CheckGamma(_scenarioManager.CurrentScenario.Factors.GammaAnc), DataValueType.GammaFactors, LanguageProvider.GetError("GammaAncError"));
                return _scenarioManager.CurrentScenario.Factors.GammaAnc.FromDouble("N2");
            }
            set
            {
                _scenarioManager.CurrentScenario.Factors.GammaAnc = SetPropertyNew<double>(value, _scenarioManager.CurrentScenario.Factors.GammaAnc, GammaAnc, nameof(GammaAnc), DataValueType.GammaFactors, double.NaN,
                   x => _validatable.CheckGamma(x), LanguageProvider.GetError("GammaAncError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Factors.GammaKrz goes through the Factors-level gamma check with the GammaKrzError
        /// message.
        /// </summary>
        public string GammaKrz
        {
            get
            {
                CheckFieldInError(nameof(GammaKrz), _validatable.CheckGamma(_scenarioManager.CurrentScenario.Factors.GammaKrz), DataValueType.GammaFactors, LanguageProvider.GetError("GammaKrzError"));
                return _scenarioManager.CurrentScenario.Factors.GammaKrz.FromDouble("N2");
            }
            set
            {
                _scenarioManager.CurrentScenario.Factors.GammaKrz = SetPropertyNew<double>(value, _scenarioManager.CurrentScenario.Factors.GammaKrz, GammaKrz, nameof(GammaKrz), DataValueType.GammaFactors, double.NaN,
                   x => _validatable.CheckGamma(x), LanguageProvider.GetError("GammaKrzError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Also drives Height, so a change here changes the window size as well as the visible
        /// rows.
        /// </summary>
        public bool ShowAnchorFactors => _scenarioManager.CurrentScenario.HasProjectAnchor;

        /// <summary>
        /// False only for the A1M1R1 and A2M1R1 approaches; any other factors approach shows
        /// GammaAnc.
        /// </summary>
        public bool ShowGammaAnc => _scenarioManager.CurrentScenario.Factors.FactorsType != DraleliaFactorsApproachType.A1M1R1 &&
            _scenarioManager.CurrentScenario.Factors.FactorsType != DraleliaFactorsApproachType.A2M1R1;

        /// <summary>
        /// Passed through from Factors, so the scenario decides whether the factor fields can be
        /// edited.
        /// </summary>
        public bool CanChangeFactors => _scenarioManager.CurrentScenario.Factors.CanChangeFactors;

        /// <summary>
        /// Also drives Height, which shrinks to 230 for the classical method.
        /// </summary>
        public bool IsCalculationMethodClassical => _scenarioManager.CurrentScenario.CalculationMethod == DraleliaCalculationMethod.ClassicalMethod;

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Closes the window given as the command parameter; no check runs here, since each field
        /// is checked when it is set and when it is read.
        /// </summary>
        private void Validate(Window x)
        {
            x?.Close();
        }

        /// <summary>
        /// Acts only on the window stored by Load, unlike Validate, which closes whatever window it
        /// is handed.
        /// </summary>
        public void Close()
        {
            _window?.Close();
        }

        /// <summary>
        /// Must be called with the dialog's window for Close to have any effect.
        /// </summary>
        public void Load(Window window)
        {
            _window = window;
        }

        /// <summary>
        /// Only Title is raised again; the error texts are fetched from LanguageProvider on each
        /// getter read, so they follow the language the next time their fields are read.
        /// </summary>
        public void OnChangeLanguage(OnChangeLanguageMessage message)
        {
            RaisePropertyChanged(nameof(Title));
        }
        #endregion //Methods

        #region Utilities functions

        /// <summary>
        /// Replaces all eight validatables each time it runs, built around the current scenario,
        /// its Factors and the sub-objects of Factors they check.
        /// </summary>
        public override void SetProjectContext(IScenarioManager<IDraleliaScenario> project)
        {
            // Runs before the validatables are built, and the lines after it all read
            // _scenarioManager.CurrentScenario.
            base.SetProjectContext(project);

            // Also receives the scenario itself and _provider, so the factor checks can depend on
            // scenario-level settings.
            _validatable = new EurocodeDraleliaFactorsValidatable(_scenarioManager.CurrentScenario.Factors, _scenarioManager.CurrentScenario, _provider);
            _scenarioValidatable = new DraleliaScenarioValidatable(_scenarioManager.CurrentScenario, _provider);
            _drainedSoilParametersvalidatable = new SoilParametersFactorsValidatable(_scenarioManager.CurrentScenario.Factors.Drained, _scenarioManager.CurrentScenario, _provider);
            _undrainedSoilParametersvalidatable = new SoilParametersFactorsValidatable(_scenarioManager.CurrentScenario.Factors.Undrained, _scenarioManager.CurrentScenario, _provider);
            _soilFavorableFactorsvalidatable = new LoadsFactorsValidatable(_scenarioManager.CurrentScenario.Factors.FavorableSoilLoads, _scenarioManager.CurrentScenario, _provider);
            _soilUnfavorableFactorsvalidatable = new LoadsFactorsValidatable(_scenarioManager.CurrentScenario.Factors.UnfavorableSoilLoads, _scenarioManager.CurrentScenario, _provider);
            _wallFavorableFactorsvalidatable = new LoadsFactorsValidatable(_scenarioManager.CurrentScenario.Factors.FavorableWallLoads, _scenarioManager.CurrentScenario, _provider);
            _wallUnfavorableFactorsvalidatable = new LoadsFactorsValidatable(_scenarioManager.CurrentScenario.Factors.UnfavorableWallLoads, _scenarioManager.CurrentScenario, _provider);
        }

        /// <summary>
        /// Left empty because no value is cached in this view model; every property works on the
        /// scenario directly.
        /// </summary>
        public override void ResetValues() { }

        /// <summary>
        /// Left empty for the same reason: there is no local copy to push to or pull from the
        /// model.
        /// </summary>
        public override void SyncWithModel() { }

        /// <summary>
        /// Raises every bound factor, flag and visibility property so the view reads them again.
        /// Each factor getter then runs CheckFieldInError again, which refreshes the error state
        /// for the current scenario.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged(nameof(ClassicalSf));
            RaisePropertyChanged(nameof(DifferentiateDestStab));
            RaisePropertyChanged(nameof(ShowDifferentiateDestStab));
            RaisePropertyChanged(nameof(ShowGammaPaStb));
            RaisePropertyChanged(nameof(GammaPa));
            RaisePropertyChanged(nameof(GammaPaStb));
            RaisePropertyChanged(nameof(GammaPb));
            RaisePropertyChanged(nameof(GammaPwDst));
            RaisePropertyChanged(nameof(GammaPwStb));
            RaisePropertyChanged(nameof(GammaW));
            RaisePropertyChanged(nameof(FavorableSoilGammaG));
            RaisePropertyChanged(nameof(FavorableSoilGammaQ));
            RaisePropertyChanged(nameof(UnfavorableSoilGammaG));
            RaisePropertyChanged(nameof(UnfavorableSoilGammaQ));
            RaisePropertyChanged(nameof(FavorableWallGammaG));
            RaisePropertyChanged(nameof(FavorableWallGammaQ));
            RaisePropertyChanged(nameof(UnfavorableWallGammaG));
            RaisePropertyChanged(nameof(UnfavorableWallGammaQ));
            RaisePropertyChanged(nameof(DrainedGammaPhi));
            RaisePropertyChanged(nameof(DrainedGammaC));
            RaisePropertyChanged(nameof(UndrainedGammaPhi));
            RaisePropertyChanged(nameof(UndrainedGammaC));
            RaisePropertyChanged(nameof(GammaAnc));
            RaisePropertyChanged(nameof(GammaKrz));
            RaisePropertyChanged(nameof(ShowAnchorFactors));
            RaisePropertyChanged(nameof(CanChangeFactors));
            RaisePropertyChanged(nameof(IsCalculationMethodClassical));
            RaisePropertyChanged(nameof(ShowGammaAnc));
            // Raised after the visibility flags so the minimum size follows a change of
            // calculation method or anchor setting.
            RaisePropertyChanged(nameof(MinHeight));
        }

        #endregion //Utilities functions
    }
}
