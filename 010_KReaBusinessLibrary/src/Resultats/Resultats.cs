using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using KReaBusinessLibrary.Actions;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Serialization;
using System.Runtime.CompilerServices;


namespace KReaBusinessLibrary.Resultats
{
    /// <summary>
    /// Super-classe abstraite représentant les résultats de calculs ELS et ELU
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class Resultats<T> : IChartable where T : LigneResultatsELS, new()
    {
        #region Constantes

        // Les separateurs
        private const string _SEPARATEUR = "********************************************************************************";
        // Les entetes des colonnes
        private const string _PHASE = "PHASE";
        /// <summary>
        /// The column-header constants name the fields of a text results table: the phase, level,
        /// depth, rotation, stability limit reached, mobilisable passive resistance per wall side,
        /// displacement, and the force of each support type.
        /// </summary>
        private const string _NIVEAU = "NIVEAU";
        private const string _PROFONDEUR = "PROFONDEUR";
        private const string _ROTATION = "ROTATION";
        private const string _LIMITE = "LIMITE";
        private const string _STABILITE = "STABILITE";
        private const string _ATTEINTE = "ATTEINTE";
        private const string _BUTEE = "BUTEE";
        private const string _MOBILISABLE = "MOBILISABLE";
        private const string _COTE = "COTE";
        private const string _GAUCHE = "GAUCHE";
        private const string _DROITE = "DROITE";
        private const string _DEPLACEMENT = "DEPLACEMENT";
        private const string _FORCE = "FORCE";
        private const string _OUI = "OUI";
        private const string _NON = "NON";
        private const string _TIRANT = "TIRANT";
        private const string _BUTON = "BUTON";
        private const string _ENCASTREMENT = "ENCASTREMENT";
        #endregion CONSTANTES
        
        #region Attributs
        /// <summary>
        /// Liste qui stocke les paramètres de résultats.
        /// HYPOTHESE : Dans tous les cas cette liste contient les résultats classés par ordre croissant des hauteurs en cours successifs
        /// </summary>

        public List<T> LignesResultats { get; set; }

        /// <summary>
        /// Cet attribut indique si le calcul a convergé
        /// </summary>
        public bool AConverge { get; set; }

        /// <summary>
        /// Cet attribut indique le nombre d'itérations nécessaires au calcul pour converger
        /// </summary>
        public int NbIterations { get; set; }

        /// <summary>
        /// Anchor force results are keyed by the action instance. After a project load,
        /// UpdateReferencesAfterProjectLoad must rebind these keys to the loaded phasing objects.
        /// </summary>
        public SerializableDictionary<KReaAction, ResultatsEffortsAncrage> ResultatsEffortsAncrages { get; set; }
        #endregion ATTRIBUTS

        #region Méthodes

        /// <summary>
        /// Cet attribut calcule les efforts minimal et maximal pour chaque attribut de résultat de chaque ligne de résultats
        /// </summary>
        public void CalculeMinMax()
        {
            // Initialisation des valeurs globales
            this.ValeurCaracteristiqueDeplacementMax.Value = double.MinValue;
            // Each Max starts at double.MinValue and each Min at double.MaxValue, so the first row
            // always replaces them. If LignesResultats is empty, these sentinels stay as the final
            // values.
            this.ValeurCaracteristiqueDeplacementMin.Value = double.MaxValue;
            this.ValeurRotationMax.Value = double.MinValue;
            this.ValeurRotationMin.Value = double.MaxValue;
            this.ValeurCaracteristiqueMomentFlechissantMax.Value = double.MinValue;
            this.ValeurCaracteristiqueMomentFlechissantMin.Value = double.MaxValue;
            this.ValeurCaracteristiqueEffortTranchantMax.Value = double.MinValue;
            this.ValeurCaracteristiqueEffortTranchantMin.Value = double.MaxValue;
            this.ValeurCaracteristiqueEffortDeVouteMax.Value = double.MinValue;
            this.ValeurCaracteristiqueEffortDeVouteMin.Value = double.MaxValue;
            this.ValeurCaracteristiqueEffortNormalMax.Value = double.MinValue;
            this.ValeurCaracteristiqueEffortNormalMin.Value = double.MaxValue;
            this.ValeurCaracteristiquePressionEauMax.Value = double.MinValue;
            this.ValeurCaracteristiquePressionEauMin.Value = double.MaxValue;
            this.ValeurCaracteristiquePressionTerreMax.Value = double.MinValue;
            this.ValeurCaracteristiquePressionTerreMin.Value = double.MaxValue;
            this.ValeurCaracteristiquePressionDifferentielleMax.Value = double.MinValue;
            this.ValeurCaracteristiquePressionDifferentielleMin.Value = double.MaxValue;
            // The four mobilisable passive and active pressure values track only a maximum, so
            // they have no Min counterpart to reset.
            this.ValeurCaracteristiqueButeeMobilisableGaucheMax.Value = double.MinValue;
            this.ValeurCaracteristiqueButeeMobilisableDroiteMax.Value = double.MinValue;
            this.ValeurCaracteristiquePousseeMobilisableGaucheMax.Value = double.MinValue;
            this.ValeurCaracteristiquePousseeMobilisableDroiteMax.Value = double.MinValue;

            // On itère sur les lignes de résultat,
            // et l'on remplit les valeurs min et max
            foreach (T lig in LignesResultats)
            {
                // Mise a jour du moment max en valeur caractéristique
                if (lig.ValeurCaracteristiqueMomentFlechissant.Value > ValeurCaracteristiqueMomentFlechissantMax.Value)
                {
                    // Every quantity is compared independently, so the min and max of different
                    // quantities may come from different rows.
                    ValeurCaracteristiqueMomentFlechissantMax.Value = lig.ValeurCaracteristiqueMomentFlechissant.Value;
                }
                // Mise a jour du moment min en valeur caractéristique
                if (lig.ValeurCaracteristiqueMomentFlechissant.Value < ValeurCaracteristiqueMomentFlechissantMin.Value)
                {
                    ValeurCaracteristiqueMomentFlechissantMin.Value = lig.ValeurCaracteristiqueMomentFlechissant.Value;
                }
                // Mise a jour du déplacement max
                if (lig.Deplacement.Value > ValeurCaracteristiqueDeplacementMax.Value)
                {
                    ValeurCaracteristiqueDeplacementMax.Value = lig.Deplacement.Value;
                }
                // Mise a jour du deplacement min
                if (lig.Deplacement.Value < ValeurCaracteristiqueDeplacementMin.Value)
                {
                    ValeurCaracteristiqueDeplacementMin.Value = lig.Deplacement.Value;
                }
                // Mise a jour de la rotation max
                if (lig.Rotation.Value > ValeurRotationMax.Value)
                {
                    ValeurRotationMax.Value = lig.Rotation.Value;
                }
                // Mise a jour de la rotation min
                if (lig.Rotation.Value < ValeurRotationMin.Value)
                {
                    ValeurRotationMin.Value = lig.Rotation.Value;
                }
                // Mise a jour de l'effort tranchant max
                if (lig.ValeurCaracteristiqueEffortTranchant.Value > ValeurCaracteristiqueEffortTranchantMax.Value)
                {
                    ValeurCaracteristiqueEffortTranchantMax.Value = lig.ValeurCaracteristiqueEffortTranchant.Value;
                }
                // Mise a jour de l'effort tranchant min
                if (lig.ValeurCaracteristiqueEffortTranchant.Value < ValeurCaracteristiqueEffortTranchantMin.Value)
                {
                    ValeurCaracteristiqueEffortTranchantMin.Value = lig.ValeurCaracteristiqueEffortTranchant.Value;
                }
                // Mise a jour de l'effort normal max
                if (lig.ValeurCaracteristiqueEffortNormal.Value > ValeurCaracteristiqueEffortNormalMax.Value)
                {
                    ValeurCaracteristiqueEffortNormalMax.Value = lig.ValeurCaracteristiqueEffortNormal.Value;
                }
                // Mise a jour de l'effort normal min
                if (lig.ValeurCaracteristiqueEffortNormal.Value < ValeurCaracteristiqueEffortNormalMin.Value)
                {
                    ValeurCaracteristiqueEffortNormalMin.Value = lig.ValeurCaracteristiqueEffortNormal.Value;
                }
                // Mise a jour de l'effort de voute max
                if (lig.ValeurCaracteristiqueEffortDeVoute.Value > ValeurCaracteristiqueEffortDeVouteMax.Value)
                {
                    ValeurCaracteristiqueEffortDeVouteMax.Value = lig.ValeurCaracteristiqueEffortDeVoute.Value;
                }
                // Mise a jour de l'effort de voute min
                if (lig.ValeurCaracteristiqueEffortDeVoute.Value < ValeurCaracteristiqueEffortDeVouteMin.Value)
                {
                    ValeurCaracteristiqueEffortDeVouteMin.Value = lig.ValeurCaracteristiqueEffortDeVoute.Value;
                }

                // Mise a jour de la pression d'eau max
                if (lig.ValeurCaracteristiquePressionEauDroite.Value > ValeurCaracteristiquePressionEauMax.Value)
                {
                    // The water Max comes from the right-side pressure only. The water Min comes
                    // from the negated left-side pressure, so Min and Max describe the two wall
                    // sides drawn on opposite signs. For example, left 30 and right 20 give Min
                    // -30 and Max 20.
                    ValeurCaracteristiquePressionEauMax.Value = lig.ValeurCaracteristiquePressionEauDroite.Value;
                }
                // Mise a jour de la pression d'eau min
                if (-lig.ValeurCaracteristiquePressionEauGauche.Value < ValeurCaracteristiquePressionEauMin.Value)
                {
                    ValeurCaracteristiquePressionEauMin.Value = -lig.ValeurCaracteristiquePressionEauGauche.Value;
                }

                // Mise a jour de la pression de terre max
                if (lig.ValeurCaracteristiquePressionHorizontaleDroite.Value > ValeurCaracteristiquePressionTerreMax.Value)
                {
                    // The earth-pressure Min and Max follow the same convention as water: the
                    // right side is positive and the left side is negated.
                    ValeurCaracteristiquePressionTerreMax.Value = lig.ValeurCaracteristiquePressionHorizontaleDroite.Value;
                }
                // Mise a jour de la pression de terre min
                if (-lig.ValeurCaracteristiquePressionHorizontaleGauche.Value < ValeurCaracteristiquePressionTerreMin.Value)
                {
                    ValeurCaracteristiquePressionTerreMin.Value = -lig.ValeurCaracteristiquePressionHorizontaleGauche.Value;
                }

                // Mise a jour de la valeur de butee mobilisable max à gauche
                if (lig.ValeurCaracteristiqueButeeMobilisableGauche.Value > ValeurCaracteristiqueButeeMobilisableGaucheMax.Value)
                {
                    // Passive and active maxima are kept separately for each side and are not
                    // negated, unlike the left-side pressures used for the Min values above.
                    ValeurCaracteristiqueButeeMobilisableGaucheMax.Value = lig.ValeurCaracteristiqueButeeMobilisableGauche.Value;
                }

                // Mise a jour de la valeur de butee mobilisable max à droite
                if (lig.ValeurCaracteristiqueButeeMobilisableDroite.Value > ValeurCaracteristiqueButeeMobilisableDroiteMax.Value)
                {
                    ValeurCaracteristiqueButeeMobilisableDroiteMax.Value = lig.ValeurCaracteristiqueButeeMobilisableDroite.Value;
                }

                // Mise a jour de la valeur de poussée mobilisable max à gauche
                if (lig.ValeurCaracteristiquePousseeMobilisableGauche.Value > ValeurCaracteristiquePousseeMobilisableGaucheMax.Value)
                {
                    ValeurCaracteristiquePousseeMobilisableGaucheMax.Value = lig.ValeurCaracteristiquePousseeMobilisableGauche.Value;
                }

                // Mise a jour de la valeur de poussée mobilisable max à droite
                if (lig.ValeurCaracteristiquePousseeMobilisableDroite.Value > ValeurCaracteristiquePousseeMobilisableDroiteMax.Value)
                {
                    ValeurCaracteristiquePousseeMobilisableDroiteMax.Value = lig.ValeurCaracteristiquePousseeMobilisableDroite.Value;
                }

                // Mise a jour de la pression différentielle max
                if (lig.ValeurCaracteristiquePressionDifferentielle.Value > ValeurCaracteristiquePressionDifferentielleMax.Value)
                {
                    ValeurCaracteristiquePressionDifferentielleMax.Value = lig.ValeurCaracteristiquePressionDifferentielle.Value;
                }

                // Mise a jour de la pression différentielle min
                if (lig.ValeurCaracteristiquePressionDifferentielle.Value < ValeurCaracteristiquePressionDifferentielleMin.Value)
                {
                    ValeurCaracteristiquePressionDifferentielleMin.Value = lig.ValeurCaracteristiquePressionDifferentielle.Value;
                }
            }
        }
        #endregion
        #region  Accesseurs & Mutateurs


        /// <summary>
        /// Any side other than Gauche is stored as Droite.
        /// </summary>
        public void setValeurCaracteristiqueResultanteButeeMobilisable(KReaAction.EnumCoteParoi coteButee, double valeur)
        {
            if (coteButee == KReaAction.EnumCoteParoi.Gauche)
            {
                this.ValeurCaracteristiqueResultanteButeeMobilisableGauche.Value = valeur;
            }
            else
            {
                this.ValeurCaracteristiqueResultanteButeeMobilisableDroite.Value = valeur;
            }
        }

        /// <summary>
        /// Any side other than Gauche is stored as Droite.
        /// </summary>
        public void setValeurCaracteristiqueResultanteButeeMobilisee(KReaAction.EnumCoteParoi coteButee, double valeur)
        {
            if (coteButee == KReaAction.EnumCoteParoi.Gauche)
            {
                this.ValeurCaracteristiqueResultanteButeeMobiliseeGauche.Value = valeur;
            }
            else
            {
                this.ValeurCaracteristiqueResultanteButeeMobiliseeDroite.Value = valeur;
            }
        }



        // Attributs calculés
        [XmlIgnore]
        public Data ValeurCaracteristiqueResultanteButeeMobilisee
        {
            // Returns the left or right value according to coteButee, so the result depends on
            // ActualiseCoteButee having run first.
            get
            {
                if (this.coteButee == KReaAction.EnumCoteParoi.Gauche)
                {
                    return this.ValeurCaracteristiqueResultanteButeeMobiliseeGauche;
                }
                else
                {
                    return this.ValeurCaracteristiqueResultanteButeeMobiliseeDroite;
                }
            }
        }

        // Attributs calculés (Rapports de butées)
        /// <summary>
        /// Rapport des résultantes de butées charactéristiques (Bk / Bm,k)
        /// </summary>
        [XmlIgnore]
        public Data RapportDesButeesCaracteristiques
        {
            // The ratio returned follows coteButee. It is not serialized, because only the two
            // per-side ratios are stored.
            get
            {
                if (this.coteButee == KReaAction.EnumCoteParoi.Gauche)
                {
                    return this.RapportButeesCaracteristiquesGauche;
                }
                else
                {
                    return this.RapportButeesCaracteristiquesDroite;
                }
            }
        }

        // Attributs calculés
        [XmlIgnore]
        public Data ValeurCaracteristiqueResultanteButeeMobilisable
        {
            // Any side other than Gauche reads the right-side value.
            get
            {
                if (this.coteButee == KReaAction.EnumCoteParoi.Gauche)
                {
                    return this.ValeurCaracteristiqueResultanteButeeMobilisableGauche;
                }
                else
                {
                    return this.ValeurCaracteristiqueResultanteButeeMobilisableDroite;
                }
            }
        }

        /// <summary>
        /// Rapport des résultantes de butée à l'état ultime
        /// </summary>
        public Data RapportButeesCaracteristiquesGauche { get; set; }
        /// <summary>
        /// Rapport des résultantes de butée à l'état ultime
        /// </summary>
        public Data RapportButeesCaracteristiquesDroite { get; set; }

        /// <summary>
        /// Cote retenue pour calculer le rapport de butées
        /// </summary>
        public KReaAction.EnumCoteParoi coteButee { get; set; }

        #region Valeurs Min/Max
        /// <summary>
        /// These Min and Max values only hold meaningful data after CalculeMinMax has run. Until
        /// then they hold whatever the constructor or deserialization set.
        /// </summary>
        public Data ValeurCaracteristiqueDeplacementMin { get; set; }
        public Data ValeurCaracteristiqueDeplacementMax { get; set; }

        public Data ValeurRotationMin { get; set; }
        public Data ValeurRotationMax { get; set; }

        public Data ValeurCaracteristiqueMomentFlechissantMin { get; set; }
        public Data ValeurCaracteristiqueMomentFlechissantMax { get; set; }

        public Data ValeurCaracteristiqueEffortDeVouteMin { get; set; }
        public Data ValeurCaracteristiqueEffortDeVouteMax { get; set; }

        public Data ValeurCaracteristiqueEffortNormalMin { get; set; }
        public Data ValeurCaracteristiqueEffortNormalMax { get; set; }

        public Data ValeurCaracteristiqueEffortTranchantMin { get; set; }
        public Data ValeurCaracteristiqueEffortTranchantMax { get; set; }

        public Data ValeurCaracteristiquePressionTerreMin { get; set; }
        public Data ValeurCaracteristiquePressionTerreMax { get; set; }

        public Data ValeurCaracteristiquePressionEauMin { get; set; }
        public Data ValeurCaracteristiquePressionEauMax { get; set; }

        public Data ValeurCaracteristiqueButeeMobilisableGaucheMax { get; set; }
        public Data ValeurCaracteristiquePousseeMobilisableGaucheMax { get; set; }
        public Data ValeurCaracteristiqueButeeMobilisableDroiteMax { get; set; }
        public Data ValeurCaracteristiquePousseeMobilisableDroiteMax { get; set; }

        /// <summary>
        /// The level range uses ValueForChartControl, not Value, so it is expressed in chart units.
        /// </summary>
        [XmlIgnore]
        public double NiveauMin
        {
            get
            {
                return GetNiveauMinMax(true);
            }
        }

        [XmlIgnore]
        public double NiveauMax
        {
            get
            {
                return GetNiveauMinMax(false);
            }
        }

        /// <summary>
        /// Kept for serialization compatibility. The attribute points callers to the project-level
        /// date.
        /// </summary>
        [Obsolete("Utiliser Project.DateDernierCalcul")]
        /// <summary>
        /// Date du dernier calcul
        /// </summary>
        public System.DateTime dateCalcul { get; set; }

        /// <summary>
        /// The resultant passive forces for each side are set through the set methods above and are
        /// read per side by the calculated properties.
        /// </summary>
        public Data ValeurCaracteristiqueResultanteButeeMobiliseeGauche { get; set; }
        public Data ValeurCaracteristiqueResultanteButeeMobiliseeDroite { get; set; }
        public Data ValeurCaracteristiqueResultanteButeeMobilisableGauche { get; set; }
        public Data ValeurCaracteristiqueResultanteButeeMobilisableDroite { get; set; }
        public Data ValeurCaracteristiquePressionDifferentielleMin { get; set; }
        public Data ValeurCaracteristiquePressionDifferentielleMax { get; set; }
        #endregion
        #endregion

        #region Outils

        /// <summary>
        /// Méthode qui cherche la ligne de résultat à la hauteur z
        /// </summary>
        /// <param name="z">Hauteur recherchée</param>
        /// <param name="estUnDoublon"></param>
        /// <returns>Renvoie une valeur négative si aucune ligne de résultats n'a été trouvée</returns>
        public int GetIndexLigneResultatAtZ(Data z, bool estUnDoublon)
        {
            // Levels are compared with exact double equality, with no tolerance, unlike the chart
            // code, which uses 0.001.
            int indexRes = LignesResultats.FindIndex(delegate(T lg) { return lg.Niveau.Value == z.Value; });
            if (indexRes > -1)
            {
                if (estUnDoublon)
                {
                    // A l'endroit des doublons, on recherche en premier le résultat avant le doublon

                    // Lecture de l'indice du curseur, pour le passer a l'indice suivant
                    if (indexRes < LignesResultats.Count - 1)
                        while (indexRes < LignesResultats.Count - 1 && LignesResultats[indexRes].Niveau.Value == LignesResultats[indexRes + 1].Niveau.Value)
                            indexRes++;
                    // With estUnDoublon, the index moves forward through consecutive rows at the
                    // same level and returns the last one in that run. For example, levels 10, 8,
                    // 8, 6 searched at 8 give index 2, not 1. This relies on rows being ordered so
                    // that rows at the same level are adjacent.
                    return indexRes;
                }
                else
                    return indexRes;
            }
            else
                return -1;
        }

        /// <summary>
        /// Méthode qui cherche la ligne de résultat à la hauteur z
        /// </summary>
        /// <param name="z">Hauteur recherchée</param>
        /// <param name="estUnDoublon"></param>
        /// <returns>Renvoie un nouvel objet s'il n'y a pas de résultats</returns>
        public T GetLigneResultatAtZ(Data z, bool estUnDoublon)
        {
            // When no row is found, a fresh default T is returned instead of null. That row is not
            // added to LignesResultats.
            int indexRes = GetIndexLigneResultatAtZ(z, estUnDoublon);
            if (indexRes == -1)
                return new T();
            else
                return LignesResultats[indexRes];
        }

        /// <summary>
        /// Méthode qui cherche les lignes de résultat à la hauteur z
        /// </summary>
        /// <param name="z">Hauteur recherchée</param>
        public List<T> GetAllLigneResultatAtZ(Data z)
        {
            // Exact equality is used here too. The result is empty, never null, when no level
            // matches.
            return LignesResultats.FindAll(delegate(T lg) { return lg.Niveau.Value == z.Value; });
        }

        #endregion Outils

        #region Constructeurs
        /// <summary>
        /// Constructeur.
        /// </summary>
        protected Resultats()
        {
            // Initialisation des listes
            LignesResultats = new List<T>();

            // Initialisation des booléens
            AConverge = false;
            // Each Data is created with its symbol, unit type and a flag that DataHelper uses. The
            // Min and Max values get their real sentinels only in CalculeMinMax.
            NbIterations = 0;

            // Initialisation des datas
            // Data résultants
            ValeurCaracteristiqueResultanteButeeMobiliseeGauche = DataHelper.GetInitializedData(ValeurCaracteristiqueResultanteButeeMobiliseeGauche, "Bt,k", EnumDataType.Effort, true);
            // The left and right resultants share the same symbol, so the side is known only from
            // the property name.
            ValeurCaracteristiqueResultanteButeeMobiliseeDroite = DataHelper.GetInitializedData(ValeurCaracteristiqueResultanteButeeMobiliseeDroite, "Bt,k", EnumDataType.Effort, true);
            ValeurCaracteristiqueResultanteButeeMobilisableGauche = DataHelper.GetInitializedData(ValeurCaracteristiqueResultanteButeeMobilisableGauche, "Bm,k", EnumDataType.Effort, true);
            ValeurCaracteristiqueResultanteButeeMobilisableDroite = DataHelper.GetInitializedData(ValeurCaracteristiqueResultanteButeeMobilisableDroite, "Bm,k", EnumDataType.Effort, true);

            ValeurCaracteristiqueDeplacementMin = DataHelper.GetInitializedData(ValeurCaracteristiqueDeplacementMin, "d", EnumDataType.PetiteDistance, false);
            ValeurCaracteristiqueDeplacementMax = DataHelper.GetInitializedData(ValeurCaracteristiqueDeplacementMax, "d", EnumDataType.PetiteDistance, false);
            ValeurCaracteristiqueMomentFlechissantMin = DataHelper.GetInitializedData(ValeurCaracteristiqueMomentFlechissantMin, "M,k", EnumDataType.Moment, true);
            ValeurCaracteristiqueMomentFlechissantMax = DataHelper.GetInitializedData(ValeurCaracteristiqueMomentFlechissantMax, "M,k", EnumDataType.Moment, true);
            ValeurCaracteristiqueEffortTranchantMin = DataHelper.GetInitializedData(ValeurCaracteristiqueEffortTranchantMin, "V,k", EnumDataType.Effort, true);
            ValeurCaracteristiqueEffortTranchantMax = DataHelper.GetInitializedData(ValeurCaracteristiqueEffortTranchantMax, "V,k", EnumDataType.Effort, true);
            ValeurCaracteristiqueEffortDeVouteMin = DataHelper.GetInitializedData(ValeurCaracteristiqueEffortDeVouteMin, "Vv,k", EnumDataType.Pression, false);
            ValeurCaracteristiqueEffortDeVouteMax = DataHelper.GetInitializedData(ValeurCaracteristiqueEffortDeVouteMax, "Vv,k", EnumDataType.Pression, false);
            ValeurCaracteristiqueEffortNormalMin = DataHelper.GetInitializedData(ValeurCaracteristiqueEffortNormalMin, "Vn,k", EnumDataType.Effort, true);
            ValeurCaracteristiqueEffortNormalMax = DataHelper.GetInitializedData(ValeurCaracteristiqueEffortNormalMax, "Vn,k", EnumDataType.Effort, true);
            ValeurCaracteristiquePressionTerreMin = DataHelper.GetInitializedData(ValeurCaracteristiquePressionTerreMin, "Pd,k", EnumDataType.Pression, true);
            ValeurCaracteristiquePressionTerreMax = DataHelper.GetInitializedData(ValeurCaracteristiquePressionTerreMax, "Pd,k", EnumDataType.Pression, true);
            // The water pressure and rotation values are created with an empty symbol.
            ValeurCaracteristiquePressionEauMin = DataHelper.GetInitializedData(ValeurCaracteristiquePressionEauMin, "", EnumDataType.Pression, true);
            ValeurCaracteristiquePressionEauMax = DataHelper.GetInitializedData(ValeurCaracteristiquePressionEauMax, "", EnumDataType.Pression, true);
            ValeurCaracteristiqueButeeMobilisableDroiteMax = DataHelper.GetInitializedData(ValeurCaracteristiqueButeeMobilisableDroiteMax, "Pb,k", EnumDataType.Pression, true);
            ValeurCaracteristiqueButeeMobilisableGaucheMax = DataHelper.GetInitializedData(ValeurCaracteristiqueButeeMobilisableGaucheMax, "Pb,k", EnumDataType.Pression, true);
            ValeurCaracteristiquePousseeMobilisableDroiteMax = DataHelper.GetInitializedData(ValeurCaracteristiquePousseeMobilisableDroiteMax, "Pa,k", EnumDataType.Pression, true);
            ValeurCaracteristiquePousseeMobilisableGaucheMax = DataHelper.GetInitializedData(ValeurCaracteristiquePousseeMobilisableGaucheMax, "Pa,k", EnumDataType.Pression, true);
            ValeurRotationMin = DataHelper.GetInitializedData(ValeurRotationMin, "", EnumDataType.Rotation, false);
            ValeurRotationMax = DataHelper.GetInitializedData(ValeurRotationMax, "", EnumDataType.Rotation, false);
            ValeurCaracteristiquePressionDifferentielleMax = DataHelper.GetInitializedData(ValeurCaracteristiquePressionDifferentielleMax, "Pd,k", EnumDataType.Pression, true);
            ValeurCaracteristiquePressionDifferentielleMin = DataHelper.GetInitializedData(ValeurCaracteristiquePressionDifferentielleMin, "Pd,k", EnumDataType.Pression, true);
            // Rapports de butée
            RapportButeesCaracteristiquesGauche = DataHelper.GetInitializedData(RapportButeesCaracteristiquesGauche, "RapportButeesGauche", EnumDataType.SansUnite, false);
            // Both ratios start from DataHelper's initial value. ActualiseCoteButee compares them,
            // so they must be filled before it runs.
            RapportButeesCaracteristiquesDroite = DataHelper.GetInitializedData(RapportButeesCaracteristiquesDroite, "RapportButeesDroite", EnumDataType.SansUnite, false);

            // Conteneur résultats d'efforts d'ancrages
            this.ResultatsEffortsAncrages = new SerializableDictionary<KReaAction, ResultatsEffortsAncrage>();
        }
        #endregion Constructeur

        public void UpdateReferencesAfterProjectLoad(Phasage phasage)
        {
            if (ResultatsEffortsAncrages.Count > 0)
            {
                // A new dictionary is built instead of changing keys during enumeration, because a
                // dictionary cannot be modified while it is being enumerated.
                SerializableDictionary<KReaAction, ResultatsEffortsAncrage> temp = new SerializableDictionary<KReaAction, ResultatsEffortsAncrage>();
                foreach (KeyValuePair<KReaAction, ResultatsEffortsAncrage> keyValSetResultsAncrage in ResultatsEffortsAncrages)
                {
                    // Keys are matched by Identifiant so that the dictionary keys become the same
                    // instances held by the loaded phasing.
                    KReaAction ancrage = phasage.GetActionInPhasageByGUID(keyValSetResultsAncrage.Key.Identifiant);
                    temp.Add(ancrage, keyValSetResultsAncrage.Value);
                }
                ResultatsEffortsAncrages = temp;
            }
        }
        

        #region IChartable Members
        /// <summary>
        /// Cette méthode renvoi les valeurs des largeurs passées en paramètre sous forme de dictionnaire
        /// </summary>
        /// <param name="dataToReturn">Données des largeurs à renvoyer</param>
        /// <param name="startValue">Donnée pour laquelle le premier est atteint(ZMaxProjet par exemple pour les résultats ELS)</param>
        /// <returns></returns>
        public double[][] GetDataDictionaryForchart(LigneResultatsELS.EnumColonnesResultats dataToReturn, Data startValue)
        {
            // Builds one (level, value) pair per row, in list order, for a chart series. When
            // startValue is given, rows before the start level are dropped.
            double[][] res = null;
            int nbLignes = LignesResultats.Count;
            int indexTableau = 0;
            // A null startValue counts as already reached, so every row is kept.
            bool dataStartValueAtteinte = startValue == null;
            for (int i = 0; i < LignesResultats.Count; i++)
            {
                LigneResultatsELS currentLigneResultatELS = LignesResultats[i];

                if (!dataStartValueAtteinte)
                {
                    // The start is reached only on a row whose level is within 0.001 of startValue
                    // and whose next row is not. For a duplicated level, this picks the last row
                    // of the run. A match on the last row never counts.
                    dataStartValueAtteinte = Math.Abs(currentLigneResultatELS.Niveau.Value - startValue.Value) < 0.001 &&
                        (i != LignesResultats.Count - 1 && Math.Abs(LignesResultats[i + 1].Niveau.Value - startValue.Value) >= 0.001);
                    // Each row skipped before the start reduces nbLignes, so the array is sized to
                    // exactly the rows that remain. For example, levels 10, 8, 8, 6, 4 with start
                    // 8 skip two rows, and rows 2 to 4 fill an array of 3.
                    if (dataStartValueAtteinte)
                        res = new double[nbLignes][];
                    else
                        //On soustrait le nombre des points de la première curbe au nombre total pour afficher les points bien sur
                        nbLignes--;
                }

                if (dataStartValueAtteinte && res != null)
                {
                    res[indexTableau] = new double[2];
                    res[indexTableau][0] = currentLigneResultatELS.Niveau.ValueForChartControl;
                    switch (dataToReturn)
                    {
                        // Left-side pressure columns are negated so that the left side plots
                        // opposite to the right side, matching the sign convention in
                        // CalculeMinMax.
                        case LigneResultatsELS.EnumColonnesResultats.ValeurCaracteristiquePressionHorizontaleGauche:
                        case LigneResultatsELS.EnumColonnesResultats.ValeurCaracteristiquePressionEauGauche:
                        case LigneResultatsELS.EnumColonnesResultats.ValeurCaracteristiqueButeeMobilisableGauche:
                        case LigneResultatsELS.EnumColonnesResultats.ValeurCaracteristiquePousseeMobilisableGauche:
                            res[indexTableau][1] = -currentLigneResultatELS.GetDataColonne(dataToReturn).ValueForChartControl;
                            break;
                        default:
                            res[indexTableau][1] = currentLigneResultatELS.GetDataColonne(dataToReturn).ValueForChartControl;
                            break;
                    }
                    indexTableau++;
                }
            }
            // If the start level was never matched, the method falls back to returning every row,
            // so it never returns null. An empty list yields an empty array.
            if (res == null)
            {
                nbLignes = LignesResultats.Count;
                indexTableau = 0;
                res = new double[nbLignes][];
                for (int i = 0; i < LignesResultats.Count; indexTableau++, i++)
                {
                    LigneResultatsELS lC = LignesResultats[i];
                    res[indexTableau] = new double[2];
                    res[indexTableau][0] = lC.Niveau.ValueForChartControl;
                    switch (dataToReturn)
                    {
                        case LigneResultatsELS.EnumColonnesResultats.ValeurCaracteristiquePressionHorizontaleGauche:
                        case LigneResultatsELS.EnumColonnesResultats.ValeurCaracteristiquePressionEauGauche:
                        case LigneResultatsELS.EnumColonnesResultats.ValeurCaracteristiqueButeeMobilisableGauche:
                        case LigneResultatsELS.EnumColonnesResultats.ValeurCaracteristiquePousseeMobilisableGauche:
                            res[indexTableau][1] = -lC.GetDataColonne(dataToReturn).ValueForChartControl;
                            break;
                        default:
                            res[indexTableau][1] = lC.GetDataColonne(dataToReturn).ValueForChartControl;
                            break;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Cette méthode renvoi le type de donnée de la colonne passée en paramètre
        /// </summary>
        /// <param name="column">Colonne voulue</param>
        /// <returns></returns>
        public EnumDataType GetColumnDataType(LigneResultatsELS.EnumColonnesResultats column)
        {
            // The unit type is read from the first row, on the assumption that every row shares
            // the same column types. An empty list reports SansUnite.
            if (this.LignesResultats != null && this.LignesResultats.Count > 0)
            {
                return LignesResultats[0].GetDataColonne(column).DataTypeName;
            }
            return EnumDataType.SansUnite;
        }

        /// <summary>
        /// Cette méthode permet de savoir si la colonne passée en paramètre est par unité de surface
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        public bool IsPerUnitArea(LigneResultatsELS.EnumColonnesResultats column)
        {
            // The first row decides for every row. An empty list reports false.
            if (this.LignesResultats != null && this.LignesResultats.Count > 0)
            {
                return LignesResultats[0].GetDataColonne(column).IsPerLinearUnitData;
            }
            return false;
        }
        /// <summary>
        /// Cette méthode retourne le niveau max ou min de LignesResultats en fonction du booléen passé en paramètre
        /// </summary>
        /// <param name="isNiveauMin">Si on doit renvoyer le niveau min ou max</param>
        /// <returns></returns>
        public double GetNiveauMinMax(bool isNiveauMin)
        {
            // On an empty list, this returns double.MaxValue for the minimum and double.MinValue
            // for the maximum.
            double res = isNiveauMin ? double.MaxValue : double.MinValue;
            foreach (LigneResultatsELS currentLigneResultatELS in this.LignesResultats)
            {
                if (isNiveauMin)
                {
                    if (currentLigneResultatELS.Niveau.ValueForChartControl < res)
                        res = currentLigneResultatELS.Niveau.ValueForChartControl;
                }
                else
                {
                    if (currentLigneResultatELS.Niveau.ValueForChartControl > res)
                        res = currentLigneResultatELS.Niveau.ValueForChartControl;
                }
            }
            return res;
        }
        #endregion


        /// <summary>
        /// Retourne la première valeur d'affichage des résultats
        /// </summary>
        [XmlIgnore]
        public Data StartValue
        {
            // This gives the level of the first row, which under the ordering assumption is the
            // chart's starting point. It is null when there are no rows, which makes
            // GetDataDictionaryForchart keep every row.
            get
            {
                return this.LignesResultats.Count > 0 ? this.LignesResultats[0].Niveau : null;
            }
        }

        /// <summary>
        /// Sets coteButee. Only the first CoefficientMEL action of the phase is checked. If that
        /// action disables automatic selection, its side is used directly. Otherwise, or with no
        /// phase, the side is chosen from the two ratios.
        /// </summary>
        public void ActualiseCoteButee(Phase parentPhase = null)
        {
            bool coteAutoSelect = true;

            // Si on défini la cote,
            // on met à jour la sauvegarde de la côte de butée, mais on choisit ce coefficient peut importe la variable autoSelect
            if (parentPhase != null)
            {
                List<KReaAction> listMEL = parentPhase.GetListeDesActionsDuType(KReaAction.EnumActions.CoefficientMEL);
                if (listMEL.Count > 0)
                {
                    ActionCoefficientMEL actionMEL = (ActionCoefficientMEL)listMEL[0];
                    if (!actionMEL.SelectionAutoCoteButee)
                    {
                        coteAutoSelect = false;
                        this.coteButee = actionMEL.CoteButee;
                    }
                }
            }

            // Calcul de la cote de la butée la plus défavorable
            if (coteAutoSelect)
            {
                // The side with the lower ratio is kept as the less favourable one. On a tie,
                // Gauche is chosen.
                if (this.RapportButeesCaracteristiquesDroite.Value < this.RapportButeesCaracteristiquesGauche.Value)
                    this.coteButee = KReaAction.EnumCoteParoi.Droite;
                else
                    this.coteButee = KReaAction.EnumCoteParoi.Gauche;    
            }
        }
    }
}
