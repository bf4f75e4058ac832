using System;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;
using KReaBusinessLibrary.Actions;
using System.Xml.Serialization;
using KReaBusinessLibrary.DonneesInitiales.CoefPartiels;

namespace KReaBusinessLibrary.DonneesInitiales
{
    /// <summary>
    /// XmlSerializer needs these includes to write and read the concrete subclasses through the
    /// abstract type; a new subclass must be listed here.
    /// </summary>
    [XmlInclude(typeof(ProjectOptionsSimpleEcran))]
    [XmlInclude(typeof(ProjectOptionsDoubleEcran))]
    public abstract class ProjectOptions: IEventSource<ProjectOptions>
    {
        public ActionOptionKranz.EnumMethodeCalculKranz MethodeCalculKranz { set; get; }
        public OptionTalusRisberme.EnumMethodeTalusRisberme MethodeTalusRisberme { set; get; }

        public const double PoidsVolumiqueEauDefaultValue = 10;
        private const double NbIterationParPhaseDefaultValue = 100;
        private const double PasCalculDefaultValue = 0.2;
        private const double TolerenceIterationDefaultValue = 0.0001;
        private const double BalayageChampsDefaultValue = 18;
        private const double InclinaisonChampsDefaultValue = 0.0001;
        private const double PrecisionGeometrieDefaultValue = 0.001;
        private const double PasBalayageDefaultValue = 5;
        private const double NombreDecoupDefaultValue = 100;

        protected ProjectOptions()
        {
            AfficherValCaractElu = false;
            TypeProjet = EnumTypeProjet.SimpleEcran;
            ModeDeDefinitionGradient = EnumModeGradient.Potentiels;
            TitreProjet = string.Empty;
            NumeroAffaire = string.Empty;
            // The water unit weight defaults to 10 in the PoidsVolumique data type.
            PoidsVolumiqueEau = new Data(
                nameof(PoidsVolumiqueEau), 
                PoidsVolumiqueEauDefaultValue, 
                EnumDataType.PoidsVolumique, 
                false );
            TypeProjetCotesProfondeurs = EnumTypeProjetCotesProfondeurs.Cotes;
            MomentsSecondOrdre = false;
            NbIterationParPhase = new Data(nameof(NbIterationParPhase), NbIterationParPhaseDefaultValue, EnumDataType.Entier, false);
            PasCalcul = new Data(nameof(PasCalcul), PasCalculDefaultValue, EnumDataType.DistanceCote, false);
            // Serialized names are string literals that differ from the property names; renaming
            // them would stop existing files from loading these values.
            TolerenceConvergence = new Data("TolerenceIteration", TolerenceIterationDefaultValue, EnumDataType.SansUniteNonFormate, false);
            PrecisionGeometrie = new Data("PrecisionGemetrie", PrecisionGeometrieDefaultValue, EnumDataType.DistanceNonFormate, false);
            BalayageChamps = new Data(nameof(BalayageChamps), BalayageChampsDefaultValue, EnumDataType.Entier, false);
            InclinaisonChamps = new Data(nameof(InclinaisonChamps), InclinaisonChampsDefaultValue, EnumDataType.AngleRadian, false);
            MemeEchelleHorizontale = false;
            CombinaisonsDeCharges = new CasDeCharges.TableauCombinaisons();
            PasDeBalayageKranz = new Data("PasBalayage", PasBalayageDefaultValue, EnumDataType.Angle, false);
            NombreDecoupage = new Data("NbDecoup", NombreDecoupDefaultValue, EnumDataType.Entier, false);
            MethodeCalculKranz = ActionOptionKranz.EnumMethodeCalculKranz.Bishop;
            MethodeTalusRisberme = OptionTalusRisberme.EnumMethodeTalusRisberme.MethodeSimplifiee;
            this.MethodeAncrage = EnumMethodeAncrage.MiseEnPlace;
            // A fresh instance gets a copy of the NF94_282_Eurocode7 factors, so later edits to
            // the project's factors do not change the program-wide set.
            this.CoefficientsPartiels = new CoefficientsPartiels(); 
            // This runs in the protected constructor, which the parameterless serialization
            // constructors also reach, so ProgramCoefficientsPartiels.Instance must be ready
            // before any project options are deserialized.
            this.CoefficientsPartiels.CopyFrom(ProgramCoefficientsPartiels.Instance.GetCoefficientsPartielsByNormeForCurrentProgram(ProgramCoefficientsPartiels.EnumCoefficientsPartiels.NF94_282_Eurocode7));
        }

        #region Nouveau pattern observeur

        public event Action<ProjectOptions> Updated;
        public event Action<ProjectOptions> SaveTo;

        /// <summary>
        /// Appelée quand lorsque l'objet change et qu'il faut sauvegarder les options
        /// </summary>
        public void OnNeedSaveTo( IEventSinkBase mySinkObject )
        {
            // SaveTo is skipped when nobody has subscribed.
            SaveTo?.Invoke( this );
            this.Updated?.Invoke( this );
        }

        public event Action<ProjectOptions> ShallUnsubscribe;

        /// <summary>
        /// Appelée lorsque l'option ne souhaite plus recevoir de notification
        /// </summary>
        public void OnDies( IEventSinkBase mySinkObject, Type mySourceType )
        {
            // A null source type matches every source, as in ProgramOptions.
            if( ( mySourceType == null ) || ( mySourceType == this.GetType() ) )
            {
                // Handlers are cleared before ShallUnsubscribe is raised, so no Updated or SaveTo
                // reaches them while they detach.
                Updated = null;
                SaveTo = null;

                this.ShallUnsubscribe?.Invoke( this );
                // ShallUnsubscribe is cleared after it fires, so a second call does nothing until
                // someone subscribes again.
                ShallUnsubscribe = null;

            }
        }
        #endregion

