using System.Collections.Generic;
using Business.Shared.Validation;
using Common.Enums;

namespace Business.Shared.Interface {
    /// <summary>
    /// Allows to define a List of Scenario allowed to be added or remove.
    /// </summary>
    public interface IScenarioManager<TScenario>
        where TScenario : class, IScenario {
        /// <summary>
        /// Returns a copy of the manager together with its list of scenarios.
        /// </summary>
        IScenarioManager<TScenario> CopyFrom();
        List<TScenario> Scenarios { get; set; }
        /// <summary>
        /// Scenario currently being edited; it is expected to be one of the items in Scenarios.
        /// </summary>
        TScenario CurrentScenario { get; set; }
        WallDisplayType WallDisplayType { get; set; }
        WallDisplayType EPDWallDisplayType { get; set; }
        /// <summary>
        /// Add and Delete change the list in place; a scenario is removed by reference.
        /// </summary>
        void Add(TScenario scenario);
        void Delete(TScenario scenario);
    }
}
