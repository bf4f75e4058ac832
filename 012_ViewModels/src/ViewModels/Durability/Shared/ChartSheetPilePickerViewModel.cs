/*
 * A view model for the wall's ChartPicker that holds a sheet pile choice apart from the MainPicker
 * until the user confirms it. Edits change only the chart picker. ChartValidateCommand then copies
 * the database type, section and steel grade into the MainPicker, refreshes that picker and
 * broadcasts OnDataChangedMessage to IDurabilityViewModel listeners. CanValidateSheetPileChange
 * reports whether the two pickers differ, and it is raised again after each update so a bound
 * control can re-evaluate.
 */
using Business.Interfaces;
using Business.Durability.Interface;
using ViewModels.Messages;
using ViewModels.Messages.Durability;
using ViewModels.Shared;
using System.Windows.Input;
using ViewModels.ViewModels.Durability.Charts;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using ViewModels.ViewModels.Durability.Shared;
using Business.Shared.Interface;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using GalaSoft.MvvmLight.Command;

namespace ViewModels.ViewModels.Durability.Shared
{
    public class ChartSheetPilePickerViewModel : SheetPilePickerViewModel<IChartsTabViewModel>,
        IChartSheetPilePickerViewModel
    {
        /// <summary>
        /// Created on the first read of ChartValidateCommand and reused after that.
        /// </summary>
        protected ICommand _chartValidateCommand;

        #region Constructor
        public ChartSheetPilePickerViewModel() { }

        [Unity.InjectionConstructor]
        public ChartSheetPilePickerViewModel(IFilterSheetPileViewModel filterViewModel, IMessenger messenger,
            IDurabilityCalculationProvider calculationprovider)
            : base(filterViewModel, messenger, calculationprovider)
        {
        }
        #endregion

        #region Properties
        public ICommand ChartValidateCommand
        {
            get
            {
                if (_chartValidateCommand == null)
                {
                    _chartValidateCommand = new RelayCommand(() =>
                    {
                        // The order matters: copying to the main picker comes before the
                        // data-changed message, and the flag is raised last so it is read once the
                        // pickers match.
                        SetSelectedProperties();
                        TellInstancesToCopy();
                        Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
                        RaisePropertyChanged("CanValidateSheetPileChange");
                    }, false);
                }
                return _chartValidateCommand;
            }
        }

        /// <summary>
        /// Writes are discarded, and the flag is only read from the wall.
        /// </summary>
        public override bool EnableFilter { get => _wall.FilterActivated; set { } }


        /// <summary>
        /// Reads and writes the chart picker's section, not the main picker's.
        /// </summary>
        public override ISheetSection SelectedSheetPile { get => _wall.ChartPicker.SheetSection;
            set => _wall.ChartPicker.SheetSection = value;
        }
        #endregion

        #region Protected Methods
        protected override void TellInstancesToCopy()
        {
            // A null section or steel grade stays null through ?., and the main picker is
            // refreshed only after all three values are set.
            _wall.MainPicker.DataBaseType = _wall.ChartPicker.DataBaseType;
            _wall.MainPicker.SheetSection = _wall.ChartPicker.SheetSection?.CopyFrom();
            _wall.MainPicker.SteelGrade = _wall.ChartPicker.SteelGrade?.CopyFrom();

            _wall.MainPicker.Refresh(_provider, _calculationprovider, _wall, _scenarioManager.CurrentScenario, _wall.Filter, UndoRedoViewModel.CurrentSystemUnit);
        }
        /// <summary>
        /// Unlike the main picker, this pushes nothing to the other picker, so the chart selection
        /// stays pending until ChartValidateCommand runs.
        /// </summary>
        protected override void UpdateOtherPickers()
        {
            SetSelectedProperties();
            RaisePropertyChanged("CanValidateSheetPileChange");
        }


        #endregion

        #region Public Properties
        /// <summary>
        /// Compares by name, not by reference, so copied objects with equal names count as
        /// unchanged. Null on both sides also counts as equal. For example, if the grades have
        /// different names, the result is true.
        /// </summary>
        public bool CanValidateSheetPileChange
            => _sheetPilePicker.DataBaseType != _wall.MainPicker.DataBaseType ||
               _sheetPilePicker.SteelGrade?.Name != _wall.MainPicker.SteelGrade?.Name ||
               _sheetPilePicker.SheetSection?.Name != _wall.MainPicker.SheetSection?.Name;

        protected override ISheetPilePicker _sheetPilePicker => _wall.ChartPicker;

        #endregion

        #region Public Method

        public override void Update()
        {
           // The chart picker is refreshed before base.Update runs.
           _wall.ChartPicker.Refresh(_provider, _calculationprovider, _wall, _scenarioManager.CurrentScenario, _wall.Filter, UndoRedoViewModel.CurrentSystemUnit);
            base.Update();
            RaisePropertyChanged("CanValidateSheetPileChange");
        }
        #endregion
    }
}
