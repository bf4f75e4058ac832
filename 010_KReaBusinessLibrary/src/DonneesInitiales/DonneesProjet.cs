using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using KReaBusinessLibrary.Actions;
using KReaBusinessLibrary.CasDeCharges;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Resultats;
using KReaBusinessLibrary.Serialization;
using KReaBusinessLibrary.Localization;
using KReaBusinessLibrary.Printing;
using KReaBusinessLibrary.Printing.LineToPrintWizards;

namespace KReaBusinessLibrary.DonneesInitiales
{

    /// <summary>
    /// Données d'un projet : écran, couches de sol, phasage et niveau phréatique.
    /// </summary>
    public class DonneesProjet : IEventSource<DonneesProjet>, ITransposable
    {

        #region Attributs

        /// <summary>
        /// Les couches de sol.
        /// </summary>
        private List<Soil> _CouchesSol;

        /// <summary>
        /// Le phasage.
        /// </summary>
        private Phasage _Phasage;

        #endregion

        #region Accesseurs

        /// <summary>
        /// Getter/setter du projet parent
        /// </summary>
        [XmlIgnore]
        public Project ParentProject { get; set; }

        /// <summary>
        /// Getter/setter des paramètres caractéristiques de l'écran.
        /// </summary>
        public ProprietesEcran ProprietesEcran { get; set; }

        /// <summary>
        /// Getter/setter des couches de sol.
        /// </summary>
        public List<Soil> CouchesSol
        {
            get
            {
                // Every read re-sorts the layers by roof level and renumbers Numero from 1, so
                // Numero always follows the current order and is never kept from the input. Code
                // that holds an index into the list across a change of roof levels must read the
                // property again.
                this._CouchesSol.Sort(Soil.CompareSoilDataByNiveauToit);
                int i = 1;
                foreach (Soil sm in this._CouchesSol)
                        {
                    sm.Numero = i;
                        i++;
                    }
                return this._CouchesSol;
                }
            set { this._CouchesSol = value; }
            }
        
        /// <summary>
        /// Getter/setter du phasage.
        /// </summary>
        public Phasage Phasage
        {
            get
            {
                return this._Phasage;
            }
            set
            {
                this._Phasage = value;
                // The setter always sets the back-reference, so assigning null throws.
                this._Phasage.ParentDonneesProjet = this;
            }
        }

        /// <summary>
        /// Getter/setter de la cote du niveau phréatique.
        /// </summary>
        public Data NiveauPhreatique { get; set; }

        /// <summary>
        /// Indique si les données projet possèdent un résultat Kranz.
        /// </summary>
        [XmlIgnore]
        public bool HasKranzResult
        {
            get
            {
                foreach (Phase p in this.Phasage.Phases)
                {
                    if (p.ResultatsELU is ResultatsELUMISS)
                    {
                        ResultatsELUMISS elu = (ResultatsELUMISS)p.ResultatsELU;

                        if (elu.VerifBilanKranz != null && elu.VerifBilanKranz.LignesVerifBilanKranz.Count > 0)
                            return true;
                    }
                }

                return false;
            }
        }

        #endregion

        #region Constructeur

        /// <summary>
        /// Constructeur par défaut.
        /// </summary>
        private DonneesProjet()
        {
            // The property setter is used so that the back-reference is set.
            this.Phasage = new Phasage(this);
            this.ProprietesEcran = new ProprietesEcran();
            this.CouchesSol = new List<Soil>();
            this.NiveauPhreatique = new Data("zw", EnumDataType.DistanceCote, false);
        }

        /// <summary>
        /// Inverse les actions au sein des différents attributs dont c'est nécessaire
        /// </summary>
        internal void InverseActions()
        {
            this.Phasage.InverseAction();
        }

        /// <summary>
        /// Transpose les données
        /// </summary>
        /// <param name="refValue"></param>
        public void Transpose(double refValue)
        {
            // niveau phréatique
            ExtensionMethods.Transpose(NiveauPhreatique, refValue);

            // phasage
            this.Phasage.Transpose(refValue);

            // écran
            this.ProprietesEcran.Transpose(refValue);

            // couches de sol
            foreach (Soil soil in CouchesSol)
            {
                soil.Transpose(refValue);
            }
        }

        #endregion

        #region Methodes

        /// <summary>
        /// Intialise les données du projet.
        /// </summary>
        /// <param name="project">Projet parent.</param>
        public DonneesProjet(Project project)
            : this()
        {
            this.ParentProject = project;
        }

        /// <summary>
        /// Initialisation des informations de source depuis KBXLenght
        /// </summary>
        public void InitSource()
        {
            Phasage.InitSource();
        }

        /// <summary>
        /// Vérifier si le sol initial est sur les deux côtés identique.
        /// </summary>
        /// <returns>si le sol est identique sur les deux côtés</returns>
        public bool CheckSoilPhaseInitial()
        {
            bool geomSolInitial = true;
            if (this.Phasage.Phases.Count > 0)
            {
                // The comparison is made at phase 0 only, with both sides computed by
                // GetNiveauSolDroitEcran.
                Data coteZGauche = GetNiveauSolDroitEcran(KReaAction.EnumCoteParoi.Gauche, 0);
                Data coteZDroite = GetNiveauSolDroitEcran(KReaAction.EnumCoteParoi.Droite, 0);
                geomSolInitial = coteZGauche.Value == coteZDroite.Value;
            }

            return geomSolInitial;
        }

        /// <summary>
        /// Vérifier si la nappe initiale sur les deux côtés est la mme.
        /// </summary>
        /// <returns>si le sol est identique sur les deux côtés</returns>
        public bool CheckWaterPhaseInitial()
        {
            bool geomNapInitial = true;

            ActionHydraulique gauche = GetLastActionDutype<ActionHydraulique>(KReaAction.EnumActions.ActionHydraulique, KReaAction.EnumCoteParoi.Gauche, 0);
            ActionHydraulique droite = GetLastActionDutype<ActionHydraulique>(KReaAction.EnumActions.ActionHydraulique, KReaAction.EnumCoteParoi.Droite, 0);

            // phase initiale sans action hydraulique
            if ((droite == null) && (gauche == null))
                return true;

            // A hydraulic action on one side and none on the other counts as different initial
            // water levels.
            if((droite!= null) && (gauche != null))
                geomNapInitial = droite.IsIdenticalTo(gauche);
            else
                geomNapInitial = false;

            // vérification des géométries des nappes initiales identique
            return geomNapInitial;
        }

        /// <summary>
        /// Met à jour les références des actions après un chargement de projet.
        /// </summary>
        public void UpdateReferencesAfterProjectLoad()
        {
            // The parent links are rebuilt first, because GetListeSols below walks the phases and
            // actions through them.
            foreach (Phase phase in _Phasage.Phases)
            {
                phase.ParentPhasage = _Phasage;

                foreach (KReaAction current in phase.Actions)
                {
                    current.ParentPhase = phase;

                    if (current is ActionRedefinitionCouchesSols)
                    {
                        if (((ActionRedefinitionCouchesSols)current).SolAModifier != null)
                        {
                            // mise à jour du sol à modifier
                            List<Soil> sols = GetListeSols(current.CoteApplication, phase.NumeroPhase, true, true, false);
                            foreach (Soil sol in sols)
                            {
                                if (sol.Identifiant == ((ActionRedefinitionCouchesSols)current).SolAModifier.Identifiant)
                                    ((ActionRedefinitionCouchesSols)current).SolAModifier = sol;
                            }
                        }
                    }
                }

                // mise à jour des résultats ELS
                if (phase.ResultatsELS != null)
                {
                    phase.ResultatsELS.UpdateReferencesAfterProjectLoad(this.Phasage);
                }

                // mise à jour des résultats ELU
                if (phase.ResultatsELU != null)
                {
                    phase.ResultatsELU.UpdateReferencesAfterProjectLoad(this.Phasage);
                }
            }

            // mise à jour des résultats enveloppes
            if (_Phasage.ResultatsEnveloppesELS != null)
            {
                foreach (ResultatsEnveloppe resultatsEnveloppe in _Phasage.ResultatsEnveloppesELS)
                {
                    resultatsEnveloppe.UpdateReferencesAfterProjectLoad(this.Phasage);
                }
            }

            if (_Phasage.ResultatsEnveloppesELU != null)
            {
                foreach (ResultatsEnveloppe resultatsEnveloppe in _Phasage.ResultatsEnveloppesELU)
                {
                    resultatsEnveloppe.UpdateReferencesAfterProjectLoad(this.Phasage);
                }
            }
        }

        /// <summary>
        /// Copie les couches de sol et le niveau phréatique depuis les données fournies en argument
        /// </summary>
        /// <param name="source">données depuis lesquelles copier les couches de sol</param>
        /// <param name="copieIdentifiantsSols">indique s'il faut reprendre les identifiants des sols de la source</param>
        public void CopySoilsAndWaterLevelFrom(DonneesProjet source, bool copieIdentifiantsSols)
        {
            if (source != null)
            {
                {
                    this.CouchesSol.Clear();
                    foreach (Soil sol in source.CouchesSol)
                    {
                        Soil copieSol = new Soil();
                        copieSol.CopyFrom(sol);
                        // conservation de l'identifiant du sol
                        if (copieIdentifiantsSols)
                            copieSol.Identifiant = sol.Identifiant;
                        this.CouchesSol.Add(copieSol);
                    }

                    this.NiveauPhreatique.CopyFrom(source.NiveauPhreatique);
                }
            }
        }

