/*
 * Edits the service life of the current durability scenario and offers it as a pick from a fixed
 * list of year values. Picking an index feeds the Duration setter, which validates the value
 * against the largest year in the wall's corrosion rate table, stores it on the scenario and
 * broadcasts a data-changed message. When the value is shared across scenarios, each change is
 * pushed to the project so every scenario gets it. Update refreshes the bindings and, when a
 * configuration provider was injected, trims the list to the table's largest year.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Business.Durability.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using Providers.Configuration;
using ViewModels.Messages;
using ViewModels.Messages.Shared;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using Unity;
using System.Collections.ObjectModel;

namespace ViewModels.ViewModels.Durability.SheetPile
{
	public class ServiceLifeViewModel : HandleDataViewModel<IDurabilityScenario>, IServiceLifeViewModel
	{
		private IConfigurationProvider _configurationprovider;

		/// <summary>
		/// Full list of selectable years; SetMaxServiceLife rebuilds it from the same values, so
		/// the two lists must stay in step.
		/// </summary>
		public ObservableCollection<int> Durations { get; set; } = new ObservableCollection<int>() { 0, 5, 10, 15, 20, 25, 30, 35, 50, 75, 100, 125, 150 };

		public ServiceLifeViewModel() : base(null, RegisterToken.None)
		{
		}

		[InjectionConstructor]
		public ServiceLifeViewModel(IConfigurationProvider configurationprovider, IMessenger messenger) : base(messenger, RegisterToken.All)
		{
			_configurationprovider = configurationprovider;
		}

		#region Private members

		/// <summary>
		/// Largest year in the wall's corrosion rate table; the table must hold at least one year,
		/// since Max on an empty sequence throws.
		/// </summary>
		private int _maxServiceLife
		{
			get
			{
				return _wall.CorrosionRates.Table.Years.Max();
			}
		}
		#endregion

		public DialogResult DialogResult { get; set; }

		private int _selectedDurationIndex { get; set; }

		public int SelectedDurationIndex
		{
			get
			{
				return _selectedDurationIndex;
			}

			set
			{
				_selectedDurationIndex = value;
				RaisePropertyChanged(nameof(SelectedDurationIndex));

				// An index of -1 or past the end is only stored, without touching Duration. After
				// a valid pick the backing index ends at -1, because the Duration setter clears
				// it.
				if (SelectedDurationIndex > -1 && SelectedDurationIndex < Durations.Count)
					Duration = Durations[SelectedDurationIndex].FromInt();
			}
		}

		/// <summary>
		/// Predicate handed to the field checks alongside the service life error text. int.MaxValue
		/// is the value SetProperty is given in the Duration setter, so it is caught here. With a
		/// table max of 100, 125 is flagged and 100 passes.
		/// </summary>
		private bool CheckDuration(int duration)
		{
			return duration == int.MaxValue || duration > _maxServiceLife;
		}

		public string Duration
		{
			get
			{
				// Re-runs the error check on every read so the error state follows the stored
				// value.
				CheckFieldInError(nameof(Duration), _scenarioManager.CurrentScenario.ServiceLife, x => x.ToInt(), x => CheckDuration(x), DataValueType.ServiceLife, LanguageProvider.GetError("ServiceLifeError"));
				return _scenarioManager.CurrentScenario.ServiceLife.FromInt();
			}
			set
			{
				_scenarioManager.CurrentScenario.ServiceLife = SetProperty(value, _scenarioManager.CurrentScenario.ServiceLife, Duration, nameof(Duration),
					DataValueType.ServiceLife, int.MaxValue, x => x.ToInt(), x => CheckDuration(x), string.Format(LanguageProvider.GetError("ServiceLifeError"), _maxServiceLife));
				RaisePropertyChanged(nameof(Duration));
				// A typed value may not be in the list, so the list selection is dropped.
				_selectedDurationIndex = -1;

				if (IsCommon)
					(_scenarioManager as IDurabilityProject).SetCommonServiceLife(_scenarioManager.CurrentScenario.ServiceLife);

				// Only recipients of type IDurabilityViewModel get the message.
				Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
			}
		}

		public bool IsCommon
		{
			get
			{
				return (_scenarioManager as IDurabilityProject).IsServiceLifeCommon;
			}
			set
			{
				if (value == (_scenarioManager as IDurabilityProject).IsServiceLifeCommon)
					return;

				if (value && _scenarioManager.Scenarios.Count > 1)
				{
					// DialogResult is read right after Send, so the dialog's handler must set it
					// before Send returns.
					Messenger.Send(new OnConfirmationDialogMessage(this, LanguageProvider.Get("AskPinValue"), false, null));

					if (DialogResult == DialogResult.No || DialogResult == DialogResult.Cancel)
						return;
				}

				(_scenarioManager as IDurabilityProject).IsServiceLifeCommon = value;

				// Turning sharing on copies the current scenario's value to the project.
				if (IsCommon)
					(_scenarioManager as IDurabilityProject).SetCommonServiceLife(_scenarioManager.CurrentScenario.ServiceLife);
			}
		}

		public bool IsFirstScenario
		{
			get
			{
				return _scenarioManager?.CurrentScenario != null
					&& _scenarioManager.Scenarios != null
					&& _scenarioManager.Scenarios.Count > 0
					&& _scenarioManager.Scenarios[0] == _scenarioManager.CurrentScenario;
			}
		}

		public bool CanEdit
		{
			get
			{
				// The first scenario stays editable; the others are locked while the value is
				// shared.
				return IsFirstScenario || !IsCommon;
			}
		}

		public bool ServiceLifeNull 
		{
			get 
			{
				return _scenarioManager.CurrentScenario.ServiceLife == 0;
			}
		}

		/// <summary>
		/// Keeps only the years not above max; with max 40 the list becomes 0 to 35. A larger
		/// stored value is clamped to the last kept year, 35, written straight to the scenario, so
		/// no message is sent and no sharing sync runs.
		/// </summary>
		public void SetMaxServiceLife(int max)
		{
			Durations.Clear();

			foreach (var i in new List<int>() { 0, 5, 10, 15, 20, 25, 30, 35, 50, 75, 100, 125, 150 })
			{
				if (i <= max)
					Durations.Add(i);
			}

			if (_scenarioManager.CurrentScenario.ServiceLife > max)
				_scenarioManager.CurrentScenario.ServiceLife = Durations[Durations.Count - 1];

			RaisePropertyChanged(nameof(Durations));
			RaisePropertyChanged(nameof(SelectedDurationIndex));
		}

		#region HandleDataViewModelBase methods

		public override void ResetValues()
		{
		}

		public override void SyncWithModel()
		{
		}

		public override void Update()
		{
			RaisePropertyChanged(nameof(SelectedDurationIndex));
			RaisePropertyChanged(nameof(Duration));
			RaisePropertyChanged(nameof(IsCommon));
			RaisePropertyChanged(nameof(CanEdit));
			RaisePropertyChanged(nameof(IsFirstScenario));

			// Only the injection constructor sets the provider, so the design-time instance never
			// trims the list.
			if (_configurationprovider != null)
				SetMaxServiceLife(_maxServiceLife);
		}

		#endregion

	}
}
