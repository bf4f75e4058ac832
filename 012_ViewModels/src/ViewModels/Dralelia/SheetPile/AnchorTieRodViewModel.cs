using Business.Durability.Anchor;
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Extensions;
using GalaSoft.MvvmLight.Messaging;
using Business.Shared.Interface;
using Unity;
using ViewModels.Messages;
using ViewModels.Shared;
using Common.Language;

namespace ViewModels.ViewModels.Dralelia.SheetPile
{
    /// <summary>
    /// Class AnchorTieRodViewModel.
    /// </summary>
    public class AnchorTieRodViewModel : HandleConversionViewModel<IDraleliaScenario>, IAnchorTieRodViewModel
    {
        /// <summary>
        /// The validatable.
        /// </summary>
        private DraleliaAnchorTieRodValidatable _validatable;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnchorTieRodViewModel" /> class.
        /// </summary>
        public AnchorTieRodViewModel()
            : base(null, RegisterToken.None)
        {
        }

        /// <summary>
        /// Constructor used by the IoC container.
        /// </summary>
        [InjectionConstructor]
        public AnchorTieRodViewModel(IMessenger messenger)
            : base(messenger, RegisterToken.None)
        {
        }

        #region Backing Field Property

        /// <summary>
        /// Gets or sets the z.
        /// </summary>
        private UnitsNet.Length _z
        {
            // The model keeps this level in meters; the wrapper exists so that the shared setter
            // logic can work with UnitsNet lengths whatever unit system is displayed.
            get { return UnitsNet.Length.FromMeters(_scenarioManager.CurrentScenario.AnchorTieRod.ZAnchorWall); }
            set { _scenarioManager.CurrentScenario.AnchorTieRod.ZAnchorWall = value.Meters; }
        }

        #endregion

        #region Exposed Properties

