/*
 * Backs the small Caquot image window with a fixed title and fixed sizes. Load stores the window
 * that Close later shuts, and Title is raised again on a language change or on Update.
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
	public class CaquotImageViewModel : UndoRedoViewModel, ICaquotImageViewModel
	{
		private Window _window;

		public CaquotImageViewModel(IMessenger messenger) : base(messenger)
		{

		}

		public string Title
		{
			get { return "Caquot"; }
		}

		/// <summary>
		/// Width and Height scale the minimums: 330 × 1.11 = 366.3 and 200 × 1.19 = 238.
		/// </summary>
		public double Width
		{
			get { return MinWidth * 1.11; }
		}

		public double MinWidth
		{
			get { return 330; }
		}

		public double Height
		{
			get { return MinHeight * 1.19; }
		}

		public double MinHeight
		{
			get { return 200; }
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
