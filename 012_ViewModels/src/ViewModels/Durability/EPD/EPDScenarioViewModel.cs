/*
 * Wraps one IEPDScenario for the durability views. It owns head and anchor wall parameter view
 * models built from that same scenario and passes project context, messenger disconnection, reset,
 * sync and update on to them. Setters write straight into the model. AreWallParametersCommon,
 * IsCompared and CalculationType then send an OnDataChangedMessage to IDurabilityViewModel
 * recipients, while Number and IsPrinted only raise their own change. The display and print flags
 * are recomputed on each read from the wall parameter view models and
 * _scenarioManager.CurrentScenario.
 */
using Business.Durability.EPD;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Configuration;
using Common.Enums;
using Common.Language;
using Common.Utils;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages;
using ViewModels.Shared;
using System.Linq;
using System.Windows.Media;
using Unity;

namespace ViewModels.ViewModels.Durability.EPD
{
    public class EPDScenarioViewModel : HandleConversionViewModel<IDurabilityScenario>, IEPDScenarioViewModel
    {
        /// <summary>
        /// Uses no messenger and RegisterToken.None, and leaves Scenario and both wall parameter
        /// view models unset.
        /// </summary>
        public EPDScenarioViewModel()
            : base(null, RegisterToken.None)
        {
        }

        [InjectionConstructor]
        public EPDScenarioViewModel(IMessenger messenger, IEPDScenario scenario) : base(messenger, RegisterToken.Durability)
        {
            Scenario = scenario;
            // Both wall parameter view models share this messenger and this scenario.
            HeadWallParameters = new EPDHeadWallParametersViewModel(Messenger, scenario);
            AnchorWallParameters = new EPDAnchorWallParametersViewModel(Messenger, scenario);
            // The brush is chosen once, using the scenario's hash code as the name, and
            // DrawingColor has no setter afterwards.
            DrawingColor = Colors.Get(scenario.GetHashCode().ToString(), true);
        }
        /// <summary>
        /// Static, so the five brushes are shared by every instance of this view model.
        /// </summary>
        public static readonly NamedCircularList<Brush> Colors = new NamedCircularList<Brush>() { Brushes.Blue, Brushes.Red, Brushes.Green, Brushes.Yellow, Brushes.Orange };
        public Brush DrawingColor { get; }
        public IEPDScenario Scenario { get; }
        
        public bool AreWallParametersCommon
        {
            get => Scenario.AreWallParametersCommon;
            set
            {
                // Setting the same value again sends no data-changed message and causes no resync.
                if(value == Scenario.AreWallParametersCommon)
                {
                    return;
                }

                Scenario.AreWallParametersCommon = value;
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());

                // After the switch, both wall parameter view models resync from the model.
                SyncWithModel();
            }
        }

        public IEPDWallParametersViewModel HeadWallParameters { get; set; }

        public IEPDWallParametersViewModel AnchorWallParameters { get; set; }

        /// <summary>
        /// None of the result synthesis properties is assigned in this class. Only
        /// GlobalResultSynthesis has Update passed on to it.
        /// </summary>
        public IEPDResultSynthesisViewModel ResultSynthesis1 { get; set; }
        public IEPDResultSynthesisViewModel ResultSynthesis2 { get; set; }
        public IEPDResultSynthesisViewModel ResultSynthesis3 { get; set; }
        public IEPDResultSynthesisViewModel GlobalResultSynthesis { get; set; }

        public int Number
        {
            get => Scenario.Number;
            set
            {
                // Has no equality guard, so every assignment raises the change, and no
                // data-changed message is sent.
                Scenario.Number = value;
                RaisePropertyChanged(() => Number);
            }
        }

