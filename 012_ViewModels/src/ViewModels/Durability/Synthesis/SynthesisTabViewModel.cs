/*
 * Tab listing one synthesis row per durability scenario, with the total retained steel mass.
 * LoadScreen rebuilds the rows and computes each one. Update, also triggered by data-changed
 * messages sent with this tab's interface as token, refreshes the bindings of the tab and of every
 * row. IsAnyLCA looks at all scenarios of the scenario manager, not only the loaded rows.
 */
using Business.Durability.Interface;
using Business.Interfaces;
using Common.Enums;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Providers.Calculation;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;
using Unity;
using ViewModels.Messages;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.Synthesis.Data;
using Business.Durability.EPD;
using Common.Extensions;

namespace ViewModels.ViewModels.Durability.Synthesis
{
    public class SynthesisTabViewModel : HandleConversionViewModel<IDurabilityScenario>, ISynthesisTabViewModel
    {
        private IEPDCalculationProvider _ePDCalculationProvider;
        private IAnchorCalculationProvider _anchorCalculationProvider;
        private IDurabilityCalculationProvider _calculationProvider;


        public List<ISyntesisLineViewModel> Lines { get; set; } = new List<ISyntesisLineViewModel>();

        public SynthesisTabViewModel() : base()
        {
            if (IsInDesignMode)
            {
                // Four placeholder rows built with the parameterless constructor, only in design
                // mode.
                Lines.Add(new SyntesisLineViewModel());
                Lines.Add(new SyntesisLineViewModel());
                Lines.Add(new SyntesisLineViewModel());
                Lines.Add(new SyntesisLineViewModel());
            }
        }

        [InjectionConstructor]
        public SynthesisTabViewModel(IDurabilityCalculationProvider calculationProvider, IAnchorCalculationProvider anchorCalculationProvider, IMessenger messenger, IEPDCalculationProvider ePDCalculationProvider) : base(messenger, RegisterToken.All)
        {
            _calculationProvider = calculationProvider;
            _ePDCalculationProvider = ePDCalculationProvider;
            _anchorCalculationProvider = anchorCalculationProvider;

            // The token is typeof(ISynthesisTabViewModel), so only messages sent with that token
            // trigger Update.
            Messenger.Register<OnDataChangedMessage>(this, typeof(ISynthesisTabViewModel), (x) =>
            {
                Update();
            });
        }

        private UnitsNet.Mass _totalSteelWeight
        {
            get
            {
                Mass total = Mass.Zero;

                // Each row adds the mass of its retained sub-line, or Mass.Zero when none is
                // retained; for example, rows of 12 t, 0 and 8 t total 20 t.
                Lines.ForEach(x => total += x.MassSteelWeight);

                return total;
            }
        }

        public bool IsAnyLCA
        {
            get
            {
                return _scenarioManager.Scenarios.Any(x =>
                {
                    if (x.EPDScenarios.Count == 0)
                        return false;
                    // Needs a Project EPD scenario together with TimeOfUse for the head wall, no
                    // anchor wall, or TimeOfUse for the anchor wall. So a scenario without an
                    // anchor wall qualifies with any Project EPD scenario.
                    return x.EPDScenarios.Any(y => y.CalculationType == EPDCalculationType.Project
                        && (y.HeadWallParameters.EpdCalculationMethod == EpdCalculationMethod.TimeOfUse
                        || (!x.IsAnchorWallPresent || y.AnchorWallParameters(_scenarioManager.CurrentScenario).EpdCalculationMethod == EpdCalculationMethod.TimeOfUse)));
                });
            }
        }

        public string TotalSteelWeight { get { return _totalSteelWeight.FromTonOrShortTon(UndoRedoViewModel.CurrentSystemUnit); } }

        // FIll the result list
        public void LoadScreen(List<IDurabilityScenario> scenarios)
        {
            // result list
            Lines = new List<ISyntesisLineViewModel>();

            // Rows follow the order of the given list.
            for (int i = 0; i < scenarios.Count; i++)
            {
                IDurabilityScenario scenario = scenarios[i];
                ISyntesisLineViewModel line = new SyntesisLineViewModel(Messenger, scenarios[i], _anchorCalculationProvider, _calculationProvider, _ePDCalculationProvider);

                // The row gets the context before Compute, which reads the current scenario
                // through the scenario manager.
                line.SetProjectContext(_scenarioManager);

                line.Compute(scenario);
                Lines.Add(line);
            }

            // Lines was replaced above as a plain property, so the view needs this notification to
            // see the new rows.
            RaisePropertyChanged("Lines");
            RaisePropertyChanged("TotalSteelWeight");
        }

        #region IViewModel

        public override void ResetValues()
        {
        }

        public override void SyncWithModel()
        {
        }

        public override void Update()
        {
            RaisePropertyChanged("ZIndex");
            RaisePropertyChanged("Lines");
            RaisePropertyChanged("IsAnyLCA");
            RaisePropertyChanged("TotalSteelWeight");
            // Rows are updated after the tab values; each one forwards the update to its
            // sub-lines.
            foreach (var item in Lines)
               item.Update();
        }
        #endregion

        public override void SetProjectContext(Business.Shared.Interface.IScenarioManager<Business.Durability.Interface.IDurabilityScenario> project)
        {
            base.SetProjectContext(project);
            // Only rows already loaded get the context here; rows built later by LoadScreen
            // receive it there.
            foreach (var item in Lines)
            {
                item.SetProjectContext(project);
            }
        }

    }
}