        /// <summary>
        /// Indique si les données sont correctes (en particulier pour les sols)
        /// </summary>
        /// <param name="firstErrorSoil">si mauvaises données, ce paramètre contient un des sols dans lequel se trouvent de mauvaises données</param>
        /// <returns>true si les données des sols sont correctes</returns>
        public bool CheckIntegrity(out Soil firstErrorSoil)
        {
            firstErrorSoil = null;
            // An empty soil list fails the check. Every soil is still checked, so each one
            // collects its own errors, but only the first faulty soil is returned.
            List<Soil> couchesSol = this.CouchesSol;
            bool resultat = couchesSol.Count > 0;
            foreach (Soil soil in couchesSol)
            {
                if (!soil.CheckIntegrity(couchesSol))
                {
                    resultat = false;
                    if (firstErrorSoil == null)
                        firstErrorSoil = soil;
                }
            }
            // vérification que le niveau de nappe soit le format attendu
            Data tmp = DataHelper.CheckDataFormat(NiveauPhreatique);

            if (!DataHelper.IsNullOrVoid(tmp))
            {
                NiveauPhreatique.CopyFrom(tmp);

                // vérification que le niveau de nappe soit dans les limites possibles
                string message;
                // The range check is done against the wall properties, and its message is attached
                // to NiveauPhreatique.
                if (!ProprietesEcran.CheckNiveau(tmp, out message))
                {
                    NiveauPhreatique.ErrorMessages.Add(message);
                    resultat = false;
                }
            }
            else
                resultat = false;

            return resultat;
        }

        /// <summary>
        /// Retourne la liste des résultats à afficher dans l'onglet synthese, dans l'ordre croissant des phases, suivie de la ligne des maxima.
        /// </summary>
        /// <param name="forElu">si true, la liste correspond aux enveloppes ou stade de ruine, si false, ELS</param>
        /// <returns>liste des lignes de synthèse par phase, suivie de la ligne des maxima</returns>
        public List<LigneResultatSynthese> GetListResultatsSynthese
            (bool forElu, bool includeCombination = false, ICombinaisonsDecoder combinaisonDecoder=null)
        {
            List<LigneResultatSynthese> lstResult = new List<LigneResultatSynthese>();

            if (this.Phasage.Phases.Count > 0)
            {
                int index = 0;
                Data maxDep = new Data();
                Data maxDeplacement = new Data();
                Data maxMoment = new Data();
                Data maxNormal = new Data();
                Data maxTranchant = new Data();
                Data minButee = new Data();
                Data maxValeurCalcMoment = new Data();
                Data maxValeurCalcNormal = new Data();
                Data maxValeurCalcTranchant = new Data();
                SerializableDictionary<KReaAction, ResultatsEffortsAncrage> dicEffortsAncragesMaxi = new SerializableDictionary<KReaAction, ResultatsEffortsAncrage>();

                // dictionnaire créé afin de savoir toutes les actions présentes
                foreach (Phase phase in this.Phasage.Phases)
                {
                    if (phase.NumeroPhase == 0)
                        continue;

                    if (forElu == false)
                    {
                        ResultatsELS elsConcerne = phase.ResultatsELS;
                        // HasResults must be true before the ELS or ELU results are dereferenced.
                        if (phase.HasResults(ParentProject.ProjectOptions.EffectuerVerificationsELU) && elsConcerne.ResultatsEffortsAncrages != null)
                        {
                            foreach (var kvp in elsConcerne.ResultatsEffortsAncrages)
                            {
                                if (!dicEffortsAncragesMaxi.ContainsKey(kvp.Key))
                                    dicEffortsAncragesMaxi.Add(kvp.Key, ResultatsEffortsAncrage.GetEmpty(kvp.Value));
                            }
                        }
                    }
                    else
                    {
                        ResultatsELU eluConcerne = phase.ResultatsELU;
                        if (phase.HasResults(ParentProject.ProjectOptions.EffectuerVerificationsELU) && eluConcerne.ResultatsEffortsAncrages != null)
                        {
                            foreach (var kvp in eluConcerne.ResultatsEffortsAncrages)
                            {
                                if (!dicEffortsAncragesMaxi.ContainsKey(kvp.Key))
                                    dicEffortsAncragesMaxi.Add(kvp.Key, ResultatsEffortsAncrage.GetEmpty(kvp.Value));
                            }
                        }
                    }
                }

                // remplissage des résultats
                foreach (Phase phase in this.Phasage.Phases)
                {
                    // on ne prend pas en compte la phase 0
                    if (phase.NumeroPhase == 0)
                        continue;

                    if (phase.HasResults(ParentProject.ProjectOptions.EffectuerVerificationsELU))
                    {
                        LigneResultatSynthese lr = this.GetLigneResultatSynthese(forElu, phase.NumeroPhase, phase.ResultatsELS, phase.ResultatsELU, dicEffortsAncragesMaxi);
                        maxDep = DataHelper.GetMinOrMaxData(maxDep, lr.DeplacementEnTete);
                        maxDeplacement = DataHelper.GetMinOrMaxData(maxDeplacement, lr.DeplacementMax);
                        maxMoment = DataHelper.GetMinOrMaxData(maxMoment, lr.MomentMax);
                        maxNormal = DataHelper.GetMinOrMaxData(maxNormal, lr.NormalMax);
                        maxTranchant = DataHelper.GetMinOrMaxData(maxTranchant, lr.EffortTranchantMax);
                        // The passive pressure ratio keeps the minimum, unlike the other values,
                        // which keep the maximum.
                        minButee = DataHelper.GetMinOrMaxData(minButee, lr.RapportButee, false);
                        maxValeurCalcMoment = DataHelper.GetMinOrMaxData(maxValeurCalcMoment, lr.ValeurCalculMomentMax);
                        maxValeurCalcNormal = DataHelper.GetMinOrMaxData(maxValeurCalcNormal, lr.ValeurCalculNormalMax);
                        maxValeurCalcTranchant = DataHelper.GetMinOrMaxData(maxValeurCalcTranchant, lr.ValeurCalculEffortTranchantMax);
                        lstResult.Add(lr);

                        // Calcul des résultats pour les combinaisons
                        if (includeCombination)
                        {
                            List<KReaBusinessLibrary.CasDeCharges.Combinaison> combinaison = Project.ActiveProject.ProjectOptions.CombinaisonsDeCharges.IsEnabled
                                ? Project.ActiveProject.ProjectOptions.CombinaisonsDeCharges.GetCombinaisonsDemandeesForPhase(phase.NumeroPhase)
                                : new List<KReaBusinessLibrary.CasDeCharges.Combinaison>();

                            // Phases[phase.NumeroPhase] relies on each phase's number equalling
                            // its index in Phases.
                            ResultatsCombinaisons resCombis = combinaisonDecoder.GetResultatsCombinaisonsForPhase(this.Phasage.Phases[phase.NumeroPhase]);

                            // The combination results hold both walls, and this wall is picked by
                            // reference identity with DonneesProjet1.
                            ResultatsCombinaisonsEcran resEcranCombi = ReferenceEquals(this.ParentProject.DonneesProjet1, this) ? resCombis.resultatEcran1 : resCombis.resultatEcran2;
                            for (int combiIndex = 0; combiIndex < combinaison.Count; combiIndex++)
                            {
                                // Combination results are indexed in the same order as the
                                // requested combinations, so both lists must stay aligned.
                                LigneResultatSynthese lrCombi = this.GetLigneResultatSynthese(forElu, phase.NumeroPhase, resEcranCombi.ResultatsELS[combiIndex], resEcranCombi.ResultatsELU[combiIndex], dicEffortsAncragesMaxi);
                                lrCombi.NumeroCombinaison = combinaison[combiIndex].Numero;
                                lstResult.Add(lrCombi);
                            }
                        }
                    }
                }

                SerializableDictionary<KReaAction, ResultatsEffortsAncrage> maxEffortsPhase = new SerializableDictionary<KReaAction, ResultatsEffortsAncrage>();

                foreach (KReaAction kAct in dicEffortsAncragesMaxi.Keys)
                {
                    maxEffortsPhase.Add(kAct, dicEffortsAncragesMaxi[kAct]);
                }

                foreach (KReaAction kAct in dicEffortsAncragesMaxi.Keys)
                {
                    ResultatsEffortsAncrage maxAncrage = null;
                    // The maximum per anchor starts from null and folds over every line, including
                    // the combination lines.
                    foreach (LigneResultatSynthese lrs in lstResult)
                    {
                        maxAncrage = lrs.ListEffortsAncrages[kAct].GetMax(maxAncrage);
                    }

                    maxEffortsPhase[kAct] = maxAncrage;
                }

                // The maxima line takes number 0. Phase 0 is never listed, so this number marks
                // the line as the maxima line.
                LigneResultatSynthese lrSyntheseMaxM = new LigneResultatSynthese(index, maxDep, maxDeplacement, maxMoment, maxNormal, maxTranchant, minButee, maxValeurCalcMoment, maxValeurCalcNormal, maxValeurCalcTranchant, maxEffortsPhase);
                lstResult.Add(lrSyntheseMaxM);
            }

            return lstResult;
        }

