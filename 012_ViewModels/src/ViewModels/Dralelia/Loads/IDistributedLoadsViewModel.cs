using ViewModels.Shared;
using Business.Dralelia.Interface;
using Common.Enums;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    /// <summary>
    /// Interface that describes loads in the form of a distributed loads.
    /// </summary>
    public interface IDistributedLoadsViewModel : IWallLoadsViewModel, IContainsModel<IDistributedLoads>
    {
        #region Properties

        /// <summary>
        /// A distributed load running from Z with value Q1 down to Z2 with value Q2.
        /// </summary>
        string Q1 { get; set; }

        string Z2 { get; set; }

        string Q2 { get; set; }

        #endregion
    }
}
