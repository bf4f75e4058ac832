/*
 * Builds the default strut at level 0, with Alpha taken from the StrutAlpha metric default.
 */
#region Usings

using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Dralelia
{
    public class StrutDataProvider : DataProvider<IStrut>
    {
        public override IStrut Get()
        {
            return new Strut { Z = 0, Alpha = DataHelper.SheetPileProvider.GetValidationData(DataValueType.StrutAlpha).DefaultValueDouble(UnitSystem.Metric) };
        }
    }
}
