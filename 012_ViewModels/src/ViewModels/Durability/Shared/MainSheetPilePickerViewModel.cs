/*
 * A view model for the wall's MainPicker that pushes every selection change straight into the
 * ChartPicker, so both pickers hold the same choice. Changing EnableFilter records an undo entry
 * and broadcasts OnDataChangedMessage. Choosing a section has a side effect in one case: outside
 * anchor mode, when the head wall goes from no section or a U pile to a Z pile, the scenario's
 * anchors are switched to EC35. Any Eurocode case that does not accept a U pile is then reset to a
 * case 74 variant, with a footnote posted.
 */
using Business.Interfaces;
using Business.Durability.Interface;
using ViewModels.Messages;
using ViewModels.Messages.Durability;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.Charts;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using ViewModels.ViewModels.Durability.Shared;
using Business.Durability.Anchor;
using Business.Shared.Interface;
using Common.Configuration;
using Common.Enums;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;

namespace ViewModels.ViewModels.Durability.Shared
{
    public class MainSheetPilePickerViewModel : SheetPilePickerViewModel<IDurabilityViewModel>,
        IMainSheetPilePickerViewModel
    {
        #region Constructor
        public MainSheetPilePickerViewModel() { }

        [Unity.InjectionConstructor]
        public MainSheetPilePickerViewModel(IFilterSheetPileViewModel filterViewModel, IMessenger messenger,
            IDurabilityCalculationProvider calculationprovider)
            : base(filterViewModel, messenger, calculationprovider)
        {
        }
        #endregion

        #region Public Properties
        public override bool EnableFilter
        {
            get { return _wall.FilterActivated; }
            set
            {
                // An unchanged value returns early, so it adds no undo entry and sends no message.
                if (_wall.FilterActivated == value) return;

                // Called before the assignment so the undo entry captures the old value.
                DefaultChangeFactory.Current.OnChanging(this, "EnableFilter", _wall.FilterActivated, value, "EnableFilter Changed");
                _wall.FilterActivated = value;
                RaisePropertyChanged("EnableFilter");
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        public bool IsAnchorMode => ConfigurationHandler.DurabilityIsAnchorMode;

        public string SheetPileName => SelectedSheetPile == null ? "": SelectedSheetPile.Name;

        public override ISheetSection SelectedSheetPile { get => _wall.MainPicker.SheetSection; 
            set
            {

                // All four conditions must hold: a non-null Z-pile value, not anchor mode, a
                // current section that is null or a U pile, and this wall being the current
                // scenario's head wall.
                if (value != null && !IsAnchorMode
                    && (_wall.MainPicker?.SheetSection == null || _wall.MainPicker?.SheetSection.Type == SheetPileType.UPile)
                    && value.Type == SheetPileType.ZPile 
                    && _wall == _scenarioManager.CurrentScenario.HeadWall)
                {
                    // Set inside the loop so that a single footnote is sent however many anchors
                    // change.
                    bool sendNotif = false;
                    _scenarioManager.CurrentScenario.AnchorCalculationMethod = AnchorCalculationMethod.EC35;
                    _scenarioManager.CurrentScenario.Anchors.ForEach(x =>
                    {
                        // Anchors whose parameters are null are skipped.
                        var par = GetWallParameter(x); if (par == null) return;
                        // A case that has a swivel becomes Case74_Swivel, and any other case
                        // becomes Case74.
                        if (!par.EurocodeCase.AcceptUPile) { sendNotif = true; if (par.EurocodeCase.IsSwivelPresent) par.EurocodeCase.Case = EnumEurocodeAnchoringCase.Case74_Swivel; else par.EurocodeCase.Case = EnumEurocodeAnchoringCase.Case74; }
                    });
                    if (sendNotif) Messenger.Send(new global::ViewModels.Messages.Shared.FootNoteMessage("AnchorModeChangeEurocodeCase", FootNoteType.Behavior), RegisterToken.Durability);
                    // The section is assigned only after the anchors are adjusted, and the
                    // data-changed message is sent in this branch only.
                    _wall.MainPicker.SheetSection = value;
                    Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
                }
                else
                    _wall.MainPicker.SheetSection = value;
            }
        }

        /// <summary>
        /// Points the base class's picker logic at MainPicker.
        /// </summary>
        protected override ISheetPilePicker _sheetPilePicker => _wall.MainPicker;


        #endregion

        #region Protected Methods


        /// <summary>
        /// Mirrors the chart picker's copy, in the opposite direction.
        /// </summary>
        protected override void TellInstancesToCopy()
        {
            _wall.ChartPicker.DataBaseType = _wall.MainPicker.DataBaseType;
            _wall.ChartPicker.SheetSection = _wall.MainPicker.SheetSection?.CopyFrom();
            _wall.ChartPicker.SteelGrade = _wall.MainPicker.SteelGrade?.CopyFrom();

            _wall.ChartPicker.Refresh(_provider, _calculationprovider, _wall, _scenarioManager.CurrentScenario, _wall.Filter, UndoRedoViewModel.CurrentSystemUnit);
        }

        /// <summary>
        /// Main edits reach the chart picker immediately, without waiting for a confirm step.
        /// </summary>
        protected override void UpdateOtherPickers()
        {
            SetSelectedProperties();
            TellInstancesToCopy();
        }

        /// <summary>
        /// Virtual, so an override can read another wall's anchor parameters, while by default it
        /// uses HeadWallParameters.
        /// </summary>
        protected virtual IWallAnchorParameters GetWallParameter(IAnchorage anchorage)
        {
            return anchorage.HeadWallParameters;
        }
        #endregion
        #region Public Method

        public override void Update()
       {
            // IsAnchorMode and SheetPileName are computed values with no setter of their own, so
            // they are raised here.
            base.Update();
            RaisePropertyChanged("IsAnchorMode");
            RaisePropertyChanged("SheetPileName");
        }
        #endregion
    }
}
