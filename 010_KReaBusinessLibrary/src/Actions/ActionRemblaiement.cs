/*
 * Models a backfill step inside a construction phase: it owns the fill Soil, an optional
 * bank-slope setting and optional geotechnical design values, and it validates, prints and reads
 * them. The phase-aware constructors set ParentPhase, then InitInfos builds the soil and bank
 * option and picks a colour, and then the constructors choose the wall side from the backfills
 * already in the phase. CheckIntegrity and CheckSoil fill the inherited ErrorMessages list and
 * compare the fill top with NiveauBaseRemblai. NiveauBaseRemblai is read from the project's soil
 * top on the same side at the previous phase. InitFromDataLineDescriptor fills the soil keyword by
 * keyword and needs SolRemblai to exist first.
 */
#region

using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.DonneesInitiales;
using KReaBusinessLibrary.Localization;

#endregion

namespace KReaBusinessLibrary.Actions
{
    public class ActionRemblaiement : KReaAction, ISoilAction
    {
        /// <summary>
        ///     Méthode d'initialisation des données
        /// </summary>
        private void InitInfos()
        {
            // Sets defaults for a new backfill; the constructors call it only after ParentPhase is
            // assigned, so the colour can depend on the project. Left is only a first value, since
            // the constructors choose the side afterwards.
            TypeAction = EnumActions.Remblaiement;
            CoteApplication = EnumCoteParoi.Gauche;

            // The soil is flagged as fill here and again after its colour is set.
            SolRemblai = new Soil {isInRemblai = true};
            optionTalusRisberme = new OptionTalusRisberme();
            int colorIndex;
            if (ParentPhase != null)
            {
                // The colour index is the number of project soil layers plus the backfills already
                // found in the whole phasing, plus 2; with 3 layers and 1 backfill it is 3 + 1 + 2
                // = 6.
                var remblaiementCount =
                    ParentPhase.ParentPhasage.GetAllActionsOfType(EnumActions.Remblaiement,-1,false).Count;
                colorIndex = ParentPhase.ParentPhasage.ParentDonneesProjet.CouchesSol.Count +
                                     remblaiementCount + 2;
            }
            //in case init, random color
            else
            {
                // Next(1, 13) excludes its upper bound, so the random index lies between 1 and 12.
                colorIndex = new System.Random().Next(1, 13);
            }

            // The chosen default colour is stored as an OLE colour integer through
            // ColorTranslator.ToOle.
            SolRemblai.RgbCouleur = ColorTranslator.ToOle(Configuration.DefaultSoilColor(colorIndex));
            SolRemblai.isInRemblai = true;
        }

        /// <summary>
        /// Shifts the levels held by the bank option and by the fill soil by refValue; the design
        /// values are not moved here.
        /// </summary>
        public override void Transpose(double refValue)
        {
            optionTalusRisberme.Transpose(refValue);
            SolRemblai.Transpose(refValue);
        }

        #region G.Design

        /// <summary>
        ///     Meta data de dimensionnement geotechnique
        /// </summary>
        public SoilDesignValues DesignValues { get; set; }

        public List<string> GetStringSubToPrint(bool inline)
        {
            // Without design values the result is an empty list rather than null.
            if (DesignValues == null) return new List<string>();
            return DesignValues.GetStringToPrint(inline);
        }
        #endregion

        #region Differentes variables.

        /// <summary>
        /// Numero de l'action dans la phase
        /// </summary>
        [XmlIgnore]
        public override int NumeroAction
        {
            // Computed on each read by GetNumeroActionInPhasage for this action type; being
            // derived, it is excluded from XML.
            get { return this.GetNumeroActionInPhasage<ActionRemblaiement>(); }
        }

        /// <summary>
        ///     Sol constituant le remblaiemnt.
        /// </summary>
        public Soil SolRemblai { get; set; }

        /// <summary>
        ///     Option pour les talus remblai en risberme
        /// </summary>
        public OptionTalusRisberme optionTalusRisberme { get; set; }

