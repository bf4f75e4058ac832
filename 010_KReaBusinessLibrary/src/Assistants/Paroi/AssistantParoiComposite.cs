/*
 * Combines a primary retaining element, chosen by TypeAssistantParoiCompositeSelectionne among
 * solid circular piles, steel profiles or mixed piles, with a facing between the elements, and
 * reports their summed bending stiffness as one wall value. The selected type drives three
 * switches: ProduitInertieMoyenEcran picks which sub-assistant supplies the primary stiffness,
 * CheckIntegrity validates only the fields that type uses plus the facing, and
 * GetLineToPrintWizard builds the matching print line. The mixed-pile type reads both the
 * mixed-pile and the steel-profile sub-assistants. The constructor creates only the circular-pile
 * and facing sub-assistants, so the other two must be assigned before their type is selected and
 * used.
 */
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Printing.LineToPrintWizards;
using KReaBusinessLibrary;

namespace KReaBusinessLibrary.Assistants.Paroi
{
    public class AssistantParoiComposite : Assistant
    {
        /// <summary>
        /// Preset moduli; GetModuleYoungFromCaracteristiquesEcranPieuxBeton turns each non-custom
        /// member into a value, while Personnalise gets no value there.
        /// </summary>
        public enum EnumCaracteristiquesEcranPieuxBeton
        {
            Personnalise = 0,
            BetonALongTerme10GPa = 1,
            BetonACourtTerme20GPa = 2,
            BetonInstantane30GPa = 3,
            Acier210GPa = 4
        }

        /// <summary>
        /// Every switch in this class branches on this selection and none has a default branch, so
        /// a value outside these three yields no primary stiffness, no type-specific checks and a
        /// null print line.
        /// </summary>
        public enum EnumTypeAssistantParoiComposite
        {
            PieuxCirculaireSectionPleine = 0,
            ProfilesMetalliques = 1,
            PieuxMixtes = 2,
        }

        #region Champs

        /// <summary>
        /// Backing field for TypeAssistantParoiCompositeSelectionne; the constructor sets it to
        /// PieuxCirculaireSectionPleine.
        /// </summary>
        private EnumTypeAssistantParoiComposite _typeAssistantParoiComposite;

        #endregion

        #region Accesseurs

        public EnumTypeAssistantParoiComposite TypeAssistantParoiCompositeSelectionne
        {
            get { return this._typeAssistantParoiComposite; }
            set { this._typeAssistantParoiComposite = value; }
        }

        public AssistantParoiCompoPieuxCircSectionPleine AssistantParoiCompoPieuxCircSectionPleine { get; set; }

        public AssistantParoiCompoProfileMetallique AssistantParoiCompoProfileMetallique { get; set; }
        public AssistantParoiCompoPieuxMixtes AssistantParoiCompoPieuxMixtes { get; set; }
        public AssistantParoiCompoParement AssistantParoiCompoParement { get; set; }

        #endregion

        /// <summary>
        /// Produit d'inertie moyen de l'écran
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Data ProduitInertieMoyenEcran
        {
            get
            {
                // Receives a copy of the primary element's stiffness; it stays as created when the
                // selected type matches no case.
                Data produitInertieEcran = new Data("EI1", EnumDataType.ProduitInertie, true);

                switch (this.TypeAssistantParoiCompositeSelectionne)
                {
                    case EnumTypeAssistantParoiComposite.PieuxCirculaireSectionPleine:
                        produitInertieEcran.CopyFrom(this.AssistantParoiCompoPieuxCircSectionPleine.ProduitInertie);
                        break;
                    case EnumTypeAssistantParoiComposite.ProfilesMetalliques:
                        produitInertieEcran.CopyFrom(this.AssistantParoiCompoProfileMetallique.ProduitInertie);
                        break;
                    case EnumTypeAssistantParoiComposite.PieuxMixtes:
                        // For mixed piles the stiffness comes from the mixed-pile assistant
                        // combined with the steel-profile assistant passed in, so both must be
                        // non-null here.
                        produitInertieEcran.CopyFrom(this.AssistantParoiCompoPieuxMixtes.GetProduitInertieBeton(this.AssistantParoiCompoProfileMetallique));
                        break;
                }

                // The facing is read for every type; the constructor marks its inputs as not
                // mandatory, so this value can be void.
                Data produitInertieParement = this.AssistantParoiCompoParement.ProduitInertieEntrePieux;

                Data produitInertieMoyenEcran = new Data("EI", EnumDataType.ProduitInertie, true);

                // The result is set only when the primary stiffness has a value: with both present
                // they are added, e.g. 200000 for the piles plus 5000 for the facing gives 205000;
                // a void facing leaves the primary value alone, and a void primary leaves the
                // result void even when the facing has a value.
                if (!DataHelper.IsNullOrVoid(produitInertieEcran))
                {
                    if (!DataHelper.IsNullOrVoid(produitInertieParement))
                    {
                        produitInertieMoyenEcran.Value = produitInertieEcran.Value + produitInertieParement.Value;
                    }
                    else
                    {
                        produitInertieMoyenEcran.Value = produitInertieEcran.Value;
                    }
                }

                return produitInertieMoyenEcran;
            }
        }