        /// <summary>
        /// Gets or sets the z level on the anchor wall.
        /// </summary>
        public string Z
        {
            get
            {
                // The getter validates the stored value again each time the binding reads it, so
                // the field's error state follows changes made elsewhere, such as undo or an edit
                // in another tab.
                CheckFieldInError("Z", _validatable.CheckZ(_scenarioManager.CurrentScenario.AnchorTieRod.ZAnchorWall), DataValueType.Z);
                // The value is shown in meters or feet according to the current unit system, with
                // two decimals in both cases.
                return _z.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2");
            }
            set
            {
                // A rejected entry keeps the level as it was (UnitsNet holds no NaN); input is checked
                // against the validator in meters, whichever unit the user typed in.
                _z = SetPropertyNew(value, _z, Z, "Z", DataValueType.Z, _z, x => _validatable.CheckZ(x.Meters));
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Gets or sets the inclination of the tie rod.
        /// </summary>
        public string Alpha
        {
            get
            {
                // Alpha is stored in the model's Beta field and has no unit, so it is validated
                // and formatted as a plain double without conversion.
                CheckFieldInError("Alpha", _validatable.CheckAlpha(_scenarioManager.CurrentScenario.AnchorTieRod.Beta), DataValueType.StrutAlpha, LanguageProvider.GetError("StrutAlphaError"));
                return _scenarioManager.CurrentScenario.AnchorTieRod.Beta.FromDouble();
            }
            set
            {
                _scenarioManager.CurrentScenario.AnchorTieRod.Beta = SetPropertyNew(value, _scenarioManager.CurrentScenario.AnchorTieRod.Beta, Alpha, "Alpha", DataValueType.StrutAlpha, double.NaN, x => _validatable.CheckAlpha(x), LanguageProvider.GetError("StrutAlphaError"));
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }


        /// <summary>
        /// Gets the ft ser error.
        /// </summary>
        private string FtSerError
        {
            get
            {
                // The error text depends on FEd: while FEd is NaN (not entered), a generic message
                // is shown; otherwise the message is formatted with 0 and "FEd" as its arguments.
                return _scenarioManager.CurrentScenario.AnchorTieRod.ReactionUlsAxialPerUnitLength.Equals(double.NaN) ? LanguageProvider.GetError("FtSerError") :
                string.Format(LanguageProvider.GetError("FtSerErrorDralelia"), 0.ToString(), "FEd");
            }
        }

        /// <summary>
        /// Gets or sets the ft ser.
        /// </summary>
        private UnitsNet.Force _ftSer
        {
            // The model stores these reactions in kilonewtons; the display switches to kips under
            // the imperial unit system.
            get { return UnitsNet.Force.FromKilonewtons(_scenarioManager.CurrentScenario.AnchorTieRod.ReactionSlsAxialPerUnitLength); }
            set { _scenarioManager.CurrentScenario.AnchorTieRod.ReactionSlsAxialPerUnitLength = value.Kilonewtons; }
        }

        /// <summary>
        /// Gets or sets the serviceability axial reaction per unit length.
        /// </summary>
        public string FtSer
        {
            get
            {
                CheckFieldInError("FtSer", _validatable.CheckFtSer(_scenarioManager.CurrentScenario.AnchorTieRod.ReactionSlsAxialPerUnitLength), DataValueType.Rsls, FtSerError);
                return _ftSer.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2");
            }
            set
            {
                // FtSerError is evaluated here as the setter runs, so the message reflects the
                // value of FEd at the moment of the edit.
                _ftSer = SetPropertyNew(value, _ftSer, FtSer, "FtSer", DataValueType.Rsls, _ftSer, x => _validatable.CheckFtSer(x.Kilonewtons), FtSerError);
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Gets or sets the fed.
        /// </summary>
        private UnitsNet.Force _fed
        {
            get { return UnitsNet.Force.FromKilonewtons(_scenarioManager.CurrentScenario.AnchorTieRod.ReactionUlsAxialPerUnitLength); }
            set { _scenarioManager.CurrentScenario.AnchorTieRod.ReactionUlsAxialPerUnitLength = value.Kilonewtons; }
        }

        /// <summary>
        /// Gets or sets the ultimate axial reaction per unit length.
        /// </summary>
        public string Fed
        {
            get
            {
                CheckFieldInError("Fed", _validatable.CheckFed(_scenarioManager.CurrentScenario.AnchorTieRod.ReactionUlsAxialPerUnitLength), DataValueType.Rsls, LanguageProvider.GetError("FedError"));
                return _fed.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2");
            }
            set
            {
                _fed = SetPropertyNew(value, _fed, Fed, "Fed", DataValueType.Rsls, _fed, x => _validatable.CheckFed(x.Kilonewtons), LanguageProvider.GetError("FedError"));
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// When overridden in derived class, sets the current project.
        /// </summary>
        /// <param name="project">The project.</param>
        public override void SetProjectContext(IScenarioManager<IDraleliaScenario> project)
        {
            base.SetProjectContext(project);
            // The validator is built against the AnchorTieRod object of the current scenario, so
            // it must be rebuilt whenever the project context changes; the getters dereference it
            // and cannot be used before this call.
            _validatable = new DraleliaAnchorTieRodValidatable(_scenarioManager.CurrentScenario.AnchorTieRod, _scenarioManager.CurrentScenario, _provider);
        }

        /// <summary>
        /// Resets the values.
        /// </summary>
        public override void ResetValues()
        {
        }

        /// <summary>
        /// Syncs this instance.
        /// </summary>
        public override void SyncWithModel()
        {
        }

        /// <summary>
        /// Updates the bindings of the exposed properties.
        /// </summary>
        public override void Update()
        {
            // Raising every property again makes each getter run its field validation once more
            // after a unit change, an undo or a new context.
            RaisePropertyChanged("Z");
            RaisePropertyChanged("Alpha");
            RaisePropertyChanged("Fed");
            RaisePropertyChanged("FtSer");
        }
        #endregion
    }
}
