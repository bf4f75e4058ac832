/*
 * Drives the anchor tab of a durability scenario. It wraps each anchorage of the current scenario
 * in an AnchorageViewModel, tracks which one is selected, and exposes the flags and texts that
 * decide which inputs and results the views show for the chosen calculation methods. Most state
 * lives in the scenario reached through _scenarioManager, so the selected index, the top levels
 * and the anchor calculation method are read and written there rather than in fields.
 * SetProjectContext must run before those scenario-backed members are read, and ResetValues or
 * SyncWithModel builds the Anchors collection that the looping members walk. Edits go to one undo
 * root shared with the child view models, changes go out as OnAnchorDataChangedMessage, and
 * computed results arrive through SaveResults and are attached to the matching anchors by number.
 */
using System.Windows.Input;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Common.Configuration;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using Common.Logging;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using ViewModels.Messages;
using ViewModels.Messages.Durability;
using ViewModels.Messages.Shared;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.Anchor.Data;
using ViewModels.ViewModels.Durability.Anchor.Results;
using ViewModels.ViewModels.Durability.Shared;
using Kernel.Durability.Anchoring.Shared.Interfaces;
using Kernel.Durability.Anchoring.Eccentric.SheetPileChecks.Interfaces;
using Unity;
using Application_.Calculators;
using System.Windows;
using System;

namespace ViewModels.ViewModels.Durability.Anchor
{
    using Application_;
    using Providers.Calculation;
    using System.Collections.Generic;
    using ViewModels;
    using ViewModels.Durability.Anchor.AnchorAndBolt;
    using ViewModels.Durability.Anchor.SheetPilesAndPlates;
    using ViewModels.Durability.SheetPile.Interfaces;
    using ViewModels.Shared;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.IO;
    using System.Windows.Media.Imaging;
    using UnitsNet;

    /// <summary>
    /// ViewModel to define anchor tab
    /// </summary>
    public class AnchorTabViewModel : HandleConversionViewModel<IDurabilityScenario>, IAnchorTabViewModel, IHandleValidationDialog
    {
        #region readonly

        /// <summary>
        /// Range checkers handed unchanged to every AnchorageViewModel built in
        /// CreateNewAnchorLevel and SyncWithModel; this class never calls them itself.
        /// </summary>
        private readonly ITaIntervalValidityCalculator _taIntervalValidityCalculator;
        private readonly IHaIntervalValidityCalculator _haIntervalValidityCalculator;
        private readonly IBaIntervalValidityCalculator _baIntervalValidityCalculator;

        #endregion
        #region Field

        /// <summary>
        /// Starts on the anchor sub tab; false means the sheet piles and plates sub tab is showing.
        /// </summary>
        private bool _isAnchorSubTabSelected = true;
        /// <summary>
        /// The nut, plate and swivel picture dialogs are opened through OnOpenDialogMessage by the
        /// Show*Image commands and closed together in CloseHelpPopups.
        /// </summary>
        private INutImageViewModel _nutImageViewModel;
        /// <summary>
        /// Never shown by this class directly; it is passed into each AnchorageResultViewModel
        /// built in AssignResults.
        /// </summary>
        private ILoadsImageViewModel _loadsImageViewModel;
        private IPlateImageViewModel _plateImageViewModel;
        private ISwivelImageViewModel _swivelImageViewModel;
        /// <summary>
        /// Used when the anchor calculation method changes to recompute each anchor's recommended
        /// anchorage, and passed to every AnchorageViewModel.
        /// </summary>
        private IAnchorCalculationProvider _anchorCalculationProvider;
        /// <summary>
        /// Last anchorage results received by SaveResults, kept so AssignResults can reattach them
        /// after SyncWithModel rebuilds the anchor view models; null until results first arrive.
        /// </summary>
        List<IAnchorageCheck> _anchorageResults;
        /// <summary>
        /// Load results from the same message; they are only matched against head wall loads when
        /// the anchor method is Eccentric.
        /// </summary>
        List<IEccentricSheetPileAtSomePointCheck> _loadResults;
        #endregion
        /// <summary>
        /// Passes no messenger to the base and, only in design mode, fills Anchors with one
        /// placeholder anchor selected at index 0.
        /// </summary>
        public AnchorTabViewModel() : base(null, RegisterToken.None)
        {
            if (IsInDesignMode)
            {
                Anchors = new ObservableCollection<IAnchorageViewModel>();
                Anchors.Add(new AnchorageViewModel());
                _selectedIndexAnchor = 0;
            }
        }
        /// <summary>
        /// Constructor used by the Unity container; the children arrive ready-made and the scenario
        /// manager is supplied later through SetProjectContext.
        /// </summary>
        [InjectionConstructor]
        public AnchorTabViewModel(IPartialSafetyViewModel anchorSafetyFactorViewModel,
            IAnchorSfFactorsViewModel anchorSfFactorsViewModel,
            IAnchorCreationWizardViewModel anchorCreationWizard,
            IAnchorDrawingCutViewModel drawingCut,
            IAnchorCalculationProvider anchorCalculationProvider,
            IMessenger messenger,
            IHeadWallAnchorageItemsViewModel headWallItems,
            IAnchorWallAnchorageItemsViewModel anchorWallItems,
            INutImageViewModel nutImageViewModel,
            ILoadsImageViewModel loadsImageViewModel,
            IPlateImageViewModel plateImageViewModel,
            ISwivelImageViewModel swivelImageViewModel,
            ITaIntervalValidityCalculator taIntervalValidityCalculator,
            IHaIntervalValidityCalculator haIntervalValidityCalculator,
            IBaIntervalValidityCalculator baIntervalValidityCalculator
            ) : base(messenger, RegisterToken.Durability)
        {
            // Children must be assigned before the undo root is copied into them below, or those
            // calls would reach null properties.
            AnchorCreationWizard = anchorCreationWizard;
            DrawingCutViewModel = drawingCut;
            AnchorSafetyFactorViewModel = anchorSafetyFactorViewModel;
            _anchorCalculationProvider = anchorCalculationProvider;
            AnchorSfFactorsViewModel = anchorSfFactorsViewModel;
            AnchorWallItems = anchorWallItems;
            HeadWallItems = headWallItems;
            _nutImageViewModel = nutImageViewModel;
            _loadsImageViewModel = loadsImageViewModel;
            _plateImageViewModel = plateImageViewModel;
            _swivelImageViewModel = swivelImageViewModel;
            // Making this object the undo root and giving the same root to each child puts all
            // their edits in one undo history; anchors created later receive it too.
            UndoRootValue = this;
            AnchorWallItems.UndoRootValue = UndoRootValue;
            HeadWallItems.UndoRootValue = UndoRootValue;
            AnchorSafetyFactorViewModel.UndoRootValue = UndoRootValue;
            AnchorSfFactorsViewModel.UndoRootValue = UndoRootValue;

            _taIntervalValidityCalculator = taIntervalValidityCalculator;
            _haIntervalValidityCalculator = haIntervalValidityCalculator;
            _baIntervalValidityCalculator = baIntervalValidityCalculator;

            // Traduction in real time
            Messenger.Register<OnChangeLanguageMessage>(this, x => ChangeLanguage());

        }



