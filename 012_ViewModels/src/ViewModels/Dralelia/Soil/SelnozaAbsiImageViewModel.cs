/*
 * Backs the Selnoza-Absi chart window. Its size is derived from fixed minimums, its title is
 * constant, and it keeps the window given by Load so that Close can shut it.
 */
#region Using Directives

using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages;
using ViewModels.Shared;

#endregion

namespace ViewModels.ViewModels.Dralelia.Soil
{

    /// <summary>
    /// View model for the Selnoza-Absi chart window; sizes are fixed, not taken from the image.
    /// </summary>
    public class SelnozaAbsiImageViewModel:UndoRedoViewModel, ISelnozaAbsiImageViewModel
    {

        #region Fields

        /// <summary>
        /// Stays null until Load is called, and Close does nothing before then.
        /// </summary>
        private Window _window;

        #endregion

        #region Constructors

        public SelnozaAbsiImageViewModel(IMessenger messenger):base(messenger)
        {
           
        }

        #endregion

        #region Properties

        public string Title { get { return "Selnoza-Absi"; } }

        public bool IsOpened { get; set; }

        /// <summary>
        /// Derived from the minimum: 250 × 1.11 = 277.5.
        /// </summary>
        public double Width
        {
            get
            {
                return MinWidth * 1.11;
            }
        }

        public double MinWidth
        {
            get { return 250; }
        }

        /// <summary>
        /// Derived from the minimum: 260 × 1.19 = 309.4.
        /// </summary>
        public double Height
        {
            get
            {
                return MinHeight * 1.19;
            }
        }

        public double MinHeight
        {
            get { return 260; }
        }
        public bool CanBeClosed
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region IHandleWindow

        public void Close()
        {
            if (_window != null)
            {
                _window.Close();
            }
        }

        public void Load(Window window)
        {
            _window = window;
        }

       

        #endregion

        #region IViewModelBase
        /// <summary>
        /// Raises Title so the view re-reads it after a language change or an update.
        /// </summary>
        public void OnChangeLanguage(OnChangeLanguageMessage message)
        {
            RaisePropertyChanged("Title");
        }
        public override  void Update()
        {
            RaisePropertyChanged("Title");
        }

        #endregion
    }

}
