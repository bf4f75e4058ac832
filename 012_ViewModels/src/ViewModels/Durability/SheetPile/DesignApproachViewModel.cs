/*
 * Lets the user switch the current scenario's CalculationMethod, with undo and a change notice.
 * The value lives only in the scenario reached through _scenarioManager. The setter records the
 * change with MonitoredUndo's change factory before writing it, then raises the property and
 * messages IDurabilityViewModel recipients. Update re-raises the property after the scenario has
 * changed underneath it.
 */
using Common.Enums;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using Unity;
using ViewModels.Messages;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using Common.Extensions;

namespace ViewModels.ViewModels.Durability.SheetPile
{
    public class DesignApproachViewModel : HandleDataViewModel<Business.Durability.Interface.IDurabilityScenario>, IDesignApproachViewModel
    {
        #region Constructor
        public DesignApproachViewModel() : base(null, RegisterToken.All)
        {
        }

        [InjectionConstructor]
        public DesignApproachViewModel(IMessenger messenger) : base(messenger, RegisterToken.All)
        {
        }
        #endregion

        #region Getters and Setters
        public CalculationMethod CalculationMethod
        {
            get { return _scenarioManager.CurrentScenario.CalculationMethod; }

            set
            {
                // Returning on an unchanged value keeps a no-op out of the undo history and avoids
                // a needless data-changed message.
                if (_scenarioManager.CurrentScenario.CalculationMethod == value)
                {
                    return;
                }

                // The old and new values are recorded before the scenario is written, so undo can
                // restore the previous method.
                DefaultChangeFactory.Current.OnChanging(this, "CalculationMethod", CalculationMethod, value, "CalculationMethod Changed");
                _scenarioManager.CurrentScenario.CalculationMethod = value;

                RaisePropertyChanged("CalculationMethod");
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }
        #endregion

        #region Methods
        public override void Update()
        {
            RaisePropertyChanged("CalculationMethod");
        }

        public override void SyncWithModel()
        {
        }

        public override void ResetValues()
        {
        }
        #endregion
    }
}
