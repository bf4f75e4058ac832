/*
 * Backs a small dialog in which the user names a new scenario. Load stores the window and clears
 * the text, and the Description setter keeps a "name empty" error in step with the input. Validate
 * sends a CreateScenarioMessage carrying the name to recipients of type T and then closes the
 * window. Cancel only closes it. T selects which module's main view model receives the
 * new-scenario request.
 */
namespace ViewModels.ViewModels.Shared
{
    using System.Windows;
    using System.Windows.Input;
    using Business.Durability.Interface;
    using Business.Shared;
    using Common.Enums;
    using Common.Language;
    using GalaSoft.MvvmLight.CommandWpf;
    using GalaSoft.MvvmLight.Messaging;
    using Messages;
    using Messages.Shared;
    using Unity;
    using global::ViewModels.Shared;

    public class ScenarioViewModel<T> : HandleDataViewModel<IDurabilityScenario>, IScenarioViewModel<T>
        where T : IParentMainModuleViewModel
    {
        private ICommand _validateCommand;
        private ICommand _cancelCommand;
        private bool _isToPrint;
        private string _description = "";
        /// <summary>
        /// Set by Load and used only by Close. The two commands close the window passed in as their
        /// parameter instead.
        /// </summary>
        Window _window;

        public ScenarioViewModel()
            : base(null, default(RegisterToken))
        {
        }

        [InjectionConstructor]
        public ScenarioViewModel(IMessenger messenger, RegisterToken token)
            : base(messenger, token)
        {
            UndoRootValue = this;
        }

        public ICommand ValidateCommand
        {
            get
            {
                if (_validateCommand == null)
                {
                    // The window arrives as the command parameter. Whether the command is enabled
                    // follows CanValidate, which the Description setter re-raises.
                    _validateCommand = new RelayCommand<Window>(x => Validate(x), x => CanValidate, false);
                }
                return _validateCommand;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                {
                    _cancelCommand = new RelayCommand<Window>(x => Cancel(x), false);
                }
                return _cancelCommand;
            }
        }

        public bool CanBeClosed => true;
        public bool IsNewScenario { get; set; }
        public bool IsToPrint
        {
            get
            {
                return _isToPrint;
            }
            set
            {
                if (value == _isToPrint) return;
                _isToPrint = value;
                RaisePropertyChanged("IsToPrint");
            }
        }

        public string Description
        {
            get
            {
                string error;
                // Reading Description also refreshes the error entry. A blank local text adds the
                // ScenarioNameEmpty error, and non-blank text removes it. The check uses
                // _description even when Scenario supplies the returned value.
                if (string.IsNullOrWhiteSpace(_description))
                {
                    if (!_errors.TryGetValue("Description", out error))
                        _errors.Add("Description", LanguageProvider.GetError("ScenarioNameEmpty"));
                }
                else
                    _errors.Remove("Description");
                if (Scenario == null) return _description;
                return Scenario.Description;
            }
            set
            {
                string error;
                if (string.IsNullOrWhiteSpace(value))
                {
                    // The TryGetValue check keeps the same error from being added a second time
                    // when the text stays blank.
                    if (!_errors.TryGetValue("Description", out error))
                        _errors.Add("Description", LanguageProvider.GetError("ScenarioNameEmpty"));
                }
                else
                    _errors.Remove("Description");

                // With a bound Scenario, the text is written through to it and _description keeps
                // its previous value. Otherwise it is stored locally.
                if (Scenario != null) Scenario.Description = value;
                else _description = value;
                RaisePropertyChanged("Description");
                RaisePropertyChanged("CanValidate");
            }
        }
        /// <summary>
        /// Reads only the local field. For example, "" or "   " gives false, and "Base" gives true.
        /// </summary>
        public bool CanValidate => !string.IsNullOrWhiteSpace(_description);
        public IScenario Scenario { get; set; }
        public string Title => LanguageProvider.Get("CreateScenario");
        public double Width => 270;
        public double MinWidth => Width;
        public double Height => 130;
        public double MinHeight => Height;
        public bool IsOpened { get; set; }

        public void Close()
        {
            _window?.Close();
        }

        public void Load(Window window)
        {
            _window = window;
            // Clearing the text makes each opening start blank and disabled. Close does nothing
            // until Load has supplied a window.
            _description = "";
        }

        /// <summary>
        /// Only Title is refreshed; it looks up the localized CreateScenario text on every read.
        /// </summary>
        public void OnChangeLanguage(OnChangeLanguageMessage message)
        {
            RaisePropertyChanged("Title");
        }

        private void Validate(Window x)
        {
            // Sending with type argument T delivers the message only to registered recipients of
            // type T, carrying the current Description.
            Messenger.Send<CreateScenarioMessage, T>(new CreateScenarioMessage(Description));

            x?.Close();
        }

        private void Cancel(Window x)
        {
            x?.Close();
        }

        public override void ResetValues()
        {

        }
        public override void SyncWithModel()
        {

        }

        public override void Update()
        {
            RaisePropertyChanged("Description");
        }
    }
}
