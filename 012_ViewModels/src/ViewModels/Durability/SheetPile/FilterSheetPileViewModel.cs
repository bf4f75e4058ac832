/*
 * Binds a wall's sheet-pile filter to the view: on/off flags for valid sheet piles, Ly, Tw and Tf,
 * plus the limit values behind the last three. Each setter writes straight into the wall's filter.
 * When the project shares one sheet-pile section and the first scenario is current, the setter
 * pushes the wall back to the project so the common section follows, then broadcasts a
 * data-changed message to durability view models. Editing is allowed only in the first scenario,
 * or when the section is not common. Subclasses pick the wall through the _wall override.
 */
using Business.Durability.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using Unity;

namespace ViewModels.ViewModels.Durability.SheetPile
{
	public class FilterSheetPileViewModel : HandleConversionViewModel<IDurabilityScenario>, IFilterSheetPileViewModel
	{
		#region Constructors

		public FilterSheetPileViewModel() : base(null, RegisterToken.None)
		{
		}

		[InjectionConstructor]
		public FilterSheetPileViewModel(IMessenger messenger) : base(messenger)
		{
		}

		#endregion Constructors

		#region Properties

		private bool _isSheetPileSectionCommon
		{
			// Casts the scenario manager to the project interface to read whether all scenarios
			// share one sheet-pile section.
			get { return (_scenarioManager as IDurabilityProject).IsSheetPileSectionCommon; }
		}

		public bool IsFirstScenario
		{
			// False when there is no manager, no current scenario, or no scenarios at all.
			// Otherwise the first scenario and the current one are compared as references.
			get { return _scenarioManager?.CurrentScenario != null && _scenarioManager.Scenarios != null &&
						 _scenarioManager.Scenarios.Count > 0 && _scenarioManager.Scenarios[0] == _scenarioManager.CurrentScenario;
			}
		}

		public bool CanEdit
		{
			// With a common section, only the first scenario can edit, so in scenario two CanEdit
			// is false. Without a common section, every scenario can edit.
			get { return IsFirstScenario || !_isSheetPileSectionCommon; }
		}

		public bool CanEditLy
		{
			// A limit value is editable only when editing is allowed and its own filter flag is
			// on.
			get { return CanEdit && FilterOnLy; }
		}

		public bool CanEditTw
		{
			get { return CanEdit && FilterOnTw; }
		}

		public bool CanEditTf
		{
			get { return CanEdit && FilterOnTf; }
		}
		
		#region FilterOnValidSheetPiles

		public bool FilterOnValidSheetPiles
		{
			get => _wall.Filter.IsGoodSheetPilesEnabled;
			set
			{
				// Setting the value the filter already holds returns early, so no undo step is
				// recorded and no message is sent.
				if(_wall.Filter.IsGoodSheetPilesEnabled == value)
					return;

				// Registers the change with the undo service while the old value is still in the
				// filter, so this call must stay before the assignment.
				DefaultChangeFactory.Current.OnChanging(this, nameof(FilterOnValidSheetPiles), _wall.Filter.IsGoodSheetPilesEnabled,
					value, $"{nameof(FilterOnValidSheetPiles)} Changed");
				_wall.Filter.IsGoodSheetPilesEnabled = value;
				RaisePropertyChanged(nameof(FilterOnValidSheetPiles));
				// Keeps the shared section in step when the first scenario edits it. Other
				// scenarios cannot reach this point while the section is common, because their
				// edits are disabled.
				if(_isSheetPileSectionCommon && IsFirstScenario)
					((IDurabilityProject) _scenarioManager).SetCommonSheetPileSection(_wall,
						_scenarioManager.WallDisplayType);
				Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
			}
		}
		#endregion FilterOnValidSheetPiles
		
		#region FilterOnLy

		public bool FilterOnLy
		{
			get => _wall.Filter.IsLyEnabled;
			set
			{
				if(_wall.Filter.IsLyEnabled == value)
					return;

				DefaultChangeFactory.Current.OnChanging(this, nameof(FilterOnLy), _wall.Filter.IsLyEnabled,
					value, $"{nameof(FilterOnLy)} Changed");
				_wall.Filter.IsLyEnabled = value;
				RaisePropertyChanged(nameof(FilterOnLy));
				// Raised so the Ly value field is enabled or disabled together with its flag. The
				// Tw and Tf setters do the same for their own fields.
				RaisePropertyChanged(nameof(CanEditLy));
				if(_isSheetPileSectionCommon && IsFirstScenario)
					((IDurabilityProject) _scenarioManager).SetCommonSheetPileSection(_wall,
						_scenarioManager.WallDisplayType);
				Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
			}
		}
		#endregion FilterOnLy
		
		#region FilterOnTw

		public bool FilterOnTw
		{
			get => _wall.Filter.IsTwEnabled;
			set
			{
				if(_wall.Filter.IsTwEnabled == value)
					return;

				DefaultChangeFactory.Current.OnChanging(this, nameof(FilterOnTw), _wall.Filter.IsTwEnabled,
					value, $"{nameof(FilterOnTw)} Changed");
				_wall.Filter.IsTwEnabled = value;
				RaisePropertyChanged(nameof(FilterOnTw));
				RaisePropertyChanged(nameof(CanEditTw));
				if(_isSheetPileSectionCommon && IsFirstScenario)
					((IDurabilityProject) _scenarioManager).SetCommonSheetPileSection(_wall,
						_scenarioManager.WallDisplayType);
				Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
			}
		}
		#endregion FilterOnTw
		
