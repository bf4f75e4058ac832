using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Common.Configuration;
using Common.Enums;
using Common.Language;
using Common.Utils;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages.Shared;
using ViewModels.Shared;

namespace ViewModels.ViewModels
{
    /// <summary>
    /// Main window view model
    /// </summary>
    public class HomeViewModel : UndoRedoViewModel, IHandleOpenFileDialog, IHandleValidationDialog
    {
        #region Fields

        /// <summary>
        /// Selected language index
        /// </summary>
        private int _selectedLanguageIndex;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mainViewmodel">Main binding viewModel</param>
        /// <param name="messenger">Messenger</param>
        public HomeViewModel(IMainViewModel mainViewmodel, IMessenger messenger)
            : base(messenger)
        {
            // The main view model has to be set before SelectModuleCommand runs, because the
            // selection handler reads and writes it.
            MainViewmodel = mainViewmodel;

            // Init local configuration
            CurrentSystemUnit = ConfigurationHandler.GetUnitSystem();
            // Init languages
            LanguageProvider.ChangeLanguage(ConfigurationHandler.GetLanguage());

            // Default module for the moment (Durability)
            SelectModuleCommand.Execute(MainViewmodel.DurabilityViewModel);

            // FindIndex returns -1 when the current language is not in the list; with an index of -1
            // SelectLanguage keeps the current language when the start screen is accepted.
            _selectedLanguageIndex = Languages.FindIndex(x => x.Second == LanguageProvider.GetCurrentLanguage());
        }

        #endregion

        #region Properties

        /// <summary>
        /// Main viewmodel
        /// </summary>
        public IMainViewModel MainViewmodel { get; }

        /// <summary>
        /// Modules width
        /// </summary>
        public double Width => 832;

        /// <summary>
        /// Modules height
        /// </summary>
        public double Height => 632;

        /// <summary>
        /// Boolean to highlight dralelia button
        /// </summary>
        public bool ShowDralelia => File.Exists("Dralelia.txt");

        /// <summary>
        /// Command to select modules
        /// </summary>
        private ICommand _selectModuleCommand { get; set; }
        /// <summary>
        /// The command is created on first use and reused afterwards, so every binding gets the
        /// same instance.
        /// </summary>
        public ICommand SelectModuleCommand
        {
            get
            {
                if (_selectModuleCommand == null)
                {
                    // The argument is the module view model that becomes the selected screen.
                    _selectModuleCommand = new RelayCommand<IParentMainModuleViewModel>(x =>
                    {
                        SelectModule(x);
                    });
                }

                return _selectModuleCommand;
            }
        }

        /// <summary>
        /// Command to select anchor module
        /// </summary>
        private ICommand _selectAnchorCommand { get; set; }
        public ICommand SelectAnchorCommand
        {
            get
            {
                if (_selectAnchorCommand == null)
                {
                    _selectAnchorCommand = new RelayCommand(() =>
                    {
                        SelectAnchor();
                    });
                }

                return _selectAnchorCommand;
            }
        }

        /// <summary>
        /// Command to accept
        /// </summary>
        private ICommand _acceptCommand { get; set; }
        public ICommand AcceptCommand
        {
            get
            {
                if (_acceptCommand == null)
                {
                    // The argument is the start window, which is closed once the main window has
                    // been opened.
                    _acceptCommand = new RelayCommand<Window>(x =>
                    {
                        LaunchWindow(x);
                    });
                }

                return _acceptCommand;
            }
        }

        /// <summary>
        /// Command to refuse
        /// </summary>
        private ICommand _refuseCommand { get; set; }
        public ICommand RefuseCommand
        {
            get
            {
                if (_refuseCommand == null)
                {
                    // Only the start window is closed; the main window is not opened.
                    _refuseCommand = new RelayCommand<Window>(x =>
                    {
                        CloseWindow(x);
                    });
                }

                return _refuseCommand;
            }
        }

        /// <summary>
        /// Name of the dialog file
        /// </summary>
        public string DialogFileName { get; set; }

        /// <summary>
        /// Dialog result from MessageBox
        /// </summary>
        public DialogResult DialogResult { get; set; }

        /// <summary>
        /// List of all the available languages
        /// </summary>
        public List<Pair<string, string>> Languages => ConfigurationHandler.Languages;

        /// <summary>
        /// Selected language index
        /// </summary>
        public int SelectedLanguageIndex
        {
            get => _selectedLanguageIndex;
            set
            {
                // Setting the same index again changes nothing and does not reload the language.
                if (_selectedLanguageIndex == value)
                {
                    return;
                }

                _selectedLanguageIndex = value;

                // The language changes as soon as the index changes, before the screen is
                // accepted.
                SelectLanguage();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Select anchor evaluation action
        /// </summary>
        private void SelectAnchor()
        {
            // Anchor mode uses the durability module, and both the configuration flag and the view
            // model are switched on so they agree.
            MainViewmodel.SelectedViewModel = MainViewmodel.DurabilityViewModel;
            ConfigurationHandler.DurabilityIsAnchorMode = true;
            MainViewmodel.DurabilityViewModel.SetAnchorMode(true);
        }

        /// <summary>
        /// Select module action
        /// </summary>
        private void SelectModule(IParentMainModuleViewModel viewModel)
        {
            // Picking any module turns anchor mode off, including when the durability module is
            // picked.
            MainViewmodel.SelectedViewModel = viewModel;
            ConfigurationHandler.DurabilityIsAnchorMode = false;
            MainViewmodel.DurabilityViewModel.SetAnchorMode(false);
        }
    
        /// <summary>
        /// Close the window without launch the main winwow
        /// </summary>
        private void CloseWindow(Window parent)
        {
            parent.Close();
        }

        /// <summary>
        /// Select language
        /// </summary>
        private void SelectLanguage()
        {
            // Second holds the key passed to the language provider; the index must be a valid
            // position in Languages.
            if (_selectedLanguageIndex < 0)
                return;

            LanguageProvider.ChangeLanguage(Languages[_selectedLanguageIndex].Second);
        }

        /// <summary>
        /// Launch main window and close home window
        /// </summary>
        /// <param name="parent">Parent form</param>
        private void LaunchWindow(Window parent)
        {
            // If user didnt select a module
            if (MainViewmodel.SelectedViewModel == null)
                return;

            // The selected language is applied again before the main window opens, so that window
            // starts in the chosen language.
            SelectLanguage();

            // If the main window is cancelled or closed, the main view model is closed too, which
            // ends both windows.
            var onCancelAction = new CancelEventHandler((x, y) =>
            {
                MainViewmodel.Close();
            });

            // Open main window with a OnCancelAction to close both window if main window is closed
            Messenger.Send(new OnOpenDialogMessage(MainViewmodel, null, false, true, false, true, onCancelAction));

            // The start window is closed only after the open message has been sent; the null check
            // lets the command run without a window.
            parent?.Close();
        }

        /// <summary>
        /// Update ui and model
        /// </summary>
        public override void Update()
        {
        }

        #endregion
    }
}
