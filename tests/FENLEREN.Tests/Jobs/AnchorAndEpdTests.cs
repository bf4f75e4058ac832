using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Business.Durability.Anchor;
using Common;
using Common.Enums;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks;
using ViewModels.Messages.Shared;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability;
using ViewModels.ViewModels.Durability.Anchor;
using ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt;
using ViewModels.ViewModels.Durability.Anchor.Data;
using ViewModels.ViewModels.Durability.Anchor.Results;
using ViewModels.ViewModels.Durability.EPD;
using Xunit;

namespace FENLEREN.Tests.Jobs
{
    /// <summary>
    /// Anchor levels and their checks; EPD scenarios and their results.
    /// </summary>
    public class AnchorAndEpdTests
    {
        private readonly UiThread _ui = new UiThread();

        private IDurabilityViewModel NewDurability()
        {
            return _ui.Start<IDurabilityViewModel>();
        }

        /// <summary>
        /// Answers the anchor creation wizard as the user does: keeps the proposed level, picks the case.
        /// </summary>
        private void AnswerWizard(Action<AnchorCreationWizardViewModel> pickCase)
        {
            ServiceLocator.Current.GetInstance<IMessenger>().Register<OnOpenDialogMessage>(this, m =>
            {
                if (!(m.ViewModel is AnchorCreationWizardViewModel wizard))
                    return;
                // What the dialog window does on opening (Load takes the WPF window, here none).
                typeof(IHandleWindow).GetMethod("Load").Invoke(wizard, new object[] { null });
                pickCase(wizard);
                wizard.ValidateCommand.Execute(null);
            }, keepTargetAlive: true); // the closure outlives this method, and the messenger holds it weakly
        }

        /// <summary>
        /// Adds a level through the wizard and types its ULS and SLS reactions (kN/m); each entry
        /// recalculates the anchor checks in the background worker.
        /// </summary>
        private IAnchorageViewModel AddLevel(IDurabilityViewModel durability, string ruls, string rsls)
        {
            var tab = (AnchorTabViewModel)durability.AnchorTabViewModel;
            _ui.Run(() => tab.AddLineCommand.Execute(null));
            var level = tab.Anchors.Last();
            _ui.Run(() => level.Ruls = ruls);
            _ui.Run(() => level.Rsls = rsls);
            return level;
        }

        /// <summary>
        /// Switches to imperial units, does the actions that follow and checks, then switches back to metric.
        /// </summary>
        private void InImperial(IDurabilityViewModel durability, Action check, params Action[] then)
        {
            try
            {
                _ui.Run(() => durability.ChangeUnitSystemCommand.Execute(UnitSystem.Imperial));
                _ui.Run(then);
                check();
            }
            finally
            {
                _ui.Run(() => durability.ChangeUnitSystemCommand.Execute(UnitSystem.Metric));
            }
        }

