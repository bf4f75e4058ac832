/*
 * Backs a resizable window titled with the localized AnchorInclinedSections text, 500 by 375 at
 * first and at least 400 by 300. It keeps the Window passed to Load so that Close can shut it. It
 * raises a change for Title on a language change and on Update.
 */
using System.Windows;
using Common.Language;
using Business.Durability.Interface;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt
{
    public class BetaAnchorImageViewModel : UndoRedoViewModel, IBetaAnchorImageViewModel
    {
        private Window _window;
        public BetaAnchorImageViewModel(IMessenger messenger)
            : base(messenger)
        {

        }
        public string Title => LanguageProvider.Get("AnchorInclinedSections");
        public double Width => 500;
        public double MinWidth => 400;
        public double Height => 375;
        public double MinHeight => 300;
        public bool IsOpened
        {
            get; set;
        }
        public bool CanBeClosed => true;
        public void Close()
        {
            // Close before Load does nothing, as no window is held yet.
            if (_window != null)
                _window.Close();
        }
        public void Load(Window window)
        {
            _window = window;
        }
        public void OnChangeLanguage(OnChangeLanguageMessage message)
        {
            RaisePropertyChanged(nameof(Title));
        }
        public override void Update()
        {
            RaisePropertyChanged(nameof(Title));
        }
    }
}
