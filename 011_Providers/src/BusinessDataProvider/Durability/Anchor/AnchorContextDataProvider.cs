/*
 * Builds the default anchor context for the ASDO anchor database. The anchor fixation, both plates
 * and the filter come from their own providers through DataHelper.GetInstance. The loss of
 * diameter takes the metric default of the total corrosion loss entry, and Kt takes the first
 * entry of Constants.KtValues.
 */
using Business.Durability;
using Business.Durability.Anchor;
using Common;
using Common.Configuration;
using Common.Enums;

namespace Providers.BusinessDataProvider.Durability.Anchor
{
    /// <summary>
    /// Default anchor context for ASDO anchors using the first Kt value.
    /// </summary>
    public class AnchorContextDataProvider : DataProvider<IAnchorContext>
    {
        public override IAnchorContext Get()
        {
            // The front and back plates each come from a separate call to the plate provider.
            AnchorContext instance = new AnchorContext
            {
                DbType = DataBaseAnchorType.ASDO,
                AnchorFixation = DataHelper.GetInstance<IAnchor>().Get(),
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
