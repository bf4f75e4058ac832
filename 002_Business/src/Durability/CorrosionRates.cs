/*
 * Keeps an ordered list of corrosion values along with the entry type settings and a corrosion
 * table. Items are numbered from 1 when they are added, and removal looks them up by that number.
 * GetItems gives callers the live list itself.
 */
namespace Business.Durability {
    using System.Collections.Generic;
    using Business.Durability.Interface;
    using Business.Interfaces;
    using Common.Enums;

    /// <summary>   Corrosion rates.  </summary>
    public class CorrosionRates : ICorrosionRates {
        /// <inheritdoc/>
        public List<ICorrosionValue> Corrosions { get; set; } = new List<ICorrosionValue>();

        /// <inheritdoc/>
        public ICorrosionRates CopyFrom() {
            // ConvertAll builds a new list from each item's CopyFrom. Corrosions and Table have no
            // null check here, so a null in either throws NullReferenceException.
            return new CorrosionRates() {
                ManualCorrosionEntryType = ManualCorrosionEntryType,
                CorrosionType = CorrosionType,
                Corrosions = Corrosions.ConvertAll(x => x.CopyFrom()),
                Table = Table.CopyFrom()
            };
        }

        /// <inheritdoc/>
        public ManualCorrosionEntryType ManualCorrosionEntryType { get; set; }

        /// <inheritdoc/>
        public CorrosionEntryType CorrosionType { get; set; }

        /// <inheritdoc/>
        public ICorrosionTable Table { get; set; } = new CorrosionTable();

        /// <inheritdoc/>
        public void Clear() {
            Corrosions.Clear();
        }

        /// <inheritdoc/>
        public List<ICorrosionValue> GetItems() {
            // This returns the same list object that Corrosions holds, so adding to or removing
            // from it changes this instance.
            return Corrosions;
        }

        /// <inheritdoc/>
        public void AddItem(ICorrosionValue item, bool replace) {
            // The passed item's Number is overwritten with count + 1. Example: with two items
            // present it becomes 3.
            item.Number = Corrosions.Count + 1;
            Corrosions.Add(item);
        }

        /// <inheritdoc/>
        public ICorrosionValue CreateAndAddItem(IDataProvider provider) {
            // The value comes from the provider and is numbered and appended like AddItem does. It
            // is returned so the caller can fill it in while it is already in the list.
            var corrosionValue = provider.Get<ICorrosionValue>();
            corrosionValue.Number = Corrosions.Count + 1;
            Corrosions.Add(corrosionValue);
            return corrosionValue;
        }

        /// <inheritdoc/>
        public void RemoveItem(int number) {
            // RemoveAll drops every entry with this number and leaves the others' numbers
            // unchanged. Example: after removing 2 from 1, 2, 3, a new item gets count + 1 = 3,
            // the same number as an existing one.
            Corrosions.RemoveAll(x => x.Number == number);
        }
    }
}
