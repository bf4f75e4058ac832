using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Business.Durability.Interface;
using Business.Interfaces;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using Unity;
using UnitsNet;
using UnitsNet.Units;
using ViewModels.Messages;
using ViewModels.Messages.Shared;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Shared
{
    public abstract class SheetPilePickerViewModel<T> : HandleConversionViewModel<IDurabilityScenario>, ISheetPilePickerViewModel<T> where T : IHandleDataViewModel<IDurabilityScenario>
    {
        protected ICommand _onLoadedCommand;
        /// <summary>
        /// Gets the give _sheetPilePicker interface view model should use
        /// </summary>
        protected abstract ISheetPilePicker _sheetPilePicker { get; }
        private bool _isLoaded;
        private bool _calculationFinished = true;
        protected IDurabilityCalculationProvider _calculationprovider;

        /// <summary>
        /// True if the sheetpile filter is enabled
        /// </summary>
        public abstract bool EnableFilter { get; set; }

        #region Sorting

        /// <summary>
        /// All sortable types
        /// </summary>
        private List<SheetPileSortType> _sortList { get; set; } = new List<SheetPileSortType>
        {
            SheetPileSortType.Default,
            SheetPileSortType.ByWeightPerUnitsSurfaceAreaStrip,
            SheetPileSortType.ByWeightPerSquareMeterDecreasing,
            SheetPileSortType.ByWeightPerUnitsProfile
        };

        /// <summary>
        /// All the sortcriterias (string value of sortlist)
        /// </summary>
        public List<string> SortCriterias => _sortList.Select(x => LanguageProvider.Get(x.GetDescription())).ToList();

        /// <summary>
        /// Index of the current selected sort type
        /// </summary>
        public int _selectedSortIndex
        {
            get
            {
                // Returns -1 if the picker holds a sort type that is not in _sortList.
                return _sortList.FindIndex(x => x == _sheetPilePicker.SheetPileSort);

            }
            set
            {
                _sheetPilePicker.SheetPileSort = _sortList[value];
            }
        }

        /// <summary>
        /// Index of the current selected sort type, for specific method
        /// </summary>
        public int SelectedSortIndex
        {
            get { return _selectedSortIndex; }
            set
            {
                // A -1 comes from the combobox losing its selection and is never written, because
                // _sortList[-1] would throw.
                if (value == _selectedSortIndex || value == -1)
                    return;

                // The undo entry is recorded before the value changes so that the old index is
                // captured. Undo writes back through this same public setter.
                DefaultChangeFactory.Current.OnChanging(this, nameof(SelectedSortIndex), _selectedSortIndex, value, "SelectedSortIndex Changed");

                _selectedSortIndex = value;

                Messenger.Send<OnDataChangedMessage, T>(new OnDataChangedMessage());

                // Every edit that changes the section, grade or options is pushed to all scenarios
                // while the section is shared. Without this call the other scenarios would keep
                // the old values.
                if (IsCommon)
                    ((IDurabilityProject)_scenarioManager).SetCommonSheetPileSection(_wall, _scenarioManager.WallDisplayType);
            }
        }

        #endregion

        /// <summary>
        /// Ini class depends on class 3 reductions or not + could be extended for other things that ini class is depending on
        /// </summary>
        public bool ReduceFyForClass3
        {
            get => _wall.ReduceFyForClass3;
            set
            {
                if (_wall.ReduceFyForClass3 == value)
                    return;

                DefaultChangeFactory.Current.OnChanging(this, nameof(ReduceFyForClass3), ReduceFyForClass3, value, "ReduceFyForClass3 Changed");
                _wall.ReduceFyForClass3 = value;
                Messenger.Send<OnDataChangedMessage, T>(new OnDataChangedMessage());
                RaisePropertyChanged(nameof(ReduceFyForClass3));

                if (IsCommon)
                    ((IDurabilityProject)_scenarioManager).SetCommonSheetPileSection(_wall, _scenarioManager.WallDisplayType);

                return;

            }
        }

        public bool IsWeldedZPilesEnabled
        {
            // Welded Z piles are offered only for these catalogue series, and only when the front
            // and back wall levels differ by more than 5. Example: ZWBack 12 and ZWFront 6 differ
            // by 6, which enables the checkbox.
            get { return ((_wall.MainPicker.DataBaseType == DataBaseSerieType.LarssenS430) || (_wall.MainPicker.DataBaseType == DataBaseSerieType.PadeyeLarsenProfiles) || (_wall.MainPicker.DataBaseType == DataBaseSerieType.Padeye5_500Zp) || (_wall.MainPicker.DataBaseType == DataBaseSerieType.Padeye6_000Zp) || (_wall.MainPicker.DataBaseType == DataBaseSerieType.Padeye_LC)|| (_wall.MainPicker.DataBaseType == DataBaseSerieType.Padeye_RT)) && Math.Abs(_wall.Geometry.ZWBack - _wall.Geometry.ZWFront) > 5; }
        }

        public bool IsWeldedZPilesActivated
        {
            get => _wall.WeldedZPiles;
            set
            {
                if (_wall.WeldedZPiles == value)
                    return;

                //Undo/redo
                DefaultChangeFactory.Current.OnChanging(this, nameof(IsWeldedZPilesActivated), IsWeldedZPilesActivated, value, "IsWeldedZPilesActivated Changed");

                _wall.WeldedZPiles = value;
                Messenger.Send<OnDataChangedMessage, T>(new OnDataChangedMessage());
                RaisePropertyChanged(nameof(IsWeldedZPilesActivated));

                if (IsCommon)
                    ((IDurabilityProject)_scenarioManager).SetCommonSheetPileSection(_wall, _scenarioManager.WallDisplayType);
            }
        }

        /// <summary>
        /// Boolean to force evaluation even if not necessary
        /// </summary>
        public bool UseWel
        {
            get => _wall.UseWel;
            set
            {
                if (_wall.UseWel == value)
                    return;

                DefaultChangeFactory.Current.OnChanging(this, nameof(UseWel), UseWel, value, "UseWel Changed");
                _wall.UseWel = value;
                Messenger.Send<OnDataChangedMessage, T>(new OnDataChangedMessage());
                RaisePropertyChanged(nameof(UseWel));

                if (IsCommon)
                    ((IDurabilityProject)_scenarioManager).SetCommonSheetPileSection(_wall, _scenarioManager.WallDisplayType);

                return;
            }
        }

        /// <summary>
        /// Event for Sheet pile section Common Checkbox
        /// </summary>
        public bool IsCommon
        {
            get => ((IDurabilityProject)_scenarioManager).IsSheetPileSectionCommon;
            set
            {
                if (value == ((IDurabilityProject)_scenarioManager).IsSheetPileSectionCommon)
                    return;

                //Only demand validation if there are more than 1 scenario
                if (value && _scenarioManager.Scenarios.Count > 1)
                {
                    //Demand confirmation
                    Messenger.Send(new OnConfirmationDialogMessage(this, LanguageProvider.Get("AskPinValue"), false, null));

                    //Quit if cancel or No
                    if (DialogResult == DialogResult.No || DialogResult == DialogResult.Cancel)
                        return;
                }

                ((IDurabilityProject)_scenarioManager).IsSheetPileSectionCommon = value;

                // Reads the stored flag back, so after turning it on the current wall becomes the
                // shared section for all scenarios. Turning it off leaves the other scenarios as
                // they are.
                if (IsCommon)
                    ((IDurabilityProject)_scenarioManager).SetCommonSheetPileSection(_wall, _scenarioManager.WallDisplayType);
            }
        }

        /// <summary>
        /// Event for Sheet pile Section Common Checkbox
        /// </summary>
        public bool IsFirstScenario
        {
            // True only when the current scenario is the first one in the list. It is false when
            // there is no current scenario or the list is empty.
            get => _scenarioManager?.CurrentScenario != null && _scenarioManager.Scenarios != null && _scenarioManager.Scenarios.Count > 0 && _scenarioManager.Scenarios[0] == _scenarioManager.CurrentScenario;
        }

        public bool CanEdit
        {
            // While the section is shared, only the first scenario may edit it; the others show it
            // read-only.
            get => IsFirstScenario || !IsCommon;
        }

        public DialogResult DialogResult { get; set; }

        public bool CalculationFinished
        {
            get => _calculationFinished;
            set
            {
                _calculationFinished = value;
                RaisePropertyChanged(nameof(CalculationFinished));
            }
        }

        /// <summary>
        /// Return the current calculation method of the scenario
        /// </summary>
        public CalculationMethod CalculationMethod => _scenarioManager.CurrentScenario.CalculationMethod;

        public bool ShowAllSteelGrades
        {
            get => _wall.ShowAllSteelGrades;
            set
            {
                if (_wall.ShowAllSteelGrades == value)
                    return;

                DefaultChangeFactory.Current.OnChanging(this, nameof(ShowAllSteelGrades), ShowAllSteelGrades, value, "ShowAllSteelGrades Changed");
                _wall.ShowAllSteelGrades = value;
                RaisePropertyChanged(nameof(ShowAllSteelGrades));
                UpdateProperties();
                Messenger.Send<OnDataChangedMessage, T>(new OnDataChangedMessage());
                SendDebugNotif();

                if (IsCommon)
                    ((IDurabilityProject)_scenarioManager).SetCommonSheetPileSection(_wall, _scenarioManager.WallDisplayType);

            }
        }

        /// <summary>
        /// True if picked sheet pile is an old type
        /// </summary>
        public bool IsTypeOld
        {
            get => SelectedSheetPile != null && SelectedSheetPile.IsOld;
        }

        #region SheetPileType

        /// <summary>
        /// Selected Sheet pile type
        /// </summary>
        public DataBaseSerieType? SelectedSheetPileType
        {
            get
            {
                return _sheetPilePicker.DataBaseType;
            }
            set
            {
                _sheetPilePicker.DataBaseType = value;
            }
        }

        public virtual ObservableCollection<DataBaseSerieType> SheetPileTypes { get; set; } = new ObservableCollection<DataBaseSerieType>();
        public ObservableCollection<string> SheetPileTypesDisplayed { get; set; } = new ObservableCollection<string>();

        /// <summary>
        /// Gets the SheetPile Type index for the given combobox.
        /// Returns -1 if the sheetpiles are null, empty, or if the selected index is null (no sheetpile selected)
        /// </summary>
        public int _selectedSheetPileTypeIndex
        {
            get
            {

                if (SheetPileTypes == null)
                    return -1;

                // Returns -1 when the current series is null or not in the list.
                return SheetPileTypes.FindIndex(x => x == SelectedSheetPileType);
            }
            set
            {
                // A negative index or an empty list stores null, which means no series is
                // selected.
                SelectedSheetPileType = value > -1 && SheetPileTypes.Count > 0 ? SheetPileTypes[value] : (DataBaseSerieType?)null;
            }
        }

        public int SelectedSheetPileTypeIndex
        {
            get { return _selectedSheetPileTypeIndex; }
            set
            {
                // A -1 is ignored, so the series cannot be cleared from the UI; the inner setter
                // would map it to null.
                if (_selectedSheetPileTypeIndex == value || value == -1)
                    return;

                DefaultChangeFactory.Current.OnChanging(this, nameof(SelectedSheetPileTypeIndex), SelectedSheetPileTypeIndex, value, "SelectedSheetPileTypeIndex Changed");

                _selectedSheetPileTypeIndex = value;
                RaisePropertyChanged(nameof(SelectedSheetPileTypeIndex));
                RaisePropertyChanged(nameof(IsTypeOld));

                //Update other pickers, their sheet pile list is DEPENDANT FROM TYPE
                UpdateOtherPickers();

                //Change image viewer, could have changed from null to a real value
                RaisePropertyChanged(nameof(SelectedSheetPileIndex));
                RaisePropertyChanged(nameof(SheetPileFile));
                RaisePropertyChanged(nameof(ShowSheetPileImage));

                //Desactivate z piles automatically, otherwise if user change sheetpile in the list
                //Z piles type would be activated but z piles section would not exist
                if (SelectedSheetPile != null && SelectedSheetPile.Type != SheetPileType.ZPile)
                    _wall.WeldedZPiles = false;

                //Refresh visibility for Z piles checkbox + activated or not
                RaisePropertyChanged(nameof(IsWeldedZPilesEnabled));
                RaisePropertyChanged(nameof(IsWeldedZPilesActivated));

                UpdateProperties();
                Messenger.Send<OnDataChangedMessage, T>(new OnDataChangedMessage());
                SendDebugNotif();

                if (IsCommon)
                    ((IDurabilityProject)_scenarioManager).SetCommonSheetPileSection(_wall, _scenarioManager.WallDisplayType);
            }
        }

        #endregion

        #region Sheetpile

        /// <summary>
        /// SheetPile Name
        /// </summary>
        public string SheetSectionName
        {
            get
            {
                //For underlying models
                if (SelectedSheetPile == null)
                    return string.Empty;

                return SelectedSheetPile.Name;
            }
        }

        /// <summary>
        /// Selected sheet pile section. Used for anything that needs UI parameters and also in the calculations
        /// </summary>
        public abstract ISheetSection SelectedSheetPile { get; set; }

        /// <summary>
        /// Individual sheet pile list of possible sheet piles. Can also be directly bound to 
        /// </summary>
        public virtual ObservableCollection<ISheetSection> SheetPiles { get; set; } = new ObservableCollection<ISheetSection>();

        /// <summary>
        /// Gets the SheetPile index for the given combobox.
        /// Returns -1 if the sheetpile list is null, empty, or if the selected index is null (no sheetpile selected)
        /// </summary>
        public int _selectedSheetPileIndex
        {
            get
            {
                if (SheetPiles == null || SelectedSheetPile == null)
                    return -1;

                // The selection is matched by Name and not by reference, so a section object
                // rebuilt from the catalogue still finds its row.
                return SheetPiles.FindIndex(x => x.Name == SelectedSheetPile.Name);
            }
            set
            {
                //Sets the element to the given index
                SelectedSheetPile = value > -1 && SheetPiles != null && SheetPiles.Count > 0 ? SheetPiles[value] : default;
            }
        }

        public int SelectedSheetPileIndex
        {
            get { return _selectedSheetPileIndex; }
            set
            {
                //Case where index is at zero and value is 0
                if ((_selectedSheetPileIndex == value && value != 0) || (value == -1 && SheetPiles.Count > 0))
                    return;

                DefaultChangeFactory.Current.OnChanging(this, nameof(SelectedSheetPileIndex), SelectedSheetPileIndex, value, "SelectedSheetPileIndex Changed");

                _selectedSheetPileIndex = value;
                RaisePropertyChanged(nameof(SelectedSheetPileIndex));

                //Change image viewer
                RaisePropertyChanged(nameof(SheetPileFile));
                RaisePropertyChanged(nameof(ShowSheetPileImage));

                //Update other pickers
                UpdateOtherPickers();

                //Update the steel grades with their status (if they are available or not for new sheetpile)
                RaisePropertyChanged(nameof(SteelGrades));
                RaisePropertyChanged(nameof(SelectedSteelGradeIndex));

                UpdateProperties();
                Messenger.Send<OnDataChangedMessage, T>(new OnDataChangedMessage());

                RaisePropertyChanged(nameof(IsWeldedZPilesEnabled));
                RaisePropertyChanged(nameof(IsWeldedZPilesActivated));

                SendDebugNotif();

                if (IsCommon)
                    ((IDurabilityProject)_scenarioManager).SetCommonSheetPileSection(_wall, _scenarioManager.WallDisplayType);
            }
        }

        /// <summary>
        /// Should the sheetpile image be displayed
        /// </summary>
        public bool ShowSheetPileImage
        {
            get { return SelectedSheetPile != null && SelectedSheetPile.Name != null; }
        }

        /// <summary>
        /// True if the sheet pile catalog is empty (bad install)
        /// </summary>
        public bool ShowNoSheetPileAvailableMessage
        {
            // In file-based results mode the empty-catalogue message is hidden even if there are
            // no sections.
            get { return !_sheetPilePicker.IsAnySheetPile && _scenarioManager.CurrentScenario.ResultType != ResultsComputationType.Files; }
        }

        /// <summary>
        /// True if there are no sheetpile for this type and this bending
        /// </summary>
        public bool ShowNoSheetPileAvailableForThisTypeAndSteelGradeMessage
        {
            get { return !_sheetPilePicker.IsAnySheetPileForSteelGrade; }
        }

        /// <summary>
        /// Image source for the selected element
        /// </summary>
        public BitmapImage SheetPileFile
        {
            get
            {
                string path = string.Empty;
                bool fileExists = true;

                //Hide the picture if no sheet pile name is displayed
                if (SelectedSheetPile == null || SelectedSheetPile.Name == null)
                    fileExists = false;
                else
                {
                    string imp = string.Empty;

                    if (UndoRedoViewModel.CurrentSystemUnit == Common.Enums.UnitSystem.Imperial)
                        imp = "-imp";

                    //Set path to general U/Z picture based on section name and file existence
                    string newName = SelectedSheetPile?.Name?.Replace('/', '-');
                    path = global::System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $"SheetPiles/{newName}{imp}.png");

                    if (!global::System.IO.File.Exists(path))
                        fileExists = false;
                }

                // If there is no picture for this section, a generic Z or U picture is used
                // instead. With no section selected the Z picture is shown.
                if (!fileExists)
                {
                    string name = string.Empty;

                    if (SelectedSheetPile == null || SelectedSheetPile.Name == null)
                        name = "Z";
                    else if (SelectedSheetPile.Type == SheetPileType.ZPile)
                        name = "Z";
                    else
                        name = "U";

                    path = global::System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $"SheetPiles/{name}.png");
                }

                // The generic U.png and Z.png are not checked for existence; a missing generic
                // file only shows up when the image is loaded.
                return new BitmapImage(new Uri(path));
            }
        }
        #endregion

        #region Steelgrade

        /// <summary>
        /// Collection of all Steel Grades
        /// </summary>
        public ObservableCollection<ISteelGrade> SteelGrades { get; set; } = new ObservableCollection<ISteelGrade>();

        /// <summary>
        /// SteelGrade Name
        /// </summary>
        public string SteelGradeName
        {
            get { return SelectedSteelGrade?.Name; }
        }

        /// <summary>
        /// Selected Steel Grade
        /// </summary>
        public ISteelGrade SelectedSteelGrade
        {
            get
            {
                return _sheetPilePicker.SteelGrade;
            }
            set
            {
                //DO NOT ASSIGN! _sheetPilePicker.SelectedSteelGrade will stop setting the sheetpile type
                _sheetPilePicker.SteelGrade = value;
            }
        }

        /// <summary>
        /// Gets the SteelGrade index for the given combobox.
        /// Returns -1 if the steelgrades are null, empty, or if the selected index is null (no steelgrade selected)
        /// </summary>
        public int _selectedSteelGradeIndex
        {
            get
            {
                if (SteelGrades == null || SelectedSteelGrade == null)
                    return -1;

                // The steel grade is matched by Name as well, for the same reason.
                return SteelGrades.FindIndex(x => x.Name == SelectedSteelGrade.Name);
            }
            set
            {
                SelectedSteelGrade = value > -1 && SteelGrades != null && SteelGrades.Count > 0 ? SteelGrades[value] : default;
            }
        }

        public int SelectedSteelGradeIndex
        {
            get { return _selectedSteelGradeIndex; }
            set
            {
                //Case where index is at zero and value is 0
                if ((_selectedSteelGradeIndex == value && value != 0) || value == -1)
                    return;

                DefaultChangeFactory.Current.OnChanging(this, nameof(SelectedSteelGradeIndex), SelectedSteelGradeIndex, value, "SelectedSteelGradeIndex Changed");

                _selectedSteelGradeIndex = value;

                //Notify UI for change
                RaisePropertyChanged(nameof(SelectedSteelGradeIndex));
                Messenger.Send<OnDataChangedMessage, T>(new OnDataChangedMessage());

                UpdateOtherPickers();
                UpdateProperties();

                RaisePropertyChanged(nameof(IsWeldedZPilesEnabled));
                RaisePropertyChanged(nameof(IsWeldedZPilesActivated));

                SendDebugNotif();

                if (IsCommon)
                    ((IDurabilityProject)_scenarioManager).SetCommonSheetPileSection(_wall, _scenarioManager.WallDisplayType);
            }
        }

        /// <summary>
        /// Epsilon
        /// </summary>
        public double _epsilon
        {
            get
            {
                // Epsilon is shown only when a grade is also chosen, even though the value comes
                // from the section alone.
                if (SelectedSheetPile == null || SelectedSteelGrade == null)
                    return 0;

                return SelectedSheetPile.Epsilon;
            }
        }

        public string Epsilon
        {
            get
            {
                // 0 is used as the "no value" marker, so a missing section or grade shows an empty
                // field instead of "0.000".
                if (_epsilon == 0)
                    return "";

                return _epsilon.ToString("N3");
            }
        }

        /// <summary>
        /// Tf epsilon, check section 6.3.3
        /// </summary>
        private double _bTfEpsilon
        {
            get
            {
                // Returns 0 when epsilon is 0, so the division can never be by zero, and an empty
                // string is then shown.
                if (SelectedSheetPile == null || SelectedSteelGrade == null || _epsilon == 0)
                    return 0;

                // The flange width over its initial thickness, divided by epsilon. Example: Bf
                // 300, TfIni 10 and epsilon 0.814 give 36.86, which is shown as "37".
                return SelectedSheetPile.Bf / SelectedSheetPile.TfIni / _epsilon;
            }
        }

        public string BTfEpsilon
        {
            get
            {
                if (_bTfEpsilon == 0)
                    return "";

                return _bTfEpsilon.ToString("N0");
            }
        }

        /// <summary>
        /// Gets initial Fy
        /// </summary>
        private Pressure _fyIni
        {
            get
            {

                if (SelectedSteelGrade == null)
                    return Pressure.Zero;

                // Fy is stored in the grade as a number of megapascals and is shown below in MPa
                // or ksi, depending on the unit system.
                return Pressure.FromMegapascals(SelectedSteelGrade.Fy);
            }
        }

        public string FyIni
        {
            get
            {
                if (_fyIni.Value == 0)
                    return "";

                return _fyIni.FromMegaPascalOrKsi(UndoRedoViewModel.CurrentSystemUnit, "N1", "N1");
            }
        }

        /// <summary>
        /// Ini Class
        /// </summary>
        public int _iniClass
        {
            get
            {

                // ClassIni 0 shows as empty, the same as a missing section or grade.
                if (SelectedSheetPile == null || SelectedSteelGrade == null)
                    return 0;

                return SelectedSheetPile.ClassIni;

            }
        }

        public string IniClass
        {
            get
            {
                if (_iniClass == 0)
                    return "";

                return _iniClass.ToString();
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Design constructor
        /// </summary>
        public SheetPilePickerViewModel() : base(null, RegisterToken.Durability)
        {
        }

        public SheetPilePickerViewModel(IMessenger messenger, RegisterToken token) : base(messenger, token)
        {
            // Only the injection constructor registers for language changes, so the design-time
            // instance never reacts to them.
            messenger.Register<OnChangeLanguageMessage>(this, x => ChangeLanguage());
        }

        [InjectionConstructor]
        public SheetPilePickerViewModel(IFilterSheetPileViewModel filterViewModel, IMessenger messenger, IDurabilityCalculationProvider calculationprovider) : this(messenger, RegisterToken.Durability)
        {
            FilterViewModel = filterViewModel;
            _calculationprovider = calculationprovider;
        }

        #endregion

        public ICommand OnLoadedCommand
        {
            get { return _onLoadedCommand ?? (_onLoadedCommand = new RelayCommand(() => OnLoaded())); }
        }

        /// <summary>
        /// Loading runs Update only once, even if the view fires Loaded again, for example when a
        /// tab is shown again.
        /// </summary>
        protected virtual void OnLoaded()
        {
            if (_isLoaded)
                return;

            Update();
            _isLoaded = true;
        }

        /// <summary>
        /// True if the calculation method of the scenario is eurocode
        /// </summary>
        public bool IsMethodEurocode
        {
            get
            {
                return _scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.EC3;
            }
        }

        /// <summary>
        /// True if the calculation method is EC35
        /// </summary>
        public bool IsCalculationMethodEC35
        {
            get => CalculationMethod == CalculationMethod.EC3;
        }

        /// <summary>
        /// Viewmodel for the Sheetpile Explorer (filter)
        /// </summary>
        public IFilterSheetPileViewModel FilterViewModel { get; set; }

        /// <summary>
        /// Updates other pickers when sheet pile is dependent on other config
        /// </summary>
        protected abstract void UpdateOtherPickers();

        /// <summary>
        /// Tells instances linked to this sheetpile to copy it and take a new section.
        /// That means we want to have a new section for each transverse instance.
        /// Only for durability wall.
        /// </summary>
        protected abstract void TellInstancesToCopy();

        /// <summary>
        /// Puts value from sheet pile/steelgrade to calculation model
        /// </summary>
        protected void SetSelectedProperties()
        {
            if (SelectedSheetPile != null && SelectedSteelGrade != null)
            {
                // The chosen grade object is attached to the section, so later changes to it are
                // seen by the calculation. Nothing happens until both a section and a grade are
                // set.
                SelectedSheetPile.Grade = SelectedSteelGrade;
                SelectedSheetPile.Grade.Fy = SelectedSteelGrade.Fy;
            }
        }

        /// <summary>
        /// Update properties
        /// </summary>
        private void UpdateProperties()
        {
            RaisePropertyChanged(nameof(Epsilon));
            RaisePropertyChanged(nameof(BTfEpsilon));
            RaisePropertyChanged(nameof(FyIni));
            RaisePropertyChanged(nameof(IniClass));
            RaisePropertyChanged(nameof(IsWeldedZPilesActivated));
            RaisePropertyChanged(nameof(IsWeldedZPilesEnabled));
            RaisePropertyChanged(nameof(UseWel));
            RaisePropertyChanged(nameof(IsTypeOld));
        }

        private void ChangeLanguage()
        {
            // A language change rebuilds the lists so the series names and sort labels are
            // translated again.
            Update();
            RaisePropertyChanged(nameof(SortCriterias));
            RaisePropertyChanged(nameof(SelectedSortIndex));
            RaisePropertyChanged(nameof(SheetPileTypes));
            RaisePropertyChanged(nameof(SheetPileTypesDisplayed));
            RaisePropertyChanged(nameof(SelectedSheetPileTypeIndex));
            RaisePropertyChanged(nameof(IsTypeOld));
        }

        public override void SyncWithModel()
        {
            //Nothing
        }

        public override void ResetValues()
        {
            //Nothing
        }

        protected virtual void UpdateSheetPiles()
        {
            // Clears and refills the bound collections in place rather than replacing them, so the
            // UI keeps its bindings. A null list from the picker leaves the matching collection
            // empty.
            SheetPileTypes.Clear();
            SheetPileTypesDisplayed.Clear();
            // The untranslated series list and its displayed names are filled in the same order,
            // so one index picks from both.
            if (_sheetPilePicker.SheetPileTypes != null)
            {
                foreach (var serieType in _sheetPilePicker.SheetPileTypes)
                {
                    SheetPileTypes.Add(serieType);
                    SheetPileTypesDisplayed.Add(LanguageProvider.Get(serieType.ToString()));
                }
            }
            SheetPiles.Clear();
            if (_sheetPilePicker.AvailableSheetPiles != null)
            {
                foreach (var z in _sheetPilePicker.AvailableSheetPiles)
                {
                    SheetPiles.Add(z);
                }
            }
            SteelGrades.Clear();
            if (_sheetPilePicker.SteelGrades != null)
            {
                foreach (var steelGrade in _sheetPilePicker.SteelGrades)
                {
                    SteelGrades.Add(steelGrade);
                }
            }
        }

        public override void Update()
        {
            // PrivateUpdate is queued on the UI dispatcher at Send priority, so the collections
            // bound to the UI are refreshed on that thread, after this call returns. With no WPF
            // application, such as in tests, it runs inline.
            if (Application.Current?.Dispatcher != null)
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send,
                        (Action)(() => PrivateUpdate()));
            else
                PrivateUpdate();
        }

        private void PrivateUpdate()
        {
            // The lists are rebuilt only when a provider is set; change notifications are raised
            // either way.
            if (_provider != null)
            {
                UpdateSheetPiles();
            }

            RaisePropertyChanged(nameof(IsWeldedZPilesActivated));
            RaisePropertyChanged(nameof(IsMethodEurocode));
            RaisePropertyChanged(nameof(IsWeldedZPilesEnabled));
            RaisePropertyChanged(nameof(UseWel));
            RaisePropertyChanged(nameof(IsCommon));
            RaisePropertyChanged(nameof(CanEdit));
            RaisePropertyChanged(nameof(IsFirstScenario));
            RaisePropertyChanged(nameof(FilterViewModel));
            RaisePropertyChanged(nameof(ShowAllSteelGrades));
            RaisePropertyChanged(nameof(CalculationFinished));
            RaisePropertyChanged(nameof(IsCalculationMethodEC35));
            RaisePropertyChanged(nameof(SelectedSheetPileTypeIndex));
            RaisePropertyChanged(nameof(SheetPileTypes));
            RaisePropertyChanged(nameof(SheetPileTypesDisplayed));
            RaisePropertyChanged(nameof(SelectedSheetPileIndex));
            RaisePropertyChanged(nameof(SheetPiles));
            RaisePropertyChanged(nameof(SelectedSteelGradeIndex));
            RaisePropertyChanged(nameof(SteelGrades));
            RaisePropertyChanged(nameof(SheetPileFile));
            RaisePropertyChanged(nameof(ShowSheetPileImage));
            RaisePropertyChanged(nameof(ShowNoSheetPileAvailableMessage));
            RaisePropertyChanged(nameof(ShowNoSheetPileAvailableForThisTypeAndSteelGradeMessage));
            RaisePropertyChanged(nameof(EnableFilter));
            RaisePropertyChanged(nameof(ReduceFyForClass3));
            RaisePropertyChanged(nameof(SelectedSortIndex));
            RaisePropertyChanged(nameof(SortCriterias));
            UpdateProperties();
            // FilterViewModel is null when the design-time constructor was used, so this line
            // would throw there.
            FilterViewModel.Update();
        }

        //Specific function for sheetpile explorer. Additional injection that we cannot avoid
        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
            // The filter gets the same project as this picker so that both work on the same
            // scenarios.
            base.SetProjectContext(project);
            FilterViewModel.SetProjectContext(project);
        }

        private void SendDebugNotif()
        {
        }
    }
}
