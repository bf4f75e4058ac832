/*
 * View model for the distributed-load help figure window. It keeps a fixed size, a localized title
 * and a reference to its window so it can be closed from elsewhere.
 */
using System.Windows;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Shared;
using ViewModels.Messages;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    public class DistributedLoadImageViewModel : UndoRedoViewModel, IDistributedLoadImageViewModel
    {
        private Window _window;

        public DistributedLoadImageViewModel(IMessenger messenger) : base(messenger) { }

        public string Title => LanguageProvider.Get("DistributedLoads");
        /// <summary>
        /// Width is MinWidth times 1.11, so 220 × 1.11 = 244.2; Height is 240 × 1.19 = 285.6.
        /// </summary>
        public double Width => MinWidth * 1.11;
        public double MinWidth => 220;
        public double Height => MinHeight * 1.19;
        public double MinHeight => 240;
        public bool IsOpened { get; set; }
        public bool CanBeClosed => true;

        /// <summary>
        /// Does nothing until Load has stored a window.
        /// </summary>
        public void Close() => _window?.Close();

        public void Load(Window window) => _window = window;

        /// <summary>
        /// The title is a language lookup, so a language change only has to re-raise it.
        /// </summary>
        public void OnChangeLanguage(OnChangeLanguageMessage message) => RaisePropertyChanged(nameof(Title));
        public override void Update()
        {
            RaisePropertyChanged(nameof(Title));
        }
    }
}
