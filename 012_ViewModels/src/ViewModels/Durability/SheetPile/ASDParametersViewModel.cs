/*
 * Shows the scenario's two ASD safety factors, FS and FSMax, as N2 strings and checks each entry.
 * Every property reads and writes straight through to the current scenario of _scenarioManager, so
 * no copy is held here. The lowest allowed FSMax is derived from FS, so setting Fs also rechecks
 * FsMax and raises notices for both. Each accepted edit sends an OnDataChangedMessage, and Update
 * re-raises all three properties so that bound views read the getters again and their checks
 * rerun.
 */
using Business.Durability.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using Unity;
using ViewModels.Messages;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;

namespace ViewModels.ViewModels.Durability.SheetPile
{
    /// <summary>
    /// View model for the allowable-stress safety factors. It is only shown under
    /// CalculationMethod.ASD.
    /// </summary>
    public class ASDParametersViewModel : HandleConversionViewModel<IDurabilityScenario>, IASDParametersViewModel
    {
        #region Constructor
        public ASDParametersViewModel() : base(null, RegisterToken.All)
        {
        }

        [InjectionConstructor]
        public ASDParametersViewModel(IMessenger messenger) : base(messenger, RegisterToken.All)
        {
        }
        #endregion

        #region Getters and Setters
        public bool IsVisible
        {
            // Bound views only see a new value after Update raises IsVisible, because no setter in
            // this class raises it.
            get { return _scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.ASD; }
        }

        private double FS
        {
            get { return _scenarioManager.CurrentScenario.FS; }
            set { _scenarioManager.CurrentScenario.FS = value; }
        }

        public string Fs
        {
            get
            {
                // The check runs in the getter, so every read by the view refreshes the error
                // state. A NaN factor marks the field in error.
                CheckFieldInError("Fs", FS, x => x.ToDouble(), x => double.IsNaN(x), DataValueType.Sf, LanguageProvider.GetError("SfError"));
                return FS.FromDouble("N2");
            }

            set
            {
                // NaN is passed in the position where the geometry setters pass the current value.
                FS = SetProperty(value, FS, Fs, "Fs", DataValueType.Sf, double.NaN, x => x.ToDouble(), x => double.IsNaN(x), LanguageProvider.GetError("SfError"));
                // The FsMax bound moves with FS, so its error is rechecked here. For example,
                // raising FS to 1.5 moves the bound to 1.65, and an FSMax of 1.6 that passed
                // before is now in error.
                CheckFieldInError("FsMax", FSMax, x => x < _fsMaxMin || double.IsNaN(x), _fsMaxMin.ToString("F2") + " ≤ Sf max ≤ " + _provider.GetValidationData(DataValueType.SfMax).MaxValueDouble(UndoRedoViewModel.CurrentSystemUnit).ToString("F2"));
                RaisePropertyChanged("Fs");
                RaisePropertyChanged("FsMax");
                // The second type argument limits delivery to recipients of type
                // IDurabilityViewModel.
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        private double FSMax
        {
            get { return _scenarioManager.CurrentScenario.FSMax; }
            set { _scenarioManager.CurrentScenario.FSMax = value; }
        }

        private double _fsMaxMin
        {
            // The lowest allowed FSMax is 1.1 times FS, so FS 2.0 gives 2.2. When FS is NaN the
            // bound is NaN, every comparison with it is false, and only a NaN FSMax is then
            // flagged.
            get { return double.IsNaN(FS) ? double.NaN : FS + 0.1 * FS; }
        }

        private bool CheckFsMax(double fsMax)
        {
            // True means the value is in error: FSMax is unset or below the bound.
            return double.IsNaN(fsMax) || fsMax < _fsMaxMin;
        }

        public string FsMax
        {
            get
            {
                CheckFieldInError("FsMax", FSMax, x => x.ToDouble(), x => CheckFsMax(x), DataValueType.SfMax, _fsMaxMin.ToString("F2") + " ≤ Sf max ≤ " + _provider.GetValidationData(DataValueType.SfMax).MaxValueDouble(UndoRedoViewModel.CurrentSystemUnit).ToString("F2"));
                return FSMax.FromDouble("N2");
            }
            set
            {
                FSMax = SetProperty(value, FSMax, FsMax, "FsMax", DataValueType.SfMax, double.NaN, x => x.ToDouble(), x => CheckFsMax(x), _fsMaxMin.ToString("F2") + " ≤ Sf max ≤ " + _provider.GetValidationData(DataValueType.SfMax).MaxValueDouble(UndoRedoViewModel.CurrentSystemUnit).ToString("F2"));
                RaisePropertyChanged("FsMax");
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Nothing to reset, because every value lives in the current scenario.
        /// </summary>
        public override void ResetValues()
        {
        }

        public override void SyncWithModel()
        {
        }

        public override void Update()
        {
            // Raising these makes the views call the getters again, which reruns the Fs and FsMax
            // checks.
            RaisePropertyChanged("Fs");
            RaisePropertyChanged("FsMax");
            RaisePropertyChanged("IsVisible");
        }
        #endregion
    }
}