        public enum EnumTypeProjet
        {
            SimpleEcran,
            DoubleEcran
        }

        public enum EnumModeGradient
        {
            Potentiels,
            Pressions
        }

        public EnumModeGradient ModeDeDefinitionGradient
        {
            get;
            set;
        }

        public EnumTypeProjet TypeProjet
        {
            get;
            set;
        }

        public string TitreProjet
        {
            get;
            set;
        }

        public string NumeroAffaire
        {
            get;
            set;
        }

        public EnumUnitSystem UnitSystem { get; set; }

        public Data PoidsVolumiqueEau { get; set; }

        public enum EnumTypeProjetCotesProfondeurs
        {
            Cotes,
            Profondeurs
        }
        public EnumTypeProjetCotesProfondeurs TypeProjetCotesProfondeurs { get; set; }

        public bool MomentsSecondOrdre { get; set; }

        

        // Le nombre d'itération s'appuie sur le job du calcul qui intègre désormais l'ancrage et qui n'effectue plus
        // d'arrêt entre chaque min/max derrière l'ancrage quand des mises en tension sont définies 
        public Data NbIterationParPhase { get; set; }

        /// <summary>
        /// Ici le pas de calcul est utilisé comme critère de convergence.
        /// La convergence s'obtient 
        ///     - Quand l'encastrement est atteint avec une valeur inférieure à ce pas.
        ///     - Après cette tolérence de convergence une itération encore supplémentaires est nécessaire pour confirmer la convergence
        /// </summary>
        public Data PasCalcul { get; set; }

        /// <summary>
        /// Critère limitant le nombre d'itération internes au calcul du seuil actif / passif pour le couple (Py, z)
        /// </summary>
        public Data TolerenceConvergence { get; set; }

        // Le batch nécessite maintenant de forcer le rafraichissement de tous les events set et get du CurrentProject
        // Hypothèse: le fait de réinjecter une option dans ProjectOptions ne traduit pas forcément un changement de précision majeur
        public Data PrecisionGeometrie { get; set; }

        public bool MemeEchelleHorizontale { get; set; }

        public EnumProgramLanguage LangueSorties { get; set; }
        public CoefficientsPartiels CoefficientsPartiels { get; set; }
        public CasDeCharges.TableauCombinaisons CombinaisonsDeCharges { get; set; }
        public bool EffectuerVerificationsELU { get; set; }
        /// <summary>
        /// The getter is hard-wired to true and the setter discards its value, so a serialized
        /// false has no effect.
        /// </summary>
        public bool PriseEnCompteScellement { get { return true; } set { } }
        public Data NombreDecoupage { get; set; }
        public Data PasDeBalayageKranz { get; set; }
        public bool AfficherValCaractElu { get; set; }

        public Data BalayageChamps { get; set; }
        public Data InclinaisonChamps { get; set; }

        public enum EnumMethodeAncrage
        {
            MiseEnPlace,
            EnDeuxTemps
        }
        public EnumMethodeAncrage MethodeAncrage { get; set; }
    }

    /// <summary>
    /// The obsolete members stay public with setters so that older XML files that contain them
    /// still deserialize.
    /// </summary>
    public class ProjectOptionsDoubleEcran : ProjectOptions
    {
        [Obsolete("Ce paramètres n'est plus utilisé par le nouveau moteur de calcul")]
        public Data NbIterationMax { get; set; }
        [Obsolete("Ce paramètres n'est plus utilisé par le nouveau moteur de calcul")]
        public Data ToleranceConvergence { get; set; }
        public Data DistanceEntreEcrans { get; set; }

        public ProjectOptionsDoubleEcran(EnumUnitSystem unitSystem, EnumProgramLanguage language)
            : base()
        {
            TypeProjet = EnumTypeProjet.DoubleEcran;
            // The distance between walls starts with no value, unlike the numeric defaults in the
            // base constructor.
            DistanceEntreEcrans = new Data("Lu", EnumDataType.DistanceCote, false);
            UnitSystem = unitSystem;
            LangueSorties = language;
        }

        /// <summary>
        /// Ne pas utiliser, présent uniquement pour sérialisation
        /// </summary>
        [Obsolete("Ne pas utiliser, présent uniquement pour sérialisation")]
        public ProjectOptionsDoubleEcran() { }
    }

    public class ProjectOptionsSimpleEcran : ProjectOptions
    {
        public ActionCoefficientMEL.EnumCalculMEL CalculMEL { set; get; }
        public bool PriseCompteLongueurScellementTirants { get; set; }

        public ProjectOptionsSimpleEcran(EnumUnitSystem unitSystem, EnumProgramLanguage language)
            : base()
        {
            TypeProjet = EnumTypeProjet.SimpleEcran;
            // Only the single-wall constructor sets these explicitly; ELU checks start disabled.
            EffectuerVerificationsELU = false;
            PriseCompteLongueurScellementTirants = false;
            UnitSystem = unitSystem;
            LangueSorties = language;
        }

        /// <summary>
        /// Ne pas utiliser, présent uniquement pour sérialisation
        /// </summary>
        [Obsolete("Ne pas utiliser, présent uniquement pour sérialisation")]
        public ProjectOptionsSimpleEcran() { }
    }
}
