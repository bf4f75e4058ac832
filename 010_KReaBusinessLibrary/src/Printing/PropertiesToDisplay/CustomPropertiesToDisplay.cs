/*
 * Column descriptor that carries three header labels (top, middle and bottom) instead of relying
 * only on a property name.
 */
namespace KReaBusinessLibrary.Printing.PropertiesToDisplay
{
    public class CustomPropertiesToDisplay : PropertiesToDisplay
    {
        public string _LibelleUp;
        public string _LibelleMiddle;
        public string _LibelleBottom;

        /// <summary>
        /// The parameterless base constructor runs first, so Property stays empty and the cell
        /// stays 44 by 13 unless a subclass changes it.
        /// </summary>
        public CustomPropertiesToDisplay(string libelleUp, string libelleMiddle, string libelleBottom, TypCell typCell = TypCell.unique)
        {
            _LibelleUp = libelleUp;
            _LibelleMiddle = libelleMiddle;
            _LibelleBottom = libelleBottom;
            TypCell = typCell;
        }
    }
}
