using Business.Dralelia.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    /// <summary>
    /// Interface that describes soil loads in the form of a boussinesq loads.
    /// </summary>
    public interface IBoussinesqLoadsViewModel : ISoilLoadsViewModel, IContainsModel<IBoussinesqLoads>
    {
        #region Properties

        /// <summary>
        /// Parameters of a Boussinesq load, which sits above the surface rather than on the wall.
        /// </summary>
        string A { get; set; }
        string L { get; set; }

        #endregion
    }
}
