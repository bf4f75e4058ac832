/*
 * Fixes the generic list-handling base to durability loads on walls within a durability scenario.
 * Its constructor only forwards the messenger and token, which default to null and
 * RegisterToken.None.
 */
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Enums;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability;

namespace ViewModels.ViewModels.Shared
{
    public abstract class LoadsParentViewModel : HandleListViewModel<IParentLoadsDataViewModel, IDurabilityViewModel, ILoads, IWall, IDurabilityScenario>, ILoadsParentViewModel
    {
        public LoadsParentViewModel(IMessenger messenger = null, RegisterToken token = RegisterToken.None)
            : base(messenger, token)
        { }
    }
}
