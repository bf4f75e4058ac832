/*
 * Presents one EPD result synthesis as a list of line view models, together with the flags, axis
 * labels and number formatter that a chart of that synthesis needs. The injection constructor
 * builds one EPDLineSynthesisViewModel per model line and subscribes to language changes so that
 * Type is re-raised. The visibility flags are recomputed on every read from
 * _scenarioManager.CurrentScenario and from the head and anchor wall parameters of EpdScenario.
 * Nothing is cached. Changing SelectedLineIndex runs Update, which refreshes every line and then
 * re-raises the flags and SelectedLine.
 */
using Business.Durability.EPD;
using Business.Durability.Enums;
using Business.Durability.Interface;
using Business.Interfaces;
using Business.Shared.Interface;
using Common.Configuration;
using Common.Enums;
using Common.Language;
using Common.Utils;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages;
using ViewModels.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace ViewModels.ViewModels.Durability.EPD
{
    public class EPDResultSynthesisViewModel : HandleConversionViewModel<IDurabilityScenario>, IEPDResultSynthesisViewModel
    {
        /// <summary>
        /// Uses no messenger and RegisterToken.None, and leaves ResultSynthesis and EpdScenario
        /// unset with an empty Lines list.
        /// </summary>
        public EPDResultSynthesisViewModel()
            : base(null, RegisterToken.None)
        {
        }

        [InjectionConstructor]
        public EPDResultSynthesisViewModel(IMessenger messenger, IEPDScenario epdScenario, IEPDResultSynthesis resultSynthesis) : base(messenger, RegisterToken.Durability)
        {
            this.ResultSynthesis = resultSynthesis;
            this.EpdScenario = epdScenario;
            // IdType is read once here and has no setter, so Type keeps describing this synthesis
            // even if ResultSynthesis is assigned again later.
            this.IdType = resultSynthesis.IdType;
            if (this.ResultSynthesis != null)
            {
                this.CreateVmLines();
            }

            // Type depends on the configured language, so each language change message re-raises
            // it. No other property is refreshed by this handler.
            Messenger.Register<OnChangeLanguageMessage>(this, (x) =>
            {
                OnChangeLanguage(x);
            });
        }

        public bool IsAnchorWallPresent => _scenarioManager.CurrentScenario.IsAnchorWallPresent;
        public IEPDScenario EpdScenario { get; set; }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so the anchor wall counts only when one is present.
        /// Example: C3 and D summed, head wall without recycling, anchor wall present with
        /// recycling gives true.
        /// </summary>
        public bool IsRecyclingAndReuse => _scenarioManager.CurrentScenario.SumEPDC3AndD && (EpdScenario.HeadWallParameters.IsRecyclingAndReuse || IsAnchorWallPresent && EpdScenario.AnchorWallParameters(_scenarioManager.CurrentScenario).IsRecyclingAndReuse);

        /// <summary>
        /// The head wall qualifies only when it is computed and its ShowTransportReal is set. The
        /// anchor wall qualifies only when it is present, computed and its ShowTransportReal is
        /// set. Both cases also need A4 to be summed.
        /// </summary>
        public bool ShowTransport => _scenarioManager.CurrentScenario.SumEPDA4
                                     && (EpdScenario.HeadWallParameters.ShowTransportReal
                                     && _scenarioManager.CurrentScenario.CalculateEPDHeadWall
                                         || IsAnchorWallPresent && _scenarioManager.CurrentScenario.CalculateEPDAnchorWall
                                         && EpdScenario.AnchorWallParameters(_scenarioManager.CurrentScenario).ShowTransportReal);

        /// <summary>
        /// True in three cases. The first is that only the head wall is computed and it qualifies.
        /// The second is that only the anchor wall is computed and it qualifies. The third is that
        /// both are computed, both qualify and both expect the same number of uses.
        /// </summary>
        public bool ShowTotalPerUse
        {
            get
            {
               // The head wall qualifies when C3 and D are summed, its method is not
               // ReuseAndRecycle, recycling/reuse is on, the sheet piles are expected to be used
               // more than once and the head wall is computed.
               var headWallTotalPerUse =
                    _scenarioManager.CurrentScenario.SumEPDC3AndD
                    && EpdScenario.HeadWallParameters.EpdCalculationMethod != EpdCalculationMethod.ReuseAndRecycle
                    && EpdScenario.HeadWallParameters.IsRecyclingAndReuse
                    && EpdScenario.HeadWallParameters.ExpectedTimesSSPAreUsed > 1
                    && _scenarioManager.CurrentScenario.CalculateEPDHeadWall;
                

                if (headWallTotalPerUse && _scenarioManager.CurrentScenario.CalculateEPDHeadWall)
                {
                    // This covers the head-wall-only case: either no anchor wall exists, or it
                    // exists but is not computed.
                    if (!_scenarioManager.CurrentScenario.IsAnchorWallPresent ||
                        (_scenarioManager.CurrentScenario.IsAnchorWallPresent &&
                         !_scenarioManager.CurrentScenario.CalculateEPDAnchorWall))
                    {
                        return true;
                    }
                }

                // The method and the recycling flag come from AnchorWallParameters(current
                // scenario), while the use count comes from RealAnchorWallParameters.
                var anchorWallTotalPerUse = _scenarioManager.CurrentScenario.SumEPDC3AndD
                                               && _scenarioManager.CurrentScenario.IsAnchorWallPresent
                                               && EpdScenario.AnchorWallParameters(_scenarioManager.CurrentScenario).EpdCalculationMethod != EpdCalculationMethod.ReuseAndRecycle
                                               && EpdScenario.AnchorWallParameters(_scenarioManager.CurrentScenario).IsRecyclingAndReuse
                                               && EpdScenario.RealAnchorWallParameters.ExpectedTimesSSPAreUsed > 1
                                               && _scenarioManager.CurrentScenario.CalculateEPDAnchorWall;

                if (anchorWallTotalPerUse && _scenarioManager.CurrentScenario.CalculateEPDAnchorWall &&
                    !_scenarioManager.CurrentScenario.CalculateEPDHeadWall)
                {
                    return true;
                }

                // Example: both walls qualify with 3 expected uses each, which gives true. With 2
                // uses against 3, the code falls through to false.
                if (headWallTotalPerUse && _scenarioManager.CurrentScenario.CalculateEPDHeadWall && anchorWallTotalPerUse && _scenarioManager.CurrentScenario.CalculateEPDAnchorWall && EpdScenario.RealAnchorWallParameters.ExpectedTimesSSPAreUsed == EpdScenario.HeadWallParameters.ExpectedTimesSSPAreUsed)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// True as soon as any of the four wall and sum pairings holds. The CalculateEPD switches
        /// are not checked here, and the anchor wall parameters are read whether or not an anchor
        /// wall is present.
        /// </summary>
        public bool ShowTotal => (EpdScenario.HeadWallParameters.IsRecyclingAndReuse && _scenarioManager.CurrentScenario.SumEPDC3AndD)
                                 || (EpdScenario.HeadWallParameters.ShowTransportReal && _scenarioManager.CurrentScenario.SumEPDA4)
                                 || (EpdScenario.AnchorWallParameters(_scenarioManager.CurrentScenario).IsRecyclingAndReuse && _scenarioManager.CurrentScenario.SumEPDC3AndD)
                                 || (EpdScenario.AnchorWallParameters(_scenarioManager.CurrentScenario).ShowTransportReal && _scenarioManager.CurrentScenario.SumEPDA4);

        public int IdType { get; }

        /// <summary>
        /// Resolved through the service locator on every read, using the current full language and
        /// this synthesis's IdType.
        /// </summary>
        public string Type => ServiceLocator.Current.GetInstance<ISheetPileProvider>().GetEPDType(ConfigurationHandler.GetFullLanguage(), IdType);

        public IEPDResultSynthesis ResultSynthesis { get; set; }
        public List<IEPDLineSynthesisViewModel> Lines { get; set; } = new List<IEPDLineSynthesisViewModel>();

        /// <summary>
        /// Writing this backing property directly skips the Update that the SelectedLineIndex
        /// setter performs.
        /// </summary>
        public int _selectedLineIndex { get; set; }

        public int SelectedLineIndex
        {
            get { return this._selectedLineIndex; }
            set
            {
                this._selectedLineIndex = value;
                // Selecting a line refreshes everything so that SelectedLine and the labels built
                // from it follow the new index.
                this.Update();
            }
        }

        public IEPDLineSynthesisViewModel SelectedLine
        {
            get
            {
                // Returns null for an empty list or an index at or past the end. Example: with 3
                // lines, index 3 gives null.
                if (this.Lines != null && Lines.Count > 0 && this.Lines.Count > SelectedLineIndex)
                {
                    return this.Lines[SelectedLineIndex];
                }

                return null;
            }
        }

        /// <summary>
        /// This is the C-stage label that Labels inserts before D. Each branch, whichever wall is
        /// computed, returns "C1 - C4".
        /// </summary>
        public string C3Label
        {
            get
            {
                if (_scenarioManager.CurrentScenario.CalculateEPDHeadWall && (!_scenarioManager.CurrentScenario.IsAnchorWallPresent || (_scenarioManager.CurrentScenario.IsAnchorWallPresent && !_scenarioManager.CurrentScenario.CalculateEPDAnchorWall)))
                {
                    if (EpdScenario.HeadWallParameters.SheetPileType == SheetPileTypeEnum.Steel)
                    {
                        return "C1 - C4";
                    }

                    if (EpdScenario.HeadWallParameters.SheetPileType == SheetPileTypeEnum.Steel)
                    {
                        return "C1 - C4";
                    }
                }

                if (_scenarioManager.CurrentScenario.IsAnchorWallPresent && _scenarioManager.CurrentScenario.CalculateEPDAnchorWall && !_scenarioManager.CurrentScenario.CalculateEPDHeadWall)
                {
                    if (EpdScenario.RealAnchorWallParameters.SheetPileType == SheetPileTypeEnum.Steel)
                    {
                        return "C1 - C4";
                    }

                    if (EpdScenario.RealAnchorWallParameters.SheetPileType == SheetPileTypeEnum.Steel)
                    {
                        return "C1 - C4";
                    }
                }
                return "C1 - C4";
            }
        }

        /// <summary>
        /// The order is fixed: A1-A3, then the C stage and D, then A4, then the per-use total, then
        /// the total. Example: recycling on, transport off and a selected line that shows only its
        /// total give A1-A3, C1 - C4, D, Total.
        /// </summary>
        public string[] Labels
        {
            get
            {
                var labels = new List<string>();
                labels.Add("A1-A3");
                if (IsRecyclingAndReuse)
                {
                    labels.Add(C3Label);
                    labels.Add("D");
                }

                if (ShowTransport)
                {
                    labels.Add("A4");
                }                

                // The two total columns depend on the selected line's own flags, so neither
                // appears while SelectedLine is null.
                if (SelectedLine != null && SelectedLine.ShowTotalPerUse)
                {
                    labels.Add(LanguageProvider.Get("TotalPerUse"));
                }

                if (SelectedLine != null && SelectedLine.ShowTotal)
                {
                    labels.Add(LanguageProvider.Get("Total"));
                }

                return labels.ToArray();
            }
        }

        /// <summary>
        /// Formats chart values in exponential notation with three decimals, using the current
        /// culture's decimal separator.
        /// </summary>
        public Func<double, string> Formatter => x =>
        {
            // Non-zero magnitudes below 1e-14 print as zero. Example: 3e-15 prints the same as 0,
            // while 1234.5 prints as 1.235e+003.
            if ((x < 0.00000000000001 && x > 0) || (x > -0.00000000000001 && x < 0))
            {
                return 0d.ToString("e3");
            }

            return x.ToString("e3");
        };

        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
            // The base context is set first, then each existing line receives the same project so
            // that it reads the same current scenario.
            base.SetProjectContext(project);
            if (Lines != null)
            {
                foreach (var line in this.Lines)
                {
                    line.SetProjectContext(project);
                }
            }
        }

        private void OnChangeLanguage(OnChangeLanguageMessage x)
        {
            RaisePropertyChanged(() => Type);
        }

        public override void ResetValues()
        {
        }

        protected virtual void CreateVmLines()
        {
            // Appends to Lines without clearing it. Callers in this class invoke it from the
            // constructor, and from SyncWithModel only when Lines is empty.
            ResultSynthesis.Lines.ForEach(x =>
            {
                var vm = new EPDLineSynthesisViewModel(Messenger, x, EpdScenario);
                Lines.Add(vm);
            });
        }

        /// <summary>
        /// Lines are built only when there are none yet; existing line view models, which keep
        /// their project context, are rebound to the model line with the same Code.
        /// </summary>
        public override void SyncWithModel()
        {
            if (this.ResultSynthesis != null)
            {
                if (this.Lines == null ||
                    this.Lines.Count == 0)
                {
                    CreateVmLines();
                    return;
                }

                // Each model line is matched to the first view model line with the same Code. A
                // model line with no match gets no view model, and an unmatched view model line
                // keeps its earlier binding.
                foreach (var line in this.ResultSynthesis.Lines)
                {
                    foreach (var vmLine in this.Lines)
                    {
                        if (line.Code == vmLine.Code)
                        {
                            vmLine.LineSynthesis = line;
                            // The line view model also takes this view model's current EpdScenario
                            // before resyncing.
                            vmLine.EpdScenario = EpdScenario;
                            vmLine.SyncWithModel();
                            break;
                        }
                    }
                }
            }
        }

        public override void Update()
        {
            RaisePropertyChanged(() => Lines);
            // Lines is raised before each line is updated, and the summary flags and SelectedLine
            // are raised only after every line has been refreshed.
            foreach (var lineSynthesis in this.Lines)
            {
                lineSynthesis.Update();
            }
            RaisePropertyChanged(() => SelectedLineIndex);
            RaisePropertyChanged(() => Type);
            RaisePropertyChanged(() => ShowTransport);
            RaisePropertyChanged(() => ShowTotalPerUse);
            RaisePropertyChanged(() => ShowTotal);
            RaisePropertyChanged(() => IsRecyclingAndReuse);
            RaisePropertyChanged(() => IsAnchorWallPresent);
            RaisePropertyChanged(() => SelectedLine);
        }
    }
}
