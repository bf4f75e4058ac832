using Business.Shared.Interface;

namespace Business.Dralelia.Interface
{
    /// <summary>
    /// The Dralelia part of a project: its list of scenarios and the current one.
    /// </summary>
    public interface IDraleliaProject : IScenarioManager<IDraleliaScenario>
    {
    }
}
