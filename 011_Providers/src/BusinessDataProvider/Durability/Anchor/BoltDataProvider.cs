using Business.Durability.Anchor;
using Common.Configuration;
using Common.Enums;

namespace Providers.BusinessDataProvider.Durability.Anchor
{
    /// <summary>
    /// Default bolt, taken as a copy of the first ASDO Eurocode bolt.
    /// </summary>
    public class BoltDataProvider : DataProvider<IBolt>
    {
        public override IBolt Get()
        {
            DataBaseAnchorType dbType = DataBaseAnchorType.ASDO;
            // Indexing [0] throws when the list is empty; the copy keeps edits away from the
            // listed item.
            return DataHelper.SheetPileProvider.GetBoltList(dbType, AnchorCalculationMethod.EC35, null)[0].CopyFrom() as IBolt;
        }
    }
}
