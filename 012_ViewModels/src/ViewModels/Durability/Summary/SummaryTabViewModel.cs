/*
 * Builds a summary grid with one row per sheet pile and one column per steel grade; each cell
 * holds a formatted safety or utilization value. The optimization factor and four reduction-factor
 * index setters all call Update, which runs LoadScreen and then re-raises every bound property.
 * LoadScreen first checks with the calculation provider that a calculation is possible and clears
 * the table if it is not. Otherwise it computes results for all sheet piles and grades, builds
 * grouped two-line column headers, and fills the rows with values and status markers. Language
 * changes only refresh the titles and legend flags.
 */
using Business.Durability;
using Business.Durability.Interface;
using Business.Interfaces;
using Business.Shared;
using Business.Shared.Interface;
using Common.Configuration;
using Common.Enums;
using Common.Language;
using Common.Logging;
using Common.Utils;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Media.Animation;
using Unity;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Summary
{
    public class SummaryTabViewModel : HandleConversionViewModel<IDurabilityScenario>, ISummaryTabViewModel
    {
        /// <summary>
        /// Set only by the injection constructor; the parameterless constructor leaves it null, so
        /// LoadScreen needs the injected instance.
        /// </summary>
        private IDurabilityCalculationProvider _durabilityCalculationProvider;

        /// <summary>
        /// Replaced by a new instance on each successful load; when no calculation is possible it
        /// is reset in place, losing its columns and rows.
        /// </summary>
        public DataTable SummaryDataTable { get; set; } = new DataTable();
        private Common.Enums.OptimizationFactorType _optimizationFactor;
        private int _selectedReductionFactorAmLocorFrontIndex;
        private int _selectedReductionFactorAmLocorBackIndex;
        private int _selectedReductionFactorA690FrontIndex;
        private int _selectedReductionFactorA690BackIndex;

        /// <summary>
        /// The selected indices map onto these lists to get the factor actually passed to the
        /// calculation; for example, index 2 here gives 5, and the default index 0 gives 1 in both
        /// lists.
        /// </summary>
        public List<int> ReductionFactorsAmLocor { get; } = new List<int>() { 1, 3, 5 };
        public List<int> ReductionFactorsA690 { get; } = new List<int>() { 1, 2, 3 };
        public SummaryTabViewModel()
            : base(null, default(RegisterToken))
        {
        }

        [InjectionConstructor]
        public SummaryTabViewModel(IDurabilityCalculationProvider DurabilityCalculationProvider, IMessenger messenger)
            :base(messenger, RegisterToken.Durability)
        {
            _durabilityCalculationProvider = DurabilityCalculationProvider;

            // Only titles and legend flags are re-raised here; the table headers take their type
            // names at load time and are rebuilt on the next Update.
            Messenger.Register<OnChangeLanguageMessage>(this, x => LoadSfTitle());
        }

        /// <summary>
        /// Gets and sets optimization factor
        /// </summary>
        public Common.Enums.OptimizationFactorType OptimizationFactor
        {
            get => _optimizationFactor;
            set
            {
                // Skipping an unchanged value avoids a full recomputation, since every real change
                // calls Update.
                if (value == _optimizationFactor)
                    return;

                _optimizationFactor = value;
                RaisePropertyChanged(nameof(OptimizationFactor));

                Update();
            }
        }
        /// <summary>
        /// Gets whether all corrosion values are zero
        /// </summary>
        public bool IsCorrosionNull
        {
            get
            {
                // Starts true and turns false at the first corrosion value with a non-zero total
                // for either flag value; an empty Corrosions collection therefore yields true.
                bool isNull = true;

                foreach (ICorrosionValue corValue in _wall.CorrosionRates.Corrosions)
                {

                    if (_scenarioManager.CurrentScenario.GetTotalCorrosion(_wall, corValue, false) != 0 ||
                        _scenarioManager.CurrentScenario.GetTotalCorrosion(_wall, corValue, true) != 0)
                    {
                        isNull = false;
                        break;
                    }
                }

                return isNull;
            }
        }

        /// <summary>
        /// Gets and sets selected reductionfactor index -> front
        /// </summary>
        public int SelectedReductionFactorAmLocorFrontIndex
        {
            get => _selectedReductionFactorAmLocorFrontIndex;
            set
            {
                // -1 (no selection in the view) is ignored, so the last valid index stays in use
                // and indexing ReductionFactorsAmLocor cannot fail on it.
                if (value == -1 || value == _selectedReductionFactorAmLocorFrontIndex)
                    return;

                _selectedReductionFactorAmLocorFrontIndex = value;
                Update();
            }
        }

        /// <summary>
        /// Gets and sets selected reductionfactor index -> back
        /// </summary>
        public int SelectedReductionFactorAmLocorBackIndex
        {
            get => _selectedReductionFactorAmLocorBackIndex;
            set
            {
                if (value == -1 || value == _selectedReductionFactorAmLocorBackIndex)
                    return;

                _selectedReductionFactorAmLocorBackIndex = value;
                Update();
            }
        }

        /// <summary>
        /// Gets and sets selected reductionfactor index -> front
        /// </summary>
        public int SelectedReductionFactorA690FrontIndex
        {
            get => _selectedReductionFactorA690FrontIndex;
            set
            {
                if (value == -1 || value == _selectedReductionFactorA690FrontIndex)
                    return;

                _selectedReductionFactorA690FrontIndex = value;
                Update();
            }
        }

        /// <summary>
        /// Gets and sets selected reductionfactor index -> back
        /// </summary>
        public int SelectedReductionFactorA690BackIndex
        {
            get => _selectedReductionFactorA690BackIndex;
            set
            {
                if (value == -1 || value == _selectedReductionFactorA690BackIndex)
                    return;

                _selectedReductionFactorA690BackIndex = value;
                Update();
            }
        }

        /// <summary>
        /// Gets the calculation method
        /// </summary>
        public CalculationMethod CalculationMethod => _scenarioManager.CurrentScenario.CalculationMethod;


        /// <summary>
        /// Gets and sets the safety factor that compares with the safety factor of the rods
        /// </summary>
        public double AsdSf { get; set; }

        public string SfTitle => CalculationMethod == CalculationMethod.ASD
            ? LanguageProvider.Get("SafetyFactor")
            : LanguageProvider.Get("UtilizationFactor");

        /// <summary>
        /// Set true while rows are built when a status 2 or 3 result appears; within this class
        /// they are cleared only by ResetValues.
        /// </summary>
        public bool DisplayStatus2 { get; set; }
        public bool DisplayStatus3 { get; set; }

        /// <summary>
        /// Sets the language of the datagrid title
        /// </summary>
        private void LoadSfTitle()
        {
            RaisePropertyChanged(nameof(DisplayStatus2));
            RaisePropertyChanged(nameof(DisplayStatus3));
            RaisePropertyChanged(nameof(SfTitle));
        }

        /// <summary>
        /// Load screen
        /// </summary>
        public void LoadScreen()
        {
            Logging.Trace("Loading Sf summary");

            // For other calculation methods AsdSf keeps its previous value; it is read only in the
            // ASD formatting branch.
            if (CalculationMethod == CalculationMethod.ASD)
            {
                AsdSf = _scenarioManager.CurrentScenario.FS;
            }

            LoadSfTitle();

            List<string> errors = new List<string>();

            // The field is written instead of the property because the setter would call Update,
            // and so LoadScreen, from inside LoadScreen.
            if (IsCorrosionNull)
            {
                _optimizationFactor = Common.Enums.OptimizationFactorType.Simple;
                RaisePropertyChanged(nameof(OptimizationFactor));
            }

            // When the calculation cannot run, the grid is emptied and the view is told, rather
            // than showing stale results.
            if (!_durabilityCalculationProvider.IsCalculationPossible(_scenarioManager.CurrentScenario, _wall, UndoRedoViewModel.CurrentSystemUnit, out errors))
            {
                SummaryDataTable.Reset();
                RaisePropertyChanged(nameof(SummaryDataTable));
                return;
            }

            // Reduction factors are passed as values looked up by the selected indices; for
            // example, an A690 back index of 1 gives 2.
            List<SheetPileTotalResult> results = _durabilityCalculationProvider.ComputeAllSheetPilesForAllSteelGrades(
                scenario: _scenarioManager.CurrentScenario.CopyFrom(),
                wall: _wall.CopyFrom(),
                unitSystem: UndoRedoViewModel.CurrentSystemUnit,
                serie: _wall.MainPicker.DataBaseType,
                optimizationFactor: _optimizationFactor,
                amLocorFrontFactor: ReductionFactorsAmLocor[SelectedReductionFactorAmLocorFrontIndex],
                amLocorBackFactor: ReductionFactorsAmLocor[SelectedReductionFactorAmLocorBackIndex],
                a690FrontFactor: ReductionFactorsA690[SelectedReductionFactorA690FrontIndex],
                a690BackFactor: ReductionFactorsA690[SelectedReductionFactorA690BackIndex]);

            if (results == null)
            {
                SummaryDataTable.Reset();
                RaisePropertyChanged(nameof(SummaryDataTable));
                return;
            }

            SummaryDataTable = new DataTable();

            List<ISteelGrade> steelGrades = _provider.GetSteelGrades(UndoRedoViewModel.CurrentSystemUnit);

            // The first column holds sheet pile names; its header is a soft hyphen, which renders
            // as nothing.
            SummaryDataTable.Columns.Add("\u00AD");

            // Sort steel grades first on type order and then order
            steelGrades = steelGrades.OrderBy(x => x.Type.Order).ThenBy(x => x.Order).ToList();

            // For every different steelgrade type make one column
            List<ISteelGradeType> steelGradeTypes = steelGrades.Select(x => x.Type).Distinct(new SteelGradeTypeEqualityComparer()).ToList().OrderBy(x => x.Order).ToList();

            // amountOfSteelGradesForThatType holds the exclusive end index of the current run, not
            // a count, and amountThatProtected holds its start index.
            int amountOfSteelGradesForThatType = 0;
            int index = 0;
            int amountThatProtected = 0;

            for (int i = 0; i < steelGrades.Count; i++)
            {
                string columnHeader = string.Empty;

                // At each run start the end is the type's count plus i. For types A with 3 grades
                // and B with 2: at i=0, start=0 and end=3; at i=3, start=3 and end=5.
                if (i == 0 || steelGrades[i].Type.Type != steelGrades[i - 1].Type.Type)
                {
                    amountOfSteelGradesForThatType = steelGrades.Where(x => x.Type.Type == steelGradeTypes[index].Type).Count() + i;
                    amountThatProtected = i;
                    index++;
                }

                // Only the middle column of a run shows the type name: (0+3)/2=1 for A and
                // (3+5)/2=4 for B, using integer division.
                if (i == (amountThatProtected + amountOfSteelGradesForThatType) / 2)
                {
                    // Finds the configured language pair whose Second matches the current language
                    // and uses its First as the key into the type's translations.
                    columnHeader += steelGradeTypes[index - 1].Translations[ConfigurationHandler.Languages.Find(x => x.Second == LanguageProvider.GetCurrentLanguage()).First];
                }
                else
                {
                    columnHeader += "\u00AD";
                }

                // The newline splits each header into a type-name line and a grade-name line.
                columnHeader += Environment.NewLine;

                if (steelGrades[i].Type.Type == SteelGradeTypeEnum.AMLocor)
                {
                    // Dots become a look-alike one-dot leader because WPF bindings read a dot in a
                    // DataTable column name as a path separator. AMLocor grade names also lose
                    // their first 7 characters, so those names must be at least 7 long or Remove
                    // throws.
                    columnHeader += steelGrades[i].Name.Replace('.', '․').Remove(0, 7);
                }
                else
                {
                    columnHeader += steelGrades[i].Name.Replace('.', '․');
                }

                // A trailing soft hyphen marks the last grade column of each type group and the
                // final column.
                if (i != 0 && i < steelGrades.Count - 1 && steelGrades[i].Type.Type != steelGrades[i + 1].Type.Type ||
                    i == steelGrades.Count - 1)
                {
                    columnHeader += "\u00AD";
                }

                SummaryDataTable.Columns.Add(columnHeader);
            }

            foreach (SheetPileTotalResult result in results)
            {
                List<string> rows = new List<string>();

                // Each row starts with the sheet pile name; the remaining cells follow steelGrades
                // order, so they line up with the headers.
                rows.Add(result.SheetPile.Name + "\u00AD");

                for (int i = 0; i < steelGrades.Count; i++)
                {
                    ISteelGrade sg = steelGrades[i];

                    bool hasRow = false;
                    string value = string.Empty;
                    // Results are matched to grades by name, and the first match wins because of
                    // the break.
                    foreach (Pair<SteelGradeLink, double> data in result.SteelGradeResults)
                    {
                        if (sg.Name == data.First.Grade.Name)
                        {
                            hasRow = true;

                            // Round value to 2 decimals and fill value
                            if (CalculationMethod == CalculationMethod.ASD)
                            {
                                // In ASD, values above FSMax show as "> FSMax" (positive infinity
                                // lands here). NaN, negative infinity or anything below 90% of
                                // AsdSf shows "-"; with AsdSf 1.5, 1.30 gives "-" and 1.40 gives
                                // "1.40".
                                if (data.Second > _scenarioManager.CurrentScenario.FSMax)
                                {
                                    value = "> " + _scenarioManager.CurrentScenario.FSMax.ToString("N2");
                                }
                                else if (double.IsInfinity(data.Second) || double.IsNaN(data.Second) || data.Second < 0.9 * AsdSf)
                                {
                                    value = "-";
                                }
                                else
                                {
                                    value = data.Second.ToString("N2");
                                }
                            }
                            else
                            {
                                // Otherwise values are utilizations, and those above 1.10 show
                                // "-"; for example, 1.05 gives "1.05" and 1.20 gives "-".
                                if (double.IsInfinity(data.Second) || double.IsNaN(data.Second) || data.Second > 1.10)
                                {
                                    value = "-";
                                }
                                else
                                {
                                    value = data.Second.ToString("N2");
                                }
                            }

                            // Display warnings/optimization messages
                            if (data.First.Status == 2)
                            {
                                value += "°°";
                                DisplayStatus2 = true;
                            }
                            else if (data.First.Status == 3)
                            {
                                value += "°°°";
                                DisplayStatus3 = true;
                            }
                            break;
                        }
                    }

                    if (!hasRow)
                    {
                        // A grade with no result for this sheet pile shows a single degree sign,
                        // which differs from the two- and three-sign status markers.
                        value = "°";
                    }

                    // Mirrors the header marking so each group's last cell carries the same
                    // trailing soft hyphen.
                    if (i < steelGrades.Count - 1 && sg.Type.Type != steelGrades[i + 1].Type.Type ||
                        i == steelGrades.Count - 1)
                    {
                        value += "\u00AD";
                    }

                    rows.Add(value);
                }

                    SummaryDataTable.Rows.Add(rows.ToArray());
            }

            RaisePropertyChanged(nameof(SummaryDataTable));

            Logging.Trace("Finished loading Sf summary");
        }

        /// <summary>
        /// Resets values (after undo etc).
        /// </summary>
        public override void ResetValues()
        {
            // The optimization factor is reset through the field, so it triggers no Update, but
            // each index setter still calls Update when the index was not already 0.
            _optimizationFactor = OptimizationFactorType.Simple;
            SelectedReductionFactorAmLocorFrontIndex = 0;
            SelectedReductionFactorAmLocorBackIndex = 0;
            SelectedReductionFactorA690FrontIndex = 0;
            SelectedReductionFactorA690BackIndex = 0;
            DisplayStatus2 = false;
            DisplayStatus3 = false;
        }

        /// <summary>
        /// Syncs the viewmodel with the model (after undo etc).
        /// </summary>
        public override void SyncWithModel()
        {
        }

        /// <summary>
        /// Updates the viewmodel.
        /// </summary>
        public override void Update()
        {
            // The table is rebuilt first, so the property notices and the final LoadSfTitle
            // reflect the legend flags set while the rows were filled.
            LoadScreen();

            RaisePropertyChanged(nameof(ZIndex));
            RaisePropertyChanged(nameof(OptimizationFactor));
            RaisePropertyChanged(nameof(SummaryDataTable));
            RaisePropertyChanged(nameof(CalculationMethod));
            RaisePropertyChanged(nameof(ReductionFactorsAmLocor));
            RaisePropertyChanged(nameof(SelectedReductionFactorAmLocorFrontIndex));
            RaisePropertyChanged(nameof(SelectedReductionFactorAmLocorBackIndex));
            RaisePropertyChanged(nameof(ReductionFactorsA690));
            RaisePropertyChanged(nameof(SelectedReductionFactorA690FrontIndex));
            RaisePropertyChanged(nameof(SelectedReductionFactorA690BackIndex));
            RaisePropertyChanged(nameof(IsCorrosionNull));

            LoadSfTitle();
        }
    }
}
