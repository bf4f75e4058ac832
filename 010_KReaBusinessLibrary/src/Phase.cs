using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using KReaBusinessLibrary.Actions;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;
using KReaBusinessLibrary.Resultats;
using KReaBusinessLibrary.DonneesInitiales;

namespace KReaBusinessLibrary
{
    /// <summary>
    /// Cette classe décrit une phase, ensemble d'actions à appliquer au sol et à l'ouvrage dès qu'un événement se produit (travaux, mise en tension...)
    /// </summary>
    public class Phase : ITransposable
    {
        private string _NomPhaseSaisi;
        private EnumNaturePhase _NaturePhase;
        private bool _EcranConsole;
        private bool _EstDynamique;
        private bool _Enveloppe;
        private string _Commentaire;

        #region Propriétés
        /// <summary>
        /// Retourne la phasage ayant créé la phase
        /// </summary>
        [XmlIgnore]
        public Phasage ParentPhasage { get; set; }
        /// <summary>
        /// Retourne la phase précédente dans le phasage
        /// </summary>
        [XmlIgnore]
        public Phase PreviousPhase
        {
            // Returns null for the first phase, and also when this phase is not in the parent
            // phasing. Throws if ParentPhasage is null.
            get
            {
                Phase r = null;
                foreach (Phase p in ParentPhasage.Phases)
                {
                    if (p == this) return r;
                    r = p;
                }
                return null;
            }
        }
        [XmlIgnore]
        public Phase PhaseMere
        {
            // Skips back over dynamic phases to the nearest non-dynamic one. A null previous phase
            // throws.
            get
            {
                Phase prev = PreviousPhase;
                if (prev.EstDynamique) return prev.PhaseMere;
                return prev;
            }
        }
        /// <summary>
        /// Retourne le nom de la phase à afficher
        /// </summary>
        [XmlIgnore]
        public string NomPhase
        {
            get
            {
                if (NomPhaseSaisi == null) return NomAutomatiquePhase;
                return NomPhaseSaisi;
            }
        }
        /// <summary>
        /// Retourne le nom de la phase pour affichage dans un onglet
        /// Format PAA (P pour phase, A le numéro d'ordre)
        /// </summary>
        [XmlIgnore]
        public string NomPhasePourOnglet
        {
            get
            {
                int num = NumeroPhase;
                return string.Format("P{0}", num.ToString("00"));
            }
        }
        /// <summary>
        /// Retourne le nom de la phase donné automatiquement par KReA
        /// </summary>
        [XmlIgnore]
        public string NomAutomatiquePhase
        {
            get
            {
                int num = NumeroPhase;
                if (num == 0)
                    return Project.Localizer["MainForm.Control.lblPhaseInitiale", LocalizedGroup.Controls];
                return string.Format("{0} {1}", Project.Localizer["CommonMessages.Phase", LocalizedGroup.Messages], num);
            }
        }
        /// <summary>
        /// Nom saisie par l'utilisateur
        /// </summary>
        public string NomPhaseSaisi
        {
            get { return _NomPhaseSaisi; }
            set
            {
                // Entering a name equal to the automatic one stores null, so the name keeps
                // following the phase number after reordering.
                if (value != NomAutomatiquePhase)
                    _NomPhaseSaisi = value;
                else
                    _NomPhaseSaisi = null;
                FireProjectUpdatedEvent();
            }
        }
        /// <summary>
        /// Côté de la fouille la plus sollicitée (celle où le niveau le plus bas est atteint)
        /// </summary>
        /// <returns>la valeur du côté de fouille le plus sollicité</returns>
        internal KReaAction.EnumCoteParoi GetCoteFouille()
        {
            Data niveauDroite = null;
            Data niveauGauche = null;

            // Compares the ground levels on both sides at this phase. Right is returned when the
            // right level is below the left one; otherwise Left, ties included.
            niveauDroite = ParentPhasage.ParentDonneesProjet.GetNiveauSolToit(KReaAction.EnumCoteParoi.Droite, NumeroPhase, true, true, false);
            niveauGauche = ParentPhasage.ParentDonneesProjet.GetNiveauSolToit(KReaAction.EnumCoteParoi.Gauche, NumeroPhase, true, true, false);

            KReaAction.EnumCoteParoi retour;
            if (Project.Point1EstEnDessousDePoint2(niveauDroite, niveauGauche)) retour = KReaAction.EnumCoteParoi.Droite;
            else retour = KReaAction.EnumCoteParoi.Gauche;
            return retour;
        }
        #endregion Propriétés

