/*
 * Builds the default corrosion rates: manual total-loss entry, using the first configured
 * corrosion table and holding one corrosion value.
 */
#region Usings

using Business.Durability;
using Business.Durability.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Durability
{
    public class CorrosionRatesDataProvider : DataProvider<ICorrosionRates>
    {
        public override ICorrosionRates Get()
        {
            // Indexing [0] requires the configuration to hold at least one corrosion table.
            var corrosionRates = new CorrosionRates
            {
                CorrosionType = CorrosionEntryType.Manual,
                ManualCorrosionEntryType = ManualCorrosionEntryType.TotalLoss,
                Table = DataHelper.ConfigurationProvider.GetCorrosionTables()[0]
            };
            // The value provider is given the same table, so the value's back and front types come
            // from that table's second line.
            DataProvider<ICorrosionValue> provider = DataHelper.GetInstance<ICorrosionValue>();
            ((CorrosionValueDataProvider) provider).table = corrosionRates.Table;
            corrosionRates.Corrosions.Add(provider.Get());
            return corrosionRates;
        }
    }
}