        [Fact]
        public void EurocodeAnchorLevel_IsCheckedOnTheAnchorTab()
        {
            var durability = NewDurability();
            var tab = (AnchorTabViewModel)durability.AnchorTabViewModel;
            AnswerWizard(w =>
            {
                w.WalingPresentSelected = false;
                w.EurocodeCasesSelected = w.FilteredEurocodeCases.Single(c => c.EurocodeAnchorCase.Case == EnumEurocodeAnchoringCase.Case75a);
            });

            var level = AddLevel(durability, "200", "150");

            // Per anchor (no waling, so N = 1): 200 kN/m x 1.4 m (AZ 18-700 double pile) = 280 kN <= FtRd 355 kN
            // (ASDO 500 M42: kt 0.6 x fua 660 MPa x thread area 1121 mm2 / 1.25).
            var fixation = level.AnchorageResults.AnchorResult.EurocodeAnchorFixationResult;
            Assert.Equal(new[] { "280", "355" }, new[] { fixation.RUls, fixation.FtRd });
            Assert.Equal(ResultsComputationType.Admissible, level.AnchorageResults.TotalResultsComputationType);
            Assert.Equal(ResultsComputationType.Admissible, tab.GlobalResult);
            // Synchronise with recommended values after an edit: the plates, bolt plates too, go back to the
            // suggested nut (Dsg 65 mm) and their minimum Ha, max(Dsg + 2 Ta, S + 60 mm) = 142 mm here.
            var plate = level.AnchorContext.FrontPlate;
            _ui.Run(() => plate.Ha = "400");
            _ui.Run(() => level.AnchorContext.SynchronizePlateRecommendedValuesCommand.Execute(null));
            Assert.Equal(new[] { "142", "65.00" }, new[] { plate.Ha, plate.Nut.Dsg });
            // A suggested plate thinner than 12.25 mm takes its width from step 2, which at that limit gives the
            // width of step 1: 15 mm + sqrt(2) x (sqrt(12.25) - 0.5) mm = 19.2 mm beside step 1's 19.3 mm.
            var plateCheck = (AbstractEurocodePlateCheck)((EurocodeAnchorageItemsResultViewModel)level.AnchorageResults.AnchorResult.HeadWallAnchorEurocodeResult).PlateCheck.Result;
            Assert.Equal(plateCheck.BaZpileStep1(plateCheck.EurocodeAnchoringCase), plateCheck.BaZpileStep2(Constants.TaLimitValueStep2, null, plateCheck.EurocodeAnchoringCase));
            // In imperial units the suggested nut is 65 mm = 2.56 in.
            InImperial(durability, () => Assert.Equal("2.56", level.AnchorContext.FrontPlate.Nut.Dsg),
                       () => level.AnchorContext.SynchronizePlateRecommendedValuesCommand.Execute(null));

            // A second level, then the ASD design approach (loads kept): each level shows its ASD check, the
            // working load per anchor against the smaller of the thread's and shaft's allowable loads.
            AddLevel(durability, "100", "75");
            ServiceLocator.Current.GetInstance<IMessenger>().Register<OnConfirmationDialogMessage>(this, m => m.ViewModel.DialogResult = DialogResult.No, keepTargetAlive: true);
            _ui.Run(() => ((DurabilityViewModel)durability).ChangeDesignApproachCommand.Execute(CalculationMethod.ASD));
            Assert.Equal(new[] { "280 / 321", "140 / 321" }, tab.Anchors.Select(l => (AsdAnchorFixationResultViewModel)l.AnchorageResults.AnchorResult.AsdAnchorFixationResult)
                .Select(asd => asd.WorkingLoad + " / " + asd.AllowableWorkingLoad).ToArray());
            Assert.Equal(ResultsComputationType.Admissible, tab.GlobalResult);
        }

        [Fact]
        public void BoltPlatesOnAZPile_RefuseAHaAboveOneAndAHalfBa()
        {
            var durability = NewDurability();
            AnswerWizard(w =>
            {
                w.WalingPresentSelected = true;
                w.SwivelPresentSelected = false;
                w.EurocodeCasesSelected = w.FilteredEurocodeCases.Single(c => c.EurocodeAnchorCase.Case == EnumEurocodeAnchoringCase.Case74);
            });
            var bolt = AddLevel(durability, "200", "150").BoltContext;

            // Case 74 on the default AZ 18-700: the front and back bolt plates are sized alike, Ba 387 mm and
            // Ha 1.5 x Ba = 580 mm, and either keeps its Ha when a larger one than 1.5 x Ba is typed.
            foreach (var plate in new[] { bolt.FrontPlate, bolt.BackPlate })
            {
                _ui.Run(() => plate.Ha = "600");
                Assert.Equal(new[] { "387", "580" }, new[] { plate.Ba, plate.Ha });
            }

            // The case 74 anchor plate check of a level with no front plate: the width C is the tie rod's;
            // with no sheet section, Ba and Ta have no minimum and Ha stays within 1.5 x Ba.
            var check = (AbstractEurocodePlateCheck)((EurocodeAnchorageItemsResultViewModel)AddLevel(durability, "200", "150").AnchorageResults.AnchorResult.HeadWallAnchorEurocodeResult).PlateCheck.Result;
            check.Anchorage.AnchorContext.FrontPlate = null;
            Assert.Equal(check.AnchorFixationContext.AnchorFixation.C, check.C);
            check.SheetSection = null;
            Assert.True(check.DimensionsValid);
        }

