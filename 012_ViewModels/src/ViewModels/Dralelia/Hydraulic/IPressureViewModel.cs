using Business.Dralelia.Interface;
using ViewModels.Shared;
using Business.Interfaces;

namespace ViewModels.ViewModels.Dralelia.Hydraulic
{
    /// <summary>
    /// Interface that describes the behaviour of the pressure view model.
    /// </summary>
    public interface IPressureViewModel : IHandleDataViewModel<IDraleliaScenario>, IContainsModel<IPressure>, IHasNumber
    {
        #region Properties

        /// <summary>
        /// One point of the pressure profile: elevation Z and pressure U.
        /// </summary>
        string Z { get; set; }

        string U { get; set; }

        #endregion
    }
}