        #region Identifiants et numéro
        /// <summary>
        /// Guid identifiant de manière unique la phase
        /// </summary>
        public Guid Identifiant { get; set; }
        /// <summary>
        /// Numéro de la phase dans le phasage (commence à 0)
        /// </summary>
        [XmlIgnore()]
        public int NumeroPhase
        {
            get
            {
                // Matches with Equals and returns -1 when there is no parent or the phase is not
                // found.
                int num = 0;
                if (ParentPhasage != null)
                    foreach (Phase ph in ParentPhasage.Phases)
                    {
                        if (ph.Equals(this)) return num;
                        num++;
                    }
                return -1;
            }
        }
        #endregion

        #region Flags
        /// <summary>
        /// Nature de la phase: provisoire (phase situé entre la phase initiale et la phase durable) ou durable (phase ayant une influence définitive sur le comportement de l'ouvrage)
        /// </summary>
        public EnumNaturePhase NaturePhase
        {
            get { return _NaturePhase; }
            set
            {
                if (_NaturePhase != value)
                {
                    _NaturePhase = value;
                    FireProjectUpdatedEvent();
                }
            }
        }
        /// <summary>
        /// Flag indiquant si on applique cette phase sur l'écran à la console ou non
        /// </summary>
        public bool EcranConsole
        {
            get { return _EcranConsole; }
            set
            {
                if (_EcranConsole != value)
                {
                    _EcranConsole = value;
                    FireProjectUpdatedEvent();
                }
            }
        }
        /// <summary>
        /// Flah indiquant si la phase est dynamique(c.a.d. doit-elle intégrer des combinaisons sismiques?) ou non
        /// </summary>
        public bool EstDynamique
        {
            get { return _EstDynamique; }
            set
            {
                if (_EstDynamique != value)
                {
                    _EstDynamique = value;
                    FireProjectUpdatedEvent();
                }
            }
        }
        /// <summary>
        /// Flag indiquant si on peut définir la phase comme étant dynamique ou non
        /// </summary>
        public bool CanSetDynamique
        {
            // A phase can become dynamic only when it is not the initial phase and holds nothing
            // but automatic actions (seismic, MEL, MISS).
            get
            {
                List<KReaAction> tmpActions = new List<KReaAction>(Actions);
                tmpActions.RemoveAll(n => n.TypeAction == KReaAction.EnumActions.Seisme);
                tmpActions.RemoveAll(n => n.TypeAction == KReaAction.EnumActions.CoefficientMEL);
                tmpActions.RemoveAll(n => n.TypeAction == KReaAction.EnumActions.OptionsKranz);
                return NumeroPhase != 0 && tmpActions.Count == 0;
            }
        }
        /// <summary>
        /// Flag indiquant si on doit afficher l'écran ancré
        /// </summary>
        [XmlIgnore]
        public bool EcranAncre
        {
            // The wall counts as anchored if any support type exists from the initial phase up to
            // this one, or if a tie-back or anchor link qualifies.
            get
            {
                bool retour = ExisteActionDuTypeDansPhasage(KReaAction.EnumActions.Buton);
                if (retour == false)
                    retour = ExisteActionDuTypeDansPhasage(KReaAction.EnumActions.AncrageLiaison);
                if (retour == false)
                    retour = ExisteActionDuTypeDansPhasage(KReaAction.EnumActions.Dalle);
                if (retour == false)
                    retour = ExisteActionDuTypeDansPhasage(KReaAction.EnumActions.AppuiSurfacique);
                if (retour == false)
                    retour = ExisteActionDuTypeDansPhasage(KReaAction.EnumActions.Lierne);
                if (retour == false)
                    retour = ExisteActionDuTypeDansPhasage(KReaAction.EnumActions.Encastrement);
                if (retour == false)
                    retour = CheckAncrageEcranWithTirant();
                return retour;
            }
        }
        /// <summary>
        /// For anchor links and slabs the search runs in the first project's phasing at this
        /// phase's index, not in this phasing; a negative index returns false.
        /// </summary>
        private bool ExisteActionDuTypeDansPhasage(KReaAction.EnumActions typeAction)
        {
            bool retour;
            if (typeAction == KReaAction.EnumActions.AncrageLiaison || typeAction == KReaAction.EnumActions.Dalle)
            {
                int IndexPhase = this.ParentPhasage.Phases.IndexOf(this);
                if (IndexPhase >= 0)
                {
                    Project ParentProject = this.ParentPhasage.ParentDonneesProjet.ParentProject;
                    List<KReaAction> ListActions = ParentProject.DonneesProjet1.Phasage.GetActionsFromInitialPhaseToPhase(typeAction, ParentProject.DonneesProjet1.Phasage.Phases[IndexPhase], ParentProject.DonneesProjet1.Phasage, true, true, true, null, false);
                    retour = ListActions != null && ListActions.Count > 0;
                }
                else return false;
            }
            else
            {
                List<KReaAction> ListActions = this.ParentPhasage.GetActionsFromInitialPhaseToPhase(typeAction, this, this.ParentPhasage, true, true, true, null, false);
                retour = ListActions != null && ListActions.Count > 0;
            }
            return retour;
        }

