using Business.Durability.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Unity;
using ViewModels.Messages;
using ViewModels.Messages.Shared;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using Business.Shared.Interface;

namespace ViewModels.ViewModels.Durability.SheetPile
{
    /// <summary>
    /// View model for the durability:sheet pile:partial safety:reduction factors module.
    /// </summary>
    public partial class ReductionFactorsViewModel : HandleDataViewModel<IDurabilityScenario>, IReductionFactorsViewModel
    {
        /// <summary> Gets or sets the beta standards. </summary>
        public List<IBetaStandardViewModel> BetaStandards { get; set; } = new List<IBetaStandardViewModel>();

        private ICommand _showTablesCommand;

        private IReductionFactorTableViewModel _reductionFactorTableViewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReductionFactorsViewModel"/> class.
        /// </summary>
        public ReductionFactorsViewModel()
            : base(null, RegisterToken.None)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReductionFactorsViewModel"/> class.
        /// </summary>
        /// <param name="reductionFactorTableViewModel">The reduction factor table view model.</param>
        /// <param name="messenger">The messenger used for communication.</param>
        [InjectionConstructor]
        public ReductionFactorsViewModel(
           IReductionFactorTableViewModel reductionFactorTableViewModel,
            IMessenger messenger)
            : base(messenger, RegisterToken.Durability)
        {
            // The table view model is shared with the standard selection; its Standard is set
            // before each Load or open.
            _reductionFactorTableViewModel = reductionFactorTableViewModel;

            // One beta standard view model per provider entry; list order defines
            // BetaStandardSelectedIndex.
            foreach (var x in _provider.GetBetaStandards())
            {
                BetaStandards.Add(new BetaStandardViewModel(messenger, x));
            }

            Messenger.Register<OnChangeLanguageMessage>(this, _ => { Update(); });
        }

        /// <summary> Gets the calculation method. </summary>
        public CalculationMethod CalculationMethod
        {
            get
            {
                return _scenarioManager.CurrentScenario.CalculationMethod;
            }
        }

        /// <summary> Gets a value indicating whether current beta standard is visible. </summary>
        public bool IsVisible
        {
            get
            {
                return CalculationMethod == CalculationMethod.EC3;
            }
        }

        /// <summary> Gets a value indicating whether current beta standard is printed. </summary>
        public bool IsVisiblePrint
        {
            get
            {
                // Printed only for plastic sections under the EC3 method; no
                // section means not printed.
                return IsVisible && _wall.MainPicker.SheetSection != null && _wall.MainPicker.SheetSection.Type == SheetPileType.UPile;
            }
        }

        /// <summary> Gets a value indicating whether current beta standard is editable. </summary>
        public bool IsEnabled
        {
            get
            {
                // Editable only for these database series; other series keep their beta factors
                // fixed.
                return _wall.MainPicker.DataBaseType == DataBaseSerieType.Arbitrary ||
                       _wall.MainPicker.DataBaseType == DataBaseSerieType.Aluminium ||
                       _wall.MainPicker.DataBaseType == DataBaseSerieType.Wood ||
                       _wall.MainPicker.DataBaseType == DataBaseSerieType.Arbitrary_CFRP ||
                       _wall.MainPicker.DataBaseType == DataBaseSerieType.Plastic;
            }
        }

        /// <summary> Gets the real beta b. </summary>
        public string RealBetaB
        {
            get
            {
                // Steel sections always report 1.00, whatever BetaB holds; without a section the
                // stored value is used.
                return _wall.MainPicker.SheetSection != null && _wall.MainPicker.SheetSection.Type == SheetPileType.ZPile ? "1.00" : BetaB;
            }
        }

