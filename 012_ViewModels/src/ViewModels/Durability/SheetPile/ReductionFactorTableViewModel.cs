/*
 * Drives a fixed-size window that shows a reduction-factor table image for the BetaStandard
 * assigned to Standard. Load stores the window and picks an image and caption. In an English UI
 * with an official translation it tries the English file first; otherwise it falls back to the
 * original. It also shows a country flag only when an English file name exists. The two commands
 * let the user toggle between original and English images afterwards. A language-change message
 * refreshes the titles. Standard must be set before Load or either switch command runs, since they
 * read its file names without a null check.
 */
using Business.Durability;
using Common.Configuration;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using ViewModels.Messages;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;

namespace ViewModels.ViewModels.Durability.SheetPile
{
    public class ReductionFactorTableViewModel : UndoRedoViewModel, IReductionFactorTableViewModel
    {
        private ICommand _switchToEnglishCommand;
        private ICommand _switchToForeignCommand;
        /// <summary>
        /// Kept from Load so that Load() and Close() can act on the same window later.
        /// </summary>
        private Window _window;

        public ReductionFactorTableViewModel(IMessenger messenger) : base(messenger)
        {
            // Registered against this instance so language switches made elsewhere reach the
            // window while it is open.
            messenger.Register<OnChangeLanguageMessage>(this, x => OnChangeLanguage(x));
        }

        public string Title
        {
            // Falls back to an empty suffix when no standard is set. Otherwise it looks up the
            // standard's name under the configured full language, giving "<ReductionFactors text>.
            // <standard name>".
            get { return LanguageProvider.Get("ReductionFactors") + ". " + (Standard != null ? Standard.Names[ConfigurationHandler.GetFullLanguage()] : ""); }
        }

        /// <summary>
        /// Fixed window sizes: 1000 by 750 at first, never below 800 by 600.
        /// </summary>
        public double Width
        {
            get { return 1000; }
        }

        public double MinWidth
        {
            get { return 800; }
        }

        public double Height
        {
            get { return 750; }
        }

        public double MinHeight
        {
            get { return 600; }
        }

        public bool IsOpened { get; set; }

        public bool CanBeClosed
        {
            get { return true; }
        }

        public bool IsZoomEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// Title is recomputed from LanguageProvider on read. StandardTitle is a stored string, so
        /// it keeps the text set by the last Load or switch.
        /// </summary>
        public void OnChangeLanguage(OnChangeLanguageMessage message)
        {
            RaisePropertyChanged(nameof(StandardTitle));
            RaisePropertyChanged(nameof(Title));
        }

        public ICommand SwitchToEnglishCommand
        {
            get
            {
                // Created once and cached, so every binding gets the same command instance.
                if (_switchToEnglishCommand == null)
                {
                    _switchToEnglishCommand = new RelayCommand(() =>
                    {
                        SwitchToEnglish();
                    });
                }
                return _switchToEnglishCommand;
            }
        }

        public ICommand SwitchToForeignCommand
        {
            get
            {
                if (_switchToForeignCommand == null)
                {
                    _switchToForeignCommand = new RelayCommand(() =>
                    {
                        SwitchToForeign();
                    });
                }
                return _switchToForeignCommand;
            }
        }

        /// <summary>
        /// Derived from FlagPicture, so it must be re-raised whenever FlagPicture changes.
        /// </summary>
        public bool ShowEnglishFlag
        {
            get { return FlagPicture != null; }
        }

        public BitmapImage FlagPicture { get; set; }

        public BitmapImage StandardPicture { get; set; }
        public string StandardTitle { get; set; }

        public BetaStandard Standard { get; set; }

        /// <summary>
        /// Does nothing when Load has not yet supplied a window.
        /// </summary>
        public void Close()
        {
            _window?.Close();
        }

        public void Load()
        {
            Load(_window);
        }

