using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Language;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages;
using ViewModels.Messages.Dralelia;
using ViewModels.Shared;
using Unity;

namespace ViewModels.ViewModels.Dralelia.Shared
{
    /// <summary>
    /// Dialog that lists calculated load cases and sends the results to the durability check when
    /// the user confirms.
    /// </summary>
    public class ExportToDurabilityWizardViewModel : HandleDataViewModel<IDraleliaScenario>, IExportToDurabilityWizardViewModel
    {
        #region Attributes

        private ICommand _validateCommand;
        private ICommand _cancelCommand;
        private Window _window;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportToDurabilityWizardViewModel"/> class.
        /// </summary>
        public ExportToDurabilityWizardViewModel()
            : base(null, RegisterToken.None)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportToDurabilityWizardViewModel"/> class.
        /// </summary>
        /// <param name="messenger">The messenger.</param>
        [InjectionConstructor]
        public ExportToDurabilityWizardViewModel(IMessenger messenger)
            : base(messenger)
        {
        }

        #region IExportToDurabilityWizardViewModel Members

        /// <summary>
        /// Gets the validate command.
        /// </summary>
        /// <value>
        /// The validate command.
        /// </value>
        public ICommand ValidateCommand
        {
            get
            {
                // Created once on first read, so bindings always get the same command instance.
                if (this._validateCommand == null)
                    this._validateCommand = new RelayCommand<Window>((x) => Validate(x));
                return this._validateCommand;
            }
        }

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        /// <value>
        /// The cancel command.
        /// </value>
        public ICommand CancelCommand
        {
            get
            {
                if (this._cancelCommand == null)
                    this._cancelCommand = new RelayCommand<Window>((x) => Cancel(x));
                return this._cancelCommand;
            }
        }

        /// <summary>
        /// Gets or sets the results.
        /// </summary>
        /// <value>
        /// The results.
        /// </value>
        public IDraleliaResult Results { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is validated.
        /// </summary>
        public bool IsValidated { get; private set; }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title
        {
            get { return LanguageProvider.Get("ExportToDurability"); }
        }

        /// <summary>
        /// Gets the width.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        public double Width { get { return MinWidth * 1.11; } }

        /// <summary>
        /// Gets the min width.
        /// </summary>
        public double MinWidth { get { return 700; } }

        /// <summary>
        /// Gets the height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        public double Height { get { return MinHeight * 1.19; } }

        /// <summary>
        /// Gets the min height.
        /// </summary>
        public double MinHeight { get { return 450; } }

        /// <summary>
        /// Gets a value indicating whether this instance is notes visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is notes visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsNotesVisible
        {
            // Throws if read before Load, because ResultCases is only created there.
            get { return this.ResultCases.Any(x => x.Note != ""); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is opened.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is opened; otherwise, <c>false</c>.
        /// </value>
        public bool IsOpened { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance can be closed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can be closed; otherwise, <c>false</c>.
        /// </value>
        public bool CanBeClosed { get { return true; } }

        /// <summary>
        /// Cancels the specified x.
        /// </summary>
        /// <param name="x">The x.</param>
        private void Cancel(Window x)
        {
            // Cancel and Close both clear IsValidated, so the caller can tell a confirmed export
            // from a dismissed one.
            IsValidated = false;
            if (x != null)
                x.Close();
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public void Close()
        {
            IsValidated = false;
            if (this._window != null)
                this._window.Close();
        }

        /// <summary>
        /// Gets the result cases.
        /// </summary>
        /// <value>
        /// The result cases.
        /// </value>
        public List<IExportToDurabilityCaseViewModel> ResultCases { get; set; }

        /// <summary>
        /// Loads the specified window.
        /// </summary>
        /// <param name="window">The window.</param>
        public void Load(Window window)
        {
            // Kept so Close can shut the window without a command parameter.
            this._window = window;
            IsValidated = false;
            this.ResultCases = new List<IExportToDurabilityCaseViewModel>();
            // Projects without an anchor wall list only Uls combinations, one wall per row.
            if (this._scenarioManager.CurrentScenario.ProjectType != DraleliaProjectType.HeadWallAndAnchorWall)
            {
                this.Results.Results.ForEach(x =>
                {
                    if (x.Combination == CombinationType.Uls)
                        this.ResultCases.Add(new ExportToDurabilityCaseViewModel(Messenger, x, null));
                });
            }
            else
            {
                // A head wall and anchor wall project pairs each head-wall case, except Sls, with the first
                // anchor-wall case that has the same ResultCase and Combination; a head-wall case
                // with no match is left out.
                foreach (IDraleliaCaseResult case1 in this.Results.Results)
                {
                    if (case1.WallType == WallDisplayType.HeadWall && case1.Combination != CombinationType.Sls)
                    {
                        foreach (IDraleliaCaseResult case2 in this.Results.Results)
                        {
                            if (case2.WallType == WallDisplayType.AnchorWall && case1.ResultCase == case2.ResultCase && case1.Combination == case2.Combination)
                            {
                                this.ResultCases.Add(new ExportToDurabilityCaseViewModel(Messenger, case1, case2));
                                // Stop at the first match so one head-wall case never makes
                                // duplicate rows.
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can export.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can export; otherwise, <c>false</c>.
        /// </value>
        public bool CanExport { get { return this.ResultCases.Any(x => x.CanExport && x.Export); } }

        /// <summary>
        /// Called when [change language].
        /// </summary>
        /// <param name="message">The message.</param>
        public void OnChangeLanguage(OnChangeLanguageMessage message)
        {
            RaisePropertyChanged("Title");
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
        /// Validates the specified x.
        /// </summary>
        /// <param name="x">The x.</param>
        private void Validate(Window x)
        {
            this.IsValidated = true;
            // Sends the whole Results object, not only the selected rows; the choice travels in
            // each case's ExportToDurability flag.
            Messenger.Send(new ExportDraleliaToDurabilityMessage(this.Results));
            // The window is closed after the message is sent, so receivers handle it while the
            // dialog is still open.
            if (x != null)
                x.Close();
        }

        /// <summary>
        /// Updates from model.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged("ResultCases");
            RaisePropertyChanged("IsNotesVisible");
            RaisePropertyChanged("CanExport");
        }

        #endregion
    }
}