        /// <summary>
        ///     Niveau de la base du remblaiement en cote (= niveau du toit de la couche de sol).
        /// </summary>
        [XmlIgnore]
        public Data NiveauBaseRemblai
        {
            get
            {
                // A new Data is built on each read; if no soil top is found it keeps whatever
                // value the Data constructor gives it.
                var niveauBaseRemblai = new Data("zb", EnumDataType.DistanceCote, false);
                // The soil top on the application side is taken at the previous phase (NumeroPhase
                // - 1); this needs ParentPhase and its phasing to be set.
                Data xSolDessus = ParentPhase.ParentPhasage.ParentDonneesProjet.GetNiveauSolToit(CoteApplication, ParentPhase.NumeroPhase - 1, true, true, false);                
                if (!xSolDessus.IsNullOrVoid())
                {
                    niveauBaseRemblai.Value = xSolDessus.Value;
                }

                return niveauBaseRemblai;
            }
        }


       

        /// <summary>
        ///     Niveau de la nappe dans le remblai
        /// </summary>
        public Data NiveauNappe { get; set; }

        public Data ValeurSurcharge { get; set; }

        public EnumNatureChargePermanenteVariable NatureSurchargePermanenteVariable { get; set; }

        /// <summary>
        /// ATTENTION REDOUNDANT WITH SOIL.SoilWarningVisible but with beta ...
        /// </summary>
        [XmlIgnore]
        public bool SoilWarningVisible
        {
            get
            {
                // No warning is raised when the bank option is off, whatever the soil.
                if (!optionTalusRisberme.IsActif)
                {
                    return false;
                }
                // Warns only for a fill with cohesion exactly 0 whose friction angle is below the
                // bank angle; for example c = 0, φ = 30 and β = 35 gives true, while c = 5 with
                // the same angles gives false.
                return (SolRemblai.Cohesion.Value == 0 && SolRemblai.AngleFrottement.Value < optionTalusRisberme.Angle.Value);
            }
        }

        /// <summary>
        /// ATTENTION REDOUNDANT WITH SOIL.SoilWarning but with beta ...
        /// </summary>
        [XmlIgnore]
        public string SoilWarning
        {
            get
            {
                // The text is empty whenever SoilWarningVisible is false.
                if (!SoilWarningVisible)
                {
                    return string.Empty;
                }
                // The message is the localized warning followed by both angles with their units,
                // in the form β=... > φ=...
                return Project.Localizer["RemblaiementPanel.WarningBank", LocalizedGroup.Erreurs] + "β=" +
                                      optionTalusRisberme.Angle.DisplayValueAndUnit + "> φ=" +
                                      SolRemblai.AngleFrottement.DisplayValueAndUnit;
            }
        }

        #endregion

        #region Constructeurs

        /// <summary>
        /// Leaves SolRemblai, the bank option and the side unset, because InitInfos is not called
        /// here.
        /// </summary>
        public ActionRemblaiement() { }

        /// <summary>
        /// /// Conctructeur de la classe
        /// </summary>        
        public ActionRemblaiement(Phase parentPhase)
        {
            // ParentPhase must be set before InitInfos so the colour index can be counted from the
            // phasing.
            ParentPhase = parentPhase;
            InitInfos();
            // If the phase already has a left-side backfill this one goes on the right, otherwise
            // on the left; ExisteAction is given null here where CheckIntegrity passes this.
            if (parentPhase.ExisteAction(EnumActions.Remblaiement, EnumCoteParoi.Gauche, null))
            {
                CoteApplication = EnumCoteParoi.Droite;
            }
            else
            {
                CoteApplication = EnumCoteParoi.Gauche;
            }
        }

