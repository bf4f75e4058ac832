/*
 * Presents one anchor fixation context to a WPF view: the database anchor type and anchor choice,
 * the Kt factor, the corrosion loss with reduced areas, and child view models for the anchor,
 * filter, plates and swivels. The index properties keep no state of their own. They map list
 * positions to and from values stored on AnchorFixationContext, log the change with
 * DefaultChangeFactory, and send OnAnchorDataChangedMessage to IDurabilityViewModel recipients.
 * SyncWithModel and the UndoRootValue setter use FrontPlate, BackPlate, FrontSwivel and BackSwivel
 * without null checks, so a subclass must assign them first, as BoltContextViewModel does in
 * SetProjectContext. Update queues a refresh on the UI dispatcher that rebuilds the lists and
 * re-raises every bound property.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common;
using Common.Enums;
using Common.Extensions;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using Providers.Calculation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates;
using Unity;
using ViewModels.Messages.Shared;
using System.Collections.ObjectModel;
using Common.Language;
using UnitsNet;
using ViewModels.Messages.Durability;

namespace ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt
{
    /// <summary>
    /// ViewModel for Anchoring Fixation
    /// </summary>
    public abstract class AnchorFixationContextViewModel : HandleConversionViewModel<IDurabilityScenario>, IAnchorFixationContextViewModel
    {
        /// <summary>
        /// Filled by UpdateAnchor from the context's AnchorTypes. It is cleared and refilled rather
        /// than replaced, so views bound to this instance stay attached.
        /// </summary>
        public ObservableCollection<DataBaseAnchorType> AnchorTypes { get; } = new ObservableCollection<DataBaseAnchorType>();

        /// <summary>
        /// Rebuilt in place by UpdateAnchor from the context's Anchors. AnchorsSelectedIndex
        /// matches entries here by Name, not by reference.
        /// </summary>
        public ObservableCollection<IAnchorFixation> Anchors { get; set; } = new ObservableCollection<IAnchorFixation>();

        /// <summary>
        /// Points at the same list as Constants.KtValues, so its positions agree with WarningKt,
        /// which tests entry 1 of that list.
        /// </summary>
        public List<double> KtList { get; } = Constants.KtValues;

        private ICommand _showAnchorInclinedSectionsCommand;
        private ICommand _synchronizePlateRecommendedValuesCommand;
        private ICommand _synchronizeBackPlateRecommendedValuesCommand;
        /// <summary>
        /// Called by the two recommended-value commands. Each subclass decides how the plate is
        /// filled.
        /// </summary>
        protected abstract void SynchronizePlateRecommendedValues();
        protected abstract void SynchronizeBackPlateRecommendedValues();

        /// <summary>
        /// Resolved from ServiceLocator in the constructor. ShowAnchorInclinedSections opens it as
        /// a dialog and CloseHelpPopups closes it.
        /// </summary>
        private IDeltaDAnchorImageViewModel _deltaDAnchorViewModel;
        protected IAnchorCalculationProvider _anchorProvider;
        public IAnchorage _anchorage;
        public abstract bool ShowTORREVANAnchors { get; }
        public IAnchorFixationContext AnchorFixationContext { get; set; }
        public IAnchorFilterViewModel AnchorFilter { get; set; }
        public IBendingPlateViewModel FrontPlate { get; set; }
        public IBendingPlateViewModel BackPlate { get; set; }
        public ISwivelViewModel FrontSwivel { get; set; }
        public ISwivelViewModel BackSwivel { get; set; }
        public IAnchorFixationViewModel AnchorViewModel { get; set; }
        public abstract string FixationTitle { get;}
        public abstract string FixationLabel { get; }

        public bool ShowReducedValues
        {
            get
            {
                // False for NaN and for zero. For example, a loss of 0.002 m gives true, and the
                // reduced AsRed/AgRed values are then shown.
                return !double.IsNaN(AnchorFixationContext.LossOfDiameter) && AnchorFixationContext.LossOfDiameter != 0;
            }
        }

        #region DataBaseAnchors

        /// <summary>
        /// Never stores an index: the getter looks up the context's DbType in AnchorTypes, and the
        /// setter writes the type back, falling to DataBaseAnchorType.All when the index is
        /// negative.
        /// </summary>
        protected int _selectedIndexAnchorType
        {
            get
            {
                return AnchorTypes.FindIndex(x => x == (AnchorFixationContext.DbType));
            }
            set
            {
                AnchorFixationContext.DbType = (value > -1 && AnchorTypes != null) ? AnchorTypes[value] : DataBaseAnchorType.All;
            }
        }

        public int SelectedIndexAnchorType
        {
            get
            {
                return _selectedIndexAnchorType;
            }
            set
            {
                // Setting -1 through the private setter would reset DbType to All. Ignoring -1
                // here means a cleared combo selection leaves the stored type alone.
                if (_selectedIndexAnchorType == value || value == -1)
                    return;
                // Logged before the write, so the undo entry holds the previous index.
                DefaultChangeFactory.Current.OnChanging(this, "SelectedIndexAnchorType", _selectedIndexAnchorType, value, "SelectedIndexAnchorType Changed");

                _selectedIndexAnchorType = value;

                RaisePropertyChanged("SelectedIndexAnchorType");
                  
                // Sent after the property notice, so listeners that recalculate see the new
                // DbType.
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        protected int _anchorsSelectedIndex
        {
            get
            {
                // Returns -1 when there is no list or no chosen fixation, so the view shows no
                // selection.
                if (Anchors == null || AnchorFixationContext.AnchorFixation == null)
                    return -1;
                // Matching by Name lets a fixation object that is not in Anchors, but shares a
                // name with an entry, still select that entry.
                return Anchors.FindIndex(x => x.Name == AnchorFixationContext.AnchorFixation.Name);
            }
            set
            {
                // An index of -1, or a null list, clears the context's fixation to null.
                AnchorFixationContext.AnchorFixation = (Anchors != null
                    && value != -1) ? Anchors[value] : null;

                // Keeps the detail view model pointing at the same fixation object as the context.
                AnchorViewModel.Anchor = AnchorFixationContext.AnchorFixation;
            }
        }

        public int AnchorsSelectedIndex
        {
            get
            {
                return _anchorsSelectedIndex;
            }
            set
            {
                if (_anchorsSelectedIndex == value || value == -1)
                    return;
                DefaultChangeFactory.Current.OnChanging(this, "AnchorsSelectedIndex", AnchorsSelectedIndex, value, "AnchorsSelectedIndex Changed");

                _anchorsSelectedIndex = value;
                   
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }
        #endregion DataBaseAnchors

        #region Kt
        /// <summary>
        /// True when Kt equals the second value of Constants.KtValues.
        /// </summary>
        public bool WarningKt => AnchorFixationContext.Kt == Constants.KtValues[1];

        /// <summary>
        /// Reads through _scenarioManager, so it depends on SetProjectContext having supplied a
        /// project.
        /// </summary>
        public bool EurocodeMode => _scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.EC3;

        public int SelectedIndexKt
        {
            // Gives -1 when Kt is NaN or a value that is not in KtList. A typed Kt outside the
            // list therefore leaves the combo empty.
            get => (double.IsNaN(AnchorFixationContext.Kt) || !KtList.Contains(AnchorFixationContext.Kt)) ? -1
                : KtList.FindIndex(x => x == AnchorFixationContext.Kt);
            set
            {
                // Sends the chosen value through the Kt string setter, formatted with one decimal.
                // The parse, error check and anchor-data message then run for combo picks as well
                // as typed text.
                Kt = KtList[value].FromDouble("N1", "");
                RaisePropertyChanged("SelectedIndexKt");
            }
        }

        public string Kt
        {
            get
            {
                // On every read, CheckFieldInError receives the stored Kt, a parser, a NaN test
                // and the KtError message, so a NaN Kt is reported when the field is displayed.
                this.CheckFieldInError<double>(nameof(Kt),
                    AnchorFixationContext.Kt,
                    x => x.ToDouble(),
                    x => double.IsNaN(x),
                    DataValueType.Kt,
                    LanguageProvider.GetError("KtError"));
                return AnchorFixationContext.Kt.FromDouble("N2", "");
            }
            set
            {
                // Unlike DeltaD, the fallback passed here is double.NaN. SelectedIndexKt and
                // WarningKt both treat NaN as "no value".
                AnchorFixationContext.Kt = this.SetProperty(value, AnchorFixationContext.Kt,
                    Kt, nameof(Kt), DataValueType.Kt, double.NaN, x => x.ToDouble(), x => double.IsNaN(x), LanguageProvider.GetError("KtError"));
                RaisePropertyChanged("Kt");
                // SelectedIndexKt is raised too, so the combo follows a Kt typed as text.
                RaisePropertyChanged("SelectedIndexKt");
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }
        #endregion Kt

        #region Definition De La Corrosion
        private UnitsNet.Length _deltaD
        {
            // The loss is stored in metres. For example, a stored 0.002 becomes a 2 mm Length, and
            // writing 3 mm back stores 0.003.
            get => UnitsNet.Length.FromMeters(AnchorFixationContext.LossOfDiameter);
            set => AnchorFixationContext.LossOfDiameter = value.Meters;
        }

        public string DeltaD
        {
            get
            {
                // The display conversion depends on UndoRedoViewModel.CurrentSystemUnit, with
                // precisions 2 and 3 chosen by that unit system.
                this.CheckFieldInError<UnitsNet.Length>(nameof(DeltaD),
                    _deltaD,
                    x => x.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, 2, 3),
                    x => x.IsNaN(),
                    DataValueType.CorrosionTotalLoss,
                    LanguageProvider.GetError("CorrosionTotalError"));

                return _deltaD.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "N2", "N3"); 
            }
            set
            {
                // A rejected entry keeps the loss as it was (UnitsNet holds no NaN).
                _deltaD = this.SetProperty(value, _deltaD, DeltaD, nameof(DeltaD), DataValueType.CorrosionTotalLoss,
                    _deltaD, x => x.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, 2, 3), x => x.IsNaN(),
                    LanguageProvider.GetError("CorrosionTotalError"));


                // The message goes out before Update. Update then refreshes ShowReducedValues,
                // AsRed and AgRed on the dispatcher, since they depend on the loss.
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());

                Update();
                  
            }
        }
        #endregion

        #region ASRed

        /// <summary>
        /// AsRed is stored in square metres and shown in cm² or in² according to the current unit
        /// system. It is read-only here and re-raised by Update.
        /// </summary>
        private UnitsNet.Area _asRed => UnitsNet.Area.FromSquareMeters(AnchorFixationContext.AsRed);

        public string AsRed => _asRed.FromCentimeters2OrInches2(UndoRedoViewModel.CurrentSystemUnit, "N2", "N3");
        #endregion ASRed

        #region AgRed
        /// <summary>
        /// AgRed is converted the same way as AsRed: stored in m², displayed in cm² or in².
        /// </summary>
        private UnitsNet.Area _agRed => UnitsNet.Area.FromSquareMeters(AnchorFixationContext.AgRed);

        public string AgRed => _agRed.FromCentimeters2OrInches2(UndoRedoViewModel.CurrentSystemUnit, "N2", "N3");
        #endregion AgRed

        public IPlate BusinessFrontPlate
        {
            get
            {
                return AnchorFixationContext.FrontPlate;
            }

            set
            {
                // After the plate object is replaced, SyncWithModel repoints FrontPlate, BackPlate
                // and both swivels at the context's current plates.
                AnchorFixationContext.FrontPlate = value;
                SyncWithModel();
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
                  
            }
        }

        public IPlate BusinessBackPlate
        {
            get
            {
                return AnchorFixationContext.BackPlate;
            }

            set
            {
                // Uses the same sequence as BusinessFrontPlate: store the new plate, resync the
                // children, then send the anchor-data message.
                AnchorFixationContext.BackPlate = value;
                SyncWithModel();
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
                  
            }
        }

        public override void CloseHelpPopups()
        {
            // The inclined-sections dialog is closed as well, since it is opened from this view
            // model rather than the base.
            base.CloseHelpPopups();

            _deltaDAnchorViewModel.Close();
        }

        public ICommand ShowAnchorInclinedSectionsCommand
        {
            get
            {
                // Created on first access, and the same instance is returned afterwards.
                if (_showAnchorInclinedSectionsCommand == null)
                {
                    _showAnchorInclinedSectionsCommand = new RelayCommand<Window>(x => ShowAnchorInclinedSections(x));
                }

                return _showAnchorInclinedSectionsCommand;
            }
        }

        private void ShowAnchorInclinedSections(Window parent)
        {
            // The parent window comes from the command parameter. The dialog is opened on the
            // single image view model resolved in the constructor.
            Messenger.Send(new OnOpenDialogMessage(_deltaDAnchorViewModel, parent, false, false, false, false, null));
        }

        public ICommand SynchronizePlateRecommendedValuesCommand
        {
            get
            {
                if (_synchronizePlateRecommendedValuesCommand == null)
                {
                    _synchronizePlateRecommendedValuesCommand = new RelayCommand(() => SynchronizePlateRecommendedValues());
                }
                return _synchronizePlateRecommendedValuesCommand;
            }
        }

        public ICommand SynchronizeBackPlateRecommendedValuesCommand
        {
            get
            {
                if (_synchronizeBackPlateRecommendedValuesCommand == null)
                {
                    _synchronizeBackPlateRecommendedValuesCommand = new RelayCommand(() => SynchronizeBackPlateRecommendedValues());
                }
                return _synchronizeBackPlateRecommendedValuesCommand;
            }
        }

        public override void DisconnectFromMessenger()
        {
            base.DisconnectFromMessenger();

            // The child view models use null-conditional calls because the plates and swivels
            // exist only once SetProjectContext has run in a subclass.
            AnchorViewModel?.DisconnectFromMessenger();
            AnchorFilter?.DisconnectFromMessenger();
            FrontPlate?.DisconnectFromMessenger();
            BackPlate?.DisconnectFromMessenger();
            FrontSwivel?.DisconnectFromMessenger();
            BackSwivel?.DisconnectFromMessenger();
        }

        public override object UndoRootValue
        {
            get 
            {
                return base.UndoRootValue;
            }
            set 
            {
                // The same undo root is pushed to both plates and both swivels so that their
                // changes join this view model's undo history.
                base.UndoRootValue = value;

                FrontPlate.UndoRootValue = value;
                BackPlate.UndoRootValue = value;
                FrontSwivel.UndoRootValue = value;
                BackSwivel.UndoRootValue = value;
            }
        }

        /// <summary>
        /// Passes a null messenger and RegisterToken.None. AnchorFixationContext and the children
        /// stay unset.
        /// </summary>
        public AnchorFixationContextViewModel()
            : base(null, RegisterToken.None)
        {
        }


        /// <summary>
        /// Unity's constructor. Here only the anchor and filter view models are built, from the
        /// context's current fixation and filter. The plates and swivels are left to subclasses.
        /// </summary>
        [InjectionConstructor]
        public AnchorFixationContextViewModel(IMessenger messenger, IAnchorFixationContext anchorContext, IAnchorage anchorage)
            : base(messenger, RegisterToken.Durability)
        {
            AnchorFixationContext = anchorContext;
            _anchorage = anchorage;
            // The calculation provider comes from ServiceLocator, not from a constructor
            // parameter.
            _anchorProvider = ServiceLocator.Current.GetInstance<IAnchorCalculationProvider>();
            
            AnchorViewModel = new AnchorFixationViewModel(messenger, AnchorFixationContext.AnchorFixation);
            AnchorFilter = new AnchorFilterViewModel(messenger, AnchorFixationContext.Filter);
            _deltaDAnchorViewModel = ServiceLocator.Current.GetInstance<IDeltaDAnchorImageViewModel>();
        }

        public override void ResetValues()
        {
        }

        /// <summary>
        /// Copies the context's current references into each child. The plates are synced before
        /// the swivels receive each plate's Swivel.
        /// </summary>
        public override void SyncWithModel()
        {
            AnchorViewModel.Anchor = AnchorFixationContext.AnchorFixation;
            AnchorFilter.FilterAnchor = AnchorFixationContext.Filter;
            FrontPlate.Plate = AnchorFixationContext.FrontPlate;
            BackPlate.Plate = AnchorFixationContext.BackPlate;
            FrontPlate.SyncWithModel();
            BackPlate.SyncWithModel();
            FrontSwivel.Swivel = AnchorFixationContext.FrontPlate.Swivel;
            FrontSwivel.Plate = AnchorFixationContext.FrontPlate;
            BackSwivel.Swivel = AnchorFixationContext.BackPlate.Swivel;
            BackSwivel.Plate = AnchorFixationContext.BackPlate;
        }

        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
            base.SetProjectContext(project);
            AnchorViewModel?.SetProjectContext(project);
            AnchorFilter?.SetProjectContext(project);
        }

        /// <summary>
        /// The lists are rebuilt in place and then synced. The context's AnchorTypes is enumerated
        /// as is, while a null Anchors just leaves that list empty.
        /// </summary>
        protected virtual void UpdateAnchor()
        {
            AnchorTypes.Clear();
            foreach (DataBaseAnchorType type in AnchorFixationContext.AnchorTypes)
            {
                AnchorTypes.Add(type);
            }

            Anchors.Clear();
            if (AnchorFixationContext.Anchors != null)
            {
                foreach (var anchor in AnchorFixationContext.Anchors)
                {
                    Anchors.Add(anchor);
                }
            }

            SyncWithModel();
        }

        public abstract bool IsBoltSelected { get; }

        public override void Update()
        {
            // BeginInvoke only queues the work, even at Send priority, so Update returns before
            // the refresh runs.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, (Action)(
                () =>
                {
                    // The lists are rebuilt only when the base class's _provider is set. The
                    // notices below are raised either way.
                    if (_provider != null)
                    {
                        UpdateAnchor();
                    }
                    RaisePropertyChanged("IsBoltSelected");
                    RaisePropertyChanged("FixationTitle");
                    RaisePropertyChanged("FixationLabel");
                    RaisePropertyChanged("EurocodeMode");
                    RaisePropertyChanged("ShowTORREVANAnchors");
                    RaisePropertyChanged("ShowReducedValues");
                    RaisePropertyChanged("DeltaD");
                    RaisePropertyChanged("AsRed");
                    RaisePropertyChanged("AgRed");
                    RaisePropertyChanged("SelectedIndexKt");
                    RaisePropertyChanged("KtList");
                    RaisePropertyChanged("WarningKt");
                    RaisePropertyChanged("AnchorViewModel");
                    AnchorViewModel?.Update();
                    RaisePropertyChanged("FrontPlate");
                    FrontPlate?.Update();
                    RaisePropertyChanged("BackPlate");
                    BackPlate?.Update();
                    RaisePropertyChanged("FrontSwivel");
                    FrontSwivel?.Update();
                    RaisePropertyChanged("BackSwivel");
                    BackSwivel?.Update();
                    // The list notices follow the child updates, and each index notice follows its
                    // list, so a combo re-reads its selection against the rebuilt items.
                    RaisePropertyChanged("AnchorTypes");
                    RaisePropertyChanged("SelectedIndexAnchorType");
                    RaisePropertyChanged("Anchors");
                    RaisePropertyChanged("AnchorsSelectedIndex");
                    RaisePropertyChanged("AnchorFilter");
                    AnchorFilter?.Update();
                }
                ));
        }
    }
}
