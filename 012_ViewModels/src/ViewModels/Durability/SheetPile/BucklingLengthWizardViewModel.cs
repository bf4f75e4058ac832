/*
 * Backs a dialog that lists the buckling-length lines of the current wall, with one line view
 * model per model line. The dialog window arrives either through Load or as the parameter of the
 * validate and cancel commands. Each path sets IsValidated before closing, so the caller can read
 * the outcome once the window has shut. SynchronizeAll applies each valid line's range to the
 * wall's loads in list order.
 */
using System.Windows;
using System.Windows.Input;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Language;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using Unity;
using Common.Enums;

namespace ViewModels.ViewModels.Durability.SheetPile
{
	public class BucklingLengthWizardViewModel: HandleListViewModel<IBucklingLengthLineViewModel, IDurabilityViewModel,
		IBucklingLengthLine, IWall, IDurabilityScenario>, IBucklingLengthWizardViewModel
	{
		#region Fields

		private ICommand _validateCommand;
		public ICommand _synchronizeAllCommand;
		private ICommand _cancelCommand;
		private Window _window;

		#endregion Fields

		#region Constructors

		public BucklingLengthWizardViewModel(): base(null, RegisterToken.None)
		{
		}

		[InjectionConstructor]
		public BucklingLengthWizardViewModel(IMessenger messenger) : base(messenger)
		{
		}

		#endregion Constructors

		#region Properties

		public ICommand ValidateCommand
		{
			get
			{
				// The command parameter is the dialog window, which is closed after the result is
				// marked as accepted.
				return _validateCommand ?? (_validateCommand = new RelayCommand<Window>(x =>  Validate(x)));
			}
		}

		public ICommand SynchronizeAllCommand
		{
			get
			{
				return _synchronizeAllCommand ?? (_synchronizeAllCommand = new RelayCommand(() => SynchronizeAll()));
			}
		}

		public ICommand CancelCommand
		{
			get
			{
				return _cancelCommand ?? (_cancelCommand = new RelayCommand<Window>(x => Cancel(x)));
			}
		}

		public bool IsValidated { get; private set; }

		public string Title
		{
			get
			{
				return LanguageProvider.Get("BucklingLengthFull");
			}
		}

		public double Width
		{
			// 400 × 1.11 gives an opening width of 444, so the dialog starts wider than its
			// minimum. The height works the same way: 300 × 1.19 gives 357.
			get { return MinWidth * 1.11; }
		}

		public double MinWidth
		{
			get { return 400; }
		}

		public double Height
		{
			get { return MinHeight * 1.19; }
		}

		public double MinHeight
		{
			get { return 300; }
		}

		public  bool IsOpened { get; set; }

		public bool CanBeClosed { get { return true; } }

		protected override IWall _modelContainer
		{
			// Hands the base list class the current wall as the container of the buckling-length
			// lines.
			get { return _wall; }
		}
		#endregion Properties

		#region Methods

		public void Close()
		{
			IsValidated = false;
			// Uses the window stored by Load and counts as not validated. If Load was never
			// called, nothing is closed.
			_window?.Close();
		}

		private void Cancel(Window x)
		{
			IsValidated = false;
			x?.Close();
		}
		
		public void Load(Window window)
		{
			_window = window;
			IsValidated = false;
		}
		
		private void Validate(Window x)
		{
			IsValidated = true;
			x?.Close();
		}
		
		public void OnChangeLanguage(OnChangeLanguageMessage message)
		{
			RaisePropertyChanged(nameof(Title));
		}
		
		public override void Update()
		{
		}

		protected override IBucklingLengthLineViewModel CreateChildViewModel(IBucklingLengthLine model)
		{
			// Each child shares this view model's messenger, so its data-changed messages reach
			// the same recipients.
			return new BucklingLengthLineViewModel(Messenger, model);
		}
		
		protected void SynchronizeAll()
		{
			// Lines that fail CanSynchronize are skipped. Where ranges overlap, a later line
			// overwrites loads already set by an earlier one, and each synchronized line sends its
			// own data-changed message.
			foreach(var item in ItemList)
			if(item.CanSynchronize)
				item.Synchronize();
		}

		#endregion Methods
	}
}