        public bool IsCompared
        {
            get => Scenario.IsCompared;
            set
            {
                if (value == Scenario.IsCompared)
                {
                    return;
                }

                // The setter does not raise IsCompared itself. The new value and the related
                // CanCompare reach the view through Update.
                Scenario.IsCompared = value;
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        public bool IsPrinted
        {
            get => Scenario.IsPrinted;
            set
            {
                if (value == Scenario.IsPrinted)
                {
                    return;
                }

                Scenario.IsPrinted = value;
                RaisePropertyChanged(() => IsPrinted);
            }
        }

        public bool CanCompare
        {
            get
            {
                // Takes the calculation type of the first compared scenario of the current
                // project, or null if none is compared.
                var calculationTypeOfComparedScenario =
                    _scenarioManager.CurrentScenario.EPDScenarios.FirstOrDefault(x => x.IsCompared)?.CalculationType;

                // With no compared scenario, any scenario may be compared. Otherwise the
                // calculation types must match, which also holds when this scenario is the
                // compared one. Example: a compared Project scenario makes a scenario with a
                // different type return false.
                if (calculationTypeOfComparedScenario == null)
                {
                    return true;
                }

                if (Scenario.CalculationType == calculationTypeOfComparedScenario)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Valid means the model reports no errors.
        /// </summary>
        public bool IsValid => Scenario.Errors.Count == 0;
        public string CalculationTypeStr => LanguageProvider.Get(CalculationType.ToString());
        public bool IsCalculationTypePerProject => CalculationType == EPDCalculationType.Project;

        public EPDCalculationType CalculationType
        {
            get => Scenario.CalculationType;
            set
            {
                // The chosen value goes to RetainedCalculationType, while the getter reads
                // CalculationType from the model.
                Scenario.RetainedCalculationType = value;
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        public bool IsAnchorWallPresent => _scenarioManager.CurrentScenario.IsAnchorWallPresent;

        public bool PrintAnchorWall => IsAnchorWallPresent && _scenarioManager.CurrentScenario.CalculateEPDAnchorWall;

        public bool PrintHeadWall => _scenarioManager.CurrentScenario.CalculateEPDHeadWall;

        public bool ShowTransport
        {
            get
            {
                // Each wall counts only when its transport is shown and at least one transport has
                // a positive distance. The anchor wall also requires an anchor wall to be present.
                return (HeadWallParameters.ShowEPDTransport &&
                            HeadWallParameters.WallParameters.Transports.Count > 0 &&
                            HeadWallParameters.WallParameters.Transports.Any(x => x.Distance > 0))
                       || (AnchorWallParameters.ShowEPDTransport &&
                           _scenarioManager.CurrentScenario.IsAnchorWallPresent &&
                           AnchorWallParameters.WallParameters.Transports.Count > 0 &&
                           AnchorWallParameters.WallParameters.Transports.Any(x => x.Distance > 0));
            }
        }

        /// <summary>
        /// The print flags combine the display flags with the project's A4 and C3-and-D summing
        /// switches, and C3AndDOrA3EnabledOnPrint is true when either of them holds.
        /// </summary>
        public bool A4EnabledOnPrint => ShowTransport && _scenarioManager.CurrentScenario.SumEPDA4;

        public bool C3AndDEnabledOnPrint => EnableRecyclingAndReuse && _scenarioManager.CurrentScenario.SumEPDC3AndD;

        public bool C3AndDOrA3EnabledOnPrint => A4EnabledOnPrint || C3AndDEnabledOnPrint;

        public bool ShowTransportReal
            => HeadWallParameters.ShowEPDTransportReal && _scenarioManager.CurrentScenario.CalculateEPDHeadWall
               || (AnchorWallParameters.ShowEPDTransportReal
                   && _scenarioManager.CurrentScenario.CalculateEPDAnchorWall && _scenarioManager.CurrentScenario.IsAnchorWallPresent);

        /// <summary>
        /// The anchor wall's recycling counts only when an anchor wall is present.
        /// </summary>
        public bool EnableRecyclingAndReuse =>
            HeadWallParameters.IsRecyclingAndReuse
            || (AnchorWallParameters.IsRecyclingAndReuse && _scenarioManager.CurrentScenario.IsAnchorWallPresent);

        public bool ShowIncludeInTotal => EnableRecyclingAndReuse || ShowTransport;

        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
            // The base context is set first so that both wall parameter view models receive the
            // same project.
            base.SetProjectContext(project);
            HeadWallParameters.SetProjectContext(project);
            AnchorWallParameters.SetProjectContext(project);
        }

        public override void DisconnectFromMessenger()
        {
            base.DisconnectFromMessenger();
            HeadWallParameters.DisconnectFromMessenger();
            AnchorWallParameters.DisconnectFromMessenger();
        }

        public override void ResetValues()
        {
            HeadWallParameters.ResetValues();
            AnchorWallParameters.ResetValues();
        }

        public override void SyncWithModel()
        {
            // Only the wall parameter view models are resynced. The result synthesis view models
            // are not touched here.
            HeadWallParameters.SyncWithModel();
            AnchorWallParameters.SyncWithModel();
        }

        public override void Update()
        {
            // The scenario's own values are raised first, then the flags, then the result
            // syntheses, and finally the two wall parameter view models, each of which is also
            // updated.
            RaisePropertyChanged(() => CalculationType);
            RaisePropertyChanged(() => CalculationTypeStr);

            RaisePropertyChanged(() => Number);
            RaisePropertyChanged(() => IsCompared);
            RaisePropertyChanged(() => CanCompare);

            RaisePropertyChanged(() => ShowTransport);
            RaisePropertyChanged(() => EnableRecyclingAndReuse);
            
            RaisePropertyChanged(() => ShowTransportReal);
            RaisePropertyChanged(() => ShowIncludeInTotal);
            RaisePropertyChanged(() => IsAnchorWallPresent);
            RaisePropertyChanged(() => AreWallParametersCommon);
            RaisePropertyChanged(() => IsValid);

            RaisePropertyChanged(() => ResultSynthesis1);
            RaisePropertyChanged(() => ResultSynthesis2);
            RaisePropertyChanged(() => ResultSynthesis3);
            RaisePropertyChanged(() => GlobalResultSynthesis);
            // Of the result syntheses, only the global one is updated here. The numbered ones are
            // only re-raised.
            GlobalResultSynthesis?.Update();

            RaisePropertyChanged(() => HeadWallParameters);
            HeadWallParameters?.Update();

            RaisePropertyChanged(() => AnchorWallParameters);
            AnchorWallParameters?.Update();
        }
    }
}