        public ActionRemblaiement(Phase parentPhase, DonneesProjet myDonneesProjet)
        {
            // Builds the action exactly as the one-argument constructor does.
            ParentPhase = parentPhase;
            InitInfos();
            if (parentPhase.ExisteAction(EnumActions.Remblaiement, EnumCoteParoi.Gauche, null))
            {
                CoteApplication = EnumCoteParoi.Droite;
            }
            else
            {
                CoteApplication = EnumCoteParoi.Gauche;
            }
        }

        #endregion

        #region Structure

        public override bool CheckIntegrity()
        {
            // Errors are cleared first so each call starts fresh and earlier messages do not pile
            // up.
            ErrorMessages.Clear();

            // A missing bank option is replaced by a default one so the calls below never receive
            // null.
            if (optionTalusRisberme == null) optionTalusRisberme = new OptionTalusRisberme();

            optionTalusRisberme.CheckIntegrity(this);
            // The option's own errors are merged into this action's list so they are reported with
            // the action.
            if (optionTalusRisberme.HasError) ErrorMessages.AddRange(optionTalusRisberme.ErrorMessages);
            // Soil checks run only when a fill soil exists.
            if (SolRemblai != null) CheckSoil();

            // In the first phase (number 0) the fill soil is forced to drained behaviour,
            // overriding any stored choice.
            if (ParentPhase.NumeroPhase == 0 && SolRemblai != null)
            {
                SolRemblai.Behavior = EnumSoilBehavior.Drained;                
            }

            // When ExisteAction finds a backfill or a water excavation on this action's side, with
            // this action passed in, the side is reported as unavailable.
            if (ParentPhase.ExisteAction(EnumActions.Remblaiement, CoteApplication, this) ||
           ParentPhase.ExisteAction(EnumActions.ExcavationEau, CoteApplication, this))
            {
                AddError(null, "RemblaiementPanel.CoteApplicationNonDisponible");                
            }

            // Returns the negation of HasError after every check above has added its messages.
            return !HasError;
        }

        private void CheckSoil()
        {
            // A failed soil check copies the soil's messages and adds a generic required-field
            // error.
            if (!SolRemblai.CheckIntegrity(null, true))
            {
                ErrorMessages.AddRange(SolRemblai.ErrorMessages);
                AddError(null, "CommonErrors.ErreurChampObligatoire");
            }
            // CheckDataFormat validates the top level and appends format errors to ErrorMessages;
            // its result is used below.
            Data tmpNiveauToit = DataHelper.CheckDataFormat(SolRemblai.NiveauToitCouche, ErrorMessages);

            // Name and colour are both required; each missing one adds the same generic error, so
            // the list may hold it more than once.
            if (string.IsNullOrEmpty(SolRemblai.Nom))
            {                
                AddError(null, "CommonErrors.ErreurChampObligatoire");
            }
            if (SolRemblai.Couleur.IsEmpty)
            {
                AddError(null, "CommonErrors.ErreurChampObligatoire");
            }
            if (!tmpNiveauToit.IsNullOrVoid())
            {
                // A valid top level is copied back into the soil before the comparison.
                SolRemblai.NiveauToitCouche.CopyFrom(tmpNiveauToit);
                // The fill top must lie strictly above its base: with the base at -2, a top at -3
                // or -2 is an error and a top at 1 passes.
                if (Project.Point1EstEnDessousOuMemeNiveauQuePoint2(tmpNiveauToit, NiveauBaseRemblai))
                {
                    AddError(SolRemblai.NiveauToitCouche, "RemblaiementPanel.ZtInfZb");                    
                }
            }
        }

