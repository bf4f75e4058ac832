/*
 * Computes the mean horizontal reaction coefficient kh from the pressuremeter modulus Em and the
 * rheological coefficient α, which this class inherits, and from the screen's mean inertia product
 * EI. kh is recomputed on each read and is not serialized. CheckIntegrity only makes sure the
 * three inputs exist, and GetLineToPrintWizard passes them with kh to a print line.
 */
using System;
using KReaBusinessLibrary.ConvertibleData;
using System.Xml.Serialization;
using KReaBusinessLibrary.Printing.LineToPrintWizards;

namespace KReaBusinessLibrary.Assistants
{
    public class AssistantSchmitt:AssistantBalaySchmitt
    {
        #region Accessors

        /// <summary>
        /// L'inertie moyenne de l'ecran
        /// </summary>
        public Data ProduitInertieMoyenEcran { get; set; }
        /// <summary>
        /// Coefficient de réaction horizontal moyen
        /// </summary>
        [XmlIgnore]
        public Data CoefficientReaction
        {
            get
            {
                // Returns a fresh Data of the CoefficientReaction type. Its Value is set only when
                // all three inputs are present and both α and the cube root of EI are non-zero;
                // the two zero tests keep both divisions defined.
                Data result = new Data("kh", EnumDataType.CoefficientReaction, true);
                if ( !DataHelper.IsNullOrVoid(this.ProduitInertieMoyenEcran)
                    && !DataHelper.IsNullOrVoid(this.ModuleDeformationPressiometriqueCouche)
                    && !DataHelper.IsNullOrVoid(this.CoefficientRheologiqueCouche)
                    && this.CoefficientRheologiqueCouche.Value != 0)
                {
                        double em2alpha = Math.Pow(this.ModuleDeformationPressiometriqueCouche.Value / this.CoefficientRheologiqueCouche.Value, 4.0 / 3.0);
                        double eRacine4di = Math.Pow(this.ProduitInertieMoyenEcran.Value, 1.0 / 3.0);
                        if (eRacine4di != 0)
                        {
                            // kh = 2.1·(Em/α)^(4/3) / EI^(1/3). With Em/α = 8 and EI = 27, kh =
                            // 2.1·16/3 = 11.2.
                            result.Value = 2.1 * em2alpha / eRacine4di;
                        }
                }
                return result;
            }
        }

        #endregion

        #region Constructeur

        /// <summary>
        /// Constructeur d'une instance de AssistantSchmitt
        /// </summary>
        public AssistantSchmitt()
        {
            // Only EI is created here; Em and α are not, and CheckIntegrity initialises all three
            // through GetInitializedData.
            this.ProduitInertieMoyenEcran = new Data("EI", EnumDataType.ProduitInertie, true);
        }
        #endregion

        #region Méthodes

        /// <summary>
        /// Calls the base copy, then copies Em and α again along with EI and the error messages,
        /// all into the target's own Data objects.
        /// </summary>
        public void CopyFrom(AssistantSchmitt source)
        {
            base.CopyFrom(source);
            this.ProduitInertieMoyenEcran.CopyFrom(source.ProduitInertieMoyenEcran);
            this.ModuleDeformationPressiometriqueCouche.CopyFrom(source.ModuleDeformationPressiometriqueCouche);
            this.CoefficientRheologiqueCouche.CopyFrom(source.CoefficientRheologiqueCouche);
            this.ErrorMessages.CopyFrom(source.ErrorMessages);
        }
        /// <summary>
        /// Vérifie l'intégrité des données sauvegardées dans l'assistant
        /// </summary>
        public override bool CheckIntegrity()
        {
            // Adds no messages of its own: after clearing the list, it only sets up α, Em and EI
            // with their names and data types.
            this.ErrorMessages.Clear();

            this.CoefficientRheologiqueCouche = DataHelper.GetInitializedData(this.CoefficientRheologiqueCouche, "α", EnumDataType.SansUnite, false);
            this.ModuleDeformationPressiometriqueCouche = DataHelper.GetInitializedData(this.ModuleDeformationPressiometriqueCouche, "Em", EnumDataType.Rigidite, false);
            this.ProduitInertieMoyenEcran = DataHelper.GetInitializedData(this.ProduitInertieMoyenEcran, "EI", EnumDataType.ProduitInertie, true);

            return !this.HasError;
        }

        /// <summary>
        /// Builds the print line from new Data objects made from Em, α, EI and the kh computed at
        /// the time of this call.
        /// </summary>
        public LineToPrintWizardKhSchmitt GetLineToPrintWizard()
        {
            return new LineToPrintWizardKhSchmitt
            {
                Em = new Data(this.ModuleDeformationPressiometriqueCouche),
                Alpha = new Data(this.CoefficientRheologiqueCouche),
                EI = new Data(this.ProduitInertieMoyenEcran),
                kh = new Data(this.CoefficientReaction)
            };
        }
        #endregion
    }
}
