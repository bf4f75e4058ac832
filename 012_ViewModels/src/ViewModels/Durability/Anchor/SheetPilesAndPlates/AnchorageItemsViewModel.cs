/*
 * Groups the sheet pile picker, reduced sheet pile, reduction factors and loads view models for
 * one wall and fans undo roots, project context, reset, sync and refresh calls out to them.
 * Subclasses pick the wall through the abstract-in-practice _wall property; the base supplies
 * _scenarioManager. Users edit BetaB as text, which is validated, written into the anchor wall's
 * beta factors and announced with OnAnchorDataChangedMessage. The corrosion methods ask the
 * durability provider to corrode the wall's picked section, then wrap it with beta and gamma
 * factors and push it into the reduced sheet pile view model.
 */
using GalaSoft.MvvmLight.Messaging;
using System;

using Common.Language;

using Business;
using Business.Shared.Interface;
using Common.Enums;
using ViewModels.Shared;
using Business.Interfaces;
using Business.Durability.Interface;
using ViewModels.Messages.Durability;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using ViewModels.ViewModels.Durability.Shared;
using ViewModels.ViewModels.Durability.Results.Data;

using Unity;
using Common.Extensions;
using ViewModels.Extensions;
using Kernel.Durability.SheetPileEurocode35Method;

namespace ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates
{
    public abstract class AnchorageItemsViewModel : HandleConversionViewModel<IDurabilityScenario>, IAnchorageItemsViewModel
    {
        /// <summary>
        /// Used only by the two corrosion methods.
        /// </summary>
        private IDurabilityCalculationProvider _durabilityProvider;

        /// <summary>
        /// Leaves all child view models null; of the overrides below, only Update copes with that,
        /// the others dereference the children directly.
        /// </summary>
        public AnchorageItemsViewModel() : base(null)
        {

        }

        [InjectionConstructor]
        public AnchorageItemsViewModel(IMessenger messenger, ILoadsViewModel loadsViewModel,
            IReductionFactorsViewModel reductionFactors, IReducedSheetPileViewModel sheetPile,
            ISheetPilePickerViewModel<IDurabilityViewModel> sheetPilePicker, IDurabilityCalculationProvider durabilityProvider)
            : base(messenger, RegisterToken.Durability)
        {
            ReductionFactors = reductionFactors;
            Loads = loadsViewModel;
            SheetPile = sheetPile;
            SheetPilePicker = sheetPilePicker;

            _durabilityProvider = durabilityProvider;
        }

        public IReductionFactorsViewModel ReductionFactors { get; set; }
        public ILoadsViewModel Loads { get; set; }
        public IReducedSheetPileViewModel SheetPile { get; set; }
        public ISheetPilePickerViewModel<IDurabilityViewModel> SheetPilePicker { get; set; }
       
        /// <summary>
        /// BetaB only applies to Z-piles; with no pile selected or any other pile type it is
        /// disabled.
        /// </summary>
        public bool IsBetaBEnabled
        {
            get { return SheetPilePicker.SelectedSheetPile != null && SheetPilePicker.SelectedSheetPile.Type == SheetPileType.ZPile; }
        }

        /// <summary>
        /// Reads and writes the BetaB of the current scenario's AnchorWall. When disabled, reads
        /// yield 1 and writes are dropped; an unchanged value is also not written back.
        /// </summary>
        private double BetaB_Internal 
        {
            get 
            {
                if (IsBetaBEnabled)
                {
                    return _scenarioManager.CurrentScenario.AnchorWall.BetaFactors.BetaB;
                }
                return 1;
            }
            set 
            {
                if (_scenarioManager.CurrentScenario.AnchorWall.BetaFactors.BetaB != value && IsBetaBEnabled)
                {
                    _scenarioManager.CurrentScenario.AnchorWall.BetaFactors.BetaB = value;
                }
            }
        }

