/*
 * Declares a read-only section class view model exposing LossClass2 and LossClass3 strings.
 */
using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Charts
{
    public interface ISectionClassViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        string LossClass2 { get; }
        string LossClass3 { get; }
    }
}
