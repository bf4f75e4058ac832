/*
 * Front-side counterpart: the same read-only copy soil and settable soil database.
 */
using Business.Dralelia.Interface;

namespace ViewModels.ViewModels.Dralelia.Soil
{
    public interface ICopyFrontSoilLayerListViewModel : ISideSoilLayerListViewModel
    { 
        ISoil CopySoil { get; }
        ISoilDatabaseViewModel SoilDatabase { get; set; }
    }
}