        /// <summary>
        /// Flag indiquant si on peut changer l'état de l'écran à la console ou non
        /// </summary>
        [XmlIgnore]
        public bool CanSetEcranConsole
        {
            // The initial phase and anchored walls cannot be switched to cantilever.
            get { return NumeroPhase != 0 && EcranAncre == false; }
        }
        /// <summary>
        /// Flag indiquant si on associe la phase à une enveloppe ou non
        /// </summary>
        public bool Enveloppe
        {
            get { return _Enveloppe; }
            set
            {
                if (_Enveloppe != value)
                {
                    _Enveloppe = value;
                    FireProjectUpdatedEvent();
                }
            }
        }
        /// <summary>
        /// Retourne true si la phase est située entre la phase initiale et la dernière phase (exclues)
        /// </summary>
        [XmlIgnore]
        public bool CanSetEnveloppe
        {
            // Example: with 5 phases, only phases 2 and 3 may be set as an envelope.
            get { return NumeroPhase > 1 && NumeroPhase < ParentPhasage.Phases.Count - 1; }
        }
        /// <summary>
        /// Commentaire de la phase
        /// </summary>
        public string Commentaire
        {
            get { return _Commentaire; }
            set
            {
                if (_Commentaire != value)
                {
                    _Commentaire = value;
                    FireProjectUpdatedEvent();
                }
            }
        }
        #endregion Flags

        #region Actions de la phase
        /// <summary>
        /// Permet d'accéder aux actions de la phase
        /// </summary>
        public List<KReaAction> Actions { get; set; }
        #endregion Actions de la phase

