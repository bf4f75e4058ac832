/*
 * Adds four Data inputs to the fields inherited from AssistantButonTirantAncrage, and uses them
 * for copying, validation, a derived ResistanceUltime and a print line. CheckIntegrity passes
 * every input through DataHelper.CheckDataFormat, which collects problems in ErrorMessages, and
 * writes each accepted value back. Callers should therefore run it before reading ResistanceUltime
 * or printing. ResistanceUltime is recomputed on every read and never stored, which is why XML
 * serialisation skips it. GetLineToPrintWizard wraps each value in a new Data object for the print
 * line.
 */
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Printing.LineToPrintWizards;

namespace KReaBusinessLibrary.Assistants
{
    public class AssistantTirant : AssistantButonTirantAncrage
    {
        public Data EffortNormal { get; set; }
        public Data SecuriteLimiteElastique { get; set; }
        public Data SecuriteAction { get; set; }
        public Data LimiteElastique { get; set; }

        /// <summary>
        /// Each added input starts at 0 with its display symbol and data type.
        /// </summary>
        public AssistantTirant()
            : base()
        {
            this.EffortNormal = new Data("Tp", 0, EnumDataType.Effort);
            this.SecuriteLimiteElastique = new Data("F", 0, EnumDataType.SansUnite);
            this.SecuriteAction = new Data("γ", 0, EnumDataType.SansUnite);
            this.LimiteElastique = new Data("σe", 0, EnumDataType.LimiteElastique);
        }

        /// <summary>
        /// Copies into the Data objects this instance already holds instead of replacing its
        /// references, starting with the inherited part.
        /// </summary>
        public void CopyFrom(AssistantTirant source)
        {
            base.CopyFrom(source);

            this.EffortNormal.CopyFrom(source.EffortNormal);
            this.LimiteElastique.CopyFrom(source.LimiteElastique);
            this.SecuriteAction.CopyFrom(source.SecuriteAction);
            this.SecuriteLimiteElastique.CopyFrom(source.SecuriteLimiteElastique);

            // Error messages are copied as well, so the copy keeps its source's validation state.
            this.ErrorMessages.CopyFrom(source.ErrorMessages);
        }

        [System.Xml.Serialization.XmlIgnore]
        public Data ResistanceUltime
        {
            get
            {
                // RU keeps its default value when any of the four inputs is null or void, or when
                // the product in the denominator is zero.
                Data resistanceUltime = new Data("RU", EnumDataType.Effort);
                if (!DataHelper.IsNullOrVoid(this.EffortNormal) && !DataHelper.IsNullOrVoid(this.EspacementPieux)
                        && !DataHelper.IsNullOrVoid(this.SecuriteLimiteElastique) && !DataHelper.IsNullOrVoid(this.SecuriteAction))
                {
                    // RU = Tp / (eh · F · γ). For example, Tp = 300, eh = 2, F = 1.5 and γ = 1
                    // give denom = 3 and RU = 100.
                    double denom = this.EspacementPieux.Value * this.SecuriteLimiteElastique.Value * this.SecuriteAction.Value;
                    if (denom != 0)
                    {
                        resistanceUltime.Value = this.EffortNormal.Value / denom;
                    }
                }
                return resistanceUltime;
            }
        }

        /// <summary>
        /// Clearing first makes HasError reflect only this run. All nine inputs are checked before
        /// any is written back. An input whose checked form is null or void keeps its old content.
        /// </summary>
        public override bool CheckIntegrity()
        {
            this.ErrorMessages.Clear();
            Data d1 = DataHelper.CheckDataFormat(this.ModuleYoung, this.ErrorMessages);
            Data d2 = DataHelper.CheckDataFormat(this.AireSection, this.ErrorMessages);
            Data d3 = DataHelper.CheckDataFormat(this.LongueurUtile, this.ErrorMessages);
            Data d4 = DataHelper.CheckDataFormat(this.EspacementPieux, this.ErrorMessages);
            Data d5 = DataHelper.CheckDataFormat(this.EffortNormal, this.ErrorMessages);
            Data d6 = DataHelper.CheckDataFormat(this.SecuriteLimiteElastique, this.ErrorMessages);
            Data d7 = DataHelper.CheckDataFormat(this.SecuriteAction, this.ErrorMessages);
            Data d8 = DataHelper.CheckDataFormat(this.LimiteElastique, this.ErrorMessages);
            Data d9 = DataHelper.CheckDataFormat(this.Precontrainte, this.ErrorMessages);

            if (!DataHelper.IsNullOrVoid(d1)) { this.ModuleYoung.CopyFrom(d1); }
            if (!DataHelper.IsNullOrVoid(d2)){ this.AireSection.CopyFrom(d2);}
            if (!DataHelper.IsNullOrVoid(d3)){
                this.LongueurUtile.CopyFrom(d3);
                // A zero length passes the format check, so it is flagged here as a separate
                // error.
                if (d3.Value == 0){
                    this.AddError(this.LongueurUtile, "AssistantCalculRaideurForm.LuEgalZero");
                }
            }
            if (!DataHelper.IsNullOrVoid(d4)){
                this.EspacementPieux.CopyFrom(d4);
                // A zero spacing is flagged too, because it would make the ResistanceUltime
                // denominator zero and leave RU at its default.
                if (d4.Value == 0){
                    this.AddError(this.EspacementPieux, "AssistantCalculRaideurForm.EhEgalZero");
                }
            }
            if (!DataHelper.IsNullOrVoid(d5)) { this.EffortNormal.CopyFrom(d5); }
            if (!DataHelper.IsNullOrVoid(d6)) { this.SecuriteLimiteElastique.CopyFrom(d6); }
            if (!DataHelper.IsNullOrVoid(d7)) { this.SecuriteAction.CopyFrom(d7); }
            if (!DataHelper.IsNullOrVoid(d8)) { this.LimiteElastique.CopyFrom(d8); }
            if (!DataHelper.IsNullOrVoid(d9)) { this.Precontrainte.CopyFrom(d9); }

            return !this.HasError;
        }

        /// <summary>
        /// The inherited columns are filled by UpdateLineToPrintWizard before the four inputs are
        /// added. The given Precontrainte and the computed PrecontrainteCalculee are added last.
        /// </summary>
        public LineToPrintWizardTirant GetLineToPrintWizard(int numero)
        {
            LineToPrintWizardTirant result = new LineToPrintWizardTirant();
            result.Numero = numero.ToString();
            this.UpdateLineToPrintWizard(result);
            result.Tp = new Data(this.EffortNormal);
            result.F = new Data(this.SecuriteLimiteElastique);
            result.Y = new Data(this.SecuriteAction);
            result.DeltaE = new Data(this.LimiteElastique);
            result.PIn = new Data(this.Precontrainte);
            result.POut = new Data(this.PrecontrainteCalculee);
            return result;
        }
    }
}
