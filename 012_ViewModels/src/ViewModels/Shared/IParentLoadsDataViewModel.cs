/*
 * Wraps an ILoads model inside a durability scenario, numbered through IHasNumber, with a settable
 * string Z and a linked anchor load result view model.
 */
using Business.Durability.Interface;
using Business.Interfaces;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.Anchor;

namespace ViewModels.ViewModels.Shared
{
    public interface IParentLoadsDataViewModel :
        IHandleDataViewModel<IDurabilityScenario>,
        IContainsModel<ILoads>,
        IHasNumber
    {
        string Z { get; set; }
        IAnchorLoadResultViewModel AnchorLoadResult { get; set; }
    }
}