        /// <summary>
        /// Retourne les données de synthèse relatives au muraillon en tête pour une phase donnée.
        /// </summary>
        /// <param name="resultatsEls">résultats ELS</param>
        /// <param name="resultatsElu">résultats ELU</param>
        /// <param name="numeroPhase">no de la phase</param>
        /// <returns></returns>
        private LigneResultatSynthese GetLigneResultatSynthese
            (bool forElu, int numeroPhase, ResultatsELS resultatsEls, ResultatsELU resultatsElu, SerializableDictionary<KReaAction, ResultatsEffortsAncrage> dicEffortsAncragesSrc)
        {
            // The head displacement starts at 0, so a phase whose lines all have zero displacement
            // reports 0.
            Data maxDep = new Data("d", 0.0, EnumDataType.PetiteDistance, false);
            Data maxDeplacement = new Data();
            Data maxMoment = new Data();
            Data maxNormal = new Data();
            Data maxTranchant = new Data();
            Data minButee = new Data();
            ResultatsELU.EnumTypeResultatELU comboTypeVerifElu = ResultatsELU.EnumTypeResultatELU.MEL;
            Data maxValeurCalcMoment = new Data();
            Data maxValeurCalcNormal = new Data();
            Data maxValeurCalcTranchant = new Data();

            bool equilibreHor = false;
            Data sommeVy = new Data();
            // Kranz stays true unless an ELU MISS line fails, so ELS and MEL lines always report
            // true.
            bool kranz = true;
            SerializableDictionary<KReaAction, ResultatsEffortsAncrage> dicEffortsAncrages = new SerializableDictionary<KReaAction, ResultatsEffortsAncrage>();

            // The shared dictionary is copied so that each line owns its own entries. Anchors not
            // active at this phase keep the empty placeholder.
            foreach (var kvp in dicEffortsAncragesSrc)
            {
                dicEffortsAncrages.Add(kvp.Key, kvp.Value);
            }

            if (forElu == false)
            {
                foreach (var kvp in resultatsEls.ResultatsEffortsAncrages)
                {
                    // Only anchors active at this phase replace their placeholder with this
                    // phase's forces.
                    if (this.Phasage.GetActionsActivesAtPhase(kvp.Key.TypeAction, this.Phasage.Phases[numeroPhase], this.Phasage).Any(n => n.NumeroAction == kvp.Key.NumeroAction))
                    {
                        dicEffortsAncrages[kvp.Key] = kvp.Value;
                    }
                }

                // The head displacement is the first line with a non-zero displacement, so it
                // depends on the lines being ordered from the top of the wall.
                LigneResultatsELS lrMaxUx = resultatsEls.LignesResultats.Find(n => n.Deplacement.Value != 0);
                if (lrMaxUx != null && !lrMaxUx.Deplacement.IsVoid)
                {
                    maxDep.Value = lrMaxUx.Deplacement.Value;
                }

                foreach (LigneResultatsELS lr in resultatsEls.LignesResultats)
                {
                    maxDeplacement = DataHelper.GetMinOrMaxData(maxDeplacement, lr.Deplacement);
                    maxMoment = DataHelper.GetMinOrMaxData(maxMoment, lr.ValeurCaracteristiqueMomentFlechissant);
                    maxNormal = DataHelper.GetMinOrMaxData(maxNormal, lr.ValeurCaracteristiqueEffortNormal);
                    maxTranchant = DataHelper.GetMinOrMaxData(maxTranchant, lr.ValeurCaracteristiqueEffortTranchant);
                }

                minButee = resultatsEls.RapportDesButeesCaracteristiques;
            }
            else if (resultatsElu is ResultatsELUMEL)
            {
                ResultatsELUMEL resMel = (ResultatsELUMEL)resultatsElu;

                foreach (var kvp in resMel.ResultatsEffortsAncrages)
                {
                    if (this.Phasage.GetActionsActivesAtPhase(kvp.Key.TypeAction, this.Phasage.Phases[numeroPhase], this.Phasage).Any(n => n.NumeroAction == kvp.Key.NumeroAction))
                    {
                        dicEffortsAncrages[kvp.Key] = kvp.Value;
                    }
                }

                LigneResultatsELU lrMaxUx = resMel.LignesResultats.Find(n => n.Deplacement.Value != 0);
                if (lrMaxUx != null && !lrMaxUx.Deplacement.IsVoid)
                {
                    maxDep.Value = lrMaxUx.Deplacement.Value;
                }

                comboTypeVerifElu = ResultatsELU.EnumTypeResultatELU.MEL;
                foreach (LigneResultatsELUMEL lr in resMel.LignesResultats)
                {
                    maxDeplacement = DataHelper.GetMinOrMaxData(maxDeplacement, lr.Deplacement);
                    maxValeurCalcMoment = DataHelper.GetMinOrMaxData(maxValeurCalcMoment, lr.ValeurCalculMomentFlechissant);
                    maxValeurCalcNormal = DataHelper.GetMinOrMaxData(maxValeurCalcNormal, lr.ValeurCalculEffortNormal);
                    maxValeurCalcTranchant = DataHelper.GetMinOrMaxData(maxValeurCalcTranchant, lr.ValeurCalculEffortTranchant);
                }

                equilibreHor = resMel.VerifDefButMEL.EstJustifie;
                sommeVy = resMel.VerifBilanVertMEL.ResultanteEffortsVerticaux;
            }
            else if (resultatsElu is ResultatsELUMISS)
            {
                ResultatsELUMISS resMiss = (ResultatsELUMISS)resultatsElu;

                foreach (var kvp in resMiss.ResultatsEffortsAncrages)
                {
                    if (this.Phasage.GetActionsActivesAtPhase(kvp.Key.TypeAction, this.Phasage.Phases[numeroPhase], this.Phasage).Any(n => n.NumeroAction == kvp.Key.NumeroAction))
                    {
                        dicEffortsAncrages[kvp.Key] = kvp.Value;
                    }
                }

                LigneResultatsELU lrMaxUx = resMiss.LignesResultats.Find(n => n.Deplacement.Value != 0);
                if (lrMaxUx != null && !lrMaxUx.Deplacement.IsVoid)
                {
                    maxDep.Value = lrMaxUx.Deplacement.Value;
                }

                comboTypeVerifElu = ResultatsELU.EnumTypeResultatELU.MISS;
                foreach (LigneResultatsELU lr in resMiss.LignesResultats)
                {
                    maxDeplacement = DataHelper.GetMinOrMaxData(maxDeplacement, lr.Deplacement);
                    maxValeurCalcMoment = DataHelper.GetMinOrMaxData(maxValeurCalcMoment, lr.ValeurCalculMomentFlechissant);
                    maxValeurCalcNormal = DataHelper.GetMinOrMaxData(maxValeurCalcNormal, lr.ValeurCalculEffortNormal);
                    maxValeurCalcTranchant = DataHelper.GetMinOrMaxData(maxValeurCalcTranchant, lr.ValeurCalculEffortTranchant);
                }

                equilibreHor = resMiss.VerifDefButMISS.EstJustifie;
                sommeVy = resMiss.VerifBilanVertMISS.ResultanteEffortsVerticaux;

                foreach (var item in resMiss.VerifBilanKranz.LignesVerifBilanKranz)
                {
                    // A single failing Kranz line marks the whole phase as failing.
                    if (!item.IsOk)
                        kranz = false;
                }
            }

            return new LigneResultatSynthese(numeroPhase, maxDep, maxDeplacement, maxMoment, maxNormal, maxTranchant, minButee, comboTypeVerifElu, maxValeurCalcMoment, maxValeurCalcNormal, maxValeurCalcTranchant, dicEffortsAncrages, equilibreHor, sommeVy, kranz);
        }

        /// <summary>
        /// Retourne l'indice dans la liste des sols du sol qui est à la cote Z ; en cas de problème retourne -1.
        /// </summary>
        /// <param name="listeSols">liste de sols dans laquelle le sol à trouver est recherché</param>
        /// <param name="Z">cote de recherche du sol</param>
        /// <param name="zEstUnDoublon">indique si la cote Z correspond effectivement à la cote max d'un sol</param>
        /// <returns>L'indice dans la liste des sols du sol qui est à la cote Z ; en cas de problème retourne -1.</returns>
        public int GetSoilIndexALaCoteZ(List<Soil> listeSols, Data Z, bool zEstUnDoublon)
        {
            // The list must be ordered from the top layer down, as CouchesSol returns it. A Z
            // above the top roof or an empty list gives -1, and a Z below every roof keeps the
            // default, which is the last layer.
            int nbSols = listeSols.Count;
            int soilIndex = nbSols - 1;
            if (nbSols == 0)
            {
                return -1;
            }
            if (Project.Point1EstAuDessusDePoint2(Z, listeSols[0].NiveauToitCouche))
            {
                return -1;
            }
            if (Z.Value == listeSols[0].NiveauToitCouche.Value)
            {
                soilIndex = 0;
            }
            else
            {
                // valeur dans le premier sol (indice 0), si on est au-dessus de l'indice 1, c'est que la recherche du sol à la cote z. s'arrête à l'indice 0
                for (int i = 0; i < nbSols - 1; i++)
                {
                    // zEstUnDoublon decides which layer owns a boundary. Example: roofs 0, -5, -10
                    // and Z = -5 give index 1 (the lower layer) when it is true and index 0 (the
                    // upper layer) when it is false.
                    if (zEstUnDoublon)
                    {
                        if (Project.Point1EstEnDessousOuMemeNiveauQuePoint2(Z, listeSols[i].NiveauToitCouche)
                        && Project.Point1EstAuDessusDePoint2(Z, listeSols[i + 1].NiveauToitCouche))
                        {
                            if (Z.Value == listeSols[i + 1].NiveauToitCouche.Value)
                            {
                                soilIndex = i + 1;
                            }
                            else
                            {
                                soilIndex = i;
                            }
                        }
                    }
                    else
                    {
                        if (Project.Point1EstEnDessousDePoint2(Z, listeSols[i].NiveauToitCouche)
                        && Project.Point1EstAuDessusOuMemeNiveauQuePoint2(Z, listeSols[i + 1].NiveauToitCouche))
                        {
                            soilIndex = i;
                        }
                    }
                }

            }
            return soilIndex;
        }

