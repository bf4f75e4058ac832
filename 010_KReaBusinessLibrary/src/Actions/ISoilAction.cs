/*
 * Soil actions expose design values and print their sub-lines either inline or stacked.
 */
using System.Collections.Generic;

namespace KReaBusinessLibrary.Actions
{
    public interface ISoilAction
    {
        DonneesInitiales.SoilDesignValues DesignValues { get; set; }

        List<string> GetStringSubToPrint(bool inline);
    }
}
