/*
 * Presents one wall of a Dralelia scenario in the sheet pile tab. Numeric inputs such as top
 * level, lambda, beta D and the HZM/AZ ratio are shown as validated text, along with flags for the
 * project type, the earth support choice and a chain of catalog selections: series type, sort
 * order, section, HZM solution, HZM sort and HZM/AZ combination. Each selection setter records the
 * old and new value with MonitoredUndo, writes to _wall.MainPicker and then calls Refresh or
 * RefreshHZM so the lists further down the chain are reloaded from _provider. It ends by sending
 * OnDataChangedMessage. SetProjectContext or SyncWithModel builds the validators and loads the
 * lists, and Update re-raises every bound property and forwards to the four support view models.
 */
using Business.Dralelia.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Common;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using Common.Utils;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;
using System.Linq;
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;
using ViewModels.Messages;
using ViewModels.Shared;
using Unity;
using MonitoredUndo;
using System.IO;


namespace ViewModels.ViewModels.Dralelia.SheetPile
{
    /// <summary>
    /// Owns the strut, anchor, tie rod and anchor tie rod view models and sets itself as their undo
    /// root, so their changes are recorded by MonitoredUndo against this object's root.
    /// </summary>
    public class DraleliaSheetPileTabViewModel : HandleConversionViewModel<IDraleliaScenario>, IDraleliaSheetPileTabViewModel
    {

        #region Fields

        /// <summary>
        /// Wall-level validator; like the two below, it stays null until SetProjectContext or
        /// SyncWithModel builds it around the current _wall parts.
        /// </summary>
        private DraleliaWallValidatable _validatable;
        /// <summary>
        /// Used by the ZTop, Lambda and HzmAzRatio getters and setters, so those properties must
        /// not be read before the validators exist.
        /// </summary>
        private DraleliaGeometryValidatable _geometryValidatable;
        private DraleliaBetaFactorsValidatable _betaFactorsValidatable;

        #endregion Fields

        #region Construction and Initializing methods

        /// <summary>
        /// HZM sort options in display order; the selected index is recomputed from
        /// _wall.MainPicker.HzmSort on each read, so reordering this list changes only the order
        /// shown, not the stored sort.
        /// </summary>
        public List<HzmSortType> HzmSortTypes { get; } =
           new List<HzmSortType>()
           {HzmSortType.Size,HzmSortType.Width, HzmSortType.Weight,HzmSortType.Stiffness };


        /// <summary>
        /// Sheet pile sort options; SheetPileSortCriterias is projected from this list in the same
        /// order, so a UI position maps directly onto an entry here.
        /// </summary>
        private List<SheetPileSortType> _sortList { get; set; } = new List<SheetPileSortType>()
              {
            SheetPileSortType.Default,
            SheetPileSortType.ByWeightPerUnitsProfile,
            SheetPileSortType.ByWeightPerUnitsSurfaceAreaStrip,
            SheetPileSortType.ByWeightPerSquareMeterDecreasing
              };

        /// <summary>
        /// Builds an instance with no messenger and a default token, and leaves Strut, Anchor,
        /// TieRod, AnchorTieRod, HzmSolutions and SheetPileTypes null.
        /// </summary>
        public DraleliaSheetPileTabViewModel() : base(null, default(RegisterToken)) { }

        /// <summary>
        /// HzmSolutions and SheetPileTypes are only loaded when _provider is already set during
        /// construction; otherwise they stay null and every index property that reads them cannot
        /// be used.
        /// </summary>
        [InjectionConstructor]
        public DraleliaSheetPileTabViewModel(IMessenger messenger, IDraleliaAnchorViewModel anchor, ITieRodViewModel tieRod,
            IStrutViewModel strut, IAnchorTieRodViewModel anchorTieRod) : base(messenger, RegisterToken.Dralelia)
        {
          
               Strut = strut;
               Anchor = anchor;
                TieRod = tieRod;
                AnchorTieRod = anchorTieRod;
                // Undo roots are assigned before any project context is set, so the first change
                // made through this tab or a sub view model is already tracked.
                UndoRootValue = this;
                Strut.UndoRootValue = this;
                Anchor.UndoRootValue = this;
                TieRod.UndoRootValue = this;
                AnchorTieRod.UndoRootValue = this;
                if (_provider != null)
                {
                    HzmSolutions = _provider.GetHzmSolutions();
                    SheetPileTypes = new List<DataBaseSerieType>(_provider.GetDraleliaSheetPileTypes());
                }
          
        }