        public override List<string> GetStringToPrint(bool forElu)
        {
            var retour = new List<string>();

            // The header gives the localized action type, the side and the soil name. Keys are
            // built from the runtime type name, and the trailing newline separates the header from
            // the details.
            retour.Add(string.Format("{0} {1} {2}\n", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}", GetType().Name), LocalizedGroup.Controls], Project.Localizer[string.Format("KreaPrintSynthPhas.Action.{0}", CoteApplication), LocalizedGroup.Controls], SolRemblai.Nom));
            retour.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Soil.NiveauToitCouche", GetType().Name), LocalizedGroup.Controls], SolRemblai.NiveauToitCouche.DisplayUnitAndValue));
            // Soil behaviour is printed only when the project's options enable ELU verifications.
            if (ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.EffectuerVerificationsELU)
            {
                retour.Add(string.Format("\t{0}", SolRemblai.Behavior.LocalizedString()));
            }
            retour.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Soil.AngleFrottement", GetType().Name), LocalizedGroup.Controls], SolRemblai.AngleFrottement.DisplayUnitAndValue));
            retour.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Soil.Cohesion", GetType().Name), LocalizedGroup.Controls], SolRemblai.Cohesion.DisplayUnitAndValue));
            retour.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Soil.IncrementCohesion", GetType().Name), LocalizedGroup.Controls], SolRemblai.IncrementCohesion.DisplayUnitAndValue));
            retour.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Soil.PoidsVolumiqueDejauge", GetType().Name), LocalizedGroup.Controls], SolRemblai.PoidsVolumiqueDejauge.DisplayUnitAndValue));
            // This entry ends with a newline, leaving a blank line between the weight values and
            // the coefficients.
            retour.Add(string.Format("\t{0} {1}\n", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Soil.PoidsVolumiqueHumide", GetType().Name), LocalizedGroup.Controls], SolRemblai.PoidsVolumiqueHumide.DisplayUnitAndValue));
            retour.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Soil.CoefficientPousseeActiveHorizontale", GetType().Name), LocalizedGroup.Controls], SolRemblai.CoefficientPousseeActiveHorizontale.DisplayUnitAndValue));
            retour.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Soil.CoefficientPousseeAppliqueCohesion", GetType().Name), LocalizedGroup.Controls], SolRemblai.CoefficientPousseeAppliqueCohesion.DisplayUnitAndValue));
            retour.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Soil.CoefficientPousseePassiveHorizontale", GetType().Name), LocalizedGroup.Controls], SolRemblai.CoefficientPousseePassiveHorizontale.DisplayUnitAndValue));
            retour.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Soil.CoefficientButeeAppliqueCohesion", GetType().Name), LocalizedGroup.Controls], SolRemblai.CoefficientButeeAppliqueCohesion.DisplayUnitAndValue));
            retour.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Soil.CoefficientPousseeTerreRepos", GetType().Name), LocalizedGroup.Controls], SolRemblai.CoefficientPousseeTerreRepos.DisplayUnitAndValue));
            retour.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Soil.CoefficientDecompression", GetType().Name), LocalizedGroup.Controls], SolRemblai.CoefficientDecompression.DisplayUnitAndValue));
            retour.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Soil.CoefficientRecompression", GetType().Name), LocalizedGroup.Controls], SolRemblai.CoefficientRecompression.DisplayUnitAndValue));
            retour.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Soil.CoefficientReactionHorizontal", GetType().Name), LocalizedGroup.Controls], SolRemblai.CoefficientReactionHorizontal.DisplayUnitAndValue));
            retour.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Soil.IncrementCoefficientReactionHorizontalProf", GetType().Name), LocalizedGroup.Controls], SolRemblai.IncrementCoefficientReactionHorizontalProf.DisplayUnitAndValue));
            retour.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Soil.PressionLimite", GetType().Name), LocalizedGroup.Controls], SolRemblai.PressionLimite.DisplayUnitAndValue));
            retour.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Soil.CoefficientPousseeMinimale", GetType().Name), LocalizedGroup.Controls], SolRemblai.CoefficientPousseeMinimale.DisplayUnitAndValue));

            // Bank option lines are appended only when the option is active.
            if (optionTalusRisberme.IsActif)
            {
                retour.AddRange(optionTalusRisberme.GetStringToPrint());
            }

            return retour;
        }
        #endregion

        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            // Each descriptor line fills one part of the fill according to its keyword, and
            // unknown keywords are ignored; SolRemblai must already exist.
            switch (oLine.MotCle)
            {
                case "REMBLAI":                    
                        // INTERIEUR selects the left side, and any other first parameter selects
                        // the right.
                        if (oLine.Parametres(1) == "INTERIEUR")
                        {
                            CoteApplication = EnumCoteParoi.Gauche;
                        }
                        else
                        {
                            CoteApplication = EnumCoteParoi.Droite;                            
                        }
                    break;
                case "DEFINITION":
                        // Parameters 1 to 5, 7 and 8 are read with their unit types; parameter 6
                        // is skipped.
                        SolRemblai.NiveauToitCouche.Value = oLine.ParametreValueConverted(1,EnumDataType.DistanceCote);
                        SolRemblai.AngleFrottement.Value = oLine.ParametreValueConverted(2,EnumDataType.Angle);
                        SolRemblai.Cohesion.Value = oLine.ParametreValueConverted(3, EnumDataType.Cohesion);
                        SolRemblai.PoidsVolumiqueDejauge.Value = oLine.ParametreValueConverted(4, EnumDataType.PoidsVolumique);
                        SolRemblai.PoidsVolumiqueHumide.Value = oLine.ParametreValueConverted(5, EnumDataType.PoidsVolumique);
                        SolRemblai.CoefficientReactionHorizontal.Value = oLine.ParametreValueConverted(7, EnumDataType.CoefficientReaction);
                        SolRemblai.IncrementCoefficientReactionHorizontalProf.Value = oLine.ParametreValueConverted(8, EnumDataType.IncrementCoefficientReaction);                    
                    break;
                case "COEFFICIENT":
                        // Parameters 1 to 9 fill nine dimensionless coefficients in this fixed
                        // order.
                        SolRemblai.CoefficientPousseeActiveHorizontale.Value = oLine.ParametreValueConverted(1, EnumDataType.SansUnite);
                        SolRemblai.CoefficientPousseePassiveHorizontale.Value = oLine.ParametreValueConverted(2, EnumDataType.SansUnite);
                        SolRemblai.CoefficientPousseeAppliqueCohesion.Value = oLine.ParametreValueConverted(3, EnumDataType.SansUnite);
                        SolRemblai.CoefficientButeeAppliqueCohesion.Value = oLine.ParametreValueConverted(4, EnumDataType.SansUnite);
                        SolRemblai.CoefficientPousseeTerreRepos.Value = oLine.ParametreValueConverted(5, EnumDataType.SansUnite);
                        SolRemblai.CoefficientDecompression.Value = oLine.ParametreValueConverted(6, EnumDataType.SansUnite);
                        SolRemblai.CoefficientRecompression.Value = oLine.ParametreValueConverted(7, EnumDataType.SansUnite);
                        SolRemblai.ObliquiteContraintePoussee.Value = oLine.ParametreValueConverted(8, EnumDataType.SansUnite);
                        SolRemblai.ObliquiteContrainteButee.Value = oLine.ParametreValueConverted(9, EnumDataType.SansUnite);                    
                    break;
                case "VARIATION":
                        SolRemblai.IncrementCohesion.Value = oLine.ParametreValueConverted(1, EnumDataType.IncrementCohesion);
                    break;
                case "NOM":
                        // All parameters are joined into the name. An empty result becomes a
                        // single space, so the name is never empty and passes the required-name
                        // test in CheckSoil.
                        SolRemblai.Nom = oLine.ParametresConcat();
                        if (SolRemblai.Nom == "") SolRemblai.Nom = " ";
                    break;
                default:
                    break;
            }
        }

        public override string GetLocalizedActionName()
        {
            // Returns the localized backfill label from the works-actions enumeration.
            return Project.Localizer["EnumComboActionsTravaux.Remblaiement", LocalizedGroup.Enumerations];
        }
    }
}
