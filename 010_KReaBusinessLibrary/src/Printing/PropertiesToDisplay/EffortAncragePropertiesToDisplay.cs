/*
 * Synthesis-table column tied to one anchorage action and sized as a synthesis result cell.
 */
using KReaBusinessLibrary.Actions;

namespace KReaBusinessLibrary.Printing.PropertiesToDisplay
{
    public class EffortAncragePropertiesToDisplay : CustomPropertiesToDisplay
    {
        public KReaAction ActionAncrage;

        /// <summary>
        /// Fixes the cell at 69 by 18 (SyntheseResColWidth by SyntheseResRowHeight), overwriting
        /// the 44 by 13 default set through the base constructor chain.
        /// </summary>
        public EffortAncragePropertiesToDisplay(KReaAction actionAncrage, string libelleUp, string libelleMiddle, string libelleBottom, TypCell typCell = TypCell.unique) : base(libelleUp, libelleMiddle, libelleBottom, typCell) {
            this.ActionAncrage = actionAncrage;
            this.Width = ConfigPrinting.SyntheseResColWidth;
            this.Height = ConfigPrinting.SyntheseResRowHeight;
        }
    }
}
