/*
 * Models a rotational fixing action within a phasing: a level, a rotational stiffness, an initial
 * moment, and minimum and maximum moments, with clockwise and anticlockwise direction flags.
 * CheckIntegrity validates an activated fixing's level against the screen and lets a modifying one
 * inherit its level and moments from the original activated action. It then checks the stiffness,
 * settles the initial moment and sets the moment bounds from the direction flags and the
 * elastoplastic setting. Deactivating and modifying fixings must still point at an active fixing.
 * GetStringToPrint prints these members, and InitFromDataLineDescriptor fills the level and
 * stiffness from an old phasing line.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;

namespace KReaBusinessLibrary.Actions
{
    public class ActionEncastrement : ActionDesactivable
    {
        #region "Variables globales"

        /// <summary>
        /// Positions of the values on a fixing line of the old phasing format: level, then
        /// rotational stiffness.
        /// </summary>
        private enum TypeDataParam
        {
            /// <summary>
            /// The values are cast to int and passed as the index to oLine.ParametreValueConverted.
            /// </summary>
            Z = 2,
            Rot = 3
        }

        /// <summary>
        /// Public fields rather than properties; SensHoraire governs MomentMaximal and
        /// SensAntiHoraire governs MomentMinimal, and CheckIntegrity turns both on again if both
        /// are off.
        /// </summary>
        public bool SensHoraire, SensAntiHoraire;

        /// <summary>
        /// Set by CheckIntegrity once a non-zero or differing initial moment is entered; while
        /// true, a modifying fixing keeps its own MomentInitial instead of inheriting it or
        /// resetting it to 0.
        /// </summary>
        public bool ChangeMinitial;


        public Data NiveauApplication { get; set; }
        public Data RaideurRotation { get; set; }
        public Data MomentMinimal { get; set; }
        public Data MomentMaximal { get; set; }
        /// <summary>
        /// When false on a modifying fixing, CheckIntegrity copies this flag and both moment bounds
        /// from the original action; it is also forced to false when
        /// Configuration.ActivateElastoplasticParameters is off.
        /// </summary>
        public bool OptionElastoplastique { get; set; }
        public Data MomentInitial { get; set; }

        /// <summary>
        /// Numéro de l'action. 0 si non actif
        /// </summary>
        [XmlIgnore()]
        public override int NumeroAction
        {
            get
            {
                // Same scheme as for slabs: rank among activated ActionEncastrement across the
                // phases in order, the target's number otherwise, and 0 when neither applies.
                if (TypeActivation == EnumActiverDesactiver.Activer)
                {
                    return GetNumeroActionInPhasage<ActionEncastrement>() ;
                }
                else
                {
                    if (ActionCible != null)
                    {
                        return ActionCible.NumeroAction;
                    }
                }
                return 0;

            }
        }

        #endregion

        #region Constructeur
        /// <summary>
        /// Skips InitInfos, so the direction flags start false and the Data members unset until
        /// CheckIntegrity runs InitDataMembers and restores both flags to true.
        /// </summary>
        public ActionEncastrement() : base()
        {
        }
        public ActionEncastrement(Phase parentPhase)
            : base()
        {
            ParentPhase = parentPhase;

            InitInfos();
        }

        #endregion

        #region Méthodes
        /// <summary>
        /// Setting TypeActivation to Activer also clears ActionCible through the base setter, so
        /// calling this resets the fixing to an activated one with an elastic response in both
        /// directions.
        /// </summary>
        private void InitInfos()
        {
            TypeActivation = EnumActiverDesactiver.Activer;
            TypeAction = EnumActions.Encastrement;
            OptionElastoplastique = false;
            SensHoraire = true;
            SensAntiHoraire = true;

            ChangeMinitial = false;

            InitDataMembers();
        }

        /// <summary>
        /// Also run at the start of CheckIntegrity, so the checks do not depend on a constructor
        /// having set up the members.
        /// </summary>
        private void InitDataMembers()
        {
            NiveauApplication = DataHelper.GetInitializedData(NiveauApplication, "z", EnumDataType.DistanceCote, false);
            RaideurRotation = DataHelper.GetInitializedData(RaideurRotation, "Rr", EnumDataType.RaideurEnRotation, true);
            MomentMinimal = DataHelper.GetInitializedData(MomentMinimal, "Mmin", EnumDataType.Moment, true);
            MomentMaximal = DataHelper.GetInitializedData(MomentMaximal, "Mmax", EnumDataType.Moment, true);
            MomentInitial = DataHelper.GetInitializedData(MomentInitial, "Minit", EnumDataType.Moment, true);
        }

        /// <summary>
        /// Translation des côtes
        /// </summary>
        /// <param name="refValue"></param>
        public override void Transpose(double refValue)
        {
            // Only the application level is a level; the stiffness and moments are not shifted.
            NiveauApplication.Transpose(refValue);
        }

        /// <summary>
        /// Vérification de l'intégrité de l'objet "ActionEncastrement"
        /// </summary>
        /// <returns></returns>
        public override bool CheckIntegrity()
        {
            //On reset les erreur et warning de l'action
            InitDataMembers();
            ErrorMessages.Clear();

            // Deactivating fixings skip all value checks and go only through the target check
            // below.
            if ((TypeActivation == EnumActiverDesactiver.Activer) || (TypeActivation == EnumActiverDesactiver.Modifier))
            {
                Data checkedZ = null, checkedRr = null, checkedmin = null, checkedmax = null, checkedMinit = null;

                if (TypeActivation == EnumActiverDesactiver.Activer)
                {
                    checkedZ = DataHelper.CheckDataFormat(NiveauApplication, ErrorMessages);

                    //On vérifie que les paramètres respectent leurs domaines de validité. Puis on vérifie que les valeurs sont sur l'écran
                    if (!DataHelper.IsNullOrVoid(checkedZ))
                    {
                        NiveauApplication.CopyFrom(checkedZ);
                        // The level is checked once, against ParentDonneesProjet at this phase; a
                        // failure adds EncastrementPanel.ZHorsEcran.
                        if (!ParentPhase.ParentPhasage.ParentDonneesProjet.IsCoteOnEcran(checkedZ, ParentPhase.NumeroPhase, true, true))
                        {
                            AddError(NiveauApplication, "EncastrementPanel.ZHorsEcran");
                        }
                    }
                }
                else if ((ActionCible != null) && (ActionOriginelle != null))
                {
                    // ActionOriginelle walks up the chain of targets to the activated fixing, so a
                    // modification of a modification still inherits from the first definition; the
                    // cast throws if that action is not an ActionEncastrement.
                    ActionDesactivable action = ActionOriginelle;

                    NiveauApplication.CopyFrom(((ActionEncastrement)action).NiveauApplication);
                    //Si le flag de changement du minit est à false, on recopie le minit défini dans l'action à modifier
                    //Sinon, on veut conserver le minit saisi dans l'action modifier. LA Data est donc déjà remplie ici

                    if (!ChangeMinitial)
                    {
                        MomentInitial.CopyFrom(((ActionEncastrement)action).MomentInitial);
                    }

                    if (!OptionElastoplastique)
                    {
                        OptionElastoplastique = ((ActionEncastrement)action).OptionElastoplastique;
                        MomentMinimal.CopyFrom(((ActionEncastrement)action).MomentMinimal);
                        MomentMaximal.CopyFrom(((ActionEncastrement)action).MomentMaximal);
                    }


                }

                // Format checks run after any inheritance above, so inherited moments are checked
                // as well.
                checkedRr = DataHelper.CheckDataFormat(RaideurRotation, ErrorMessages);
                checkedmin = DataHelper.CheckDataFormat(MomentMinimal, ErrorMessages);
                checkedmax = DataHelper.CheckDataFormat(MomentMaximal, ErrorMessages);
                checkedMinit = DataHelper.CheckDataFormat(MomentInitial, ErrorMessages);

                // A fixing with neither direction enabled is treated as working in both.
                if ((!SensHoraire) && (!SensAntiHoraire))
                {
                    SensHoraire = true;
                    SensAntiHoraire = true;
                }

                #region Tests sur le minit

                if (!DataHelper.IsNullOrVoid(checkedRr))
                {
                    RaideurRotation.CopyFrom(checkedRr);

                    // A zero or negative stiffness is reported; the value stays copied in.
                    if (checkedRr.Value <= 0)
                    {
                        AddError(RaideurRotation, "EncastrementPanel.RrInfZero");
                    }
                }
                // In PelviRen the initial moment is always forced to 0, and any value entered or
                // inherited is discarded.
                if (Configuration.ProgramName == Configuration.EnumProgram.PelviRen) // Pas de moment initial pour PelviRen
                {
                    MomentInitial.Value = 0;
                }
                else if (!DataHelper.IsNullOrVoid(checkedMinit))
                {
                    //On vérifie ici qu'il y a eu changement du moment initial par l'utilisateur. Si le moment initial saisi est différent, il y a eu changement
                    if ((checkedMinit.Value != 0) || ((ActionCible != null) && (checkedMinit.Value != ((ActionEncastrement)ActionCible).MomentInitial.Value)))
                    {
                        ChangeMinitial = true;
                        MomentInitial.CopyFrom(checkedMinit);
                    }
                }
                else
                {
                    //Si le flag de changement du minit est à false et que la data est nulle, on la réinitialise à 0
                    if (!ChangeMinitial)
                    {
                        MomentInitial.Value = 0;
                    }
                }
                #endregion

                #region Tests sur les moments
                // The elastoplastic option survives only when
                // Configuration.ActivateElastoplasticParameters is on; otherwise the bounds below
                // become elastic.
                if (!Configuration.ActivateElastoplasticParameters)
                {
                    OptionElastoplastique = false;
                }
                if (!OptionElastoplastique)
                {
                    // Elastic case: each enabled direction gets the base-class elastic limit and a
                    // disabled one gets 0, e.g. clockwise only gives Mmax at
                    // COMPORTEMENT_ELASTIQUE_MAX_VALUE and Mmin at 0.
                    if (SensAntiHoraire)
                    {
                        MomentMinimal.Value = COMPORTEMENT_ELASTIQUE_MIN_VALUE;
                    }
                    else
                    {
                        MomentMinimal.Value = 0;
                    }
                    if (SensHoraire)
                    {
                        MomentMaximal.Value = COMPORTEMENT_ELASTIQUE_MAX_VALUE;
                    }
                    else
                    {
                        MomentMaximal.Value = 0;
                    }
                }
                else
                {
                    // Elastoplastic case: an enabled direction takes its checked entry and keeps
                    // the member's current value when the entry is empty or invalid.
                    if (SensAntiHoraire)
                    {
                        if (!DataHelper.IsNullOrVoid(checkedmin))
                        {
                            MomentMinimal.CopyFrom(checkedmin);
                        }
                    }
                    else
                    {
                        MomentMinimal.Value = 0;
                    }
                    if (SensHoraire)
                    {
                        if (!DataHelper.IsNullOrVoid(checkedmax))
                        {
                            MomentMaximal.CopyFrom(checkedmax);
                        }
                    }
                    else
                    {
                        MomentMaximal.Value = 0;
                    }
                }

                #endregion
            }


            if (TypeActivation != EnumActiverDesactiver.Activer)
            {

                #region Gestion de la présensé d'al'action appelante

                // Deactivating and modifying fixings must target a fixing still active at this
                // phase; a target no longer listed is cleared to Guid.Empty through the
                // ActionCible setter, and a missing target is reported as
                // EncastrementPanel.AucuneSelection.
                List<KReaAction> lstActionsEncastrements = ParentPhase.ParentPhasage.GetActionsActivesAtPhase(EnumActions.Encastrement, ParentPhase, ParentPhase.ParentPhasage, true, this);

                //Si l'action appelée originelle n'est plus dans la liste des actions encastrement actives, on la desélectionne
                if ((ActionCible != null) && (!SearchActionInListDesactivableByGuid(lstActionsEncastrements, ActionCible.Identifiant)))
                {
                    ActionCible = null;
                }
                //Si il n'y a pas d'action à modifier ou "désactiver"
                if (ActionCible == null)
                {
                    AddError(null, "EncastrementPanel.AucuneSelection");
                }

                #endregion
            }

            return !HasError;
        }

        public override List<string> GetStringToPrint(bool forElu)
        {
            List<string> retour = new List<string>();
            // Each case opens with a header from the class name and TypeActivation, e.g. the key
            // KreaPrintSynthPhas.ActionEncastrement.Modifier, followed by the action number.
            switch (TypeActivation)
            {
                case EnumActiverDesactiver.Activer:

                    retour.Add(string.Format("{0} n°{1}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.{1}", GetType().Name.ToString(), TypeActivation), LocalizedGroup.Controls], NumeroAction));

                    retour.Add(string.Format("\t{0} {1}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.NiveauApplication", GetType().Name.ToString()), LocalizedGroup.Controls], NiveauApplication.DisplayUnitAndValue));
                    retour.Add(string.Format("\t{0} {1}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.RaideurRotation", GetType().Name.ToString()), LocalizedGroup.Controls], RaideurRotation.DisplayUnitAndValue));
                    retour.Add(string.Format("\t{0} {1}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.MomentInitial", GetType().Name.ToString()), LocalizedGroup.Controls], MomentInitial.DisplayUnitAndValue));

                    // Moment bounds are printed only with the elastoplastic option, and for an
                    // activated fixing only for the enabled directions.
                    if (OptionElastoplastique)
                    {
                        if (SensHoraire)
                        {
                            retour.Add(string.Format("\t{0} {1}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.MomentMaximal", GetType().Name.ToString()), LocalizedGroup.Controls], MomentMaximal.DisplayUnitAndValue));
                        }
                        if (SensAntiHoraire)
                        {
                            retour.Add(string.Format("\t{0} {1}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.MomentMinimal", GetType().Name.ToString()), LocalizedGroup.Controls], MomentMinimal.DisplayUnitAndValue));
                        }
                    }

                    break;
                case EnumActiverDesactiver.Desactiver:

                    retour.Add(string.Format("{0} n°{1}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.{1}", GetType().Name.ToString(), TypeActivation), LocalizedGroup.Controls], NumeroAction));

                    break;
                case EnumActiverDesactiver.Modifier:

                    retour.Add(string.Format("{0} n°{1}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.{1}", GetType().Name.ToString(), TypeActivation), LocalizedGroup.Controls], NumeroAction));

                    retour.Add(string.Format("\t{0} {1}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.RaideurRotation", GetType().Name.ToString()), LocalizedGroup.Controls], RaideurRotation.DisplayUnitAndValue));
                    //On conserve le moment initial du chaînage s'il y a désactivation d'une action en "Modifier"
                    retour.Add(string.Format("\t{0} {1}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.MomentInitial", GetType().Name.ToString()), LocalizedGroup.Controls], MomentInitial.DisplayUnitAndValue));

                    // A modifying fixing prints both bounds whenever the option is on, whatever
                    // the direction flags.
                    if (OptionElastoplastique)
                    {
                        retour.Add(string.Format("\t{0} {1}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.MomentMaximal", GetType().Name.ToString()), LocalizedGroup.Controls], MomentMaximal.DisplayUnitAndValue));

                        retour.Add(string.Format("\t{0} {1}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.MomentMinimal", GetType().Name.ToString()), LocalizedGroup.Controls], MomentMinimal.DisplayUnitAndValue));
                    }

                    break;
            }

            return retour;
        }

        /// <summary>
        ///  possibilité d'initialiser à partir de données de résultats (quantitatif seulement)
        /// </summary>
        /// <param name="oLine"></param>
        /// <returns></returns>
        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            // InitInfos comes first, so the fixing is reset to an activated action with default
            // flags before the two values are written; the other members keep their initial
            // values.
            InitInfos();

            // Each raw value is converted by ParametreValueConverted according to the EnumDataType
            // passed with it.
            NiveauApplication.Value = oLine.ParametreValueConverted((int)TypeDataParam.Z, EnumDataType.DistanceCote);
            // Stiffness is converted as RaideurEnRotation, which is the type the
            // member was created with.
            RaideurRotation.Value = oLine.ParametreValueConverted((int)TypeDataParam.Rot, EnumDataType.RaideurEnRotation);
        }

        #endregion

        public override string GetLocalizedActionName()
        {
            // The key is EnumComboActionsAncragesEcran.Encastrement in the Enumerations group.
            return Project.Localizer["EnumComboActionsAncragesEcran." + EnumActions.Encastrement, LocalizedGroup.Enumerations];
        }
    }
}
