using Business.Dralelia.Interface;
using Business.Shared.Interface;

namespace Business.Interfaces
{
    /// <summary>
    /// Fills soil layer data for the Selnoza/Absi method from the scenario and wall.
    /// </summary>
    public interface ISelnozaAbsiProvider
    {
        void FillSoil(IDraleliaScenario scenario, IWall wall, ISoil soil, ISoilLayer soilLayer);
    }
}
