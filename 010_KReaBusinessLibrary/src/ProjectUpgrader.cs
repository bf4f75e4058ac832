using System;
using System.Collections.Generic;
using System.Linq;
using KReaBusinessLibrary.Actions;
using KReaBusinessLibrary.DonneesInitiales;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.DonneesInitiales.CoefPartiels;
using KReaBusinessLibrary.Actions.Obsoletes;

namespace KReaBusinessLibrary
{
    /// <summary>
    /// Classe gérant les changements de résultats pouvant apparaître entre deux versions de KREA, 
    /// afin de pouvoir upgrader automatiquement les anciens projets sans devoir effectuer une re-saisie.
    /// </summary>
    public static class ProjectUpgrader
    {
        #region UpgradeProject

        /// <summary>
        /// Upgrades both screen data sets first, then project-level options that read the first
        /// data set, and finally resets the partial coefficients from the program's definition of
        /// the chosen standard.
        /// </summary>
        public static void UpgradeProject(Project project)
        {
            // The first data set is always present; the second exists only for some project types,
            // hence the null test below.
            UpgradeDonneesProjet(project.DonneesProjet1);
            if (project.DonneesProjet2 != null) UpgradeDonneesProjet(project.DonneesProjet2);
            // Double-screen projects take their screen spacing from the first data set's
            // anchor-links only.
            if (project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran) UpgradeDistanceEcran(project.DonneesProjet1);
            if (project.ProjectOptions.EffectuerVerificationsELU) UpgradeOptionsElu(project.DonneesProjet1);
            if (project.ProjectOptions.CoefficientsPartiels.CoefficientsPartielsName == ProgramCoefficientsPartiels.EnumCoefficientsPartiels.Personnalises)
            {
                //migration des anciens coefficients de sécurité personnalisés : on défini les coefs NF94-282 comme le modèle dont ils dérivent.
                project.ProjectOptions.CoefficientsPartiels.CoefficientsPartielsName = ProgramCoefficientsPartiels.EnumCoefficientsPartiels.NF94_282_Eurocode7;
            }
            // Runs for every project, so any coefficients stored in the file are overwritten by
            // the program's values for the chosen standard; a former custom set ends up with the
            // standard values it was mapped to above.
            project.ProjectOptions.CoefficientsPartiels.CopyFrom(ProgramCoefficientsPartiels.Instance.GetCoefficientsPartielsByNormeForCurrentProgram(project.ProjectOptions.CoefficientsPartiels.CoefficientsPartielsName));
        }

        /// <summary>
        /// The cast below assumes that projects with the limit-state check enabled use
        /// simple-screen options; double-screen options would throw an invalid cast here.
        /// </summary>
        private static void UpgradeOptionsElu(DonneesProjet donneesProjet)
        {
            foreach (ActionCoefficientMEL action in donneesProjet.Phasage.GetAllActionsOfType(KReaAction.EnumActions.CoefficientMEL))
            {
                action.CheckIntegrity();
                action.CalculMEL = ((ProjectOptionsSimpleEcran)donneesProjet.ParentProject.ProjectOptions).CalculMEL;
            }
        }

        /// <summary>
        /// Order matters: the sections are converted to head levels before the other steps, and the
        /// water-level lookup in UpgradeEauCaquotExcavRemb relies on the earlier phases already
        /// being upgraded. The phasing is re-checked once at the end.
        /// </summary>
        private static void UpgradeDonneesProjet(DonneesProjet donneesProjet)
        {
            UpgradeSection(donneesProjet);
            UpgradeRehausses(donneesProjet);
            UpgradeGradientToGradient2(donneesProjet);
            UpgradeCaquotInitial(donneesProjet);
            UpgradeButons(donneesProjet);
            UpgradePressionMax(donneesProjet);
            UpgradeSoilAndSoilAction(donneesProjet);
            UpgradeEauCaquotExcavRemb(donneesProjet);
            UpgradeBoussinesq(donneesProjet);
            UpgradeEncastrements(donneesProjet);
            UpgradeChargesTrapez(donneesProjet);
            UpgradeRisbermes(donneesProjet);
            UpgradeModificationRaideur(donneesProjet);
            donneesProjet.Phasage.CheckIntegrity();
        }

