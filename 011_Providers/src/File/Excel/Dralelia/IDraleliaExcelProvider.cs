/*
 * Declares saving a Dralelia scenario and its result to a named file in a given unit system.
 */
using Business.Dralelia.Interface;
using Common.Enums;

namespace Providers.File.Excel.Dralelia
{
    public interface IDraleliaExcelProvider
    {
        void Save(string filename, IDraleliaScenario scenario, IDraleliaResult result, UnitSystem unitSystem);
    }
}
