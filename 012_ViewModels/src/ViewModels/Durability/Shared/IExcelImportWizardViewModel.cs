using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Shared
{
    /// <summary>
    /// Interface that describes the behaviour of the Excel import wizard.
    /// </summary>
    public interface IExcelImportWizardViewModel : IHandleWindowToValidate
    {
        #region Properties

        /// <summary>
        /// Gets or sets the name of the head wall file.
        /// </summary>
        /// <value>The name of the head wall file.</value>
        string HeadWallFileName { get; set; }

        /// <summary>
        /// Gets or sets the name of the anchor wall file.
        /// </summary>
        /// <value>The name of the anchor wall file.</value>
        string AnchorWallFileName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to import anchorWall.
        /// </summary>
        /// <value><c>true</c> if anchorWall will be imported; otherwise, <c>false</c>.</value>
        bool ImportAnchorWall { get; set; }

        #endregion

        /// <summary>
        /// Offset applied while reading the imported data.
        /// </summary>
        int _offset { get; }
    }
}
