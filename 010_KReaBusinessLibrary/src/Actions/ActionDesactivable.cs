using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace KReaBusinessLibrary.Actions
{
    /// <summary>
    /// Base for actions that can be activated, modified or deactivated in a later phase. The target
    /// is held by GUID so that the link survives XML serialization.
    /// </summary>
    public abstract class ActionDesactivable : KReaAction
    {

        private EnumActiverDesactiver _TypeActivation;
        public EnumActiverDesactiver TypeActivation
        {
            get
            {
                return _TypeActivation;
            }
            set
            {
                _TypeActivation = value;
                //Si l'action est "activée", alors elle ne cible pas une action appelante
                if (_TypeActivation == EnumActiverDesactiver.Activer)
                {
                    // Setting the activation type to Activer always clears the target, so an
                    // activated action never points to another action.
                    ActionCible = null;
                }
            }
        }

        public Guid GuidActionDesactive { get; set; }

        /// <summary>
        /// Action d'origine
        /// </summary>
        [XmlIgnore()]
        public ActionDesactivable ActionOriginelle
        {
            get
            {
                ActionDesactivable retour = ActionCible;

                //On fait "remonter la chaine" jusqu'à l'action dont le statut est "actif" 
                while ((retour != null) && (retour.TypeActivation != EnumActiverDesactiver.Activer))
                {
                    retour = retour.ActionCible;
                }

                return retour;
            }
        }

        /// <summary>
        /// Action "cible", donc désactivée ou modifiée
        /// </summary>
        [XmlIgnore()]
        public ActionDesactivable ActionCible
        {
            get
            {
                // Guid.Empty means no target. Otherwise the target is looked up again on every
                // access, and an action that is not deactivatable gives null.
                if (GuidActionDesactive == Guid.Empty)
                {
                    return null;
                }
                else
                {
                    KReaAction action = ParentPhase.ParentPhasage.GetActionInPhasageByGUID(GuidActionDesactive);
                    if (action is ActionDesactivable)
                    {
                        return (ActionDesactivable)action;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            set
            {
                if (value != null)
                {
                    GuidActionDesactive = value.Identifiant;
                }
                else
                {
                    GuidActionDesactive = Guid.Empty;
                }
            }
        }

        /// <summary>
        /// Action de "désactivation" (si existe)
        /// </summary>
        [XmlIgnore()]
        public ActionDesactivable ActionDesactivation
        {
            get
            {
                // Only an action with no target, which is an original, can have a deactivation;
                // for a modifying or deactivating action this is always null.
                if (GuidActionDesactive != Guid.Empty)
                {
                    return null;
                }
                else
                {
                    //On recherche dans les phases actions dont le type est égale au type de l'action
                    foreach (Phase phase in ParentPhase.ParentPhasage.Phases)
                    {
                        List<KReaAction> lstActions = phase.GetListeDesActionsDuType(TypeAction);
                        foreach (KReaAction action in lstActions)
                        {
                            if (action is ActionDesactivable)
                            {
                                ActionDesactivable actionCible = (ActionDesactivable)action;
                                // The first deactivate action in any phase whose GUID points to
                                // this action is the one returned.
                                if ((actionCible.TypeActivation == EnumActiverDesactiver.Desactiver) && (actionCible.GuidActionDesactive == Identifiant))
                                {
                                    //L'action désactivation pointe sur l'action courante
                                    return actionCible;
                                }
                            }
                        }
                    }
                    return null;
                }

            }
        }

        #region Constructor 

        protected ActionDesactivable()
            : base()
        {
            TypeActivation = EnumActiverDesactiver.Activer;
            GuidActionDesactive = Guid.Empty;
        }

        #endregion

        protected int GetNumeroActionInPhasage<T>() where T : ActionDesactivable
        {
            // Numbering is 1-based and follows phase order, then action order within each phase,
            // counting only activated actions of type T.
            int retour = 1;

            //On parcourt les phases
            foreach (Phase phase in ParentPhase.ParentPhasage.Phases)
            {
                //On parcourt les actions de la phase
                foreach (KReaAction ancrage in phase.Actions)
                {
                    //Si l'action est du type T ET son statut est "actif"
                    if ((ancrage is T) && (((T)ancrage).TypeActivation == EnumActiverDesactiver.Activer))
                    {
                        //Si l'ID de l'action contenue dans la liste des actions est le même que l'ID de l'action courante, alors le numéro de l'action est i
                        if (ancrage.Identifiant == Identifiant)
                        {
                            return retour;
                        }

                        retour++;
                    }
                }
            }
            // 0 means this action was not found as an activated T.
            return 0;
        }

    }
}
