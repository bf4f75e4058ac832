using GalaSoft.MvvmLight.Messaging;

namespace ViewModels.Shared
{
    /// <summary>
    /// Handles view Language
    /// </summary>
    public class LanguageViewModel : UndoRedoViewModel
    {
        public LanguageViewModel(IMessenger messenger) : base(messenger)
        {
        }

        /// <summary>
        /// Plain auto-properties raise no change notification; the view picks up new values only
        /// when Update is called.
        /// </summary>
        public string Code { get; set; }

        public string Name { get; set; }

        public bool IsCurrent { get; set; }


        /// <summary>
        /// Handles all the operations for updating own GUI.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged(nameof(Name));
            RaisePropertyChanged(nameof(Code));
            RaisePropertyChanged(nameof(IsCurrent));
        }
    }
}
