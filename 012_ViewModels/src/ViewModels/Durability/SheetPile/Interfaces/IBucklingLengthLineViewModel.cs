using Business.Durability.Interface;
using Business.Interfaces;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.SheetPile.Interfaces
{
    /// <summary>
    /// One buckling length line of the sheet pile geometry.
    /// </summary>
    public interface IBucklingLengthLineViewModel : IHandleDataViewModel<IDurabilityScenario>, IContainsModel<IBucklingLengthLine>, IHasNumber
    {
        /// <summary>
        /// Set <c>MasterModel.M0BucklingStepInput.Z</c> and <c>MasterModel.BucklingLength</c> to the value
        /// of <c>MasterModel.Z</c>
        /// </summary>
        void Synchronize();

        /// <summary>
        /// Gets a value indicating whether this instance can validate the changes.
        /// </summary>
        /// <value><c>true</c> if this instance can validate the changes; otherwise, <c>false</c>.</value>
        bool CanSynchronize { get; }
    }
}
