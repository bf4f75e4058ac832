/*
 * Models one link action between the two screens of a double-screen project inside a phasing
 * phase. It holds the two anchor levels, stiffness, prestress and force limits as Data values. An
 * action either activates a new link, modifies one or deactivates one; the last two point at an
 * earlier action through ActionCible and report that action's number. CheckIntegrity does most of
 * the work: it re-initialises the Data members, checks the levels against both screens, copies
 * inherited values from ActionOriginelle for modifications, and then forces the working mode and
 * force limits to match the link type and options. Angle, Longueur and NumeroAction are computed
 * on each read and are left out of XML serialization. GetStringToPrint turns the resulting state
 * into localized summary lines.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using KReaBusinessLibrary.Assistants;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.DonneesInitiales;
using KReaBusinessLibrary.Localization;

namespace KReaBusinessLibrary.Actions
{
    public class ActionAncrageLiaison : ActionDesactivable
    {
        public const int MaxActiveAncrageLiaisonInProject = 100;
        #region PROPERTIES
        public EnumTypeAncrageLiaison TypeLiaison { get; set; }

        public Data NiveauAncrageEcran1 { get; set; }
        public Data NiveauAncrageEcran2 { get; set; }
        public Data Raideur { get; set; }
        public Data LongueurUtile { get; set; }

        [XmlIgnore]
        public Data Longueur
        {
            get
            {
                // Read from the parent project's DistanceEntreEcrans on every access, so it stores
                // nothing and follows the project options. The cast requires the project options
                // to be a ProjectOptionsDoubleEcran.
                var donneesProjet = ParentPhase.ParentPhasage.ParentDonneesProjet;
                var projetDouble = (ProjectOptionsDoubleEcran)donneesProjet.ParentProject.ProjectOptions;
                return new Data(projetDouble.DistanceEntreEcrans);
            }
        }
        public EnumModeTravail ModeTravailUnilateral { get; set; }
        public Data Precontrainte { get; set; }
        public Data EffortMinimal { get; set; }
        public Data EffortMaximal { get; set; }

        public bool OptionElastoplastique { get; set; }
        public bool TravailEnTraction { get; set; }
        public bool TravailEnCompression { get; set; }
        public bool ChangePrecontrainte { get; set; }

        public AssistantAncrageLiaison AssistantAncrageLiaison { get; set; }

        /// <summary>
        /// L’angle Alpha est calculé à partir des CU([NA1 – NA2] / L) et est exprimé en degré.
        /// </summary>
        [XmlIgnore]
        public Data Angle
        {
            get
            {
                // Starts as an empty angle Data named α. It only gets a value when both levels and
                // the length are set, the length is not zero and the result is a number, so
                // callers must handle an empty result.
                Data returnAngle = new Data("α", EnumDataType.Angle, false);
                if (!DataHelper.IsNullOrVoid(NiveauAncrageEcran1) && !DataHelper.IsNullOrVoid(NiveauAncrageEcran2) && !DataHelper.IsNullOrVoid(Longueur))
                {
                    // The absolute difference makes the result independent of which screen is
                    // higher, so the angle lies between 0 and just under 90 degrees. Example:
                    // levels 2 and -1 with a length of 3 give atan(3/3), which is 45 degrees.
                    double differenceNiveauEcrans = System.Math.Abs(NiveauAncrageEcran1.Value - NiveauAncrageEcran2.Value);
                    double longueurEnte = Longueur.Value;
                    if (longueurEnte != 0)
                    {
                        double valueAngle = Tools.RadiansToDegrees(System.Math.Atan(differenceNiveauEcrans / longueurEnte));

                        if (!double.IsNaN(valueAngle))
                        {
                            returnAngle.Value = valueAngle;
                        }
                    }
                }
                return returnAngle;
            }
        }

        /// <summary>
        /// Returne le numéro de l'action
        /// </summary>
        [XmlIgnore]
        public override int NumeroAction
        {
            get
            {
                // An activation is numbered by its position among the ActionAncrageLiaison actions
                // of the phasing. Modifications and deactivations show the number of the action
                // they target, or 0 when there is none.
                if (TypeActivation == KReaAction.EnumActiverDesactiver.Activer)
                {
                    return GetNumeroActionInPhasage<ActionAncrageLiaison>();
                }
                else
                {
                    if (ActionCible != null)
                        return ActionCible.NumeroAction;
                    else
                        return 0;
                }
            }
        }

        #endregion

        /// <summary>
        /// Public parameterless constructor needed by XmlSerializer. It sets no parent phase and no
        /// defaults, so the Data members stay as deserialized until CheckIntegrity runs
        /// InitDataMembers.
        /// </summary>
        public ActionAncrageLiaison()
        {
        }

        /// <summary>
        /// A new action starts as an activation of a Tirant link working unilaterally, with the
        /// elastoplastic option off, and then has its Data members initialised.
        /// </summary>
        public ActionAncrageLiaison(Phase parentPhase)
        {
            ParentPhase = parentPhase;
            TypeActivation = KReaAction.EnumActiverDesactiver.Activer;
            TypeAction = KReaAction.EnumActions.AncrageLiaison;
            TypeLiaison = EnumTypeAncrageLiaison.Tirant;
            ModeTravailUnilateral = KReaAction.EnumModeTravail.Unilateral;
            OptionElastoplastique = false;

            InitDataMembers();
        }

        /// <summary>
        /// Rebuilds each Data member through GetInitializedData from its current value, symbol and
        /// data type. The two levels use the overload that takes an extra false flag.
        /// </summary>
        private void InitDataMembers()
        {
            NiveauAncrageEcran1 = DataHelper.GetInitializedData(NiveauAncrageEcran1, "zaa", EnumDataType.DistanceCote, false);
            NiveauAncrageEcran2 = DataHelper.GetInitializedData(NiveauAncrageEcran2, "zab", EnumDataType.DistanceCote, false);
            Raideur = DataHelper.GetInitializedData(Raideur, "K", EnumDataType.Raideur);
            EffortMinimal = DataHelper.GetInitializedData(EffortMinimal, "Fmin", EnumDataType.Effort);
            EffortMaximal = DataHelper.GetInitializedData(EffortMaximal, "Fmax", EnumDataType.Effort);
            Precontrainte = DataHelper.GetInitializedData(Precontrainte, "P", EnumDataType.Effort);
        }

        public void InverseCotes()
        {
            // Swaps the two levels only when this action belongs to the project's DonneesProjet1;
            // for the other project data the levels stay as they are.
            if (ParentPhase.ParentPhasage.ParentDonneesProjet.Equals(ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.DonneesProjet1))
            {
                var temp = NiveauAncrageEcran1.Value;
                NiveauAncrageEcran1.Value = NiveauAncrageEcran2.Value;
                NiveauAncrageEcran2.Value = temp;
            }
        }

        /// <summary>
        /// Méthode validant les données d'entrée d'un ancrage à liaison
        /// </summary>
        /// <returns>True si toutes les données sont valides, False sinon</returns>
        public override bool CheckIntegrity()
        {
            // Runs first so every Data member exists before any CopyFrom or Value access below.
            InitDataMembers();

            // Errors from a previous run are dropped, so HasError reflects this validation only.
            ErrorMessages.Clear();

            if (TypeActivation != KReaAction.EnumActiverDesactiver.Desactiver)
            {
                if (TypeActivation == KReaAction.EnumActiverDesactiver.Activer)
                {
                    // CheckDataFormat adds any format error to ErrorMessages. A member is only
                    // overwritten when the cleaned data it returns is not void.
                    Data zaaCleaned = DataHelper.CheckDataFormat(NiveauAncrageEcran1, ErrorMessages);
                    Data zabCleaned = DataHelper.CheckDataFormat(NiveauAncrageEcran2, ErrorMessages);

                    if (!DataHelper.IsNullOrVoid(zaaCleaned))
                    {
                        NiveauAncrageEcran1.CopyFrom(zaaCleaned);

                        // zaa is checked against the first project data's screen and zab against
                        // the second, both at this phase's number.
                        if (!ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.DonneesProjet1.IsCoteOnEcran(zaaCleaned, ParentPhase.NumeroPhase, true, true))
                            AddError(NiveauAncrageEcran1, "AncrageLiaisonPanel.ZaaHorsEcran");
                    }

                    if (!DataHelper.IsNullOrVoid(zabCleaned))
                    {
                        NiveauAncrageEcran2.CopyFrom(zabCleaned);
                        if (!ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.DonneesProjet2.IsCoteOnEcran(zabCleaned, ParentPhase.NumeroPhase, true, true))
                            AddError(NiveauAncrageEcran2, "AncrageLiaisonPanel.ZabHorsEcran");
                    }
                }
                else
                {
                    // Any activation type other than Activer and Desactiver inherits the link
                    // type, levels, working mode and application side from ActionOriginelle.
                    // Nothing is copied if either ActionOriginelle or ActionCible is missing.
                    if (ActionCible != null && ActionOriginelle != null)
                    {
                        var action = ActionOriginelle;
                        TypeLiaison = ((ActionAncrageLiaison)action).TypeLiaison;
                        NiveauAncrageEcran1.CopyFrom(((ActionAncrageLiaison)action).NiveauAncrageEcran1);
                        NiveauAncrageEcran2.CopyFrom(((ActionAncrageLiaison)action).NiveauAncrageEcran2);
                        TravailEnTraction = ((ActionAncrageLiaison)action).TravailEnTraction;
                        TravailEnCompression = ((ActionAncrageLiaison)action).TravailEnCompression;
                        ModeTravailUnilateral = ((ActionAncrageLiaison)action).ModeTravailUnilateral;
                        CoteApplication = action.CoteApplication;

                        // A prestress this action has already changed is kept; otherwise the
                        // original action's value is taken.
                        if (!ChangePrecontrainte)
                            Precontrainte.CopyFrom(((ActionAncrageLiaison)action).Precontrainte);

                        // If the elastoplastic option is already on here, this action's own force
                        // limits are kept. Otherwise the option and both limits are copied from
                        // the original action.
                        if (!OptionElastoplastique)
                        {
                            OptionElastoplastique = ((ActionAncrageLiaison)action).OptionElastoplastique;
                            EffortMaximal.CopyFrom(((ActionAncrageLiaison)action).EffortMaximal);
                            EffortMinimal.CopyFrom(((ActionAncrageLiaison)action).EffortMinimal);
                        }
                    }
                }


                //Raideure
                Data raideurCleaned = DataHelper.CheckDataFormat(Raideur, ErrorMessages);

                //Efforts minimaux et maximaux
                Data effortMinimalCleaned = DataHelper.CheckDataFormat(EffortMinimal, ErrorMessages);
                Data effortMaximalCleaned = DataHelper.CheckDataFormat(EffortMaximal, ErrorMessages);

                //Précontrainte
                Data precontrainteCleaned = DataHelper.CheckDataFormat(Precontrainte, ErrorMessages);

                // Stiffness must be strictly positive. A void cleaned value adds no error at this
                // step.
                if (!DataHelper.IsNullOrVoid(raideurCleaned))
                {
                    Raideur.CopyFrom(raideurCleaned);

                    if (raideurCleaned.Value <= 0)
                        AddError(Raideur, "AncrageLiaisonPanel.KInfZero");
                }

                if (!DataHelper.IsNullOrVoid(precontrainteCleaned))
                {
                    // For a Tirant, the prestress counts as changed when it is positive or differs
                    // from the target action's prestress. Example: modifying a Tirant whose target
                    // has 50, with an entry of 0, sets ChangePrecontrainte, copies 0, and then
                    // reports the value as not above zero.
                    if (TypeLiaison == EnumTypeAncrageLiaison.Tirant)
                    {
                        if (precontrainteCleaned.Value > 0 || (ActionCible != null && (precontrainteCleaned.Value != ((ActionAncrageLiaison)ActionCible).Precontrainte.Value)))
                        {
                            // This method never sets ChangePrecontrainte back to false, so once
                            // set it stays set for later calls.
                            ChangePrecontrainte = true;
                            Precontrainte.CopyFrom(precontrainteCleaned);
                        }
                        if (ChangePrecontrainte && precontrainteCleaned.Value <= 0)
                            AddError(Precontrainte, "CommonErrors.InfEgalZero");
                    }
                    else
                    {
                        // For a Buton, any non-zero value, or one that differs from the target's,
                        // is taken with no sign check.
                        if (precontrainteCleaned.Value != 0 || (ActionCible != null && (precontrainteCleaned.Value != ((ActionAncrageLiaison)ActionCible).Precontrainte.Value)))
                        {
                            ChangePrecontrainte = true;
                            Precontrainte.CopyFrom(precontrainteCleaned);
                        }
                    }

                }
                else if (!ChangePrecontrainte)
                {
                    // With no usable entry and no earlier change, the prestress falls back to 0.
                    Precontrainte.Value = 0;
                }

                // A Tirant is forced to work in traction only, unilaterally. A Buton works
                // bilaterally when traction is on; otherwise it becomes unilateral in compression.
                // In the traction case, TravailEnCompression keeps whatever value it had.
                if (TypeLiaison == EnumTypeAncrageLiaison.Tirant)
                {
                    TravailEnCompression = false;
                    TravailEnTraction = true;
                    ModeTravailUnilateral = KReaAction.EnumModeTravail.Unilateral;
                }
                else
                {
                    if (TravailEnTraction)
                        ModeTravailUnilateral = KReaAction.EnumModeTravail.Bilateral;
                    else
                    {
                        ModeTravailUnilateral = KReaAction.EnumModeTravail.Unilateral;
                        TravailEnCompression = true;
                    }
                }

                // The global configuration switch overrides the user's elastoplastic choice.
                if (!Configuration.ActivateElastoplasticParameters)
                {
                    OptionElastoplastique = false;
                }

                // Without the elastoplastic option the limits are fixed: each direction the link
                // works in gets the elastic bound constant, and any other direction gets 0.
                // Example: a Buton in compression only gets EffortMinimal 0 and EffortMaximal
                // COMPORTEMENT_ELASTIQUE_MAX_VALUE.
                if (!OptionElastoplastique)
                {
                    if (TypeLiaison == EnumTypeAncrageLiaison.Tirant)
                    {
                        EffortMaximal.Value = COMPORTEMENT_ELASTIQUE_MAX_VALUE;
                        EffortMinimal.Value = 0;
                    }
                    else
                    {
                        if (TravailEnTraction)
                        {
                            EffortMinimal.Value = COMPORTEMENT_ELASTIQUE_MIN_VALUE;
                        }
                        else
                        {
                            EffortMinimal.Value = 0;
                        }

                        if (TravailEnCompression)
                        {
                            EffortMaximal.Value = COMPORTEMENT_ELASTIQUE_MAX_VALUE;
                        }
                        else
                        {
                            EffortMaximal.Value = 0;
                        }
                    }
                }
                else
                {
                    // With the option on, user limits are taken only for the directions the link
                    // works in, and only when their cleaned value is not void. An unused bound is
                    // set to 0, and a Tirant's minimum is always 0.
                    if (TypeLiaison == EnumTypeAncrageLiaison.Tirant)
                    {
                        if (!DataHelper.IsNullOrVoid(effortMaximalCleaned))
                            EffortMaximal.CopyFrom(effortMaximalCleaned);

                        EffortMinimal.Value = 0;
                    }
                    else
                    {
                        if (TravailEnCompression)
                        {
                            if (!DataHelper.IsNullOrVoid(effortMaximalCleaned))
                                EffortMaximal.CopyFrom(effortMaximalCleaned);
                        }
                        else
                        {
                            EffortMaximal.Value = 0;
                        }

                        if (TravailEnTraction)
                        {
                            if (!DataHelper.IsNullOrVoid(effortMinimalCleaned))
                                EffortMinimal.CopyFrom(effortMinimalCleaned);
                        }
                        else
                        {
                            EffortMinimal.Value = 0;
                        }
                    }
                }
            }

            // Modifications and deactivations must target a link that is still active at this
            // phase. A target not found by Guid in that list is cleared, which then raises the
            // no-selection error.
            if (TypeActivation != KReaAction.EnumActiverDesactiver.Activer)
            {
                List<KReaAction> liste = ParentPhase.ParentPhasage.GetActionsActivesAtPhase(KReaAction.EnumActions.AncrageLiaison, ParentPhase, ParentPhase.ParentPhasage, true, this);

                if (ActionCible != null && !KReaAction.SearchActionInListDesactivableByGuid(liste, ActionCible.Identifiant))
                    ActionCible = null;

                if (ActionCible == null)
                    AddError(null, "AncrageLiaisonPanel.AucuneSelection");
            }

            return !HasError;
        }

        /// <summary>
        /// Méthode permettant d'obtenir le inFormation 
        /// </summary>
        public override List<string> GetStringToPrint(bool forElu)
        {
            // Each line starts with a localized label whose key is KreaPrintSynthPhas., then the
            // class name, then a field name or activation type. Detail lines are tab-indented
            // under a header that carries the action number.
            var retour = new List<string>();

            #region Ajout activation ou non
            // Synthèse de la phase (lignes à imprimer sur papier)

            switch (TypeActivation)
            {
                // An activation prints both levels, stiffness, angle and prestress. Force limits
                // follow only with the elastoplastic option, one line per working direction.
                case KReaAction.EnumActiverDesactiver.Activer:
                    retour.Add(string.Format("{0} n°{1}", Project.Localizer["KreaPrintSynthPhas." + GetType().Name.ToString() + "." + TypeActivation, LocalizedGroup.Controls], NumeroAction));
                    retour.Add(string.Format("\t{0} {1}", Project.Localizer["KreaPrintSynthPhas." + GetType().Name.ToString() + ".NiveauAncrageEcran1", LocalizedGroup.Controls], NiveauAncrageEcran1.DisplayUnitAndValue));
                    retour.Add(string.Format("\t{0} {1}", Project.Localizer["KreaPrintSynthPhas." + GetType().Name.ToString() + ".NiveauAncrageEcran2", LocalizedGroup.Controls], NiveauAncrageEcran2.DisplayUnitAndValue));
                    retour.Add(string.Format("\t{0} {1}", Project.Localizer["KreaPrintSynthPhas." + GetType().Name.ToString() + ".Raideur", LocalizedGroup.Controls], Raideur.DisplayUnitAndValue));
                    retour.Add(string.Format("\t{0} {1}", Project.Localizer["KreaPrintSynthPhas." + GetType().Name.ToString() + ".Angle", LocalizedGroup.Controls], Angle.DisplayUnitAndValue));
                    retour.Add(string.Format("\t{0} {1}", Project.Localizer["KreaPrintSynthPhas." + GetType().Name.ToString() + ".Precontrainte", LocalizedGroup.Controls], Precontrainte.DisplayUnitAndValue));
                    if (OptionElastoplastique)
                    {
                        if (TypeLiaison == EnumTypeAncrageLiaison.Tirant)
                        {
                            retour.Add(string.Format("\t{0} {1}", Project.Localizer["KreaPrintSynthPhas." + GetType().Name.ToString() + ".EffortMinimal", LocalizedGroup.Controls], EffortMaximal.DisplayUnitAndValue));
                        }
                        else
                        {
                            if (TravailEnCompression)
                            {
                                retour.Add(string.Format("\t{0} {1}", Project.Localizer["KreaPrintSynthPhas." + GetType().Name.ToString() + ".EffortMaximal", LocalizedGroup.Controls], EffortMaximal.DisplayUnitAndValue));
                            }
                            if (TravailEnTraction)
                            {
                                retour.Add(string.Format("\t{0} {1}", Project.Localizer["KreaPrintSynthPhas." + GetType().Name.ToString() + ".EffortMinimal", LocalizedGroup.Controls], EffortMinimal.DisplayUnitAndValue));
                            }
                        }
                    }
                    break;
                // A deactivation prints only the header line.
                case KReaAction.EnumActiverDesactiver.Desactiver:
                    // NumeroAction gives 0 when no target is set.
                    int numero = NumeroAction;
                    retour.Add(string.Format("{0} n°{1}", Project.Localizer["KreaPrintSynthPhas." + GetType().Name.ToString() + "." + TypeActivation, LocalizedGroup.Controls], numero));
                    break;
                // A modification leaves out the levels and angle, which CheckIntegrity copies from
                // the original action. It prints stiffness, prestress and the same optional
                // limits.
                case KReaAction.EnumActiverDesactiver.Modifier:
                    retour.Add(string.Format("{0} n°{1}", Project.Localizer["KreaPrintSynthPhas." + GetType().Name.ToString() + "." + TypeActivation, LocalizedGroup.Controls], NumeroAction));
                    retour.Add(string.Format("\t{0} {1}", Project.Localizer["KreaPrintSynthPhas." + GetType().Name.ToString() + ".Raideur", LocalizedGroup.Controls], Raideur.DisplayUnitAndValue));
                    retour.Add(string.Format("\t{0} {1}", Project.Localizer["KreaPrintSynthPhas." + GetType().Name.ToString() + ".Precontrainte", LocalizedGroup.Controls], Precontrainte.DisplayUnitAndValue));
                    if (OptionElastoplastique)
                    {
                        if (TypeLiaison == EnumTypeAncrageLiaison.Tirant)
                        {
                            retour.Add(string.Format("\t{0} {1}", Project.Localizer["KreaPrintSynthPhas." + GetType().Name.ToString() + ".EffortMinimal", LocalizedGroup.Controls], EffortMaximal.DisplayUnitAndValue));
                        }
                        else
                        {
                            if (TravailEnCompression)
                            {
                                retour.Add(string.Format("\t{0} {1}", Project.Localizer["KreaPrintSynthPhas." + GetType().Name.ToString() + ".EffortMaximal", LocalizedGroup.Controls], EffortMaximal.DisplayUnitAndValue));
                            }
                            if (TravailEnTraction)
                            {
                                retour.Add(string.Format("\t{0} {1}", Project.Localizer["KreaPrintSynthPhas." + GetType().Name.ToString() + ".EffortMinimal", LocalizedGroup.Controls], EffortMinimal.DisplayUnitAndValue));
                            }
                        }
                    }
                    break;
            }



            #endregion


            return retour;
        }

        /// <summary>
        /// The old phasing line format has no line for this action, so there is nothing to read.
        /// </summary>
        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            throw new System.NotSupportedException(GetType().Name);
        }

        public override string GetLocalizedActionName()
        {
            // The name comes from the Enumerations group under a fixed key, whatever TypeLiaison
            // is.
            return Project.Localizer["EnumComboActionsAncragesEcran.AncrageLiaison", LocalizedGroup.Enumerations];
        }

        /// <summary>
        /// Only the two levels are shifted by refValue; stiffness, forces and prestress stay
        /// unchanged.
        /// </summary>
        public override void Transpose(double refValue)
        {
            NiveauAncrageEcran1.Transpose(refValue);
            NiveauAncrageEcran2.Transpose(refValue);
        }

        /// <summary>
        /// Tirant and Buton drive the working-mode and force-limit rules in CheckIntegrity and the
        /// limit lines printed by GetStringToPrint.
        /// </summary>
        public enum EnumTypeAncrageLiaison
        {
            Tirant,
            Buton
        }
    }
}
