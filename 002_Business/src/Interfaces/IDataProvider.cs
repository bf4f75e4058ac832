/*
 * Supplies model objects: a durability or a Dralelia scenario for its project, a scenario manager
 * of any scenario type, a corrosion value for a table, an anchorage and an EPD scenario for a
 * durability scenario, and any other class type through Get<T>.
 */
using Business.Durability.Interface;
using Business.Durability.Anchor;
using Business.Dralelia.Interface;
using Business.Shared;
using Business.Shared.Interface;

namespace Business.Interfaces
{
    public interface IDataProvider
    {
        IDurabilityScenario GetScenario(IDurabilityProject project);

        IDraleliaScenario GetScenario(IDraleliaProject project);
        
        IScenarioManager<T> GetProject<T>(bool containsScenario = true) where T : class, IScenario;

        ICorrosionValue GetCorrosion(ICorrosionTable table);

        IAnchorage GetAnchorLevel(IDurabilityScenario scenario);

        Durability.EPD.IEPDScenario GetEPDScenario(IDurabilityScenario scenario);

        T Get<T>()
            where T : class;
    }
}
