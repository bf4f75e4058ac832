/*
 * Supplies the default EPD parameters for one wall, used for both the head wall and the real
 * anchor wall of the EPD scenario. Every value is a constant, with no validation lookups.
 */
using Business.Durability.Enums;
using Business.Durability.EPD;
using Common.Enums;

namespace Providers.BusinessDataProvider.Durability.EPD
{
    /// <summary>
    /// Default EPD wall parameters for EcoPlus piles used once.
    /// </summary>
    public class EPDWallParametersDataProvider : DataProvider<IEPDWallParameters>
    {
        public override IEPDWallParameters Get()
        {
            // RecyclingRate is 100 and every length, cutting and reuse value is 0, with cutting
            // per use counted by length.
            return new EPDWallParameters
            {
                CuttingPilesPerUseType = EPDCuttingPilesPerUseType.Length,
                IsRecyclingAndReuse = true,
                ShowTransport = false,
                SheetPileType = SheetPileTypeEnum.EcoPlus,
                RecyclingRate = 100,
                MinLength = 0,
                TimesSSpUsed = 1,
                InitialLength = 0,
                CuttingLength = 0,
                CuttingPercentage = 0,
                Reuse = 0
            };
        }
    }
}
