/*
 * Builds the default anchoring parameters for one wall. Ks and the sheet pile corrosion take
 * metric validation defaults. The loads and the waling context come from the loads and waling
 * context providers, and the eccentric case is built with a constructor argument.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Common.Configuration;
using Common.Enums;

namespace Providers.BusinessDataProvider.Durability.Anchor
{
    /// <summary>
    /// Default wall anchor parameters, with the Eurocode case Case74 and the eccentric case
    /// undefined.
    /// </summary>
    public class WallAnchorParametersDataProvider : DataProvider<IWallAnchorParameters>
    {
        public override IWallAnchorParameters Get()
        {
            // The anchorage provider requests this twice, once for the head wall and once for the
            // anchor wall. It then changes only the anchor wall's Eurocode case.
            IWallAnchorParameters instance = new WallAnchorParameters
            {
                Ks = DataHelper.SheetPileProvider.GetValidationData(DataValueType.Ks).DefaultValueDouble(UnitSystem.Metric),
                SheetPileCorrosion = DataHelper.SheetPileProvider.GetValidationData(DataValueType.CorrosionTotalLoss).DefaultValueDouble(UnitSystem.Metric),
                Load = DataHelper.GetInstance<ILoads>().Get(),
                EurocodeCase = new EurocodeAnchorCase(EnumEurocodeAnchoringCase.Case74),
                EccentricCase = new EccentricAnchorCase(AnchorEccentricCaseType.Undefined),
                WalingContext = DataHelper.GetInstance<IWalingContext>().Get()
            };

            return instance;
        }
    }
}
