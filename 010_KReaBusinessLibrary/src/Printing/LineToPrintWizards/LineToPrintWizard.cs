/*
 * Base class for row types that describe their own printed columns; its static helper returns a
 * type's column list without needing an existing instance.
 */
using System.Collections.Generic;

namespace KReaBusinessLibrary.Printing.LineToPrintWizards
{
    public abstract class LineToPrintWizard : ILineToPrintWizard
    {
        public abstract List<IPropertiesToDisplay> GetPropertiesToDisplay();
        public static List<IPropertiesToDisplay> GetPropertiesToDisplay<T>() where T : LineToPrintWizard 
        {
            // Activator.CreateInstance requires a public parameterless constructor. The constraint
            // lacks new(), so an abstract T, or a T without that constructor, fails only at run
            // time.
            return System.Activator.CreateInstance<T>().GetPropertiesToDisplay();
        }
    }
}
