using KReaBusinessLibrary.ConvertibleData;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace KReaBusinessLibrary.Actions
{
    /// <summary>
    /// Action de modification du coefficient de flexion béta D
    /// </summary>
    public class ActionModificationFacteurBetaD : KReaAction
    {
        #region Propriétés

        /// <summary>
        /// Obtient/définit le coefficient Béta D
        /// </summary>
        public Data CoefficientBetaD
        {
            get;
            set;
        }

        /// <summary>
        /// Obtient le numéro d'action de l'action
        /// </summary>
        [XmlIgnore]
        public override int NumeroAction
        {
            get
            {
                return GetNumeroActionInPhasage<ActionModificationFacteurBetaD>();
            }
        }

        #endregion Propriétés

        #region Constructeur

        /// <summary>
        /// Initialise un nouvel objet ActionModificationFacteurBetaD
        /// </summary>
        public ActionModificationFacteurBetaD()
            : base()
        {
        }

        /// <summary>
        /// Initialise un nouvel objet ActionModificationFacteurBetaD
        /// </summary>
        /// <param name="parentPhase">La phase parent associée.</param>
        public ActionModificationFacteurBetaD(Phase parentPhase)
            : base()
        {
            ParentPhase = parentPhase;
            TypeAction = EnumActions.ModificationFacteurBetaD;

            CoefficientBetaD = new Data("βd", EnumDataType.SansUnite, false);
            // Defaults to the first configured value; with an empty list the coefficient keeps its
            // initial value.
            if (Configuration.BetaDValues.Length > 0)
            {
                CoefficientBetaD.Value = Configuration.BetaDValues[0];
            }
        }

        #endregion Constructeurs

        #region Méthodes publiques

        /// <summary>
        /// effectue la transposition des action d'Ancrage et de Lierne.
        /// </summary>
        public override void Transpose(double refValue)
        {
            // rien à faire
        }

        /// <summary>
        /// Vérifie l'intégrité de l'action.
        /// </summary>
        /// <returns>retourne vrai si la vérification est ok (pas d'erreurs)</returns>
        public override bool CheckIntegrity()
        {
            ErrorMessages.Clear();
            // The action is flagged as incompatible while the wall properties do not enable the
            // beta D modification, but the coefficient format is still checked.
            if (!this.ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.AppliquerModificationFacteurBetaD)
            {
                this.AddError(null, "ModificationFacteurBetaDPanel.TypeIncompatible");
            }

            Data newCoefficient = DataHelper.CheckDataFormat(CoefficientBetaD, ErrorMessages);

            // The coefficient is only overwritten when the parsed value is present; an invalid
            // entry leaves the stored value unchanged.
            if (!DataHelper.IsNullOrVoid(newCoefficient))
            {
                CoefficientBetaD.CopyFrom(newCoefficient);
            }

            return !this.HasError;
        }

        /// <summary>
        /// Retourne la description de l'action.
        /// </summary>
        /// <returns>retourne la liste des strings contenant la description</returns>
        public override List<string> GetStringToPrint(bool forElu)
        {
            var strList = new List<string>
                              {
                                  string.Format(
                                      "{0} ",
                                      Project.Localizer[
                                          string.Format("KreaPrintSynthPhas.{0}", GetType().Name.ToString()), Localization.LocalizedGroup.Controls]),
                                  string.Format(
                                      "\t{0} {1}",
                                      Project.Localizer[
                                          string.Format("KreaPrintSynthPhas.{0}.CoefficientBetaD", GetType().Name.ToString()), Localization.LocalizedGroup.Controls],
                                      this.CoefficientBetaD.DisplayUnitAndValue)
                              };

            return strList;
        }

        #endregion Méthodes publiques

        #region Méthodes internes

        /// <summary>
        /// Retourne la nouvelle raideur
        /// </summary>
        /// <returns>retourne la nouvelle raideur</returns>
        public Data GetNewRaideur()
        {
            var nouvelleRaideur = new Data("EI", EnumDataType.ProduitInertie, true);
            double coeffReductionRaideur = 1;
            // Only the last wall-stiffness modification on the Gauche side up to this phase is
            // applied.
            var action = ParentPhase.ParentPhasage.ParentDonneesProjet.GetLastActionDutype<ActionModificationRaideurEcran>(EnumActions.ModificationRaideurEcran, EnumCoteParoi.Gauche, ParentPhase.NumeroPhase);
            if (action != null)
            {
                // The percentage becomes a factor: 80 gives 0.8.
                coeffReductionRaideur = action.PourcentageModification.Value / 100;
            }

            // Based on the first section's inertia only, and rounded to an integer: EI = 50000, βd
            // = 0.5 and 80 % give 20000.
            nouvelleRaideur.Value = Math.Round(ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.Sections[0].ProduitInertieSection.Value * this.CoefficientBetaD.Value * coeffReductionRaideur);
            return nouvelleRaideur;

        }

        /// <summary>
        /// The old phasing line format has no line for this action, so there is nothing to read.
        /// </summary>
        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            throw new System.NotSupportedException(GetType().Name);
        }

        /// <summary>
        /// Retourne le nom localisé de l'action
        /// </summary>
        /// <returns>retourne le nom localisé de l'action</returns>
        public override string GetLocalizedActionName()
        {
            return Project.Localizer["EnumComboActionsStructureEcran.ModificationFacteurBetaD", Localization.LocalizedGroup.Enumerations];
        }

        #endregion Méthodes internes
    }
}
