/*
 * Edits the wall length and the sheet pile length stored in the wall's steel quantities, shown in
 * metres or feet according to the current unit system. Each setter validates the text, writes
 * metres back to the model, copies the quantities to the project when they are shared across
 * scenarios, and broadcasts a data-changed message. The total steel weight is shown read-only in
 * tons or short tons. Warnings flag a sheet pile length that is too long against the maximum
 * recommended or too short against the bottom load.
 */
using Business.Durability.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using UnitsNet;
using UnitsNet.Units;
using ViewModels.Messages;
using ViewModels.Messages.Shared;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using Unity;

namespace ViewModels.ViewModels.Durability.SheetPile
{
	public class SteelQuantitiesViewModel : HandleConversionViewModel<IDurabilityScenario>, ISteelQuantitiesViewModel
	{
		/// <summary>
		/// Parameterless constructor passes a null messenger but still registers for all tokens.
		/// </summary>
		public SteelQuantitiesViewModel() : base(messenger: null, registerToken: RegisterToken.All)
		{
		}

		[InjectionConstructor]
		public SteelQuantitiesViewModel(IMessenger messenger) : base(messenger, RegisterToken.All)
		{
		}

		#region Private members

		/// <summary>
		/// Converts between the model's raw metres and a typed length so unit conversion happens in
		/// one place.
		/// </summary>
		private Length _wLength
		{
			get
			{
				return UnitsNet.Length.FromMeters(_wall.SteelQuantities.LWall);
			}

			set
			{
				_wall.SteelQuantities.LWall = value.Meters;
			}
		}

		#endregion

		#region Public members

		public string WLength
		{
			get
			{
				// A value that converts to NaN is flagged with the wall length error; the text is
				// formatted as N1 in either unit system.
				CheckFieldInError(nameof(WLength), _wLength, x => x.ToMetersOrFeet(CurrentSystemUnit), x => x.IsNaN(), DataValueType.WallLength, LanguageProvider.GetError("WallLengthError"));
				return _wLength.FromMetersOrFeet(CurrentSystemUnit, "N1", "N1");
			}
			set
			{
				// The current length is passed as the fallback value to SetProperty.
				_wLength = SetProperty(value, _wLength, WLength, nameof(WLength),
					DataValueType.WallLength, _wLength, x => x.ToMetersOrFeet(CurrentSystemUnit), x => x.IsNaN(), LanguageProvider.GetError("WallLengthError"));
				RaisePropertyChanged(nameof(WLength));

				if (IsCommon)
					(_scenarioManager as IDurabilityProject).SetCommonSteelQuantities(_wall.SteelQuantities, _scenarioManager.WallDisplayType);

				Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
			}
		}

		private UnitsNet.Mass _steelWeight
		{
			get
			{
				// The model's total steel quantity is read as kilograms.
				return UnitsNet.Mass.FromKilograms(_wall.TotalSteelQuantity);
			}
		}

		public string SteelWeight
		{
			get
			{
				return _steelWeight.FromTonOrShortTon(CurrentSystemUnit);
			}
		}

		private Length _sspLength
		{
			get
			{
				return UnitsNet.Length.FromMeters(_wall.SteelQuantities.LSsp);
			}

			set
			{
				_wall.SteelQuantities.LSsp = value.Meters;
			}
		}

		public string SSPLength
		{
			get
			{
				CheckFieldInError(nameof(SSPLength), _sspLength, x => x.ToMetersOrFeet(CurrentSystemUnit), x => x.IsNaN(), DataValueType.SSPLength, LanguageProvider.GetError("SSPLengthError"));
				// Two decimals either way, formatted as N2 or F2 depending on the unit system.
				return _sspLength.FromMetersOrFeet(CurrentSystemUnit, "N2", "F2");
			}
			set
			{
				_sspLength = SetProperty(value, _sspLength, SSPLength, nameof(SSPLength),
					DataValueType.SSPLength, _sspLength, x => x.ToMetersOrFeet(CurrentSystemUnit), x => x.IsNaN(), LanguageProvider.GetError("SSPLengthError"));
				RaisePropertyChanged(nameof(SSPLength));
				// The warning depends on the sheet pile length, so it is refreshed with it.
				RaisePropertyChanged(nameof(WarningSSp));

				if (IsCommon)
					(_scenarioManager as IDurabilityProject).SetCommonSteelQuantities(_wall.SteelQuantities, _scenarioManager.WallDisplayType);

				Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
			}
		}

		public bool IsCommon
		{
			get
			{
				return (_scenarioManager as IDurabilityProject).IsSteelQuantitiesCommon;
			}
			set
			{
				if (value == (_scenarioManager as IDurabilityProject).IsSteelQuantitiesCommon)
					return;

				if (value && _scenarioManager.Scenarios.Count > 1)
				{
					// DialogResult is read straight after Send, so the dialog's handler must set
					// it before Send returns.
					Messenger.Send(new OnConfirmationDialogMessage(this, LanguageProvider.Get("AskPinValue"), false, null));

					if (DialogResult == DialogResult.No || DialogResult == DialogResult.Cancel)
						return;
				}

				(_scenarioManager as IDurabilityProject).IsSteelQuantitiesCommon = value;

				if (IsCommon)
					(_scenarioManager as IDurabilityProject).SetCommonSteelQuantities(_wall.SteelQuantities, _scenarioManager.WallDisplayType);
			}
		}

		public DialogResult DialogResult { get; set; }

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
				// The first scenario stays editable; the others are locked while quantities are
				// shared.
				return IsFirstScenario || !IsCommon;
			}
		}

		public bool WarningSSp
		{
			get
			{
				return _wall.IsLengthTooLongComparedToMaxRecommended || (_wall.IsLengthTooShortComparedToBottomLoad);
			}
		}

		public string WarningSSPMessage
		{
			get
			{
				// Returns resource keys, not translated text. The too-long check comes first, so
				// it wins when both flags are set.
				if (_wall.IsLengthTooLongComparedToMaxRecommended)
					return "WarningSSPTooLongRecommended";
				if (_wall.IsLengthTooShortComparedToBottomLoad)
					return "WarningSSPTooShortComparedToLoads";

				return string.Empty;
			}
		}
		#endregion

		#region HandleDataViewModelBase methods

		public override void ResetValues()
		{
		}

		public override void SyncWithModel()
		{
		}

		public override void Update()
		{
			// Refreshes every bound property, including both warnings, so the view follows a
			// change of scenario or unit system.
			RaisePropertyChanged(nameof(WLength));
			RaisePropertyChanged(nameof(SSPLength));
			RaisePropertyChanged(nameof(SteelWeight));
			RaisePropertyChanged(nameof(IsCommon));
			RaisePropertyChanged(nameof(CanEdit));
			RaisePropertyChanged(nameof(IsFirstScenario));
			RaisePropertyChanged(nameof(WarningSSp));
			RaisePropertyChanged(nameof(WarningSSPMessage));
		}

		#endregion

	}
}
