using System;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Printing.LineToPrintWizards;
using System.Xml.Serialization;

namespace KReaBusinessLibrary.Assistants
{
    /// <summary>
    /// Assistant pour le calcul du coefficient de poussée des terres au repos.
    /// </summary>
    public class AssistantCoefficientPousseeTerresRepos : Assistant
    {
        /// <summary>
        /// Rapport de surconsolidation.
        /// </summary>
        public Data RapportSurconsolidation { get; set; }

        /// <summary>
        /// Inclinaison du terrain (earth)
        /// </summary>
        public Data InclinaisonTerrain { get; set; }

        /// <summary>
        /// Angle de frottement du sol.
        /// </summary>
        public Data AngleFrottement { get; set; }

        /// <summary>
        /// Coefficient de poussée des terres au repos calculé en fonction des paramètres de l'assistant.
        /// </summary>
        [XmlIgnore]
        public Data CoefficientPousseeTerresRepos
        {
            get
            {
                var k0 = new Data("k0", EnumDataType.SansUnite, false);

                // Si il y a une erreur on renvoi la valeur réinitialisée
                if (this.HasError) return k0;

                // On calcul k0 si les prérequis sont bons
                if (!DataHelper.IsNullOrVoid(InclinaisonTerrain) && !DataHelper.IsNullOrVoid(AngleFrottement))
                {
                    if (AngleFrottement.Value > InclinaisonTerrain.Value)
                    {
                        // On convertit tout en radians
                        double alpha = Tools.DegreesToRadians(InclinaisonTerrain.Value);
                        double phi = Tools.DegreesToRadians(AngleFrottement.Value);

                        // Calcul du terme lié à l'inclinaison
                        double cos1 = 1 + Math.Sin(alpha);

                        // Calcul du terme lié à l'angle de frottement
                        double tan1 = 1 - Math.Sin(phi);

                        // On multiple le tout pour avoir la valeur de k0
                        k0.Value = cos1 * tan1 * Math.Sqrt(RapportSurconsolidation.Value);
                    }
                    else
                    {
                        // When φ does not exceed β, k0 is fixed at 1; CheckIntegrity flags φ < β
                        // as an error.
                        k0.Value = 1;
                    }
                }

                return k0;
            }
        }

        /// <summary>
        /// Constructeur par défaut.
        /// </summary>
        public AssistantCoefficientPousseeTerresRepos()
        {
            RapportSurconsolidation = new Data("Roc", 1, EnumDataType.SansUnite, false);
            InclinaisonTerrain = new Data("β", 0, EnumDataType.Angle, false);
            AngleFrottement = new Data("φ", EnumDataType.Angle, false);
        }

        /// <summary>
        /// Constructeur permettant de spécifier l'angle de frottement.
        /// </summary>
        /// <param name="angle"></param>
        public AssistantCoefficientPousseeTerresRepos(Data angle)
            : this()
        {
            // This stores the caller's instance instead of a copy, so later edits are shared with
            // the caller.
            AngleFrottement = angle;
        }

        /// <summary>
        /// Méthode permettant de copier les données d'un AssistantCoefficientPousseeTerresRepos source dans l'objet.
        /// </summary>
        /// <param name="source"></param>
        public void CopyFrom(AssistantCoefficientPousseeTerresRepos source)
        {
            RapportSurconsolidation.CopyFrom(source.RapportSurconsolidation);
            InclinaisonTerrain.CopyFrom(source.InclinaisonTerrain);
            AngleFrottement.CopyFrom(source.AngleFrottement);
            ErrorMessages.CopyFrom(source.ErrorMessages);
        }

        /// <summary>
        /// Vérifie l'intégrité des données de l'assistant.
        /// </summary>
        /// <returns></returns>
        public override bool CheckIntegrity()
        {
            this.ErrorMessages.Clear();

            var f = DataHelper.CheckDataFormat(this.AngleFrottement, this.ErrorMessages);
            var r = DataHelper.CheckDataFormat(this.RapportSurconsolidation, this.ErrorMessages);
            var i = DataHelper.CheckDataFormat(this.InclinaisonTerrain, this.ErrorMessages);

            // Si phi rentré
            if (!DataHelper.IsNullOrVoid(f))
            {
                this.AngleFrottement.CopyFrom(f);
                // Si angle de phi inférieur angle terrain
                if (!DataHelper.IsNullOrVoid(i) && i.Value > f.Value)
                {
                    AddError(AngleFrottement, "AssistantPressionTerresReposForm.PhiInfBeta");
                }
            }

            // Si le rapport de surconsolidation est OK, on le copie
            if (!DataHelper.IsNullOrVoid(r))
            {
                this.RapportSurconsolidation.CopyFrom(r);
            }

            // Si l'inclinaison est ok, on la copie
            if (!DataHelper.IsNullOrVoid(i))
            {
                this.InclinaisonTerrain.CopyFrom(i);
                // Si l'inclinaison est inférieure à 0
                if (this.InclinaisonTerrain.Value < 0)
                {
                    AddError(InclinaisonTerrain, "CommonErrors.InfZero");
                }
            }

            // Returns true when no errors were found.
            return !this.HasError;
        }

        public LineToPrintWizardK0 GetLineToPrintWizard(string libelle, string nomSol)
        {
            LineToPrintWizardK0 ltpw = new LineToPrintWizardK0();

            ltpw.Action = libelle;
            ltpw.NomCouche = nomSol;
            ltpw.Phi = new Data(this.AngleFrottement);
            ltpw.Beta = new Data(this.InclinaisonTerrain);
            ltpw.Roc = new Data(this.RapportSurconsolidation);
            ltpw.K0 = new Data(this.CoefficientPousseeTerresRepos);

            return ltpw;
        }
    }
   
}
