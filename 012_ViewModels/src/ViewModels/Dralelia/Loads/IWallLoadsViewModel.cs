using ViewModels.Shared;
using Business.Dralelia.Interface;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    /// <summary>
    /// Interface that encapsulate the loadRelatedToTheWall behaviours.
    /// For now there is a destinction between the wall loads and boussinesq loads
    /// because a boussinesq load is not related to a wall, it is placed above the surface
    /// ALSO, for a very strange reason (historical one ...) a BoussinesqLoadIsNotRelatedTo the same
    /// partial safety coef.
    /// </summary>
    public interface IWallLoadsViewModel : IDraleliaLoadsViewModel
    {
        #region Properties

        /// <summary>
        /// Angle of the load applied on the wall.
        /// </summary>
        string Alpha { get; set; }

        #endregion

    }
}