        #region Contructeur

        /// <summary>
        /// Starts on the circular-pile type with that sub-assistant and a facing created; the
        /// steel-profile and mixed-pile sub-assistants start null.
        /// </summary>
        public AssistantParoiComposite()
        {
            TypeAssistantParoiCompositeSelectionne = EnumTypeAssistantParoiComposite.PieuxCirculaireSectionPleine;

            this.AssistantParoiCompoPieuxCircSectionPleine = new AssistantParoiCompoPieuxCircSectionPleine();
            this.AssistantParoiCompoProfileMetallique = null;
            this.AssistantParoiCompoPieuxMixtes = null;
            this.AssistantParoiCompoParement = new AssistantParoiCompoParement();
            // Making the facing's thickness, modulus and stiffness non-mandatory lets the wall be
            // checked without a facing.
            this.AssistantParoiCompoParement.Epaisseur.IsMandatoryField = false;
            this.AssistantParoiCompoParement.ModuleYoung.IsMandatoryField = false;
            this.AssistantParoiCompoParement.ProduitInertieEntrePieux.IsMandatoryField = false;
        }

        #endregion

        /// <summary>
        /// Copies the selected type and gives each sub-assistant a new instance filled by that
        /// type's own CopyFrom; a null sub-assistant in the source becomes null here, and source
        /// itself must be non-null.
        /// </summary>
        public void CopyFrom(AssistantParoiComposite source)
        {
            TypeAssistantParoiCompositeSelectionne = source.TypeAssistantParoiCompositeSelectionne;

            if (source.AssistantParoiCompoPieuxCircSectionPleine != null)
            {
                this.AssistantParoiCompoPieuxCircSectionPleine = new AssistantParoiCompoPieuxCircSectionPleine();
                this.AssistantParoiCompoPieuxCircSectionPleine.CopyFrom(source.AssistantParoiCompoPieuxCircSectionPleine);
            }
            else
            {
                this.AssistantParoiCompoPieuxCircSectionPleine = null;
            }

            if (source.AssistantParoiCompoProfileMetallique != null)
            {
                this.AssistantParoiCompoProfileMetallique = new AssistantParoiCompoProfileMetallique();
                this.AssistantParoiCompoProfileMetallique.CopyFrom(source.AssistantParoiCompoProfileMetallique);
            }
            else
            {
                this.AssistantParoiCompoProfileMetallique = null;
            }

            if (source.AssistantParoiCompoPieuxMixtes != null)
            {
                this.AssistantParoiCompoPieuxMixtes = new AssistantParoiCompoPieuxMixtes();
                this.AssistantParoiCompoPieuxMixtes.CopyFrom(source.AssistantParoiCompoPieuxMixtes);
            }
            else
            {
                this.AssistantParoiCompoPieuxMixtes = null;
            }

            if (source.AssistantParoiCompoParement != null)
            {
                this.AssistantParoiCompoParement = new AssistantParoiCompoParement();
                this.AssistantParoiCompoParement.CopyFrom(source.AssistantParoiCompoParement);
            }
            else
            {
                this.AssistantParoiCompoParement = null;
            }
        }