        /// <summary>
        /// Image files are looked up under Beta_Standard in the application base directory as
        /// "&lt;name&gt;.png".
        /// </summary>
        public void Load(Window window)
        {
            var found = false;
            _window = window;
            // The English file is tried first only when the UI is English and the translation is
            // official. If that file is missing, found stays false and the original image is tried
            // next.
            if (LanguageProvider.GetCurrentLanguageISO() == "en" && Standard.OfficialTranslation)
            { 
                var fullPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Beta_Standard/"+Standard.EnglishFile+".png");
                if (File.Exists(fullPath))
                {
                    found = true;
                    StandardPicture = new BitmapImage(new Uri(fullPath));
                    StandardTitle = LanguageProvider.Get("TranslatedVersion") + " | " + LanguageProvider.Get("OfficialTranslationOfText");
                }
            }

            if(!found)
            { 
                // If the original file is also missing, StandardPicture and StandardTitle keep
                // whatever they held before.
                var fullPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Beta_Standard/" + Standard.FileFromBase + ".png");
                if (File.Exists(fullPath))
                {
                    StandardPicture = new BitmapImage(new Uri(fullPath));
                    StandardTitle = LanguageProvider.Get("OriginalVersion");
                }
            }

            // The flag file is keyed on CountryPictureFile, yet it is shown only when an English
            // file name exists. If that name is set but the flag image is missing, FlagPicture
            // keeps its earlier value.
            if (!Standard.EnglishFile.IsNullOrEmpty())
            {
                var fullPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Beta_Standard/"+Standard.CountryPictureFile+".png");
                if (File.Exists(fullPath))
                {
                    FlagPicture = new BitmapImage(new Uri(fullPath));
                }
            }
            else
            {
                FlagPicture = null;
            }

            // All properties are set directly, so the view only sees the new image, caption and
            // flag after these notifications.
            RaisePropertyChanged(nameof(StandardPicture));
            RaisePropertyChanged(nameof(FlagPicture));
            RaisePropertyChanged(nameof(StandardTitle));
            RaisePropertyChanged(nameof(Title));
            RaisePropertyChanged(nameof(ShowEnglishFlag));
        }

        /// <summary>
        /// Shows the original-language image. If its file is missing, picture and caption are
        /// cleared rather than left stale.
        /// </summary>
        private void SwitchToForeign()
        {
            var fullPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Beta_Standard/" + Standard.FileFromBase + ".png");
            if (File.Exists(fullPath))
            {
                StandardPicture = new BitmapImage(new Uri(fullPath));
                StandardTitle = LanguageProvider.Get("OriginalVersion");
            }
            else
            {
                StandardPicture = null;
                StandardTitle = "";
            }
            RaisePropertyChanged(nameof(StandardPicture));
            RaisePropertyChanged(nameof(FlagPicture));
            RaisePropertyChanged(nameof(StandardTitle));

        }

        private void SwitchToEnglish()
        {
            var found = false;
            string fullPath=string.Empty;
            // An English UI with no English file shows the original image. Every other case tries
            // the English file, captioned as an official or unofficial translation according to
            // OfficialTranslation.
            if (LanguageProvider.GetCurrentLanguageISO() == "en" && Standard.EnglishFile.IsNullOrEmpty())
            {
                fullPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Beta_Standard/" + Standard.FileFromBase + ".png");
                if (File.Exists(fullPath))
                {
                    found = true;
                    StandardPicture = new BitmapImage(new Uri(fullPath));
                    StandardTitle = LanguageProvider.Get("OriginalVersion");
                }           
            }
            else
            {
                fullPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Beta_Standard/" + Standard.EnglishFile + ".png");
                if (File.Exists(fullPath))
                {
                    found = true;
                    StandardPicture = new BitmapImage(new Uri(fullPath));
                    if (Standard.OfficialTranslation)
                    {
                        StandardTitle = LanguageProvider.Get("TranslatedVersion") + " | " + LanguageProvider.Get("OfficialTranslationOfText");
                    }
                    else
                    {
                        StandardTitle = LanguageProvider.Get("TranslatedVersion") + " | " + LanguageProvider.Get("UnOfficialTranslationOfText");
                    }
                }
            }

            // Clears the display when neither branch found its file, so a missing image never
            // leaves the previous one visible.
            if (!found)
            {
                StandardPicture = null;
                StandardTitle = "";
            }
            RaisePropertyChanged(nameof(StandardPicture));
            RaisePropertyChanged(nameof(FlagPicture));
            RaisePropertyChanged(nameof(StandardTitle));

        }

        /// <summary>
        /// Re-raises every display property without reading any files again. Fresh images need Load
        /// or one of the switch commands.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged(nameof(ShowEnglishFlag));
            RaisePropertyChanged(nameof(Title));
            RaisePropertyChanged(nameof(FlagPicture));
            RaisePropertyChanged(nameof(StandardPicture));
            RaisePropertyChanged(nameof(StandardTitle));
        }
    }
}
