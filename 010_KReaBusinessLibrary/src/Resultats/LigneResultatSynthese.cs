/*
 * Holds one summary row of results for a phase. The row carries characteristic (ELS) maxima for
 * displacement, moment, normal force and shear, the matching design (ELU) values, and two
 * pass/fail checks that are shown as localized strings. It also keeps a dictionary of anchor
 * effort results keyed by action. The parameterless constructor builds every Data property through
 * DataHelper with a symbol and a data type. The two other constructors take values from the
 * caller; the shorter one defaults the ELU type to MEL, sets both checks to false and builds
 * VerifVerticale itself. GetValueEffortAncrage and GetAnchorColumnsCount read the anchor
 * dictionary to supply per-anchor cells and the number of extra anchor columns.
 */
using KReaBusinessLibrary.Actions;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;
using KReaBusinessLibrary.Serialization;

namespace KReaBusinessLibrary.Resultats
{
    public class LigneResultatSynthese
    {
        #region Propriétés

        /// <summary>
        /// Numéro de la phase.
        /// </summary>
        public int NumeroPhase
        { get; set; }

        /// <summary>
        /// Numéro de combinaison à l'origine des valeurs les plus défavorables des colonnes résultats.
        /// </summary>
        public int NumeroCombinaison
        { get; set; }

        /// <summary>
        /// Déplacement en tête.
        /// </summary>
        public Data DeplacementEnTete
        { get; set; }

        /// <summary>
        /// Déplacement maximal.
        /// </summary>
        public Data DeplacementMax
        { get; set; }

        /// <summary>
        /// Moment maximal.
        /// </summary>
        public Data MomentMax
        { get; set; }

        /// <summary>
        /// Normal maximal.
        /// </summary>
        public Data NormalMax
        { get; set; }

        /// <summary>
        /// Effort tranchant maximal.
        /// </summary>
        public Data EffortTranchantMax
        { get; set; }

        /// <summary>
        /// Rapport de contre-butée.
        /// </summary>
        public Data RapportButee
        { get; set; }

        /// <summary>
        /// Type d'ELU.
        /// </summary>
        public ResultatsELU.EnumTypeResultatELU TypeResultatELU
        { get; set; }

        /// <summary>
        /// Moment maximal.
        /// </summary>
        public Data ValeurCalculMomentMax
        { get; set; }
        /// <summary>
        /// Normal maximal.
        /// </summary>
        public Data ValeurCalculNormalMax
        { get; set; }
        /// <summary>
        /// Effort tranchant maximal.
        /// </summary>
        public Data ValeurCalculEffortTranchantMax
        { get; set; }

        /// <summary>
        /// Résultat sur la vérification des contre-butées.
        /// </summary>
        public bool VerifDefautButee
        { get; set; }

        /// <summary>
        /// Retourne le résultat de la vérification sous forme de String.
        /// </summary>
        public string StringVerifDefautButee
        {
            get
            {
                // True maps to the "ok" label and false to the "not ok" label. The same two
                // localization keys are also used by StringVerifKranz.
                if (VerifDefautButee)
                    return Project.Localizer["ResultatsForm.Control.lblResultatOk", LocalizedGroup.Controls];
                else
                    return Project.Localizer["ResultatsForm.Control.lblResultatNonOk", LocalizedGroup.Controls];
            }
        }

        /// <summary>
        /// Résultat sur la vérification de la stabilité au grand levier.
        /// </summary>
        public Data VerifVerticale
        { get; set; }

        /// <summary>
        /// Résultat sur la vérification des renards hydrauliques pour les écrans en lin eau
        /// </summary>
        public bool VerifKranz
        { get; set; }
        /// <summary>
        /// Retourne le résultat de la vérification sous forme de String.
        /// </summary>
        public string StringVerifKranz
        {
            get
            {
                if (VerifKranz)
                    return Project.Localizer["ResultatsForm.Control.lblResultatOk", LocalizedGroup.Controls];
                else
                    return Project.Localizer["ResultatsForm.Control.lblResultatNonOk", LocalizedGroup.Controls];
            }
        }

        /// <summary>
        /// Dictionnaire des efforts ancrages associés à un action d'ancrage
        /// </summary>
        public SerializableDictionary<KReaAction, ResultatsEffortsAncrage> ListEffortsAncrages
        { get; set; }

        #endregion Propriétés

        #region Constructeurs

        /// <summary>
        /// Each Data property passes its own current value into GetInitializedData, and that value
        /// is still null at this point. Displacements and the ratio pass an extra false argument
        /// that the moment and force entries omit.
        /// </summary>
        public LigneResultatSynthese()
        {
            NumeroPhase = 0;
            NumeroCombinaison = 0;
            //ELS
            DeplacementEnTete = DataHelper.GetInitializedData(DeplacementEnTete, "d", EnumDataType.PetiteDistance, false);
            DeplacementMax = DataHelper.GetInitializedData(DeplacementMax, "dMax", EnumDataType.PetiteDistance, false);
            MomentMax = DataHelper.GetInitializedData(MomentMax, "M,k", EnumDataType.Moment);
            NormalMax = DataHelper.GetInitializedData(NormalMax, "N,k", EnumDataType.Effort);
            EffortTranchantMax = DataHelper.GetInitializedData(EffortTranchantMax, "V,k", EnumDataType.Effort);
            RapportButee = DataHelper.GetInitializedData(RapportButee, "RapportButee", EnumDataType.SansUnite, false);
            //ELU
            ValeurCalculMomentMax = DataHelper.GetInitializedData(ValeurCalculMomentMax, "M,d", EnumDataType.Moment);
            ValeurCalculNormalMax = DataHelper.GetInitializedData(ValeurCalculNormalMax, "N,d", EnumDataType.Effort);
            ValeurCalculEffortTranchantMax = DataHelper.GetInitializedData(ValeurCalculEffortTranchantMax, "V,d", EnumDataType.Effort);
            VerifVerticale = DataHelper.GetInitializedData(VerifVerticale, "Rv,d", EnumDataType.Effort);
            //
            ListEffortsAncrages = new SerializableDictionary<KReaAction, ResultatsEffortsAncrage>();
            //
            TypeResultatELU = ResultatsELU.EnumTypeResultatELU.MEL;
            VerifDefautButee = false;
            VerifKranz = false;
        }

