/*
 * Describes the concrete part of mixed piles, used together with a steel-profile assistant. It
 * reads spacing and profile geometry from the steel assistant passed in, since it stores no
 * spacing of its own.
 */
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Assistants.Paroi
{
    public class AssistantParoiCompoPieuxMixtes
    {
        public AssistantParoiComposite.EnumCaracteristiquesEcranPieuxBeton TypeBeton { get; set; }
        public Data ModuleYoungBeton { get; set; }
        public Data DiametreBeton { get; set; }

        public AssistantParoiCompoPieuxMixtes()
        {
            this.TypeBeton = AssistantParoiComposite.EnumCaracteristiquesEcranPieuxBeton.Personnalise;
            this.ModuleYoungBeton = new Data("E", EnumDataType.Rigidite, false);
            this.DiametreBeton = new Data("d", EnumDataType.PetiteDistance, false);
        }

        public void CopyFrom(AssistantParoiCompoPieuxMixtes source)
        {
            this.TypeBeton = source.TypeBeton;
            this.ModuleYoungBeton.CopyFrom(source.ModuleYoungBeton);
            this.DiametreBeton.CopyFrom(source.DiametreBeton);
        }

        /// <summary>
        /// Takes the concrete pile's EI, subtracts the concrete modulus applied to the profile's
        /// own section, then adds the profile's EI. The section formula follows the profile's
        /// MainTypeProfile, as in ProduitInertie.
        /// </summary>
        public Data GetProduitInertieBeton(AssistantParoiCompoProfileMetallique assistantMetallique)
        {
            Data produitInertieBeton = FormuleParoi.GetProduitInertieFrom_E_eh_D(this.ModuleYoungBeton, assistantMetallique.EspacementPieux, this.DiametreBeton);
            Data produitInertieProfile = assistantMetallique.ProduitInertie;
            Data produitInertieCorrected;
            // Circular hollow profiles are corrected from diameter and thickness, and all other
            // kinds from the profile's stated inertia I.
            if (assistantMetallique.MainTypeProfile == AssistantParoiCompoProfileMetallique.EnumMainTypeProfile.ProfileCirculaireEtCreux)
                produitInertieCorrected = FormuleParoi.GetProduitInertieFrom_E_eh_D_ep(this.ModuleYoungBeton, assistantMetallique.EspacementPieux, assistantMetallique.DiametrePieux, assistantMetallique.Epaisseur);
            else
                produitInertieCorrected = FormuleParoi.GetProduitInertieFrom_E_eh_I(this.ModuleYoungBeton, assistantMetallique.EspacementPieux, assistantMetallique.Inertie);

            Data result = new Data("EI", EnumDataType.ProduitInertie, true);

            // If any of the three terms is unset the result stays empty; for example 500 minus 40
            // plus 120 gives 580.
            if (!DataHelper.IsNullOrVoid(produitInertieBeton) && !DataHelper.IsNullOrVoid(produitInertieCorrected) && !DataHelper.IsNullOrVoid(produitInertieProfile))
                result.Value = produitInertieBeton.Value - produitInertieCorrected.Value + produitInertieProfile.Value;

            return result;
        }
    }
}
