using System.Linq;
using ViewModels.Shared;
using Business.Durability.Interface;
using Unity;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Common.Enums;

namespace ViewModels.ViewModels.Durability.Shared.Print
{
    /// <summary>
    /// View model handling durability wall print
    /// </summary>
    public class PrintWallHandlerViewModel : HandleDataViewModel<IDurabilityScenario>, IPrintWallHandlerViewModel
    {
        #region Constructor

        /// <summary>
        /// This is the designer constructor, and it registers with no messenger.
        /// </summary>
        public PrintWallHandlerViewModel() : base()
        {
        }

        [InjectionConstructor]
        public PrintWallHandlerViewModel(IMessenger messenger) : base(messenger, RegisterToken.All)
        {
        }

        #endregion

        #region Fields

        /// <summary>
        /// Clearing the wall flag also disables the detailed results group, which is bound to
        /// IsDetailedResultsEnabled.
        /// </summary>
        private bool _printWall = true;
        #endregion

        #region Properties
        /// <summary>
        /// Indicates whether the sheet pile must be printed
        /// </summary>
        public bool PrintSheetPile { get; set; } = true;

        /// <summary>
        /// Indicates whether the corrosion parameters must be printed
        /// </summary>
        public bool PrintCorrosion { get; set; } = true;

        /// <summary>
        /// Indicates whether the results must be printed
        /// </summary>
        public bool PrintResults { get; set; } = true;

        /// <summary>
        /// Indicates whether the EPD must be printed
        /// </summary>
        public bool PrintEpd { get; set; } = true;

        /// <summary>
        /// Indicates whether the wall must be printed
        /// </summary>
        public bool PrintWall
        {
            get
            {
                return _printWall;
            }
            set
            {
                if (value == _printWall)
                    return;

                _printWall = value;
                // The detailed-results switch reads PrintWall, so it has to be re-evaluated here.
                RaisePropertyChanged("PrintWall");
                RaisePropertyChanged("IsDetailedResultsEnabled");
            }
        }

        /// <summary>
        /// Indicates whether the detailed results can be printed
        /// </summary>
        public bool EnablePrintDetailedResults
        {
            get
            {
                return PrintWall;
            }
        }

        /// <summary>
        /// Get and set the value of "PrintAllDetailedResults" boolean
        /// </summary>
        public bool? PrintsDetailedResults
        {
            // This is a three-state value: null when there are no load results or when they
            // disagree. For example, two results printed and one not gives null.
            get
            {
                if (DurabilityViewModelToPrint.ResultsTabViewModel.LoadResults == null || DurabilityViewModelToPrint.ResultsTabViewModel.LoadResults.Count == 0)
                    return null;

                var value = DurabilityViewModelToPrint.ResultsTabViewModel.LoadResults[0].IsToPrint;
                if (DurabilityViewModelToPrint.ResultsTabViewModel.LoadResults.Any(n => n.IsToPrint != value))
                    return null;

                return value;
            }
            set
            {
                // Null, which comes from the indeterminate checkbox state, and an empty result
                // list are ignored, so nothing is changed.
                if (value == null || DurabilityViewModelToPrint.ResultsTabViewModel.LoadResults == null || DurabilityViewModelToPrint.ResultsTabViewModel.LoadResults.Count == 0) return;

                foreach (var analysis in DurabilityViewModelToPrint.ResultsTabViewModel.LoadResults)
                {
                    analysis.IsToPrint = (bool)value;
                    // Each result is updated so its own checkbox reflects the new value.
                    analysis.Update();
                }
                RaisePropertyChanged("PrintsDetailedResults");
                RaisePropertyChanged("IsDetailedResultsEnabled");
            }
        }

        /// <summary>
        /// Indicates whether the group box is activated or not
        /// </summary>
        public bool IsDetailedResultsEnabled
        {
            get { return PrintWall; }
        }

        /// <summary>
        /// View model of the durability
        /// </summary>
        public IDurabilityViewModel DurabilityViewModelToPrint
        {
            get;
            set;
        }
        #endregion

        #region Methods

        /// <summary>
        /// This builds a separate print copy, so the print choices and calculations never touch the
        /// view model shown on screen.
        /// </summary>
        public void Load(WallDisplayType type)
        {
            // Create a new View model and set the durability to print not to ge the already load structure
            DurabilityViewModelToPrint = ServiceLocator.Current.GetInstance<IDurabilityViewModel>();

            // The copy is detached so messages meant for the live screen do not update it, and its
            // own recalculation is not broadcast.
            DurabilityViewModelToPrint.DisconnectFromMessenger();

            // A copy of the scenario manager is used so that setting the wall type for printing
            // does not switch the live project's displayed wall.
            var scenarioManager = _scenarioManager.CopyFrom();
            scenarioManager.WallDisplayType = type;
            scenarioManager.EPDWallDisplayType = type;

            DurabilityViewModelToPrint.SetProjectContext(scenarioManager);

            // Sync, then Update, then Calculate must run in this order. The EPD tab needs its
            // parent set before CalculateAll, and Calculate fills the computation stage the
            // printout reads.
            DurabilityViewModelToPrint.SyncWithModel();

            DurabilityViewModelToPrint.EPDTabViewModel.SyncWithModel();
            //Display To set the Parent of the View model
            DurabilityViewModelToPrint.EPDTabViewModel.Update();
            //Calculate To fill the computation stage
            DurabilityViewModelToPrint.Calculate();
            DurabilityViewModelToPrint.EPDTabViewModel.CalculateAll();

            // In anchor mode no wall section prints. PrintsDetailedResults = false also clears
            // IsToPrint on every load result.
            if (Common.Configuration.ConfigurationHandler.DurabilityIsAnchorMode)
            {
                PrintWall = false;

                PrintSheetPile = false;
                PrintCorrosion = false;
                PrintResults = false;

                PrintsDetailedResults = false;
                PrintEpd = false;
            }



        }

        #endregion

        #region Update

        public override void ResetValues()
        {
   
        }

        public override void SyncWithModel()
        {
   
        }

        public override void Update()
        {
            RaisePropertyChanged("PrintSheetPile");
            RaisePropertyChanged("PrintCorrosion");
            RaisePropertyChanged("PrintResults");
            RaisePropertyChanged("PrintsDetailedResults");
            RaisePropertyChanged("EnablePrintDetailedResults");

            RaisePropertyChanged("PrintEpd");
        }

        #endregion
    }
}
