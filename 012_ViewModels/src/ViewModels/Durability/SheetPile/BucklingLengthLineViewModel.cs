/*
 * Edits one line of a buckling-length table: a vertical range from ZBottom to ZTop and a buckling
 * length. All three values are stored in meters on the model and shown as text in meters or feet,
 * following the current unit system. Synchronize copies the length onto every load of the wall
 * whose elevation lies in that range, then tells durability view models that data changed. The
 * text properties check for errors on read and convert through the shared unit helpers. The bottom
 * counts as valid only while it lies strictly below the top.
 */
using System.Windows.Input;
using Business.Durability.Interface;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using Unity;
using Business.Interfaces;
using Common.Enums;

namespace ViewModels.ViewModels.Durability.SheetPile
{
	public class BucklingLengthLineViewModel :
		HandleConversionViewModel<IDurabilityScenario>, IBucklingLengthLineViewModel
	{
		#region Fields

		private ICommand _synchronizeCommand;

		#endregion Fields

		#region Constructors

		public BucklingLengthLineViewModel() : base(null, RegisterToken.None)
		{
		}

		[InjectionConstructor]
		public BucklingLengthLineViewModel(IMessenger messenger, IBucklingLengthLine model) : base(messenger)
		{
			Model = model;
		}

		#endregion Constructors

		#region Properties
		
		public ICommand SynchronizeCommand
		{
			get
			{
				// The command is created once, on first access. Its can-execute check reuses
				// CanSynchronize, so the bound button is enabled or disabled from the current
				// model values.
				return _synchronizeCommand ?? (_synchronizeCommand = new RelayCommand(() => Synchronize(),
					() => CanSynchronize));
			}
		}

		public bool CanSynchronize
		{
			get
			{
				// A NaN in any of the three values, or a bottom above the top, disables
				// synchronizing.
				if(double.IsNaN(Model.ZBottom) || double.IsNaN(Model.ZTop) || double.IsNaN(Model.BucklingLength) ||
					Model.ZBottom > Model.ZTop)
					return false;
				return true;
			}
		}
		
		public void Synchronize()
		{
			// Returns without touching any load unless both bounds are numbers and the top lies
			// strictly above the bottom.
			if(double.IsNaN(Model.ZTop) || double.IsNaN(Model.ZBottom) || Model.ZTop <= Model.ZBottom)
				return;
			foreach(var x in _wall.Loads)
			{
				// Both bounds are inclusive. For example, with ZBottom 2 and ZTop 5, loads at 2,
				// 3.5 and 5 take the new length, while a load at 5.1 keeps its own.
				if(x.Z <= Model.ZTop && x.Z >= Model.ZBottom)
					x.BucklingLength = Model.BucklingLength;
			}
			// Sent once, after all matching loads are updated, and only to recipients registered
			// as IDurabilityViewModel.
			Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
		}

		#region BucklingLength

		/// <summary>
		/// Converts between the model's raw meters and a UnitsNet length for the conversion and
		/// validation helpers.
		/// </summary>
		public Length _bucklingLength
		{
			get { return Length.FromMeters(Model.BucklingLength); }
			set { Model.BucklingLength = value.Meters; }
		}

		public string BucklingLength
		{
			get
			{
				CheckFieldInError(nameof(BucklingLength), _bucklingLength,
					x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, 2, int.MaxValue), x => x.IsNaN(),
					DataValueType.BucklingLength);
				return _bucklingLength.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2");
			}
			set
			{
				// An invalid entry keeps the length as it was (UnitsNet holds no NaN).
				_bucklingLength = SetProperty(value, _bucklingLength, BucklingLength,
					nameof(BucklingLength), DataValueType.BucklingLength, _bucklingLength,
					x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, 2, int.MaxValue), x => x.IsNaN());
				RaisePropertyChanged(nameof(BucklingLength));
			}
		}

		#endregion BucklingLength

		#region ZTop

		public Length _zTop
		{
			get { return Length.FromMeters(Model.ZTop); }
			set { Model.ZTop = value.Meters; }
		}
		
		public string ZTop
		{
			get
			{
				CheckFieldInError(nameof(ZTop), _zTop,
					x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, 2, int.MaxValue), x => x.IsNaN(),
					DataValueType.ZTop);
				return _zTop.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2");
			}
			set
			{
				_zTop = SetProperty(value, _zTop, ZTop,
					nameof(ZTop), DataValueType.ZTop, _zTop,
					x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, 2, int.MaxValue), x => x.IsNaN());
				RaisePropertyChanged(nameof(ZTop));
				// ZBottom is raised as well because its validity depends on the top. Moving the
				// top can make the bottom valid or invalid.
				RaisePropertyChanged(nameof(ZBottom));
			}
		}

		#endregion ZTop

		#region ZBottom

		public Length _zBottom
		{
			get { return Length.FromMeters(Model.ZBottom); }
			set { Model.ZBottom = value.Meters; }
		}

		public string ZBottom
		{
			get
			{
				// Flags the bottom as in error when it is NaN or not strictly below the top. For
				// example, a top of 5 and a bottom of 5 is an error.
				CheckFieldInError(nameof(ZBottom), _zBottom,
					x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, 2, int.MaxValue), x => x.IsNaN() || _zTop <= x,
					DataValueType.ZTop);
				return _zBottom.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2");
			}
			set
			{
				_zBottom = SetProperty(value, _zBottom, ZBottom, nameof(ZBottom),
					DataValueType.ZTop, _zBottom,
					x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, 2, int.MaxValue), x => x.IsNaN() || _zTop <= x);
				// Both fields are refreshed so that the error state shown next to the top stays in
				// step with the new bottom.
				RaisePropertyChanged(nameof(ZTop));
				RaisePropertyChanged(nameof(ZBottom));
			}
		}

		#endregion ZBottom

		public IBucklingLengthLine Model { get; }

		public int Number
		{
			get { return Model.Number; }
			set
			{
				Model.Number = value;
				RaisePropertyChanged(nameof(Number));
			}
		}

		#endregion Properties

		#region Methods

		public override void ResetValues()
		{
		}

		public override void SyncWithModel()
		{
		}

		/// <summary>
		/// Re-reads the three lengths from the model so their text and error state refresh in the
		/// view.
		/// </summary>
		public override void Update()
		{
			RaisePropertyChanged(nameof(ZTop));
			RaisePropertyChanged(nameof(ZBottom));
			RaisePropertyChanged(nameof(BucklingLength));
		}

		#endregion Methods
	}
}
