/*
 * Holds the sheet pile filter: three thresholds, each with an enabled flag, and a switch for good
 * sheet piles. GetFilter turns the active settings into a list of (filter type, value) pairs. The
 * copy constructor and CopyFrom transfer the same seven fields.
 */
namespace Business.Durability {
    using System.Collections.Generic;
    using Business.Durability.Interface;
    using Common.Enums;
    using Common.Utils;

    /// <summary>   Filter for sheet pile tab.  </summary>
    public class FilterSheetPile : IFilterSheetPile {
        /// <summary>   Default constructor.    </summary>
        public FilterSheetPile() {
        }

        /// <inheritdoc/>
        public IFilterSheetPile CopyFrom() {
            return new FilterSheetPile {
                Ly = Ly,
                Tw = Tw,
                Tf = Tf,
                IsLyEnabled = IsLyEnabled,
                IsTwEnabled = IsTwEnabled,
                IsTfEnabled = IsTfEnabled,
                IsGoodSheetPilesEnabled = IsGoodSheetPilesEnabled
            };
        }

        /// <summary>    Coppy constructor.  </summary>
        /// <param name="filter">   The filter to be coppied.   </param>
        public FilterSheetPile(FilterSheetPile filter) {
            // A null filter argument throws NullReferenceException on this first access.
            Ly = filter.Ly;
            Tw = filter.Tw;
            Tf = filter.Tf;
            IsLyEnabled = filter.IsLyEnabled;
            IsTwEnabled = filter.IsTwEnabled;
            IsTfEnabled = filter.IsTfEnabled;
            IsGoodSheetPilesEnabled = filter.IsGoodSheetPilesEnabled;
        }

        /// <inheritdoc/>
        public double Ly { get; set; }

        /// <inheritdoc/>
        public double Tw { get; set; }

        /// <inheritdoc/>
        public double Tf { get; set; }

        /// <inheritdoc/>
        public bool IsTfEnabled { get; set; }

        /// <inheritdoc/>
        public bool IsTwEnabled { get; set; }

        /// <inheritdoc/>
        public bool IsLyEnabled { get; set; }

        /// <inheritdoc/>
        public bool IsGoodSheetPilesEnabled { get; set; }

        /// <inheritdoc/>
        public List<Pair<SheetPileFilterType, double>> GetFilter() {
            // With every switch off, the result is null rather than an empty list, so callers must
            // check for null. An enabled threshold that is NaN is skipped, so enabled flags can
            // still produce an empty list. Example: only IsLyEnabled set with Ly NaN gives an
            // empty list.
            if (!IsGoodSheetPilesEnabled && !IsLyEnabled && !IsTwEnabled && !IsTfEnabled) {
                return null;
            }
            var retVal = new List<Pair<SheetPileFilterType, double>>();
            if (IsGoodSheetPilesEnabled) {
                // This entry carries -1 as its value instead of a threshold. Entries are always
                // added in this order: good sheet piles, Ly, Tw, Tf.
                retVal.Add(new Pair<SheetPileFilterType, double>(SheetPileFilterType.GoodSheetPiles, -1));
            }
            if (IsLyEnabled && !double.IsNaN(Ly)) {
                retVal.Add(new Pair<SheetPileFilterType, double>(SheetPileFilterType.IthresholdValue, Ly));
            }
            if (IsTwEnabled && !double.IsNaN(Tw)) {
                retVal.Add(new Pair<SheetPileFilterType, double>(SheetPileFilterType.ThresholdWebThickness, Tw));
            }
            if (IsTfEnabled && !double.IsNaN(Tf)) {
                retVal.Add(new Pair<SheetPileFilterType, double>(SheetPileFilterType.ThresholdFlangeThickness, Tf));
            }
            return retVal;
        }
    }
}
