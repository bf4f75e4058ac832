using Business.Durability.Interface;
using Common.Enums;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Shared.Print
{
    /// <summary>
    /// Describes the behaviour a "wall" print screen, for the Head wall or Anchor Wall
    /// </summary>
    public interface IPrintWallHandlerViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        #region Definition of the print screen

        /// <summary>
        /// Gets or sets a value indicating whether to print wall.
        /// </summary>
        /// <value><c>true</c> if print wall; otherwise, <c>false</c>.</value>
        bool PrintWall { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether to print sheet pile.
        /// </summary>
        /// <value><c>true</c> if print sheet pile; otherwise, <c>false</c>.</value>
        bool PrintSheetPile { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether to print corrosion.
        /// </summary>
        /// <value><c>true</c> if print corrosion; otherwise, <c>false</c>.</value>
        bool PrintCorrosion { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether to print results.
        /// </summary>
        /// <value><c>true</c> if print results; otherwise, <c>false</c>.</value>
        bool PrintResults { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether to print detailed results.
        /// </summary>
        /// <value><c>true</c> if print detailed results; otherwise, <c>false</c>.</value>
        bool? PrintsDetailedResults { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether to add environnemental analysis in
        /// the printed document.
        /// </summary>
        /// <value><c>true</c> if print wallEpd; otherwise, <c>false</c>.</value>
        bool PrintEpd { get; set; }
        #endregion

        #region Data Handler

        /// <summary>
        /// The durability view model whose data is printed.
        /// </summary>
        IDurabilityViewModel DurabilityViewModelToPrint { get; set; }

        #endregion

        /// <summary>
        /// Sets up the print screen for the given wall, head or anchor.
        /// </summary>
        void Load(WallDisplayType type);
    }
}