        /// <summary>
        /// Constructeur d'une ligne de résultats synthese.
        /// </summary>
        public LigneResultatSynthese(int numeroPhase, Data deplacementEnTete, Data deplacementMax, Data momentMax, Data normalMax, Data effortTranchantMax, Data rapportButee, ResultatsELU.EnumTypeResultatELU typeResultatELU,
                                Data valeurCalculMomentMax, Data valeurCalculNormalMax, Data valeurCalculEffortTranchantMax, SerializableDictionary<KReaAction, ResultatsEffortsAncrage> listEffortsAncrages, bool verifDefautButee, Data verifVerticale, bool verifKranz)
        {
            NumeroPhase = numeroPhase;
            // NumeroCombinaison is not a parameter in either full constructor, so callers must set
            // it after construction if it matters.
            NumeroCombinaison = 0;
            DeplacementEnTete = deplacementEnTete;
            DeplacementMax = deplacementMax;
            MomentMax = momentMax;
            NormalMax = normalMax;
            EffortTranchantMax = effortTranchantMax;
            RapportButee = rapportButee;
            TypeResultatELU = typeResultatELU;
            ValeurCalculMomentMax = valeurCalculMomentMax;
            ValeurCalculNormalMax = valeurCalculNormalMax;
            ValeurCalculEffortTranchantMax = valeurCalculEffortTranchantMax;
            VerifDefautButee = verifDefautButee;
            VerifVerticale = verifVerticale;
            VerifKranz = verifKranz;
            // The dictionary is stored as given. GetAnchorColumnsCount treats null as zero
            // columns, but GetValueEffortAncrage expects a non-null dictionary.
            ListEffortsAncrages = listEffortsAncrages;
        }

        /// <summary>
        /// Constructeur d'une ligne de résultats synthese.
        /// </summary>
        public LigneResultatSynthese(int numeroPhase, Data deplacementEnTete, Data deplacementMax, Data momentMax, Data normalMax, Data effortTranchantMax, Data rapportButee,
                        Data valeurCalculMomentMax, Data valeurCalculNormalMax, Data valeurCalculEffortTranchantMax, SerializableDictionary<KReaAction, ResultatsEffortsAncrage> listEffortsAncrages)
        {
            NumeroPhase = numeroPhase;
            NumeroCombinaison = 0;
            DeplacementEnTete = deplacementEnTete;
            DeplacementMax = deplacementMax;
            MomentMax = momentMax;
            NormalMax = normalMax;
            EffortTranchantMax = effortTranchantMax;
            RapportButee = rapportButee;
            TypeResultatELU = ResultatsELU.EnumTypeResultatELU.MEL;
            ValeurCalculMomentMax = valeurCalculMomentMax;
            ValeurCalculNormalMax = valeurCalculNormalMax;
            ValeurCalculEffortTranchantMax = valeurCalculEffortTranchantMax;
            VerifDefautButee = false;
            // VerifVerticale has no parameter here, so it is built from its still-null value with
            // the same "Rv,d" effort setup as the default constructor.
            VerifVerticale = DataHelper.GetInitializedData(VerifVerticale, "Rv,d", EnumDataType.Effort);
            VerifKranz = false;
            ListEffortsAncrages = listEffortsAncrages;
        }

        #endregion Constructeurs

        #region Méthodes

        /// <summary>
        /// Entries are matched by Identifiant, not by key reference, so another KReaAction instance
        /// with the same identifier finds the entry. The first match in enumeration order wins, and
        /// its GetSynthesisData result is returned.
        /// </summary>
        public Data GetValueEffortAncrage(KReaAction action)
        {
            foreach (var effortAncrage in ListEffortsAncrages)
            {
                if (effortAncrage.Key.Identifiant == action.Identifiant)
                    return effortAncrage.Value.GetSynthesisData();
            }

            // Null means this row has no anchor result for the given action, for example an action
            // whose Identifiant matches no key.
            return null;
        }

        /// <summary>
        /// Each anchor adds up to two columns, one when its moment is shown and one when its force
        /// is shown. With two anchors, the first showing both and the second showing only force,
        /// the count is 3.
        /// </summary>
        public int GetAnchorColumnsCount()
        {
            if (ListEffortsAncrages == null || ListEffortsAncrages.Count == 0)
                return 0;
            else
            {
                int count = 0;
                ListEffortsAncrages.ForEach(n =>
                {
                    if (n.Value.ShowMomentOnSynthesis)
                        count++;
                    if (n.Value.ShowForceOnSynthesis)
                        count++;
                });
                return count;
            }
        }

        #endregion Méthodes
    }
}