        public string BetaB
        {
            get
            {
                // The error check fires only for a NaN value while BetaB is enabled, so a disabled
                // field never shows an error.
                CheckFieldInError(nameof(BetaB), BetaB_Internal, x => x.ToDouble(), x => Double.IsNaN(x) && IsBetaBEnabled, DataValueType.BetaB, LanguageProvider.GetError("BetaBError"));
                return BetaB_Internal.FromDouble();
            }
            set
            {
                // The parsed value goes through BetaB_Internal, so on a non-Z pile it is discarded
                // and the getter keeps reporting 1.
                BetaB_Internal = SetProperty(value, BetaB_Internal, BetaB, nameof(BetaB), DataValueType.BetaB, Double.NaN, x => x.ToDouble(), x => Double.IsNaN(x), LanguageProvider.GetError("BetaBError"));
                RaisePropertyChanged(nameof(BetaB));
                // MvvmLight delivers this only to recipients of type IDurabilityViewModel.
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        /// <summary>
        /// The null check is on SheetPilePicker, but the section comes from the wall's own
        /// MainPicker; with no section picked the call does nothing.
        /// </summary>
        public void CorrodeSheetPileByCorrosion(double corrosion)
        {
            if (SheetPilePicker != null)
            {
                ISheetSection section = _wall.MainPicker.SheetSection;

                if (section != null)
                {
                    _durabilityProvider.GetCorrodedSection(_scenarioManager.CurrentScenario, _wall, section, corrosion);

                    // Wraps the section with the wall's beta factors and the scenario's gamma
                    // factor before handing it to the reduced sheet pile view model.
                    SheetPile.MapBackToReduce(new DesignSheetSectionEC35(section, _wall.BetaFactors, _scenarioManager.CurrentScenario.GammaStandard.GammaFactor));
                }
            }
        }

        /// <summary>
        /// Same steps as CorrodeSheetPileByCorrosion, but the provider is given a depth z instead
        /// of a corrosion amount.
        /// </summary>
        public void CorrodeSheetPileByZ(double z)
        {
            if (SheetPilePicker != null)
            {
                ISheetSection section = _wall.MainPicker.SheetSection;

                if (section != null)
                {
                    _durabilityProvider.GetCorrodedSectionFromZ(_scenarioManager.CurrentScenario, _wall, section, z);

                    SheetPile.MapBackToReduce(new DesignSheetSectionEC35(section, _wall.BetaFactors, _scenarioManager.CurrentScenario.GammaStandard.GammaFactor));
                }
            }
        }

        public override object UndoRootValue
        {
            get => base.UndoRootValue;

            // Shares one undo root across this view model and all four children; Loads is included
            // even though the base SetProjectContext, ResetValues and SyncWithModel leave it out.
            set
            {
                base.UndoRootValue = value;
                Loads.UndoRootValue = value;
                ReductionFactors.UndoRootValue = value;
                SheetPile.UndoRootValue = value;
                SheetPilePicker.UndoRootValue = value;
            }
        }

        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
            base.SetProjectContext(project);
            SheetPilePicker.SetProjectContext(project);
            SheetPile.SetProjectContext(project);
            ReductionFactors.SetProjectContext(project);
        }

        /// <summary>
        /// Only the three children are reset; base.ResetValues is not called.
        /// </summary>
        public override void ResetValues()
        {
            SheetPilePicker.ResetValues();
            SheetPile.ResetValues();
            ReductionFactors.ResetValues();
        }

        public override void SyncWithModel()
        {
            SheetPilePicker.SyncWithModel();
            SheetPile.SyncWithModel();
            ReductionFactors.SyncWithModel();

            // Assigned after the children have synced, so the reduced sheet pile view model ends
            // up holding the wall's currently picked section.
            SheetPile.SheetPile = _wall.MainPicker.SheetSection;
        }

        /// <summary>
        /// Each child reference is re-announced to bindings before that child refreshes itself;
        /// null-conditional calls let this run on an instance built by the parameterless
        /// constructor.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged("SheetPilePicker");
            SheetPilePicker?.Update();

            RaisePropertyChanged("SheetPile");
            SheetPile?.Update();

            RaisePropertyChanged("ReductionFactors");
            ReductionFactors?.Update();
        }
    }
}
