/*
 * Adds a read-only copy soil and a settable soil database to the side soil list.
 */
using Business.Dralelia.Interface;

namespace ViewModels.ViewModels.Dralelia.Soil
{
    public interface ICopyBackSoilLayerListViewModel : ISideSoilLayerListViewModel
    { 
        ISoil CopySoil { get; }
        ISoilDatabaseViewModel SoilDatabase { get; set; }
    }
}