        [Fact]
        public void EditingALevel_ShowsItsOwnCase()
        {
            var durability = NewDurability();
            var tab = (AnchorTabViewModel)durability.AnchorTabViewModel;
            var picks = new Queue<Action<AnchorCreationWizardViewModel>>();
            var shown = new List<object>();
            AnswerWizard(w =>
            {
                if (w.CreationMode)
                    picks.Dequeue()(w);
                else
                    shown.AddRange(new object[] { w.IsCalculationMethodEurocode ? w.EurocodeCasesSelected?.EurocodeAnchorCase.Case : (object)w.EccentricCasesSelected?.NumberOfAnchor, w.CanValidate });
            });
            // Two levels are added, the second is deleted, which selects the first, and the first is edited and
            // accepted: the dialog shows the first's case although the second was picked with other selectors.
            foreach (var method in new[] { AnchorCalculationMethod.EC35, AnchorCalculationMethod.Eccentric })
            {
                _ui.Run(() => tab.AnchorCalculationMethod = method);
                foreach (var first in new[] { true, false })
                    picks.Enqueue(w =>
                    {
                        // Eurocode: case 74 with a waling, then case 75a without. Eccentric: case C-A-E with 1, then 2 anchors.
                        if (method == AnchorCalculationMethod.EC35)
                        {
                            w.WalingPresentSelected = first;
                            w.SwivelPresentSelected = false;
                            w.EurocodeCasesSelected = w.FilteredEurocodeCases.Single(c => c.EurocodeAnchorCase.Case == (first ? EnumEurocodeAnchoringCase.Case74 : EnumEurocodeAnchoringCase.Case75a));
                            return;
                        }
                        w.NumberOfAnchorSelected = first ? 1 : 2;
                        w.EccentricCasesSelected = w.FilteredEccentricCases.Single(c => c.EccentricAnchorCase.Case == AnchorEccentricCaseType.CASE_C_A_E);
                    });
                AddLevel(durability, "200", "150");
                AddLevel(durability, "100", "75");
                _ui.Run(() => tab.RemoveLineCommand.Execute(2));
                _ui.Run(() => tab.EditAnchorageCommand.Execute(null));
                _ui.Run(() => tab.RemoveLineCommand.Execute(1));
            }
            Assert.Equal(new object[] { EnumEurocodeAnchoringCase.Case74, true, 1, true }, shown);
        }

        [Fact]
        public void EurocodeSwivelLevel_IsShownForTheChosenTieRod()
        {
            var durability = NewDurability();
            AnswerWizard(w =>
            {
                w.WalingPresentSelected = false;
                w.SwivelPresentSelected = true;
                w.EurocodeCasesSelected = w.FilteredEurocodeCases.Single(c => c.EurocodeAnchorCase.Case == EnumEurocodeAnchoringCase.Case75a_Swivel);
            });

            var level = AddLevel(durability, "200", "150");

            // The swivel check shows its forces as the plate check does: 280 kN per anchor, 62.9 kips.
            var items = (EurocodeAnchorageItemsResultViewModel)level.AnchorageResults.AnchorResult.HeadWallAnchorEurocodeResult;
            var swivel = (EurocodeSwivelResultViewModel)items.SwivelCheck;
            Assert.Equal("280", swivel.Fed);
            InImperial(durability, () => Assert.Equal(new[] { "62.9", "62.9" }, new[] { swivel.Fed, items.PlateCheck.FEd }));
            // A nut E of 2.5 m, as a saved project may hold, is above the 2000 mm plate limit and is refused.
            level.AnchorContext.FrontPlate.Nut.Nut.E = 2.5;
            _ui.Run(() => level.Ruls = "201");
            Assert.Contains(string.Format(Common.Language.LanguageProvider.GetError("IncorrectPlateValue"), "E", "0"),
                            level.AnchorageResults.AnchorResult.HeadWallAnchorEurocodeResult.Errors);

            // Tie rods (M42, M48), then bolts (M24, M30, ...): the second is picked, a 60 mm diameter filter leaves
            // none, and clearing it takes the first again, whose thread diameter both plates' Da follow.
            var da = new List<string>();
            foreach (var context in new[] { level.AnchorContext, level.BoltContext })
            {
                var ctx = (AnchorFixationContextViewModel)context;
                // What Update does on the UI dispatcher (none here): fills the list the user picks from.
                typeof(AnchorFixationContextViewModel).GetMethod("UpdateAnchor", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ctx, null);
                _ui.Run(() => ctx.AnchorsSelectedIndex = 1,
                        () => ctx.AnchorFilter.FilterDiameter = "60",
                        () => ctx.AnchorFilter.FilterOnDiameter = true,
                        () => ctx.AnchorFilter.FilterOnDiameter = false);
                da.AddRange(new[] { ctx.FrontPlate.Da, ctx.BackPlate.Da });
            }
            Assert.Equal(new[] { "42", "42", "24", "24" }, da);

            // A result built with no check is not valid, and says so without failing.
            var none = new AnchorageResultViewModel();
            Assert.Equal(new[] { false, false }, new[] { none.Valid, none.TotalValid });
        }

