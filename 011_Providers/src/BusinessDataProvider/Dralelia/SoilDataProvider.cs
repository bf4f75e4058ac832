/*
 * Builds a default soil that holds only its ground level.
 */
#region Usings

using Business.Dralelia;
using Business.Dralelia.Interface;

#endregion

namespace Providers.BusinessDataProvider.Dralelia
{
    public class SoilDataProvider : DataProvider<ISoil>
    {
        public override ISoil Get()
        {
            // The ground level comes from the NaturalGroundLevel provider.
            return new Soil { GroundLevel = DataHelper.GetInstance<INaturalGroundLevel>().Get() };
        }
    }
}
