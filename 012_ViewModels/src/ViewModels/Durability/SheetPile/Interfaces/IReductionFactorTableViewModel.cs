/*
 * Declares a window view model with a settable BetaStandard and a Load method.
 */
using Business.Durability;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.SheetPile.Interfaces
{
    public interface IReductionFactorTableViewModel : IViewModelBase, IHandleWindow
    {
        BetaStandard Standard { get; set; }
        /// <summary>
        /// Load takes no arguments, so any input it needs, such as Standard, must already be set on
        /// the instance.
        /// </summary>
        void Load();
    }
}
