/*
 * Describes solid circular piles of a composite wall from E, spacing eh and diameter d, and
 * derives the rest on each read. InertieElementPrincipal comes from d, InertieEquivalente divides
 * it by eh, and ProduitInertie scales that by E. The derived properties are XmlIgnore, so they are
 * never serialized. CopyFrom copies the inputs into this object's existing Data instances.
 */
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Printing.LineToPrintWizards;

namespace KReaBusinessLibrary.Assistants.Paroi
{
    public class AssistantParoiCompoPieuxCircSectionPleine
    {
        public AssistantParoiComposite.EnumCaracteristiquesEcranPieuxBeton CaracteristiquesPieux { get; set; }
        public Data ModuleYoung { get; set; }
        public Data EspacementPieux { get; set; }
        public Data DiametrePieux { get; set; }
        [XmlIgnore]
        public Data ProduitInertie
        {
            get
            {
                // Stays without a value unless E, eh and d are all set; when they are, it
                // multiplies InertieEquivalente by E and the fixed factor below.
                Data result = new Data("EI", EnumDataType.ProduitInertie, true);
                const double facteurConversion = 0.00000001;
                if (!DataHelper.IsNullOrVoid(this.ModuleYoung) && !DataHelper.IsNullOrVoid(this.EspacementPieux) && !DataHelper.IsNullOrVoid(this.DiametrePieux)) result.Value = this.InertieEquivalente.Value * facteurConversion * this.ModuleYoung.Value;

                return result;
            }
        }
        [XmlIgnore]
        public Data InertieElementPrincipal
        {
            get
            {
                // Without a diameter it returns a new empty Data rather than null, so callers
                // always get an object back.
                if (!DataHelper.IsNullOrVoid(this.DiametrePieux))
                    return FormuleParoi.GetInertieFrom_D(this.DiametrePieux);

                return new Data("Ip", EnumDataType.Inertie, false);
            }
        }
        [XmlIgnore]
        public Data InertieEquivalente
        {
            get
            {
                Data result = new Data("Ie", EnumDataType.Inertie, false);
                // A zero spacing is skipped so there is no division by zero, and the result stays
                // empty; for example Ip 0.02 with eh 1.25 gives 0.016.
                if (!DataHelper.IsNullOrVoid(this.DiametrePieux) && !DataHelper.IsNullOrVoid(this.EspacementPieux) && this.EspacementPieux.Value != 0.0)
                    result.Value = this.InertieElementPrincipal.Value / this.EspacementPieux.Value;

                return result;
            }
        }
        [XmlIgnore]
        public bool ShowWarningEspacement
        {
            get
            {
                double alpha = 1.3; // rapport entre l'espacement des pieux et le diamètre des pieux
                double ajustement = 0.001;

                // True when eh exceeds 1.3 times d times 0.001; for example d 800 and eh 1.2 give
                // a threshold of 1.04, so the warning shows.
                if (this.EspacementPieux.Value > alpha * this.DiametrePieux.Value * ajustement)
                    return true;

                return false;
            }
        }
        public bool PieuxMemeLongueur { get; set; }

        public AssistantParoiCompoPieuxCircSectionPleine()
        {
            this.CaracteristiquesPieux = AssistantParoiComposite.EnumCaracteristiquesEcranPieuxBeton.Personnalise;
            this.ModuleYoung = new Data("E", EnumDataType.Rigidite, false);
            this.EspacementPieux = new Data("eh", EnumDataType.DistanceCote, false);
            this.DiametrePieux = new Data("d", EnumDataType.PetiteDistance, false);
            this.PieuxMemeLongueur = true;
        }

        public void CopyFrom(AssistantParoiCompoPieuxCircSectionPleine source)
        {
            this.CaracteristiquesPieux = source.CaracteristiquesPieux;
            this.ModuleYoung.CopyFrom(source.ModuleYoung);
            this.EspacementPieux.CopyFrom(source.EspacementPieux);
            this.DiametrePieux.CopyFrom(source.DiametrePieux);
            this.PieuxMemeLongueur = source.PieuxMemeLongueur;
        }

        /// <summary>
        /// Builds the print line from new Data instances made from E, eh and d; the derived
        /// inertias are not included.
        /// </summary>
        public LineToPrintWizardParoiCompositePieuxCirculaire GetLineToPrintWizard()
        {
            return new LineToPrintWizardParoiCompositePieuxCirculaire
            {
                E1 = new Data(this.ModuleYoung),
                eh1 = new Data(this.EspacementPieux),
                d1 = new Data(this.DiametrePieux)
            };
        }
    }
}
