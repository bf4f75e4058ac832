/*
 * Wraps one EPD synthesis line for display, exposing its code, unit and localized description
 * along with three child line view models for the head wall, the anchor wall and their sum.
 * Computed flags, read from the EPD scenario parameters and the project context's current
 * scenario, decide which stages and totals are shown. SyncWithModel re-points the children at the
 * model's lines. Update refreshes the children and raises change notifications for every bound
 * property, including the chart fields that a derived class fills. A language change message
 * re-raises only the description.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight.Messaging;
using Business.Durability.EPD;
using GalaSoft.MvvmLight;
using Common.Language;
using Common.Configuration;
using Common.Enums;
using GalaSoft.MvvmLight.Command;
using ViewModels.Shared;
using ViewModels.Messages;
using Business.Durability.Interface;
using LiveCharts;

namespace ViewModels.ViewModels.Durability.EPD
{
    public class EPDLineSynthesisViewModel : HandleConversionViewModel<IDurabilityScenario>, IEPDLineSynthesisViewModel
    {
        #region Constructors

        /// <summary>
        /// Registers this instance as recipient of language change messages on the injected
        /// messenger and passes RegisterToken.Durability to the base class.
        /// </summary>
        public EPDLineSynthesisViewModel(IMessenger messenger,IEPDLineSynthesis lineSynthesis, IEPDScenario epdScenario) : base(messenger, RegisterToken.Durability)
        {
            LineSynthesis = lineSynthesis;
            EpdScenario = epdScenario;
            // The children wrap the model's line objects as they exist at construction, and
            // SyncWithModel can re-point them later.
            HeadWallLine = new EPDLineViewModel(Messenger, LineSynthesis.HeadWallLine);
            AnchorWallLine = new EPDLineViewModel(Messenger, LineSynthesis.AnchorWallLine);
            SumWallLine = new EPDLineViewModel(Messenger, LineSynthesis.SumWallLine);

            Messenger.Register<OnChangeLanguageMessage>(this, x => OnChangeLanguage(x));
        }

        #endregion

        #region Properties

        #region Model
        public IEPDLineSynthesis LineSynthesis { get; set; }

        #endregion

        #region Get
        public string Unit
        {
            get
            {
                // Returns the imperial unit label when the undo/redo view model reports the
                // imperial system, otherwise the metric Unit.
                return UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Imperial ? LineSynthesis.ImperialUnit : LineSynthesis.Unit;
            }
        }
        public string Code
        {
            get { return LineSynthesis.Code; }
        }
        public IEPDScenario EpdScenario { get; set; }

        /// <summary>
        /// True only when A4 summing is on and at least one wall both shows real transport and is
        /// calculated. The anchor wall counts only when it is present.
        /// </summary>
        public bool ShowTransport => _scenarioManager.CurrentScenario.SumEPDA4 && 
                                     ((EpdScenario.HeadWallParameters.ShowTransportReal && _scenarioManager.CurrentScenario.CalculateEPDHeadWall) ||
                                     (IsAnchorWallPresent && _scenarioManager.CurrentScenario.CalculateEPDAnchorWall && EpdScenario.AnchorWallParameters(_scenarioManager.CurrentScenario).ShowTransportReal));
        /// <summary>
        /// True when C3 and D summing is on and either the head wall or a present anchor wall uses
        /// recycling and reuse.
        /// </summary>
        public bool IsRecyclingAndReuse => _scenarioManager.CurrentScenario.SumEPDC3AndD &&
                                           (EpdScenario.HeadWallParameters.IsRecyclingAndReuse ||
                                           (IsAnchorWallPresent && EpdScenario.AnchorWallParameters(_scenarioManager.CurrentScenario).IsRecyclingAndReuse));
        /// <summary>
        /// Shows a per-use total when only one wall is calculated and that wall qualifies, or when
        /// both are calculated, both qualify and their expected use counts match. For example, head
        /// wall 3 with anchor wall 3 gives true, while 3 with 2 gives false.
        /// </summary>
        public bool ShowTotalPerUse
        {
            get
            {
                // A wall qualifies when C3 and D summing is on, its method is not ReuseAndRecycle,
                // recycling and reuse is enabled and ExpectedTimesSSPAreUsed exceeds 1.
                bool onlyHeadWallSoluce = _scenarioManager.CurrentScenario.SumEPDC3AndD && EpdScenario.HeadWallParameters.EpdCalculationMethod != EpdCalculationMethod.ReuseAndRecycle  && EpdScenario.HeadWallParameters.IsRecyclingAndReuse && EpdScenario.HeadWallParameters.ExpectedTimesSSPAreUsed > 1;
                if (onlyHeadWallSoluce && _scenarioManager.CurrentScenario.CalculateEPDHeadWall && (!_scenarioManager.CurrentScenario.IsAnchorWallPresent || !_scenarioManager.CurrentScenario.CalculateEPDAnchorWall))
                    return true;

                // The anchor wall's use count comes from RealAnchorWallParameters, while its
                // method and recycling flag come from AnchorWallParameters for the current
                // scenario.
                bool onlyAnchorWallSoluce = _scenarioManager.CurrentScenario.SumEPDC3AndD && _scenarioManager.CurrentScenario.IsAnchorWallPresent && EpdScenario.AnchorWallParameters(_scenarioManager.CurrentScenario).EpdCalculationMethod != EpdCalculationMethod.ReuseAndRecycle && EpdScenario.AnchorWallParameters(_scenarioManager.CurrentScenario).IsRecyclingAndReuse && EpdScenario.RealAnchorWallParameters.ExpectedTimesSSPAreUsed > 1;
                if (onlyAnchorWallSoluce && _scenarioManager.CurrentScenario.CalculateEPDAnchorWall && !_scenarioManager.CurrentScenario.CalculateEPDHeadWall)
                    return true;

                if (onlyHeadWallSoluce && _scenarioManager.CurrentScenario.CalculateEPDHeadWall && onlyAnchorWallSoluce && _scenarioManager.CurrentScenario.CalculateEPDAnchorWall && EpdScenario.RealAnchorWallParameters.ExpectedTimesSSPAreUsed == EpdScenario.HeadWallParameters.ExpectedTimesSSPAreUsed)
                    return true;

                return false;
            }
        }


        /// <summary>
        /// True when either wall has recycling and reuse with C3 and D summing, or real transport
        /// with A4 summing. The anchor wall's parameters are read whether or not the wall is
        /// present.
        /// </summary>
        public bool ShowTotal => (EpdScenario.HeadWallParameters.IsRecyclingAndReuse &&  _scenarioManager.CurrentScenario.SumEPDC3AndD) ||
                                 (EpdScenario.HeadWallParameters.ShowTransportReal && _scenarioManager.CurrentScenario.SumEPDA4) ||
                                 (EpdScenario.AnchorWallParameters(_scenarioManager.CurrentScenario).IsRecyclingAndReuse && _scenarioManager.CurrentScenario.SumEPDC3AndD) ||
                                 (EpdScenario.AnchorWallParameters(_scenarioManager.CurrentScenario).ShowTransportReal && _scenarioManager.CurrentScenario.SumEPDA4);

        public IDictionary<string, string> Descriptions
        {
            get { return LineSynthesis.Descriptions; }
        }
        /// <summary>
        /// Looks up the description under the full language name from ConfigurationHandler. Null
        /// Descriptions and a missing language both give an empty string.
        /// </summary>
        public string SelectedDescription
        {
            get
            {
                if (Descriptions == null)
                    return "";

                string description;
                if (Descriptions.TryGetValue(ConfigurationHandler.GetFullLanguage(), out description))
                    return description;

                return string.Empty;
            }
        }

        public bool IsAnchorWallPresent => _scenarioManager.CurrentScenario.IsAnchorWallPresent;

        /// <summary>
        /// A line without a description dictionary is treated as a title row.
        /// </summary>
        public bool IsTitle => Descriptions == null;
        #endregion

        #region ViewModels
        public IEPDLineViewModel HeadWallLine { get; set; }
        public IEPDLineViewModel AnchorWallLine { get; set; }
        public IEPDLineViewModel SumWallLine { get; set; }
        #endregion

        #region Graphic
        /// <summary>
        /// Not set in this class. A derived class builds it together with the axis bounds below,
        /// and Update only announces them.
        /// </summary>
        public SeriesCollection SeriesCollection { get; set; }

        public double MinYValue { get; set; }
        public double MaxYValue { get; set; }
        public double Step { get; set; }
        #endregion
        #endregion

        #region Methods

        #region Private

        private void OnChangeLanguage(OnChangeLanguageMessage message)
        {
            RaisePropertyChanged(nameof(SelectedDescription));
        }

        #endregion

        #region Public
        /// <summary>
        /// Nothing to reset, since every displayed value is read from the model or computed.
        /// </summary>
        public override void ResetValues() { }

        /// <summary>
        /// Assigns the model's current line objects to the children, so lines the model has
        /// replaced are picked up before the next Update.
        /// </summary>
        public override void SyncWithModel()
        {
            HeadWallLine.Line = LineSynthesis.HeadWallLine;
            AnchorWallLine.Line = LineSynthesis.AnchorWallLine;
            SumWallLine.Line = LineSynthesis.SumWallLine;
        }

        /// <summary>
        /// Raises each child's property change before that child updates, then re-announces the
        /// description, unit, chart and flag properties.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged(nameof(HeadWallLine));
            HeadWallLine?.Update();

            RaisePropertyChanged(nameof(AnchorWallLine));
            AnchorWallLine?.Update();

            RaisePropertyChanged(nameof(SumWallLine));
            SumWallLine?.Update();

            RaisePropertyChanged(nameof(SelectedDescription));
            RaisePropertyChanged(nameof(IsAnchorWallPresent));
            RaisePropertyChanged(nameof(Code));
            RaisePropertyChanged(nameof(Unit));
            RaisePropertyChanged(nameof(SeriesCollection));

            RaisePropertyChanged(nameof(MinYValue));
            RaisePropertyChanged(nameof(MaxYValue));
            RaisePropertyChanged(nameof(Step));

            RaisePropertyChanged(nameof(IsRecyclingAndReuse));
            RaisePropertyChanged(nameof(ShowTransport));
            RaisePropertyChanged(nameof(ShowTotalPerUse));
            RaisePropertyChanged(nameof(ShowTotal));
        }
        #endregion
        #endregion

    }
}