        /// <summary>
        /// Cette méthode donne le sol à la cote Z. Si elle ne trouve pas de sol elle retourne null.
        /// </summary>
        /// <param name="Z">Cote de recherche du sol (z quelle que soit la cote de l'écran).</param>
        /// <param name="coteParoi">Côté de la paroi (peut être indifférent).</param>
        /// <param name="aLaPhase">Phase de recherche (utilisé si listeSols non null).</param>
        /// <param name="zEstUnDoublon">true s'il s'agit de la recherche d'un sol en haut d'hydro.</param>
        /// <param name="listeSols">Liste de sols si elle est connue par ailleurs (sinon null).</param>
        /// <returns>Le sol aux coordonnées données, ou null s'il n'y a pas de sol en cet endroit.</returns>
        public Soil GetSolALaCoteZ(Data Z, KReaAction.EnumCoteParoi coteParoi, int aLaPhase, bool zEstUnDoublon, List<Soil> listeSols)
        {
            // Phase 0, or a null list, always searches the initial layers even if a list is
            // passed.
            if (aLaPhase > 0 && listeSols != null)
            {
                int soilIndex = GetSoilIndexALaCoteZ(listeSols, Z, zEstUnDoublon);
                return soilIndex >= 0 ? listeSols[soilIndex] : null;
            }

            int soilIndexInit = GetSoilIndexALaCoteZ(CouchesSol, Z, zEstUnDoublon);
            return soilIndexInit >= 0 ? CouchesSol[soilIndexInit] : null;
            }

        /// <summary>
        /// Donne une valeur d'un paramètre d'un sol à la cote donnée
        /// </summary>
        /// <param name="Z">Cote de recherche du sol (z quelle que soit la cote de l'écran).</param>
        /// <param name="parametre">Type de paramètre de sol à rechercher</param>
        /// <param name="coteParoi">Côté de la paroi du sol à considérer (mais peut être GaucheEtDroite)</param>
        /// <param name="aLaPhase">Phase à considérer (si geometrieSols == null)</param>
        /// <param name="zEstUnDoublon">Donner la valeur vraie s'il s'agit de la recherche en haut d'hydrodynamique. Voir méthode GetSoilIndex</param>
        /// <param name="geometrieSols">liste de sols composant la géométrie à la phase considérée. Si null, utilisation de la géométrie initiale.</param>
        /// <returns>Valeur d'un paramètre d'un sol à la cote donnée</returns>
        public Data GetSoilDataAtZ(Data Z, Soil.EnumSoilParameters parametre, KReaAction.EnumCoteParoi coteParoi, int aLaPhase, bool zEstUnDoublon, List<Soil> geometrieSols)
        {
            Soil solTrouve = GetSolALaCoteZ(Z, coteParoi, aLaPhase, zEstUnDoublon, geometrieSols);
            if (solTrouve == null)
            {
                // When no layer lies at Z, the result is an empty unitless Data rather than null.
                return new Data("", EnumDataType.SansUnite, false);
            }
            return solTrouve.getParametre(parametre);
        }

        /// <summary>
        /// Retourne la liste des sols initiaux (dont hors-profil) et des remblais.
        /// </summary>
        /// <returns></returns>
        public List<Soil> GetSolsEtRemblaisInitiaux(int jusquALaPhase = -1)
        {
            List<Soil> sols = new List<Soil>();

            // Fills come first, in action order, followed by the initial layers.
            List<ActionRemblaiement> remblais = this.Phasage.GetAllActionsOfType(KReaAction.EnumActions.Remblaiement, jusquALaPhase, false).Select((n) => (n as ActionRemblaiement)).ToList();
            foreach (ActionRemblaiement action in remblais) sols.Add(action.SolRemblai);

            sols.AddRange(CouchesSol);

            return sols;
        }

        /// <summary>
        /// Retourne vrai si le sol en paramètre fait partie des sols initiaux ou craies.
        /// </summary>
        /// <param name="sol">le sol à vérifier</param>
        /// <returns>vrai si le sol en paramètre existe dans les sols des données projets, craies</returns>
        public bool ExisteSolDansDonneesProjet(Soil sol)
        {
            return Soil.IsSolInListSols(sol, this.CouchesSol);
        }

