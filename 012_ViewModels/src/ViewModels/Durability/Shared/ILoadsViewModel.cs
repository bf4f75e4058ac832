using Common.Enums;
using UnitsNet;
using ViewModels.Shared;
using ViewModels.ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Shared
{
    /// <summary>
    /// Interface that describes the loads.
    /// </summary>
    public interface ILoadsViewModel : ILoadsParentViewModel
    {
        #region Properties

        /// <summary>
        /// Gets the calculation method.
        /// </summary>
        /// <value>The calculation method.</value>
        CalculationMethod CalculationMethod { get; }
        /// <summary>
        /// Gets the z top.
        /// </summary>
        /// <value>The z top.</value>
        Length ZTop { get; }

        #region UI

        /// <summary>
        /// Gets a value indicating whether the buckling column should be visible.
        /// For now there are no result page in the EC3 method, the step buckling 
        /// is not relevent.
        /// </summary>
        bool IsBucklingVisible { get; }

        /// <summary>
        /// The inverse of IsBucklingVisible, so the view can bind without a converter.
        /// </summary>
        bool IsBucklingNotVisible { get; }

        /// <summary>
        /// Buckling is not relevant under the EC3 method, which has no results page.
        /// </summary>
        bool IsCalculationMethodEC3 { get; }
        
        #endregion

        #endregion
    }
}
