/*
 * Composes the sheet pile durability tab from injected child view models and fans each lifecycle
 * call out to them. The constructor makes this tab the undo root of every child, so their changes
 * are recorded under this tab. SetProjectContext, ResetValues, SyncWithModel and Update each
 * forward to every child in the same fixed order. The tab itself owns only the personal notes of
 * the current scenario, which go through the undo change factory before being stored.
 */
using System.Linq;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Common.Enums;
using Common.Language;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.Shared;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using ViewModels.ViewModels.Shared;
using Unity;

namespace ViewModels.ViewModels.Durability.SheetPile
{
	public class SheetPileTabViewModel : HandleDataViewModel<IDurabilityScenario>, ISheetPileTabViewModel
	{
		/// <summary>
		/// Design-time constructor: only Loads is created, filled with four sample entries numbered
		/// 0 to 3; every other child stays null.
		/// </summary>
		public SheetPileTabViewModel() : base(null, RegisterToken.None)
		{
			if (IsInDesignMode)
			{
				Loads = new LoadsViewModel();
				Loads.ItemList.Add(new LoadsDataViewModel(new Loads() { Number = 0 }, Messenger));
				Loads.ItemList.Add(new LoadsDataViewModel(new Loads() { Number = 1 }, Messenger));
				Loads.ItemList.Add(new LoadsDataViewModel(new Loads() { Number = 2 }, Messenger));
				Loads.ItemList.Add(new LoadsDataViewModel(new Loads() { Number = 3 }, Messenger));
			}
		}

		[InjectionConstructor]
		public SheetPileTabViewModel(IASDParametersViewModel ASDParameters, IPartialSafetyViewModel PartialSafety, IReductionFactorsViewModel ReductionFactors, ISteelQuantitiesViewModel SteelQuantities, IServiceLifeViewModel ServiceLife, ISheetPileViewModel SheetPile, IMainSheetPilePickerViewModel sheetPilePicker, ISheetPileGeometryViewModel SheetPileGeometry, ILoadsViewModel Loads, IDrawingCutViewModel drawingCutViewModel, IResultsIndicatorViewModel ResultsIndicator, IMessenger messenger) : base(messenger, RegisterToken.All)
		{
			SheetPilePicker = sheetPilePicker;
			// The picker is registered for all message tokens here, since it is handed in already
			// built.
			SheetPilePicker.Register(RegisterToken.All);
			this.PartialSafety = PartialSafety;
			this.ReductionFactors = ReductionFactors;
			this.SteelQuantities = SteelQuantities;
			this.ServiceLife = ServiceLife;
			this.SheetPile = SheetPile;
			this.ASDParameters = ASDParameters;
			this.SheetPileGeometry = SheetPileGeometry;
			this.Loads = Loads;
			this.ResultsIndicator = ResultsIndicator;
			DrawingCutViewModel = drawingCutViewModel;
			// Each child, plus the picker's filter, gets this tab as undo root so an undo replays
			// against one shared root.
			UndoRootValue = this;
			SheetPilePicker.UndoRootValue = UndoRootValue;
			DrawingCutViewModel.UndoRootValue = UndoRootValue;
			SheetPilePicker.FilterViewModel.UndoRootValue = UndoRootValue;
			this.PartialSafety.UndoRootValue = UndoRootValue;
			this.ReductionFactors.UndoRootValue = UndoRootValue;
			this.ASDParameters.UndoRootValue = UndoRootValue;
			this.SteelQuantities.UndoRootValue = UndoRootValue;
			this.ServiceLife.UndoRootValue = UndoRootValue;
			this.SheetPile.UndoRootValue = UndoRootValue;
			this.SheetPileGeometry.UndoRootValue = UndoRootValue;
			this.Loads.UndoRootValue = UndoRootValue;
			// Only the first load entry, when present, gets the root here; entries added later are
			// not covered by this loop.
			if (this.Loads.ItemList != null && this.Loads.ItemList.Count > 0)
				this.Loads.ItemList[0].UndoRootValue = UndoRootValue;
		}

		#region Public Properties

		public IResultsIndicatorViewModel ResultsIndicator { get; set; }

		public IDrawingCutViewModel DrawingCutViewModel { get; set; }

