/*
 * Prepares one scenario for printing. Load builds a head-wall view model, plus an anchor-wall one
 * when the scenario has an anchor wall. Each is detached from the messenger, given its own copy of
 * the scenario manager, and started calculating. When a calculation completes, its callback turns
 * errors or warnings into a printing note, counts down the pending calculations, and refreshes the
 * parent print wizard and this handler's bindings.
 */
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Language;
using CommonServiceLocator;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Shared
{
    public class DraleliaPrintScenarioHandlerViewModel : HandleDataViewModel<IDraleliaScenario>, IDraleliaPrintScenarioHandlerViewModel
    {
        private IDraleliaPrintWizardViewModel _parent;
        public bool _print = true;
        /// <summary>
        /// Number of calculations still running for the current Load; CalculationFinished turns
        /// true when it reaches zero.
        /// </summary>
        private int _pendingCalculations;

        /// <summary>
        /// Cleared when a calculation reports footnote errors. It is a plain property, so its
        /// change reaches the view only through Update.
        /// </summary>
        public bool CanPrint { get; set; } = true;

        public DraleliaPrintScenarioHandlerViewModel() : base(null)
        {
        }

        [InjectionConstructor]
        public DraleliaPrintScenarioHandlerViewModel(IMessenger messenger, IDraleliaPrintWizardViewModel parent) : base(messenger, RegisterToken.All)
        {
            _parent = parent;
        }

        public IDraleliaScenario Scenario { get; private set; }

        public IDraleliaViewModel HeadWallDraleliaViewModelToPrint { get; set; }

        public IDraleliaViewModel AnchorWallDraleliaViewModelToPrint { get; set; }

        public bool Print
        {
            get { return _print; }
            set
            {
                // Setting an equal value raises no notification.
                if (_print == value) return;
                _print = value;
                RaisePropertyChanged(nameof(Print));
            }
        }

        public string Description { get; set; }

        public string PrintingNote { get; set; }

        public bool CalculationFinished { get; private set; }

        public void Load(IDraleliaScenario scenario)
        {
            Scenario = scenario;
            CalculationFinished = false;
            // Set before any calculation starts, so a callback that completes early counts down
            // from the right number.
            _pendingCalculations = scenario.HasProjectAnchorWall ? 2 : 1;

            // Each wall gets a fresh view model from the service locator, disconnected from the
            // messenger and with drawing-cut updates switched off.
            HeadWallDraleliaViewModelToPrint = ServiceLocator.Current.GetInstance<IDraleliaViewModel>();
            HeadWallDraleliaViewModelToPrint.DisconnectFromMessenger();
            HeadWallDraleliaViewModelToPrint.UpdateDrawingCut = false;
            
            // _scenarioManager must already be set through SetProjectContext before Load runs. The
            // wall type and current scenario are set on the object CopyFrom returns, not on
            // _scenarioManager itself.
            var headWallScenarioManager = _scenarioManager.CopyFrom();
            headWallScenarioManager.WallDisplayType = Common.Enums.WallDisplayType.HeadWall;
            headWallScenarioManager.CurrentScenario = scenario;
            
            Description = scenario.Description;

            HeadWallDraleliaViewModelToPrint.SetProjectContext(headWallScenarioManager);
            HeadWallDraleliaViewModelToPrint.SyncWithModel();
            // The callback runs once this wall's calculation completes. With an anchor wall it
            // runs twice, so the last call wins PrintingNote and only the last call sets
            // CalculationFinished.
            HeadWallDraleliaViewModelToPrint.LaunchCalculation(() => CompleteDataAfterCalculation(HeadWallDraleliaViewModelToPrint));

            if (scenario.HasProjectAnchorWall)
            {
                AnchorWallDraleliaViewModelToPrint = ServiceLocator.Current.GetInstance<IDraleliaViewModel>();
                AnchorWallDraleliaViewModelToPrint.DisconnectFromMessenger();
                AnchorWallDraleliaViewModelToPrint.UpdateDrawingCut = false;

                var anchorWallScenarioManager = _scenarioManager.CopyFrom();
                anchorWallScenarioManager.WallDisplayType = Common.Enums.WallDisplayType.AnchorWall;
                anchorWallScenarioManager.CurrentScenario = scenario;

                AnchorWallDraleliaViewModelToPrint.SetProjectContext(anchorWallScenarioManager);
                AnchorWallDraleliaViewModelToPrint.SyncWithModel();
                AnchorWallDraleliaViewModelToPrint.LaunchCalculation(() => CompleteDataAfterCalculation(AnchorWallDraleliaViewModelToPrint));
            }
        }

        private void CompleteDataAfterCalculation(IDraleliaViewModel draleliaViewModel)
        {
            // Footnote errors make the scenario unprintable. Errors in result cases only add a
            // note and leave it printable. Either note replaces one written by an earlier
            // callback.
            if (draleliaViewModel.FootNotesViewModel.HasErrors)
            {
                CanPrint = false;
                Print = false;
                PrintingNote = LanguageProvider.GetError("InvalidScenarioToPrint");
            }
            else if (draleliaViewModel.ResultTab.IsAnyCaseInError)
            {
                PrintingNote = LanguageProvider.Get("DraleliaCaseInError");
            }

            // With an anchor wall the counter starts at 2: the first callback leaves 1 and false,
            // and the second leaves 0 and true. The parent update lets the wizard re-read every
            // handler's state.
            CalculationFinished = --_pendingCalculations <= 0;
            _parent.Update();
            Update();
        }

        public override void ResetValues()
        {
        }

        public override void SyncWithModel()
        {
        }

        /// <summary>
        /// Description, PrintingNote and CanPrint are plain properties, so their changes reach the
        /// view only through this method.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged(nameof(Print));
            RaisePropertyChanged(nameof(CanPrint));
            RaisePropertyChanged(nameof(Description));
            RaisePropertyChanged(nameof(PrintingNote));
        }
    }
}
