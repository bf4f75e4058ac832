using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using KReaBusinessLibrary.Assistants;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;

namespace KReaBusinessLibrary.Actions
{
    /// <summary>
    /// Classe donnees pour l'action Pousee Reduite
    /// </summary>
    public class ActionPousseeReduite : KReaAction
    {
        /// <summary>
        /// Retourne le numéro d'action pour la phase en cours
        /// </summary>
        [XmlIgnore()]
        public override int NumeroAction
        {
            get { return this.GetNumeroActionInPhasage<ActionPousseeReduite>(); }
        }

        #region Proprietes

        /// <summary>
        /// Le niveau supérieur de la plage de la poussée réduite
        /// </summary>
        public Data NiveauSuperieur { get; set; }

        /// <summary>
        /// Le niveau inférieur de la plage de la poussée réduite
        /// </summary>
        public Data NiveauInferieur { get; set; }

        /// <summary>
        /// Coefficient réducteur de la poussée
        /// </summary>
        public Data CoefficientReducteurPoussee { get; set; }

        /// <summary>
        /// Coefficient multiplicateur de la butée
        /// </summary>
        public Data CoefficientMultiplicateurButee { get; set; }

        /// <summary>
        /// Calcul RC de la butee
        /// </summary>
        [XmlIgnore()]
        public Data ButeeMultiplieeRC
        {
            get
            {
                // Built anew on each read and excluded from serialization, so the product is
                // always recomputed from R and C and never stored.
                Data ZRet = new Data("ButeeMultiplieeRC", EnumDataType.SansUnite, false);

                if ((!DataHelper.IsNullOrVoid(this.CoefficientReducteurPoussee)) && (!DataHelper.IsNullOrVoid(this.CoefficientMultiplicateurButee)))
                {
                    // Left void when either coefficient is missing; for example R = 0.5 and C =
                    // 1.6 give 0.8.
                    ZRet.Value = this.CoefficientReducteurPoussee.Value * this.CoefficientMultiplicateurButee.Value;
                }

                return ZRet;
            }
        }

        #endregion

        #region Gestion AssistantRC

        /// <summary>
        /// Conserve en mémoire des données concernant les assitants de calculs.
        /// </summary>
        /// <remarks>
        /// Il peut etre null si le phasage omet de persister ce membre.
        /// </remarks>
        public AssistantRC AssistantRC { get; set; }

        #endregion

        /// <summary>
        /// Init data lines
        /// </summary>
        private void InitData()
        {
            this.TypeAction = KReaAction.EnumActions.PousseeReduite;
            // Both levels are cote distances so that Transpose shifts them together with the other
            // levels.
            this.NiveauSuperieur = new Data("zt", EnumDataType.DistanceCote, false);
            this.NiveauInferieur = new Data("zb", EnumDataType.DistanceCote, false);
            this.CoefficientReducteurPoussee = new Data("R", EnumDataType.SansUnite, false);
            this.CoefficientMultiplicateurButee = new Data("C", EnumDataType.SansUnite, false);
        }

        /// <summary>
        /// Projection sur un axe donné
        /// </summary>
        public override void Transpose(double refValue)
        {
            // Only the two levels are shifted; the coefficients carry no unit and are unchanged.
            this.NiveauSuperieur.Transpose(refValue);
            this.NiveauInferieur.Transpose(refValue);
        }

        /// <summary>
        /// Constructeur vide
        /// </summary>
        public ActionPousseeReduite() : base()
        { 
        }
        
        /// <summary>
        /// Renvoie le construit au a partir d'une phase
        /// </summary>
        public ActionPousseeReduite(Phase parentPhase)
        {
            // The constructor with a phase builds the Data fields; the parameterless one leaves
            // them null, so they must come from deserialization.
            this.InitData();
            this.ParentPhase = parentPhase;
        }

