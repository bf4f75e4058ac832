/*
 * Builds the default properties for one side of a wall by combining the hydraulic, Caquot load and
 * soil providers.
 */
#region Usings

using Business.Dralelia;
using Business.Dralelia.Interface;

#endregion

namespace Providers.BusinessDataProvider.Dralelia
{
    public class SideWallPropertiesDataProvider : DataProvider<ISideWallProperties>
    {
        public override ISideWallProperties Get()
        {
            // WallDataProvider calls this once per side, so front and back each get their own
            // objects.
            return new SideWallProperties
            {
                HydraulicCondition = DataHelper.GetInstance<IHydraulicCondition>().Get(),
                CaquotLoads = DataHelper.GetInstance<ICaquotSoilLoads>().Get(),
                Soil = DataHelper.GetInstance<ISoil>().Get(),
                IsWestergaardActive = true
            };
        }
    }
}
