using Business.Durability.Anchor;
using Common.Enums;

namespace Providers.BusinessDataProvider.Durability.Anchor
{
    /// <summary>
    /// Default waling: the first Euronorm steel waling with the first waling grade, checked and not seismic.
    /// </summary>
    class WalingContextDataProvider : DataProvider<IWalingContext>
    {
        public override IWalingContext Get()
        {
            WalingContext instance = new WalingContext
            {
                CheckWaling = true,
                Type = WalingType.EuronormSteelWaling,
                S = 0,
                SteelGrade = DataHelper.SheetPileProvider.GetWalingSteelGrades()[0],
                Waling = DataHelper.SheetPileProvider.GetWalings(WalingType.EuronormSteelWaling)[0],
                IsSeismic = false
            };

            return instance;
        }
    }
}
