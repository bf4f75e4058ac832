using System;
using KReaBusinessLibrary.ConvertibleData;
using System.Collections.Generic;
using KReaBusinessLibrary.Actions;
using System.Linq;
namespace KReaBusinessLibrary.DonneesInitiales
{
    /// <summary>
    /// Wall definition: the head level, the stacked sections (each recorded by the level of its
    /// foot) and the BetaD settings. Working copies of this object are also rebuilt phase by phase
    /// to get the wall geometry at a given phase.
    /// </summary>
    public class ProprietesEcran : IEventSource<ProprietesEcran>, ITransposable
    {
        private List<SectionEcran> _Sections;
        private bool _AppliquerModificationFacteurBetaD;

        public Data CotePiedEcran { get; set; }
        public Data CoteTeteEcran { get; set; }
        public bool EnceinteCylindrique { get; set; }
        public List<SectionEcran> Sections
        {
            get
            {
                // The getter re-sorts on every read, highest foot level first, and renumbers from
                // 1. Code that relies on Numero (the first/last test in the deactivation case)
                // must read through this property first. Index 0 is the top section and the last
                // index holds the wall foot.
                _Sections.Sort(SectionEcran.CompareSectionsByCote);
                int lNumero = 1;
                foreach (SectionEcran section in _Sections)
				{
                    section.Numero = lNumero;
                    lNumero++;
				}
                return _Sections;
            }
            set { _Sections = value; }
        }
        public bool AppliquerModificationFacteurBetaD
        {
            get
            {
                bool lResult = _AppliquerModificationFacteurBetaD;

                // All three conditions are needed: the stored flag alone is not enough. With no
                // sections, or when the first section has no sheet-pile assistant, the result is
                // false and the later checks are never reached.
                lResult = lResult && _Sections.Count > 0;
                lResult = lResult && _Sections[0].AssistantParoi.AssistantParoiRideauPalplanche != null;
                lResult = lResult && _Sections[0].AssistantParoi.AssistantParoiRideauPalplanche.IsModificationBetaDAllowed;

                return lResult;
            }
            set { _AppliquerModificationFacteurBetaD = value; }

        }
        public Data BetaD { get; set; }

        public ProprietesEcran()
        {
            CoteTeteEcran = new Data("zt", EnumDataType.DistanceCote, false);
            CotePiedEcran = new Data("zf", EnumDataType.DistanceCote, false);
            EnceinteCylindrique = false;
            AppliquerModificationFacteurBetaD = false;
            BetaD = new Data("BetaD", EnumDataType.SansUnite, false);
            // The property setter stores this list as it is. The getter sorts and renumbers it in
            // place.
            Sections = new List<SectionEcran>();
        }

        /// <summary>Transpose supplied value to coordinates of data members: CoteTeteEcran and Sections</summary>
        /// <param name="refValue">Value of reference to transpose coordinates</param>
        public void Transpose(double refValue)
        {
            CoteTeteEcran.Transpose(refValue);
            foreach (SectionEcran sec in Sections)
                sec.Transpose(refValue);
        }

        /// <summary>
        /// CotePiedEcran is not copied, because the foot is derived from the last section
        /// (GetNiveauPiedEcran). Sections are copied one by one, so later phase effects on this
        /// copy leave the source untouched.
        /// </summary>
        public void CopyFrom(ProprietesEcran source)
        {
            this.CoteTeteEcran.CopyFrom(source.CoteTeteEcran);
            this.EnceinteCylindrique = source.EnceinteCylindrique;
            this.AppliquerModificationFacteurBetaD = source.AppliquerModificationFacteurBetaD;
            this.BetaD.CopyFrom(source.BetaD);
            this.Sections.Clear();
            foreach (SectionEcran section in source.Sections)
                this.Sections.Add(new SectionEcran(section));
        }

