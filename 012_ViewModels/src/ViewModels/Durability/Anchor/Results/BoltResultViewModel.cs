/*
 * Presents the results of a bolt anchorage check. All data handling comes from the abstract
 * anchor-result base class, which receives the messenger, check and loads image. This class
 * supplies empty reset and sync hooks and an update that only calls the base.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability.Anchoring.Eurocode.AnchorFixation.Interfaces;
using Kernel.Durability.Anchoring.Shared.Interfaces;
using UnitsNet;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public class BoltResultViewModel : AbstractAnchorResultViewModel, IBoltResultViewModel
    {
        public BoltResultViewModel()
        {

        }

        /// <summary>
        /// Passes a fixed true flag to the base constructor, unlike the other arguments, which come
        /// from injection.
        /// </summary>
        public BoltResultViewModel(IMessenger messenger, IAnchorageCheck anchorageCheck, ILoadsImageViewModel loadsImageViewModel)
            : base(messenger, anchorageCheck, loadsImageViewModel, true)
        {
        }

        public override void ResetValues()
        {
        }

        public override void SyncWithModel()
        {
        }

        public override void Update()
        {
            // Nothing bolt-specific is refreshed here, so the base update alone drives the view.
            base.Update();
        }
    }
}
