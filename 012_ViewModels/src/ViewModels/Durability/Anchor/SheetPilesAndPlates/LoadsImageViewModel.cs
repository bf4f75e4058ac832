/*
 * Backs the loads image window with fixed default and minimum sizes and a localized title. It
 * keeps a reference to the window it is given so that it can close that window later.
 */
using Business.Durability.Interface;
using Common;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;


using System.Windows;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates
{
    public class LoadsImageViewModel : UndoRedoViewModel, ILoadsImageViewModel
    {
        /// <summary>
        /// Set only by Load; before that it is null, and Close then does nothing.
        /// </summary>
        private Window _window;

        public LoadsImageViewModel(IMessenger messenger) : base(messenger)
        {
        }

        public string Title => LanguageProvider.Get("Loads");

        public double Width => 1000;

        public double MinWidth => 800;

        public double Height => 750;

        public double MinHeight => 600;

        public bool IsOpened { get; set; }

        public bool CanBeClosed => true;

        public void Close()
        {
            _window?.Close();
        }

        public void Load(Window window)
        {
            _window = window;
        }

        /// <summary>
        /// Only the title depends on the language, so it is the only notification raised.
        /// </summary>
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
