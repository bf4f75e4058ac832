/*
 * Pile-spacing stiffness assistant built on the shared K = E·S/(Lu·eh) base. CheckIntegrity clears
 * old errors, reformats the prestress and the four stiffness inputs, copies back the values that
 * parse, and rejects a zero Lu or eh. GetLineToPrintWizard fills a numbered print line with the
 * current values.
 */
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Printing.LineToPrintWizards;

namespace KReaBusinessLibrary.Assistants
{
    public class AssistantButon : AssistantButonTirantAncrage
    {
        #region Constructeurs

        public AssistantButon() {}

        #endregion Constructeurs

        #region implémentation des interfaces

        /// <summary>
        /// Unlike the link-anchor version, this override does not call InitUnitData first. It works
        /// on the fields as they stand, and a section in the small-area unit is not rescaled here.
        /// </summary>
        public override bool CheckIntegrity()
        {
            ErrorMessages.Clear();

            Data newPrecontrainte = DataHelper.CheckDataFormat(Precontrainte, ErrorMessages);
            Data newModuleYoung = DataHelper.CheckDataFormat(ModuleYoung, ErrorMessages);
            Data newAireSection = DataHelper.CheckDataFormat(AireSection, ErrorMessages);
            Data newLongueurUtile = DataHelper.CheckDataFormat(LongueurUtile, ErrorMessages);
            Data newEspacementPieux = DataHelper.CheckDataFormat(EspacementPieux, ErrorMessages);

            if (!DataHelper.IsNullOrVoid(newPrecontrainte))
                Precontrainte.CopyFrom(newPrecontrainte);
            if (!DataHelper.IsNullOrVoid(newModuleYoung))
                ModuleYoung.CopyFrom(newModuleYoung);

            if (!DataHelper.IsNullOrVoid(newAireSection))
                AireSection.CopyFrom(newAireSection);

            if (!DataHelper.IsNullOrVoid(newLongueurUtile))
            {
                LongueurUtile.CopyFrom(newLongueurUtile);
                // Zero is an error because Raideur divides by Lu·eh. Negative values are not
                // rejected.
                if (newLongueurUtile.Value == 0)
                    AddError(LongueurUtile, "AssistantCalculRaideurForm.LuEgalZero");
            }
            if (!DataHelper.IsNullOrVoid(newEspacementPieux))
            {
                EspacementPieux.CopyFrom(newEspacementPieux);
                if (newEspacementPieux.Value == 0)
                    AddError(EspacementPieux, "AssistantCalculRaideurForm.EhEgalZero");
            }
            // True only if no format or zero-value message was added since the Clear above.
            return !HasError;
        }

        #endregion implémentation des interfaces

        /// <summary>
        /// The number is stored as text in Numero. The stiffness columns come from the base
        /// UpdateLineToPrintWizard.
        /// </summary>
        public LineToPrintWizardButon GetLineToPrintWizard(int numero)
        {
            // Ligne de calcul
            LineToPrintWizardButon lLineToPrintWizardButon = new LineToPrintWizardButon();
            lLineToPrintWizardButon.Numero = numero.ToString();

            UpdateLineToPrintWizard(lLineToPrintWizardButon);
            return lLineToPrintWizardButon;
        }
    }
}