        [Fact]
        public void EccentricAnchorLevel_IsCheckedWithTheHeadWallLoads()
        {
            var durability = NewDurability();
            var tab = (AnchorTabViewModel)durability.AnchorTabViewModel;
            _ui.Run(() => tab.AnchorCalculationMethod = AnchorCalculationMethod.Eccentric);
            AnswerWizard(w => w.EccentricCasesSelected = w.FilteredEccentricCases.Single(c => c.EccentricAnchorCase.Case == AnchorEccentricCaseType.CASE_C_A_E));

            var level = AddLevel(durability, "100", "75");

            // Per anchor: 100 kN/m x (N = 1 x 1.4 m) = 140 kN <= FtRd 0.6 x 660 MPa x 1121 mm2 / 1.25 = 355 kN;
            // the plates and the head wall's load pass too.
            Assert.Equal("355", level.AnchorageResults.AnchorResult.EurocodeAnchorFixationResult.FtRd);
            Assert.Equal("140", level.AnchorageResults.AnchorResult.EurocodeAnchorFixationResult.RUls);
            Assert.Equal(ResultsComputationType.Admissible, level.AnchorageResults.TotalResultsComputationType);
            Assert.True(tab.HeadWallItems.Loads.ItemList.Single().AnchorLoadResult.Valid);
        }

        [Fact]
        public void EccentricSwivelLevel_ShowsItsForcesInKips()
        {
            var durability = NewDurability();
            var tab = (AnchorTabViewModel)durability.AnchorTabViewModel;
            _ui.Run(() => tab.AnchorCalculationMethod = AnchorCalculationMethod.Eccentric);
            AnswerWizard(w =>
            {
                w.WalingPresentSelected = false;
                w.SwivelPresentSelected = true;
                w.EccentricCasesSelected = w.FilteredEccentricCases.Single(c => c.EccentricAnchorCase.Case == AnchorEccentricCaseType.CASE_B);
            });

            var level = AddLevel(durability, "100", "75");

            // Per anchor 100 kN/m x 1.4 m = 140 kN on the swivel and front plate checks, 31.47 kips in imperial units;
            // the swivel's bearing width C is the narrower of the plate and the swivel.
            var eccentric = (EccentricAnchorResultViewModel)level.AnchorageResults.AnchorResult.HeadWallAnchorEccentricResult;
            var swivel = (EccentricSwivelResultViewModel)eccentric.SwivelResult;
            Assert.Equal(new[] { "140.00", "140.00" }, new[] { swivel.Fed, eccentric.FrontPlateResult.Fed });
            InImperial(durability, () =>
            {
                Assert.Equal(new[] { "31.47", "31.47" }, new[] { swivel.Fed, eccentric.FrontPlateResult.Fed });
                Assert.Contains(swivel.C, new[] { swivel.Bsp, eccentric.FrontPlateResult.Ba });
            });
        }

