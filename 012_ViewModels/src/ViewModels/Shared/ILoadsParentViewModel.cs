using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Shared
{
    /// <summary>
    /// View model contract implemented by <see cref="LoadsParentViewModel"/>.
    /// </summary>
    public interface ILoadsParentViewModel : IHandleListViewModel<IParentLoadsDataViewModel, ILoads, IDurabilityScenario>
    {
    }
}
