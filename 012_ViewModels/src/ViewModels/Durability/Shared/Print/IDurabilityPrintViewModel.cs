/*
 * Declares the durability print window view model, which holds separate print handlers for the
 * head wall and the anchor wall.
 */
using Business.Durability.Interface;
using Common.Enums;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Shared.Print
{
    public interface IDurabilityPrintViewModel : IHandleDataViewModel<IDurabilityScenario>, IHandleWindow
    {
        /// <summary>
        /// Both handlers share the IPrintWallHandlerViewModel type, so each wall is configured
        /// through the same set of print options.
        /// </summary>
        IPrintWallHandlerViewModel HeadWallPrintHandler { get; set; }
        IPrintWallHandlerViewModel AnchorWallPrintHandler { get; set; }

        #region UI
        bool IsModeEccentric { get; }

        #endregion
    }
}
