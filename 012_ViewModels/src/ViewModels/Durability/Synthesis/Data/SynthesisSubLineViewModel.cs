/*
 * One life-cycle line under a synthesis row, tied to either one EPD scenario or none. It owns a
 * head wall column and an anchor wall column, built with the same scenario, EPD scenario and
 * parent row, and takes its anchorage and wall verdicts from the parent. IsValid gates IsRetained.
 * Setting IsRetained updates the model flags and sends a data-changed message so views refresh.
 */
using Business.Durability.EPD;
using Business.Durability.Interface;
using Business.Interfaces;
using Business.Shared.Interface;
using Common.Enums;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability;
using Providers.Calculation;
using UnitsNet;
using Unity;
using ViewModels.Messages;
using ViewModels.Shared;
using Common.Language;

namespace ViewModels.ViewModels.Durability.Synthesis.Data
{
    public class SynthesisSubLineViewModel : HandleConversionViewModel<IDurabilityScenario>, ISynthesisSubLineViewModel
    {
        /// <summary>
        /// The row that computed the wall and anchorage results this line and its columns read.
        /// </summary>
        private ISyntesisLineViewModel _parent;
        /// <summary>
        /// Null for the single line built when no EPD scenario needs its own line.
        /// </summary>
        private IEPDScenario _epdScenario;
        protected IDurabilityScenario _scenario;
        private IDurabilityCalculationProvider _calculationProvider;
        private IEPDCalculationProvider _epdCalculationProvider;

        #region Constructor
        public SynthesisSubLineViewModel() : base()
        { }

        [InjectionConstructor]
        public SynthesisSubLineViewModel(IMessenger messenger, IDurabilityScenario scenario, IEPDScenario epdScenario, IDurabilityCalculationProvider calculationProvider, IEPDCalculationProvider epdCalculationProvider, ISyntesisLineViewModel parent) : base(messenger, RegisterToken.All)
        {
            _parent = parent;
            _scenario = scenario;
            _epdScenario = epdScenario;
            _calculationProvider = calculationProvider;
            _epdCalculationProvider = epdCalculationProvider;
            // Both columns are built even without an anchor wall; IsAnchorWallPresent decides
            // whether the anchor column counts.
            HeadWallLine = new SynthesisHeadWallViewModel(Messenger, scenario, epdScenario, calculationProvider,epdCalculationProvider, parent);
            AnchorWallLine = new SynthesisAnchorWallViewModel(Messenger, scenario, epdScenario, calculationProvider, epdCalculationProvider, parent);
        }
        #endregion

        #region Properties
        public ISynthesisHeadWallViewModel HeadWallLine { get; set; }
        public ISynthesisAnchorWallViewModel AnchorWallLine { get; set; }
        public ResultsComputationType IsAnchorValid { get { return _parent.IsAnchorValid; } }
        public bool IsAnchorWallPresent { get { return _scenario.IsAnchorWallPresent; } }
        public bool IsAnyAnchor { get { return _scenario.Anchors.Count > 0; } }
        public bool IsRetained
        {
            get
            {
                // An invalid line is never reported as retained, whatever the stored flag says.
                if (!IsValid)
                    return false;
                // With an EPD scenario its flag is used, otherwise the durability scenario's flag.
                return _epdScenario?.IsRetained ?? _scenario.IsRetained;
            }
            set
            {
                if (_epdScenario == null)
                    _scenario.IsRetained = value;
                else
                {
                    // Clears every EPD scenario of this durability scenario first, so at most one
                    // stays retained after setting true; setting false leaves none retained.
                    _scenario.EPDScenarios.ForEach(x => x.IsRetained = false);
                    _epdScenario.IsRetained = value;
                }
                // Sent to IDurabilityViewModel recipients after the model has changed.
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        public string Description { get { return _scenario.Description; } }
        /// <summary>
        /// Any method other than ASD shows the Eurocode label.
        /// </summary>
        public string Method { get { return _scenario != null ? (_scenario.CalculationMethod == CalculationMethod.ASD ? "ASD" : "Eurocode 3 - 5") : ""; } }
        /// <summary>
        /// Example: number 2 gives the localized word for Scenario followed by " 2"; "-" for the
        /// line without an EPD scenario.
        /// </summary>
        public string LcaScenarioName { get { return _epdScenario != null ? LanguageProvider.Get("Scenario") + " " + _epdScenario.Number.ToString() : "-"; } }
        public bool IsValid
        {
            get
            {
                // A head wall mass within 0.00001 of zero makes the line invalid, and so does such
                // an anchor wall mass when an anchor wall is present.
                if (HeadWallLine.MassSteelWeight.Equals(UnitsNet.Mass.Zero, 0.00001, ComparisonType.Absolute) || IsAnchorWallPresent && AnchorWallLine.MassSteelWeight.Equals(UnitsNet.Mass.Zero, 0.00001, ComparisonType.Absolute))
                    return false;
                // A Nan verdict does not invalidate the line; only NotAdmissible does.
                if (HeadWallLine.Result == ResultsComputationType.NotAdmissible || (IsAnchorWallPresent && AnchorWallLine.Result == ResultsComputationType.NotAdmissible))
                    return false;
                return true;
            }
        }
        #endregion

        #region Methods

        public void Compute(IDurabilityScenario scenario)
        {
        }

        private void ComputeWall(IDurabilityScenario scenario, IWall wall)
        {
        }

        #endregion

        #region IViewModel

        public override void ResetValues()
        {
        }

        public override void SyncWithModel()
        {
        }

        public override void Update()
        {
            // Columns refresh first, then this line's own values.
            HeadWallLine.Update();
            AnchorWallLine.Update();
            RaisePropertyChanged("Description");
            RaisePropertyChanged("Method");
            RaisePropertyChanged("IsAnchorWallPresent");
            RaisePropertyChanged("IsAnyAnchor");
            RaisePropertyChanged("LcaScenarioName");
            RaisePropertyChanged("IsRetained");
            RaisePropertyChanged("IsValid");
        }
        #endregion
    }
}
