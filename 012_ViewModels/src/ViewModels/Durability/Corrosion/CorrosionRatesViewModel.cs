/*
 * Presents the corrosion-rate settings of the current wall in a durability scenario and keeps them
 * in step with the wall's corrosion-rate model. It offers the corrosion tables read from
 * configuration, works out which one is selected from the model's table name, and hands each child
 * corrosion view model the lines of that table after the first. The setters for table, entry mode
 * and manual mode record an undo change before writing to the model, then tell durability view
 * models that data changed and refresh the dependent flags. Reset, sync, update and
 * project-context calls go to the base class first, then to the table and drawing-cut view models.
 */
using Business.Durability;
using Business.Durability.Interface;
using Business.Interfaces;
using Business.Shared;
using Business.Shared.Interface;
using Common.Enums;
using Common.Language;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Unity;
using ViewModels.Messages;
using ViewModels.Messages.Shared;
using ViewModels.Shared;
using ViewModels.ViewModels.Shared;
using ViewModels.ViewModels.Durability.Shared;
using ViewModels.ViewModels.Durability.Corrosion.Data;
using Providers.Configuration;
using Common;

namespace ViewModels.ViewModels.Durability.Corrosion
{
    /// <summary>
    /// Holds one ICorrosionViewModel child per ICorrosionValue of the container returned by
    /// _modelContainer; children are built through CreateChildViewModel with the selected table's
    /// lines.
    /// </summary>
    public class CorrosionRatesViewModel : HandleListViewModel<ICorrosionViewModel, IDurabilityViewModel, ICorrosionValue, ICorrosionRates, IDurabilityScenario>, ICorrosionRatesViewModel
    {
        private ICorrosionTableViewModel _corrosionTableViewModel;
        private ICIRImageViewModel _cIRImageViewModel;
        private IConfigurationProvider _configurationprovider;
        /// <summary>
        /// Filled on the first read of CorrosionTables and never rebuilt afterwards, so table
        /// wrappers keep their identity for index lookups.
        /// </summary>
        private List<CorrosionTableDataViewModel> _corrosionTables;
        private ICommand _showTablesCommand;
        private ICommand _showCIRImageCommand;

        /// <summary>
        /// This form sets no collaborators or configuration provider, so CorrosionTables stays null
        /// in it.
        /// </summary>
        public CorrosionRatesViewModel()
            : base(null, RegisterToken.None)
        {
        }
        [InjectionConstructor]
        public CorrosionRatesViewModel(ICorrosionTableViewModel corrosionTableViewModel, IDrawingCutViewModel drawingCutViewModel, IDataProvider dataProvider, IConfigurationProvider configurationprovider, ICIRImageViewModel cIRImageViewModel, IMessenger messenger)
            : base(messenger)
        {
            // _dataProvider is an inherited field; the other collaborators are kept here so the
            // lifecycle overrides can forward to them.
            _configurationprovider = configurationprovider;
            _corrosionTableViewModel = corrosionTableViewModel;
            _cIRImageViewModel = cIRImageViewModel;
            _dataProvider = dataProvider;
            DrawingCutViewModel = drawingCutViewModel;

            // A language switch re-reads the translated note and the selected table's translated
            // names.
            messenger.Register<OnChangeLanguageMessage>(this, x => OnChangeLanguage(), false);
        }

        public IDrawingCutViewModel DrawingCutViewModel { get; }