        private static void UpgradeRisbermes(DonneesProjet donneesProjet)
        {
            //Les risbermes ont été retirées de KRea
            List<KReaAction> risbermes = donneesProjet.Phasage.GetAllActionsOfType(KReaAction.EnumActions.Risberme);
            // GetAllActionsOfType returns its own list, so removing from each parent phase during
            // this loop does not disturb the iteration.
            foreach (KReaAction risberme in risbermes)
            {
                risberme.ParentPhase.Actions.Remove(risberme);
            }
        }

        private static void UpgradeRehausses(DonneesProjet donneesProjet)
        {
            //Les rehausses sont désormais exprimé comme des sections avec du poids propre composite
            List<KReaAction> rehausses = donneesProjet.Phasage.GetAllActionsOfType(KReaAction.EnumActions.RehausseEcran);
            // The cast in the foreach throws if any action returned for this type is not an
            // ActionRehausseEcran.
            foreach (ActionRehausseEcran action in rehausses)
            {
                action.CheckIntegrity();
                action.TypeAction = KReaAction.EnumActions.RehausseEcran;
                action.NiveauTeteSection.Value = action.NouveauNiveauTeteEcran.Value;
                action.ProduitInertieSection.Value = action.ProduitInertieRehausse.Value;
                action.RigiditeCylindriqueSection.Value = action.RigiditeCylindriqueRehausse.Value;
                // The extension becomes a section with zero self-weight and a radius of 1.0,
                // carrying the old new head level, inertia product and cylindrical stiffness.
                action.PoidsPropreSection.Value = 0.0;
                action.Rayon.Value = 1.0;
            }
        }

        private static void UpgradeModificationRaideur(DonneesProjet donneesProjet)
        {
            List<KReaAction> modifsRaideur = donneesProjet.Phasage.GetAllActionsOfType(KReaAction.EnumActions.ModificationRaideurEcran);
            foreach (ActionModificationRaideurEcran action in modifsRaideur)
            {
                action.CheckIntegrity();
                // An empty value would otherwise stay void after the upgrade, so it is made an
                // explicit zero.
                if (action.NouveauPoidsPropre.IsNullOrVoid()) action.NouveauPoidsPropre.Value = 0.0; //Vide ou null => 0
                if (action.NouvelleRigiditeCylindrique.IsNullOrVoid()) action.NouvelleRigiditeCylindrique.Value = 0.0; //Vide ou null => 0
            }
        }

        /// <summary>
        /// Applied only to the first data set; the spacing option is recreated on every run, so any
        /// earlier value is discarded.
        /// </summary>
        private static void UpgradeDistanceEcran(DonneesProjet donneesProjet)
        {
            //Les distances entre écran venaient des ancrages-liaison
            Project proj = donneesProjet.ParentProject;
            ((ProjectOptionsDoubleEcran)proj.ProjectOptions).DistanceEntreEcrans = new Data("Lu", EnumDataType.DistanceCote);
            List<KReaAction> ancligs = donneesProjet.Phasage.GetAllActionsOfType(KReaAction.EnumActions.AncrageLiaison);
            //Soit un ancrage-liaison, soit aucun (projet invalide mais upgradable), soit plusieurs (c'est le 1er qui sera pris dans ce cas)
            if ((ancligs.Count > 0))
            {
                // When there are several anchor-links the first one is used; when there are none
                // the spacing stays unset.
                ActionAncrageLiaison anclig = (ActionAncrageLiaison)ancligs[0];
                if (anclig.LongueurUtile != null) ((ProjectOptionsDoubleEcran)proj.ProjectOptions).DistanceEntreEcrans.Value = anclig.LongueurUtile.Value;
                else ((ProjectOptionsDoubleEcran)proj.ProjectOptions).DistanceEntreEcrans.Value = 10.0; //Défaut de l'ancienne version : 10m
            }
        }