        public IStrutViewModel Strut { get; set; }

        public IDraleliaAnchorViewModel Anchor { get; set; }

        public ITieRodViewModel TieRod { get; set; }

        public IAnchorTieRodViewModel AnchorTieRod { get; set; }

        #endregion Construction and Initializing methods

        #region Public

        /// <summary>
        /// Each project-type flag reads the current scenario at every call and raises nothing
        /// itself; Update notifies them together after the scenario changes.
        /// </summary>
        public bool IsProjectCantilever
        {
            get { return _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.CantileverWall; }
        }

        public bool IsBetaVisible
        {
            get { return _wall.BetaFactorsNeeded; }
        }

        public bool IsProjectAnchored
        {
            get { return _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.AnchoredWall; }
        }

        public bool IsProjectPropped
        {
            get { return _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.ProppedWall; }
        }

        public bool IsProjectAnchorWallAndHeadWall
        {
            get { return _scenarioManager.CurrentScenario.IsProjectTypeHeadWallAndAnchorWall; }
        }

        public bool IsProjectAnchor
        {
            get { return _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.AnchorWall; }
        }

        /// <summary>
        /// Bridges the model's double in meters and a UnitsNet Length, so the text conversions
        /// below can work in either unit system.
        /// </summary>
        public Length _zTop
        {
            get { return Length.FromMeters(_wall.Geometry.ZTopSheetPile); }
            set { _wall.Geometry.ZTopSheetPile = value.Meters; }
        }