        #region Commands
        /// <summary>
        /// Each command is built on first read and then cached, so bindings always get the same
        /// instance; the Window argument becomes the owner of the dialog that is opened.
        /// </summary>
        ICommand _showSwivelImageCommand;
        public ICommand ShowSwivelImageCommand
        {
            get
            {
                return _showSwivelImageCommand ?? 
                    (_showSwivelImageCommand = new RelayCommand<Window>(x => ShowSwivelImage(x)));
            }
        }

        ICommand _showPlateImageCommand;
        public ICommand ShowPlateImageCommand
        {
            get
            {
                return _showPlateImageCommand ?? 
                    (_showPlateImageCommand = new RelayCommand<Window>(x => ShowPlateImage(x)));
            }
        }


        ICommand _showNutImageCommand;
        public ICommand ShowNutImageCommand
        {
            get
            {
                return _showNutImageCommand ?? 
                    (_showNutImageCommand = new RelayCommand<Window>(x => ShowNutImage(x)));
            }
        }

        ICommand _editAnchorageCommand;
        /// <summary>
        /// Edit the selected anchorage command
        /// </summary>
        public ICommand EditAnchorageCommand
        {
            get
            {
                return _editAnchorageCommand ?? 
                    (_editAnchorageCommand = new RelayCommand<Window>(x => EditAnchorage(x)));
            }
        }

        ICommand _addLineCommand;

        public ICommand AddLineCommand
        {
            get
            {
                return _addLineCommand ?? 
                    (_addLineCommand = new RelayCommand<Window>(x => AddLine(x)));
            }
        }

        ICommand _removeLineCommand;
        /// <summary>
        ///  Remove an anchor level from list command
        /// </summary>
        public ICommand RemoveLineCommand
        {
            get
            {
                // The parameter is the anchor's 1-based number, not a list position; RemoveLine
                // subtracts one to find it.
                return _removeLineCommand ?? 
                    (_removeLineCommand = new RelayCommand<int>(x => RemoveLine(x)));
            }
        }

        public bool IsCommonWithBack
        {
            // Reading this property also applies the edit lock on the back plate nut: when the
            // shared flag is true its design value cannot be edited. Update raises this property,
            // so each refresh reapplies the lock.
            get
            {
                bool value = (_scenarioManager as IDurabilityProject).IsCommonCurrentAnchorFixationContextFrontPlateNutValue_With_BoltContextBackPlateNutValue;

                if (SelectedAnchor?.BoltContext?.BackPlate?.Nut != null)
                {
                    SelectedAnchor.BoltContext.BackPlate.Nut.DsgCanBeEdited = !value;
                }

                return value;
            }

            // Writes the flag to the project and applies the same lock at once, so the back nut
            // field changes without waiting for Update.
            set
            {
                (_scenarioManager as IDurabilityProject).IsCommonCurrentAnchorFixationContextFrontPlateNutValue_With_BoltContextBackPlateNutValue = value;

                if (SelectedAnchor?.BoltContext?.BackPlate?.Nut != null)
                {
                    SelectedAnchor.BoltContext.BackPlate.Nut.DsgCanBeEdited = !value;
                }
            }
        }

        /// <summary>
        /// Flag to know if we are on first sub tab or not
        /// </summary>
        public bool IsAnchorSubTabSelected
        {
            get
            {
                return _isAnchorSubTabSelected;
            }
            set
            {
                // Equal values return early, so a no-op produces no undo entry and no Update.
                if (_isAnchorSubTabSelected == value)
                {
                    return;
                }

                // The old and new values go to the undo recorder before the field changes, so
                // undoing restores the previous sub tab.
                DefaultChangeFactory.Current.OnChanging(this, "IsAnchorSubTabSelected",
                    IsAnchorSubTabSelected, value,
                    "IsAnchorSubTabSelected Changed");
                _isAnchorSubTabSelected = value;
                // Update re-raises every dependent notice, this property included.
                Update();
            }
        }

        private ICommand _changeToAnchorSubTabCommand;

        /// <summary>
        /// Method to go to sub tab corresponding to first tab
        /// </summary>
        public ICommand ChangeToAnchorSubTabCommand
        {
            get
            {
                return _changeToAnchorSubTabCommand ?? (_changeToAnchorSubTabCommand = new RelayCommand(() =>
                {
                    // This raise also fires when the setter returned early, so the view is
                    // resynced even if that tab was already selected.
                    IsAnchorSubTabSelected = true;
                    RaisePropertyChanged(nameof(IsAnchorSubTabSelected));
                }));
            }
        }

        private ICommand _changeToSheetPilesAndPlatesSubTabCommand;

        /// <summary>
        /// Method to go to sub tab corresponding to second tab
        /// </summary>
        public ICommand ChangeToSheetPilesAndPlatesSubTabCommand
        {
            get
            {
                return _changeToSheetPilesAndPlatesSubTabCommand ?? (_changeToSheetPilesAndPlatesSubTabCommand = new RelayCommand(() =>
                {
                    IsAnchorSubTabSelected = false;
                    RaisePropertyChanged(nameof(IsAnchorSubTabSelected));
                }));
            }
        }

        #endregion
        #region Anchor tab

        /// <summary>
        /// Anchor Safety factor associated to this anchor tab
        /// </summary>
        public IAnchorSfFactorsViewModel AnchorSfFactorsViewModel { get; set; }

        /// <summary>
        /// Anchor creation wizard associated to this anchor tab
        /// </summary>
        public IAnchorCreationWizardViewModel AnchorCreationWizard { get; set; }

        /// <summary>
        /// Anchor drawing view model associated to this anchor tab
        /// </summary>
        public IAnchorDrawingCutViewModel DrawingCutViewModel { get; set; }

        /// <summary>
        /// Anchor safety factor associated to this anchor tab
        /// </summary>
        public IPartialSafetyViewModel AnchorSafetyFactorViewModel { get; set; }
        #endregion
        #region Sheet pile and plate tab

        /// <summary>
        /// Influenced items associated to this tab
        /// </summary>
        public IAnchorageItemsViewModel HeadWallItems { get; set; }

        /// <summary>
        /// Anchor items associated to this anchor tab
        /// </summary>
        public IAnchorageItemsViewModel AnchorWallItems { get; set; }

        #endregion

        /// <summary>
        /// Flag to know if method is eurocode or anchor eurocode
        /// </summary>
        public bool IsMethodEurocodeOrAnchorEurocode
        {
            get
            {
                return IsMethodEurocode || _scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.EC3;
            }
        }

        /// <summary>
        /// Flag to know if method is eurocode
        /// </summary>
        public bool IsMethodEurocode
        {
            get
            {
                return _scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.EC3;
            }
        }

        /// <summary>
        /// Show anchor type or bolt 
        /// </summary>
        public bool ShowAnchorOrBoltChoice
        {
            get
            {
                // An anchor without a bolt has nothing to choose between, so the choice appears
                // only when a selected anchor has HasBolt set.
                return SelectedAnchor != null && SelectedAnchor.HasBolt;
            }
        }

        /// <summary>
        /// Flag to know if we are in anchor mode or bracing
        /// </summary>
        public bool IsAnchorMode
        {
            get
            {
                // Read from configuration on each access, not from the scenario.
                return ConfigurationHandler.DurabilityIsAnchorMode;
            }
        }

        /// <summary>
        /// Flag to determine if Anchor Calculation Method is eccentric
        /// </summary>
        public bool IsAnchorEccentric
        {
            get
            {
                return AnchorCalculationMethod == AnchorCalculationMethod.Eccentric;
            }
        }

