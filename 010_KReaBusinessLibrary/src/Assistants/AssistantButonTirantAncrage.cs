/*
 * Shared state and formulas for assistants that derive a stiffness per pile spacing from E, S, Lu
 * and eh, plus a prestress P per spacing. Raideur and PrecontrainteCalculee are recomputed on each
 * read and are not serialized. Each returns a void result when an input is missing or a divisor is
 * zero. InitUnitData runs in the constructor and again in the link-anchor CheckIntegrity, and
 * makes sure every field exists with its symbol and unit.
 */
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Printing.LineToPrintWizards;

namespace KReaBusinessLibrary.Assistants
{
    public abstract class AssistantButonTirantAncrage : Assistant
    {
        #region propriétés

        public Data ModuleYoung { get; set; }

        public Data AireSection { get; set; }

        /// <summary>
        /// Longueur utile calculée par l'assistant ou saisie manuelle
        /// </summary>
        public Data LongueurUtile { get; set; }

        /// <summary>
        /// Espacement des pieux
        /// </summary>
        public Data EspacementPieux { get; set; }

        /// <summary>
        /// Raideur K = E.S/(Lu.eh)
        /// </summary>
        [XmlIgnore]
        public Data Raideur 
        { 
            get 
            {
                Data raid = new Data("K", EnumDataType.Raideur, true);
                if (!DataHelper.IsNullOrVoid(ModuleYoung) &&
                    !DataHelper.IsNullOrVoid(AireSection) &&
                    !DataHelper.IsNullOrVoid(LongueurUtile) &&
                    !DataHelper.IsNullOrVoid(EspacementPieux) &&
                    LongueurUtile.Value!=0 && EspacementPieux.Value!=0)
                {
                    // Worked example: E = 2.1e8, S = 0.001, Lu = 10, eh = 2 gives K = 2.1e5 / 20 =
                    // 10500.
                    double newValue = ModuleYoung.Value*AireSection.Value;
                    newValue /= LongueurUtile.Value*EspacementPieux.Value;
                    raid.Value = newValue;
                }
                return raid;
            } 
        }

        public Data DiametreSection { get; set; }
        public Data Precontrainte { get; set; }

        [XmlIgnore]
        public Data PrecontrainteCalculee
        {
            get 
            {
                Data precontrainte = new Data("P", EnumDataType.Effort, true);
                if (!DataHelper.IsNullOrVoid(Precontrainte) && !DataHelper.IsNullOrVoid(EspacementPieux) &&  EspacementPieux.Value != 0)
                {
                    // Worked example: P = 300 with eh = 2 gives 150.
                    precontrainte.Value = Precontrainte.Value / EspacementPieux.Value;
                }
                return precontrainte;
            }
        }

        #endregion propriétés

        protected AssistantButonTirantAncrage()
        {
            InitUnitData();
        }

        protected void InitUnitData()
        {
            // A section stored in the small-area unit is scaled by 1e-6 to m² before it goes
            // through GetInitializedData with the Aire type. For example, 500 mm² becomes 5e-4.
            if (AireSection != null && !AireSection.IsVoid && AireSection.DataTypeName== EnumDataType.PetiteAire ) 
                AireSection.Value=AireSection.Value*1.0e-6; // mm² en m²

            ModuleYoung = DataHelper.GetInitializedData(ModuleYoung, "E", EnumDataType.Rigidite, false);
            AireSection = DataHelper.GetInitializedData(AireSection, "S", EnumDataType.Aire, false);
            LongueurUtile = DataHelper.GetInitializedData(LongueurUtile, "Lu", EnumDataType.DistanceCote, false);
            EspacementPieux = DataHelper.GetInitializedData(EspacementPieux, "eh", EnumDataType.DistanceCote, false);
            DiametreSection = DataHelper.GetInitializedData(DiametreSection, "d", EnumDataType.PetiteDistance, false);
            Precontrainte = DataHelper.GetInitializedData(Precontrainte, "P", EnumDataType.Effort, false);
        }

        /// <summary>
        /// Copies into the field objects that already exist, so they must have been created, as the
        /// constructor does. The error list is copied too.
        /// </summary>
        public void CopyFrom(AssistantButonTirantAncrage source)
        {
            ModuleYoung.CopyFrom(source.ModuleYoung);
            AireSection.CopyFrom(source.AireSection);
            LongueurUtile.CopyFrom(source.LongueurUtile);
            EspacementPieux.CopyFrom(source.EspacementPieux);

            DiametreSection.CopyFrom(source.DiametreSection);
            ErrorMessages.CopyFrom(source.ErrorMessages);
            Precontrainte.CopyFrom(source.Precontrainte);
        }

        /// <summary>
        /// Both LineToPrintWizardAncrageLiaison and LineToPrintWizardButon are passed here as
        /// LineToPrintWizardAncrage. K is evaluated at this call. DiametreSection and Precontrainte
        /// are not written to the line.
        /// </summary>
        protected void UpdateLineToPrintWizard(LineToPrintWizardAncrage line)
        {
            line.E = new Data(ModuleYoung);
            line.S = new Data(AireSection);
            line.Lu = new Data(LongueurUtile);
            line.Eh = new Data(EspacementPieux);
            line.K = new Data(Raideur);
        }
    }
}
