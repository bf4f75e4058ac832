/*
 * Dialog view model that shows the Westergaard illustration in the current language. It keeps its
 * window so the seismic tab can close it, and it re-raises its title and image when the language
 * changes.
 */
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Seismic
{
   public class WestergaardImageViewModel : UndoRedoViewModel, IWestergaardImageViewModel
   {
      private Window _window;

      #region Constructors

      public WestergaardImageViewModel(IMessenger messenger)
         : base(messenger)
      {
         // On a language change, Update raises Title and WestergaardImage again, so the picture
         // switches to the new language's file.
         messenger.Register<OnChangeLanguageMessage>(this, x =>
         {
            Update();
         });
      }
      #endregion /Constructors

      #region Properties

      public string Title => "Westergaard";

      /// <summary>
      /// The file name carries the current ISO language code, so each language loads its own image
      /// resource.
      /// </summary>
      public string WestergaardImage => @"pack://application:,,,/Resources;component/Icons/Westergaard_" + LanguageProvider.GetCurrentLanguageISO() + ".png";

      /// <summary>
      /// With MinWidth 400 this gives 444; Height likewise gives 460 × 1.19 = 547.4.
      /// </summary>
      public double Width => MinWidth * 1.11;

      public double MinWidth => 400;

      public double Height => MinHeight * 1.19;

      public double MinHeight => 460;

      #endregion /Properties

      #region IHandleWindow

      public bool IsOpened { get; set; }

      public bool CanBeClosed => true;

      public void Close()
      {
         // This does nothing until Load has stored a window.
         _window?.Close();
      }

      public void Load(Window window)
      {
         _window = window;
      }
      #endregion /IHandleWindow

      #region Methods

      public void OnChangeLanguage(OnChangeLanguageMessage message)
      {
         RaisePropertyChanged(() => Title);
         RaisePropertyChanged(() => WestergaardImage);
      }
      public override void Update()
      {
         RaisePropertyChanged(() => Title);
         RaisePropertyChanged(() => WestergaardImage);
      }
      #endregion /Methods
   }
}
