/*
 * Checks the inputs of a link-anchor assistant whose stiffness comes from the shared K =
 * E·S/(Lu·eh) base. CheckIntegrity clears old errors and runs InitUnitData, so every field exists
 * with its symbol and unit, and a small-area section is scaled to m². It then reformats each
 * field, copies back the values that parse, and rejects a zero Lu or eh, which would leave K
 * undefined. GetLineToPrintWizard turns the current values into a numbered print line.
 */
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Printing.LineToPrintWizards;

namespace KReaBusinessLibrary.Assistants
{
    public class AssistantAncrageLiaison : AssistantButonTirantAncrage
    {
        #region Constructeurs

        public AssistantAncrageLiaison() {}

        #endregion Constructeurs

        #region implémentation des interfaces

        public override bool CheckIntegrity()
        {
            ErrorMessages.Clear();
            InitUnitData();
            // Each result is copied back only when it is neither null nor void, so an entry that
            // fails the format check keeps the field's current value.
            Data newModuleYoung = DataHelper.CheckDataFormat(ModuleYoung, ErrorMessages);
            Data newAireSection = DataHelper.CheckDataFormat(AireSection, ErrorMessages);
            Data newLongueurUtile = DataHelper.CheckDataFormat(LongueurUtile, ErrorMessages);
            Data newEspacementPieux = DataHelper.CheckDataFormat(EspacementPieux, ErrorMessages);
            Data newPrecontrainte = DataHelper.CheckDataFormat(Precontrainte, ErrorMessages);

            if (!DataHelper.IsNullOrVoid(newPrecontrainte))
                Precontrainte.CopyFrom(newPrecontrainte);
            if (!DataHelper.IsNullOrVoid(newModuleYoung))
                ModuleYoung.CopyFrom(newModuleYoung);

            if (!DataHelper.IsNullOrVoid(newAireSection))
                AireSection.CopyFrom(newAireSection);

            if (!DataHelper.IsNullOrVoid(newLongueurUtile))
            {
                LongueurUtile.CopyFrom(newLongueurUtile);
                // Only zero is rejected here, not negative values, because Raideur divides by
                // Lu·eh and stays void while either is zero.
                if (newLongueurUtile.Value == 0)
                    AddError(LongueurUtile, "AssistantCalculRaideurForm.LuEgalZero");
            }
            if (!DataHelper.IsNullOrVoid(newEspacementPieux))
            {
                EspacementPieux.CopyFrom(newEspacementPieux);
                if (newEspacementPieux.Value == 0)
                    AddError(EspacementPieux, "AssistantCalculRaideurForm.EhEgalZero");
            }
            // True only if neither the format checks nor the zero tests added a message since the
            // Clear above.
            return !HasError;
        }

        #endregion implémentation des interfaces

        /// <summary>
        /// numero is only written as text into the line's Numero. E, S, Lu, eh and K are filled by
        /// UpdateLineToPrintWizard.
        /// </summary>
        public LineToPrintWizardAncrageLiaison GetLineToPrintWizard(int numero)
        {
            // Ligne de calcul
            LineToPrintWizardAncrageLiaison lLineToPrintWizardAncrage = new LineToPrintWizardAncrageLiaison();
            lLineToPrintWizardAncrage.Numero = numero.ToString();

            UpdateLineToPrintWizard(lLineToPrintWizardAncrage);
            return lLineToPrintWizardAncrage;
        }
    }
}