        /// <summary>
        /// Controle l'intégrité des données
        /// </summary>
        public override bool CheckIntegrity()
        {
            // Messages from an earlier call are cleared first, so the messages held afterwards
            // come only from this pass.
            ErrorMessages.Clear();

            Data moduleYoung;
            Data epaisseur;

            switch (this.TypeAssistantParoiCompositeSelectionne)
            {
                case EnumTypeAssistantParoiComposite.PieuxCirculaireSectionPleine:

                    // DataHelper.CheckDataFormat adds any message to ErrorMessages and returns a
                    // formatted value; only a non-void result is copied back, so an input that
                    // fails keeps its entered value while its message is recorded.
                    Data moduleYoungPieux = DataHelper.CheckDataFormat(this.AssistantParoiCompoPieuxCircSectionPleine.ModuleYoung, ErrorMessages);
                    Data espacementPieux = DataHelper.CheckDataFormat(this.AssistantParoiCompoPieuxCircSectionPleine.EspacementPieux, ErrorMessages);
                    Data diametrePieux = DataHelper.CheckDataFormat(this.AssistantParoiCompoPieuxCircSectionPleine.DiametrePieux, ErrorMessages);

                    if (!DataHelper.IsNullOrVoid(moduleYoungPieux))
                    {
                        this.AssistantParoiCompoPieuxCircSectionPleine.ModuleYoung.CopyFrom(moduleYoungPieux);
                    }

                    if (!DataHelper.IsNullOrVoid(espacementPieux))
                    {
                        this.AssistantParoiCompoPieuxCircSectionPleine.EspacementPieux.CopyFrom(espacementPieux);
                    }

                    if (!DataHelper.IsNullOrVoid(diametrePieux))
                    {
                        this.AssistantParoiCompoPieuxCircSectionPleine.DiametrePieux.CopyFrom(diametrePieux);
                    }

                    break;
                case EnumTypeAssistantParoiComposite.ProfilesMetalliques:
                    CheckIntegrityProfileMetallique();
                    break;
                // Mixed piles check the steel-profile fields as well, since their stiffness also
                // uses that sub-assistant.
                case EnumTypeAssistantParoiComposite.PieuxMixtes:
                    CheckIntegrityProfileMetallique();

                    Data moduleYoungBeton = DataHelper.CheckDataFormat(this.AssistantParoiCompoPieuxMixtes.ModuleYoungBeton, ErrorMessages);
                    Data diametreBeton = DataHelper.CheckDataFormat(this.AssistantParoiCompoPieuxMixtes.DiametreBeton, ErrorMessages);

                    if (!DataHelper.IsNullOrVoid(moduleYoungBeton))
                    {
                        this.AssistantParoiCompoPieuxMixtes.ModuleYoungBeton.CopyFrom(moduleYoungBeton);
                    }

                    if (!DataHelper.IsNullOrVoid(diametreBeton))
                    {
                        this.AssistantParoiCompoPieuxMixtes.DiametreBeton.CopyFrom(diametreBeton);
                    }

                    break;
            }

            // The facing's modulus and thickness are checked for every type; its stiffness between
            // piles is not checked here.
            moduleYoung = DataHelper.CheckDataFormat(this.AssistantParoiCompoParement.ModuleYoung, ErrorMessages);
            epaisseur = DataHelper.CheckDataFormat(this.AssistantParoiCompoParement.Epaisseur, ErrorMessages);

            if (!DataHelper.IsNullOrVoid(moduleYoung))
            {
                this.AssistantParoiCompoParement.ModuleYoung.CopyFrom(moduleYoung);
            }
            if (!DataHelper.IsNullOrVoid(epaisseur))
            {
                this.AssistantParoiCompoParement.Epaisseur.CopyFrom(epaisseur);
            }

            return !HasError;
        }

        /// <summary>
        /// Returns a new modulus named "E" whose value is the GPa figure in the member name times
        /// 1,000,000, e.g. BetonInstantane30GPa gives 30000000; Personnalise, or any value matching
        /// no case, returns the Data as created.
        /// </summary>
        public static Data GetModuleYoungFromCaracteristiquesEcranPieuxBeton(EnumCaracteristiquesEcranPieuxBeton caracteristique)
        {
            Data youngMod = new Data("E", EnumDataType.Rigidite, false);

            switch (caracteristique)
            {
                case EnumCaracteristiquesEcranPieuxBeton.BetonALongTerme10GPa:
                    youngMod.Value = 10000000;
                    break;
                case EnumCaracteristiquesEcranPieuxBeton.BetonACourtTerme20GPa:
                    youngMod.Value = 20000000;
                    break;
                case EnumCaracteristiquesEcranPieuxBeton.BetonInstantane30GPa:
                    youngMod.Value = 30000000;
                    break;
                case EnumCaracteristiquesEcranPieuxBeton.Acier210GPa:
                    youngMod.Value = 210000000;
                    break;
            }

            return youngMod;
        }