		#region FilterOnTf

		public bool FilterOnTf
		{
			get => _wall.Filter.IsTfEnabled;
			set
			{
				if(_wall.Filter.IsTfEnabled == value)
					return;

				DefaultChangeFactory.Current.OnChanging(this, nameof(FilterOnTf), _wall.Filter.IsTfEnabled,
					value, $"{nameof(FilterOnTf)} Changed");
				_wall.Filter.IsTfEnabled = value;
				RaisePropertyChanged(nameof(FilterOnTf));
				RaisePropertyChanged(nameof(CanEditTf));
				if(_isSheetPileSectionCommon && IsFirstScenario)
					((IDurabilityProject) _scenarioManager).SetCommonSheetPileSection(_wall,
						_scenarioManager.WallDisplayType);
				Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
			}
		}
		#endregion FilterOnTf

		#region FilterLy

		/// <summary>
		/// Ly is stored on the filter in centimeters to the fourth. This wraps it as a UnitsNet
		/// quantity for the conversion helpers.
		/// </summary>
		public AreaMomentOfInertia _filterLy
		{
			get { return AreaMomentOfInertia.FromCentimetersToTheFourth(_wall.Filter.Ly); }
			set { _wall.Filter.Ly = value.CentimetersToTheFourth; }
		}

		public string FilterLy
		{
			get
			{
				CheckFieldInError(nameof(FilterLy), _filterLy,
					x => x.ToCentimeters4OrInches4ByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit),
					x => x.IsNaN(), DataValueType.IMin, LanguageProvider.GetError("IMinError"));
				return _filterLy.FromCentimeters4OrInches4ByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N0", "N1");
			}
			set
			{
				// An invalid entry is flagged with the minimum-inertia error and keeps the filter as it was.
				_filterLy = SetProperty(value, _filterLy, FilterLy, nameof(FilterLy), DataValueType.IMin,
					_filterLy,
					x => x.ToCentimeters4OrInches4ByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN(),
					LanguageProvider.Get("IMinError"));

				RaisePropertyChanged(nameof(FilterLy));
				// The steps from here run whether or not SetProperty accepted the entry, so the
				// project and listeners are refreshed either way.
				if(_isSheetPileSectionCommon && IsFirstScenario)
					((IDurabilityProject) _scenarioManager).SetCommonSheetPileSection(_wall,
						_scenarioManager.WallDisplayType);
				Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
			}
		}

		#endregion FilterLy
		
		#region FilterTw

		public Length _filterTw
		{
			// Tw is stored on the filter in millimeters, as is Tf below.
			get { return Length.FromMillimeters(_wall.Filter.Tw); }
			set { _wall.Filter.Tw = value.Millimeters; }
		}

		public string FilterTw
		{
			get
			{
				CheckFieldInError(nameof(FilterTw), _filterTw,
					x => x.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, 2, 3), x => x.IsNaN(),
					DataValueType.TwMin, LanguageProvider.GetError("TwMinError"));
				return _filterTw.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "N2", "N3");
			}
			set
			{
				_filterTw = SetProperty(value, _filterTw, FilterTw, nameof(FilterTw), DataValueType.TwMin,
					_filterTw, x => x.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, 2, 3),
					x => x.IsNaN(), LanguageProvider.Get("TwMinError"));

				RaisePropertyChanged(nameof(FilterTw));
				if(_isSheetPileSectionCommon && IsFirstScenario)
					((IDurabilityProject) _scenarioManager).SetCommonSheetPileSection(_wall,
						_scenarioManager.WallDisplayType);
				Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
			}
		}
		#endregion FilterTw

		#region FilterTf

		public Length _filterTf
		{
			get { return Length.FromMillimeters(_wall.Filter.Tf); }
			set { _wall.Filter.Tf = value.Millimeters; }
		}

		public string FilterTf
		{
			get
			{
				CheckFieldInError(nameof(FilterTf), _filterTf,
					x => x.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, 2, 3), x => x.IsNaN(),
					DataValueType.TfMin, LanguageProvider.GetError("TfMinError"));
				return _filterTf.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "N2", "N3");
			}
			set
			{
				_filterTf = SetProperty(value, _filterTf, FilterTf,
					nameof(FilterTf), DataValueType.TfMin, _filterTf,
					x => x.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, 2, 3), x => x.IsNaN(),
					LanguageProvider.Get("TfMinError"));

				RaisePropertyChanged(nameof(FilterTf));
				if(_isSheetPileSectionCommon && IsFirstScenario)
					((IDurabilityProject) _scenarioManager).SetCommonSheetPileSection(_wall,
						_scenarioManager.WallDisplayType);
				Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
			}
		}

		#endregion FilterTf

		#endregion Properties

		#region Methods

		public override void ResetValues()
		{
		}

		public override void SyncWithModel()
		{
		}

		/// <summary>
		/// Refreshes the four flags and the three limit values from the wall's filter after the
		/// model has changed underneath the view.
		/// </summary>
		public override void Update()
		{
			RaisePropertyChanged(nameof(FilterOnValidSheetPiles));
			RaisePropertyChanged(nameof(FilterOnTw));
			RaisePropertyChanged(nameof(FilterOnTf));
			RaisePropertyChanged(nameof(FilterOnLy));
			
			RaisePropertyChanged(nameof(FilterTw));
			RaisePropertyChanged(nameof(FilterTf));
			RaisePropertyChanged(nameof(FilterLy));
		}

		#endregion Methods
	}
}
