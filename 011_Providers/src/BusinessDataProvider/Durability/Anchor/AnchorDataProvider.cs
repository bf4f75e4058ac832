using Business.Durability.Anchor;
using Common;
using Common.Enums;

namespace Providers.BusinessDataProvider.Durability.Anchor
{
    /// <summary>
    /// Default anchor, taken as a copy of the first ASDO Eurocode anchor for the first Kt
    /// value.
    /// </summary>
    public class AnchorDataProvider : DataProvider<IAnchor>
    {
        public override IAnchor Get()
        {
            DataBaseAnchorType dbType = DataBaseAnchorType.ASDO;
            // Indexing [0] throws when the list is empty; the copy keeps the scenario from editing
            // the listed item.
            return DataHelper.SheetPileProvider.GetAnchorList(dbType, Constants.KtValues[0], true, AnchorCalculationMethod.EC35, null)[0].CopyFrom() as IAnchor;
        }
    }
}