        private static void UpgradeChargesTrapez(DonneesProjet donneesProjet)
        {
            //Les charges trapezes ont désormais un angle imposé à 0
            List<KReaAction> actions = donneesProjet.Phasage.GetAllActionsOfType(KReaAction.EnumActions.ChargesTrapezoidales);
            foreach (ActionChargeTrapezoidale action in actions)
            {
                action.CheckIntegrity();
                // Any angle stored in the old file is discarded.
                action.Angle.Value = 0.0;
            }
        }

        private static void UpgradeEncastrements(DonneesProjet donneesProjet)
        {
            //Les encastrements ont désormais un moment initial imposé à 0
            List<KReaAction> actions = donneesProjet.Phasage.GetAllActionsOfType(KReaAction.EnumActions.Encastrement);
            foreach (ActionEncastrement action in actions)
            {
                action.CheckIntegrity();
                // Any stored initial moment is discarded.
                action.MomentInitial.Value = 0.0;
            }
        }

        private static void UpgradeButons(DonneesProjet donneesProjet)
        {
            //On repasse les Buton pour mettre en place les propriétés activé/désactivé/modifier
            List<KReaAction> actions = donneesProjet.Phasage.GetAllActionsOfType(KReaAction.EnumActions.Buton);
            foreach (ActionButon action in actions)
            {
                action.CheckIntegrity();
                // Mise à 0 de la précontrainte (puisque précontraint désormais en dépi)
                action.Precontrainte.Value = 0.0;
                // The angle is forced to zero as well as the prestress.
                action.Angle.Value = 0.0;
                // Maps the old strut type onto the new activate/deactivate/modify state; any other
                // type keeps its current state.
                switch (action.TypeButonAction)
                {
                    case ActionButon.EnumTypeButon.Activer:
                        action.TypeActivation = KReaAction.EnumActiverDesactiver.Activer;
                        break;
                    case ActionButon.EnumTypeButon.Desactiver:
                        action.TypeActivation = KReaAction.EnumActiverDesactiver.Desactiver;
                        break;
                    case ActionButon.EnumTypeButon.Fluage:
                        action.TypeActivation = KReaAction.EnumActiverDesactiver.Modifier;
                        // The creep action becomes a "modify" of the strut it used to refer to,
                        // keeping the creep stiffness.
                        action.GuidActionDesactive = action.GuidActionFluage; //on conserve le lien entre les deux actions
                        action.Raideur.Value = action.RaideurFluage.Value; //idem pour la raideur
                        //L'ancienne structure de données permettait de définir un Fluage qui modifiait une action avant celle-ci...
                        //ca n'avait aucun sens, on cherche donc les actions House de niveau <= à cette action de fluage
                        List<KReaAction> housesPrecedentes = donneesProjet.Phasage.GetAllActionsOfType(KReaAction.EnumActions.Buton);
                        // Keeps only the struts in strictly earlier phases that already modify the
                        // same target, so the creep is chained onto the last previous modification
                        // instead of the original strut.
                        housesPrecedentes.RemoveAll(n => n.ParentPhase.NumeroPhase >= action.ParentPhase.NumeroPhase);
                        housesPrecedentes.RemoveAll(n => ((ActionDesactivable)n).TypeActivation != KReaAction.EnumActiverDesactiver.Modifier); ;
                        housesPrecedentes.RemoveAll(n => ((ActionDesactivable)n).GuidActionDesactive != action.GuidActionDesactive);
                        //s'il en reste on fait de la branche modifier de l'ancien fluage la raideur de la branche activer de la house en cours
                        if ((housesPrecedentes.Count > 0))
                        {
                            // Reversing puts the latest earlier modification at index 0, assuming
                            // the list is returned in phase order.
                            housesPrecedentes.Reverse();
                            action.GuidActionDesactive = ((ActionDesactivable)housesPrecedentes[0]).Identifiant;
                        }
                        break;
                }
                action.CheckIntegrity();
            }
        }

