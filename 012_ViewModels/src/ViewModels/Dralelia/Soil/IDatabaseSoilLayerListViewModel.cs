/*
 * Extends the soil layer list with a settable soil taken from the database.
 */
using Business.Dralelia.Interface;
using Business.Shared;

namespace ViewModels.ViewModels.Dralelia.Soil
{
    public interface IDatabaseSoilLayerListViewModel : ISoilLayerListViewModel 
    {
        ISoil DataBaseSoil { get; set; }
    }
}