        public string ZTop
        {
            get
            {
                // Validation runs on every read, so a value loaded from the model is flagged as in
                // error even if the user never edited it.
                CheckFieldInError("ZTop", _geometryValidatable.CheckZtop(_wall.Geometry.ZTopSheetPile), DataValueType.ZTop);

                // Converted to meters or feet according to UndoRedoViewModel.CurrentSystemUnit, so
                // the same stored length shows differently in metric and imperial.
                return _zTop.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit);
            }
            set
            {
                // A rejected entry keeps the level as it was (UnitsNet holds no NaN), and the
                // validator receives the parsed length in meters.
                _zTop = SetPropertyNew(value, _zTop, ZTop, nameof(ZTop), DataValueType.ZTop, _zTop,
                        x => _geometryValidatable.CheckZtop(x.Meters));

                // Sent after the model is written, so listeners reading the wall see the new
                // level.
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Raw model value; Lambda is the validated text view of it.
        /// </summary>
        public double _lambda
        {
            get { return _wall.Geometry.Lambda; }
            set { _wall.Geometry.Lambda = value; }
        }

        public string Lambda
        {
            get
            {
                // Unlike ZTop, this passes a specific translated message for the error.
                CheckFieldInError("Lambda", _geometryValidatable.CheckLambda(_lambda), DataValueType.WallLambda, LanguageProvider.GetError("WallLambdaError"));

                return _lambda.FromDouble("N2");
            }
            set
            {
                // Where ZTop passes its current length as the sixth argument, the double
                // properties pass double.NaN; the validator receives the parsed double directly.
                _lambda = SetPropertyNew(value, _lambda, Lambda, nameof(Lambda),
                    DataValueType.WallLambda, double.NaN, x => _geometryValidatable.CheckLambda(x),
                    LanguageProvider.GetError("WallLambdaError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Z pile sections always report a beta D of 1.00 regardless of the entered factor; other
        /// sections show the entered value.
        /// </summary>
        public string RealBetaD
        {
            get
            {
                // Without a chosen section the entered beta D text is returned.
                if (_wall.MainPicker.SheetSection != null)
                {
                    if (_wall.MainPicker.SheetSection.Type == SheetPileType.ZPile)
                        return "1.00";
                }

                return BetaD;
            }
        }

        public double _betaD
        {
            get { return _wall.BetaFactors.BetaD; }
            set { _wall.BetaFactors.BetaD = value; }
        }

        public string BetaD
        {
            get
            {
                // Validation uses the beta factors validator, which was built with both the beta
                // factors and the whole wall.
                CheckFieldInError("BetaD", _betaFactorsValidatable.CheckBetaD(_betaD), DataValueType.BetaD, LanguageProvider.GetError("BetaDError"));

                return _betaD.FromDouble("N2");
            }
            set
            {
                // Same pattern as Lambda: parse, validate with CheckBetaD, write the result to
                // _wall.BetaFactors, then notify.
                _betaD = SetPropertyNew(value, _betaD, BetaD, nameof(BetaD), DataValueType.BetaD,
                    double.NaN, x => _betaFactorsValidatable.CheckBetaD(x), LanguageProvider.GetError("BetaDError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        //Earth Reactions
        public bool ShowEarthSupport
        {
            // Equivalent to "not cantilever and EnableEarthSupport"; for example, a propped wall
            // with the classical method shows it, while a cantilever wall never does.
            get
            {
                //Do not show earth reaction if cantilever.
                if (_scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.CantileverWall)
                    return false;

                //Show earth reaction if it can be enabled.
                if (EnableEarthSupport)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool EnableEarthSupport
        {
            // The classical method enables earth support for every project type, which is checked
            // first.
            get
            {
                //In the classical method enable earth support.
                if (_scenarioManager.CurrentScenario.CalculationMethod == DraleliaCalculationMethod.ClassicalMethod)
                {
                    return true;
                }

                //If project is anchor, or the anchor wall of an anchored project with anchor wall, we have to consider the earth support of the anchor wall.
                if (_scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.AnchorWall ||
                    _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall
                    && _scenarioManager.WallDisplayType == WallDisplayType.AnchorWall)
                {
                    return true;
                }
                //disable it in all other cases.
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Ft ser is only shown for the Eurocode 7 method.
        /// </summary>
        public bool ShowFtSer
        {
            get { return _scenarioManager.CurrentScenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7; }
        }

        //Anchor Summary
        public double ZAnchorCalculated { get; set; }

        public string ZAnchorExplanation
        {
            // Picks one of four texts: the classical method versus any other method, crossed with
            // NaN versus a number. For example, 3.5 in an imperial project is converted to feet
            // and followed by the foot unit text.
            get
            {
                if (_scenarioManager.CurrentScenario.CalculationMethod == DraleliaCalculationMethod.ClassicalMethod)
                {
                    if (double.IsNaN(ZAnchorCalculated))
                    {
                        return LanguageProvider.Get("ZAnchorExplanationClassicalFailure");
                    }
                    else
                    {
                        return string.Format(LanguageProvider.Get("ZAnchorExplanationClassicalSuccess"),
                            Length.FromMeters(ZAnchorCalculated).FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit) + " " + UnitHandler.Instance.UnitMOrFt);
                    }
                }
                else
                {
                    if (double.IsNaN(ZAnchorCalculated))
                    {
                        return LanguageProvider.Get("ZAnchorExplanationEurocodeFailure");
                    }
                    else
                    {
                        return string.Format(LanguageProvider.Get("ZAnchorExplanationEurocodeSuccess"),
                            Length.FromMeters(ZAnchorCalculated).FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit) + " " + UnitHandler.Instance.UnitMOrFt);
                    }
                }
            }
        }

        //EarthSupport

        #region EarthSupportAnchor

        public bool IsAnchorWallEarthSupportFree
        {
            // Reads the earth support of the scenario's AnchorWall, not of the wall held in _wall.
            get { return _scenarioManager.CurrentScenario.AnchorWall.EarthSupport == EarthSupportType.Free; }
        }

        public string EarthSupportName
        {
            get
            {
                // Any value other than Fixed, not only Free, gets the free earth support text.
                if (EarthSupport != EarthSupportType.Fixed)
                {
                    return LanguageProvider.Get("FreeEarthSupport");
                }
                else
                {
                    return LanguageProvider.Get("FixedEarthSupport");
                }
            }
        }

        public EarthSupportType EarthSupport
        {
            get { return _wall.EarthSupport; }
            set
            {
                // Setting the same value again returns early, so no empty undo entry is recorded
                // and no message is sent.
                if (_wall.EarthSupport == value)
                    return;
                // The undo change is recorded before the model is written, so it captures the old
                // value that undo restores.
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "EarthSupport", _wall.EarthSupport, value, "EarthSupport Changed");
                _wall.EarthSupport = value;

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        #endregion EarthSupportAnchor

        //Sheet Pile

        #region Sheet Pile

        public bool EnableSheetPilePart
        {
            // Truth table: any non-HZM series gives true, HZM with a combined solution gives true,
            // and HZM with KingPile or Shaft gives false because those solutions have no sheet
            // pile part.
            get
            {
                //Only enable sheet pile part if:
                //1)Not HZM
                if (SelectedSheetPileType != DataBaseSerieType.HZM_AZ)
                {
                    return true;
                }

                //2)HZM, and there is sheet pile part (for combi HZM).
                if (SelectedSheetPileType == DataBaseSerieType.HZM_AZ &&
                    SelectedHzmSolution != HzmSolutionType.KingPile &&
                    SelectedHzmSolution != HzmSolutionType.Shaft)
                {
                    return true;
                }

                return false;
            }
        }

        public bool EnableHzmPart
        {
            // True exactly for the HZM_AZ series, which is when the HZM selections apply.
            get
            {
                if (SelectedSheetPileType == DataBaseSerieType.HZM_AZ)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Shows the name of the sheet pile.
        /// </summary>
        /// <value>
        /// The name of the section.
        /// </value>
        public string SectionName
        {
            // Same text as SheetSectionName; both ask the picker for its name.
            get { return _wall.MainPicker.GetName(); }
        }

        /// <summary>
        /// Raw model value behind HzmAzRatio; validated by the geometry validator, which also holds
        /// the main picker.
        /// </summary>
        public double _hzmAzRatio
        {
            get { return _wall.Geometry.HzmAzRatio; }
            set { _wall.Geometry.HzmAzRatio = value; }
        }

        public string HzmAzRatio
        {
            get
            {
                CheckFieldInError("HzmAzRatio", _geometryValidatable.CheckHzmAzRatio(_hzmAzRatio), DataValueType.HzmAzRatio,
                                                 LanguageProvider.GetError("HzmAzRatioError"));

                return _hzmAzRatio.FromDouble("N2");
            }
            set
            {
                _hzmAzRatio = SetPropertyNew(value, _hzmAzRatio, HzmAzRatio, nameof(HzmAzRatio),
                    DataValueType.HzmAzRatio, double.NaN, x => _geometryValidatable.CheckHzmAzRatio(x),
                    LanguageProvider.GetError("HzmAzRatioError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Filled once in the constructor and never replaced, so its order is fixed for the life of
        /// this instance.
        /// </summary>
        public List<HzmSolutionType> HzmSolutions { get; }

        private HzmSolutionType SelectedHzmSolution
        {
            // The index falls back to 0, so this needs HzmSolutions to hold at least one entry.
            get { return HzmSolutions[HzmSolutionsSelectedIndex]; }
        }

        private int _hzmSolutionsSelectedIndex
        {
            get
            {
                // Maps the model's value to a list position. A value not in the list shows the
                // first entry, while the model keeps its own value until a new one is chosen.
                int index = HzmSolutions.FindIndex(x => x == _wall.MainPicker.HzmSolution);

                return index != -1 ? index : 0;
            }
            set
            {
                _wall.MainPicker.HzmSolution = HzmSolutions[value];
            }
        }

        public int HzmSolutionsSelectedIndex
        {
            get
            {
                return _hzmSolutionsSelectedIndex;
            }
            set
            {
                // A combo box reports -1 when its selection is cleared, for example while its
                // items are replaced; that is ignored instead of being written to the model.
                if (value == HzmSolutionsSelectedIndex || value == -1)
                    return;

                // Records the index, not the solution, under this property's name with its old and
                // new values.
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "HzmSolutionsSelectedIndex", _hzmSolutionsSelectedIndex, value, "HzmSolutionsSelectedIndex Changed");

                _hzmSolutionsSelectedIndex = value;

                RaisePropertyChanged(() => HzmSolutionsSelectedIndex);
                // The HZM/AZ combinations depend on the solution, so they are reloaded after the
                // model is written.
                RefreshHZM();

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        private int _hzmSortTypeSelectedIndex
        {
            get
            {
                // An HzmSort that is not in HzmSortTypes shows as Size, the first entry.
                int index = HzmSortTypes.FindIndex(x => x == _wall.MainPicker.HzmSort);

                return index != -1 ? index : 0;
            }
            set
            {
                _wall.MainPicker.HzmSort = HzmSortTypes[value];
            }
        }

        public int HzmSortTypeSelectedIndex
        {
            get
            {
                return _hzmSortTypeSelectedIndex;
            }
            set
            {
                if (value == HzmSortTypeSelectedIndex || value == -1)
                    return;

                // Same undo pattern as the HZM solution: the old index is read from the model
                // before the write.
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "HzmSortTypeSelectedIndex", _hzmSortTypeSelectedIndex, value, "HzmSortTypeSelectedIndex Changed");

                _hzmSortTypeSelectedIndex = value;

                RaisePropertyChanged(() => HzmSortTypeSelectedIndex);
                // Changing the HZM sort reorders the combinations, so RefreshHZM picks the current
                // one again by king pile name.
                RefreshHZM();

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Replaced by RefreshHZM whenever the section, HZM solution or HZM sort changes.
        /// </summary>
        public List<IHzmAzCombination> HzmProfiles { get; set; }

        private int _hZMProfilesSelectedIndex
        {
            get
            {
                int index = HzmProfiles.FindIndex(x => x == _wall.MainPicker.HzmAzCombination);

                return index != -1 ? index : 0;
            }
            set
            {
                // -1 clears the combination to null; RefreshHZM relies on this when the new
                // profile list is empty.
                _wall.MainPicker.HzmAzCombination = value != -1 ? HzmProfiles[value] : null;
            }
        }

        public int HZMProfilesSelectedIndex
        {
            get
            {
                return _hZMProfilesSelectedIndex;
            }
            set
            {
                // Last link in the chain: nothing depends on the combination, so no refresh
                // follows.
                if (value == HZMProfilesSelectedIndex || value == -1)
                    return;

                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "HZMProfilesSelectedIndex", _hZMProfilesSelectedIndex, value, "HZMProfilesSelectedIndex Changed");

                _hZMProfilesSelectedIndex = value;

                RaisePropertyChanged(() => HZMProfilesSelectedIndex);

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public IEnumerable<string> SheetPileTypesDisplayed
        {
            // Translated names in the same order as SheetPileTypes, so the displayed position is
            // the index used by SelectedSheetPileTypeIndex.
            get { return SheetPileTypes.Select(x => LanguageProvider.Get(x.ToString())); }
        }

        /// <summary>
        /// Gets the type of the sheet pile.
        /// </summary>
        /// <value>
        /// The type of the sheet pile.
        /// </value>
        public List<DataBaseSerieType> SheetPileTypes { get; }

        private DataBaseSerieType SelectedSheetPileType
        {
            // Resolves through the index fallback, so a series missing from the list reads as the
            // first series.
            get { return SheetPileTypes[SelectedSheetPileTypeIndex]; }
        }

        private int _selectedSheetPileTypeIndex
        {
            get
            {
                // Reads DataBaseType.Value, so the picker must already hold a series type.
                int index = SheetPileTypes.FindIndex(x => x == _wall.MainPicker.DataBaseType.Value);

                return index != -1 ? index : 0;
            }
            set
            {
                _wall.MainPicker.DataBaseType = SheetPileTypes[value];
            }
        }

        public int SelectedSheetPileTypeIndex
        {
            get
            {
                return _selectedSheetPileTypeIndex;
            }
            set
            {
                if (value == SelectedSheetPileTypeIndex || value == -1)
                    return;

                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "SelectedSheetPileTypeIndex", _selectedSheetPileTypeIndex, value, "SelectedSheetPileTypeIndex Changed");

                _selectedSheetPileTypeIndex = value;

                // Refresh reloads the sections for the new series, keeps the current section if
                // one with the same name exists, and then reloads the HZM combinations.
                Refresh();

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public List<ISheetSection> SheetPiles { get; set; }

        public ISheetSection SelectedSheetPile
        {
            get
            {
                // Returns null until SheetPiles has been loaded by Refresh, even if the model
                // already holds a section.
                if (SheetPiles == null || _wall.MainPicker.SheetSection == null)
                    return null;

                return _wall.MainPicker.SheetSection;
            }
            set
            {
                // Compared against the model directly, so choosing the same object again records
                // no undo entry.
                if (value == _wall.MainPicker.SheetSection)
                    return;

                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "SelectedSheetPile", SelectedSheetPile, value, "SelectedSheetPile Changed");

                _wall.MainPicker.SheetSection = value;

                // Combinations are built from the section, so they are reloaded after it changes.
                RefreshHZM();

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        #region Sheet Pile

        public ObservableCollection<string> SheetPileSortCriterias
        {
            get
            {
                // A new collection is built on each read from the translated descriptions, which
                // is why Update raises it again after a language or project change.
                var list = _sortList.Select(x => LanguageProvider.Get(x.GetDescription()));

                return new ObservableCollection<string>(list);
            }
        }

        private int _selectedSortIndex
        {
            get
            {
                int index = _sortList.FindIndex(x => x == _wall.MainPicker.SheetPileSort);

                return index != -1 ? index : 0;
            }
            set
            {
                _wall.MainPicker.SheetPileSort = _sortList[value];
            }
        }

        public int SheetPileSelectedSortIndex
        {
            get
            {
                return _selectedSortIndex;
            }
            set
            {
                // Compares with the private index, which reads the model's sort and so gives the
                // same value as the public getter.
                if (value == _selectedSortIndex || value == -1)
                    return;

                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "SheetPileSelectedSortIndex", _selectedSortIndex, value, "SheetPileSelectedSortIndex Changed");

                _selectedSortIndex = value;

                // Refresh runs before the notification, so the view sees the reordered SheetPiles
                // and the kept section together.
                Refresh();

                RaisePropertyChanged(() => SheetPileSelectedSortIndex);

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        #endregion Sheet Pile

        public string SheetSectionName
        {
            get { return _wall.MainPicker.GetName(); }
        }

        public bool ShowSheetPileImage
        {
            // True when a named section is chosen; SheetPileFile still returns null for HZM_AZ
            // even when this is true.
            get { return _wall.MainPicker.SheetSection?.Name != null; }
        }

        public BitmapImage SheetPileFile
        {
            get
            {
                // Builds an image path under the application's SheetPiles folder. For a section
                // named "X 12/5" in imperial units it looks for "X 12-5-imp.png", since '/' cannot
                // appear in a file name.
                string sheetPile = string.Empty;

                if (_wall.MainPicker.DataBaseType != DataBaseSerieType.HZM_AZ)
                {
                    bool check = true;

                    if (_wall.MainPicker.SheetSection != null && _wall.MainPicker.SheetSection.Name != null)
                    {
                        string unit = string.Empty;
                        if (UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Imperial)
                            unit = "-imp";

                        var sheetName = _wall.MainPicker.SheetSection?.Name?.Replace('/', '-');
                        sheetPile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SheetPiles/" + sheetName + unit + ".png");

                        // When the section's own picture does not exist, the generic picture below
                        // is used.
                        if (!File.Exists(sheetPile))
                        {
                            check = false;
                        }
                    }
                    else
                    {
                        check = false;
                    }

                    // When the section has no own picture or no section is chosen, a generic
                    // overview picture is used instead. It is "Z" for Z pile and unknown sections
                    // and "U" otherwise.
                    if (!check)
                    {
                        // Only the generic path for the section's own picture is tested; the
                        // generic picture path is not checked for existence.
                        var sheetName = string.Empty;

                        if (_wall.MainPicker.SheetSection != null && _wall.MainPicker.SheetSection.Name != null)
                        {
                            if (_wall.MainPicker.SheetSection.Type == SheetPileType.ZPile)
                            {
                                sheetName = "Z";
                            }
                            else
                            {
                                sheetName = "U";
                            }
                        }
                        else
                        {
                            sheetName = "Z";
                        }
                        // find the pile overview image;
                        sheetPile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SheetPiles/" + sheetName + ".png");
                    }
                }
                else
                {
                    // HZM combinations have no picture.
                    return null;
                }

                // Path.Combine gives an absolute path, which Uri accepts as a file URI for
                // BitmapImage.
                return new BitmapImage(new Uri(sheetPile));
            }
        }

        private void Refresh()
        {
            //Stores the current value, because if it is not possible to select the same profile as the current profile
            //Then we set the new value, otherwise we keep the same profile as selected
            var currentSheetPile = _wall.MainPicker.SheetSection;

            // Reloaded with the current series and sort; the second argument is null here.
            SheetPiles = _provider.GetSheetPiles(_wall.MainPicker.DataBaseType.Value, null, _wall.MainPicker.SheetPileSort);

            int index = -1;

            if (currentSheetPile != null)
            {
                if (SheetPiles.Exists(x => x.Name == currentSheetPile.Name))
                {
                    index = SheetPiles.FindIndex(x => x.Name == currentSheetPile.Name);
                }
            }

            // If no section was chosen or its name is absent in the new list, the first entry is
            // taken, so the provider must return at least one section.
            if (index == -1)
                _wall.MainPicker.SheetSection = SheetPiles[0];
            else
            {
                // Stores the instance from the freshly loaded list, not the previous object, so
                // SelectedSheetPile matches an item in SheetPiles. No undo entry is recorded for
                // this automatic change.
                _wall.MainPicker.SheetSection = SheetPiles.Find(x => x.Name == currentSheetPile.Name);
            }

            // Runs last because the combinations depend on the section set above.
            RefreshHZM();
        }

        private void RefreshHZM()
        {
            #region HZM

            // The current combination is matched again by king pile name after the list is
            // rebuilt.
            var currentHZM = _wall.MainPicker.HzmAzCombination;

            HzmProfiles = _provider.GetHzmAzCombinations(_wall.MainPicker.HzmSort,
                _wall.MainPicker.SheetSection,
                _wall.MainPicker.HzmSolution);

            // When no combination was chosen, currentHZM?.KingPileName is null and only an entry
            // with a null king pile name would match.
            int index = HzmProfiles.FindIndex(x => x.KingPileName == currentHZM?.KingPileName);

            // Not found in a non-empty list selects the first entry; found keeps that position; an
            // empty list leaves -1, which stores null.
            if (index == -1 && HzmProfiles != null && HzmProfiles.Count > 0)
                _hZMProfilesSelectedIndex = 0;
            else
                _hZMProfilesSelectedIndex = index;

            #endregion HZM
        }

        #endregion Sheet Pile

        #endregion Public

        #region Public Methods

        public override void SetProjectContext(IScenarioManager<IDraleliaScenario> project)
        {
            // The base call runs first; everything after it reads _wall, _scenarioManager and
            // _provider as they stand after that call.
            base.SetProjectContext(project);

            Anchor.SetProjectContext(project);
            TieRod.SetProjectContext(project);
            Strut.SetProjectContext(project);
            AnchorTieRod.SetProjectContext(project);

            // Validators are rebuilt for the new context because each is constructed around
            // specific wall parts.
            _validatable = new DraleliaWallValidatable(_wall, _scenarioManager.CurrentScenario, _provider);
            _geometryValidatable = new DraleliaGeometryValidatable(_wall.Geometry, _provider, _wall.MainPicker);
            _betaFactorsValidatable = new DraleliaBetaFactorsValidatable(_wall.BetaFactors, _provider, _wall);

            // Loads SheetPiles and HzmProfiles for the wall just set, so the selection properties
            // have lists to index.
            Refresh();
        }

        public override void ResetValues()
        {
            //Do not reset any values.
        }

        public override void SyncWithModel()
        {
            // Same rebuild as SetProjectContext without changing context or the sub view models,
            // so validators and lists follow the current wall objects.
            _validatable = new DraleliaWallValidatable(_wall, _scenarioManager.CurrentScenario, _provider);
            _geometryValidatable = new DraleliaGeometryValidatable(_wall.Geometry, _provider, _wall.MainPicker);
            _betaFactorsValidatable = new DraleliaBetaFactorsValidatable(_wall.BetaFactors, _provider, _wall);
            Refresh();
        }

        /// <summary>
        /// Raises every bound property by name, because most getters compute from the model on each
        /// read and no setter notifies for them.
        /// </summary>
        public override void Update()
        {
            //Wall view
            RaisePropertyChanged("ElevationDefinition");
            RaisePropertyChanged(() => ZTop);
            RaisePropertyChanged(() => Lambda);
            RaisePropertyChanged(() => BetaD);
            RaisePropertyChanged(() => IsBetaVisible);
            RaisePropertyChanged(() => ShowFtSer);

            RaisePropertyChanged(() => IsProjectCantilever);
            RaisePropertyChanged(() => IsProjectPropped);
            RaisePropertyChanged(() => IsProjectAnchor);
            RaisePropertyChanged(() => IsProjectAnchorWallAndHeadWall);
            RaisePropertyChanged(() => IsProjectAnchored);

            //EarthReaction
            RaisePropertyChanged(() => EarthSupport);
            RaisePropertyChanged(() => ShowEarthSupport);
            RaisePropertyChanged(() => EnableEarthSupport);
            RaisePropertyChanged(() => IsAnchorWallEarthSupportFree);
            RaisePropertyChanged(() => ZAnchorExplanation);

            //Sheet pile
            RaisePropertyChanged(() => SelectedSheetPileTypeIndex);
            RaisePropertyChanged(() => SheetPileTypes);
            RaisePropertyChanged(() => SheetPileSelectedSortIndex);
            RaisePropertyChanged(() => SheetPileSortCriterias);
            RaisePropertyChanged(() => SelectedSheetPile);
            RaisePropertyChanged(() => SheetPiles);

            RaisePropertyChanged(() => EnableSheetPilePart);
            RaisePropertyChanged(() => EnableHzmPart);
            RaisePropertyChanged(() => HzmSolutions);
            RaisePropertyChanged(() => HzmSolutionsSelectedIndex);
            RaisePropertyChanged(() => HZMProfilesSelectedIndex);
            RaisePropertyChanged(() => HzmProfiles);
            RaisePropertyChanged(() => HzmSortTypes);
            RaisePropertyChanged(() => HzmSortTypeSelectedIndex);
            RaisePropertyChanged(() => HzmAzRatio);

            RaisePropertyChanged(() => ShowSheetPileImage);
            RaisePropertyChanged(() => SheetPileFile);

            // The sub view models refresh after this tab, using the context passed to them in
            // SetProjectContext.
            Anchor.Update();
            TieRod.Update();
            Strut.Update();
            AnchorTieRod.Update();
        }

        #endregion Public Methods
    }
}