        private static void UpgradeBoussinesq(DonneesProjet donneesProjet)
        {
            //On défini le paramètre correcteur dans les boussinesq
            List<KReaAction> actions = donneesProjet.Phasage.GetAllActionsOfType(KReaAction.EnumActions.SurchargeBoussinesq);
            foreach (ActionSurchargeBoussinesq action in actions)
            {
                action.CheckIntegrity();
                // Old surcharges had no correcting parameter; 1.0 is set on every one.
                action.ParametreCorrecteur.Value = 1.0;
            }
        }

        private static void UpgradeEauCaquotExcavRemb(DonneesProjet donneesProjet)
        {
            List<KReaAction> actionsExc = donneesProjet.Phasage.GetAllActionsOfType(KReaAction.EnumActions.ExcavationEau);
            //On sépare les surcharges de caquot/remblai sur les excavations/remblai en action séparée
            foreach (ActionExcavationEau action in actionsExc)
            {
                Phase parent = action.ParentPhase;
                // A null or zero surcharge creates no separate action.
                if (action.ValeurSurcharge != null && action.ValeurSurcharge.Value != 0.0)
                {
                    //On crée une action ActionSurchargeCaquotPhasage (séparée et indépendante de la phase)
                    ActionSurchargeCaquotPhasage actionSurchargeCaquot = new ActionSurchargeCaquotPhasage(parent);
                    actionSurchargeCaquot.CoteApplication = action.CoteApplication;
                    actionSurchargeCaquot.ValeurSurcharge.Value = action.ValeurSurcharge.Value;
                    actionSurchargeCaquot.NatureSurchargePermanenteVariable = action.NatureSurchargePermanenteVariable;
                    parent.Actions.Add(actionSurchargeCaquot);
                }
                if (action.NiveauNappe != null)
                {
                    //On crée uen action ActionHydraulique (séparée et indépendante de la phase)
                    Data nappeactu = parent.ParentPhasage.ParentDonneesProjet.GetNiveauNappe(parent.NumeroPhase - 1, action.CoteApplication);
                    if (action.NiveauNappe.Value != nappeactu.Value)
                    {
                        ActionHydraulique actionHyd = new ActionHydraulique(parent);
                        actionHyd.CoteApplication = action.CoteApplication;
                        // The same Data instance is assigned to the new action, not a copy of its
                        // value.
                        actionHyd.NiveauNappe = action.NiveauNappe;
                        parent.Actions.Add(actionHyd);
                    }
                }
            }
            List<KReaAction> actionsRMB = donneesProjet.Phasage.GetAllActionsOfType(KReaAction.EnumActions.Remblaiement);
            //On sépare les surcharges de caquot/remblai sur les excavations/remblai en action séparée
            foreach (ActionRemblaiement action in actionsRMB)
            {
                Phase parent = action.ParentPhase;
                if (action.ValeurSurcharge != null && action.ValeurSurcharge.Value != 0.0)
                {
                    //On crée une action ActionSurchargeCaquotPhasage (séparée et indépendante de la phase)
                    ActionSurchargeCaquotPhasage actionSurchargeCaquot = new ActionSurchargeCaquotPhasage(parent);
                    actionSurchargeCaquot.CoteApplication = action.CoteApplication;
                    actionSurchargeCaquot.ValeurSurcharge.Value = action.ValeurSurcharge.Value;
                    actionSurchargeCaquot.NatureSurchargePermanenteVariable = action.NatureSurchargePermanenteVariable;
                    parent.Actions.Add(actionSurchargeCaquot);
                }
                if (action.NiveauNappe != null)
                {
                    //On crée une action ActionHydraulique (séparée et indépendante de la phase)
                    Data nappeactu = parent.ParentPhasage.ParentDonneesProjet.GetNiveauNappe(parent.NumeroPhase - 1, action.CoteApplication);
                    if (action.NiveauNappe.Value != nappeactu.Value)
                    {
                        ActionHydraulique actionHyd = new ActionHydraulique(parent);
                        actionHyd.CoteApplication = action.CoteApplication;
                        actionHyd.NiveauNappe = action.NiveauNappe;
                        parent.Actions.Add(actionHyd);
                    }
                }
            }
        }

