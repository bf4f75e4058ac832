/*
 * Shows a corrosion image that matches the current interface language. Load remembers the host
 * window and looks for an icon file whose name ends with the current language ISO code. If that
 * file is absent it uses the language-neutral image, then notifies bindings. A language-change
 * message reruns Load with the stored window, so the image follows the language without reopening
 * the window.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using Business.Durability.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using Common.Utils;
using GalaSoft.MvvmLight.Messaging;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Corrosion
{
    public class CIRImageViewModel : UndoRedoViewModel, ICIRImageViewModel
    {
        /// <summary>
        /// Set by Load and used by Close and the language reload; while it is still null, Close
        /// does nothing.
        /// </summary>
        private Window _window;

        public CIRImageViewModel(IMessenger messenger) : base(messenger)
        {
            // A language change reuses the last window passed to Load; before any Load it passes
            // null, which Load simply stores again.
            Messenger.Register<OnChangeLanguageMessage>(this, (x) => Load(_window));
        }

        public string Title => "CIR";
        public double Width => 1000;
        public double MinWidth => 800;
        public double Height => 750;
        public double MinHeight => 600;
        
        public bool IsOpened { get; set; }
        
        public bool CanBeClosed => true;
        public BitmapImage CIRImage { get; set; }

        public void Close()
        {
            _window?.Close();
        }

        public void Load(Window window)
        {
            var language = LanguageProvider.GetCurrentLanguageISO();
            _window = window;

            // For example, the language code "fr" gives Icons/AMLoCor_corrosion_fr.png under the
            // application base directory.
            var path1 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Icons/AMLoCor_corrosion_"+ language +".png");
            if(File.Exists(path1))
            {
                CIRImage = new BitmapImage(new Uri(path1));
            }
            else
            {
                var path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Icons/AMLoCor_corrosion.png");
                CIRImage = new BitmapImage(new Uri(path2));
            }
            // CIRImage is a plain auto-property that raises nothing itself, so bindings learn of
            // the new bitmap only here.
            RaisePropertyChanged("CIRImage");
        }

        public void OnChangeLanguage(OnChangeLanguageMessage message)
        {
            Load(_window);
        }

        /// <summary>
        /// Only re-raises the bound properties; a new bitmap is made only by Load.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged("Title");
            RaisePropertyChanged("CIRImage");
        }
    }
}