        /// <summary>
        /// Flag to determine if Anchor Calculation Method is Eurocode
        /// </summary>
        public bool IsAnchorEurocode
        {
            get
            {
                // Needs both the anchor method EC35 and the scenario method EC3.
                return AnchorCalculationMethod == AnchorCalculationMethod.EC35 &&
                    _scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.EC3;
            }
        }

        /// <summary>
        /// Flag to determine if calculation method is ASD
        /// </summary>
        public bool IsASD
        {
            get
            {
                return _scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.ASD;
            }
        }

        /// <summary>
        /// Show ASD results
        /// </summary>
        public bool ShowASdResults
        {
            get
            {
                // ASD result panels appear only when the selected anchor's results ask for a
                // waling result on either wall; no selection or no results gives false.
                if (SelectedAnchor?.AnchorageResults != null)
                {
                    return SelectedAnchor.AnchorageResults.AnchorWallWalingResultNeeded
                        || SelectedAnchor.AnchorageResults.HeadWallWalingResultNeeded;
                }

                return false;
            }
        }

        public bool IsEccentricModeActivated
        {
            // In anchor mode this is always true. Otherwise it needs a head wall section that
            // allows eccentric anchors and every anchor, plus its bolt when it has one, fixed with
            // an ASDO anchor; a single anchor of another type or with no fixation gives false.
            // With no anchors the loop is skipped and the answer is true once the section check
            // passes.
            get
            {
                if (IsAnchorMode)
                {
                    return true;
                }

                if (_scenarioManager.CurrentScenario.HeadWall?.MainPicker?.SheetSection == null
                    || !_scenarioManager.CurrentScenario.HeadWall.MainPicker.SheetSection.IsEccentricAnchorPossible)
                {
                    return false;
                }

                foreach (var item in Anchors)
                {
                    if (item?.AnchorContext?.AnchorFixationContext?.AnchorFixation == null
                       || item.AnchorContext.AnchorFixationContext.AnchorFixation.AnchorType != AnchorType.ASDO)
                    {
                        return false;
                    }

                    if (item.HasBolt)
                    {
                        if (item?.BoltContext?.AnchorFixationContext?.AnchorFixation == null
                           || item.BoltContext.AnchorFixationContext.AnchorFixation.AnchorType != AnchorType.ASDO)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Show reduction factor
        /// </summary>
        public bool ShowReductionFactor
        {
            get
            {
                // Needs anchor mode, the Eurocode anchor method and a head wall section that is
                // not a Z pile; a missing section gives false.
                return IsAnchorMode &&
                    IsAnchorEurocode &&
                    _scenarioManager.CurrentScenario.HeadWall.MainPicker.SheetSection != null &&
                    _scenarioManager.CurrentScenario.HeadWall.MainPicker.SheetSection.Type != SheetPileType.ZPile;
            }
        }

        /// <summary>
        /// Show anchor reduction factor
        /// </summary>
        public bool ShowAnchorReductionFactor
        {
            get
            {
                // Same test as ShowReductionFactor, applied to the anchor wall section.
                return IsAnchorMode &&
                    IsAnchorEurocode &&
                    _scenarioManager.CurrentScenario.AnchorWall.MainPicker.SheetSection != null &&
                    _scenarioManager.CurrentScenario.AnchorWall.MainPicker.SheetSection.Type != SheetPileType.ZPile;
            }
        }

        /// <summary>
        /// Show load list
        /// </summary>
        public bool ShowLoadList
        {
            get
            {
                // The load list exists only for the eccentric anchor method.
                return IsAnchorEccentric;
            }
        }

        /// <summary>
        /// DialogFileName and DialogResult come from IHandleValidationDialog; DialogResult is read
        /// by the AnchorCalculationMethod setter right after it sends its confirmation message.
        /// </summary>
        public string DialogFileName { get; set; }

        public DialogResult DialogResult { get; set; }

        #region Z Top

        /// <summary>
        /// Z top anchor wall field.
        /// </summary>
        protected Length _zTopAnchorWall
        {
            // Wraps the scenario's anchor wall top level, stored in meters, as a Length, so the
            // scenario holds the only copy of the value.
            get
            {
                return Length.FromMeters(_scenarioManager.CurrentScenario.AnchorWall.Geometry.ZTopSheetPile);
            }
            set
            {
                _scenarioManager.CurrentScenario.AnchorWall.Geometry.ZTopSheetPile = value.Meters;
            }
        }

        /// <summary>
        /// Z top anchor wall in meters or feet.
        /// </summary>
        public string ZTopAnchorWall
        {
            get
            {
                // Checks the stored level with the same converter and NaN test used for input
                // before formatting it for the current unit system.
                CheckFieldInError(nameof(ZTopAnchorWall), _zTopAnchorWall,
                    x => x.ToMetersOrFeet(CurrentSystemUnit, 2, int.MaxValue),
                    x => x.IsNaN(), DataValueType.Z);
                return _zTopAnchorWall.FromMetersOrFeet(CurrentSystemUnit, "N2", "F2");
            }

            // SetProperty receives the typed text, the current level and its display text, and the
            // same converter and NaN test as the getter, so entry and display follow one rule.
            set
            {
                // A rejected entry keeps the level as it was (UnitsNet holds no NaN).
                _zTopAnchorWall = SetProperty(
                        value,
                        _zTopAnchorWall, ZTopAnchorWall,
                        nameof(ZTopAnchorWall),
                        DataValueType.Z,
                        _zTopAnchorWall,
                        x => x.ToMetersOrFeet(CurrentSystemUnit, 2, int.MaxValue),
                        x => x.IsNaN());

                // Raised after every entry so the box shows the value actually kept.
                RaisePropertyChanged(nameof(ZTopAnchorWall));

                // The typed Send delivers only to recipients that are IDurabilityViewModel,
                // telling them anchor data has changed.
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        /// <summary>
        /// Z top MainWall field.
        /// </summary>
        protected Length _zTopMainWall
        {
            // Wraps the scenario's head wall top level the same way the anchor wall level is
            // wrapped above.
            get
            {
                return Length.FromMeters(_scenarioManager.CurrentScenario.HeadWall.Geometry.ZTopSheetPile);
            }
            set
            {
                _scenarioManager.CurrentScenario.HeadWall.Geometry.ZTopSheetPile = value.Meters;
            }
        }

        /// <summary>
        /// Z top MainWall in meters or feet.
        /// </summary>
        public string ZTopMainWall
        {
            get
            {
                CheckFieldInError(nameof(ZTopMainWall), _zTopMainWall,
                    x => x.ToMetersOrFeet(CurrentSystemUnit, 2, int.MaxValue),
                    x => x.IsNaN(), DataValueType.Z);
                return _zTopMainWall.FromMetersOrFeet(CurrentSystemUnit, "N2", "F2");
            }

            set
            {
                // Same flow as ZTopAnchorWall, applied to the head wall top level.
                _zTopMainWall = SetProperty(
                        value,
                        _zTopMainWall, ZTopMainWall,
                        nameof(ZTopMainWall),
                        DataValueType.Z,
                        _zTopMainWall,
                        x => x.ToMetersOrFeet(CurrentSystemUnit, 2, int.MaxValue),
                        x => x.IsNaN());

                RaisePropertyChanged(nameof(ZTopMainWall));

                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        /// <summary>
        /// Allow to give information on calculation method
        /// </summary>
        public AnchorCalculationMethod AnchorCalculationMethod
        {
            // Stored on the scenario, so every method check in this class reads the same value.
            get
            {
                return _scenarioManager.CurrentScenario.AnchorCalculationMethod;
            }

            // Changing the method resets plate choices to the recommended anchorage once the user
            // confirms. Cancel restores the previous method, so the data-changed notice is not
            // sent and the anchor counts are left as they were.
            set
            {
                // No change means no dialog and no data-changed message.
                if (_scenarioManager.CurrentScenario.AnchorCalculationMethod == value)
                {
                    return;
                }

                // Kept so a cancelled confirmation can put the old method back.
                var previousMethod = _scenarioManager.CurrentScenario.AnchorCalculationMethod;
                // The new method is stored before asking, so the recommended anchorage computed
                // after Yes already uses it.
                _scenarioManager.CurrentScenario.AnchorCalculationMethod = value;

                // With no anchors nothing is reset: the new method is kept and only the
                // data-changed message goes out.
                if (_scenarioManager.CurrentScenario.Anchors.Count > 0)
                {
                    // DialogResult is read right after this send and the value it holds then
                    // chooses the branch. An answer other than Yes or Cancel keeps the new method
                    // and skips the plate reset, but the anchor count loop below still runs.
                    Messenger.Send(new OnConfirmationDialogMessage(this, LanguageProvider.Get("AskResetAllPlates"), true));

                    if (DialogResult == DialogResult.Yes)
                    {
                        // Update runs first, corroding the sheet piles for the selected anchor and
                        // refreshing the flags, then each anchor gets its recommended anchorage
                        // for the new method.
                        Update();

                        foreach (var item in _scenarioManager.CurrentScenario.Anchors)
                        {
                            _anchorCalculationProvider.GetRecommandedAnchorage(_scenarioManager.CurrentScenario, item);
                        }
                    }
                    else if (DialogResult == DialogResult.Cancel)
                    {
                        _scenarioManager.CurrentScenario.AnchorCalculationMethod = previousMethod;
                        // Raised so the bound selector returns to the restored method.
                        RaisePropertyChanged(nameof(AnchorCalculationMethod));
                        return;
                    }

                    // Example: switching to Eccentric with an anchor whose head wall eccentric
                    // case holds 3 sets its NumberOfAnchor to 3; switching to any other method
                    // sets it to 1.
                    foreach (var item in _scenarioManager.CurrentScenario.Anchors)
                    {
                        if (_scenarioManager.CurrentScenario.AnchorCalculationMethod == AnchorCalculationMethod.Eccentric)
                        {
                            item.NumberOfAnchor = item.HeadWallParameters.EccentricCase.NumberOfAnchor;
                        }
                        else
                        {
                            item.NumberOfAnchor = 1;
                        }
                    }
                }

                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        /// <summary>
        /// Return synchronize tooltip from context
        /// </summary>
        public string SynchronizeToolTip
        {
            get
            {
                // Only EC35 offers optimized values; every other method synchronizes with
                // recommended ones.
                if (_scenarioManager.CurrentScenario.AnchorCalculationMethod != AnchorCalculationMethod.EC35)
                {
                    return LanguageProvider.Get("SynchronizeWithRecommandedValues");
                }

                return LanguageProvider.Get("SynchronizeWithOptimizedValues");
            }
        }

        /// <summary>
        /// Allow to know if anchor fixation type is torrevan 
        /// </summary>
        public bool IsTorrevanSelected
        {
            get
            {
                // The anchor side is tested when the anchor part is displayed or the anchor has no
                // bolt; otherwise the bolt side is tested when the bolt part is displayed. No
                // selection or a missing fixation gives false.
                if (
                    (SelectedAnchor?.AnchorFixationType == EccentricDetailsDisplayType.Anchor
                    || (SelectedAnchor != null
                    && !SelectedAnchor.HasBolt)
                    )
                    && SelectedAnchor.AnchorContext.AnchorFixationContext.AnchorFixation?.AnchorType == AnchorType.TORREVAN
                    )
                {
                    return true;
                }
                else if (SelectedAnchor?.AnchorFixationType == EccentricDetailsDisplayType.Bolt
                    && SelectedAnchor.BoltContext.AnchorFixationContext.AnchorFixation?.AnchorType == AnchorType.TORREVAN)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Allow to know if anchor fixation type of the anchor is asdo 
        /// </summary>
        public bool IsAsdoAnchorSelected
        {
            get
            {
                // Same side choice as IsTorrevanSelected, limited to the anchor side; displaying
                // the bolt part of an anchor that has a bolt gives false here.
                if (
                    (SelectedAnchor?.AnchorFixationType == EccentricDetailsDisplayType.Anchor
                    || (SelectedAnchor != null
                    && !SelectedAnchor.HasBolt)
                    )
                    )
                {
                    return SelectedAnchor.AnchorContext.AnchorFixationContext.AnchorFixation?.AnchorType == AnchorType.ASDO;
                }
                
                return false;
            }
        }
        
        /// <summary>
        /// Allow to know if anchor fixation type is asdo 
        /// </summary>
        public bool IsAsdoSelected
        {
            get
            {
                // True when the anchor side is ASDO; otherwise it falls back to the bolt side, and
                // only while the bolt part is displayed.
                if (!IsAsdoAnchorSelected)
                {
                    if (SelectedAnchor?.AnchorFixationType == EccentricDetailsDisplayType.Bolt)
                    {
                        return SelectedAnchor.BoltContext.AnchorFixationContext.AnchorFixation?.AnchorType == AnchorType.ASDO;
                    }

                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Show some actions at anchor level
        /// </summary>
        public bool ShowActionsAtAnchorLevel
        {
            get
            {
                // Eccentric always shows these actions. EC35 shows them only for the four double
                // cases C, D, E and F; a missing selection or case, or any other method, gives
                // false.
                if (_scenarioManager.CurrentScenario.AnchorCalculationMethod == AnchorCalculationMethod.Eccentric)
                {
                    return true;
                }
                else if (_scenarioManager.CurrentScenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35)
                {
                    var eurocodeCase = SelectedAnchor?.HeadWaling?.AnchorParameters?.EurocodeCase;
                    if (eurocodeCase != null)
                    {
                        return eurocodeCase.Case == EnumEurocodeAnchoringCase.Double_Case_C_A_E ||
                            eurocodeCase.Case == EnumEurocodeAnchoringCase.Double_Case_D_A_E ||
                            eurocodeCase.Case == EnumEurocodeAnchoringCase.Double_Case_E_A_E ||
                            eurocodeCase.Case == EnumEurocodeAnchoringCase.Double_Case_F_A_E;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Show some actions at anchor level for beta b part
        /// </summary>
        public bool ShowActionsBetaBPart
        {
            get
            {
                return ShowActionsAtAnchorLevel || ShowReductionFactor;
            }
        }

        /// <summary>
        /// Show some actions at anchor level for beta b part
        /// </summary>
        public bool ShowActionsBetaBPartBis
        {
            get
            {
                // Adds the eccentric load list to the conditions of ShowActionsBetaBPart.
                return ShowActionsAtAnchorLevel || ShowReductionFactor || ShowLoadList;
            }
        }

        /// <summary>
        /// Show the eurocode anchor fixation details
        /// </summary>
        public bool ShowEurocodeAnchorFixationDetails
        {
            get
            {
                // The anchor branch needs the EC3 method, the anchor part displayed or no bolt,
                // and an anchor fixation result not marked Nan. The bolt branch only needs the
                // bolt part displayed and a bolt result not marked Nan, with no method check.
                if ((_scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.EC3 &&
                    (SelectedAnchor?.AnchorFixationType == EccentricDetailsDisplayType.Anchor
                    || (SelectedAnchor != null
                    && !SelectedAnchor.HasBolt)
                    )
                    && SelectedAnchor?.AnchorageResults?.AnchorResult?.EurocodeAnchorFixationResult != null
                    && !(SelectedAnchor?.AnchorageResults?.AnchorResult?.EurocodeAnchorFixationResult?.ResultsComputationType == ResultsComputationType.Nan))
                ||
                (SelectedAnchor?.AnchorFixationType == EccentricDetailsDisplayType.Bolt
                    && SelectedAnchor?.AnchorageResults?.BoltResult?.EurocodeAnchorFixationResult != null
                    && !(SelectedAnchor?.AnchorageResults?.BoltResult?.EurocodeAnchorFixationResult?.ResultsComputationType == ResultsComputationType.Nan)))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Show the ASD anchor fixation details
        /// </summary>
        public bool ShowASDAnchorFixationDetails
        {
            get
            {
                // Mirror of ShowEurocodeAnchorFixationDetails for ASD results, again with the
                // method check on the anchor branch only.
                if ((_scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.ASD &&
                    (SelectedAnchor?.AnchorFixationType == EccentricDetailsDisplayType.Anchor
                    || (SelectedAnchor != null
                    && !SelectedAnchor.HasBolt)
                    )
                    && SelectedAnchor?.AnchorageResults?.AnchorResult?.AsdAnchorFixationResult != null
                    && !(SelectedAnchor?.AnchorageResults?.AnchorResult?.AsdAnchorFixationResult?.ResultsComputationType == ResultsComputationType.Nan))
                ||
                (SelectedAnchor?.AnchorFixationType == EccentricDetailsDisplayType.Bolt
                    && SelectedAnchor?.AnchorageResults?.BoltResult?.AsdAnchorFixationResult != null
                    && !(SelectedAnchor?.AnchorageResults?.BoltResult?.AsdAnchorFixationResult?.ResultsComputationType == ResultsComputationType.Nan)))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Show the safety factors for anchor
        /// </summary>
        public bool ShowSafetyFactorsForAnchor
        {
            get
            {
                // With no selection the safety factors stay visible; with one they show only while
                // the anchor part is displayed.
                if (SelectedAnchor != null)
                {
                    return SelectedAnchor?.AnchorFixationType == EccentricDetailsDisplayType.Anchor;
                }

                return true;
            }
        }

        /// <summary>
        /// Show the eccentric results of tab
        /// </summary>
        public bool ShowHeadWallEccentricResults
        {
            get
            {
                // Uses the anchor result when the anchor part is displayed or no bolt is needed,
                // and the bolt result when the bolt part is displayed; a result with errors stays
                // hidden. Any method other than Eccentric gives false.
                if (AnchorCalculationMethod == AnchorCalculationMethod.Eccentric)
                {
                    if (SelectedAnchor?.AnchorageResults?.AnchorResult?.HeadWallAnchorEccentricResult != null)
                    {
                        if (SelectedAnchor.AnchorFixationType == EccentricDetailsDisplayType.Anchor
                            || !SelectedAnchor.AnchorageResults.BoltNeeded)
                        {
                            if (!SelectedAnchor.AnchorageResults.AnchorResult.HeadWallAnchorEccentricResult.HasErrors)
                            {
                                return true;
                            }
                        }
                    }

                    if (SelectedAnchor?.AnchorageResults?.BoltResult?.HeadWallAnchorEccentricResult != null
                        && SelectedAnchor.AnchorFixationType == EccentricDetailsDisplayType.Bolt)
                    {
                        if (!SelectedAnchor.AnchorageResults.BoltResult.HeadWallAnchorEccentricResult.HasErrors)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Show the results of tab
        /// </summary>
        public bool ShowResults
        {
            get
            {
                // Any one of the head wall eccentric or Eurocode results, the anchor wall Eurocode
                // result, or a waling check on either wall is enough to show the results.
                if (!ShowHeadWallEccentricResults &&
                    !ShowHeadWallEurocodeResults &&
                    !(SelectedAnchor?.HeadWaling != null && SelectedAnchor.HeadWaling.CheckWaling) &&
                    !ShowAnchorWallEurocodeResults &&
                    !(SelectedAnchor?.AnchorWaling != null && SelectedAnchor.AnchorWaling.CheckWaling))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Show the eurocode results of tab for head wall
        /// </summary>
        public bool ShowHeadWallEurocodeResults
        {
            get
            {
                // Same selection as ShowHeadWallEccentricResults, reading the Eurocode results
                // under the EC35 method.
                if (AnchorCalculationMethod == AnchorCalculationMethod.EC35)
                {
                    if (SelectedAnchor?.AnchorageResults?.AnchorResult?.HeadWallAnchorEurocodeResult != null)
                    {
                        if (SelectedAnchor.AnchorFixationType == EccentricDetailsDisplayType.Anchor 
                            || !SelectedAnchor.AnchorageResults.BoltNeeded)
                        {
                            if (!SelectedAnchor.AnchorageResults.AnchorResult.HeadWallAnchorEurocodeResult.HasErrors)
                            {
                                return true;
                            }
                        }
                    }

                    if (SelectedAnchor?.AnchorageResults?.BoltResult?.HeadWallAnchorEurocodeResult != null
                        && SelectedAnchor.AnchorFixationType == EccentricDetailsDisplayType.Bolt)
                    {
                        if (!SelectedAnchor.AnchorageResults.BoltResult.HeadWallAnchorEurocodeResult.HasErrors)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Show the eurocode results of tab for anchor wall
        /// </summary>
        public bool ShowAnchorWallEurocodeResults
        {
            get
            {
                // Anchor wall results come only from the anchor result and also need the anchor
                // wall to be shown; the bolt result is not consulted.
                if ((SelectedAnchor?.AnchorageResults?.AnchorResult?.AnchorWallEurocodeResult != null) &&
                        SelectedAnchor.ShowAnchorWall &&
                        !SelectedAnchor.AnchorageResults.AnchorResult.AnchorWallEurocodeResult.HasErrors)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Inform that an anchor level is selected
        /// </summary>
        public bool IsAnchorSelected
        {
            get
            {
                return SelectedAnchor != null;
            }
        }

        /// <summary>
        /// Give name of second tab
        /// </summary>
        public string SecondTabName
        {
            get
            {
                // ASD names the second tab after waling; every other method names it after sheet
                // piles and plates.
                if (_scenarioManager.CurrentScenario.CalculationMethod != CalculationMethod.ASD)
                {
                    return LanguageProvider.Get("SheetPilesAndPlates");
                }

                return LanguageProvider.Get("Waling");
            }
        }

        /// <summary>
        /// Give name of plate verification tab
        /// </summary>
        public string PlateVerificationName
        {
            get
            {
                if (_scenarioManager.CurrentScenario.CalculationMethod != CalculationMethod.ASD)
                {
                    return LanguageProvider.Get("PlateVerification");
                }

                return LanguageProvider.Get("WalingVerification");
            }
        }

        /// <summary>
        /// Inform that second tab is enabled
        /// </summary>
        public bool IsSecondTabEnabled
        {
            get
            {
                // Needs a selection with plate verification on and a nonzero ULS axial reaction;
                // the SLS reaction must also be nonzero unless the method is ASD. Example: ULS 120
                // and SLS 0 under ASD passes, so the anchor's EnablePlateVerification decides;
                // under EC3 the same values give false.
                if (IsAnchorSelected 
                    && SelectedAnchor.PlateVerification 
                    && SelectedAnchor.AnchorLevel.ReactionUlsAxialPerUnitLength != 0)
                {
                    if (SelectedAnchor.AnchorLevel.ReactionSlsAxialPerUnitLength != 0 
                        || _scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.ASD)
                    {
                        return SelectedAnchor.EnablePlateVerification;
                    }
                }

                return false;
            }
        }
        #endregion

        #region Anchor level
        /// <summary>
        /// Inform that we have at least an anchor
        /// </summary>
        public bool HasAnchors
        {
            get
            {
                return Anchors.Count > 0;
            }
        }

        /// <summary>
        /// Collection of anchors
        /// </summary>
        public ObservableCollection<IAnchorageViewModel> Anchors { get; set; }

        /// <summary>
        /// Anchor selected
        /// </summary>
        public IAnchorageViewModel SelectedAnchor
        {
            get
            {
                // A -1 or out-of-range index gives null instead of throwing; example: with 2
                // anchors a stored index of 2 gives null.
                if (Anchors == null
                    || _selectedIndexAnchor == -1 ||
                    _selectedIndexAnchor >= Anchors.Count || Anchors.Count <= 0)
                {
                    return null;
                }

                return Anchors[_selectedIndexAnchor];
            }
        }

        /// <summary>
        /// Selected index anchor as stored in context
        /// </summary>
        public int _selectedIndexAnchor
        {
            // Kept on the scenario rather than in a field, so the selection is saved with the
            // scenario and survives SyncWithModel rebuilding Anchors.
            get
            {
                return _scenarioManager.CurrentScenario.SelectedAnchor;
            }
            set
            {
                _scenarioManager.CurrentScenario.SelectedAnchor = value;
            }
        }

        /// <summary>
        /// Selected index anchor
        /// </summary>
        public int SelectedIndexAnchor
        {
            get
            {
                return _selectedIndexAnchor;
            }
            set
            {
                if (_selectedIndexAnchor == value)
                {
                    return;
                }

                var selectedIndex = value;

                // -1 is never stored while anchors exist. If the stored index has become invalid
                // it is reset to 0 and Update runs; otherwise the current selection is kept.
                // Example: 3 anchors, stored 1, value -1 leaves the selection at 1.
                if (value == -1 && Anchors != null && Anchors.Count != 0)
                {
                    if (_selectedIndexAnchor < 0 || _selectedIndexAnchor >= Anchors.Count)
                    {
                        _selectedIndexAnchor = 0;
                        Update();
                    }
                    return;
                }

                // Recorded for undo before the change, so undoing reselects the previous anchor.
                DefaultChangeFactory.Current.OnChanging(this, "SelectedIndexAnchor",
                    _selectedIndexAnchor, selectedIndex,
                    "SelectedIndexAnchor Changed");

                _selectedIndexAnchor = selectedIndex;
                // Update corrodes the sheet piles for the newly selected anchor and refreshes
                // every dependent flag.
                Update();
            }
        }

        /// <summary>
        /// Depending of profile, image of anchor level displayed
        /// </summary>
        public BitmapImage ImageAnchor
        {
            get
            {
                string img = string.Empty;

                // No head wall section or a Z pile picks the AZ picture; any other section picks
                // the U picture. A new BitmapImage is created from the application base folder on
                // each read.
                if (_scenarioManager.CurrentScenario?.HeadWall?.MainPicker?.SheetSection == null || _scenarioManager.CurrentScenario?.HeadWall?.MainPicker?.SheetSection.Type == SheetPileType.ZPile)
                {
                    img = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Icons/anchor_AZ.png");
                }
                else
                {
                    img = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Icons/anchor_U.png");
                }

                return new BitmapImage(new Uri(img));
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Closes the three picture dialogs and each anchor's popups; Anchors must already exist,
        /// as built by ResetValues or SyncWithModel.
        /// </summary>
        public override void CloseHelpPopups()
        {
            base.CloseHelpPopups();
            _nutImageViewModel.Close();
            _plateImageViewModel.Close();
            _swivelImageViewModel.Close();

            foreach (var item in Anchors)
            {
                item.CloseHelpPopups();
            }
        }

        /// <summary>
        /// The same dialog view model instance is opened on each call, with the given window as
        /// owner.
        /// </summary>
        private void ShowNutImage(Window parent)
        {
            Messenger.Send(new OnOpenDialogMessage(_nutImageViewModel, parent));
        }

        private void ShowPlateImage(Window parent)
        {
            Messenger.Send(new OnOpenDialogMessage(_plateImageViewModel, parent));
        }

        private void ShowSwivelImage(Window parent)
        {
            Messenger.Send(new OnOpenDialogMessage(_swivelImageViewModel, parent));
        }

        /// <summary>
        /// Caches both lists before applying them, so later calls to AssignResults, such as from
        /// SyncWithModel, can reapply them.
        /// </summary>
        public void SaveResults(OnAnchorResultsComputed x)
        {
            _anchorageResults = x.AnchorageResults;
            _loadResults = x.LoadResults;
            AssignResults();
        }

        void AssignResults()
        {
            // Starts admissible and only downgrades: Nan outranks NotAdmissible, which outranks
            // Admissible.
            GlobalResult = ResultsComputationType.Admissible;

            if (_anchorageResults != null && _anchorageResults.Count > 0)
            {
                // Each result is matched to the anchor with the same Number and wrapped in a new
                // AnchorageResultViewModel. The inner break ends the search for that result only,
                // so later results are still processed. Example: results Admissible, Nan,
                // NotAdmissible give Nan, since NotAdmissible cannot replace Nan.
                for (int i = 0; i < _anchorageResults.Count; i++)
                {
                    foreach (var item in Anchors)
                    {
                        if (_anchorageResults[i] == null || item.Number == _anchorageResults[i].Anchorage.Number)
                        {
                            var result = new AnchorageResultViewModel(Messenger, _anchorageResults[i], _loadsImageViewModel);

                            item.AnchorageResults = result;
                            result.AnchorageNumber = item.Number;

                            // Gives the result view model the same scenario manager as this tab.
                            result.SetProjectContext(_scenarioManager);

                            if (item.AnchorageResults.ResultsComputationType == ResultsComputationType.Nan)
                            {
                                GlobalResult = ResultsComputationType.Nan;
                                break;
                            }
                            else if (item.AnchorageResults.ResultsComputationType == ResultsComputationType.NotAdmissible &&
                                            GlobalResult != ResultsComputationType.Nan)
                            {
                                GlobalResult = ResultsComputationType.NotAdmissible;
                            }

                            break;
                        }
                    }
                }
            }

            // Warns only on a change from good to bad results after a sheet section changed on
            // either wall. AreAnchorResultsOk is read here before it is overwritten below, so
            // these two steps must stay in this order.
            if (GlobalResult != ResultsComputationType.Admissible
                    && _scenarioManager.CurrentScenario.AreAnchorResultsOk == true
                        && (_scenarioManager.CurrentScenario.HeadWall.MainPicker.HasSSPChanged
                            || _scenarioManager.CurrentScenario.AnchorWall.MainPicker.HasSSPChanged))
            {
                Messenger.Send(new FootNoteMessage("ChangedSheetPileAnchorIncorrect", FootNoteType.Warning), RegisterToken.Durability);
            }

            // Saved on the scenario; true only when no matched anchorage result was Nan or
            // NotAdmissible.
            _scenarioManager.CurrentScenario.AreAnchorResultsOk = GlobalResult == ResultsComputationType.Admissible;

            // Load results count only under the eccentric method; an invalid load makes the global
            // result NotAdmissible unless it is already Nan.
            if (_loadResults != null && _loadResults.Count > 0 && _scenarioManager.CurrentScenario.AnchorCalculationMethod == AnchorCalculationMethod.Eccentric)
            {
                for (int i = 0; i < _loadResults.Count; i++)
                {
                    foreach (var item in HeadWallItems.Loads.ItemList)
                    {
                        if (item.Number == _loadResults[i].LoadsAtSomePoints.Number)
                        {
                            HeadWallItems.Loads.ItemList[i].AnchorLoadResult = new AnchorLoadResultViewModel(Messenger, _loadResults[i]);

                            if (HeadWallItems.Loads.ItemList[i].AnchorLoadResult.Valid || GlobalResult == ResultsComputationType.Nan)
                            {
                                break;
                            }

                            GlobalResult = ResultsComputationType.NotAdmissible;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the result of the computation.
        /// </summary>
        public ResultsComputationType GlobalResult { get; set; }

        /// <summary>
        /// Returns the result of the computation.
        /// </summary>
        public string GlobalResultDescription
        {
            // Nan gives the incorrect-data text, NotAdmissible the incorrect-anchor text, and
            // Admissible the correct-anchor text.
            get
            {
                if (GlobalResult == ResultsComputationType.Nan)
                {
                    return LanguageProvider.Get("IncorrectData");
                }
                else if (GlobalResult == ResultsComputationType.NotAdmissible)
                {
                    return LanguageProvider.Get("AnchorIncorrectSelected");
                }
                else
                {
                    return LanguageProvider.Get("AnchorCorrectSelected");
                }
            }
        }

        private void CreateNewAnchorLevel(Window parent)
        {
            // Creation mode is set before opening, unlike EditAnchorage, which clears it.
            AnchorCreationWizard.CreationMode = true;

            // IsValidated is read right after the send; when it is false nothing is added.
            Messenger.Send(new OnOpenDialogMessage(AnchorCreationWizard, parent, isModal: true));

            if (!AnchorCreationWizard.IsValidated)
            {
                return;
            }

            var anchorage = AnchorCreationWizard.Anchorage;

            // Example: with 2 anchors the new one gets number 3 and, once added, becomes the
            // selected index 2.
            anchorage.Number = Anchors.Count + 1;
            // The model goes into the scenario list and its view model into Anchors in the same
            // order, keeping both lists aligned; RemoveLine relies on that.
            _scenarioManager.CurrentScenario.Anchors.Add(anchorage);

            var anchor = new AnchorageViewModel(
                Messenger,
                anchorage,
                _anchorCalculationProvider,
                _taIntervalValidityCalculator,
                _haIntervalValidityCalculator,
                _baIntervalValidityCalculator);

            anchor.SetProjectContext(_scenarioManager);
            anchor.UndoRootValue = UndoRootValue;

            anchor.ResetValues();
            // Adding raises CollectionChanged, which records the change for undo and renumbers all
            // anchors from 1.
            Anchors.Add(anchor);
            // Selects the new anchor through the scenario-backed index directly, bypassing the
            // undo record and Update of SelectedIndexAnchor.
            _selectedIndexAnchor = Anchors.Count - 1;

            Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
        }

        private void EditAnchorage(Window parent)
        {
            // Requires a selected anchor. The wizard receives that anchor's own model object and
            // nothing is copied back afterwards; a validated edit only sends the data-changed
            // message.
            AnchorCreationWizard.Anchorage = SelectedAnchor.AnchorLevel;
            AnchorCreationWizard.CreationMode = false;

            Messenger.Send(new OnOpenDialogMessage(AnchorCreationWizard, parent, showSecondsElapsedInHelpPopup: true, isModal: true));

            if (!AnchorCreationWizard.IsValidated)
            {
                return;
            }

            Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
        }

        private void AddLine(Window parent)
        {
            // The notices and message below are sent whether or not the wizard was validated.
            CreateNewAnchorLevel(parent);
            RaisePropertyChanged(nameof(IsAnchorSelected));
            RaisePropertyChanged(nameof(SelectedAnchor));

            Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
        }

        private void RemoveLine(int i)
        {
            // i is the 1-based anchor number, so i - 1 is its position in both lists. Example:
            // removing number 2 of 3 removes position 1, and the change handler renumbers the rest
            // to 1 and 2.
            Anchors.RemoveAt(i - 1);
            _scenarioManager.CurrentScenario.Anchors.RemoveAt(i - 1);
            RaisePropertyChanged(nameof(Anchors));
            RaisePropertyChanged(nameof(IsAnchorSelected));

            Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());

            // Selection returns to the first anchor when any remain; with none left the stored
            // index stays as it was and SelectedAnchor returns null.
            if (Anchors.Count > 0)
            {
                _selectedIndexAnchor = 0;
                RaisePropertyChanged(nameof(SelectedIndexAnchor));
            }
        }

        private void OnAnchorsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Records every add or removal on the undo root, then renumbers so each Number equals
            // its position plus one.
            DefaultChangeFactory.Current.OnCollectionChanged(this, "Anchors",
                Anchors, e,
                "Anchors CHANGED");

            for (int i = 0; i < Anchors.Count; i++)
            {
                Anchors[i].Number = i + 1;
            }
        }

        public void CorrodeSheetPiles()
        {
            if (SelectedAnchor == null)
            {
                return;
            }

            // Anchor mode corrodes both walls by the selected anchor's corrosion settings;
            // otherwise by its head wall and anchor wall Z levels. No selection leaves the walls
            // untouched.
            if (ConfigurationHandler.DurabilityIsAnchorMode)
            {
                HeadWallItems.CorrodeSheetPileByCorrosion(SelectedAnchor.AnchorLevel.HeadWallParameters.SheetPileCorrosion);
                AnchorWallItems.CorrodeSheetPileByCorrosion(SelectedAnchor.AnchorLevel.AnchorWallParameters.SheetPileCorrosion);
            }
            else
            {
                HeadWallItems.CorrodeSheetPileByZ(SelectedAnchor.AnchorLevel.ZHeadWall);
                AnchorWallItems.CorrodeSheetPileByZ(SelectedAnchor.AnchorLevel.ZAnchorWall);
            }
        }

        /// <summary>
        /// Refreshes the texts taken from language resources, then asks the selected anchor to
        /// update.
        /// </summary>
        private void ChangeLanguage()
        {
            RaisePropertyChanged(nameof(GlobalResultDescription));
            RaisePropertyChanged(nameof(SynchronizeToolTip));
            
            RaisePropertyChanged(nameof(SelectedAnchor));
            SelectedAnchor?.Update();
        }

        public override void ResetValues()
        {
            // A fresh collection with the change handler attached; the scenario's own anchor list
            // is not touched here.
            Anchors = new ObservableCollection<IAnchorageViewModel>();

            Anchors.CollectionChanged += OnAnchorsChanged;

            AnchorCreationWizard.ResetValues();
            HeadWallItems.ResetValues();
            AnchorWallItems.ResetValues();
            DrawingCutViewModel.ResetValues();
            AnchorSafetyFactorViewModel.ResetValues();
            AnchorSfFactorsViewModel.ResetValues();
        }

        /// <summary>
        /// Old anchor view models are unhooked before SyncWithModel drops them, so they no longer
        /// react to messages.
        /// </summary>
        private void DisconnectChildrenFromMessenger()
        {
            if (Anchors != null)
            {
                foreach (var i in Anchors)
                    i.DisconnectFromMessenger();
            }
        }

        /// <summary>
        /// Children sync first, then one AnchorageViewModel is built per stored anchorage, then the
        /// cached results are reattached.
        /// </summary>
        public override void SyncWithModel()
        {
            DisconnectChildrenFromMessenger();

            DrawingCutViewModel.SyncWithModel();
            AnchorSafetyFactorViewModel.SyncWithModel();
            AnchorSfFactorsViewModel.SyncWithModel();
            HeadWallItems.SyncWithModel();
            AnchorWallItems.SyncWithModel();
            // The collection is filled before the change handler is attached, so adding existing
            // anchors records no undo entries and triggers no renumbering; j does the numbering
            // instead.
            Anchors = new ObservableCollection<IAnchorageViewModel>();

            int j = 1;
            foreach (var item in _scenarioManager.CurrentScenario.Anchors)
            {
                // Model numbers are reset to 1..n in list order, matching what OnAnchorsChanged
                // would assign; three stored anchors get 1, 2 and 3.
                item.Number = j;

                var anchorVM = new AnchorageViewModel(
                    Messenger,
                    item,
                    _anchorCalculationProvider,
                    _taIntervalValidityCalculator,
                    _haIntervalValidityCalculator,
                    _baIntervalValidityCalculator);

                anchorVM.SetProjectContext(_scenarioManager);
                anchorVM.UndoRootValue = UndoRootValue;
                anchorVM.SyncWithModel();

                Anchors.Add(anchorVM);

                j++;
            }

            // Reapplies the cached results to the new view models, matched by the numbers just
            // assigned.
            AssignResults();

            // Attached only after filling, so later adds and removals are tracked and renumbered.
            Anchors.CollectionChanged += OnAnchorsChanged;
        }

        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
            // Passes the same scenario manager to every child and existing anchor; anchors made
            // later receive it in CreateNewAnchorLevel or SyncWithModel.
            base.SetProjectContext(project);
            AnchorCreationWizard.SetProjectContext(project);
            HeadWallItems.SetProjectContext(project);
            AnchorWallItems.SetProjectContext(project);
            DrawingCutViewModel.SetProjectContext(project);
            AnchorSafetyFactorViewModel.SetProjectContext(project);
            AnchorSfFactorsViewModel.SetProjectContext(project);

            if (Anchors != null)
            {
                foreach (var item in Anchors)
                {
                    item.SetProjectContext(project);
                }
            }
        }

        public override void Update()
        {
            // The logged timings below are cumulative milliseconds since this point.
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            Logging.Trace("Updating anchor tab");

            // Corrosion runs first, so the sheet pile data reflects the selected anchor before the
            // children refresh.
            CorrodeSheetPiles();

            Logging.Trace($"Corrode sheet piles in {stopWatch.ElapsedMilliseconds}");

            RaisePropertyChanged(nameof(SynchronizeToolTip));
            RaisePropertyChanged(nameof(ImageAnchor));
            RaisePropertyChanged(nameof(ZIndex));

            RaisePropertyChanged(nameof(ShowAnchorOrBoltChoice));
            RaisePropertyChanged(nameof(IsMethodEurocode));
            RaisePropertyChanged(nameof(IsMethodEurocodeOrAnchorEurocode));
            RaisePropertyChanged(nameof(IsAnchorSubTabSelected));

            RaisePropertyChanged(nameof(SelectedIndexAnchor));
            RaisePropertyChanged(nameof(SelectedAnchor));
            RaisePropertyChanged(nameof(ShowEurocodeAnchorFixationDetails));
            RaisePropertyChanged(nameof(ShowASDAnchorFixationDetails));
            RaisePropertyChanged(nameof(ShowSafetyFactorsForAnchor));
            RaisePropertyChanged(nameof(IsAsdoSelected));
            RaisePropertyChanged(nameof(ShowActionsAtAnchorLevel));
            RaisePropertyChanged(nameof(ShowActionsBetaBPart));
            RaisePropertyChanged(nameof(IsTorrevanSelected));
            RaisePropertyChanged(nameof(IsAsdoAnchorSelected));
            RaisePropertyChanged(nameof(ShowResults));
            RaisePropertyChanged(nameof(ShowHeadWallEurocodeResults));
            RaisePropertyChanged(nameof(ShowHeadWallEccentricResults));
            RaisePropertyChanged(nameof(ShowAnchorWallEurocodeResults));
            RaisePropertyChanged(nameof(IsAnchorSelected));
            RaisePropertyChanged(nameof(IsSecondTabEnabled));
            RaisePropertyChanged(nameof(SecondTabName));
            RaisePropertyChanged(nameof(PlateVerificationName));
            RaisePropertyChanged(nameof(AnchorCalculationMethod));

            RaisePropertyChanged(nameof(IsAnchorEccentric));
            RaisePropertyChanged(nameof(IsAnchorEurocode));
            RaisePropertyChanged(nameof(IsASD));
            RaisePropertyChanged(nameof(ShowASdResults));
            RaisePropertyChanged(nameof(IsEccentricModeActivated));
            RaisePropertyChanged(nameof(ShowReductionFactor));
            RaisePropertyChanged(nameof(ShowAnchorReductionFactor));
            RaisePropertyChanged(nameof(ShowLoadList));
            RaisePropertyChanged(nameof(ShowActionsBetaBPartBis));

            RaisePropertyChanged(nameof(AnchorSafetyFactorViewModel));
            AnchorSafetyFactorViewModel.Update();

            RaisePropertyChanged(nameof(AnchorSfFactorsViewModel));
            AnchorSfFactorsViewModel.Update();

            HeadWallItems?.Update();
            RaisePropertyChanged(nameof(HeadWallItems));

            AnchorWallItems?.Update();
            RaisePropertyChanged(nameof(AnchorWallItems));

            RaisePropertyChanged(nameof(DrawingCutViewModel));
            DrawingCutViewModel?.Update();

            RaisePropertyChanged(nameof(ZTopMainWall));

            RaisePropertyChanged(nameof(HasAnchors));
            RaisePropertyChanged(nameof(GlobalResult));
            RaisePropertyChanged(nameof(GlobalResultDescription));
            // Raising IsCommonWithBack lets its getter reapply the back nut edit lock when
            // bindings read it.
            RaisePropertyChanged(nameof(IsCommonWithBack));


            Logging.Trace($"Finished updating tab in {stopWatch.ElapsedMilliseconds}");

            RaisePropertyChanged(nameof(Anchors));

            Logging.Trace($"Finished anchors RaisePropertyChanged in {stopWatch.ElapsedMilliseconds}");

            // Each anchor refreshes last, after all tab-level notices and child updates.
            if (Anchors != null)
            {
                foreach (var item in Anchors)
                    item.Update();
            }

            Logging.Trace($"Finished anchors in {stopWatch.ElapsedMilliseconds}");

            Logging.Trace("Finished updating anchor tab");
        }

        #endregion
    }
}