        /// <summary>
        /// Every check always runs, even after a failure, so each field can collect its own error
        /// message. The head level must not lie below the foot of the first section. With
        /// isPelviren, the first section also needs a sheet-pile selection and BetaD must be valid.
        /// </summary>
        public bool CheckIntegrity(bool isPelviren)
        {
            Data DataBufferForCheckDataFormat;
            bool check = true;

            check = check && Sections.Count > 0;

            foreach (SectionEcran section in Sections)
                check = check && section.CheckIntegrity();
            // Check coordonne Tete Ecran
            DataBufferForCheckDataFormat = DataHelper.CheckDataFormat(CoteTeteEcran);
            if (!DataHelper.IsNullOrVoid(DataBufferForCheckDataFormat))
            {
                this.CoteTeteEcran.CopyFrom(DataBufferForCheckDataFormat);
                // With no sections there is no reference level, so the head level is rejected as
                // well.
                if (Sections.Count == 0 || Project.Point1EstEnDessousDePoint2(DataBufferForCheckDataFormat, Sections[0].CoteSection))
                {
                    string lComment = string.Empty;
                    if (isPelviren)
                        lComment = "DefinitionEcranForm.CoteTeteEcranPelviRen";
                    else
                        lComment = "DefinitionEcranForm.CoteTeteEcran";
                    CoteTeteEcran.ErrorMessages.Add(lComment);
                    check = false;
                }
            }
            else
                check = false;
            if (isPelviren)
            {
                if (this.Sections.Count > 0 && this.Sections[0].AssistantParoi.AssistantParoiRideauPalplanche == null)
                {
                    this.Sections[0].CoteSection.ErrorMessages.Add("DefinitionEcranForm.NoPileSelected");
                    check = false;
                }
                DataBufferForCheckDataFormat = DataHelper.CheckDataFormat(BetaD);
                if (!DataHelper.IsNullOrVoid(DataBufferForCheckDataFormat))
                    this.BetaD.CopyFrom(DataBufferForCheckDataFormat);
                else
                    check = false;
            }

            return check;
        }

        /// <summary>
        /// Returns a void Data when there are no sections. Otherwise it returns the foot of the
        /// lowest section, which is the last one after sorting.
        /// </summary>
        public Data GetNiveauPiedEcran()
        {
            if (Sections.Count > 0)
            {
                return new Data("zf", Sections[Sections.Count - 1].CoteSection.Value, EnumDataType.DistanceCote, false);
            }
            else
            {
                return new Data("zf", EnumDataType.DistanceCote, false);
            }
        }

        /// <summary>
        /// Calcul du niveau de la base de l'ecran (non modifiable par l'utilisateur)
        /// </summary>
        public Data GetBottomWallValueIncludingApprofondissement(Phasage phasage, Int32 aLaPhase = -1, ActionRehausseEcran ignoreAction = null)
        {
            Data lNiveauxBase = new Data("z", EnumDataType.DistanceCote, false);

            // Works on a copy so that phase effects never change the project's own wall
            // definition. The two methods below use the same pattern.
            ProprietesEcran pe = new ProprietesEcran();
            pe.CopyFrom(phasage.ParentDonneesProjet.ProprietesEcran);
            pe.AppliqueEffetsActionPhasage(phasage, aLaPhase, ignoreAction);

            if (pe.Sections.Count > 0)
                lNiveauxBase.Value = pe.Sections[pe.Sections.Count - 1].CoteSection.Value;

            return lNiveauxBase;
        }

        /// <summary>
        /// Calcul le niveau de la tete de l'ecran, non modifiable par l'utilisateur. L'application des actions sur le niveau de la tete de l'ecran doivent tenir compte des rehausses
        /// que l'ecran a auparavant
        /// </summary>
        public Data GetTopWallValueIncludingRehausses(Phasage phasage, Int32 aLaPhase = -1, ActionRehausseEcran ignoreAction = null)
        {
            Data lNiveauxTete = new Data("z", EnumDataType.DistanceCote, false);
            ProprietesEcran pe = new ProprietesEcran();
            pe.CopyFrom(phasage.ParentDonneesProjet.ProprietesEcran);
            pe.AppliqueEffetsActionPhasage(phasage, aLaPhase, ignoreAction);

            lNiveauxTete.Value = pe.CoteTeteEcran.Value;

            return lNiveauxTete;
        }


