/*
 * Specializes the generic list view model to ISoilLayerViewModel items over ISoilLayer models. It
 * adds the selected layer and four read-only flags for which pressure parameter sets show.
 */
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Soil
{
    public interface ISoilLayerListViewModel :IHandleListViewModel<ISoilLayerViewModel,ISoilLayer, IDraleliaScenario>
    {
        ISoilLayerViewModel SelectedSoilLayer { get; set; }
        bool ShowSeismicPassive { get; }
        bool ShowSeismicActive { get; }
        bool ShowStaticActive { get; }
        bool ShowStaticPassive { get; }
    }
}
