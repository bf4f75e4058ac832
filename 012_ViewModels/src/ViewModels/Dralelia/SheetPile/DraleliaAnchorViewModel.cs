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
    /// Class DraleliaAnchorViewModel.
    /// </summary>
    public class DraleliaAnchorViewModel : HandleConversionViewModel<IDraleliaScenario>, IDraleliaAnchorViewModel
    {
        /// <summary>
        /// The validatable.
        /// </summary>
        private DraleliaAnchorValidatable _validatable;

        /// <summary>
        /// Initializes a new instance of the <see cref="DraleliaAnchorViewModel" /> class.
        /// </summary>
        public DraleliaAnchorViewModel()
            : base(null, RegisterToken.None)
        {
        }

        /// <summary>
        /// Constructor used by the IoC container.
        /// </summary>
        [InjectionConstructor]
        public DraleliaAnchorViewModel(IMessenger messenger)
            : base(messenger, RegisterToken.None)
        {
        }

        #region Backing Field Property

        /// <summary>
        /// Gets or sets the z.
        /// </summary>
        private UnitsNet.Length _z
        {
            // The model keeps the head-wall level in meters; the view model converts it for
            // display in meters or feet.
            get { return UnitsNet.Length.FromMeters(_scenarioManager.CurrentScenario.Anchor.ZHeadWall); }
            set { _scenarioManager.CurrentScenario.Anchor.ZHeadWall = value.Meters; }
        }

        #endregion

        #region Exposed Properties

        /// <summary>
        /// Gets or sets the z level on the head wall.
        /// </summary>
        public string Z
        {
            get
            {
                CheckFieldInError("Z", _validatable.CheckZ1(_scenarioManager.CurrentScenario.Anchor.ZHeadWall), DataValueType.Z);
                return _z.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2");
            }
            set
            {
                // CheckZ1 is given meters because the wrapped length is converted before
                // validation, whatever unit the input was typed in.
                _z = SetPropertyNew(value, _z, Z, "Z", DataValueType.Z, _z, x => _validatable.CheckZ1(x.Meters));
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Gets or sets the inclination of the anchor.
        /// </summary>
        public string Alpha
        {
            get
            {
                CheckFieldInError("Alpha", _validatable.CheckAlpha(_scenarioManager.CurrentScenario.Anchor.Beta), DataValueType.StrutAlpha, LanguageProvider.GetError("StrutAlphaError"));
                return _scenarioManager.CurrentScenario.Anchor.Beta.FromDouble();
            }
            set
            {
                _scenarioManager.CurrentScenario.Anchor.Beta = SetPropertyNew(value, _scenarioManager.CurrentScenario.Anchor.Beta, Alpha, "Alpha", DataValueType.StrutAlpha, double.NaN, x => _validatable.CheckAlpha(x), LanguageProvider.GetError("StrutAlphaError"));
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Gets or sets the free length.
        /// </summary>
        private UnitsNet.Length _lFree
        {
            get { return UnitsNet.Length.FromMeters(_scenarioManager.CurrentScenario.Anchor.LFree); }
            set { _scenarioManager.CurrentScenario.Anchor.LFree = value.Meters; }
        }

        /// <summary>
        /// Gets or sets the free length of the anchor.
        /// </summary>
        public string LFree
        {
            get
            {
                // LFree is declared as a plain Length rather than LengthPositive, so its range is
                // enforced only by CheckLFree and the error text that goes with it.
                CheckFieldInError("LFree", _validatable.CheckLFree(_scenarioManager.CurrentScenario.Anchor.LFree), DataValueType.AnchorLFree, LanguageProvider.GetError("LFreeError"));
                return _lFree.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2");
            }
            set
            {
                _lFree = SetPropertyNew(value, _lFree, LFree, "LFree", DataValueType.AnchorLFree, _lFree, x => _validatable.CheckLFree(x.Meters), LanguageProvider.GetError("LFreeError"));
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Gets or sets the embedded length.
        /// </summary>
        private UnitsNet.Length _lEmbedded
        {
            get { return UnitsNet.Length.FromMeters(_scenarioManager.CurrentScenario.Anchor.LEmbedded); }
            set { _scenarioManager.CurrentScenario.Anchor.LEmbedded = value.Meters; }
        }

        /// <summary>
        /// Gets or sets the embedded length of the anchor.
        /// </summary>
        public string LEmbedded
        {
            get
            {
                // LEmbedded has its own value type, so its parsing rules may differ from those of
                // the other length fields.
                CheckFieldInError("LEmbedded", _validatable.CheckLEmbedded(_scenarioManager.CurrentScenario.Anchor.LEmbedded), DataValueType.AnchorLEmbedded, LanguageProvider.GetError("LEmbeddedError"));
                return _lEmbedded.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2");
            }
            set
            {
                _lEmbedded = SetPropertyNew(value, _lEmbedded, LEmbedded, "LEmbedded", DataValueType.AnchorLEmbedded, _lEmbedded, x => _validatable.CheckLEmbedded(x.Meters), LanguageProvider.GetError("LEmbeddedError"));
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
            // The validator holds the Anchor of the current scenario and has to be recreated when
            // the context changes, before any property getter is read.
            _validatable = new DraleliaAnchorValidatable(_scenarioManager.CurrentScenario.Anchor, _scenarioManager.CurrentScenario, _provider);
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
            // All four fields are raised together so that their validation and their unit
            // formatting are refreshed at the same time.
            RaisePropertyChanged("Z");
            RaisePropertyChanged("Alpha");
            RaisePropertyChanged("LFree");
            RaisePropertyChanged("LEmbedded");
        }
        #endregion
    }
}