		public IMainSheetPilePickerViewModel SheetPilePicker { get; set; }

		public ISheetPileViewModel SheetPile { get; set; }

		public IASDParametersViewModel ASDParameters { get; set; }

		public IPartialSafetyViewModel PartialSafety { get; set; }

		public IReductionFactorsViewModel ReductionFactors { get; set; }

		public ISteelQuantitiesViewModel SteelQuantities { get; set; }

		public IServiceLifeViewModel ServiceLife { get; set; }

		public ISheetPileGeometryViewModel SheetPileGeometry { get; set; }

		public ILoadsViewModel Loads { get; set; }

		#endregion

		#region Public member

		public string PersonnalNotes
		{
			get { return _scenarioManager.CurrentScenario.PersonnalNotes; }
			set
			{
				// Returning on an equal value keeps no-op edits out of the undo history.
				if (_scenarioManager.CurrentScenario.PersonnalNotes == value)
					return;

				// Recorded before the assignment so the old notes are still captured for undo.
				MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "PersonnalNotes", _scenarioManager.CurrentScenario.PersonnalNotes, value, "PersonnalNotes Changed");
				_scenarioManager.CurrentScenario.PersonnalNotes = value;

				RaisePropertyChanged(nameof(PersonnalNotes));
			}
		}
		#endregion

		#region HandleDataViewModelBase methods

		/// <summary>
		/// Specific method used to preset all of the sub view model in same time.
		/// </summary>
		public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
		{
			// The base call comes first so this tab holds the project before any child reads it.
			base.SetProjectContext(project);
			ASDParameters.SetProjectContext(project);
			PartialSafety.SetProjectContext(project);
			ReductionFactors.SetProjectContext(project);
			SteelQuantities.SetProjectContext(project);
			ServiceLife.SetProjectContext(project);
			SheetPilePicker.SetProjectContext(project);
			SheetPile.SetProjectContext(project);
			SheetPileGeometry.SetProjectContext(project);
			Loads.SetProjectContext(project);
			DrawingCutViewModel.SetProjectContext(project);
			ResultsIndicator.SetProjectContext(project);
		}

		/// <summary>
		/// Reset all properties and sub view models.
		/// </summary>
		public override void ResetValues()
		{
			// Goes through the setter, so clearing the notes is itself recorded as an undoable
			// change and raises a notification.
			PersonnalNotes = string.Empty;
			ASDParameters.ResetValues();
			PartialSafety.ResetValues();
			ReductionFactors.ResetValues();
			SteelQuantities.ResetValues();
			ServiceLife.ResetValues();
			SheetPilePicker.ResetValues();
			SheetPile.ResetValues();
			SheetPileGeometry.ResetValues();
			Loads.ResetValues();
			DrawingCutViewModel.ResetValues();
			ResultsIndicator.ResetValues();
		}

		/// <summary>
		/// Sync data with the model.
		/// </summary>
		public override void SyncWithModel()
		{
			// The tab keeps no model copy of its own; syncing is fully delegated.
			ASDParameters.SyncWithModel();
			PartialSafety.SyncWithModel();
			ReductionFactors.SyncWithModel();
			SteelQuantities.SyncWithModel();
			ServiceLife.SyncWithModel();
			SheetPilePicker.SyncWithModel();
			SheetPile.SyncWithModel();
			SheetPileGeometry.SyncWithModel();
			Loads.SyncWithModel();
			DrawingCutViewModel.SyncWithModel();
			ResultsIndicator.SyncWithModel();
		}

		/// <summary>
		/// Update Properties without clearing the others.
		/// </summary>
		public override void Update()
		{
			// ZIndex is inherited, not defined in this class, and is refreshed together with the
			// notes before the children.
			RaisePropertyChanged(nameof(ZIndex));
			RaisePropertyChanged(nameof(PersonnalNotes));
			ASDParameters.Update();
			PartialSafety.Update();
			ReductionFactors.Update();
			SteelQuantities.Update();
			ServiceLife.Update();
			SheetPilePicker.Update();
			SheetPile.Update();
			SheetPileGeometry.Update();
			Loads.Update();
			DrawingCutViewModel.Update();
			ResultsIndicator.Update();
		}

		#endregion

	}
}