        /// <summary> Gets or sets a beta b. </summary>
        public string BetaB
        {
            get
            {
                CheckFieldInError(
                    nameof(BetaB),
                    _wall.BetaFactors.BetaB,
                    x => x.ToDouble(),
                    double.IsNaN,
                    DataValueType.BetaB,
                    LanguageProvider.GetError("BetaBError"));

                return
                    _wall.BetaFactors.BetaB.FromDouble("N2");
            }

            set
            {
                // Unparsable text is stored as NaN and flagged with the BetaB error.
                _wall.BetaFactors.BetaB = SetProperty(
                    value,
                    _wall.BetaFactors.BetaB,
                    BetaB,
                    nameof(BetaB),
                    DataValueType.BetaB,
                    double.NaN,
                    x => x.ToDouble(),
                    double.IsNaN,
                    LanguageProvider.GetError("BetaBError"));

                RaisePropertyChanged(nameof(BetaB));

                // Shared factors are copied to all scenarios for the wall type currently
                // displayed.
                if (IsCommon)
                {
                    (_scenarioManager as IDurabilityProject).SetCommonBetaFactors(_wall.BetaFactors, _scenarioManager.WallDisplayType);
                }

                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary> Gets the real beta d. </summary>
        public string RealBetaD
        {
            get
            {
                // Steel sections always report 1.00 for BetaD as well.
                return _wall.MainPicker.SheetSection != null && _wall.MainPicker.SheetSection.Type == SheetPileType.ZPile ? "1.00" : BetaD;
            }
        }

        /// <summary> Gets or sets a beta d. </summary>
        public string BetaD
        {
            get
            {
                CheckFieldInError(
                    nameof(BetaD),
                    _wall.BetaFactors.BetaD,
                    x => x.ToDouble(),
                    double.IsNaN,
                    DataValueType.BetaD,
                    LanguageProvider.GetError("BetaDError"));

                return
                    _wall.BetaFactors.BetaD.FromDouble("N2");
            }

            set
            {
                _wall.BetaFactors.BetaD = SetProperty(
                    value,
                    _wall.BetaFactors.BetaD,
                    BetaD,
                    nameof(BetaD),
                    DataValueType.BetaD,
                    double.NaN,
                    x => x.ToDouble(),
                    double.IsNaN,
                    LanguageProvider.GetError("BetaDError"));

                RaisePropertyChanged(nameof(BetaD));

                if (IsCommon)
                {
                    (_scenarioManager as IDurabilityProject).SetCommonBetaFactors(_wall.BetaFactors, _scenarioManager.WallDisplayType);
                }

                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary> Gets or sets a value indicating whether it is common among scenarios. </summary>
        public bool IsCommon
        {
            get
            {
                return (_scenarioManager as IDurabilityProject).IsReductionFactorsCommon;
            }
            set
            {
                if (value == (_scenarioManager as IDurabilityProject).IsReductionFactorsCommon)
                {
                    return;
                }

                // As with partial safety, confirmation is asked only when turning sharing on with
                // several scenarios.
                if (value && _scenarioManager.Scenarios.Count > 1)
                {
                    Messenger.Send(new OnConfirmationDialogMessage(this, LanguageProvider.Get("AskPinValue"), false, null));
                    if (DialogResult == DialogResult.No || DialogResult == DialogResult.Cancel)
                    {
                        return;
                    }
                }

                (_scenarioManager as IDurabilityProject).IsReductionFactorsCommon = value;

                // Turning sharing on copies this wall's current beta factors to all scenarios.
                if (IsCommon)
                {
                    (_scenarioManager as IDurabilityProject).SetCommonBetaFactors(_wall.BetaFactors, _scenarioManager.WallDisplayType);
                }
            }
        }

        /// <summary> Gets the dialog result from such made before choosing type of pin value. </summary>
        public DialogResult DialogResult { get; set; }

        /// <summary> Gets a value indicating whether current scenario is the first. </summary>
        public bool IsFirstScenario
        {
            get
            {
                return (_scenarioManager?.CurrentScenario != null)
                    && _scenarioManager.Scenarios != null
                    && (_scenarioManager.Scenarios.Count > 0)
                    && (_scenarioManager.Scenarios[0] == _scenarioManager.CurrentScenario);
            }
        }

        /// <summary> Gets a value indicating whether the dialog is enabled for editing. </summary>
        public bool CanEdit
        {
            get
            {
                // While shared, only the first scenario may change the reduction factors.
                return IsFirstScenario || !IsCommon;
            }
        }

        /// <summary>
        /// With no section chosen, the type is reported as steel.
        /// </summary>
        public SheetPileType SheetPileType => _wall.MainPicker.SheetSection != null ? _wall.MainPicker.SheetSection.Type : SheetPileType.ZPile;

        /// <summary> Gets or sets the standard selected index. </summary>
        public int _betaStandardSelectedIndex { get; set; }

        /// <summary> Gets or sets the selected index. </summary>
        public int BetaStandardSelectedIndex
        {
            get
            {
                return _betaStandardSelectedIndex;
            }
            set
            {
                // -1 arrives while the bound list refreshes and is ignored to keep ElementAt in
                // range.
                if (_betaStandardSelectedIndex == value || value == -1)
                {
                    return;
                }

                // Recorded before the change so undo restores the previous standard index.
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(
                    this,
                    nameof(BetaStandardSelectedIndex),
                    _betaStandardSelectedIndex,
                    value,
                    nameof(BetaStandardSelectedIndex) + " Changed");

                _betaStandardSelectedIndex = value;
                // The table is pointed at the new standard and reloaded so an open table shows
                // matching values.
                _reductionFactorTableViewModel.Standard = BetaStandards.ElementAt(BetaStandardSelectedIndex).BetaStandard;
                _reductionFactorTableViewModel.Load();

                RaisePropertyChanged(nameof(BetaStandardSelectedIndex));
            }
        }

        /// <summary> Gets the show tables command. </summary>
        public ICommand ShowTablesCommand
        {
            get
            {
                if (_showTablesCommand == null)
                {
                    _showTablesCommand = new GalaSoft.MvvmLight.Command.RelayCommand<Window>(x => ShowTables(x));
                }

                return _showTablesCommand;
            }
        }

        /// <summary> Opens reduction factor table view. </summary>
        public void ShowTables(Window parent)
        {
            // The standard is set again before opening, since the index may have been reset
            // without going through the setter.
            _reductionFactorTableViewModel.Standard = BetaStandards.ElementAt(BetaStandardSelectedIndex).BetaStandard;
            Messenger.Send(new OnOpenDialogMessage(_reductionFactorTableViewModel, parent));
        }

        /// <summary> Reset all values. Implements <see cref="IViewModelBase"/>. </summary>
        public override void ResetValues()
        {
            // Writes the backing property directly, skipping undo, the table reload and change
            // notification.
            _betaStandardSelectedIndex = 0;
        }

        /// <summary> Synchronize with the model. Implements <see cref="IViewModelBase"/>. </summary>
        public override void SyncWithModel()
        {
        }

        /// <summary> Updates current values after changes of other modules. Implements <see cref="ViewModelBase"/>. </summary>
        public override void Update()
        {
            RaisePropertyChanged(nameof(BetaB));
            RaisePropertyChanged(nameof(BetaD));
            RaisePropertyChanged(nameof(IsCommon));
            RaisePropertyChanged(nameof(IsFirstScenario));
            RaisePropertyChanged(nameof(CanEdit));
            RaisePropertyChanged(nameof(BetaStandards));
            // Child view models refresh their localized names before the selected index is
            // re-raised.
            BetaStandards?.ForEach(x => x.Update());
            RaisePropertyChanged(nameof(BetaStandardSelectedIndex));
            RaisePropertyChanged(nameof(IsVisible));
            RaisePropertyChanged(nameof(IsEnabled));
            _reductionFactorTableViewModel?.Update();
        }

        /// <summary>
        /// Sets the project context, any specialized view model should override this method.
        /// </summary>
        /// <param name="project">The project context.</param>
        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
            base.SetProjectContext(project);
        }
    }
}
