/*
 * Builds a LiveCharts column chart for one EPD synthesis line, with one column series each for the
 * head wall, the anchor wall and their sum. The values come from the three child line view models
 * inherited from EPDLineSynthesisViewModel. CreateGraph fills the series stage by stage, gated by
 * the ShowTransport, IsRecyclingAndReuse, ShowTotalPerUse and ShowTotal flags, and scales each
 * value by the imperial conversion factor when that unit system is active. It then resets
 * MinYValue and MaxYValue, widens them through SetMinAndMax for each series that is shown, makes
 * the Y axis symmetric about zero and derives Step. Update rebuilds the graph first and then lets
 * the base class raise change notifications for the chart properties.
 */
using Business.Durability.EPD;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Language;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using LiveCharts;
using LiveCharts.Wpf;
using System;
using System.Windows.Media;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.EPD
{
    public class EPDLineGraphSynthesisViewModel : EPDLineSynthesisViewModel, IEPDLineGraphSynthesisViewModel
    {
        public EPDLineGraphSynthesisViewModel(IMessenger messenger, IEPDLineSynthesis lineSynthesis, IEPDScenario epdScenario) : base(messenger, lineSynthesis, epdScenario)
        {
        }

        /// <summary>
        /// Replaces SeriesCollection on every call, so series from an earlier build are dropped.
        /// The wall line view models and _scenarioManager must already be set, because both are
        /// dereferenced directly.
        /// </summary>
        public void CreateGraph()
        {
            SeriesCollection = new SeriesCollection();

            var seriesHeadWall = new ColumnSeries
            {
                Title = LanguageProvider.Get("HeadWall"),
                Values = new ChartValues<double>(),
                MaxColumnWidth = 22,
                Fill = Brushes.Blue
            };

            var seriesAnchorWall = new ColumnSeries
            {
                Title = LanguageProvider.Get("AnchorWall"),
                Values = new ChartValues<double>(),
                MaxColumnWidth = 22,
                Fill = Brushes.Red
            };

            var seriesHeadWallAndAnchorWall = new ColumnSeries
            {
                Title = LanguageProvider.Get("SumOfWall"),
                Values = new ChartValues<double>(),
                MaxColumnWidth = 22,
                Fill = Brushes.ForestGreen
            };

            //Convert if units used is imperial
            double conversionFactor = 1;
            // In imperial mode the factor comes from the head wall line when it exists, otherwise
            // from the anchor wall line. In metric mode it stays 1, so values pass through
            // unchanged.
            if (UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Imperial)
            {
                if (HeadWallLine.Line != null)
                {
                    conversionFactor = HeadWallLine.Line.ConversionFactor;
                }
                else
                {
                    conversionFactor = AnchorWallLine.Line.ConversionFactor;
                }
            }

            // Stage A1_A3 is added first. The sum series gets a value only when both wall lines
            // exist, and SumWallLine supplies that value.
            if (HeadWallLine.Line != null)
                seriesHeadWall.Values.Add(HeadWallLine.Line?.A1_A3 * conversionFactor);
            if (AnchorWallLine.Line != null)
                seriesAnchorWall.Values.Add(AnchorWallLine.Line?.A1_A3 * conversionFactor);
            if (HeadWallLine.Line != null && AnchorWallLine.Line != null)
                seriesHeadWallAndAnchorWall.Values.Add(SumWallLine.Line?.A1_A3 * conversionFactor);

            // C3 and D are added next as a pair, then A4 when transport is shown, then the per-use
            // total and the overall total. The order of these Add calls fixes the column order
            // within each series.
            if (IsRecyclingAndReuse)
            {
                if (HeadWallLine.Line != null)
                {
                    seriesHeadWall.Values.Add(HeadWallLine.Line?.C3 * conversionFactor);
                    seriesHeadWall.Values.Add(HeadWallLine.Line?.D * conversionFactor);
                }
                if (AnchorWallLine.Line != null)
                {
                    seriesAnchorWall.Values.Add(AnchorWallLine.Line?.C3 * conversionFactor);
                    seriesAnchorWall.Values.Add(AnchorWallLine.Line?.D * conversionFactor);
                }
                if (HeadWallLine.Line != null && AnchorWallLine.Line != null)
                {
                    seriesHeadWallAndAnchorWall.Values.Add(SumWallLine.Line?.C3 * conversionFactor);
                    seriesHeadWallAndAnchorWall.Values.Add(SumWallLine.Line?.D * conversionFactor);
                }
            }

            if (ShowTransport)
            {
                if (HeadWallLine.Line != null)
                    seriesHeadWall.Values.Add(HeadWallLine.Line?.A4 * conversionFactor);
                if (AnchorWallLine.Line != null)
                    seriesAnchorWall.Values.Add(AnchorWallLine.Line?.A4 * conversionFactor);
                if (HeadWallLine.Line != null && AnchorWallLine.Line != null)
                    seriesHeadWallAndAnchorWall.Values.Add(SumWallLine.Line?.A4 * conversionFactor);
            }

            if (HeadWallLine.Line != null)
            {
                // The head wall's per-use total needs three things together: a calculation method
                // other than ReuseAndRecycle, recycling and reuse enabled for the head wall, and
                // ShowTotalPerUse.
                if (EpdScenario.HeadWallParameters.EpdCalculationMethod != EpdCalculationMethod.ReuseAndRecycle && EpdScenario.HeadWallParameters.IsRecyclingAndReuse && ShowTotalPerUse)
                    seriesHeadWall.Values.Add(HeadWallLine.Line?.TotalPerUse * conversionFactor);
                if (ShowTotal)
                    seriesHeadWall.Values.Add(HeadWallLine.Line?.Total * conversionFactor);
            }

            if (AnchorWallLine.Line != null)
            {
                // The anchor wall uses the same rule as the head wall, with its parameters read
                // from AnchorWallParameters for the current scenario.
                if (EpdScenario.AnchorWallParameters(_scenarioManager.CurrentScenario).EpdCalculationMethod != EpdCalculationMethod.ReuseAndRecycle && EpdScenario.AnchorWallParameters(_scenarioManager.CurrentScenario).IsRecyclingAndReuse && ShowTotalPerUse)
                    seriesAnchorWall.Values.Add(AnchorWallLine.Line?.TotalPerUse * conversionFactor);
                if (ShowTotal)
                    seriesAnchorWall.Values.Add(AnchorWallLine.Line?.Total * conversionFactor);
            }

            if (HeadWallLine.Line != null && AnchorWallLine.Line != null)
            {
                // The sum's per-use total is left out when it is NaN, and its gate uses only
                // ShowTotalPerUse rather than the per-wall method checks.
                if (ShowTotalPerUse && SumWallLine.Line != null && !Double.IsNaN(SumWallLine.Line.TotalPerUse))
                    seriesHeadWallAndAnchorWall.Values.Add(SumWallLine.Line?.TotalPerUse * conversionFactor);
                if (ShowTotal)
                    seriesHeadWallAndAnchorWall.Values.Add(SumWallLine.Line?.Total * conversionFactor);
            }

            #region Min and Max Values for the graph

            // Starting from +infinity and -infinity lets the first value compared in SetMinAndMax
            // set both bounds.
            MinYValue = Double.PositiveInfinity;
            MaxYValue = Double.NegativeInfinity;

            // Every series added to the chart also widens the bounds. The anchor wall and sum
            // series are considered only when the current scenario has an anchor wall.
            SetMinAndMax(HeadWallLine, EpdScenario.HeadWallParameters.IsRecyclingAndReuse, (EpdScenario.HeadWallParameters.EpdCalculationMethod != EpdCalculationMethod.ReuseAndRecycle));

            if (HeadWallLine.Line != null)
                SeriesCollection.Add(seriesHeadWall);

            if (_scenarioManager.CurrentScenario.IsAnchorWallPresent)
            {
                if (AnchorWallLine.Line != null)
                    SeriesCollection.Add(seriesAnchorWall);
                SetMinAndMax(AnchorWallLine, EpdScenario.AnchorWallParameters(_scenarioManager.CurrentScenario).IsRecyclingAndReuse, (EpdScenario.HeadWallParameters.EpdCalculationMethod != EpdCalculationMethod.ReuseAndRecycle));

                if (HeadWallLine.Line != null && AnchorWallLine.Line != null)
                {
                    SeriesCollection.Add(seriesHeadWallAndAnchorWall);
                    // For the sum, C3 and D count if either wall uses recycling and reuse. The
                    // per-use total counts only if neither wall uses the ReuseAndRecycle method.
                    SetMinAndMax(SumWallLine, (EpdScenario.HeadWallParameters.IsRecyclingAndReuse || EpdScenario.AnchorWallParameters(_scenarioManager.CurrentScenario).IsRecyclingAndReuse), (EpdScenario.HeadWallParameters.EpdCalculationMethod != EpdCalculationMethod.ReuseAndRecycle && EpdScenario.AnchorWallParameters(_scenarioManager.CurrentScenario).EpdCalculationMethod != EpdCalculationMethod.ReuseAndRecycle));
                }
            }

            // Makes the axis symmetric about zero using the larger magnitude. For example, Min -3
            // and Max 2 become -3 to 3, and Min -1 and Max 4 become -4 to 4.
            if (Math.Abs(MinYValue) > Math.Abs(MaxYValue))
                MaxYValue = -MinYValue;
            else
                MinYValue = -MaxYValue;

            // After symmetrizing, a zero maximum means both bounds are zero, so a fixed axis from
            // -1 to 1 with 0.2 steps is used.
            if (MaxYValue == 0)
            {
                MaxYValue = 1;
                MinYValue = -1;
                Step = 0.2;
            }
            else
            {
                // Otherwise both bounds get 20 percent headroom, and the maximum is passed through
                // GetNewMax2. The minimum is reset to the negated maximum so the axis stays
                // symmetric, and Step becomes a tenth of the full range, i.e. MaxYValue / 5. For
                // example, bounds of -3 and 3 scale to 3.6 before GetNewMax2.
                MinYValue *= 1.2;
                MaxYValue *= 1.2;
                MaxYValue = Common.Utils.Utils.GetNewMax2(MaxYValue);
                MinYValue =  -MaxYValue;
                Step = (MaxYValue - MinYValue) / 10;
            }

            #endregion
        }

        /// <summary>
        /// Widens MinYValue and MaxYValue with one line's values, scaled as in CreateGraph. A1_A3
        /// and Total are always considered, C3 and D only when recyclingAndReuse is set, A4 only
        /// when ShowTransport holds, and TotalPerUse only when countTotalPerUse is set. Calls
        /// accumulate, so the caller must reset the bounds first.
        /// </summary>
        public void SetMinAndMax(IEPDLineViewModel epdLine, bool recyclingAndReuse, bool countTotalPerUse)
        {
            //Convert if units used is imperial
            double conversionFactor = 1;
            // Uses the same head-wall-first rule as CreateGraph, so chart values and axis bounds
            // share one factor.
            if (UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Imperial)
            {
                if (HeadWallLine.Line != null)
                {
                    conversionFactor = HeadWallLine.Line.ConversionFactor;
                }
                else
                {
                    conversionFactor = AnchorWallLine.Line.ConversionFactor;
                }
            }

            // Each stage passes the running bound and the scaled, possibly null value to the
            // Common.Utils.Utils min and max helpers.
            MinYValue = Common.Utils.Utils.NoNaNMin(MinYValue, epdLine.Line?.A1_A3 * conversionFactor);
            MaxYValue = Common.Utils.Utils.NoNaNMax(MaxYValue, epdLine.Line?.A1_A3 * conversionFactor);

            if (recyclingAndReuse)
            {
                MinYValue = Common.Utils.Utils.NoNaNMin(MinYValue, epdLine.Line?.C3 * conversionFactor);
                MaxYValue = Common.Utils.Utils.NoNaNMax(MaxYValue, epdLine.Line?.C3 * conversionFactor);

                MinYValue = Common.Utils.Utils.NoNaNMin(MinYValue, epdLine.Line?.D * conversionFactor);
                MaxYValue = Common.Utils.Utils.NoNaNMax(MaxYValue, epdLine.Line?.D * conversionFactor);

            }

            if (ShowTransport)
            {
                MinYValue = Common.Utils.Utils.NoNaNMin(MinYValue, epdLine.Line?.A4 * conversionFactor);
                MaxYValue = Common.Utils.Utils.NoNaNMax(MaxYValue, epdLine.Line?.A4 * conversionFactor);
            }

            MinYValue = Common.Utils.Utils.NoNaNMin(MinYValue, epdLine.Line?.Total * conversionFactor);
            MaxYValue = Common.Utils.Utils.NoNaNMax(MaxYValue, epdLine.Line?.Total * conversionFactor);

            if (countTotalPerUse)
            {
                MinYValue = Common.Utils.Utils.NoNaNMin(MinYValue, epdLine.Line?.TotalPerUse * conversionFactor);
                MaxYValue = Common.Utils.Utils.NoNaNMax(MaxYValue, epdLine.Line?.TotalPerUse * conversionFactor);
            }

        }

        /// <summary>
        /// CreateGraph runs before base.Update so that the change notifications raised there for
        /// SeriesCollection, MinYValue, MaxYValue and Step carry the rebuilt values.
        /// </summary>
        public override void Update()
        {
            CreateGraph();
            base.Update();
        }

        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
            base.SetProjectContext(project);
        }
    }
}
