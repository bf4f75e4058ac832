/*
 * Declares the view model for the Fs and FsMax text inputs, plus a visibility flag.
 */
using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.SheetPile.Interfaces
{
    public interface IASDParametersViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        string Fs { get; set; }
        string FsMax { get; set; }
        /// <summary>
        /// This is get-only, so visibility is not set by the view.
        /// </summary>
        bool IsVisible { get; }
    }
}
