/*
 * Soil database window contract that handles scenario data and a window, with a settable soil
 * layer type.
 */
using Business.Dralelia.Interface;
using Common.Enums;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Soil
{
    public interface ISoilDatabaseViewModel : IHandleDataViewModel<IDraleliaScenario>, IHandleWindow
    {
        SoiLayerType SoilType { get; set; }
    }
}
