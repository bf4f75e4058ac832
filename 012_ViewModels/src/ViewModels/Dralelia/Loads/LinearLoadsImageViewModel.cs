/*
 * View model for the linear-load help figure window. It has a localized title, a fixed size and a
 * stored window reference used by Close.
 */
using System.Windows;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Shared;
using ViewModels.Messages;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    public class LinearLoadsImageViewModel : UndoRedoViewModel, ILinearLoadsImageViewModel
    {
        private Window _window;

        public LinearLoadsImageViewModel(IMessenger messenger) : base(messenger) { }

        public string Title => LanguageProvider.Get("LinearLoads");
        /// <summary>
        /// Width is 190 × 1.11 = 210.9; Height is 210 × 1.19 = 249.9.
        /// </summary>
        public double Width => MinWidth * 1.11;
        public double MinWidth => 190;
        public double Height => MinHeight * 1.19;
        public double MinHeight => 210;
        public bool IsOpened { get; set; }
        public bool CanBeClosed => true;

        /// <summary>
        /// Does nothing until Load has stored a window.
        /// </summary>
        public void Close() => _window?.Close();

        public void Load(Window window) => _window = window;

        /// <summary>
        /// Only the title depends on language, so it is the only property raised.
        /// </summary>
        public void OnChangeLanguage(OnChangeLanguageMessage message) => RaisePropertyChanged(nameof(Title));
        
        public override void Update()
        {
            RaisePropertyChanged(nameof(Title));
        }
    }
}
