using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Shared
{
    /// <summary>
    /// View model contract implemented by <see cref="DrawingCutViewModel"/>.
    /// </summary>
    public interface IDrawingCutViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
    }
}
