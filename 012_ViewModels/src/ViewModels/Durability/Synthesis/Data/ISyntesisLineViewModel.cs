/*
 * Declares one synthesis line comparing head wall and anchor wall results, with a list of
 * sub-lines and a Compute method that takes a scenario.
 */
using ViewModels.Shared;
using Business.Durability.Interface;
using System.Collections.Generic;
using Common.Enums;
using UnitsNet;

namespace ViewModels.ViewModels.Durability.Synthesis.Data
{
    public interface ISyntesisLineViewModel :IHandleDataViewModel<IDurabilityScenario>
    {
        /// <summary>
        /// Each wall has a double value and a ResultsComputationType result.
        /// </summary>
        double HeadWallRes { get; }
        ResultsComputationType HeadWallResult { get; }

        List<ISynthesisSubLineViewModel> LcaLines { get; set; }

        double AnchorWallRes { get; }
        ResultsComputationType AnchorWallResult { get; }
        /// <summary>
        /// IsAnchorValid is typed ResultsComputationType rather than bool.
        /// </summary>
        ResultsComputationType IsAnchorValid { get; }

        void Compute(IDurabilityScenario scenario);

        Mass MassSteelWeight { get; }
    }
}
