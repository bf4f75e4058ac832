/*
 * Runs the soil database dialog: it holds copy lists for the front and back soil of the current
 * wall and a list of stored database layers, and moves layers between them. Load must run first:
 * it records the window, reads the wall's soil type, clones the side soils, loads the database
 * layers and refreshes. Import copies the selected database layer into a side list, and Export
 * copies a side layer into the database list. Nothing reaches the wall or the database until
 * Validate; Cancel only closes the window.
 */
using Business.Interfaces;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Language;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using System.Windows;
using System.Windows.Input;
using Unity;
using ViewModels.Messages;
using ViewModels.Messages.Shared;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Soil
{
    public class SoilDatabaseViewModel : HandleConversionViewModel<IDraleliaScenario>, ISoilDatabaseViewModel
    {
        #region Fields
        /// <summary>
        /// Fills copied layers when the soil type is LayerInGuideSpace; used only in Update.
        /// </summary>
        private ISelnozaAbsiProvider _selnozaAbsiProvider;
        /// <summary>
        /// Pending soil type, seeded from the wall in Load and written back only by Validate.
        /// </summary>
        private SoiLayerType _soilType;
        private ICommand _importBackCommand;
        private ICommand _exportBackCommand;
        private ICommand _importFrontCommand;
        private ICommand _exportFrontCommand;
        private ICommand _showSelnozaAbsiImageCommand;
        private ICommand _validateCommand;
        private ICommand _cancelCommand;
        /// <summary>
        /// Window passed to Load, kept so Close can shut the dialog.
        /// </summary>
        private Window _window;

        #endregion Fields

        /// <summary>
        /// Passes no messenger and RegisterToken.None and leaves the child lists null, a case the
        /// null checks in Load, SetProjectContext and Update cover.
        /// </summary>
        public SoilDatabaseViewModel() : base (null, RegisterToken.None)
        {
        }

        #region Constructors
        /// <summary>
        /// Unity resolves this constructor; the three lists are injected, never created here.
        /// </summary>
        [InjectionConstructor]
        public SoilDatabaseViewModel(IMessenger messenger, ISelnozaAbsiImageViewModel selnozaAbsiImage, ICopyFrontSoilLayerListViewModel frontSoilLayerList,
            IDatabaseSoilLayerListViewModel databaseSoilLayerList, ISelnozaAbsiProvider selnozaAbsiProvider, ICopyBackSoilLayerListViewModel backSoilLayerList) : base(messenger, RegisterToken.All)
        {
            // The two side lists get a back-reference to this dialog because their IsSelnozaAbsi
            // and their child layers read SoilType from it.
            SelnozaAbsiImage = selnozaAbsiImage;
            _selnozaAbsiProvider = selnozaAbsiProvider;
            FrontSoilLayerList = frontSoilLayerList;
            FrontSoilLayerList.SoilDatabase = this;
            BackSoilLayerList = backSoilLayerList;
            BackSoilLayerList.SoilDatabase = this;
            DatabaseSoilLayerList = databaseSoilLayerList;
        }
        #endregion Constructors

        #region Properties

        public bool CanBeClosed
        {
            get
            {
                return true;
            }
        }

        public string Title
        {
            get { return LanguageProvider.Get("SoilDatabase"); }
        }

        /// <summary>
        /// 888 for the 800 minimum width.
        /// </summary>
        public double Width => MinWidth * 1.11;

        public double MinWidth => 800;

        /// <summary>
        /// 714 for the 600 minimum height.
        /// </summary>
        public double Height => MinHeight * 1.19;

        public double MinHeight => 600;



        public bool IsOpened { get; set; }

        public ISelnozaAbsiImageViewModel SelnozaAbsiImage { get; set; }

        public ICopyFrontSoilLayerListViewModel FrontSoilLayerList { get; set; }

        public ICopyBackSoilLayerListViewModel BackSoilLayerList { get; set; }

        public IDatabaseSoilLayerListViewModel DatabaseSoilLayerList { get; set; }

        public SoiLayerType SoilType
        {
            get { return _soilType; }
            set
            {
                if (_soilType != value)
                {
                    // The undo change is recorded before the field changes, since OnChanging takes
                    // both the old and new value; assigning the same value records nothing.
                    DefaultChangeFactory.Current.OnChanging(this, nameof(SoilType), _soilType, value, "SoilType Changed");
                    _soilType = value;
                    // Update refills the copied layers when the type becomes SelnozaAbsi and
                    // refreshes which tables show.
                    Update();
                }
            }
        }


        #endregion Properties

        #region ICommand

        public ICommand ImportBackCommand
        {
            get
            {
                if (_importBackCommand == null)
                {
                    // Created once and cached, so bindings always get the same command instance.
                    _importBackCommand = new RelayCommand(() => Import(BackSoilLayerList),
                        () => DatabaseSoilLayerList?.SelectedSoilLayer != null                        
                        );
                }
                return _importBackCommand;
            }
        }

        public ICommand ExportBackCommand
        {
            get
            {
                if (_exportBackCommand == null)
                {                    
                    // Enabled only while a back layer is selected, which Export needs because it
                    // reads soilLayer.Model.
                    _exportBackCommand = new RelayCommand(() => Export(BackSoilLayerList.SelectedSoilLayer),
                        () => BackSoilLayerList?.SelectedSoilLayer != null
                        );
                }
                return _exportBackCommand;
            }
        }

        public ICommand ImportFrontCommand
        {
            get
            {
                if (_importFrontCommand == null)
                {
                    // Same guard as ImportBackCommand, because Import reads the database selection
                    // without a null check.
                    _importFrontCommand = new RelayCommand(() => Import(FrontSoilLayerList),
                        () => DatabaseSoilLayerList?.SelectedSoilLayer != null                        
                        );
                }
                return _importFrontCommand;
            }
        }

        public ICommand ExportFrontCommand
        {
            get
            {
                if (_exportFrontCommand == null)
                {
                    _exportFrontCommand = new RelayCommand(() => Export(FrontSoilLayerList.SelectedSoilLayer),
                        () => FrontSoilLayerList?.SelectedSoilLayer != null
                        );
                }
                return _exportFrontCommand;
            }
        }

        public ICommand ShowSelnozaAbsiImageCommand
        {
            get
            {
                if (_showSelnozaAbsiImageCommand == null)
                {
                    // The command parameter is the window passed on as the parent of the image
                    // dialog.
                    _showSelnozaAbsiImageCommand = new RelayCommand<Window>(x => ShowSelnozaAbsiImage(x));
                }
                return _showSelnozaAbsiImageCommand;
            }
        }

        public ICommand ValidateCommand
        {
            get
            {
                if (_validateCommand == null)
                {
                    _validateCommand = new RelayCommand<Window>(x => Validate(x));
                }
                return _validateCommand;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                {
                    _cancelCommand = new RelayCommand<Window>(x => Cancel(x));
                }
                return _cancelCommand;
            }
        }

        #endregion ICommand

        #region Methods

        public void Import(ISoilLayerListViewModel soilLayerList)
        {
            // Assumes a database layer is selected; the import commands are enabled only then.
            var soilLayer = DatabaseSoilLayerList.SelectedSoilLayer.Model;
            // A copy is added, so later edits in the side list leave the database layer untouched.
            soilLayerList.AddNewItem(soilLayer.CopyFrom(), false);
        }

        public void Export(ISoilLayerViewModel soilLayer)
        {
            // Copies the layer into the database soil, then resyncs and refreshes so the database
            // table shows the new row.
            DatabaseSoilLayerList.AddNewItem(soilLayer.Model.CopyFrom(), true);
            DatabaseSoilLayerList.SyncWithModel();
            DatabaseSoilLayerList.Update();
        }

        private void ShowSelnozaAbsiImage(Window parent)
        {
            // Opening the image dialog is left to whatever handles OnOpenDialogMessage on the
            // messenger.
            Messenger.Send(new OnOpenDialogMessage(SelnozaAbsiImage, parent));

        }

        public void Close()
        {
            // Does nothing if Load has not stored a window.
            _window?.Close();
        }

        public void Load(Window window)
        {
            _window = window;
            // Set on the field, not the property, so loading records no undo step and does not
            // trigger Update before the lists are ready.
            _soilType = _wall.SoilLayer;
            // Syncing clones each side's soil; this must happen before Update, which fills the
            // clones in LayerInGuideSpace mode.
            FrontSoilLayerList?.SyncWithModel();
            BackSoilLayerList?.SyncWithModel();
            if (DatabaseSoilLayerList != null)
            {
                // Database soil is fetched fresh on every Load, replacing any rows that were never
                // saved.
                DatabaseSoilLayerList.DataBaseSoil = _provider.GetSoilsFromDatabase();
                DatabaseSoilLayerList.SyncWithModel();
            }
            Update();
        }

        private void Cancel(Window x)
        {
            // Closing without writing leaves the wall and the database unchanged; the next Load
            // clones the side soils again.
            x?.Close();
        }

        private void Validate(Window x)
        {
            // Writes the database first, then swaps the wall's side soils for the edited clones
            // and applies the pending soil type.
            _provider.SaveIntoDatabase(DatabaseSoilLayerList.DataBaseSoil);
            _wall.BackSideProperties.Soil = BackSoilLayerList.CopySoil;
            _wall.FrontSideProperties.Soil = FrontSoilLayerList.CopySoil;
            _wall.SoilLayer = _soilType;

            x?.Close();
        }

        public void OnChangeLanguage(OnChangeLanguageMessage message)
        {
            // Only the title is refreshed here; the lists' side labels refresh through their own
            // Update.
            RaisePropertyChanged(nameof(Title));
        }

        public override void SetProjectContext(IScenarioManager<IDraleliaScenario> project)
        {
            // Passes the same project to every list that exists, so all of them read the same
            // scenario as this dialog.
            base.SetProjectContext(project);
            if (FrontSoilLayerList != null)
            {
                FrontSoilLayerList.SetProjectContext(project);
            }

            if (BackSoilLayerList != null)
            {
                BackSoilLayerList.SetProjectContext(project);
            }

            if (DatabaseSoilLayerList != null)
            {
                DatabaseSoilLayerList.SetProjectContext(project);
            }

        }

        /// <summary>
        /// Left empty; the dialog's state is loaded through Load instead.
        /// </summary>
        public override void ResetValues()
        {

        }

        public override void SyncWithModel()
        {

        }

        public override void Update()
        {
            RaisePropertyChanged(nameof(Title));
            RaisePropertyChanged(nameof(SoilType));

            if (FrontSoilLayerList != null)
            {
                // In SelnozaAbsi mode each copied layer is filled by the provider before the list
                // refreshes, so the tables show the filled values.
                if (SoilType == SoiLayerType.LayerInGuideSpace && FrontSoilLayerList.CopySoil?.SoilLayers != null)
                {
                    foreach (var item in FrontSoilLayerList.CopySoil.SoilLayers)
                    {
                        _selnozaAbsiProvider.FillSoil(_scenarioManager.CurrentScenario, _wall, FrontSoilLayerList.CopySoil, item);
                    }
                }
                FrontSoilLayerList.Update();
            }

            // The back list gets the same fill-then-refresh treatment as the front list.
            if (BackSoilLayerList != null)
            {
                if (SoilType == SoiLayerType.LayerInGuideSpace && BackSoilLayerList.CopySoil?.SoilLayers != null)
                {
                    foreach (var item in BackSoilLayerList.CopySoil.SoilLayers)
                    {
                        // Runs for every layer on every Update while in LayerInGuideSpace mode,
                        // including the Update at the end of Load.
                        _selnozaAbsiProvider.FillSoil(_scenarioManager.CurrentScenario, _wall, BackSoilLayerList.CopySoil, item);
                    }
                }
                BackSoilLayerList.Update();
            }

            if (DatabaseSoilLayerList != null)
            {
                // Database layers are never filled, only refreshed.
                DatabaseSoilLayerList.Update();
            }

        }

        #endregion Methods
    }
}