        /// <summary>
        /// Retourne la géométrie du sol à la phase choisie pour un côté de paroi donné
        /// </summary>
        /// <param name="coteParoi">côté de paroi du sol à considérer</param>
        /// <param name="aLaPhase">phase à considérer (si geometrieSols == null)</param>
        /// <param name="inclureSolsInitiaux">indique s'il faut prendre en compte les sols initiaux</param>
        /// <param name="inclureRemblais">indique s'il faut prendre en compte les remblais</param>
        /// <param name="forceNiveauHautTalus">idique si la force s'effectue au niveau haut d'un talus ou risberme</param>
        /// <param name="forceNiveauBasTalus">idique si la force s'effectue au niveau bas d'un talus ou risberme</param>
        /// <param name="ignoreError">indique s'il faut ignorer les actions qui sont en erreur dans le calcul de la géométrie</param>
        /// <returns>Liste des sols composant la géométrie</returns>
        public List<Soil> GetGeometrieSol(KReaAction.EnumCoteParoi coteParoi, int aLaPhase, bool inclureSolsInitiaux = true, bool inclureRemblais = true, bool forceNiveauHautTalus = false, bool inclureSolExcaves = false, bool forceNiveauBasTalus = false, bool ignoreError = false, bool inclureRedef = true)
        {
            List<Soil> geometrieCouchesSol = new List<Soil>();

            // côté de la paroi est un cas particulier
            if (coteParoi == KReaAction.EnumCoteParoi.GaucheEtDroite)
            {
                if (inclureSolsInitiaux)
                {
                    List<Soil> solsGauche = GetGeometrieSol(KReaAction.EnumCoteParoi.Gauche, aLaPhase, inclureSolsInitiaux, inclureRemblais, forceNiveauHautTalus, inclureSolExcaves, forceNiveauBasTalus, ignoreError, inclureRedef);
                    List<Soil> solsDroite = GetGeometrieSol(KReaAction.EnumCoteParoi.Droite, aLaPhase, inclureSolsInitiaux, inclureRemblais, forceNiveauHautTalus, inclureSolExcaves, forceNiveauBasTalus, ignoreError, inclureRedef);
                    foreach (Soil solGauche in solsGauche)
                    {
                        if (Soil.IsSolInListSols(solGauche, solsDroite))
                        {
                            geometrieCouchesSol.Add(solGauche);
                        }
                    }

                    solsDroite = null;
                }
            }
            else
            {
                // les sols initiaux
                foreach (Soil soilInit in GetListeSols(coteParoi, aLaPhase, inclureSolsInitiaux, false, inclureRedef))
                {
                    // The layers are copied so that geometry changes such as lowered roofs never
                    // alter the project soils. The source identifier is kept so that redefinitions
                    // and callers can still match layers by Identifiant.
                    geometrieCouchesSol.Add(new Soil());
                    geometrieCouchesSol[geometrieCouchesSol.Count - 1].CopyFrom(soilInit);
                    // on prend l'identifiant du sol source donc on le met aussi à jour (pour retrouver le sol à modifier)
                    geometrieCouchesSol[geometrieCouchesSol.Count - 1].Identifiant = (soilInit).Identifiant;
                }

                for (int i = 0; i <= aLaPhase; i++)
                {
                    // les actions
                    foreach (KReaAction currentAction in _Phasage.Phases[i].Actions)
                    {
                        // les actions qui sont en erreur sont ignorées
                        // ignoreError est utilisé uniquement pour l'onglet édition/après vérification. Dans l'onglet édition on souhaite que les écrans reflètent les actions en erreur
                        if (!currentAction.HasError || ignoreError)
                        {
                            if (currentAction.TypeAction == KReaAction.EnumActions.RedefinitionCouchesSols && inclureRedef)
                            {
                                // redéfinition de sol
                                if (currentAction.CoteApplication == coteParoi || currentAction.CoteApplication == KReaAction.EnumCoteParoi.GaucheEtDroite)
                                {
                                    bool foundIt = false;
                                    // The search runs from the deepest layer up and stops at the
                                    // first layer whose identifier matches. Only one layer per
                                    // action is redefined.
                                    for (int solIndex = geometrieCouchesSol.Count - 1; !foundIt && solIndex >= 0; solIndex--)
                                    {
                                        if (((ActionRedefinitionCouchesSols)currentAction).SolAModifier != null && geometrieCouchesSol[solIndex].Identifiant == ((ActionRedefinitionCouchesSols)currentAction).SolAModifier.Identifiant)
                                        {
                                            // A redefinition replaces the properties of the layer
                                            // but not its position. The roof level read before
                                            // CopyFrom is written back so the geometry is
                                            // unchanged.
                                            double active = geometrieCouchesSol[solIndex].NiveauToitCouche.Value;
                                            geometrieCouchesSol[solIndex].CopyFrom(((ActionRedefinitionCouchesSols)currentAction).SolApresModifications);
                                            geometrieCouchesSol[solIndex].Identifiant = ((ActionRedefinitionCouchesSols)currentAction).SolApresModifications.Identifiant;
                                            geometrieCouchesSol[solIndex].isModified = true;
                                            geometrieCouchesSol[solIndex].NiveauToitCouche.Value = active;
                                            foundIt = true;
                                        }
                                    }

                                }
                            }
                            if (currentAction.TypeAction == KReaAction.EnumActions.Remblaiement && inclureRemblais)
                            {
                                // remblaiement
                                if (currentAction.CoteApplication == coteParoi)
                                {
                                    if (!((ActionRemblaiement)currentAction).SolRemblai.NiveauToitCouche.IsVoid)
                                    {
                                        // A fill goes in at index 0, on top of the current layers,
                                        // so the list stays ordered from the top down. Its roof
                                        // may then be overridden by the berm or slope option.
                                        geometrieCouchesSol.Insert(0, new Soil());
                                        geometrieCouchesSol[0].CopyFrom(((ActionRemblaiement)currentAction).SolRemblai);
                                        geometrieCouchesSol[0].Identifiant = ((ActionRemblaiement)currentAction).SolRemblai.Identifiant;

                                        // risberme ou talus avec ouverture de sol
                                    if ((((ActionRemblaiement)currentAction).optionTalusRisberme != null) && (((ActionRemblaiement)currentAction).optionTalusRisberme.IsActif))
                                        {
                                            if (((ActionRemblaiement)currentAction).optionTalusRisberme.TypeTalusRisberme == OptionTalusRisberme.EnumTalusRisberme.Risberme)
                                            {
                                                // risberme
                                                geometrieCouchesSol[0].NiveauToitCouche.Value = ((ActionRemblaiement)currentAction).optionTalusRisberme.zTete.Value;
                                            }
                                            else
                                            {
                                                // talus
                                                if (forceNiveauBasTalus)
                                                {
                                                    // force au bas du talus
                                                    geometrieCouchesSol[0].NiveauToitCouche.Value = ((ActionRemblaiement)currentAction).optionTalusRisberme.zBase.Value;
                                                }
                                                else
                                                {
                                                    // With forceNiveauHautTalus, the top of the slope is
                                                    // used only if no later fill on the same side covers
                                                    // it; otherwise the base is used, which is also the
                                                    // default.
                                                    if (forceNiveauHautTalus)
                                                    {
                                                        if (ExisteRembApresAction(aLaPhase, coteParoi, currentAction))
                                                        {
                                                                        // remblai existant après l'action => force au bas du talus
                                                            geometrieCouchesSol[0].NiveauToitCouche.Value = ((ActionRemblaiement)currentAction).optionTalusRisberme.zBase.Value;
                                                        }
                                                        else
                                                        {
                                                                // pas de remblai après l'action => force en haut du talus
                                                            geometrieCouchesSol[0].NiveauToitCouche.Value = ((ActionRemblaiement)currentAction).optionTalusRisberme.zTete.Value;
                                                        }
                                                    }
                                                    else
                                                    {
                                                                // idem force au bas du talus
                                                        geometrieCouchesSol[0].NiveauToitCouche.Value = ((ActionRemblaiement)currentAction).optionTalusRisberme.zBase.Value;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Excavations are applied only when inclureSolExcaves is false.
                            // Passing true keeps the excavated layers at their initial geometry.
                            if (currentAction.TypeAction == KReaAction.EnumActions.ExcavationEau && !inclureSolExcaves)
                            {
                                // excavation
                                if (currentAction.CoteApplication == coteParoi)
                                {
                                    if (!((ActionExcavationEau)currentAction).NiveauExcavation.IsVoid)
                                    {
                                        // on supprime les couches ou on redéfinit la géométrie
                                        int nbCouches = geometrieCouchesSol.Count;

                                        for (int i2 = nbCouches - 1; i2 >= 0; i2--)
                                        {
                                            Data niveauExcavation;

                                                // cas des risbermes/talus
                                            if ((((ActionExcavationEau)currentAction).optionTalusRisberme != null) && (((ActionExcavationEau)currentAction).optionTalusRisberme.IsActif))
                                                {
                                                if (((ActionExcavationEau)currentAction).optionTalusRisberme.TypeTalusRisberme == OptionTalusRisberme.EnumTalusRisberme.Risberme)
                                                {
                                                    // risberme
                                                    niveauExcavation = new Data(((ActionExcavationEau)currentAction).optionTalusRisberme.zTete);
                                                }
                                                else
                                                    {
                                                    // talus
                                                    if (forceNiveauBasTalus)
                                                    {
                                                            // force au bas du talus
                                                        niveauExcavation = new Data(((ActionExcavationEau)currentAction).optionTalusRisberme.zBase);
                                                    }
                                                    else
                                                        {
                                                        if (forceNiveauHautTalus)
                                                        {
                                                            if (ExisteRembApresAction(aLaPhase, coteParoi, currentAction))
                                                            {
                                                                    // remblai existant après l'action => force au bas du talus
                                                                niveauExcavation = new Data(((ActionExcavationEau)currentAction).optionTalusRisberme.zBase);
                                                            }
                                                            else
                                                            {
                                                                    // pas de remblai après l'action => force en haut du talus
                                                                niveauExcavation = new Data(((ActionExcavationEau)currentAction).optionTalusRisberme.zTete);
                                                            }
                                                        }
                                                        else
                                                        {
                                                                // idem force au bas du talus
                                                            niveauExcavation = new Data(((ActionExcavationEau)currentAction).optionTalusRisberme.zBase);
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                    // cas normal
                                                niveauExcavation = new Data(((ActionExcavationEau)currentAction).NiveauExcavation);
                                            }

                                            // Layers are walked from the deepest one up. Every
                                            // layer whose roof is at or above the excavation level
                                            // is lowered to that level, and a layer that then
                                            // shares its roof with the layer below is dropped.
                                            // Example: roofs 0, -3, -6 excavated to -4 give roofs
                                            // -4, -6, because the top layer merged onto the -3
                                            // layer and was removed.
                                            if (Project.Point1EstAuDessusOuMemeNiveauQuePoint2(geometrieCouchesSol[i2].NiveauToitCouche, niveauExcavation))
                                            {
                                                // ce sol existe encore donc on modifie sa géométrie
                                                geometrieCouchesSol[i2].NiveauToitCouche.Value = niveauExcavation.Value;
                                                if (i2 < nbCouches - 1 && (geometrieCouchesSol[i2].NiveauToitCouche.Value == geometrieCouchesSol[i2 + 1].NiveauToitCouche.Value))
                                                {
                                                    // deux couches identiques, on supprime la première
                                                    geometrieCouchesSol.RemoveAt(i2);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return geometrieCouchesSol;
        }
        
        /// <summary>
        /// Indique s'il y a un remblai aprs l'action courante (si action courante non null).
        /// L'action peut être du type excavation eau ou remblai.
        /// </summary>
        /// <param name="aLaPhase">Dernière phase prise en compte</param>
        /// <param name="coteParoi">côté de paroi de l'action</param>
        /// <param name="action">action courante</param>
        /// <returns>Indique s'il y a un remblai</returns>
        private bool ExisteRembApresAction(int aLaPhase, KReaAction.EnumCoteParoi coteParoi, KReaAction action)
        {
            // GetHashCode is used to skip the action itself. A fill in a later phase, or one after
            // the action in the same phase, counts as a fill after the action.
            List<KReaAction> actRembAApres = this.Phasage.GetActionsFromInitialPhaseToPhase(KReaAction.EnumActions.Remblaiement, this.Phasage.Phases[aLaPhase], this.Phasage);

            for (int actIndex = actRembAApres.Count - 1; actIndex >= 0; actIndex--)
            {
                if ((actRembAApres[actIndex].CoteApplication == coteParoi) && (actRembAApres[actIndex].GetHashCode() != action.GetHashCode()))
                {
                    if (actRembAApres[actIndex].ParentPhase.NumeroPhase > action.ParentPhase.NumeroPhase)
                    {
                        return true;
                    }
                    else if (actRembAApres[actIndex].ParentPhase.NumeroPhase == action.ParentPhase.NumeroPhase)
                    {
                        // Starting from the action, the loop walks the following actions of its
                        // phase until GetActionAfter returns null.
                        for (KReaAction actSearch = action; actSearch != null; actSearch = action.ParentPhase.GetActionAfter(actSearch))
                        {
                            if (actSearch == actRembAApres[actIndex])
                                return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Retourne la liste des sols actifs à la phase donnée, situés d'un côté de paroi donné. Dans ce cas un sol créé et détruit à la phase 1 n'est pas inclus dans la liste.
        /// </summary>
        /// <param name="coteParoi"></param>
        /// <param name="aLaPhase"></param>
        /// <param name="inclureSolsInitiaux"></param>
        /// <param name="inclureRemblais"></param>
        /// <param name="inclureRedefinitions"></param>
        /// <returns></returns>
        public List<Soil> GetListeSolsActifs(KReaAction.EnumCoteParoi coteParoi, int aLaPhase, bool inclureSolsInitiaux = true, bool inclureRemblais = true, bool inclureRedefinitions = true, KReaAction excludeAction = null)
        {
            List<Soil> geometrieCouchesSol = new List<Soil>();

            // côté de la paroi est un cas particulier
            if (coteParoi == KReaAction.EnumCoteParoi.GaucheEtDroite)
            {
                List<Soil> solsGauche = GetListeSolsActifs(KReaAction.EnumCoteParoi.Gauche, aLaPhase, inclureSolsInitiaux, inclureRemblais, inclureRedefinitions, excludeAction);
                List<Soil> solsDroite = GetListeSolsActifs(KReaAction.EnumCoteParoi.Droite, aLaPhase, inclureSolsInitiaux, inclureRemblais, inclureRedefinitions, excludeAction);
                foreach (Soil solGauche in solsGauche)
                {
                    if (Soil.IsSolInListSols(solGauche, solsDroite))
                    {
                        geometrieCouchesSol.Add(solGauche);
                    }
                }

                solsDroite = null;
            }
            else
            {
                // les sols initiaux
                foreach (Soil soilInit in CouchesSol)
                {
                    geometrieCouchesSol.Add(soilInit);
                }

                for (int i = 0; i <= aLaPhase; i++)
                {
                    // les actions
                    foreach (KReaAction currentAction in _Phasage.Phases[i].Actions)
                    {
                        // les actions qui sont en erreur sont ignorées
                        if (!currentAction.HasError)
                        {
                            // excludeAction is matched by Identifiant, so every action sharing
                            // that identifier is skipped.
                            if (excludeAction == null || excludeAction.Identifiant != currentAction.Identifiant)
                            {
                                if (currentAction.TypeAction == KReaAction.EnumActions.RedefinitionCouchesSols && inclureRedefinitions)
                                {
                                    // redéfinition de sol
                                    if (currentAction.CoteApplication == coteParoi || currentAction.CoteApplication == KReaAction.EnumCoteParoi.GaucheEtDroite)
                                    {
                                        bool foundIt = false;
                                        for (int solIndex = geometrieCouchesSol.Count - 1; !foundIt && solIndex >= 0; solIndex--)
                                        {
                                            if (((ActionRedefinitionCouchesSols)currentAction).SolAModifier != null && geometrieCouchesSol[solIndex].Identifiant == ((ActionRedefinitionCouchesSols)currentAction).SolAModifier.Identifiant)
                                            {
                                                // Unlike GetGeometrieSol, this stores the soil
                                                // instances themselves, not copies. Callers get
                                                // references to project and action soils.
                                                geometrieCouchesSol[solIndex] = ((ActionRedefinitionCouchesSols)currentAction).SolApresModifications;
                                                foundIt = true;
                                            }
                                        }
                                    }
                                }

                                if (currentAction.TypeAction == KReaAction.EnumActions.Remblaiement && inclureRemblais)
                                {
                                    // remblaiement
                                    if (currentAction.CoteApplication == coteParoi)
                                    {
                                        if (!((ActionRemblaiement)currentAction).SolRemblai.NiveauToitCouche.IsVoid)
                                        {
                                            geometrieCouchesSol.Insert(0, ((ActionRemblaiement)currentAction).SolRemblai);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The final filter keeps only the soils whose identifier still appears in the computed
            // geometry. This removes the soils that excavations took away, including ones created
            // and removed within the range of phases.
            List<Soil> geometrieSol = GetGeometrieSol(coteParoi, aLaPhase, inclureSolsInitiaux, inclureRemblais, false, false, false, false, inclureRedefinitions);

            List<Soil> resultat = new List<Soil>();

            foreach (Soil soil in geometrieCouchesSol)
            {
                if (geometrieSol.Exists((n) => n.Identifiant == soil.Identifiant))
                {
                    resultat.Add(soil);
                }
            }

            return resultat;
        }

        /// <summary>
        /// Retourne la liste des sols actifs à la phase donnée, situés d'un côté de paroi donné.
        /// </summary>
        /// <param name="coteParoi"></param>
        /// <param name="aLaPhase"></param>
        /// <param name="inclureSolsInitiaux"></param>
        /// <param name="inclureRemblais"></param>
        /// <param name="inclureRedefinitions"></param>
        public List<Soil> GetListeSols(KReaAction.EnumCoteParoi coteParoi, int aLaPhase, bool inclureSolsInitiaux = true, bool inclureRemblais = true, bool inclureRedefinitions = true, KReaAction excludeAction = null)
        {
            List<Soil> geometrieCouchesSol = new List<Soil>();

            // côté de la paroi est un cas particulier
            if (coteParoi == KReaAction.EnumCoteParoi.GaucheEtDroite)
            {
                List<Soil> solsGauche = GetListeSols(KReaAction.EnumCoteParoi.Gauche, aLaPhase, inclureSolsInitiaux, inclureRemblais, inclureRedefinitions, null);
                List<Soil> solsDroite = GetListeSols(KReaAction.EnumCoteParoi.Droite, aLaPhase, inclureSolsInitiaux, inclureRemblais, inclureRedefinitions, null);
                foreach (Soil solGauche in solsGauche)
                {
                    if (Soil.IsSolInListSols(solGauche, solsDroite))
                    {
                        geometrieCouchesSol.Add(solGauche);
                    }
                }

                solsDroite = null;
            }
            else
            {
                bool foundDuplicate = false;

                if (inclureSolsInitiaux)
                {
                    // les sols initiaux
                    foreach (Soil soilInit in CouchesSol)
                    {
                        geometrieCouchesSol.Add(soilInit);
                    }
                }

                for (int i = 0; i <= aLaPhase; i++)
                {
                    // les actions
                    foreach (KReaAction currentAction in _Phasage.Phases[i].Actions)
                    {
                        // les actions qui sont en erreur sont ignorées
                        if (!currentAction.HasError)
                        {
                            if (excludeAction == null || excludeAction.Identifiant != currentAction.Identifiant)
                            {
                                if (currentAction.TypeAction == KReaAction.EnumActions.RedefinitionCouchesSols && inclureRedefinitions)
                                {
                                    // redéfinition de sol
                                    if (currentAction.CoteApplication == coteParoi || currentAction.CoteApplication == KReaAction.EnumCoteParoi.GaucheEtDroite)
                                    {
                                        bool foundIt = false;
                                        for (int solIndex = geometrieCouchesSol.Count - 1; !foundIt && solIndex >= 0; solIndex--)
                                        {
                                            if (((ActionRedefinitionCouchesSols)currentAction).SolAModifier != null && geometrieCouchesSol[solIndex].Identifiant == ((ActionRedefinitionCouchesSols)currentAction).SolAModifier.Identifiant)
                                            {
                                                geometrieCouchesSol[solIndex] = ((ActionRedefinitionCouchesSols)currentAction).SolApresModifications;
                                                foundIt = true;
                                            }
                                        }
                                    }
                                }

                                if (currentAction.TypeAction == KReaAction.EnumActions.Remblaiement && inclureRemblais)
                                {
                                    // remblaiement
                                    if (currentAction.CoteApplication == coteParoi)
                                    {
                                        if (!((ActionRemblaiement)currentAction).SolRemblai.NiveauToitCouche.IsVoid)
                                        {
                                            geometrieCouchesSol.Insert(0, ((ActionRemblaiement)currentAction).SolRemblai);
                                        }
                                    }
                                }

                                // Excavation here changes no roof level. Walking from the deepest
                                // layer up, the first layer whose roof is at or above the
                                // excavation level is kept because it is the cut layer, and every
                                // layer above it with a roof strictly above the level is removed.
                                // Example: roofs 0, -3, -6 excavated to -4 give roofs -3, -6, with
                                // the -3 layer still listed.
                                if (currentAction.TypeAction == KReaAction.EnumActions.ExcavationEau)
                                {
                                    // excavation
                                    if (currentAction.CoteApplication == coteParoi)
                                    {
                                        if (!((ActionExcavationEau)currentAction).NiveauExcavation.IsVoid)
                                        {
                                            Data niveauExcavation;

                                            // cas des risbermes/talus
                                            if ((((ActionExcavationEau)currentAction).optionTalusRisberme != null) && (((ActionExcavationEau)currentAction).optionTalusRisberme.IsActif))
                                            {
                                                // risberme/talus
                                                niveauExcavation = new Data(((ActionExcavationEau)currentAction).optionTalusRisberme.zTete);
                                            }
                                            else
                                            {
                                                // cas normal
                                                niveauExcavation = new Data(((ActionExcavationEau)currentAction).NiveauExcavation);
                                            }

                                            // on supprime les couches
                                            int nbCouches = geometrieCouchesSol.Count;
                                            foundDuplicate = false;
                                            for (int i2 = nbCouches - 1; i2 >= 0; i2--)
                                            {
                                                if (foundDuplicate)
                                                {
                                                    if (Project.Point1EstAuDessusDePoint2(geometrieCouchesSol[i2].NiveauToitCouche, niveauExcavation))
                                                    {
                                                        geometrieCouchesSol.RemoveAt(i2);
                                                    }
                                                }
                                                else
                                                {
                                                    if (Project.Point1EstAuDessusOuMemeNiveauQuePoint2(geometrieCouchesSol[i2].NiveauToitCouche, niveauExcavation))
                                                    {
                                                        foundDuplicate = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return geometrieCouchesSol;
        }

        /// <summary>
        /// Retourne le niveau de sol du côté droit de l'écran, c'est-à-dire en fait le niveau de sol.
        /// </summary>
        /// <param name="coteParoi">côté de paroi du sol à considérer</param>
        /// <param name="aLaPhase">phase à considérer (si geometrieSols == null)</param>
        /// <param name="inclureSolsInitiaux">indique s'il faut prendre en compte les sols initiaux</param>
        /// <param name="inclureRemblais">indique s'il faut prendre en compte les remblais</param> 
        /// <returns>Niveau de sol du côté droit de l'écran, c'est-à-dire en fait le niveau de sol.</returns>
        public Data GetNiveauSolDroitEcran(KReaAction.EnumCoteParoi coteParoi, int aLaPhase, bool inclureSolsInitiaux = true, bool inclureRemblais = true)
        {
            Data niveauEcran = new Data("Niveau", EnumDataType.DistanceCote, false);
            // Slopes are forced to their base level and actions in error are still applied, so the
            // level matches what the edit view shows.
            List<Soil> geometrieSol = GetGeometrieSol(coteParoi, aLaPhase, inclureSolsInitiaux, inclureRemblais, false, false, true, true, true);
            if (geometrieSol != null && geometrieSol.Count > 0)
            {
                niveauEcran.Value = geometrieSol[0].NiveauToitCouche.Value;
            }

            return niveauEcran;
        }

        /// <summary>
        /// Retourne le niveau du toit du sol supérieur
        /// </summary>
        /// <param name="coteParoi">côté de paroi du sol à considérer</param>
        /// <param name="aLaPhase">phase à considérer (si geometrieSols == null)</param>
        /// <param name="inclureSolsInitiaux">indique s'il faut prendre en compte les sols initiaux</param>
        /// <param name="inclureRemblais">indique s'il faut prendre en compte les remblais</param>
        /// <param name="forceNivHautTalus">idique si la force s'effectue au niveau haut d'un talus ou risberme</param>
        /// <returns>Niveau du toit du sol supérieur</returns>
        public Data GetNiveauSolToit(KReaAction.EnumCoteParoi coteParoi, int aLaPhase, bool inclureSolsInitiaux = true, bool inclureRemblais = true, bool forceNivHautTalus = false)
        {
            Data niveauEcran = new Data("NiveauToit", EnumDataType.DistanceCote, false);
            List<Soil> geometrieSol = GetGeometrieSol(coteParoi, aLaPhase, inclureSolsInitiaux, inclureRemblais, forceNivHautTalus);
            if (geometrieSol != null && geometrieSol.Count > 0)
            {
                niveauEcran.Value = geometrieSol[0].NiveauToitCouche.Value;
            }

            return niveauEcran;
        }

        /// <summary>
        /// Retourne le sol avant modification par une action redéfinition couche de sol si le sol est concerné par une redéfinition ; sinon retourne un nouveau sol vide.
        /// </summary>
        /// <param name="solModifie">sol pour lequel retrouver le sol d'origine</param>
        /// <returns>sol d'origine si le sol en paramètre a été modifié</returns>
        public Soil GetSolInitialBySolModifie(Soil solModifie)
        {
            Soil solResultat = new Soil();
            foreach (Soil soil in CouchesSol)
            {
                if (soil.Identifiant == solModifie.Identifiant && !soil.isModified)
                {
                    solResultat.CopyFrom(soil);
                    return solResultat;
                }
            }

            return solResultat;
        }

        /// <summary>
        /// Indique si une cote donnée correspond à une valeur dans l'écran pour une phase donnée ; les hydros sont prises en compte lors de ce calcul.
        /// </summary>
        /// <param name="coteZ">cote Z à vérifier</param>
        /// <param name="numeroPhase">no de la phase à laquelle vérifier la cote</param>
        /// <param name="includingTopCote">true rend true si la cote est égale à la cote du haut de l'écran</param>
        /// <param name="includingBottomCote">true rend true si la cote est égale à la cote du bas de l'écran</param>
        /// <returns>true si la cote correspond à l'écran</returns>
        public bool IsCoteOnEcran(Data coteZ, int numeroPhase, bool includingTopCote = true, bool includingBottomCote = true, KReaAction excludeCurrentAction = null)
        {
            // Only a wall-raising action can be excluded. Any other action has no effect on the
            // limits.
            ActionRehausseEcran excludeRehausseEcran = null;
            if(excludeCurrentAction != null && excludeCurrentAction is ActionRehausseEcran)
            {
                excludeRehausseEcran = (ActionRehausseEcran)excludeCurrentAction;
            }

            Data niveauBasEcran = ProprietesEcran.GetBottomWallValueIncludingApprofondissement(this.Phasage, numeroPhase, excludeRehausseEcran);
            Data niveauHautEcran = ProprietesEcran.GetTopWallValueIncludingRehausses(this.Phasage, numeroPhase, excludeRehausseEcran);

            // A void Z or void wall limits always give false.
            if (DataHelper.IsNullOrVoid(coteZ) || DataHelper.IsNullOrVoid(niveauHautEcran) || DataHelper.IsNullOrVoid(niveauBasEcran))
                return false;

            if (includingTopCote)
            {
                if (!Project.Point1EstEnDessousOuMemeNiveauQuePoint2(coteZ, niveauHautEcran))
                    return false;
            }
            else if (!Project.Point1EstEnDessousDePoint2(coteZ, niveauHautEcran))
                return false;

            if (includingBottomCote)
            {
                if (!Project.Point1EstAuDessusOuMemeNiveauQuePoint2(coteZ, niveauBasEcran))
                    return false;
            }
            else if (!Project.Point1EstAuDessusDePoint2(coteZ, niveauBasEcran))
                return false;

            return true;
        }

        public T GetLastActionDutype<T>(KReaAction.EnumActions enumType, KReaAction.EnumCoteParoi duCote, int aLaPhase)
            where T : KReaAction
        {
            // The search runs backwards, so the last matching action in list order wins.
            // CoteApplication must equal duCote exactly, so an action applied to both sides
            // matches only a GaucheEtDroite request. The cast throws if enumType does not
            // correspond to T.
            List<KReaAction> actionsAtPhase = this.Phasage.GetAllActionsOfType(enumType, aLaPhase);
            T currentVal = default(T);
            if (actionsAtPhase.Count > 0)
            {
                for (int actionIndex = actionsAtPhase.Count - 1; actionIndex >= 0; actionIndex--)
                {
                    T action = ((T)actionsAtPhase[actionIndex]);
                    if (action.CoteApplication == duCote)
                    {
                        currentVal = action;
                        break;
                    }
                }
            }

            return currentVal;
        }

        /// <summary>
        /// Cette fonction donne le niveau de la nappe d'un côté de paroi donné à la phase donnée.
        /// Si il n'y a pas d'actions hydro, c'est le niveau nappe du sol initial qui est retourné.
        /// </summary>
        /// <param name="coteParoi"></param>
        /// <returns></returns>
        public Data GetNiveauNappe(int aLaPhase, KReaAction.EnumCoteParoi coteParoi)
        {
            if (coteParoi == KReaAction.EnumCoteParoi.GaucheEtDroite)
            {
                // The water level is defined per side only, so a both-sides request is rejected
                // instead of picking one side.
                throw new ArgumentException("getNiveauNappe ne peut être appelé pour coteParoi=GaucheEtDroite");
            }

            Data niveauNappe = new Data("zw", EnumDataType.DistanceCote, false);
            // on prend la dernière action hydrostatique à la phase donnée pour le côté de paroi 
            ActionHydraulique ActHydro = GetLastActionDutype<ActionHydraulique>(KReaAction.EnumActions.ActionHydraulique, coteParoi, aLaPhase);
            if (ActHydro != null)
            {
                niveauNappe.Value = ActHydro.NiveauNappe.Value;
            }
            else
            {
                // With no hydraulic action on that side up to the phase, the initial water table
                // applies.
                niveauNappe.Value = this.NiveauPhreatique.Value;
            }

            return niveauNappe;
        }

        /// <summary>
        /// Efface les résultats présents dans les données projet.
        /// </summary>
        public void ClearAllResults()
        {
            // Envelopes are cleared, and each phase's result lines are emptied before the result
            // objects are dropped.
            this.Phasage.ResultatsEnveloppesELS.Clear();
            this.Phasage.ResultatsEnveloppesELU.Clear();
            foreach (Phase phase in this.Phasage.Phases)
            {
                if (phase.ResultatsELS != null)
                {
                    phase.ResultatsELS.LignesResultats.Clear();
                    phase.ResultatsELS = null;
                }
                if (phase.ResultatsELU != null)
                {
                    phase.ResultatsELU.LignesResultats.Clear();
                    phase.ResultatsELU = null;
                }
            }
        }

        #endregion

        #region Events

        public event Action<DonneesProjet> Updated;
        public event Action<DonneesProjet> SaveTo;
        public event Action<DonneesProjet> ShallUnsubscribe;

        #region IEventConsumer implementation

        public void OnNeedSaveTo(IEventSinkBase mySinkObject)
        {
            // SaveTo is raised before Updated.
            if (SaveTo != null)
                SaveTo(this);
            if (Updated != null)
                Updated(this);
        }

        public void OnDies(IEventSinkBase mySinkObject, Type mySourceType)
        {
            // A null source type means any source, so all subscribers are released.
            if (mySourceType == null || mySourceType == this.GetType())
            {
                // The source is dying, or will no longer provide its updates.
                // Thus, unsubscribe from its events.
                this.Updated = null;
                this.SaveTo = null;
                if (ShallUnsubscribe != null)
                    ShallUnsubscribe(this);

                this.ShallUnsubscribe = null;
            }
        }

        #endregion

        #endregion

        public List<LineToPrintWizard> GetAllLinesToPrintWizard(LineToPrintType lineType, Assistants.ISelnozaAbsiReader reader)
        {
            List<LineToPrintWizard> lineToPrintWizards = new List<LineToPrintWizard>();

            switch (lineType)
            {
                case LineToPrintType.Sols:
                    lineToPrintWizards.AddRange(this.GetAllLinesToPrintWizardSolsInitiaux(reader));
                    lineToPrintWizards.AddRange(this.GetAllLinesToPrintWizardSolsModificationSol(reader));
                    lineToPrintWizards.AddRange(this.GetAllLinesToPrintWizardSolsRemblais(reader));
                    break;
                case LineToPrintType.Ecran:
                    lineToPrintWizards.AddRange(this.GetAllLinesToPrintWizardEcranInitial());
                    lineToPrintWizards.AddRange(this.GetAllLinesToPrintWizardModificationEcran());
                    lineToPrintWizards.AddRange(this.GetAllLinesToPrintWizardRehausseEcran());
                    break;
                case LineToPrintType.Ancrages:
                    lineToPrintWizards.AddRange(this.GetAllLinesToPrintWizardTirants());
                    lineToPrintWizards.AddRange(this.GetAllLinesToPrintWizardAncragesLiaison());
                    break;
            }

            return lineToPrintWizards;
        }

        #region AllMethodesCreatInfoSol

        private List<LineToPrintWizard> GetAllLinesToPrintWizardSolsInitiaux(Assistants.ISelnozaAbsiReader reader)
        {
            List<LineToPrintWizard> lineToPrintWizards = new List<LineToPrintWizard>();
            foreach (Soil currentSol in this.CouchesSol)
            {
                lineToPrintWizards.AddRange(currentSol.GetAllLinesToPrintWizard(Project.Localizer["KReaPrintAssistantsTab.SolInitial", LocalizedGroup.Controls], reader));
            }

            return lineToPrintWizards;
        }

        private List<LineToPrintWizard> GetAllLinesToPrintWizardSolsRemblais(Assistants.ISelnozaAbsiReader reader)
        {
            List<LineToPrintWizard> lineToPrintWizards = new List<LineToPrintWizard>();

            foreach (ActionRemblaiement currentAction in this.Phasage.GetAllActionsOfType(KReaAction.EnumActions.Remblaiement, -1, false))
            {
                string prefixRembl = string.Format("{0} ({1} {2})", Project.Localizer["KReaPrintAssistantsTab.Remblaiement", LocalizedGroup.Controls], Project.Localizer["KReaPrintAssistantsTab.Phase", LocalizedGroup.Controls], currentAction.ParentPhase.NumeroPhase);
                lineToPrintWizards.AddRange(currentAction.SolRemblai.GetAllLinesToPrintWizard(prefixRembl, reader));
            }

            return lineToPrintWizards;
        }

        private List<LineToPrintWizard> GetAllLinesToPrintWizardSolsModificationSol(Assistants.ISelnozaAbsiReader reader)
        {
            List<LineToPrintWizard> lineToPrintWizards = new List<LineToPrintWizard>();

            foreach (ActionRedefinitionCouchesSols currentAction in this.Phasage.GetAllActionsOfType(KReaAction.EnumActions.RedefinitionCouchesSols, -1, false))
            {
                string prefixModifSol = string.Format("{0} ({1} {2})", Project.Localizer["KReaPrintAssistantsTab.Modification", LocalizedGroup.Controls], Project.Localizer["KReaPrintAssistantsTab.Phase", LocalizedGroup.Controls], currentAction.ParentPhase.NumeroPhase);
                lineToPrintWizards.AddRange(currentAction.SolApresModifications.GetAllLinesToPrintWizard(prefixModifSol, reader));
            }

            return lineToPrintWizards;
        }

        private List<LineToPrintWizard> GetAllLinesToPrintWizardEcranInitial()
        {
            List<LineToPrintWizard> lineToPrintWizards = new List<LineToPrintWizard>();

            foreach (SectionEcran currentSectionEcran in this.ProprietesEcran.Sections)
            {
                lineToPrintWizards.Add(currentSectionEcran.AssistantParoi.GetLineToPrintWizard(Project.Localizer["KReaPrintAssistantsTab.EcranInitial", LocalizedGroup.Controls]));
            }

            return lineToPrintWizards;
        }

        private List<LineToPrintWizard> GetAllLinesToPrintWizardModificationEcran()
        {
            List<LineToPrintWizard> lineToPrintWizards = new List<LineToPrintWizard>();
            foreach (ActionModificationRaideurEcran currentAction in this.Phasage.GetAllActionsOfType(KReaAction.EnumActions.ModificationRaideurEcran, -1, false))
            {
                string prefixMRE = string.Format("{0} ({1} {2})", Project.Localizer["KReaPrintAssistantsTab.ModificationRaideurEcran", LocalizedGroup.Controls], Project.Localizer["KReaPrintAssistantsTab.Phase", LocalizedGroup.Controls], currentAction.ParentPhase.NumeroPhase);
                lineToPrintWizards.Add(currentAction.AssistantParoi.GetLineToPrintWizard(prefixMRE));
            }

            return lineToPrintWizards;
        }

        private List<LineToPrintWizard> GetAllLinesToPrintWizardRehausseEcran()
        {
            List<LineToPrintWizard> lineToPrintWizards = new List<LineToPrintWizard>();
            foreach (ActionRehausseEcran currentAction in this.Phasage.GetAllActionsOfType(KReaAction.EnumActions.RehausseEcran, -1, false))
            {
                string prefixRehausseEcran = string.Format("{0} ({1} {2})", Project.Localizer["KReaPrintAssistantsTab.RehausseEcran", LocalizedGroup.Controls], Project.Localizer["KReaPrintAssistantsTab.Phase", LocalizedGroup.Controls], currentAction.ParentPhase.NumeroPhase);
                lineToPrintWizards.Add(currentAction.AssistantParoi.GetLineToPrintWizard(prefixRehausseEcran));
            }

            return lineToPrintWizards;
        }

        private List<LineToPrintWizard> GetAllLinesToPrintWizardTirants()
        {
            List<LineToPrintWizard> lineToPrintWizards = new List<LineToPrintWizard>();

            foreach (ActionTirant act in this.Phasage.GetAllActionsOfType(KReaAction.EnumActions.Tirant, -1, false))
            {
                if (act.AssistantTirantv2 != null)
                {
                    lineToPrintWizards.Add(act.AssistantTirantv2.GetLineToPrintWizard(act.NumeroAction));
                }
            }

            return lineToPrintWizards;
        }

        private List<LineToPrintWizard> GetAllLinesToPrintWizardAncragesLiaison()
        {
            List<LineToPrintWizard> lineToPrintWizards = new List<LineToPrintWizard>();

            foreach (ActionAncrageLiaison act in this.Phasage.GetAllActionsOfType(KReaAction.EnumActions.AncrageLiaison, -1, false))
            {
                if (act.AssistantAncrageLiaison != null)
                {
                    lineToPrintWizards.Add(act.AssistantAncrageLiaison.GetLineToPrintWizard(act.NumeroAction));
                }
            }

            return lineToPrintWizards;
        }

        #endregion

        /// <summary>
        /// Vérifie que le profil de palplanche sélectionné correspond aux données de la section de l'écran
        /// et retourne le message d'erreur correspondant le cas échéant.
        /// </summary>
        /// <param name="ecran"></param>
        /// <returns></returns>
        public string CheckSelectedPiles(Project.EnumEcran ecran, bool isPelviren)
        {
            string error = string.Empty;

            // When isPelviren is false, no check is made and an empty string means no error.
            if (!isPelviren)
                return error;

            if (this.ProprietesEcran.Sections.Count > 0 && this.ProprietesEcran.Sections[0].AssistantParoi.AssistantParoiRideauPalplanche != null)
            {
                Data inertiePalette = this.ProprietesEcran.Sections[0].ProduitInertieSection;
                Data inertieExcel = this.ProprietesEcran.Sections[0].AssistantParoi.AssistantParoiRideauPalplanche.GetEIValueFromSelectedPile();

                // A zero inertia is reported as an error even when both values match.
                if ((inertiePalette.Value != inertieExcel.Value) || (inertiePalette.Value == 0))
                {
                    error = Project.Localizer["CommonMessages.SelectedPileNotInDB", LocalizedGroup.Messages];
                    string str = string.Format("EnumEcran.{0}", Enum.GetName(typeof(Project.EnumEcran), ecran));
                    string enumEcran = Project.Localizer[str, LocalizedGroup.Enumerations];
                    error = string.Format(error, enumEcran);
                }
            }
            else
                error = Project.Localizer["CommonMessages.NoPileSelected", LocalizedGroup.Messages];

            return error;
        }
    }
}
