using System.Windows;
using System.Windows.Input;
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Language;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Business.Shared.Interface;
using Unity;
using ViewModels.Messages;
using ViewModels.Messages.Shared;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Soil
{
    /// <summary>
    /// Class SoilTabViewModel.
    /// </summary>
    public class SoilTabViewModel : HandleConversionViewModel<IDraleliaScenario>, ISoilTabViewModel, IHandleValidationDialog
    {

        /// <summary>
        /// The show soil database command.
        /// </summary>
        private ICommand _showSoilDatabaseCommand;

        /// <summary>
        /// The import from front command.
        /// </summary>
        private ICommand _importFromFrontCommand;

        /// <summary>
        /// The copy from head wall command.
        /// </summary>
        private ICommand _copyFromHeadWallCommand;

        /// <summary>
        /// The show Selnoza-Absi image command.
        /// </summary>
        private ICommand _showSelnozaAbsiImageCommand;

        /// <summary>
        /// Initializes a new instance of the <see cref="SoilTabViewModel" /> class.
        /// </summary>
        public SoilTabViewModel()
            : base(null, RegisterToken.None)
        {
        }

        /// <summary>
        /// Constructor used by the IoC container.
        /// </summary>
        [InjectionConstructor]
        public SoilTabViewModel(IMessenger messenger, ISelnozaAbsiImageViewModel selnozaAbsiImage,  ISoilDatabaseViewModel soilDatabase, IFrontNaturalGroundLevelViewModel frontGroundLevel, IBackNaturalGroundLevelViewModel backGroundLevel, IFrontSoilLayerListViewModel frontSoilLayerList, IBackSoilLayerListViewModel backSoilLayerList)
            : base(messenger, RegisterToken.None)
        {
            SelnozaAbsiImage = selnozaAbsiImage;
            SoilDatabase = soilDatabase;

            // The tab registers itself as the undo root and hands the same root to every child, so
            // edits made in any child are recorded in one undo history for the whole tab.
            UndoRootValue = this;
            FrontGroundLevel = frontGroundLevel;
            // Each child's root must be set right after it is assigned; a child left without this
            // root would record its changes outside the tab's undo history.
            FrontGroundLevel.UndoRootValue = this;
            BackGroundLevel = backGroundLevel;
            BackGroundLevel.UndoRootValue = this;
            FrontSoilLayerList = frontSoilLayerList;
            FrontSoilLayerList.UndoRootValue = this;
            BackSoilLayerList = backSoilLayerList;
            BackSoilLayerList.UndoRootValue = this;
        }

        /// <summary>
        /// Gets the implementation of the show soil database command.
        /// </summary>
        public ICommand ShowSoilDatabaseCommand
        {
            get
            {
                if (_showSoilDatabaseCommand == null)
                {
                    // The command takes the owning window as its parameter so the dialog opened
                    // through the messenger can be parented to it.
                    _showSoilDatabaseCommand = new RelayCommand<Window>(x => ShowSoilDatabase(x));
                }
                return _showSoilDatabaseCommand;
            }
        }

        /// <summary>
        /// Gets the implementation of the import from front command.
        /// </summary>
        public ICommand ImportFromFrontCommand
        {
            get
            {
                if (_importFromFrontCommand == null)
                {
                    _importFromFrontCommand = new RelayCommand<Window>(x => ImportBackSoilFromFront(x));
                }
                return _importFromFrontCommand;
            }
        }

        /// <summary>
        /// Gets the implementation of the copy from head wall command.
        /// </summary>
        public ICommand CopyFromHeadWallCommand
        {
            get
            {
                if (_copyFromHeadWallCommand == null)
                {
                    _copyFromHeadWallCommand = new RelayCommand(() => CopyFromHeadWall());
                }
                return _copyFromHeadWallCommand;
            }
        }

        /// <summary>
        /// Gets the implementation of the show Selnoza-Absi image command.
        /// </summary>
        public ICommand ShowSelnozaAbsiImageCommand
        {
            get
            {
                if (_showSelnozaAbsiImageCommand == null)
                {
                    _showSelnozaAbsiImageCommand = new RelayCommand<Window>(x => ShowSelnozaAbsiImage(x));
                }
                return _showSelnozaAbsiImageCommand;
            }
        }

        /// <summary>
        /// Gets or sets the soil database view model.
        /// </summary>
        public ISoilDatabaseViewModel SoilDatabase { get; set; }

        /// <summary>
        /// Gets or sets the Selnoza-Absi image view model.
        /// </summary>
        public ISelnozaAbsiImageViewModel SelnozaAbsiImage { get; set; }

        /// <summary>
        /// Gets or sets the front ground level view model.
        /// </summary>
        public IFrontNaturalGroundLevelViewModel FrontGroundLevel { get; set; }

        /// <summary>
        /// Gets or sets the back ground level view model.
        /// </summary>
        public IBackNaturalGroundLevelViewModel BackGroundLevel { get; set; }

        /// <summary>
        /// Gets or sets the front soil layer list view model.
        /// </summary>
        public IFrontSoilLayerListViewModel FrontSoilLayerList { get; set; }

        /// <summary>
        /// Gets or sets the back soil layer list view model.
        /// </summary>
        public IBackSoilLayerListViewModel BackSoilLayerList { get; set; }

        /// <summary>
        /// Gets or sets the soil layer type of the wall.
        /// </summary>
        public SoiLayerType SoilType {
            get { return _wall.SoilLayer; }
            set
            {
                // Returning early on an unchanged value keeps undo from recording a no-op step and
                // avoids a needless data-changed broadcast.
                if (_wall.SoilLayer == value)
                    return;
                // The change is reported to the undo system before the wall is modified, so the
                // old value is still available to record.
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "SoilType", _wall.SoilLayer, value, "SoilType Changed");
                _wall.SoilLayer = value;
                // Every change to the wall's data is broadcast to the Dralelia view model so that
                // it can react to the new input.
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Gets a value indicating whether copying the soils from the head wall is available.
        /// </summary>
        public bool ShowCopyFromHeadWall
        {
            // The copy from the head wall is offered only while the wall being edited is the
            // anchor wall of a head wall and anchor wall project; in any other case the command is hidden.
            get { return _wall == _scenarioManager.CurrentScenario.AnchorWall &&_scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall; } 
        }

        /// <summary>
        /// Gets or sets the result of a confirmation dialog.
        /// </summary>
        /// <value>Dialog result value.</value>
        public DialogResult DialogResult {get; set; }

        /// <summary>
        /// Closes the help pop ups.
        /// </summary>
        public override void CloseHelpPopups()
        {
            base.CloseHelpPopups();
            SelnozaAbsiImage.Close();
        }

        /// <summary>
        /// Shows the Selnoza-Absi image pop up.
        /// </summary>
        /// <param name="parent">The parent instance.</param>
        private void ShowSelnozaAbsiImage(Window parent)
        {
            Messenger.Send(new OnOpenDialogMessage(SelnozaAbsiImage, parent));
        }

        /// <summary>
        /// Shows the soil database dialog.
        /// </summary>
        /// <param name="parent">The parent instance.</param>
        private void ShowSoilDatabase(Window parent)
        {
            // This runs after the dialog message has been sent; the children are then
            // resynchronised, because the database dialog may have changed the soil data in the
            // model.
            Messenger.Send(new OnOpenDialogMessage(SoilDatabase, parent, true, true));
            SyncWithModel();
            Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
        }

        /// <summary>
        /// Copies the soils from the head wall to the anchor wall.
        /// </summary>
        private void CopyFromHeadWall()
        {
            // The copy happens in the scenario model, so the children must resync afterwards or
            // they keep showing the old soil layers.
            _scenarioManager.CurrentScenario.CopyHeadWallSoilsToAnchorWall();
            SyncWithModel();
            Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
        }

        /// <summary>
        /// Imports the backside from the front.
        /// </summary>
        /// <param name="parent">The parent instance.</param>
        private void ImportBackSoilFromFront(Window parent)
        {
            // A confirmation is asked for only when the back side already has layers; an empty
            // back side is overwritten without asking.
            if (_wall.BackSideProperties.Soil.SoilLayers.Count > 0)
            {
                // This relies on the confirmation dialog setting DialogResult on this view model
                // before the send returns, because the value is read right after.
                Messenger.Send(new OnConfirmationDialogMessage(this, LanguageProvider.Get("WarningOverwriteBackSoillayers"), false, parent));
                // Any answer other than Yes, including a closed dialog, leaves the back-side
                // layers unchanged.
                if (DialogResult != DialogResult.Yes)
                    return;
            }
            _wall.ImportBackSoilFromFront();
            SyncWithModel();
            Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
        }

        /// <summary>
        /// Applies the given function to all child view model implementations that need conversion logic.
        /// </summary>
        /// <param name="func">The function.</param>
        protected override void ApplyToChildren(System.Action<IHandleDataViewModel<IDraleliaScenario>> func)
        {
            // Each child is skipped when null, so that the parameterless constructor, which
            // injects none of them, still works with all the fan-out methods.
            if (FrontGroundLevel != null)
                func(FrontGroundLevel);
            if (BackGroundLevel != null)
                func(BackGroundLevel);
            if (FrontSoilLayerList != null)
                func(FrontSoilLayerList);
            if (BackSoilLayerList != null)
                func(BackSoilLayerList);
            // The soil database takes part in conversion and context handling, but the
            // Selnoza-Absi image is never passed here and is only closed in CloseHelpPopups.
            if (SoilDatabase != null)
                func(SoilDatabase);
        }

        /// <summary>
        /// When overridden in derived class, sets the project binding context.
        /// </summary>
        /// <param name="project">The project.</param>
        public override void SetProjectContext(IScenarioManager<IDraleliaScenario> project)
        {
            base.SetProjectContext(project);
            ApplyToChildren(x => x.SetProjectContext(project));
        }

        /// <summary>
        /// Connects to Messenger to respond to global messages.
        /// </summary>
        public override void ConnectToMessenger()
        {
            base.ConnectToMessenger();
            ApplyToChildren(x => x.ConnectToMessenger());
        }

        /// <summary>
        /// Disconnects from messenger.
        /// </summary>
        public override void DisconnectFromMessenger()
        {
            base.DisconnectFromMessenger();
            ApplyToChildren(x => x.DisconnectFromMessenger());
        }

        /// <summary>
        /// When overridden in derived class, resets the values.
        /// </summary>
        public override void ResetValues()
        {
            // Reset and sync are passed on only to the children, since this view model keeps no
            // editable state of its own apart from SoilType.
            ApplyToChildren(x => x.ResetValues());
        }

        /// <summary>
        /// When overridden in derived class, synchronizes this view model with model.
        /// </summary>
        public override void SyncWithModel()
        {
            ApplyToChildren(x => x.SyncWithModel());
        }

        /// <summary>
        /// Updates the bindings of this view model and its children.
        /// </summary>
        public override void Update()
        {
            // ShowCopyFromHeadWall depends on the current scenario and wall, so it is raised again
            // whenever the bindings are refreshed.
            RaisePropertyChanged("ShowCopyFromHeadWall");
            RaisePropertyChanged("SoilType");
            ApplyToChildren(x => x.Update());
        }
    }
}
