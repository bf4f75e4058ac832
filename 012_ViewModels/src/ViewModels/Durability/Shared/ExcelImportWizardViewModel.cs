using Business.Durability.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Unity;
using ViewModels.Messages;
using ViewModels.Messages.Shared;
using ViewModels.Shared;
using DataValueEval = Common.Enums.DataValueType;

namespace ViewModels.ViewModels.Durability.Shared
{
    #region ExcelImportWizardViewModel
    /// <summary>
    /// ExcelImportWizardViewModel
    /// </summary>
    /// <seealso cref="ViewModels.Shared.HandleDataViewModel{T}" />
    /// <seealso cref="ViewModels.ViewModels.Durability.Shared.IExcelImportWizardViewModel" />
    public class ExcelImportWizardViewModel : HandleDataViewModel<IDurabilityScenario>, IExcelImportWizardViewModel, IHandleOpenFileDialog
    {
        #region Fields

        /// <summary>
        /// Commande pour sélectionner un fichier de tête.
        /// </summary>
        private ICommand _chooseHeadWallFileCommand;

        /// <summary>
        /// Commande pour sélectionner un fichier d'ancrage.
        /// </summary>
        private ICommand _chooseAnchorWallFileCommand;

        /// <summary>
        /// Validates this instance.
        /// </summary>
        private ICommand _validateCommand;

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        private ICommand _cancelCommand;

        /// <summary>
        /// État si l'on importe l'écran coté ancrage ou pas
        /// </summary>
        private bool _importAnchorWall;

        /// <summary>
        /// la fenêtre associée.
        /// </summary>
        private Window _window;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelImportWizardViewModel" /> class.
        /// </summary>
        public ExcelImportWizardViewModel() : base(null, RegisterToken.All)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelImportWizardViewModel" /> class.
        /// </summary>
        /// <param name="messenger">The messenger.</param>
        [InjectionConstructor]
        public ExcelImportWizardViewModel(IMessenger messenger) : base(messenger, RegisterToken.None)
        {
        }

        #endregion

        #region Properties
        /// <summary>
        ///     Gets the choose head wall file command.
        /// </summary>
        /// <value>
        ///     The choose head wall file command.
        /// </value>
        public ICommand ChooseHeadWallFileCommand
        {
            // Commands are created once on first access and reused.
            get { return _chooseHeadWallFileCommand ?? (_chooseHeadWallFileCommand = new RelayCommand(() => ChooseHeadWallFile())); }
        }

        /// <summary>
        ///     Gets the choose anchor wall file command.
        /// </summary>
        /// <value>
        ///     The choose anchor wall file command.
        /// </value>
        public ICommand ChooseAnchorWallFileCommand
        {
            get { return _chooseAnchorWallFileCommand ?? (_chooseAnchorWallFileCommand = new RelayCommand(() => ChooseAnchorWallFile())); }
        }

        /// <summary>
        /// Obtient le validate command.
        /// </summary>
        /// <value> Le validate command. </value>
        public ICommand ValidateCommand
        {
            get
            {
                // The view passes its window as the parameter so validating can close it.
                return _validateCommand ?? (_validateCommand = new RelayCommand<Window>(x => Validate(x)));
            }
        }

