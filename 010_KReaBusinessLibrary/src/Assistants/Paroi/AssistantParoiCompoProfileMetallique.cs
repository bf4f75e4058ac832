/*
 * Describes the steel profile of a composite wall, holding an optional SteelSection, E, spacing
 * eh, inertia I, diameter d and thickness. MainTypeProfile selects which inputs ProduitInertie
 * uses, and the mixed-pile assistant relies on the same switch. GetLineToPrintWizard turns the
 * inputs into a print line.
 */
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Printing.LineToPrintWizards;

namespace KReaBusinessLibrary.Assistants.Paroi
{
    public class AssistantParoiCompoProfileMetallique
    {
        public EnumMainTypeProfile MainTypeProfile { get; set; }
        public SteelSection TypeProfile { get; set; }
        public Data ModuleYoung { get; set; }
        public Data EspacementPieux { get; set; }
        public Data Inertie { get; set; }
        public Data DiametrePieux { get; set; }
        public Data Epaisseur { get; set; }
        [XmlIgnore]
        public Data ProduitInertie
        {
            get
            {
                if (this.MainTypeProfile == EnumMainTypeProfile.ProfileCirculaireEtCreux)
                    return FormuleParoi.GetProduitInertieFrom_E_eh_D_ep(this.ModuleYoung, this.EspacementPieux, this.DiametrePieux, this.Epaisseur);
                else
                    return FormuleParoi.GetProduitInertieFrom_E_eh_I(this.ModuleYoung, this.EspacementPieux, this.Inertie);
            }
        }

        public AssistantParoiCompoProfileMetallique()
        {
            // The default kind is circular hollow, and no SteelSection is chosen until one is set.
            this.MainTypeProfile = EnumMainTypeProfile.ProfileCirculaireEtCreux;
            this.TypeProfile = null;
            this.ModuleYoung = new Data("E", EnumDataType.Rigidite, false);
            this.EspacementPieux = new Data("eh", EnumDataType.DistanceCote, false);
            this.Inertie = new Data("I", EnumDataType.Inertie, false);
            this.DiametrePieux = new Data("d", EnumDataType.PetiteDistance, false);
            this.Epaisseur = new Data("e", EnumDataType.PetiteDistance, false);
        }

        public void CopyFrom(AssistantParoiCompoProfileMetallique source)
        {
            this.MainTypeProfile = source.MainTypeProfile;

            // The section is copied into a new SteelSection so the two objects do not share one
            // instance.
            if (source.TypeProfile == null)
                this.TypeProfile = null;
            else
            {
                this.TypeProfile = new SteelSection();
                this.TypeProfile.CopyFrom(source.TypeProfile);
            }
            
            this.ModuleYoung.CopyFrom(source.ModuleYoung);
            this.EspacementPieux.CopyFrom(source.EspacementPieux);
            this.Inertie.CopyFrom(source.Inertie);
            this.DiametrePieux.CopyFrom(source.DiametrePieux);
            this.Epaisseur.CopyFrom(source.Epaisseur);
        }

        public LineToPrintWizardParoiCompositeProfileMetallique GetLineToPrintWizard()
        {
            // Profile is null when no section is chosen, because of the null-conditional access;
            // each value goes into a new Data built from the field.
            return new LineToPrintWizardParoiCompositeProfileMetallique
            {
                Profile = this.TypeProfile?.Nom,
                E1 = new Data(this.ModuleYoung),
                eh1 = new Data(this.EspacementPieux),
                d1 = new Data(this.DiametrePieux),
                ep1 = new Data(this.Epaisseur),
                I1 = new Data(this.Inertie)
            };
        }

        /// <summary>
        /// Only ProfileCirculaireEtCreux changes a formula in this code; the other two values take
        /// the same inertia-based path.
        /// </summary>
        public enum EnumMainTypeProfile
        {
            ProfileCirculaireEtCreux,
            ProfilePArticulier,
            ProfileBase
        }
    }
}
