/*
 * Backs the small Boussinesq image window. It exposes a fixed title and fixed sizes, keeps the
 * Window passed to Load so that Close can shut it, and raises Title again on a language change or
 * on Update.
 */
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages;
using ViewModels.Shared;
using Common.Language;

namespace ViewModels.ViewModels.Dralelia.Loads
{
	public class BoussinesqImageViewModel : UndoRedoViewModel, IBoussinesqImageViewModel
	{
		private Window _window;

		public BoussinesqImageViewModel(IMessenger messenger) : base(messenger)
		{

		}

		public string Title
		{
			get { return "Boussinesq"; }
		}

		/// <summary>
		/// Width and Height scale the minimums: 210 × 1.11 = 233.1 and 230 × 1.19 = 273.7.
		/// </summary>
		public double Width
		{
			get { return MinWidth * 1.11; }
		}

		public double MinWidth
		{
			get { return 210; }
		}

		public double Height
		{
			get { return MinHeight * 1.19; }
		}

		public double MinHeight
		{
			get { return 230; }
		}

		public bool IsOpened { get; set; }
		public bool CanBeClosed
		{
			get { return true; }
		}

		public void Close()
		{
			// Close does nothing until Load has stored a window.
			if(_window != null)
				_window.Close();
		}

		public void Load(Window window)
		{
			_window = window;
		}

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
