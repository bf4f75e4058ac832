using ViewModels.Shared;
using Business.Dralelia.Interface;
using Common.Enums;

namespace ViewModels.ViewModels.Dralelia.Hydraulic
{
    /// <summary>
    /// Interface that describes the behaviour of a hydraulic condition handler view model,
    ///  for instance clean gravity, 
    /// </summary>
    public interface IHydraulicConditionViewModel : IHandleListViewModel<IPressureViewModel, IPressure, IDraleliaScenario>
    {
        #region Properties

        /// <summary>
        /// Display name of ConditionType.
        /// </summary>
        string ConditionTypeName { get; }

        /// <summary>
        /// Water level for this condition; the pressure list holds the points of the profile.
        /// </summary>
        string Zw { get; set; }

        HydraulicConditionType ConditionType { get; set; }

        #endregion
    }
}