        public List<ISectionEcran> GetListeSectionAtPhase(Phasage phasage, Int32 aLaPhase = -1, KReaAction excludeCurrentAction = null)
        {
            ProprietesEcran pe = new ProprietesEcran();
            pe.CopyFrom(phasage.ParentDonneesProjet.ProprietesEcran);
            pe.AppliqueEffetsActionPhasage(phasage, aLaPhase, excludeCurrentAction);

            List<ISectionEcran> lListeSecEcran = new List<ISectionEcran>();
            lListeSecEcran = System.Linq.Enumerable.ToList<ISectionEcran>(pe.Sections);

            return lListeSecEcran;
        }

        /// <summary>
        /// Inserts a copy of the section that crosses the cut level, so that the cut level becomes
        /// a section boundary. Only cut levels strictly between the head and the foot are used.
        /// Nothing is inserted when a section already ends exactly at that level.
        /// </summary>
        private void DiviseSectionsAlaCote(Data CoteToInsert)
        {
            // Subdivide la section ecran a la cote voulue si elle n'existe pas dejà (pour les actions de desactivation et de modification de raideur)
            if (Project.Point1EstEnDessousDePoint2(CoteToInsert, this.CoteTeteEcran)
                && Project.Point1EstAuDessusDePoint2(CoteToInsert, GetNiveauPiedEcran()))
            {
                bool sectionSubdivise = false;
                for (Int32 i = 0; !sectionSubdivise && i < Sections.Count; i++)
                {
                    SectionEcran section = new SectionEcran(Sections[i]);

                    if (section.CoteSection.Value == CoteToInsert.Value)
                        sectionSubdivise = true;

                    // The first section whose foot is below the cut is the one that spans it. Its
                    // copy is given the cut as its foot and is inserted above it. Example: with
                    // feet 0 and -10, a cut at -4 gives feet 0, -4, -10.
                    if (Project.Point1EstEnDessousDePoint2(section.CoteSection, CoteToInsert))
                    {
                        sectionSubdivise = true;
                        section.CoteSection.Value = CoteToInsert.Value;
                        Sections.Insert(i, section);
                    }
                }
            }
        }