        [Fact]
        public void WizardOnAZSection_OffersTheCasesThatRefuseUPiles()
        {
            var durability = NewDurability();
            var wizard = (AnchorCreationWizardViewModel)durability.AnchorTabViewModel.AnchorCreationWizard;
            typeof(IHandleWindow).GetMethod("Load").Invoke(wizard, new object[] { null });

            wizard.WalingPresentSelected = true;
            wizard.SwivelPresentSelected = false;

            // The default AZ 18-700 is a Z pile: Case 76 (no U piles) is offered beside the others.
            Assert.Equal(new[] { EnumEurocodeAnchoringCase.Case74, EnumEurocodeAnchoringCase.Case76, EnumEurocodeAnchoringCase.Double_Case_C_A_E, EnumEurocodeAnchoringCase.Double_Case_E_A_E },
                wizard.FilteredEurocodeCases.Select(c => c.EurocodeAnchorCase.Case).ToArray());
            Assert.DoesNotContain(wizard.FilteredEurocodeCases, c => ((EurocodeAnchorCaseViewModel)c).DisplayedTitle.StartsWith("KEY:"));
        }

        [Fact]
        public void EpdScenarios_GiveResultsPerWallAndTheirComparison()
        {
            var durability = NewDurability();
            ServiceLocator.Current.GetInstance<IMessenger>().Register<OnConfirmationDialogMessage>(this, m => m.ViewModel.DialogResult = DialogResult.Yes, keepTargetAlive: true);
            var epd = (EPDTabViewModel)durability.EPDTabViewModel;
            _ui.Run(() => ((DurabilityViewModel)durability).SwitchToEPD.Execute(null));
            int count = epd.Scenarios.Count;
            _ui.Run(() => epd.AddScenarioCommand.Execute(null));
            _ui.Run(() => epd.AddScenarioCommand.Execute(null));
            _ui.Run(() => epd.DeleteScenarioCommand.Execute(count + 2));
            Assert.Equal(count + 1, epd.Scenarios.Count);

            // Scenario 1, head wall: the sheet piles are used 4 times, 80 % of the rest is recycled.
            var wall = (EPDWallParametersViewModel)epd.Scenarios[0].HeadWallParameters;
            _ui.Run(() => wall.EpdCalculationMethodSelectedIndex = 1);
            _ui.Run(() => wall.TimesSSpUsed = "4");
            _ui.Run(() => wall.RecyclingRate = "80");
            _ui.Run(() => epd.Scenarios[0].IsCompared = true);

            // Reuse (4 - 1) / 4 = 75 %, recycled 25 % x 0.8 = 20 %, landfill 5 %.
            var result = wall.WallResult.WallResult;
            Assert.Equal(new[] { 75.0, 20.0, 5.0 }, new[] { result.Reuse, result.Recycle, result.LandFill });
            // Graph and table compare the compared scenarios; scenario 1's column starts with its A1-A3.
            var compared = epd.Scenarios.Count(x => x.IsCompared);
            var series = ((EPDGraphComparisonViewModel)epd.GraphComparison).SeriesCollection;
            Assert.Equal(compared, series.Count);
            Assert.Equal(compared, epd.TableComparison.Model.Count);
            Assert.Equal(result.Lines.First().A1_A3, (double)series.Single(x => x.Title.EndsWith(" 1")).Values[0]);
            // A recycling rate above 100 % is refused.
            _ui.Run(() => wall.RecyclingRate = "150");
            Assert.NotEmpty(wall[nameof(wall.RecyclingRate)]);
        }

        [Fact]
        public void EpdResultSynthesis_KeepsItsLinesWorkingWhenSyncedWithTheModel()
        {
            var durability = NewDurability();
            var epd = (EPDTabViewModel)durability.EPDTabViewModel;
            _ui.Run(() => ((DurabilityViewModel)durability).SwitchToEPD.Execute(null),
                    () => epd.AddScenarioCommand.Execute(null),
                    () => ((EPDWallParametersViewModel)epd.Scenarios[0].HeadWallParameters).EpdCalculationMethodSelectedIndex = 1);
            var synthesis = epd.Scenarios[0].ResultSynthesis1;
            var shown = synthesis.Lines.Select(x => x.ShowTotal).ToArray();

            // The lines still read the project's scenario after the sync.
            _ui.Run(() => synthesis.SyncWithModel());
            Assert.Equal(shown, synthesis.Lines.Select(x => x.ShowTotal).ToArray());
        }
    }
}
