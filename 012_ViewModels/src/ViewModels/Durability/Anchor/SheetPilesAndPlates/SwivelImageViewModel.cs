/*
 * Holds the title, fixed sizes and open state for the window that shows the swivel image. Load
 * stores the window that Close later closes, and the localised Title is re-raised when the
 * language changes or Update runs.
 */
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using Common.Language;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates
{
    public class SwivelImageViewModel : UndoRedoViewModel, ISwivelImageViewModel
    {
        private Window _window;

        public SwivelImageViewModel(IMessenger messenger) : base(messenger)
        {

        }

        public string Title => LanguageProvider.Get("Swivel");

        /// <summary>
        /// Fixed window sizes in WPF device-independent units: 1000 by 750, with a minimum of 800
        /// by 600.
        /// </summary>
        public double Width => 1000;

        public double MinWidth => 800;

        public double Height => 750;

        public double MinHeight => 600;

        public bool IsOpened { get; set; }

        public bool CanBeClosed => true;

        /// <summary>
        /// A no-op until Load has stored a window.
        /// </summary>
        public void Close()
        {
            _window?.Close();
        }

        public void Load(Window window)
        {
            _window = window;
        }

        /// <summary>
        /// Title is read from the language provider each time, so a change notification is enough
        /// to relocalise it.
        /// </summary>
        public void OnChangeLanguage(OnChangeLanguageMessage message)
        {
            RaisePropertyChanged("Title");
        }

        public override void Update()
        {
            RaisePropertyChanged("Title");
        }
    }
}
