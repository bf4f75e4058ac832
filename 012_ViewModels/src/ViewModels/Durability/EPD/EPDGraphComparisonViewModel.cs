/*
 * Builds a column chart that compares EPD results from several scenarios for one selected line.
 * Model holds one result synthesis per scenario, while Lines holds view models built from a single
 * synthesis by CreateVmLines. SelectedLineIndex picks an entry in Lines, and its Id is matched
 * against the lines of every scenario in Model to fill one column series per scenario. Labels and
 * the column values follow the same order: A1-A3, then C3 and D if recycling applies, then A4 if
 * transport is shown, then TotalPerUse and Total. CreateVmLines does not redraw, so Update, or
 * setting SelectedLineIndex, must follow it.
 */
using Business.Durability.EPD;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using LiveCharts;
using LiveCharts.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Unity;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.EPD
{
    public class EPDGraphComparisonViewModel : HandleConversionViewModel<IDurabilityScenario>, IEPDGraphComparisonViewModel
    {
        #region Properties

        public List<IEPDResultSynthesis> Model { get; set; } = new List<IEPDResultSynthesis>();

        public ObservableCollection<IEPDLineSynthesisViewModel> Lines { get; set; } = new ObservableCollection<IEPDLineSynthesisViewModel>();
        public List<IEPDScenarioViewModel> EpdScenarios { get; set; } = new List<IEPDScenarioViewModel>();

        #endregion Properties

        #region Constructors

        public EPDGraphComparisonViewModel()
            : base(null, RegisterToken.None) { }

        [InjectionConstructor]
        public EPDGraphComparisonViewModel(IMessenger messenger) : base(messenger, RegisterToken.All) { }

        #endregion constructors

        #region Properties

        /// <summary>
        /// Public backing value. Writing it directly, as CreateVmLines does, skips the Update that
        /// the SelectedLineIndex setter runs.
        /// </summary>
        public int _selectedLineIndex { get; set; }

        public int SelectedLineIndex
        {
            get => _selectedLineIndex;
            set
            {
                _selectedLineIndex = value;
                Update();
            }
        }
        /// <summary>
        /// Returns null rather than throwing when Lines is empty or the index is out of range. For
        /// example, with 3 lines an index of 3 gives null.
        /// </summary>
        public IEPDLineSynthesisViewModel SelectedLine => Lines != null && Lines.Count > 0 && SelectedLineIndex >= 0 && Lines.Count > SelectedLineIndex ? Lines[SelectedLineIndex] : null;

        public SeriesCollection SeriesCollection { get; set; }

        /// <summary>
        /// Must stay in step with the values added in CalculateGraphPoints. With both recycling and
        /// transport on, there are six labels: A1-A3, C3, D, A4, the TotalPerUse label and the
        /// Total label.
        /// </summary>
        public string[] Labels
        {
            get
            {
                List<string> DisplayedLabels = new List<string>();

                DisplayedLabels.Add("A1-A3");
                if (IsRecyclingAndReuse)
                {
                    DisplayedLabels.Add("C3");
                    DisplayedLabels.Add("D");
                }

                if (ShowTransport) { DisplayedLabels.Add("A4"); }

                DisplayedLabels.Add(LanguageProvider.Get("TotalPerUse"));
                DisplayedLabels.Add(LanguageProvider.Get("Total"));

                return DisplayedLabels.ToArray();
            }
        }
        /// <summary>
        /// Axis text uses scientific notation with three decimals, so 1234.5 becomes "1.235e+003".
        /// </summary>
        public Func<double, string> Formatter => x => x.ToString("e3");

        /// <summary>
        /// One scenario showing transport is enough to add the A4 category to every column.
        /// </summary>
        public bool ShowTransport => EpdScenarios.Any(x => x.ShowTransportReal);

        /// <summary>
        /// Anchor wall parameters count only when the current scenario has an anchor wall.
        /// </summary>
        public bool IsRecyclingAndReuse => EpdScenarios.Any(x => x.HeadWallParameters.IsRecyclingAndReuse || (_scenarioManager.CurrentScenario.IsAnchorWallPresent && x.AnchorWallParameters.IsRecyclingAndReuse));



        #endregion

        #region Public Methods

        /// <summary>
        /// A null synthesis leaves Lines and the index unchanged. Otherwise Lines is rebuilt. A
        /// negative previous index becomes 0, and an index still inside the new count is kept. An
        /// index at or past the new count is left as it was, so a previous 4 with 3 new lines stays
        /// 4 and SelectedLine yields null.
        /// </summary>
        public void CreateVmLines(IEPDResultSynthesis ResultSynthesis, IEPDScenario scenario)
        {
            if (ResultSynthesis == null) { return; }

            int previousLineIndex = _selectedLineIndex;

            Lines.Clear();

            ResultSynthesis.Lines.ForEach(x =>
            {
                EPDLineGraphSynthesisViewModel item = new EPDLineGraphSynthesisViewModel(Messenger, x, scenario);
                // Each new line needs the scenario manager here, because SetProjectContext only
                // reaches lines that already exist when it runs.
                item.SetProjectContext(_scenarioManager);
                Lines.Add(item);
            });

            if (previousLineIndex < 0)
            {
                _selectedLineIndex = 0;
            }
            else
            {
                if (previousLineIndex < Lines.Count)
                {
                    _selectedLineIndex = previousLineIndex;
                }
            }
        }

        /// <summary>
        /// Replaces SeriesCollection on every call, so it is left empty when no line is selected.
        /// </summary>
        private void CalculateGraphPoints()
        {
            // Prepare series
            SeriesCollection = new SeriesCollection();

            if (SelectedLine == null) { return; }

            foreach (IEPDResultSynthesis scenario in Model)
            {
                ColumnSeries column = new ColumnSeries
                {
                    Title = LanguageProvider.Get("Scenario") + " " + scenario.ScenarioNumber.ToString(),
                    Values = new ChartValues<double>(),
                    Fill = scenario.Color,
                    MaxColumnWidth = 22,
                };

                SeriesCollection.Add(column);

                // Only the first line with the selected Id is used. A scenario with no matching
                // line still adds its column, with no values.
                foreach (IEPDLineSynthesis item in scenario.Lines)
                {
                    if (item.Id == SelectedLine.LineSynthesis.Id)
                    {
                        // With an anchor wall present the stage values come from SumWallLine;
                        // otherwise they come from HeadWallLine.
                        if (_scenarioManager.CurrentScenario.IsAnchorWallPresent)
                        {
                            column.Values.Add(item.SumWallLine.A1_A3);

                            if (IsRecyclingAndReuse)
                            {
                                column.Values.Add(item.SumWallLine.C3);
                                column.Values.Add(item.SumWallLine.D);
                            }

                            if (ShowTransport) { column.Values.Add(item.SumWallLine.A4); }

                            column.Values.Add(item.SumWallLine.TotalPerUse);
                            column.Values.Add(item.SumWallLine.Total);
                        }
                        else
                        {
                            column.Values.Add(item.HeadWallLine.A1_A3);

                            if (IsRecyclingAndReuse)
                            {
                                column.Values.Add(item.HeadWallLine.C3);
                                column.Values.Add(item.HeadWallLine.D);
                            }

                            if (ShowTransport) { column.Values.Add(item.HeadWallLine.A4); }

                            column.Values.Add(item.SumWallLine.TotalPerUse);
                            column.Values.Add(item.SumWallLine.Total);
                        }
                        break;
                    }
                }
            }
        }

        #endregion Public Methods

        /// <summary>
        /// Passes the new scenario manager on to the line view models that already exist.
        /// </summary>
        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
            base.SetProjectContext(project);

            foreach (IEPDLineSynthesisViewModel item in Lines)
            {
                item.SetProjectContext(project);
            }
        }

        #region Public Methods

        public override void ResetValues() { }

        public override void SyncWithModel()
        { }

        /// <summary>
        /// The series are rebuilt before the notifications so bindings pick up the new collection
        /// and the matching selected line.
        /// </summary>
        public override void Update()
        {
            CalculateGraphPoints();
            RaisePropertyChanged("SelectedLine");
            SelectedLine?.Update();
            RaisePropertyChanged("SeriesCollection");
        }


        #endregion Public Methods
    }
}
