/*
 * Holds two sets of design values, Miss and Mel, each made of seven Data values (φ, c, dc, kaγ,
 * kpγ, kac, kpc), and formats them as localized text. SoilDesignValues.GetStringToPrint places a
 * localized heading before the text each SoilDesignValuesSet builds, with the inline flag passed
 * through to both so headings and values share one layout.
 */
using System.Collections.Generic;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;

namespace KReaBusinessLibrary.DonneesInitiales
{
    public class SoilDesignValues
    {
        /// <summary>
        /// Both sets are get-only and created once in the constructor, so callers fill in their
        /// Data values rather than replace the sets.
        /// </summary>
        public SoilDesignValuesSet Miss { get; }

        public SoilDesignValuesSet Mel { get; }

        public SoilDesignValues()
        {
            Miss = new SoilDesignValuesSet();
            Mel = new SoilDesignValuesSet();
        }

        /// <summary>
        ///     Retourne un registre que l'on peut utiliser pour textePrint
        /// </summary>
        /// <param name="inline">true si la chaine est utilisée depuis la calculatrice</param>
        /// <returns></returns>
        public List<string> GetStringToPrint(bool inline)
        {
            // Produces four entries in order: Miss heading, Miss values, Mel heading, Mel values.
            // Inline, each heading is led by two tabs to match the leading tabs of the value text.
            var result = new List<string>();
            var separator = inline ? "\t\t" : string.Empty;
            result.Add($"{separator}{Project.Localizer["KreaPrintResultsTab.MissDesignValues", LocalizedGroup.Controls]}\r\n");
            result.Add(Miss.GetStringToPrint(inline));
            result.Add($"{separator}{Project.Localizer["KreaPrintResultsTab.MelDesignValues", LocalizedGroup.Controls]}\r\n");
            result.Add(Mel.GetStringToPrint(inline));
            // A line end is appended to the last entry, the Mel values, so the block closes with
            // one; the Miss values entry gets none.
            result[result.Count - 1] += "\r\n";
            return result;
        }
    }

    public class SoilDesignValuesSet
    {
        public Data Phi { get; }

        public Data C { get; }

        public Data DeltaC { get; }

        public Data KaY { get; }

        public Data KpY { get; }

        public Data Kac { get; }

        public Data Kpc { get; }

        public SoilDesignValuesSet()
        {
            // Each call receives the property's current value, which is still null here because a
            // get-only auto-property can only be assigned in the constructor.
            Phi = DataHelper.GetInitializedData(Phi, "φ", EnumDataType.Angle, false);
            C = DataHelper.GetInitializedData(C, "c", EnumDataType.Cohesion, false);
            DeltaC = DataHelper.GetInitializedData(DeltaC, "dc", EnumDataType.IncrementCohesion, false);
            KaY = DataHelper.GetInitializedData(KaY, "kaγ", EnumDataType.SansUnite, false);
            KpY = DataHelper.GetInitializedData(KpY, "kpγ", EnumDataType.SansUnite, false);
            Kac = DataHelper.GetInitializedData(Kac, "kac", EnumDataType.SansUnite, false);
            Kpc = DataHelper.GetInitializedData(Kpc, "kpc", EnumDataType.SansUnite, false);
        }

        public string GetStringToPrint(bool inline)
        {
            // The whole text accumulates in separator, which starts with two tabs inline and empty
            // otherwise.
            var stringFormat = "{0} {1}"; // nom donnée + valeur de la donnée
            var tabCount = inline ? 1 : 2;
            var separator = inline ? "\t\t" : string.Empty;
            // Each item is the localized label plus the design suffix, a space, then the value
            // with its unit, passed to addTab with a count of 1 inline or 2 otherwise.
            separator += $"{string.Format(stringFormat, Project.Localizer["ResultatsForm.Control.ctlRowLibelleCouchePhi", LocalizedGroup.Controls] + Project.Localizer["ResultatsForm.Control.ctlDesignSuffix", LocalizedGroup.Controls], Phi.DisplayUnitAndValue)}".addTab(tabCount);
            separator += $"{string.Format(stringFormat, Project.Localizer["ResultatsForm.Control.ctlRowLibelleCoucheC", LocalizedGroup.Controls] + Project.Localizer["ResultatsForm.Control.ctlDesignSuffix", LocalizedGroup.Controls], C.DisplayUnitAndValue)}".addTab(tabCount);
            // Out of line, the three breaks give four rows: φ and c; dc; kaγ and kpγ; kac and kpc.
            // Inline, all seven items stay on one line.
            if (!inline) separator += "\r\n";
            separator += $"{string.Format(stringFormat, Project.Localizer["ResultatsForm.Control.ctlRowLibelleCoucheDc", LocalizedGroup.Controls] + Project.Localizer["ResultatsForm.Control.ctlDesignSuffix", LocalizedGroup.Controls], DeltaC.DisplayUnitAndValue)}".addTab(tabCount);
            if (!inline) separator += "\r\n";
            separator += $"{string.Format(stringFormat, Project.Localizer["ResultatsForm.Control.ctlRowLibelleCoucheKay", LocalizedGroup.Controls] + Project.Localizer["ResultatsForm.Control.ctlDesignSuffix", LocalizedGroup.Controls], KaY.DisplayUnitAndValue)}".addTab(tabCount);
            separator += $"{string.Format(stringFormat, Project.Localizer["ResultatsForm.Control.ctlRowLibelleCoucheKpy", LocalizedGroup.Controls] + Project.Localizer["ResultatsForm.Control.ctlDesignSuffix", LocalizedGroup.Controls], KpY.DisplayUnitAndValue)}".addTab(tabCount);
            if (!inline) separator += "\r\n";
            separator += $"{string.Format(stringFormat, Project.Localizer["ResultatsForm.Control.ctlRowLibelleCoucheKac", LocalizedGroup.Controls] + Project.Localizer["ResultatsForm.Control.ctlDesignSuffix", LocalizedGroup.Controls], Kac.DisplayUnitAndValue)}".addTab(tabCount);
            separator += $"{string.Format(stringFormat, Project.Localizer["ResultatsForm.Control.ctlRowLibelleCoucheKpc", LocalizedGroup.Controls] + Project.Localizer["ResultatsForm.Control.ctlDesignSuffix", LocalizedGroup.Controls], Kpc.DisplayUnitAndValue)}".addTab(tabCount);
            // No line end follows the last item; SoilDesignValues.GetStringToPrint adds one only
            // after the Mel set.
            return separator;
        }
    }
}