        /// <summary>
        /// Obtient le cancel command.
        /// </summary>
        /// <value> Le cancel command. </value>
        public ICommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand<Window>(x => Cancel(x))); }
        }

        /// <summary>
        /// Obtient le titre.
        /// </summary>
        /// <value> Le titre. </value>
        public string Title
        {
            get { return LanguageProvider.Get("ImportExcel"); }
        }

        /// <summary>
        /// Obtient la largeur.
        /// </summary>
        /// <value> La largeur. </value>
        public double Width
        {
            get { return 350; }
        }

        /// <summary>
        /// Obtient la largeur minimale.
        /// </summary>
        /// <value> La largeur minimale. </value>
        public double MinWidth
        {
            get { return Width; }
        }

        /// <summary>
        /// Obtient le hauteur.
        /// </summary>
        /// <value> Le hauteur. </value>
        public double Height
        {
            get { return 195; }
        }

        /// <summary>
        /// Obtient la hauteur minimale.
        /// </summary>
        /// <value> La hauteur minimale. </value>
        public double MinHeight
        {
            get { return Height; }
        }

        /// <summary>
        /// Obtient ou définit un booléen précisant si la fenêtre est affichée.
        /// </summary>
        /// <value><c>true</c> si la fenêtre est affichée; Sinon, <c>false</c>.</value>
        public bool IsOpened
        {
            get; set;
        }

        /// <summary>
        /// Obtient ou définit le nom du fichier.
        /// </summary>
        /// <value>Le nom du fichier.</value>
        public string DialogFileName
        {
            get; set;
        }

        /// <summary>
        /// Obtient ou définit le résultat de la dialogue.
        /// </summary>
        /// <value>Le résultat de la dialogue.</value>
        public DialogResult DialogResult
        {
            get; set;
        }

        /// <summary>
        /// Obtient un booléen précisant si la fenêtre peut être fermée.
        /// </summary>
        /// <value><c>true</c> si la fenêtre peut être fermée; Sinon, <c>false</c>.</value>
        public bool CanBeClosed
        {
            get { return true; }
        }

        /// <summary>
        /// Obtient ou définit un booléen précisant si la fenêtre  est validée.
        /// </summary>
        /// <value><c>true</c> si la fenêtre  est validée; Sinon, <c>false</c>.</value>
        public bool IsValidated
        {
            get; private set;
        }
        /// <summary>
        ///     Gets or sets the name of the head wall file.
        /// </summary>
        /// <value>
        ///     The name of the head wall file.
        /// </value>
        public string HeadWallFileName { get;  set; }

        /// <summary>
        ///     Gets or sets the name of the anchor wall file.
        /// </summary>
        /// <value>
        ///     The name of the anchor wall file.
        /// </value>
        public string AnchorWallFileName { get;  set; }

        /// <summary>
        /// Import anchor wall data or not
        /// </summary>
        public bool ImportAnchorWall 
        {
            get { return _importAnchorWall; }
            set
            {
                if (_importAnchorWall == value)
                {
                    return;
                }
                _importAnchorWall = value;
                RaisePropertyChanged("ImportAnchorWall");
                // The offset display is refreshed along with this switch.
                RaisePropertyChanged("Offset");
            }
        }

        /// <summary>
		///     Gets or sets the offset.
		/// </summary>
		/// <value>
		///     The offset.
		/// </value>
		public int _offset { get; private set; }

        /// <summary>
        /// Obtient ou définit l'offset.
        /// </summary>
        /// <value></value>
        public string Offset
        {
            get
            {
                // int.MaxValue marks an offset that was not entered or could not be parsed, and
                // flags the field in error.
                CheckFieldInError("Offset", _offset, x => x.ToInt(), x => x == int.MaxValue, DataValueEval.OID);
                return _offset.FromInt();
            }
            set
            {
                // Stored with int.MaxValue as the unparsed value; the validation key is
                // "Duration", not "Offset".
                _offset = SetProperty(value, _offset, Offset, "Duration", DataValueEval.OID, int.MaxValue, x => x.ToInt(), x => x == int.MaxValue);
                RaisePropertyChanged("Offset");
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        ///Choisir le fichier head.
        /// </summary>
        private void ChooseHeadWallFile()
        {
            // The messenger handler is expected to fill DialogResult and DialogFileName before
            // Send returns; the result is read straight after.
            Messenger.Send(new OnOpenFileDialogMessage(this, FileDialogType.OpenFile, "Excel file (*.xls,*.xlsx) | *.xls; *.xlsx;", ""));

            if (DialogResult == DialogResult.Cancel)
            {
                return;
            }

            HeadWallFileName = DialogFileName;
            RaisePropertyChanged("HeadWallFileName");
        }

        /// <summary>
        ///Choisir le fichier d'ancrage.
        /// </summary>
        private void ChooseAnchorWallFile()
        {
            // Same dialog flow as for the head wall file.
            Messenger.Send(new OnOpenFileDialogMessage(this, FileDialogType.OpenFile, "Excel file (*.xls,*.xlsx) | *.xls; *.xlsx;", ""));

            if (DialogResult == DialogResult.Cancel)
            {
                return;
            }

            AnchorWallFileName = DialogFileName;
            RaisePropertyChanged("AnchorWallFileName");
        }

        /// <summary>
        /// Validates the specified x.
        /// </summary>
        /// <param name="x">The x.</param>
        private void Validate(Window x)
        {
            // Callers read IsValidated after the window closes to know whether to import.
            IsValidated = true;
            x?.Close();
        }

        /// <summary>
        /// Cancels the specified x.
        /// </summary>
        /// <param name="x">The x.</param>
        private void Cancel(Window x)
        {
            IsValidated = false;
            x?.Close();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Ferme la fenêtre.
        /// </summary>
        public void Close()
        {
            _window?.Close();
        }

        /// <summary>
        /// Se produit lorsque la fenêtre a fini de s'initialiser.
        /// </summary>
        /// <param name="window">La fenêtre.</param>
        public void Load(Window window)
        {
            _window = window;
            // Reset on each load so a previous validation is not reused.
            IsValidated = false;
        }

        /// <summary>
        /// Raises the <see cref="E:ChangeLanguage" /> event.
        /// </summary>
        /// <param name="message">The message.</param>
        public void OnChangeLanguage(OnChangeLanguageMessage message)
        {
            RaisePropertyChanged("Title");
        }

        /// <summary>
        ///     Resets the values.
        /// </summary>
        public override void ResetValues()
        {
            
        }

        /// <summary>
        ///     Synchronizes with model.
        /// </summary>
        public override void SyncWithModel()
        {
            
        }

        /// <summary>
        ///     Updates this instance.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged("Title");
            RaisePropertyChanged("Offset");
            RaisePropertyChanged("ImportAnchorWall");
        }

        #endregion
    }
    #endregion
}
