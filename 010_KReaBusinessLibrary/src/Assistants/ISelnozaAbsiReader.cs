/*
 * GetData returns one Data for a medium type and four inputs, with an enum telling whether the
 * value was not interpolated, interpolated within a page, or interpolated across pages. GetPage
 * returns a table of rows for two inputs.
 */
using System.Collections.Generic;
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Assistants
{
    public enum EnumTypeResultatSelnoza {NonInterpole, InterpoleDansPage, InterpoleEntrePlusieursPage};

    public interface ISelnozaAbsiReader
    {
        EnumTypeResultatSelnoza GetData(AssistantSelnozaAbsi.EnumTypeMilieu typeMilieu, double value1,
            double value2, double value3, double value4, out Data resultat);

        List<List<Data>> GetPage(AssistantSelnozaAbsi.EnumTypeMilieu typeMilieu, double value1, double value2);
    }
}
