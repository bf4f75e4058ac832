/*
 * Declares one EPD scenario view model over an IDurabilityScenario. The wrapped IEPDScenario is
 * get-only, while Number, the calculation type and the compare and print flags are settable. Head
 * and anchor wall parameters are separate settable children beside AreWallParametersCommon. There
 * are three numbered result syntheses plus a global one.
 */
using Business.Durability.EPD;
using Business.Durability.Interface;
using Common.Enums;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.EPD
{
    public interface IEPDScenarioViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        IEPDScenario Scenario { get; }

        bool IsCompared { get; set; }
        bool IsPrinted { get; set; }

        bool ShowTransport { get; }
        bool ShowTransportReal { get; }

        int Number { get; set; }
        /// <summary>
        /// DrawingColor is a WPF Brush and is get-only.
        /// </summary>
        System.Windows.Media.Brush DrawingColor { get; }

        EPDCalculationType CalculationType { get; set; }
        bool AreWallParametersCommon { get; set; }
        IEPDWallParametersViewModel HeadWallParameters { get; set; }
        IEPDWallParametersViewModel AnchorWallParameters { get; set; }

        IEPDResultSynthesisViewModel ResultSynthesis1 { get; set; }
        IEPDResultSynthesisViewModel ResultSynthesis2 { get; set; }
        IEPDResultSynthesisViewModel ResultSynthesis3 { get; set; }

        IEPDResultSynthesisViewModel GlobalResultSynthesis { get; set; }
    }
}
