/*
 * Tab-level view model that owns a corrosion-rates child and forwards the tab lifecycle to it:
 * project context, help popups, reset, sync and refresh. It also makes itself the undo root for
 * the child, so undo changes made in the child are grouped under the tab.
 */
using Business.Durability.Interface;
using Business.Shared.Interface;
using MonitoredUndo;
using Common.Utils;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages;
using ViewModels.Shared;
using Unity;

namespace ViewModels.ViewModels.Durability.Corrosion
{
    public class CorrosionTabViewModel : HandleDataViewModel<IDurabilityScenario>, ICorrosionTabViewModel
    {
        public CorrosionTabViewModel(IMessenger messenger) : base(messenger)
        {
            
        }

        [InjectionConstructor]
        public CorrosionTabViewModel(IMessenger messenger, ICorrosionRatesViewModel CorrosionRates) : this(messenger)
        {
            // The tab becomes the undo root, and the child and its first item are pointed at the
            // same root. Only item 0 is wired here, and a null or empty list skips that step.
            this.CorrosionRates = CorrosionRates;
            UndoRootValue = this;
            this.CorrosionRates.UndoRootValue = UndoRootValue;
            if(this.CorrosionRates.ItemList != null && this.CorrosionRates.ItemList.Count > 0)
            {
                this.CorrosionRates.ItemList[0].UndoRootValue = this.UndoRootValue;
            }
        }

        public ICorrosionRatesViewModel CorrosionRates { get; set; }

        #region Methods
        public override void CloseHelpPopups()
        {
            base.CloseHelpPopups();

            CorrosionRates.CloseHelpPopups();
        }

        /// <summary>
        /// The base receives the project first, then the child gets the same scenario manager.
        /// </summary>
        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
            base.SetProjectContext(project);

            CorrosionRates.SetProjectContext(project);
        }

        /// <summary>
        /// Reset and sync are forwarded only to the child; the tab itself does neither.
        /// </summary>
        public override void ResetValues()
        {
            CorrosionRates.ResetValues();
        }

        public override void SyncWithModel()
        {
            CorrosionRates.SyncWithModel();
        }

        /// <summary>
        /// ZIndex belongs to the tab itself and is raised before the child refreshes.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged("ZIndex");
            CorrosionRates.Update();
        }
        #endregion
    }
}