        public LineToPrintWizardEcran GetLineToPrintWizard()
        {
            // Stays null, and is returned null, when the selected type matches no case.
            LineToPrintWizardEcran lineToPrintWizard = null;

            switch (this.TypeAssistantParoiCompositeSelectionne)
            {
                case EnumTypeAssistantParoiComposite.PieuxCirculaireSectionPleine:
                    LineToPrintWizardParoiCompositePieuxCirculaire lineToPrintWizardPieux = this.AssistantParoiCompoPieuxCircSectionPleine.GetLineToPrintWizard();
                    // Circular-pile and steel-profile lines both receive the facing's modulus and
                    // thickness as E2 and ep2, on top of what their own sub-assistant fills in.
                    lineToPrintWizardPieux.E2 = new Data(this.AssistantParoiCompoParement.ModuleYoung);
                    lineToPrintWizardPieux.ep2 = new Data(this.AssistantParoiCompoParement.Epaisseur);

                    lineToPrintWizard = lineToPrintWizardPieux;
                    break;

                case EnumTypeAssistantParoiComposite.ProfilesMetalliques:
                    LineToPrintWizardParoiCompositeProfileMetallique lineToPrintWizardProfile = this.AssistantParoiCompoProfileMetallique.GetLineToPrintWizard();

                    lineToPrintWizardProfile.E2 = new Data(this.AssistantParoiCompoParement.ModuleYoung);
                    lineToPrintWizardProfile.ep2 = new Data(this.AssistantParoiCompoParement.Epaisseur);

                    lineToPrintWizard = lineToPrintWizardProfile;
                    break;

                case EnumTypeAssistantParoiComposite.PieuxMixtes:
                    // The mixed-pile line is built here from the steel-profile modulus, spacing,
                    // diameter, thickness and inertia, the concrete modulus and diameter of the
                    // mixed-pile assistant, and the facing values; Profile takes the profile's
                    // name, or an empty string when no profile type is set.
                    lineToPrintWizard = new LineToPrintWizardParoiCompositePieuxMixte()
                    {
                        Profile = ((this.AssistantParoiCompoProfileMetallique.TypeProfile != null) ?
                                    this.AssistantParoiCompoProfileMetallique.TypeProfile.Nom : string.Empty),
                        E1 = new Data(this.AssistantParoiCompoProfileMetallique.ModuleYoung),
                        eh1 = new Data(this.AssistantParoiCompoProfileMetallique.EspacementPieux),
                        d1 = new Data(this.AssistantParoiCompoProfileMetallique.DiametrePieux),
                        ep1 = new Data(this.AssistantParoiCompoProfileMetallique.Epaisseur),
                        I1 = new Data(this.AssistantParoiCompoProfileMetallique.Inertie),
                        E12 = new Data(this.AssistantParoiCompoPieuxMixtes.ModuleYoungBeton),
                        d2 = new Data(this.AssistantParoiCompoPieuxMixtes.DiametreBeton),
                        E2 = new Data(this.AssistantParoiCompoParement.ModuleYoung),
                        ep2 = new Data(this.AssistantParoiCompoParement.Epaisseur)
                    };
                    break;
            }

            if (lineToPrintWizard != null)
            {
                // The wall stiffness is attached last, after the type-specific fields, for every
                // matched type.
                lineToPrintWizard.EI = new Data(this.ProduitInertieMoyenEcran);
            }

            return lineToPrintWizard;
        }

        /// <summary>
        /// Checks the steel-profile fields: modulus and spacing always, then either diameter and
        /// wall thickness or the profile inertia, depending on the main profile type.
        /// </summary>
        private void CheckIntegrityProfileMetallique()
        {
            Data moduleYoung = DataHelper.CheckDataFormat(this.AssistantParoiCompoProfileMetallique.ModuleYoung, ErrorMessages);
            Data espacementPieux = DataHelper.CheckDataFormat(this.AssistantParoiCompoProfileMetallique.EspacementPieux, ErrorMessages);

            if (!DataHelper.IsNullOrVoid(moduleYoung))
            {
                this.AssistantParoiCompoProfileMetallique.ModuleYoung.CopyFrom(moduleYoung);
            }
            if (!DataHelper.IsNullOrVoid(espacementPieux))
            {
                this.AssistantParoiCompoProfileMetallique.EspacementPieux.CopyFrom(espacementPieux);
            }

            // Circular hollow profiles are described by diameter and thickness; every other main
            // profile type falls to default, where only the inertia is checked.
            switch (this.AssistantParoiCompoProfileMetallique.MainTypeProfile)
            {
                case AssistantParoiCompoProfileMetallique.EnumMainTypeProfile.ProfileCirculaireEtCreux:
                    Data diametrePieux = DataHelper.CheckDataFormat(this.AssistantParoiCompoProfileMetallique.DiametrePieux, ErrorMessages);
                    Data epaisseurPieux = DataHelper.CheckDataFormat(this.AssistantParoiCompoProfileMetallique.Epaisseur, ErrorMessages);

                    if (!DataHelper.IsNullOrVoid(diametrePieux))
                    {
                        this.AssistantParoiCompoProfileMetallique.DiametrePieux.CopyFrom(diametrePieux);
                    }
                    if (!DataHelper.IsNullOrVoid(epaisseurPieux))
                    {
                        this.AssistantParoiCompoProfileMetallique.Epaisseur.CopyFrom(epaisseurPieux);
                    }
                    break;
                default:
                    Data inertieProfile = DataHelper.CheckDataFormat(this.AssistantParoiCompoProfileMetallique.Inertie, ErrorMessages);

                    if (!DataHelper.IsNullOrVoid(inertieProfile))
                    {
                        this.AssistantParoiCompoProfileMetallique.Inertie.CopyFrom(inertieProfile);
                    }
                    break;
            }
        }
    }
}
