/*
 * Returns a copy of the gamma standard whose Id equals Constants.ProjectSpecificGammaStandard, or
 * null when none matches, because ?. then skips CopyFrom.
 */
using Business.Durability.Interface;

namespace Providers.BusinessDataProvider.Durability
{
    public class GammaStandardDataProvider : DataProvider<IGammaStandard>
    {
        public override IGammaStandard Get()
        {
            return DataHelper.SheetPileProvider.GetGammaStandards().Find(x => x.Id == Common.Constants.ProjectSpecificGammaStandard)?.CopyFrom();
        }
    }
}
