using System.Collections.Generic;
using Business.Shared.Interface;
using Common.Enums;

namespace Business.Shared {
    /// <summary>
    /// Base of the module projects: keeps the list of scenarios and the one being edited.
    /// </summary>
    public abstract class ScenarioManager<TScenario> : IScenarioManager<TScenario>
        where TScenario : class, IScenario {
        /// <inheritdoc/>
        public abstract IScenarioManager<TScenario> CopyFrom();

        /// <inheritdoc/>
        public List<TScenario> Scenarios { get; set; } = new List<TScenario>();

        /// <inheritdoc/>
        public TScenario CurrentScenario { get; set; }

        /// <inheritdoc/>
        public virtual WallDisplayType WallDisplayType { get; set; }

        /// <inheritdoc/>
        public WallDisplayType EPDWallDisplayType { get; set; }

        /// <inheritdoc/>
        public void Add(TScenario scenario) {
            Scenarios.Add(scenario);
        }

        /// <inheritdoc/>
        public void Delete(TScenario scenario) {
            Scenarios.Remove(scenario);
        }
    }
}
