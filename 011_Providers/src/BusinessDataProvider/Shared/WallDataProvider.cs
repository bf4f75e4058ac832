/*
 * Builds a complete default wall by calling the provider for each part. Each part is a separate
 * instance, including the two pickers and the two side properties.
 */
#region Usings

using Business.Durability.Interface;
using Business.Dralelia.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Shared
{
    public class WallDataProvider : DataProvider<IWall>
    {
        public override IWall Get()
        {
            // Building a wall reaches CorrosionRatesDataProvider, so it needs a configured
            // corrosion table. The Loads initializer adds one default load to the wall's existing
            // collection. Front and back side properties come from separate calls, so editing one
            // side leaves the other unchanged.
            return new Wall
            {
                MainPicker = DataHelper.GetInstance<ISheetPilePicker>().Get(),
                ChartPicker = DataHelper.GetInstance<ISheetPilePicker>().Get(),
                BetaFactors = DataHelper.GetInstance<IBetaFactors>().Get(),
                SteelQuantities = DataHelper.GetInstance<ISteelQuantities>().Get(),
                Geometry = DataHelper.GetInstance<IGeometry>().Get(),
                CorrosionRates = DataHelper.GetInstance<ICorrosionRates>().Get(),
                Loads = { DataHelper.GetInstance<ILoads>().Get() },
                Filter = DataHelper.GetInstance<IFilterSheetPile>().Get(),
                ShowAllSteelGrades = false,
                UseWel = false,
                ReduceFyForClass3 = true,
                WeldedZPiles = false,
                FilterActivated = true,
                EarthSupport = EarthSupportType.Free,
                SoilLayer = SoiLayerType.LayerInGuideSpace,
                FrontSideProperties = DataHelper.GetInstance<ISideWallProperties>().Get(),
                BackSideProperties = DataHelper.GetInstance<ISideWallProperties>().Get()
            };
        }
    }
}