        /// <summary>
        /// Both are read through _wall on every access, so they always reflect whichever wall the
        /// base class currently holds.
        /// </summary>
        protected ISheetSection _sheetPile { get { return _wall.MainPicker.SheetSection; } }
        protected ICorrosionRates ModelCorrosionRates { get { return _wall.CorrosionRates; } }
        /// <summary>
        /// Null when the section or its grade is missing; the CIR flags and note test this before
        /// touching _sheetPile.Grade.
        /// </summary>
        private ISteelGrade _steelgrade
        {
            get
            {
                if (_sheetPile == null || _sheetPile.Grade == null)
                    return null;
                return _sheetPile.Grade;
            }
        }
        /// <summary>
        /// Null unless there are children and the mode is EC3. Front and back lines of every child
        /// are merged in ItemList order, keeping the first line seen for each Surroundings.
        /// Example: children (front A, back B) and (front A, back C) give [A, B, C].
        /// </summary>
        public List<CorrosionTableLineViewModel> ChosenCorrosionList
        {
            get
            {
                if (ItemList == null || ItemList.Count == 0 || CorrosionEntryType != CorrosionEntryType.EC3)
                    return null;

                //Pour ne pas faire apparaître plusieurs fois le même environnement, on rejette les doublons
                List<CorrosionTableLineViewModel> result = new List<CorrosionTableLineViewModel>();
                foreach (ICorrosionViewModel corrosion in ItemList)
                {
                    if (!result.Exists(x => x.Surroundings == corrosion.CorrosionTypeFront.Surroundings))
                        result.Add(corrosion.CorrosionTypeFront);
                    if (!result.Exists(x => x.Surroundings == corrosion.CorrosionTypeBack.Surroundings))
                        result.Add(corrosion.CorrosionTypeBack);
                }
                return result;
            }
        }
        /// <summary>
        /// Rebuilds ChosenCorrosionList twice per read, so it follows the children without caching.
        /// </summary>
        public bool ShowLegendCorrosion { get { return ChosenCorrosionList != null && ChosenCorrosionList.Count > 0; } }
        /// <summary>
        /// Each configured table is wrapped with this view model's messenger; the list stays null
        /// when no configuration provider was given.
        /// </summary>
        public List<CorrosionTableDataViewModel> CorrosionTables
        {
            get
            {
                if (_corrosionTables == null && _configurationprovider != null)
                {
                    _corrosionTables = new List<CorrosionTableDataViewModel>();
                    _configurationprovider.GetCorrosionTables().ForEach(x => _corrosionTables.Add(new CorrosionTableDataViewModel(x, Messenger)));
                }
                return _corrosionTables;
            }
        }
        /// <summary>
        /// The getter indexes by SelectedCorrosionTable, which falls back to 0. The setter matches
        /// the value by Name and writes the model's table directly, without recording undo, raising
        /// notifications or updating the children.
        /// </summary>
        public CorrosionTableDataViewModel SelectedCorrosionTables
        {
            get
            {
                if (CorrosionTables == null || CorrosionTables.Count <= 0 || SelectedCorrosionTable < 0)
                    return null;
                return CorrosionTables[SelectedCorrosionTable];
            }
            set
            {
                if (CorrosionTables != null)
                    ModelCorrosionRates.Table = CorrosionTables.ToList().Find(x => x.Name == value.Name).CorrosionTable;
            }
        }
        /// <summary>
        /// An empty string stands in for no selection so bindings always get text.
        /// </summary>
        public string SelectedCorrosionTableName
        {
            get
            {
                if (SelectedCorrosionTables == null)
                    return "";
                else
                    return SelectedCorrosionTables.DisplayedName;
            }
        }
        /// <summary>
        /// Public despite its name. The index is found by comparing table names with the model's
        /// table, so the model must already hold a table; an unknown name maps to 0, the first
        /// table.
        /// </summary>
        public int _selectedCorrosionTable
        {
            get
            {
                int index = CorrosionTables.FindIndex(x => x.Name == ModelCorrosionRates.Table.Name);
                if (index != -1)
                    return index;
                else
                    return 0;
            }
            set
            {
                ModelCorrosionRates.Table = CorrosionTables[value].CorrosionTable;
                if (ItemList != null)
                {
                    foreach (ICorrosionViewModel corrosion in ItemList)
                    {
                        List<CorrosionTableLineViewModel> tableLines = CorrosionTables[value].Lines;
                        corrosion.CorrosionTypes = tableLines.GetRange(1, tableLines.Count - 1);
                    }
                }
            }
        }
        /// <summary>
        /// Undoable entry point for table selection, routed through _selectedCorrosionTable for the
        /// actual write.
        /// </summary>
        public int SelectedCorrosionTable
        {
            get
            {
                return _selectedCorrosionTable;
            }
            set
            {
                // An unchanged index and -1, which a selector reports when nothing is selected,
                // are both ignored so they neither record undo nor clear the model's table.
                if (value == _selectedCorrosionTable || value == -1) return;

                // Recorded before the write so the undo entry captures the old index.
                DefaultChangeFactory.Current.OnChanging(this, "SelectedCorrosionTable", _selectedCorrosionTable, value, "SelectedCorrosionTable Changed");

                _selectedCorrosionTable = value;
                this.RaisePropertyChanged("SelectedCorrosionTable");
                // The target type limits delivery to recipients that are IDurabilityViewModel.
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());

            }
        }
        /// <summary>
        /// Read and written straight on the model; switching mode changes which manual and CIR
        /// flags apply, so each is re-raised.
        /// </summary>
        public CorrosionEntryType CorrosionEntryType { get { return ModelCorrosionRates.CorrosionType; } 
            set
            {
                if (ModelCorrosionRates.CorrosionType == value) return;

                // Logged before assignment so the previous mode is kept for undo.
                DefaultChangeFactory.Current.OnChanging(this, "CorrosionEntryType", ModelCorrosionRates.CorrosionType, value, "CorrosionEntryType Changed");

                ModelCorrosionRates.CorrosionType = value;
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());

                this.RaisePropertyChanged("CorrosionEntryType");
                this.RaisePropertyChanged("IsCorrosionInManualmode");
                this.RaisePropertyChanged("IsManualCorrosionEntryTotalLossMode");
                this.RaisePropertyChanged("IsManualCorrosionEntryRatesLossMode");

                this.RaisePropertyChanged("ShowCIRFront");
                this.RaisePropertyChanged("ShowCIRBack");
                this.RaisePropertyChanged("ShowCIRNote");
            }
        }
        /// <summary>
        /// Chooses between total-loss and rate entry in manual mode.
        /// </summary>
        public ManualCorrosionEntryType ManualCorrosionEntryType
        {
            get { return ModelCorrosionRates.ManualCorrosionEntryType; } 
            set
            {
                if (ModelCorrosionRates.ManualCorrosionEntryType == value) return;

                DefaultChangeFactory.Current.OnChanging(this, "ManualCorrosionEntryType", ModelCorrosionRates.ManualCorrosionEntryType, value, "ManualCorrosionEntryType Changed");

                ModelCorrosionRates.ManualCorrosionEntryType = value;
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
                // A behaviour footnote keyed "CorrosionReseted" is posted on the durability token
                // after every mode change.
                Messenger.Send<FootNoteMessage>(new FootNoteMessage("CorrosionReseted", FootNoteType.Behavior), RegisterToken.Durability);

                this.RaisePropertyChanged("ManualCorrosionEntryType");
                this.RaisePropertyChanged("IsManualCorrosionEntryTotalLossMode");
                this.RaisePropertyChanged("IsManualCorrosionEntryRatesLossMode");
            }
        }

        /// <summary>
        /// Derived from the two modes; setters and Update raise these by name because they have no
        /// backing field.
        /// </summary>
        public bool IsCorrosionInManualmode { get { return CorrosionEntryType == CorrosionEntryType.Manual; } }
        public bool IsManualCorrosionEntryTotalLossMode { get { return CorrosionEntryType == CorrosionEntryType.Manual && ManualCorrosionEntryType == ManualCorrosionEntryType.TotalLoss; } }
        public bool IsManualCorrosionEntryRatesLossMode { get { return CorrosionEntryType == CorrosionEntryType.Manual && ManualCorrosionEntryType == ManualCorrosionEntryType.CorrosionRate; } }
        /// <summary>
        /// True only when the grade exists and carries at least one corrosion impediment ratio.
        /// </summary>
        public bool ShowCIR { get { return _steelgrade != null && _sheetPile.Grade.CorrosionImpedimentRatio != null && _sheetPile.Grade.CorrosionImpedimentRatio.Count > 0; } }
        /// <summary>
        /// In manual mode with CIR data the column always shows; otherwise it shows if any child
        /// asks for it, and never when there are no children.
        /// </summary>
        public bool ShowCIRFront
        {
            get
            {
                if (ShowCIRNote && CorrosionEntryType == CorrosionEntryType.Manual) return true;
                if (ItemList == null || ItemList.Count == 0) return false;
                bool result = false;
                foreach (ICorrosionViewModel corr in ItemList)
                {
                    result |= corr.ShowCIRFront;
                }
                return result;
            }
        }
        public bool ShowCIRBack
        {
            get
            {
                if (ShowCIRNote && CorrosionEntryType == CorrosionEntryType.Manual) return true;
                if (ItemList == null || ItemList.Count == 0) return false;
                bool result = false;
                foreach (ICorrosionViewModel corr in ItemList)
                {
                    result |= corr.ShowCIRBack;
                }
                return result;
            }
        }
        /// <summary>
        /// AMLocor grades are checked first, then an exact name match of "A 690"; any other grade,
        /// or none, gives an empty note.
        /// </summary>
        public string CIRNote
        {
            get
            {
                if (_steelgrade == null)
                    return string.Empty;

                if (_steelgrade.Type != null && _steelgrade.Type.Type == SteelGradeTypeEnum.AMLocor)
                {
                    return LanguageProvider.Get("CIRMessageAMLocor");
                }
                else if (_steelgrade.Name == "A 690")
                {
                    return LanguageProvider.Get("CIRMessageA690");
                }
                else
                    return string.Empty;
            }
        }
        /// <summary>
        /// Uses the same grade test as ShowCIR; ShowCIRFront and ShowCIRBack rely on it to force
        /// their columns on in manual mode.
        /// </summary>
        public bool ShowCIRNote { get { return _steelgrade != null && _sheetPile.Grade.CorrosionImpedimentRatio != null && _sheetPile.Grade.CorrosionImpedimentRatio.Count > 0; } }
        /// <summary>
        /// Reads the model's corrosions rather than the children, so it is true as soon as any
        /// stored value is not null.
        /// </summary>
        public bool HasCorrosion { get { return ModelCorrosionRates.Corrosions.Any(x => !x.IsCorrosionNull); } }
        /// <summary>
        /// Created once on first access; the command parameter is the owning Window, passed on as
        /// the dialog parent.
        /// </summary>
        public ICommand ShowTablesCommand
        {
            get
            {
                if (_showTablesCommand == null)
                {
                    _showTablesCommand = new RelayCommand<Window>(x => ShowTables(x));
                }
                return _showTablesCommand;
            }
        }
        public ICommand ShowCIRImageCommand
        {
            get
            {
                if (_showCIRImageCommand == null)
                {
                    _showCIRImageCommand = new RelayCommand<Window>(x => ShowCIRImage(x));
                }
                return _showCIRImageCommand;
            }
        }

        /// <summary>
        /// The CIR image dialog is closed too, since it is opened from this view model.
        /// </summary>
        public override void CloseHelpPopups()
        {
            base.CloseHelpPopups();
            _cIRImageViewModel.Close();
        }
        /// <summary>
        /// Dialogs are opened by message rather than directly; this one differs from the tables
        /// dialog only in the second flag.
        /// </summary>
        private void ShowCIRImage(Window parent)
        {
            Messenger.Send<OnOpenDialogMessage>(new OnOpenDialogMessage(_cIRImageViewModel, parent, false, false, false, false));
        }

        /// <summary>
        /// Gives the base class the model container whose values become children.
        /// </summary>
        protected override ICorrosionRates _modelContainer { get { return ModelCorrosionRates; } }
        /// <summary>
        /// Needs a selected table; like the table setter, it skips the table's first line.
        /// </summary>
        protected override ICorrosionViewModel CreateChildViewModel(ICorrosionValue corrosion)
        {
            return new CorrosionViewModel(Messenger, corrosion, SelectedCorrosionTables.Lines.GetRange(1, SelectedCorrosionTables.Lines.Count - 1));
        }
        private void OnChangeLanguage()
        {
            this.RaisePropertyChanged("CIRNote");

            // Update on the table wrapper re-raises the translated names of it and its lines.
            if (SelectedCorrosionTables != null)
                SelectedCorrosionTables.Update();
        }
        private void ShowTables(Window parent)
        {
            Messenger.Send<OnOpenDialogMessage>(new OnOpenDialogMessage(_corrosionTableViewModel, parent, false, true, false, false));
        }

        /// <summary>
        /// The base children are reset first, then the table and drawing-cut view models.
        /// </summary>
        public override void ResetValues()
        {
            base.ResetValues();
            _corrosionTableViewModel.ResetValues();
            DrawingCutViewModel.ResetValues();
        }
        public override void SyncWithModel()
        {
            base.SyncWithModel();
            _corrosionTableViewModel?.SyncWithModel();
            DrawingCutViewModel?.SyncWithModel();
        }
        /// <summary>
        /// Re-raises every derived property by name because the model may have changed without
        /// going through these setters, then updates the sub view models.
        /// </summary>
        public override void Update()
        {
            base.Update();
            this.RaisePropertyChanged("CorrosionEntryType");
            this.RaisePropertyChanged("IsCorrosionInManualmode");
            this.RaisePropertyChanged("SelectedCorrosionTable");
            this.RaisePropertyChanged("ShowCIRFront");
            this.RaisePropertyChanged("ShowCIRBack");
            this.RaisePropertyChanged("ShowCIRNote");
            this.RaisePropertyChanged("CIRNote");
            this.RaisePropertyChanged("ShowCIR");
            this.RaisePropertyChanged("ManualCorrosionEntryType");
            this.RaisePropertyChanged("IsManualCorrosionEntryTotalLossMode");
            this.RaisePropertyChanged("IsManualCorrosionEntryRatesLossMode");
            _corrosionTableViewModel?.Update();
            DrawingCutViewModel?.Update();
            _cIRImageViewModel?.Update();
        }
        /// <summary>
        /// The same project goes to the table and drawing-cut view models so they read the same
        /// scenarios.
        /// </summary>
        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
            base.SetProjectContext(project);
            _corrosionTableViewModel?.SetProjectContext(project);
            DrawingCutViewModel?.SetProjectContext(project);
        }
    }
}