        /// <summary>
        /// Replays each phase from 1 through aLaPhase in order. Index 0 is the initial phase and
        /// carries no actions. Actions with errors and the excluded action are skipped.
        /// </summary>
        private void AppliqueEffetsActionPhasage(Phasage phasage, Int32 aLaPhase, KReaAction excludeCurrentAction = null)
        {
            // La valeur par default est la derniere phase d'ou l'intra
            if (aLaPhase == -1)
            {
                aLaPhase = phasage.Phases.Count - 1;
            }

            // On calcul les cumulatives avant la phase demandee
            List<KReaAction> lActionsRaideur = phasage.GetActionsFromInitialPhaseToPhase(KReaAction.EnumActions.ModificationRaideurEcran, phasage.Phases[aLaPhase], phasage);
            List<KReaAction> lActionsRehausses = phasage.GetActionsFromInitialPhaseToPhase(KReaAction.EnumActions.RehausseEcran, phasage.Phases[aLaPhase], phasage);
            // Applique les effets des actions de modification de la structure
            // Applique les effets des actions selon les relations cumulatives
            for (Int32 i = 1; i <= aLaPhase; i++)
            {
                foreach (KReaAction action in phasage.Phases[i].Actions)
                {
                    if (excludeCurrentAction == null || excludeCurrentAction.Identifiant != action.Identifiant)
                    {
                        if (!action.HasError)
                        {
                            // Dans la phase i on y retrouve une action de type kReaAction.EnumAction.RehausseEcran
                            if (action.TypeAction == KReaAction.EnumActions.RehausseEcran)
                            {
                                // Gestion du cumulatif de l'action de modification de structure
                                if (lActionsRehausses.Contains(action))
                                    this.AjouteEffetActionModificationStructure((ActionRehausseEcran)action);
                                else
                                    break;
                            }
                            // Dans la phase i on y retrouve une action de type KReaAction.EnumAction.ModificationRaideurEcran
                            else if (action.TypeAction == KReaAction.EnumActions.ModificationRaideurEcran)
                            {
                                if (lActionsRaideur.Contains(action))
                                    this.AjouteEffetActionModificationRaideur((ActionModificationRaideurEcran)action);
                                else
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raising adds a section above the old head, deepening adds one below the foot, and
        /// deactivation removes or empties the sections between two levels.
        /// </summary>
        private void AjouteEffetActionModificationStructure(ActionRehausseEcran actionRehausseEcran)
        {
            ActionRehausseEcran.EnumTypeModifGeometrieEcran typeModif = actionRehausseEcran.TypeModif;
            switch (typeModif)
            {
                case ActionRehausseEcran.EnumTypeModifGeometrieEcran.Rehausse:
                    // The new section takes the old head level as its foot. The head then moves up
                    // to the raised level, and index 0 keeps the top-first order.
                    SectionEcran secRehausse = new SectionEcran();
                    // on retablit les valeurs rattachées à l'ecran qui ont été modifiées par l'action rehausse
                    secRehausse.RigiditeCylindriqueSection = new Data(actionRehausseEcran.RigiditeCylindriqueSection);
                    secRehausse.ProduitInertieSection = new Data(actionRehausseEcran.ProduitInertieSection);
                    secRehausse.PoidsSurfaciqueSection = new Data(actionRehausseEcran.PoidsPropreSection);
                    secRehausse.RayonSection = new Data(actionRehausseEcran.Rayon);
                    // on sauvegarde les valeur de la tete d'ecran avant rehausse
                    secRehausse.CoteSection = new Data(this.CoteTeteEcran);
                    // on definit le niveau de la tete de l'ecran avec les valeurs au moment de la rehausse
                    this.CoteTeteEcran.Value = actionRehausseEcran.NiveauTeteSection.Value;
                    // on insere les valeurs que l'ecran possedait avant la rehausse a la position 0
                    this._Sections.Insert(0, secRehausse);
                    break;
                case ActionRehausseEcran.EnumTypeModifGeometrieEcran.Desactivation:
                    // Subdivision des sections existantes
                    DiviseSectionsAlaCote(actionRehausseEcran.NiveauTeteSection);
                    DiviseSectionsAlaCote(actionRehausseEcran.NiveauBaseSection);

                    // Eliminer les sections entre ces bornes (chevauchant ou confondu)
                    this._Sections.RemoveAll(n =>
                        Project.Point1EstEnDessousDePoint2(n.CoteSection, actionRehausseEcran.NiveauTeteSection)
                        && Project.Point1EstAuDessusDePoint2(n.CoteSection, actionRehausseEcran.NiveauBaseSection));

                    // Numero here comes from the last sort (the Find call goes through Sections).
                    // Removal changes the count, so this is an end-of-wall check on the reduced
                    // list.
                    SectionEcran secBase = this.Sections.Find(n => n.CoteSection.Value == actionRehausseEcran.NiveauBaseSection.Value);
                    if (secBase != null)
                    {
                        // At either end the section is dropped and the head level moves to the
                        // base level of the deactivation.
                        if (secBase.Numero == 1 || secBase.Numero == this._Sections.Count)
                        {
                            this.CoteTeteEcran.Value = secBase.CoteSection.Value;
                            this._Sections.Remove(secBase);
                        }
                        else
                        {
                            // On garde la derniere section de l'ecran ou est applique l'action afin de permettre de reactiver l'action plus tard
                            secBase.RayonSection.Value = 0;
                            secBase.ProduitInertieSection.Value = 0;
                            secBase.PoidsSurfaciqueSection.Value = 0;
                            secBase.RigiditeCylindriqueSection.Value = 0;
                            secBase.PoidsSurfaciqueSection.Value = 0;
                        }
                    }
                    break;
                case ActionRehausseEcran.EnumTypeModifGeometrieEcran.Approfondissement:
                    // Added at the end of the list because its foot is the new lowest level.
                    SectionEcran secApprofondissement = new SectionEcran();
                    // Initialisation de la section avec les parametres de la rehausse
                    secApprofondissement.RigiditeCylindriqueSection = new Data(actionRehausseEcran.RigiditeCylindriqueSection);
                    secApprofondissement.ProduitInertieSection = new Data(actionRehausseEcran.ProduitInertieSection);
                    secApprofondissement.PoidsSurfaciqueSection = new Data(actionRehausseEcran.PoidsPropreSection);
                    secApprofondissement.RayonSection = new Data(actionRehausseEcran.Rayon);
                    // Cote du pied de la section
                    secApprofondissement.CoteSection = new Data(actionRehausseEcran.NiveauBaseSection);
                    // on l'ajoute a la liste des sections
                    this._Sections.Add(secApprofondissement);
                    break;
            }
        }

        /// <summary>
        /// Replaces stiffness between NiveauSuperieur and NiveauInferieur by putting a new section
        /// in place. When both levels are void, the list is left as it is.
        /// </summary>
        private void AjouteEffetActionModificationRaideur(ActionModificationRaideurEcran actionModificationRaideurEcran)
        {
            /// Les actions ModificationRaideurEcran ne sont pas cumulatives entre les phases, pour cela on doit creer une nouvelle
            /// section chaque fois que l'effet de l'action est appliquee
            SectionEcran secEffetModifRaideur = new SectionEcran();
            secEffetModifRaideur.RigiditeCylindriqueSection = new Data(actionModificationRaideurEcran.NouvelleRigiditeCylindrique);
            secEffetModifRaideur.ProduitInertieSection = new Data(actionModificationRaideurEcran.NouveauProduitInertie);
            secEffetModifRaideur.RayonSection = new Data(actionModificationRaideurEcran.NouveauRayon);
            secEffetModifRaideur.CoteSection = new Data(actionModificationRaideurEcran.NiveauInferieur);
            secEffetModifRaideur.PoidsSurfaciqueSection = new Data(actionModificationRaideurEcran.NouveauPoidsPropre);
            if (!DataHelper.IsNullOrVoid(actionModificationRaideurEcran.NiveauInferieur) || !DataHelper.IsNullOrVoid(actionModificationRaideurEcran.NiveauSuperieur))
            {
                // les parametres par defaut pour cette action sont sur l'entiere longeur de l'ecran
                Data lNiveauInferieur = actionModificationRaideurEcran.NiveauInferieur;
                Data lNiveauSuperieur = actionModificationRaideurEcran.NiveauSuperieur;
                // on ajoute le premier element otiginal de l'ecran a la première position
                // (pour le cas ou l'action se fait sur tout l'ecran)
                bool ajouteNouvelleSection = false;
                Int32 debutIndex = 0;
                // When the range starts at the head, the new section becomes the top one and the
                // sections it covers are removed below.
                if (lNiveauSuperieur.Value == this.CoteTeteEcran.Value)
                {
                    this._Sections.Insert(0, secEffetModifRaideur);
                    debutIndex = 1;
                    ajouteNouvelleSection = true;
                }
                // The loop changes _Sections while it runs, so i is moved back or pushed past
                // Count by hand to stop the loop.
                for (Int32 i = debutIndex; i < _Sections.Count; i++)
                {
                    SectionEcran portionEcranCourant = _Sections[i];
                    // si le niveau du pied de la portion d'ecran courant rentre dans l'intervalle de niveaux
                    if (Project.Point1EstEnDessousOuMemeNiveauQuePoint2(portionEcranCourant.CoteSection, lNiveauSuperieur))
                    {
                        if (ajouteNouvelleSection)
                        {
                            // Sections whose feet are inside the range are covered by the new
                            // section and are removed.
                            if (Project.Point1EstAuDessusOuMemeNiveauQuePoint2(portionEcranCourant.CoteSection, lNiveauInferieur))
                            {
                                // ecrase la section avec la nouvelle
                                if (portionEcranCourant.CoteSection.Value == lNiveauInferieur.Value)
                                    secEffetModifRaideur.CoteSection.Value = portionEcranCourant.CoteSection.Value;
                                _Sections.Remove(portionEcranCourant);
                                i--;  // on est oblige de reculer de 1 afin de compenser le fait qu'on a supprime un element de la liste on evite de sauter un element dans la boucle
                            }
                            // sinon elle est au dessus et ne sera pas affectee par la nouvelle section
                            else
                            {
                                // The first section whose foot lies below the range extends past
                                // it. The new section then ends at NiveauInferieur, and the
                                // remaining sections are kept.
                                secEffetModifRaideur.CoteSection.Value = lNiveauInferieur.Value;
                                i = _Sections.Count; // on sort de la boucle for() si le pied de l'ecran est entierement defini on ne cerche plus
                            }
                        }
                        else
                        {
                            SectionEcran sectEgalement = null;
                            // si la section frame le niveau inferieur de la nouvelle section
                            if (Project.Point1EstEnDessousDePoint2(portionEcranCourant.CoteSection, lNiveauInferieur))
                            {
                                // si elle existe deja, on prepare la duplication si elle est breakee dans l'etape suivante
                                sectEgalement = new SectionEcran(portionEcranCourant);
                            }
                            if (i < _Sections.Count - 1)
                            {
                                // On divise la section
                                if (sectEgalement != null)
                                    _Sections.Insert(i + 1, sectEgalement);
                                // The section that was found is shortened so that it ends at the
                                // top of the range, and the new section is inserted directly after
                                // it.
                                portionEcranCourant.CoteSection.Value = lNiveauSuperieur.Value; // on atteri le pied de la portion d'ecran au niveau voulue
                                i++;
                                _Sections.Insert(i, secEffetModifRaideur);
                            }
                            // La section se trouve a la fin de l'ecran on peut en profiter pour eviter deux diviser la section
                            else
                            {
                                portionEcranCourant.CoteSection.Value = lNiveauSuperieur.Value; // on atteri le pied de la portion d'ecran au niveau voulue
                                secEffetModifRaideur.CoteSection.Value = lNiveauInferieur.Value; // coller la section
                                _Sections.Add(secEffetModifRaideur);
                                if (sectEgalement != null)
                                    _Sections.Add(sectEgalement);
                                i = _Sections.Count; // on sort de la boucle for() si le pied de l'ecran est entierement defini on ne cerche plus
                            }
                            ajouteNouvelleSection = true;
                        }
                    }
                }
            }
        }

        #region IEventSource<ProprietesEcran> Members

        public event Action<ProprietesEcran> Updated;
        public event Action<ProprietesEcran> SaveTo;
        public event Action<ProprietesEcran> ShallUnsubscribe;

        /// <summary>
        /// SaveTo and Updated are called only when a handler is attached.
        /// </summary>
        public void OnNeedSaveTo(IEventSinkBase mySinkObject)
        {
            if (this.SaveTo != null)
                this.SaveTo(this);
            if (this.Updated != null)
                this.Updated(this);
        }

        /// <summary>
        /// A null source type counts as a match and detaches every handler.
        /// </summary>
        public void OnDies(IEventSinkBase mySinkObject, Type mySourceType)
        {
            if (mySourceType == null || mySourceType == this.GetType())
            {
                // on detache tous les destinataires d'interet
                this.Updated = null;
                this.SaveTo = null;

                if (ShallUnsubscribe != null)
                    ShallUnsubscribe(this);
                ShallUnsubscribe = null;
            }
        }

        #endregion

        /// <summary>
        /// In a depth-based project a negative level is rejected. With no active project, or with
        /// an elevation-based project, any level passes.
        /// </summary>
        internal static bool CheckNiveau(Data niveau, out string errorMessage)
        {
            errorMessage = string.Empty;
            if (Project.ActiveProject != null && (Project.ActiveProject.ProjectOptions.TypeProjetCotesProfondeurs == ProjectOptions.EnumTypeProjetCotesProfondeurs.Profondeurs) && !niveau.IsVoid && niveau.Value < 0)
            {
                errorMessage = "CommonErrors.NiveauNegatifProjetProfondeur";
                return false;
            }
            return true;
        }
    }
}