        /// <summary>
        /// Verifie si les valeurs des controles sont convenables et
        /// que les controles qui les ont saisies dans les PropertyGrid sont bien notifies.
        /// </summary>
        /// <returns>True si la check liste des paramètres est convenable, False sinon</returns>
        public override bool CheckIntegrity()
        {
            this.ErrorMessages.Clear();
            Data zi = DataHelper.CheckDataFormat(this.NiveauInferieur, this.ErrorMessages);
            Data zs = DataHelper.CheckDataFormat(this.NiveauSuperieur, this.ErrorMessages);
            Data r = DataHelper.CheckDataFormat(this.CoefficientReducteurPoussee, this.ErrorMessages);
            Data p = DataHelper.CheckDataFormat(this.CoefficientMultiplicateurButee, this.ErrorMessages);

            // The checked levels are copied back even when the later range checks fail, so the
            // entered values are kept.
            if (!DataHelper.IsNullOrVoid(zi)) this.NiveauInferieur.CopyFrom(zi);
            if (!DataHelper.IsNullOrVoid(zs)) this.NiveauSuperieur.CopyFrom(zs);

            //Verification 3)
            if (!DataHelper.IsNullOrVoid(zi) && !DataHelper.IsNullOrVoid(zs))
            {
                // The top level must be strictly above the bottom; equal levels count as an error,
                // and both fields are marked.
                if (!Project.Point1EstAuDessusDePoint2(zs, zi))
                {
                    AddError(this.NiveauSuperieur, "PousseeReduitePanel.ZtInfZb");
                    AddError(this.NiveauInferieur, "PousseeReduitePanel.ZtInfZb");
                }
            }

            // The top is tested against the wall with one flag pair and the bottom with the
            // swapped pair, so each bound is checked at its own end of the wall.
            if (!DataHelper.IsNullOrVoid(zs) && !this.ParentPhase.ParentPhasage.ParentDonneesProjet.IsCoteOnEcran(zs, this.ParentPhase.NumeroPhase, true, false))
            {
                AddError(this.NiveauSuperieur, "PousseeReduitePanel.ZtHorsEcran");
            }
            if (!DataHelper.IsNullOrVoid(zi) && !this.ParentPhase.ParentPhasage.ParentDonneesProjet.IsCoteOnEcran(zi, this.ParentPhase.NumeroPhase, false, true))
            {
                AddError(this.NiveauInferieur, "PousseeReduitePanel.ZbHorsEcran");
            }

            //Verif  R and P
            if (!DataHelper.IsNullOrVoid(r))
            {
                this.CoefficientReducteurPoussee.CopyFrom(r);
                // Zero or negative coefficients are rejected; any positive value passes this test.
                if (r.Value <= 0d)
                {
                    AddError(this.CoefficientReducteurPoussee, "PousseeReduitePanel.RInfZero");
                }
            }

            if (!DataHelper.IsNullOrVoid(p))
            {
                this.CoefficientMultiplicateurButee.CopyFrom(p);
                if (p.Value <= 0d)
                {
                    AddError(this.CoefficientMultiplicateurButee, "PousseeReduitePanel.CInfZero");
                }
            }

            if (!DataHelper.IsNullOrVoid(r) && !DataHelper.IsNullOrVoid(p))
            {
                // The product R times C must not exceed 1; R = 0.8 with C = 1.5 gives 1.2 and
                // marks both coefficients.
                if (r.Value * p.Value > 1d)
                {
                    AddError(this.CoefficientReducteurPoussee, "PousseeReduitePanel.RcSupUn");
                    AddError(this.CoefficientMultiplicateurButee, "PousseeReduitePanel.RcSupUn");
                }
            }

            return !this.HasError;
        }

        /// <summary>
        /// Renvoi une liste de chaines formatées, représentant les données a afficher 
        /// pour une synthèse des phases
        /// </summary>
        /// <returns></returns>
        public override List<string> GetStringToPrint(bool forElu)
        {
            // The trailing space after the title differs from the title format used by the other
            // actions.
            return new List<string>() { String.Format("{0} ", Project.Localizer["KreaPrintSynthPhas." + this.GetType().Name.ToString(), LocalizedGroup.Controls]),
                                         String.Format("\t{0} {1}", Project.Localizer["KreaPrintSynthPhas." + this.GetType().Name.ToString() + ".NiveauSuperieur", LocalizedGroup.Controls], this.NiveauSuperieur.DisplayUnitAndValue),
                                         String.Format("\t{0} {1}", Project.Localizer["KreaPrintSynthPhas." + this.GetType().Name.ToString() + ".NiveauInferieur", LocalizedGroup.Controls], this.NiveauInferieur.DisplayUnitAndValue),
                                         String.Format("\t{0} {1}", Project.Localizer["KreaPrintSynthPhas." + this.GetType().Name.ToString() + ".CoefficientReducteurPoussee", LocalizedGroup.Controls], this.CoefficientReducteurPoussee.DisplayUnitAndValue),
                                         String.Format("\t{0} {1}", Project.Localizer["KreaPrintSynthPhas." + this.GetType().Name.ToString() + ".CoefficientMultiplicateurButee", LocalizedGroup.Controls], this.CoefficientMultiplicateurButee.DisplayUnitAndValue)};
        }

        /// <summary>
        /// Initialiser lines selon une ligne donnée
        /// </summary>
        /// <param name="oLine"></param>
        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            // Parameter order on the imported line is top level, bottom level, R, then C, at
            // indexes 1 to 4.
            this.NiveauSuperieur.Value = oLine.ParametreValueConverted(1, EnumDataType.DistanceCote);
            this.NiveauInferieur.Value = oLine.ParametreValueConverted(2, EnumDataType.DistanceCote);
            this.CoefficientReducteurPoussee.Value = oLine.ParametreValueConverted(3, EnumDataType.SansUnite);
            this.CoefficientMultiplicateurButee.Value = oLine.ParametreValueConverted(4, EnumDataType.SansUnite);
        }

        /// <summary>
        /// Retourne le nom a afficher dans la combo box des actions
        /// </summary>
        /// <returns></returns>
        public override string GetLocalizedActionName()
        {
            return Project.Localizer["EnumComboActionsCaracteristiquesSols.PousseeReduite", LocalizedGroup.Enumerations];
        }
    }
}
