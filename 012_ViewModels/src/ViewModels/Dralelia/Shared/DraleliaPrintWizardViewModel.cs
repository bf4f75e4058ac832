/*
 * Drives the print wizard window. Load creates one print handler per scenario in the project and
 * gives each this wizard as its parent. Each handler then calls Update here whenever one of its
 * calculations ends. The wizard exposes the print-section switches, the window sizing, and two
 * summaries over all handlers: whether any has a printing note and whether every one has finished
 * calculating.
 */
using Common.Enums;
using Common.Language;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Unity;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Shared
{
    public class DraleliaPrintWizardViewModel : HandleDataViewModel<Business.Dralelia.Interface.IDraleliaScenario>, IDraleliaPrintWizardViewModel, IHandleWindow
    {
        /// <summary>
        /// Section switches, all on by default; each setter raises a change notice only when the
        /// value actually changes.
        /// </summary>
        public bool _printInputData = true;
        public bool _printWallDesign = true;
        public bool _printResultsDiagrams = true;
        public bool _printTables = true;
        public bool _printDetails = true;
        private ICommand _cancelCommand;
        private Window _window;


        public DraleliaPrintWizardViewModel() : base(null)
        {
        }

        [InjectionConstructor]
        public DraleliaPrintWizardViewModel(IMessenger messenger) : base(messenger, RegisterToken.All)
        {
        }

        #region Properties

        /// <summary>
        /// Closes whichever window the command passes in; a null parameter does nothing.
        /// </summary>
        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand<Window>(x => Cancel(x)));

        public string Title => LanguageProvider.Get("PrintWizard");

        /// <summary>
        /// The default size is derived from the minimum: 520 × 1.11 = 577.2 wide and 325 × 1.19 =
        /// 386.75 high.
        /// </summary>
        public double Width => MinWidth * 1.11;
        public double MinWidth => 520d;
        public double Height => MinHeight * 1.19;
        public double MinHeight => 325d;

        public bool IsOpened { get; set; }
        /// <summary>
        /// The wizard never refuses to close.
        /// </summary>
        public bool CanBeClosed => true;

        public bool PrintInputData
        {
            get { return _printInputData; }
            set
            {
                if (_printInputData == value) return;
                _printInputData = value;
                RaisePropertyChanged(nameof(PrintInputData));
            }
        }

        public bool PrintWallDesign
        {
            get { return _printWallDesign; }
            set
            {
                if (_printWallDesign == value) return;
                _printWallDesign = value;
                RaisePropertyChanged(nameof(PrintWallDesign));
            }
        }

        public bool PrintResultsDiagrams
        {
            get { return _printResultsDiagrams; }
            set
            {
                if (_printResultsDiagrams == value) return;
                _printResultsDiagrams = value;
                RaisePropertyChanged(nameof(PrintResultsDiagrams));
            }
        }

        public bool PrintTables
        {
            get { return _printTables; }
            set
            {
                if (_printTables == value) return;
                _printTables = value;
                RaisePropertyChanged(nameof(PrintTables));
            }
        }

        public bool PrintDetails
        {
            get { return _printDetails; }
            set
            {
                if (_printDetails == value) return;
                _printDetails = value;
                RaisePropertyChanged(nameof(PrintDetails));
            }
        }

        /// <summary>
        /// Replaced with a new list on each Load and null before the first one.
        /// </summary>
        public List<IDraleliaPrintScenarioHandlerViewModel> Scenarios { get; set; }

        /// <summary>
        /// Both summaries read Scenarios, so they need Load to have run. On an empty list
        /// IsNotesVisible is false and CalculationFinished is true at once.
        /// </summary>
        public bool IsNotesVisible => Scenarios.Any(x => !string.IsNullOrEmpty(x.PrintingNote));
        public bool CalculationFinished => Scenarios.All(x => x.CalculationFinished);

        #endregion

        #region Methods

        private void Cancel(Window x)
        {
            x?.Close();
        }

        /// <summary>
        /// Closes the window stored by Load, whereas Cancel closes the window passed to the
        /// command.
        /// </summary>
        public void Close()
        {
            _window?.Close();
        }

        public void Load(Window window)
        {
            _window = window;
            Scenarios = new List<IDraleliaPrintScenarioHandlerViewModel>();
            // Each handler receives the shared scenario manager before its Load, because that Load
            // copies the manager for each wall.
            foreach (var scenario in _scenarioManager.Scenarios)
            {
                DraleliaPrintScenarioHandlerViewModel draleliaPrintScenarioHandlerViewModel =
                    new DraleliaPrintScenarioHandlerViewModel(Messenger, this);
                draleliaPrintScenarioHandlerViewModel.SetProjectContext(_scenarioManager);
                draleliaPrintScenarioHandlerViewModel.Load(scenario);
                Scenarios.Add(draleliaPrintScenarioHandlerViewModel);
            }
        }

        /// <summary>
        /// Title reads LanguageProvider on every get, so raising the notice is enough to show it in
        /// the new language.
        /// </summary>
        public void OnChangeLanguage(OnChangeLanguageMessage message)
        {
            RaisePropertyChanged(nameof(Title));
        }

        public override void ResetValues()
        {
        }

        public override void SyncWithModel()
        {
        }

        /// <summary>
        /// Every handler calls this after each of its calculations, so the view re-reads
        /// CalculationFinished and IsNotesVisible as results arrive.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged(nameof(Title));

            RaisePropertyChanged(nameof(Scenarios));
            RaisePropertyChanged(nameof(PrintInputData));
            RaisePropertyChanged(nameof(PrintWallDesign));
            RaisePropertyChanged(nameof(PrintResultsDiagrams));
            RaisePropertyChanged(nameof(PrintTables));
            RaisePropertyChanged(nameof(PrintDetails));
            RaisePropertyChanged(nameof(IsNotesVisible));
            RaisePropertyChanged(nameof(CalculationFinished));
        }

        #endregion
    }
}
