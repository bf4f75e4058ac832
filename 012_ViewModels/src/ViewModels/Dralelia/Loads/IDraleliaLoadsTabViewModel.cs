using ViewModels.Shared;
using Business.Dralelia.Interface;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    /// <summary>
    /// The interface that describes the view model for the soil loads tab in the Dralelia module.
    /// </summary>
    public interface IDraleliaLoadsTabViewModel : IHandleDataViewModel<IDraleliaScenario>
    {
        #region Properties


        /// <summary>
        /// Lists of point, distributed and Boussinesq loads, plus Caquot loads on each side and
        /// wave loads.
        /// </summary>
        ILinearLoadsListViewModel LinearLoadsList { get; set; }

        IDistributedLoadsListViewModel DistributedLoadsList { get; set; }

        IBoussinesqLoadsListViewModel BoussinesqLoadsList { get; set; }

        IBackCaquotLoadsViewModel BackCaquotLoads { get; set; }

        IFrontCaquotLoadsViewModel FrontCaquotLoads { get; set; }

        IWaveLoadsViewModel WaveLoads { get; set; }

        #endregion
    }
}
