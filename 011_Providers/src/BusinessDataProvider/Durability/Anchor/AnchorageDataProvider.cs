using Business.Durability;
using Business.Durability.Anchor;
using Common;
using Common.Configuration;
using Common.Enums;

namespace Providers.BusinessDataProvider.Durability.Anchor
{
    /// <summary>
    /// Default anchorage holding one anchor, with plate verification on and anchor-wall and seismic
    /// checks off.
    /// </summary>
    public class AnchorageDataProvider : DataProvider<IAnchorage>
    {
        public override IAnchorage Get()
        {
            // Both Z values share the Z default, and the ULS and SLS reactions use their own
            // maximum entries.
            Anchorage instance = new Business.Durability.Anchor.Anchorage
            {
                BoltContext = DataHelper.GetInstance<IBoltContext>().Get(),
                AnchorContext = DataHelper.GetInstance<IAnchorContext>().Get(),
                AnchorWallVerification = false,
                PlateVerification = true,
                SismicalCheck = false,
                ZHeadWall = DataHelper.SheetPileProvider.GetValidationData(DataValueType.Z).DefaultValueDouble(UnitSystem.Metric),
                ZAnchorWall = DataHelper.SheetPileProvider.GetValidationData(DataValueType.Z).DefaultValueDouble(UnitSystem.Metric),
                NumberOfAnchor = 1,
                ReactionUlsAxialPerUnitLength = DataHelper.SheetPileProvider.GetValidationData(DataValueType.Ruls).DefaultValueDouble(UnitSystem.Metric),
                ReactionSlsAxialPerUnitLength = DataHelper.SheetPileProvider.GetValidationData(DataValueType.Rsls).DefaultValueDouble(UnitSystem.Metric),
                Beta = DataHelper.SheetPileProvider.GetValidationData(DataValueType.BetaAnchor).DefaultValueDouble(UnitSystem.Metric),
                HeadWallParameters = DataHelper.GetInstance<IWallAnchorParameters>().Get(),
                AnchorWallParameters = DataHelper.GetInstance<IWallAnchorParameters>().Get()
            };

            //Eurocode Case "Double_Case_C_A_E"
            instance.AnchorWallParameters.EurocodeCase.Case = EnumEurocodeAnchoringCase.Double_Case_C_A_E;

            // Only the anchor wall is set to the Double_Case_C_A_E Eurocode case; the head wall
            // keeps the Case74 case from its parameter provider.
            return instance;
        }
    }
}
