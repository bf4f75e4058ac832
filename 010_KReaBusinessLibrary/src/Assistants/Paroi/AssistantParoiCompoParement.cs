/*
 * Holds Young's modulus and thickness of a composite wall's facing, with the product of inertia
 * derived on each read through FormuleParoi and marked XmlIgnore so it is never serialized but
 * always recomputed from E and e.
 */
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Assistants.Paroi
{
    public class AssistantParoiCompoParement
    {
        public AssistantParoiComposite.EnumCaracteristiquesEcranPieuxBeton CaracteristiquesEcran { get; set; }
        public Data ModuleYoung { get; set; }
        public Data Epaisseur { get; set; }
        [XmlIgnore]
        public Data ProduitInertieEntrePieux { get { return FormuleParoi.GetProduitInertieFrom_E_e(this.ModuleYoung, this.Epaisseur); } }

        public AssistantParoiCompoParement()
        {
            this.CaracteristiquesEcran = AssistantParoiComposite.EnumCaracteristiquesEcranPieuxBeton.Personnalise;
            this.ModuleYoung = new Data("E", EnumDataType.Rigidite, false);
            this.Epaisseur = new Data("e", EnumDataType.PetiteDistance, false);
        }

        /// <summary>
        /// Copies into the Data instances created by the constructor, so ModuleYoung and Epaisseur
        /// must not be null on this object.
        /// </summary>
        public void CopyFrom(AssistantParoiCompoParement source)
        {
            this.CaracteristiquesEcran = source.CaracteristiquesEcran;
            this.ModuleYoung.CopyFrom(source.ModuleYoung);
            this.Epaisseur.CopyFrom(source.Epaisseur);
        }
    }
}
