using System.Linq;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using System;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Shared
{
    /// <summary>
    /// One row of the export wizard; case2 is the anchor-wall result paired with a head-wall case1,
    /// or null for single-wall projects.
    /// </summary>
    public class ExportToDurabilityCaseViewModel : HandleDataViewModel<IDraleliaScenario>, IExportToDurabilityCaseViewModel
    {
        #region Attributs

        /// <summary>
        /// case1 is never checked for null; every getter dereferences it, so it is required.
        /// </summary>
        private IDraleliaCaseResult _case1;
        private IDraleliaCaseResult _case2;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportToDurabilityCaseViewModel"/> class.
        /// </summary>
        /// <param name="messenger">The messenger.</param>
        /// <param name="resultCase1">The result case1.</param>
        /// <param name="resultCase2">The result case2.</param>
        public ExportToDurabilityCaseViewModel(IMessenger messenger, IDraleliaCaseResult resultCase1, IDraleliaCaseResult resultCase2)
            : base(messenger)
        {
            this._case1 = resultCase1;
            this._case2 = resultCase2;
        }

        #region IExportToDurabilityCaseViewModel Members

        /// <summary>
        /// Gets the note.
        /// </summary>
        /// <value>
        /// The note.
        /// </value>
        public string Note
        {
            get
            {
                string error = "";
                // Single wall: the note is just case1's error message, or empty when it has none.
                if (this._case2 == null)
                {
                    if (this._case1.Error == DraleliaKernelErrorType.NoError)
                        return "";
                    return LanguageProvider.GetError(this._case1.Error.GetDescription());
                }
                else
                {
                    // Paired walls: each failing wall gets a labelled line, e.g. both failing
                    // gives "HeadWall : …" newline "AnchorWall : …".
                    if (this._case1.Error != DraleliaKernelErrorType.NoError)
                        error += LanguageProvider.Get("HeadWall") + " : " + LanguageProvider.GetError(this._case1.Error.GetDescription());
                    if (this._case2.Error != DraleliaKernelErrorType.NoError)
                    {
                        // Line break only when a head-wall line was already written, so a lone
                        // anchor error has no leading blank line.
                        if (this._case1.Error != DraleliaKernelErrorType.NoError)
                            error += Environment.NewLine;
                        error += LanguageProvider.Get("AnchorWall") + " : " + LanguageProvider.GetError(this._case2.Error.GetDescription());
                    }
                    return error;
                }
            }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description
        {
            // Resource key is built from the enum name, so renaming a ResultCase value needs a
            // matching language entry.
            get { return LanguageProvider.Get("DraleliaResultCase_" + this._case1.ResultCase.ToString()); }
        }

        /// <summary>
        /// Gets the combination.
        /// </summary>
        /// <value>
        /// The combination.
        /// </value>
        public string Combination
        {
            get { return LanguageProvider.Get(this._case1.Combination.ToString()); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether case will be exported to durability..
        /// </summary>
        /// <value>
        ///   <c>true</c> if [export]; otherwise, <c>false</c>.
        /// </value>
        public bool Export
        {
            // A case with errors never reports Export as true, even if its stored flag is set from
            // an earlier run.
            get { return _case1.ExportToDurability && CanExport; }
            // Only case1's flag is written; in paired mode the anchor result's flag is left as it
            // is.
            set { this._case1.ExportToDurability = value; }
        }

        /// <summary>
        /// Gets a value indicating whether [can export].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [can export]; otherwise, <c>false</c>.
        /// </value>
        public bool CanExport
        {
            get
            {
                // Both walls must be error-free; a null case2 counts as no error.
                return this._case1.Error == DraleliaKernelErrorType.NoError && (this._case2 == null || this._case2.Error == DraleliaKernelErrorType.NoError);
            }
        }

        /// <summary>
        /// Resets the values.
        /// </summary>
        public override void ResetValues()
        {
        }

        /// <summary>
        /// Loads this instance.
        /// </summary>
        public override void SyncWithModel()
        {
        }

        /// <summary>
        /// Updates from model.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged("Note");
            RaisePropertyChanged("Description");
            RaisePropertyChanged("Combination");
            RaisePropertyChanged("Export");
            RaisePropertyChanged("CanExport");
        }

        #endregion
    }
}
