using ViewModels.Shared;
using Business.Dralelia.Interface;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    /// <summary>
    /// Interface that describe linear loads.
    /// </summary>
    public interface ILinearLoadsViewModel : IWallLoadsViewModel, IContainsModel<ILinearLoads>
    {
        #region Properties

        /// <summary>
        /// Value of the linear load applied at Z.
        /// </summary>
        string F { get; set; }

        #endregion
    }
}
