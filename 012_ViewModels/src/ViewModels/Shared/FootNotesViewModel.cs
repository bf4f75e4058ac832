/*
 * Shows footnote text, calculation errors and progress state for a scenario module, fed entirely
 * by messages. Footnotes arrive on the module's token and are stored by type. Warning and
 * Description hold language keys that are translated each time they are read, while Behavior is
 * shown as received. A language-change message calls Update, which re-raises the text properties
 * so bindings fetch the new translations. Cancelling a calculation is delegated to the derived
 * class through CancelCalculation.
 */
namespace ViewModels.ViewModels.Shared
{
    using System;
    using Business.Shared;
    using Common.Enums;
    using Common.Extensions;
    using Common.Language;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using Messages;
    using Messages.Shared;
    using System.Windows.Input;
    using Unity;
    using global::ViewModels.Shared;

    public abstract class FootNotesViewModel<TScenario> : HandleDataViewModel<TScenario>, IFootNotesViewModel<TScenario>
        where TScenario : class, IScenario
    {
        private ICommand _cancelCalculationCommand;
        private string _calculationErrors;
        private bool _hasErrors;
        private bool _showProgressBar;

        private string _behavior;
        private string _warning;
        private string _description;

        protected abstract void CancelCalculation();

        /// <summary>
        /// This constructor subscribes to no messages itself, so an instance built this way never
        /// receives footnotes or language changes.
        /// </summary>
        public FootNotesViewModel()
            : base(null, default(RegisterToken))
        {
        }

        [InjectionConstructor]
        public FootNotesViewModel(IMessenger messenger, RegisterToken token)
            : base(messenger, token)
        {
            // Only footnotes sent with this instance's token reach the handler, so several modules
            // can each keep their own footnotes.
            messenger.Register<FootNoteMessage>(this, token, x => ChangeFootNoteMessage(x), false);

            // Language changes are received without a token, so every instance refreshes its text
            // whatever module it belongs to.
            messenger.Register<OnChangeLanguageMessage>(this, x => Update(), false);
        }

        public ICommand CancelCalculationCommand
        {
            get
            {
                // The command is built on first access and the same instance is returned
                // afterwards, so bindings share a single command.
                if (_cancelCalculationCommand == null)
                {
                    _cancelCalculationCommand = new RelayCommand(() => CancelCalculation(), false);
                }
                return _cancelCalculationCommand;
            }
        }

        public string CalculationErrors
        {
            get
            {
                return _calculationErrors;
            }
            set
            {
                _calculationErrors = value;
                RaisePropertyChanged("CalculationErrors");
            }
        }

        public bool HasErrors
        {
            get
            {
                return _hasErrors;
            }
            set
            {
                _hasErrors = value;
                RaisePropertyChanged("HasErrors");
            }
        }

        public bool ShowProgressBar
        {
            get
            {
                return _showProgressBar;
            }
            set
            {
                _showProgressBar = value;
                RaisePropertyChanged("ShowProgressBar");
            }
        }

        public string Behavior
        {
            get
            {
                // Behavior text is returned untranslated, unlike Warning and Description; null is
                // turned into an empty string for the binding.
                if (!_behavior.IsNullOrEmpty()) return _behavior;
                return "";
            }
        }
        public string Warning
        {
            get
            {
                // _warning holds a language key rather than text, so after a language switch a
                // change notification alone makes the new translation appear.
                if (!_warning.IsNullOrEmpty()) return LanguageProvider.Get(_warning);
                return "";
            }
        }

        public string Description
        {
            get
            {
                if (!_description.IsNullOrEmpty()) return LanguageProvider.Get(_description);
                return "";
            }
        }

        public override void ResetValues()
        {

        }
        public override void SyncWithModel()
        {

        }

        /// <summary>
        /// CalculationErrors is re-raised along with the footnotes, although its stored text is
        /// never translated here.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged("Behavior");
            RaisePropertyChanged("Warning");
            RaisePropertyChanged("Description");
            RaisePropertyChanged("CalculationErrors");
        }

        private void ChangeFootNoteMessage(FootNoteMessage x)
        {
            // Footnote types other than these three fall through and are ignored, leaving every
            // stored text unchanged.
            switch (x.Type)
            {
                case FootNoteType.Behavior:
                    _behavior = x.FootNote;
                    RaisePropertyChanged("Behavior");
                    break;
                case FootNoteType.Description:
                    _description = x.FootNote;
                    RaisePropertyChanged("Description");
                    break;
                case FootNoteType.Warning:
                    _warning = x.FootNote;
                    RaisePropertyChanged("Warning");
                    break;
            }
        }
    }
}
