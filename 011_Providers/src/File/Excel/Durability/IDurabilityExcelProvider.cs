/*
 * Declares loading a durability project from separate head wall and anchor wall files with an
 * offset. It also exposes a settable anchor calculation provider.
 */
using Business.Durability.Interface;
using Providers.Calculation;

namespace Providers.File.Excel.Durability
{
    public interface IDurabilityExcelProvider
    {
        IAnchorCalculationProvider AnchorCalculationProvider { get; set; }

        bool Load(string headWallFileName, string anchorWallFileName, int offset, out IDurabilityProject project);
    }
}
