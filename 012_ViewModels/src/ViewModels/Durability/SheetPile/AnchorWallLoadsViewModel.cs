/*
 * Specialises LoadsViewModel for the anchor wall of the current scenario by overriding two things:
 * the wall that supplies geometry, and the child view model built for each load
 * (AnchorWallLoadsDataViewModel). All other behaviour, including Update, is inherited unchanged.
 */
using Business.Durability.Interface;
using Business.Interfaces;
using Common.Enums;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.ViewModels.Durability.Shared;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using ViewModels.ViewModels.Shared;
using Unity;
using Business.Shared.Interface;
using Common.Language;


namespace ViewModels.ViewModels.Durability.SheetPile
{
    public class AnchorWallLoadsViewModel : LoadsViewModel, IAnchorWallLoadsViewModel
    {
        public AnchorWallLoadsViewModel()
        {

        }

        [InjectionConstructor]
        public AnchorWallLoadsViewModel(IDataProvider dataProvider, IMessenger messenger)
            : base(dataProvider, messenger)
        {
        }
         
        protected override IParentLoadsDataViewModel CreateChildViewModel(ILoads load)
        {
            return new AnchorWallLoadsDataViewModel(Messenger, load);
        }

        public override void Update()
        {
            base.Update();
        }

        /// <summary>
        /// Resolved on every get, so the inherited buckling and ZTop properties read the anchor
        /// wall of whichever scenario is current at that moment.
        /// </summary>
        protected override IWall _wall
        {
            get { return _scenarioManager.CurrentScenario.AnchorWall; }
        }
    }
}
