/*
 * Declares one line of a durability comparison table, with read-only parameter, unit and
 * description texts and a list of totals.
 */
using ViewModels.Shared;
using Business.Durability.Interface;
using System.Collections.Generic;
using Common.Utils;

namespace ViewModels.ViewModels.Durability.EPD
{
    public interface ITableComparisonLineViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        string Parameter { get; }
        string Unit { get; }
        bool ShowTransport { get; set; }
        string SelectedDescription { get; }
        /// <summary>
        /// Each Pair holds two strings, and the list is settable, so it can be replaced as a whole.
        /// </summary>
        List<Pair<string, string>> Totals { get; set; }
    }
}
