/*
 * Collects seismic tab input over an IDraleliaScenario: settable flags and string coefficients,
 * four read-only theta strings, front and back soil layer lists and the seismic calculation
 * method.
 */
using Business.Dralelia.Interface;
using Common.Enums;
using ViewModels.Shared;
using ViewModels.ViewModels.Dralelia.Soil;

namespace ViewModels.ViewModels.Dralelia.Seismic
{
    public interface IDraleliaSeismicTabViewModel : IHandleDataViewModel<IDraleliaScenario> {
        bool InertialForceWallEquilibrium { get; set; }
        bool IsWestergaardActive { get; }
        bool ActivateFrontSide { get; set; }
        bool ActivateBackSide { get; set; }
        string Kh { get; set; }
        string Kv { get; set; }
        string ThetaLeftUp { get; }
        string ThetaLeftDown { get; }
        string ThetaRightUp { get; }
        string ThetaRightDown { get; }
        /// <summary>
        /// Settable, so the front and back soil lists can be swapped as whole objects.
        /// </summary>
        IHeadWallFrontSoilLayerListViewModel FrontSoil { get; set; }
        IHeadWallBackSoilLayerListViewModel BackSoil { get; set; }
        SeismicCalculationMethod CalculationMethod { get; set; }
    }
}
