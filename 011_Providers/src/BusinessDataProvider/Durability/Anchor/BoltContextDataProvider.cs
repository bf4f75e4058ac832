/*
 * Builds the default bolt context the same way as the anchor context, but with a bolt from the
 * bolt provider as its anchor fixation. It uses the ASDO database and the first Kt value, takes
 * the total corrosion loss default as the loss of diameter, and gets its plates and filter from
 * their own providers.
 */
using Business.Durability;
using Business.Durability.Anchor;
using Common;
using Common.Configuration;
using Common.Enums;

namespace Providers.BusinessDataProvider.Durability.Anchor
{
    class BoltContextDataProvider : DataProvider<IBoltContext>
    {
        public override IBoltContext Get()
        {
            BoltContext instance = new BoltContext
            {
                DbType = DataBaseAnchorType.ASDO,
                AnchorFixation = DataHelper.GetInstance<IBolt>().Get(),
                LossOfDiameter = DataHelper.SheetPileProvider.GetValidationData(DataValueType.CorrosionTotalLoss).DefaultValueDouble(UnitSystem.Metric),
                Kt = Constants.KtValues[0],
                FrontPlate = DataHelper.GetInstance<IPlate>().Get(),
                BackPlate = DataHelper.GetInstance<IPlate>().Get(),
                Filter = DataHelper.GetInstance<IFilterAnchor>().Get()
            };

            return instance;
        }
    }
}