        private static void UpgradeSoilAndSoilAction(DonneesProjet donneesProjet)
        {
            //on défini en 0.0 par défaut la poussée minimale
            foreach (Soil sol in donneesProjet.CouchesSol)
            {
                // Every soil layer gets zero minimum thrust, even if a value was stored.
                sol.CoefficientPousseeMinimale.Value = 0.0;
            }
            //on défini en 0.0 pour les redef de sols la poussée minimale et l'incrément de cohesion
            List<KReaAction> actionsRCS = donneesProjet.Phasage.GetAllActionsOfType(KReaAction.EnumActions.RedefinitionCouchesSols);
            foreach (ActionRedefinitionCouchesSols action in actionsRCS)
            {
                // CheckIntegrity must run first so that SolApresModifications exists before it is
                // written.
                action.CheckIntegrity(); // surtout pour avoir créer le Soil de base
                action.SolApresModifications.CoefficientPousseeMinimale.Value = 0.0;
                action.SolApresModifications.IncrementCohesion.Value = 0.0;
            }
            //on défini en 0.0 pour les remblais la poussée minimale
            List<KReaAction> actionsRMB = donneesProjet.Phasage.GetAllActionsOfType(KReaAction.EnumActions.Remblaiement);
            foreach (ActionRemblaiement action in actionsRMB)
            {
                action.CheckIntegrity();
                action.SolRemblai.CoefficientPousseeMinimale.Value = 0.0;
            }
        }

        /// <summary>
        /// Gestion ecran: on passe désormais en cote de tete de l'ecran: inversion des cotes de profondeur pour les sections sauf les gradients...
        /// </summary>
        /// <param name="donneesProjet"></param>
        private static void UpgradeSection(DonneesProjet donneesProjet)
        {
            // Runs only for old files that still carry a toe level; after conversion that level is
            // nulled, so a second pass does nothing.
            if (donneesProjet.ProprietesEcran.CotePiedEcran != null && !donneesProjet.ProprietesEcran.CotePiedEcran.IsVoid)
            {
                // Reverse works in place on the project's own list, so the sections stay stored in
                // reversed order. Each section then takes the level of the one before it, starting
                // from the toe. Example: toe -12 with old levels [-5, -8, -12] after reversal
                // gives -12, -8 and -5, and a head of -12.
                List<SectionEcran> sections = donneesProjet.ProprietesEcran.Sections; sections.Reverse();
                double currentCote = donneesProjet.ProprietesEcran.CotePiedEcran.Value;
                foreach (SectionEcran sect in sections)
                {
                    double cs = sect.CoteSection.Value;
                    sect.CoteSection.Value = currentCote;
                    currentCote = cs;
                    //On supprime le rayon tant qu'il n'est pas correctement géré
                    if (sect.RayonSection == null) sect.RayonSection = new Data("rS", 0.0, EnumDataType.DistanceCote);
                }
                // The last leftover level becomes the head level.
                donneesProjet.ProprietesEcran.CoteTeteEcran = new Data("zt", currentCote, EnumDataType.DistanceCote);
                donneesProjet.ProprietesEcran.CotePiedEcran = null;
                // A head above the toe means positive depths; otherwise negative depths.
                donneesProjet.ParentProject.ProjectOptions.TypeProjetCotesProfondeurs = donneesProjet.ProprietesEcran.CoteTeteEcran.Value > donneesProjet.ProprietesEcran.GetNiveauPiedEcran().Value ? ProjectOptions.EnumTypeProjetCotesProfondeurs.Profondeurs : ProjectOptions.EnumTypeProjetCotesProfondeurs.Cotes;
            }
        }