        #region Erreurs et vérification d'intégrité
        /// <summary>
        /// Renvoi la liste des erreurs de la phase
        /// </summary>
        /// <returns>une liste de chaînes de caractères contenant les erreurs</returns>
        [XmlIgnore]
        public ErrorMessages ErrorMessages
        {
            get
            {
                ErrorMessages retour = new ErrorMessages();
                if (ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
                {
                    // In a double-wall project the phase is empty only when the phase at the same
                    // index is empty in both walls, so both phasings must hold as many phases as
                    // this one.
                    if (ParentPhasage.ParentDonneesProjet.ParentProject.DonneesProjet1.Phasage.Phases[NumeroPhase].IsEmptyOrWithOnlyStressLessAnchors()
                        && ParentPhasage.ParentDonneesProjet.ParentProject.DonneesProjet2.Phasage.Phases[NumeroPhase].IsEmptyOrWithOnlyStressLessAnchors())
                        retour.Add((Project.Localizer["MainForm.ErrorPhaseIsEmptyOrWithOnlyStressLessAnchors", LocalizedGroup.Erreurs]));
                }
                else
                {
                    if (IsEmptyOrWithOnlyStressLessAnchors()) retour.Add((Project.Localizer["MainForm.ErrorPhaseIsEmptyOrWithOnlyStressLessAnchors", LocalizedGroup.Erreurs]));
                }
                foreach (KReaAction act in Actions)
                {
                    if (act.HasError)
                    {
                        foreach (string error in act.ErrorMessages)
                        {
                            retour.Add(string.Format("{0}: {1}", act.GetLocalizedActionName(), Project.Localizer[error, LocalizedGroup.Erreurs]));
                        }
                    }
                }
                return retour;
            }
        }
        /// <summary>
        /// Flag indiquant si la phase contient des erreurs
        /// </summary>
        [XmlIgnore]
        public bool HasError
        {
            get
            {
                // ErrorMessages already includes every action error, so the loop below never
                // changes the answer once this test has passed.
                if (ErrorMessages.HasError) return true;
                bool retour = false;
                foreach (KReaAction act in Actions)
                {
                    if (act.HasError)
                    {
                        retour = true;
                        break;
                    }
                }
                return retour;
            }
        }
        public bool HasResults(bool ELU)
        {
            // When limit-state results are requested and the project has them, both result sets
            // must be non-empty.
            if (ELU && ParentPhasage.ParentDonneesProjet.ParentProject.HasEluResults) return ResultatsELS != null && ResultatsELS.LignesResultats.Count > 0
                    && ResultatsELU != null && ResultatsELU.LignesResultats.Count > 0;
            else return ResultatsELS != null && ResultatsELS.LignesResultats.Count > 0;
        }
        #endregion Erreurs et vérification d'intégrité

        #region Résultats des calculs
        
        [XmlIgnore]
        public ResultatsELS ResultatsELS { get; set; }
        [XmlIgnore]
        public ResultatsELU ResultatsELU { get; set; }
        #endregion Résultats des calculs

        #region Méthodes publiques
        //Constructeur
        private Phase()
        {
            Identifiant = Guid.NewGuid();
            _NomPhaseSaisi = null;
            _NaturePhase = EnumNaturePhase.Provisoire;
            _EcranConsole = false;
            _Commentaire = string.Empty;
            Actions = new List<KReaAction>();
            _Enveloppe = false;
            ResultatsELS = null;
            ResultatsELU = null;
        }

        public Phase(Phasage parentPhasage)
            : this()
        {
            ParentPhasage = parentPhasage;
            // A new phase starts as cantilever unless the wall is already anchored or the
            // enclosure is cylindrical. The anchored check needs ParentPhasage, so it is set
            // first.
            if (EcranAncre == false && ParentPhasage.ParentDonneesProjet.ProprietesEcran.EnceinteCylindrique == false)
                _EcranConsole = true;
        }

        /// <summary>
        /// Retourne la liste des actions de la phase d'un certain type
        /// </summary>
        /// <param name="typeAction">le type des actions voulues</param>
        /// <param name="avantAction">si non null seules les actions avant celle-ci sont retournées</param>
        /// <returns>une liste d'actions</returns>
        public List<KReaAction> GetListeDesActionsDuType(KReaAction.EnumActions typeAction, KReaAction avantAction = null)
        {
            List<KReaAction> retour = new List<KReaAction>();
            foreach (KReaAction n in Actions)
            {

                // Stops at the given action and excludes it; if that action is absent, the whole
                // list is scanned.
                if (avantAction != null && (avantAction.Identifiant == n.Identifiant)) break;

                if (n.TypeAction == typeAction)
                {
                    retour.Add(n);
                }
            }
            return retour;
        }
        /// <summary>
        /// Indique si la phase contient une action du type voulu
        /// </summary>
        /// <param name="typeAction">le type d'action à rechercher</param>
        /// <returns>true si au moins une action est présente, false sinon</returns>
        public bool ExisteAction(KReaAction.EnumActions typeAction)
        {
            foreach (KReaAction n in Actions)
            {
                if (n.TypeAction == typeAction) return true;
            }

            return false;
        }
        public bool ExisteAction(KReaAction.EnumActions typeAction, KReaAction.EnumCoteParoi coteParoi, KReaAction exceptAction = null)
        {

            foreach (KReaAction n in Actions)
            {
                if (exceptAction != null && exceptAction.Identifiant == n.Identifiant)
                    continue;

                if (n.TypeAction == typeAction && n.CoteApplication == coteParoi)
                {

                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Retourne l'action précédente dans la liste des actions de la phase
        /// </summary>
        /// <param name="action">l'action actuelle dans la phase</param>
        /// <returns>l'action précédente ou null</returns>
        public KReaAction GetActionBefore(KReaAction action)
        {
            KReaAction retour = null;
            foreach (KReaAction n in Actions)
            {
                if (n.Identifiant == action.Identifiant) return retour;
                retour = n;
            }
            return null;
        }
        /// <summary>
        /// Retourne l'action MEL de la phase
        /// </summary>
        /// <returns>l'action MEL de la phase s'il elle y en a, null sinon</returns>
        public ActionCoefficientMEL GetActionMEL()
        {
            ActionCoefficientMEL retour = null;
            if (EcranConsole && ExisteAction(KReaAction.EnumActions.CoefficientMEL))
                retour = (ActionCoefficientMEL)GetListeDesActionsDuType(KReaAction.EnumActions.CoefficientMEL)[0];
            return retour;
        }
        /// <summary>
        /// Retourne l'action MISS de la phase
        /// </summary>
        /// <returns>l'action MISS de la phase</returns>
        public ActionOptionKranz GetActionMISS()
        {
            ActionOptionKranz retour = null;
            if (!EcranConsole && ExisteAction(KReaAction.EnumActions.OptionsKranz))
                retour = (ActionOptionKranz)GetListeDesActionsDuType(KReaAction.EnumActions.OptionsKranz)[0];
            return retour;
        }
        /// <summary>
        /// Retourne l'action suivante dans la liste des actions de la phase
        /// </summary>
        /// <param name="action">l'action actuelle dans la phase</param>
        /// <returns>l'action suivante ou null</returns>
        public KReaAction GetActionAfter(KReaAction action)
        {
            Boolean found = false;
            foreach (KReaAction n in Actions)
            {
                if (found) return n;
                if (n.Identifiant == action.Identifiant)
                    found = true;
            }
            return null;
        }
        /// <summary>
        /// Retourne l'index d'une action dans la phase
        /// </summary>
        /// <param name="guid">le guid avec lequel on recherche l'action</param>
        /// <returns></returns>
        public int GetActionIndexByGUID(Guid guid)
        {
            int count = 0;
            foreach (KReaAction n in Actions)
            {
                if (n.Identifiant == guid) return count;
                count++;
            }
            return -1;
        }
        #endregion Méthodes publiques

        #region Méthodes privées

        /// <summary>
        /// Vérifie s'il y a une action qui modifie la poussée dans la phase
        /// </summary>
        /// <returns>true s'il y a une action, false sinon</returns>
        private bool IsEmptyOrWithOnlyStressLessAnchors()
        {
            // A cantilever phase that is allowed to be cantilever always counts as having effect,
            // so it is never reported as empty; the initial phase is never reported either.
            if (CanSetEcranConsole && EcranConsole) return false;
            if (NumeroPhase == 0) return false;
            //on vérifie s'il reste des actions dans la phase autre que précontrainte nulle d'un ancrage ou d'une liaison
            bool atLeastOneActionOfInterest = false;
            // The loop stops at the first action that changes the loading. Over-excavation options
            // count only when one side is non-zero, and seismic actions always count.
            foreach (KReaAction act in Actions)
            {
                if (act.TypeAction == KReaAction.EnumActions.OptionsKranz)
                {
                    ActionOptionKranz currentAction = (ActionOptionKranz)act;
                    if (currentAction.SurExcavationGauche.Value == 0 && currentAction.SurExcavationDroite.Value == 0) continue;
                    atLeastOneActionOfInterest = true;
                    break;
                }
                else if (act.TypeAction == KReaAction.EnumActions.CoefficientMEL)
                {
                    ActionCoefficientMEL currentAction = (ActionCoefficientMEL)act;
                    if (currentAction.SurExcavationGauche.Value == 0 && currentAction.SurExcavationDroite.Value == 0) continue;
                    atLeastOneActionOfInterest = true;
                    break;
                }
                else if (act.TypeAction == KReaAction.EnumActions.Seisme)
                {
                    atLeastOneActionOfInterest = true;
                    break;
                }
                else if (act.TypeAction != KReaAction.EnumActions.Tirant && act.TypeAction != KReaAction.EnumActions.Buton && act.TypeAction != KReaAction.EnumActions.AncrageLiaison
                    && act.TypeAction != KReaAction.EnumActions.Dalle && act.TypeAction != KReaAction.EnumActions.Encastrement && act.TypeAction != KReaAction.EnumActions.Lierne && act.TypeAction != KReaAction.EnumActions.AppuiSurfacique)
                {
                    atLeastOneActionOfInterest = true;
                    break;
                }
                else if (((ActionDesactivable)act).TypeActivation == KReaAction.EnumActiverDesactiver.Modifier || ((ActionDesactivable)act).TypeActivation == KReaAction.EnumActiverDesactiver.Desactiver)
                {
                    atLeastOneActionOfInterest = true;
                    break;
                }
                else if (((ActionDesactivable)act).TypeActivation == KReaAction.EnumActiverDesactiver.Activer)
                {
                    // An activated support counts only when it is given a non-zero prestress or
                    // initial moment. Every type except the tie-back also needs its change flag
                    // set, so a tie-back with non-zero prestress counts even without one.
                    if (act.TypeAction == KReaAction.EnumActions.Tirant)
                    {
                        if (((ActionTirant)act).TypeActivation == KReaAction.EnumActiverDesactiver.Activer && ((ActionTirant)act).Precontrainte.Value != 0)
                        {
                            atLeastOneActionOfInterest = true;
                            break;
                        }
                    }
                    else if (act.TypeAction == KReaAction.EnumActions.Buton)
                    {
                        if (((ActionButon)act).TypeActivation == KReaAction.EnumActiverDesactiver.Activer && ((ActionButon)act).Precontrainte.Value != 0 && ((ActionButon)act).ChangePrecontrainte)
                        {
                            atLeastOneActionOfInterest = true;
                            break;
                        }
                    }
                    else if (act.TypeAction == KReaAction.EnumActions.AncrageLiaison)
                    {
                        if (((ActionAncrageLiaison)act).TypeActivation == KReaAction.EnumActiverDesactiver.Activer && ((ActionAncrageLiaison)act).Precontrainte.Value != 0 && ((ActionAncrageLiaison)act).ChangePrecontrainte)
                        {
                            atLeastOneActionOfInterest = true;
                            break;
                        }
                    }
                    else if (act.TypeAction == KReaAction.EnumActions.Dalle)
                    {
                        if (((ActionDalle)act).TypeActivation == KReaAction.EnumActiverDesactiver.Activer && ((ActionDalle)act).PrecontrainteSurfacique.Value != 0 && ((ActionDalle)act).ChangePrecontrainte)
                        {
                            atLeastOneActionOfInterest = true;
                            break;
                        }
                    }
                    else if (act.TypeAction == KReaAction.EnumActions.Encastrement)
                    {
                        if (((ActionEncastrement)act).TypeActivation == KReaAction.EnumActiverDesactiver.Activer && ((ActionEncastrement)act).MomentInitial.Value != 0 && ((ActionEncastrement)act).ChangeMinitial)
                        {
                            atLeastOneActionOfInterest = true;
                            break;
                        }
                    }
                    else if (act.TypeAction == KReaAction.EnumActions.Lierne)
                    {
                        if (((ActionLierne)act).TypeActivation == KReaAction.EnumActiverDesactiver.Activer && ((ActionLierne)act).Precontrainte.Value != 0 && ((ActionLierne)act).ChangePrecontrainte)
                        {
                            atLeastOneActionOfInterest = true;
                            break;
                        }
                    }
                    else if (act.TypeAction == KReaAction.EnumActions.AppuiSurfacique)
                    {
                        if (((ActionAppuiSurfacique)act).TypeActivation == KReaAction.EnumActiverDesactiver.Activer && ((ActionAppuiSurfacique)act).Precontrainte.Value != 0 && ((ActionAppuiSurfacique)act).ChangePrecontrainte)
                        {
                            atLeastOneActionOfInterest = true;
                            break;
                        }
                    }
                }
            }

            // Returns true when no action of interest was found, including when the list is empty.
            return atLeastOneActionOfInterest == false;
        }
        /// <summary>
        /// Vérifie l'intégrité de la phase: les actions qu'elle contient
        /// </summary>
        /// <returns></returns>
        public bool CheckIntegrity()
        {
            bool retour = true;
            if (ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
            {
                // Same double-wall rule as the error list: both walls must be empty at this index
                // for the phase to fail.
                if (ParentPhasage.ParentDonneesProjet.ParentProject.DonneesProjet1.Phasage.Phases[NumeroPhase].IsEmptyOrWithOnlyStressLessAnchors()
                    && ParentPhasage.ParentDonneesProjet.ParentProject.DonneesProjet2.Phasage.Phases[NumeroPhase].IsEmptyOrWithOnlyStressLessAnchors())
                    retour = false;
            }
            else
            {
                if (IsEmptyOrWithOnlyStressLessAnchors()) retour = false;
            }
            foreach (KReaAction n in Actions)
            {
                if (!n.CheckIntegrity()) retour = false;
            }
            // Runs after every action has been checked, even when the phase already failed.
            ParentPhasage.ParentDonneesProjet.ParentProject.UpdateProjectForIntegrity();
            return retour;
        }
        /// <summary>
        /// Checke s'il y a bien un remblai/excavation de part et d'autre (étape obligatoire)
        /// </summary>
        /// <returns></returns>
        public bool CheckExistRemblaiExcavationOnBothSide()
        {
            List<KReaAction> lstRemblai = GetListeDesActionsDuType(KReaAction.EnumActions.Remblaiement);
            List<KReaAction> lst = GetListeDesActionsDuType(KReaAction.EnumActions.ExcavationEau);
            // Without any fill or excavation action neither side is covered.
            if (lstRemblai.Count + lst.Count == 0) return false;

            bool leftSide = ExisteAction(KReaAction.EnumActions.Remblaiement, KReaAction.EnumCoteParoi.Gauche) || ExisteAction(KReaAction.EnumActions.ExcavationEau, KReaAction.EnumCoteParoi.Gauche);
            bool rightSide = ExisteAction(KReaAction.EnumActions.Remblaiement, KReaAction.EnumCoteParoi.Droite) || ExisteAction(KReaAction.EnumActions.ExcavationEau, KReaAction.EnumCoteParoi.Droite);
            return leftSide && rightSide;
        }
        /// <summary>
        /// Méthode vérifiant si au moins un tirant est présent, sinon l'écran ancré est inutile
        /// </summary>
        /// <returns></returns>
        public bool CheckAncrageEcranWithTirant()
        {
            // A tie-back from an earlier phase anchors the wall whatever its prestress. A tie-back
            // from this phase anchors it only with a valid non-zero prestress. When no tie-back
            // exists the method returns false before anchor links are checked.
            List<KReaAction> ListActions = this.ParentPhasage.GetActionsFromInitialPhaseToPhase(KReaAction.EnumActions.Tirant, this, this.ParentPhasage, true, true, true, null, false);
            if (ListActions == null || ListActions.Count == 0)
                return false;
            foreach (ActionTirant action in ListActions)
            {
                if (action.ParentPhase.NumeroPhase != NumeroPhase)
                    return true;
                if (DataHelper.IsNullOrVoid(action.Precontrainte) || action.Precontrainte.HasErrors || action.Precontrainte.Value == 0)
                    continue;
                return true;
            }
            ListActions = this.ParentPhasage.GetActionsFromInitialPhaseToPhase(KReaAction.EnumActions.AncrageLiaison, this, this.ParentPhasage, true, true, true, null, false);
            if (ListActions != null && ListActions.Count > 0)
                return true;
            return false;
        }
        /// <summary>
        /// Met à jour les actions automatiques (MISS, MEL, Sisme... en fonction de la phase)
        /// </summary>
        public void UpdateActionsAutomatiques()
        {
            List<KReaAction> actionsMEL = GetListeDesActionsDuType(KReaAction.EnumActions.CoefficientMEL);
            List<KReaAction> actionsMISS = GetListeDesActionsDuType(KReaAction.EnumActions.OptionsKranz);
            List<KReaAction> actionsSeisme = GetListeDesActionsDuType(KReaAction.EnumActions.Seisme);

            // The lists were taken before the removals below, so the removed actions are still in
            // them.
            if (NumeroPhase == 0)
            {
                Actions.RemoveAll(n => n.TypeAction == KReaAction.EnumActions.CoefficientMEL);
                Actions.RemoveAll(n => n.TypeAction == KReaAction.EnumActions.OptionsKranz);
                Actions.RemoveAll(n => n.TypeAction == KReaAction.EnumActions.Seisme);
                return;
            }
            if (CanSetEcranConsole && EcranConsole)
            {
                Data surExG = null;
                Data surExD = null;
                // With several MISS actions, only the values of the last one are carried into the
                // new MEL action.
                foreach (ActionOptionKranz opt in actionsMISS)
                {
                    surExG = new Data(opt.SurExcavationGauche);
                    surExD = new Data(opt.SurExcavationDroite);
                    Actions.Remove(opt);
                }
                if (actionsMEL.Count == 0)
                {
                    AddNewActionCoefficientMEL(surExG, surExD);
                }
                else
                {
                    RemoveAllActionsBut(KReaAction.EnumActions.CoefficientMEL, 1);
                    ((ActionCoefficientMEL)actionsMEL[0]).Update();
                }
            }
            else
            {
                // Clears the cantilever flag whenever the phase cannot be cantilever, which raises
                // the project-updated event if it was set.
                EcranConsole = false;
                Data surExG = null;
                Data surExD = null;
                foreach (ActionCoefficientMEL act in actionsMEL)
                {
                    surExG = new Data(act.SurExcavationGauche);
                    surExD = new Data(act.SurExcavationDroite);
                    Actions.Remove(act);
                }
                if (actionsMISS.Count == 0)
                {
                    AddNewActionOptionsKranz(surExG, surExD);
                }
                else
                {
                    RemoveAllActionsBut(KReaAction.EnumActions.OptionsKranz, 1);
                }
            }
            // A dynamic phase keeps one seismic action at most; a new one triggers an integrity
            // check. A static phase loses all of them.
            if (EstDynamique)
            {
                if (actionsSeisme.Count == 0)
                {
                    AddNewActionSeisme();
                    this.CheckIntegrity();
                }
                else
                {
                    RemoveAllActionsBut(KReaAction.EnumActions.Seisme, 1);
                    ((ActionSeisme)actionsSeisme[0]).Update();
                }
            }
            else
            {
                RemoveAllActionsBut(KReaAction.EnumActions.Seisme, 0);
            }
        }

        /// <summary>
        /// Inverse le côté de toutes les actions si besoin est
        /// </summary>
        internal void InverseAction()
        {
            foreach (KReaAction n in Actions)
            {
                n.InverseAction();
            }
        }
        /// <summary>
        /// Fonction permettant de transposer le modèle selon une valeur de référence (généralement cotée terrain 0)
        /// </summary>
        /// <param name="refValue">valeur de référence à appliquer</param>
        public void Transpose(double refValue)
        {
            foreach (KReaAction action in Actions)
                action.Transpose(refValue);
        }
        /// <summary>
        /// Supprime toutes les actions du type voulu à l'exception des n premières
        /// </summary>
        /// <param name="nToKeepAtStart">le nombre d'actions de ce type à preserver au début de la liste</param>
        /// <param name="typeAction">le type des actions à supprimer</param>
        private void RemoveAllActionsBut(KReaAction.EnumActions typeAction, int nToKeepAtStart)
        {
            // Removes from the end of the typed list, so the first n in list order remain.
            // Example: 3 matches with n = 1 removes the third, then the second.
            if (nToKeepAtStart < 0) nToKeepAtStart = 0;
            List<KReaAction> lstActionsElement = GetListeDesActionsDuType(typeAction);
            int nCurrent = lstActionsElement.Count;
            while (nCurrent > nToKeepAtStart)
            {
                nCurrent--;
                Actions.Remove(lstActionsElement[nCurrent]);
            }
        }
        /// <summary>
        /// Ajoute une action surexcavation MISS à la phase
        /// </summary>
        /// <param name="surExG">la surexcavation du côté gauche</param>
        /// <param name="surExD">la surexcavation du côté droit</param>
        private void AddNewActionOptionsKranz(Data surExG, Data surExD)
        {
            ActionOptionKranz actionKranz = new ActionOptionKranz(this);
            if (surExG != null) actionKranz.SurExcavationGauche.Value = surExG.Value;
            if (surExD != null) actionKranz.SurExcavationDroite.Value = surExD.Value;
            // Automatic actions are inserted at the head of the list, before the user's actions.
            Actions.Insert(0, actionKranz);
        }
        private void AddNewActionSeisme()
        {
            ActionSeisme actionSeisme = new ActionSeisme(this);
            Actions.Insert(0, actionSeisme);
        }
        /// <summary>
        /// Ajoute une action surexcavation MEL à la phase
        /// </summary>
        /// <param name="surExG">la surexcavation du côté gauche</param>
        /// <param name="surExD">la surexcavation du côté droit</param>
        private void AddNewActionCoefficientMEL(Data surExG, Data surExD)
        {
            ActionCoefficientMEL actionMEL = new ActionCoefficientMEL(this);
            // GlobalInit runs before the carried values are written so it does not overwrite them.
            actionMEL.GlobalInit();
            if (surExG != null) actionMEL.SurExcavationGauche.Value = surExG.Value;
            if (surExD != null) actionMEL.SurExcavationDroite.Value = surExD.Value;
            Actions.Insert(0, actionMEL);
        }
        /// <summary>
        /// Retourne la cote de niveau de nappe pour cette phase
        /// </summary>
        /// <param name="duCote">Le côté de la paroi pour lequel on désire en savoir plus</param>
        /// <returns>une donnée contenant la cote</returns>
        public Data GetNiveauNappe(KReaAction.EnumCoteParoi duCote)
        {
            return ParentPhasage.GetNiveauNappe(NumeroPhase, duCote);
        }

        #endregion Méthodes privées
        public enum EnumNaturePhase
        {
            Provisoire = 0, //La phase n'aura pas d'incidence sur le comportement de l'ouvrage. On pourra changer une phase provisoire un peu n'importe où dans le phasage.
            Durable = 1, //La phase a une incidence sur le comportement de l'ouvrage, on ne peut pas changer une telle phase sans avoir à tout revoir.
        }

        private void FireProjectUpdatedEvent()
        {
            // Raises the event only once the parent chain is complete, so changes made while the
            // phase is being built or deserialized do not notify the project.
            if (ParentPhasage != null && ParentPhasage.ParentDonneesProjet!=null && ParentPhasage.ParentDonneesProjet.ParentProject!=null)
                ParentPhasage.ParentDonneesProjet.ParentProject.FireProjectUpdatedEvent();
        }
    }
}
