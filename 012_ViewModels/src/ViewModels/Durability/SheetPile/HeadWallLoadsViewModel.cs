/*
 * Specialises LoadsViewModel for the head wall of the current scenario. It supplies the head wall
 * as the geometry source and builds a HeadWallLoadsDataViewModel for each load, passing the shared
 * messenger. Everything else is inherited.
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
using UnitsNet;

namespace ViewModels.ViewModels.Durability.SheetPile
{
    public class HeadWallLoadsViewModel : LoadsViewModel, IHeadWallLoadsViewModel
    {
        public HeadWallLoadsViewModel()
        {

        }

        [InjectionConstructor]
        public HeadWallLoadsViewModel(IDataProvider dataProvider, IMessenger messenger)
            : base(dataProvider, messenger)
        {
        }

        /// <summary>
        /// Read from the current scenario on each access, so wall-dependent properties such as
        /// IsBucklingVisible follow scenario switches without caching.
        /// </summary>
        protected override IWall _wall
        {
            get { return _scenarioManager.CurrentScenario.HeadWall; }
        }

        protected override IParentLoadsDataViewModel CreateChildViewModel(ILoads load)
        {
            return new HeadWallLoadsDataViewModel(Messenger, load);
        }

        public override void Update()
        {
            base.Update();
        }
    }
}