        /// <summary>
        /// On renomme GradientHydraulique en GradientHydraulique2
        /// </summary>
        /// <param name="donneesProjet"></param>
        private static void UpgradeGradientToGradient2(DonneesProjet donneesProjet)
        {
            // On le fait directement sur chaque Action ('marche' aussi pour les stages)
            List<KReaAction> actionsGradient = donneesProjet.Phasage.GetAllActionsOfType(KReaAction.EnumActions.GradientHydraulique);
            // The list is reversed before the replacements.
            actionsGradient.Reverse();
#pragma warning disable 0168
            if (actionsGradient.Count > 0)
            {
                // Old gradients were expressed as pressures; this switch is made for the whole
                // project as soon as one is found.
                donneesProjet.ParentProject.ProjectOptions.ModeDeDefinitionGradient = ProjectOptions.EnumModeGradient.Pressions;
                foreach (ActionGradientHydraulique oldaction in actionsGradient)
                {
                    ActionHydraulique newaction = new ActionHydraulique(oldaction);
                    // The new action takes the old one's place in the phase, so the order of the
                    // actions is kept.
                    ReplaceAction(oldaction, newaction);
                }
            }
#pragma warning restore 0168
        }

        /// <summary>
        /// // on défini la surcharge caquot de l'action en charge initiale pour chaque côté
        /// </summary>
        /// <param name="donneesProjet"></param>
        private static void UpgradeCaquotInitial(DonneesProjet donneesProjet)
        {
            List<KReaAction> actionsSC = donneesProjet.Phasage.GetAllActionsOfType(KReaAction.EnumActions.SurchargeCaquot);
#pragma warning disable 0168
            foreach (ActionSurchargeCaquot oldaction in actionsSC)
            {
                Phase parentPhase = oldaction.ParentPhase;
                // Each old two-sided surcharge is removed and split into one action on the left
                // and one on the right, with the same value.
                parentPhase.Actions.Remove(oldaction);
                ActionSurchargeCaquotPhasage newactionChargeInit = new ActionSurchargeCaquotPhasage(parentPhase);
                newactionChargeInit.CoteApplication = KReaAction.EnumCoteParoi.Gauche;
                newactionChargeInit.ValeurSurcharge.Value = oldaction.ValeurSurcharge.Value;
                parentPhase.Actions.Add(newactionChargeInit);
                ActionSurchargeCaquotPhasage newactionChargeInit2 = new ActionSurchargeCaquotPhasage(parentPhase);
                newactionChargeInit2.CoteApplication = KReaAction.EnumCoteParoi.Droite;
                newactionChargeInit2.ValeurSurcharge.Value = oldaction.ValeurSurcharge.Value;
                parentPhase.Actions.Add(newactionChargeInit2);
            }
#pragma warning restore 0168
        }

        /// <summary>
        /// on augmente la pression de tous les sols de la valeur, puis on supprime l'action.
        /// </summary>
        /// <param name="donneesProjet"></param>
        private static void UpgradePressionMax(DonneesProjet donneesProjet)
        {
            List<KReaAction> actionsPM = donneesProjet.Phasage.GetAllActionsOfType(KReaAction.EnumActions.PressionMaximale);
#pragma warning disable 0168
            // Every soil's limit pressure is overwritten, so when there are several actions the
            // last one processed decides the value.
            foreach (ActionPressionMaximale action in actionsPM)
            {
                Phase parentPhase = action.ParentPhase;
                parentPhase.Actions.Remove(action);
                foreach (Soil sol in donneesProjet.CouchesSol)
                {
                    sol.PressionLimite.Value = action.PressionMax.Value;
                }
            }
#pragma warning restore 0168
        }

        private static void ReplaceAction(KReaAction oldAction, KReaAction newAction)
        {
            Phase parent = oldAction.ParentPhase;
            // The position is read before removal so the new action can be inserted at the same
            // index.
            int pos = parent.Actions.IndexOf(oldAction);
            parent.Actions.Remove(oldAction);
            parent.Actions.Insert(pos, newAction);
        }

        #endregion
    }
}
