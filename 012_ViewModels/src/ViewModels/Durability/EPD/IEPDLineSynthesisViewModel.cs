/*
 * Declares one line of an EPD synthesis. It holds settable scenario and line models, plus get-only
 * display flags, unit, code and description.
 */
using Business.Durability.EPD;
using Business.Durability.Interface;
using LiveCharts;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.EPD
{
    public interface IEPDLineSynthesisViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        IEPDScenario EpdScenario { get; set; }
        IEPDLineSynthesis LineSynthesis { get; set; }
        bool ShowTransport { get; }
        bool ShowTotalPerUse { get; }
        bool ShowTotal { get; }
        string Unit { get; }
        string Code { get; }
        string SelectedDescription { get; }

        /// <summary>
        /// The head wall, anchor wall and sum lines share the IEPDLineViewModel type, and all three
        /// are settable.
        /// </summary>
        IEPDLineViewModel HeadWallLine { get; set; }
        IEPDLineViewModel AnchorWallLine { get; set; }
        IEPDLineViewModel SumWallLine { get; set; }

        /// <summary>
        /// SeriesCollection is the LiveCharts type and is settable, so the whole series set can be
        /// replaced.
        /// </summary>
        SeriesCollection SeriesCollection { get; set; }
    }
}
