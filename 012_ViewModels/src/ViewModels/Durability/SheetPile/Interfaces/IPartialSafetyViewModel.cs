/*
 * Declares the partial safety input view model: four settable text values, a visibility flag and a
 * read-only gamma standard name.
 */
using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.SheetPile.Interfaces
{
    public interface IPartialSafetyViewModel : IHandleDataViewModel<IDurabilityScenario>, ICommonScenarioViewModel, IHandleValidationDialog
    {
        /// <summary>
        /// All four inputs are strings, so the view binds text entry to them directly.
        /// </summary>
        string YM0 { get; set; }
        string YM1 { get; set; }
        string YM2 { get; set; }
        string YMTSer { get; set; }
        bool IsVisible { get; }
        string GammaStandardName { get; }
    }
}
