using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.DonneesInitiales;
using KReaBusinessLibrary.Localization;


namespace KReaBusinessLibrary.Actions
{
    /// <summary>
    /// Cette classe abstraite représente une action.
    /// </summary>
	/// <remarks>La classe est sérialisable</remarks>
    /// <seealso cref="KReaBusinessLibrary.Actions.KReaAction"/>
    [XmlInclude(typeof(ActionAncrageLiaison))]
    [XmlInclude(typeof(ActionAppuiSurfacique))]
    [XmlInclude(typeof(ActionButon))]
    [XmlInclude(typeof(ActionChargeTrapezoidale))]
    [XmlInclude(typeof(ActionCoefficientMEL))]
    [XmlInclude(typeof(ActionDalle))]
    [XmlInclude(typeof(Obsoletes.ActionDeplacement))]
    [XmlInclude(typeof(ActionEncastrement))]
    [XmlInclude(typeof(ActionExcavationEau))]
    [XmlInclude(typeof(ActionForceLineaire))]
    [XmlInclude(typeof(Obsoletes.ActionGradientHydraulique))]
    [XmlInclude(typeof(ActionHydraulique))]
    [XmlInclude(typeof(ActionLierne))]
    [XmlInclude(typeof(ActionModificationFacteurBetaD))]
    [XmlInclude(typeof(ActionModificationRaideurEcran))]
    [XmlInclude(typeof(ActionMoment))]
    [XmlInclude(typeof(ActionOptionKranz))]
    [XmlInclude(typeof(ActionPoseBlindage))]
    [XmlInclude(typeof(ActionPousseeReduite))]
    [XmlInclude(typeof(ActionPousseeButeeImposee))]
    [XmlInclude(typeof(Obsoletes.ActionPressionMaximale))]
    [XmlInclude(typeof(ActionRedefinitionCouchesSols))]
    [XmlInclude(typeof(ActionRehausseEcran))]
    [XmlInclude(typeof(ActionRemblaiement))]
    [XmlInclude(typeof(ActionRisberme))]
    [XmlInclude(typeof(ActionSurchargeBoussinesq))]
    [XmlInclude(typeof(ActionSurchargeCaquot))]
    [XmlInclude(typeof(ActionSurchargeCaquotPhasage))]
    [XmlInclude(typeof(ActionSurchargeGraux))]
    [XmlInclude(typeof(ActionTirant))]
    [XmlInclude(typeof(ActionSeisme))]
    [XmlType("Action")]
    public abstract class KReaAction : IEventSource<KReaAction>, ITransposable
    {
        #region Internal Constant

        #region Severity
        ///<summary>
        ///Value limite pour contrainte inférieur de sigma hyperstatique  
        ///</summary>
        internal const double COMPORTEMENT_ELASTIQUE_MIN_VALUE = -1e10;
        ///<summary>
        ///Value limite pour contrainte supérieur de sigma hyperstatique  
        ///</summary>
        internal const double COMPORTEMENT_ELASTIQUE_MAX_VALUE = 1e10;
        #endregion
        #endregion

        #region Enumerations

        #region EnumActions
        /// <summary>
        /// Enumération des actions
        /// </summary>
        /// <remarks>
        /// NotSet = 0
        /// SurchargeCaquot
        /// PousseeReduite
        /// PressionMaximale
        /// SurchargeCaquotPhasage
        /// SurchargeBoussinesq
        /// SurchargeGraux
        /// Moment
        /// ChargesTrapezoidales
        /// ForceLineaire
        /// ExcavationEau
        /// Remblaiement
        /// Risberme
        /// PoseBlindage
        /// Buton
        /// Tirant
        /// Encastrement
        /// AppuiSurfacique
        /// Lierne
        /// ModificationRaideurEcran
        /// AssistantCorrosion
        /// RehausseEcran
        /// AncrageLiaison
        /// Dalle
        /// RedefinitionCouchesSols
        /// PousseeButeeImposee
        /// ActionHydraulique
        /// GradientHydraulique
        /// CoefficientMEL
        /// Deplacement
        /// ModificationFacteurBetaD
        /// OptionsKranz
        /// Seisme
        /// </remarks>
        public enum EnumActions
        {
            /// <summary>
            /// These numbers are written out explicitly. Renumbering or reordering members would
            /// change any value stored or compared as an integer.
            /// </summary>
            NotSet = 0,
            SurchargeCaquot = 1,
            PousseeReduite = 2,
            PressionMaximale = 3,
            SurchargeCaquotPhasage = 4,
            SurchargeBoussinesq = 5,
            SurchargeGraux = 6,
            Moment = 7,
            ChargesTrapezoidales = 8,
            ForceLineaire = 9,
            ExcavationEau = 10,
            Remblaiement = 11,
            Risberme = 12,
            PoseBlindage = 13,
            Buton = 14,
            Tirant = 15,
            Encastrement = 16,
            AppuiSurfacique = 17,
            Lierne = 18,
            ModificationRaideurEcran = 19,
            AssistantCorrosion = 20,
            RehausseEcran = 21,
            AncrageLiaison = 22,
            Dalle = 23,
            RedefinitionCouchesSols = 24,
            PousseeButeeImposee = 25,
            ActionHydraulique = 26,
            GradientHydraulique = 27,
            CoefficientMEL = 28,
            Deplacement = 29,
            ModificationFacteurBetaD = 30,
            OptionsKranz = 31,
            Seisme = 32,
        }
        #endregion

        #region EnumNatureChargePermanenteVariable
        /// <summary>
        /// Enum
        /// </summary>
        /// <remarks>
        /// 0 = Permanente
        /// 1 = Variable
        /// </remarks>
        public enum EnumNatureChargePermanenteVariable
        {
            Permanente = 0,
            Variable,
        }
        #endregion

        #region EnumNatureChargeFavorableDefavorable
        /// <summary>
        /// Enum
        /// </summary>
        /// <remarks>
        /// 0 = Defavorable
        /// 1 = Favorable
        /// </remarks>
        public enum EnumNatureChargeFavorableDefavorable
        {
            Defavorable = 0,
            Favorable,
        }
        #endregion

        #region EnumModeTravail
        /// <summary>
        /// Enum
        /// </summary>
        /// <remarks>
        /// 0 = Unilateral
        /// 1 = Bilateral
        /// </remarks>
        public enum EnumModeTravail
        {
            Unilateral = 0,
            Bilateral,
        }
        #endregion

        #region EnumCote
        /// <summary>
        /// Enum des Côtés
        /// </summary>
        /// <remarks>
        /// 0 = Gauche
        /// 1 = Droite
        /// 2 = Gauche et Droite
        /// </remarks>
        public enum EnumCoteParoi
        {
            Gauche = 0,
            Droite,
            GaucheEtDroite
        };
        #endregion

        #region EnumActiverDesactiver
        /// <summary>
        /// Enum des états pour activer/desactiver une action.
        /// </summary>
        /// <remarks>
        /// 0 = Activer
        /// 1 = Desactiver
        /// 2 = Modifier
        /// </remarks>
        public enum EnumActiverDesactiver
        {
            Activer = 0,
            Desactiver,
            Modifier
        }

        #endregion
        #endregion

        #region KReaAction

        #region Declaration

        #region Properties

        #region Parent de l'action     
        [XmlIgnore]
        public Phase ParentPhase { get; set; }
        #endregion

        #region Type de l'action
        /// <summary>
        /// Enum des types d'actions permettant de caractériser l'action.
        /// </summary>
        /// <value><see cref="EnumActions"/></value>
        public EnumActions TypeAction { get; set; }
        #endregion

        #region Coté d'application de l'action
        /// <summary>
        /// Enum de côté d'application de l'action.
        /// </summary>
        /// <value><see cref="EnumCoteParoi"/></value>
        public EnumCoteParoi CoteApplication { get; set; }

        #endregion

        #region identifiant
        /// <summary>
        /// Identifiant de l'action.
        /// </summary>
        /// <value><see cref="Guid"/></value>
        public System.Guid Identifiant { get; set; }
        #endregion

        #region ErrorMessages

        /// <summary>
        /// Gets or sets the error messages.
        /// </summary>
        /// <value>The error messages.</value>
        [XmlIgnore]
        public ErrorMessages ErrorMessages { get; set; }
        
        /// <summary>
        /// Renvoie true/false suivant si l'action est valide ou non.
        /// </summary>
        /// <value><c>true</c> if [has error]; otherwise, <c>false</c>.</value>
        public bool HasError{ get
        { return this.ErrorMessages.HasError; }}
        #endregion

        #endregion

        #region Constructeur

        /// <summary>
        /// Initializes a new instance of the <see cref="KReaAction"/> class.
        /// </summary>
        protected KReaAction()
		{       
			// Every new action gets a fresh Guid. XML deserialization runs this constructor first
			// and then overwrites Identifiant with the stored value, so identity survives a save
			// and reload.
			this.Identifiant = Guid.NewGuid();
            // TypeAction stays NotSet until a derived class assigns its own value. Code that
            // switches on TypeAction, such as the talus and berm level lookup, finds nothing for
            // NotSet.
            this.TypeAction = EnumActions.NotSet;            
            // Initialise les messages d'erreur
            this.ErrorMessages = new ErrorMessages();
        } 
        #endregion

        #endregion

        /// <summary>
        /// Return the Ecran number indexed from 1
        /// </summary>
        /// <returns>Project.EnumEcran value</returns>
        public Project.EnumEcran GetNumEcran()
        {
            // Ecran2 is returned only when the project is double-wall and this action's
            // DonneesProjet is DonneesProjet2. Every other case, including a single-wall project,
            // gives Ecran1.
            Project.EnumEcran numEcran = Project.EnumEcran.Ecran1;
            // wall 2
            if (this.ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran
                && this.ParentPhase.ParentPhasage.ParentDonneesProjet.Equals(this.ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.DonneesProjet2))
            {
                numEcran = Project.EnumEcran.Ecran2;
            }
            return numEcran;
        }

        /// <summary>
        /// Ajoute le message d'erreur à l'action et à la donnée (si elle n'est pas nulle)
        /// </summary>
        /// <param name="data"> La donnée. </param>
        /// <param name="message"> Le message d'erreur à ajouter. </param>
        public void AddError(Data data, String message)
        {
            // The message always goes to the action and is added to the field only when one is
            // given. HasError therefore reflects field-level errors too.
            this.ErrorMessages.Add(message);
            if (data != null)
            {
                data.ErrorMessages.Add(message);
            }
        }

        /// <summary>
        /// Déplace l'action vers la paroi indiquée.
        /// L'action sera redéfinie dans la phase correspondante sur la paroi indiquée.
        /// </summary>
        /// <param name="wall"> Ecran cible. </param>
        public void SwitchToWall(Project.EnumEcran wall)
        {
            // Wall 2 is defined here as anything that is not DonneesProjet1. GetNumEcran also
            // checks the project type, so the two methods can disagree on a single-wall project.
            Project.EnumEcran actuWall = this.GetActuWall();
            Project prjContainer = this.ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject;
            int numPhase = this.ParentPhase.NumeroPhase;

            // Check actu wall is different from new wall
            if (wall != actuWall)
            {
                // Define the target phase
                DonneesProjet targetDonneesprojet = (wall == Project.EnumEcran.Ecran1) ? prjContainer.DonneesProjet1 : prjContainer.DonneesProjet2;
                // The target wall is indexed with this phase's NumeroPhase. Its Phasage must
                // therefore have a phase at that index, or the indexer throws before the action is
                // moved.
                Phase targetPhase = targetDonneesprojet.Phasage.Phases[numPhase];

                // Move the action
                this.ParentPhase.Actions.Remove(this);
                targetPhase.Actions.Add(this);
                this.ParentPhase = targetPhase;
            }
        }

        /// <summary>
        /// Verifie l'intégrité de KReaAction.
        /// </summary>
        /// <returns>True si l'intégrité de KReaAction est Respectée et False dans le cas contraire.</returns>
        public abstract bool CheckIntegrity();

        /// <summary>
        /// Get the localized KReaAction name.
        /// </summary>
        /// <returns>A string wich contain the localized action name.</returns>
        public abstract String GetLocalizedActionName();

        /// <summary>
        /// Renvoie les lignes de l'action propres à l'édition du titrage ou à l'édition des phases
        /// </summary>
        /// <param name="forElu"> Indique où vont être imprimées les infos : titrage (True) ou phases (False). </param>
        /// <returns>Tableau de string représentant les lignes de l'action.</returns>
		/// <remarks>Dans le cas où l'ELU (forElu = True) n'est pas applicable, la méthode doit renvoyer une List nulle.</remarks>
        public abstract System.Collections.Generic.List<string> GetStringToPrint(Boolean forElu);

        /// <summary>
        /// Initialise KReaAction à partir d'une ligne décrite par son descripteur.
        /// </summary>
        /// <param name="oLine">Le descripteur de la ligne décrivant l'action.</param>
        public abstract void InitFromDataLineDescriptor(IDataLineDescriptor oLine);
        /// <summary>
        /// [XML] Le numéro de l'action.
        /// </summary>
        [XmlIgnore]
        public abstract int NumeroAction
        {
            get;
        }
        /// <summary>
        /// Transpose toutes les données avec la référence.
        /// </summary>
        /// <param name="refValue">La référence sur laquelle transposer.</param>
        public abstract void Transpose(double refValue);

        /// <summary>
        /// Inverse l'action gauche &lt;-&gt; droite et met à jour ses propriétés.
        /// </summary>
		/// <remarks>Doit être descendant et surchargée pour les actions qui comportent des informations supplémentaires.</remarks>
        public virtual void InverseAction()
        {
            // Only single-side actions are mirrored, and GaucheEtDroite is left unchanged. Derived
            // actions that hold side-dependent data must override and call this base method.
            switch (this.CoteApplication)
            {
                case EnumCoteParoi.Gauche:
                    this.CoteApplication = EnumCoteParoi.Droite;
                    break;
                case EnumCoteParoi.Droite:
                    this.CoteApplication = EnumCoteParoi.Gauche;
                    break;
                default:
                    break;
            }
        }

        public Project.EnumEcran GetActuWall()
        {
            Project prjContainer = this.ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject;
            if (this.ParentPhase.ParentPhasage.ParentDonneesProjet != prjContainer.DonneesProjet1)
                return Project.EnumEcran.Ecran2;
            else
                return Project.EnumEcran.Ecran1;
        }

        #region EventsManagement
        /// <summary>
        /// Occurs when [updated].
        /// </summary>
        public event System.Action<KReaAction> Updated;
        /// <summary>
        /// Occurs when [save to].
        /// </summary>
        public event Action<KReaAction> SaveTo;
 
        /// <summary>
        /// Occurs when [shall unsubscribe].
        /// </summary>
        public event Action<KReaAction> ShallUnsubscribe;


        /// <summary>
        /// Called when [need save to].
        /// </summary>
        /// <param name="mySinkObject">The my sink object.</param>
        public void OnNeedSaveTo(IEventSinkBase mySinkObject)
        {
            // SaveTo is raised before Updated, so listeners of Updated see the state already
            // saved. The parent chain is null-checked because a detached action has no project to
            // notify.
            if (SaveTo != null)
            {
                SaveTo(this);
            }
            if (Updated != null)
            {
                Updated(this);
            }
            if (this.ParentPhase != null && this.ParentPhase.ParentPhasage != null && this.ParentPhase.ParentPhasage.ParentDonneesProjet != null && this.ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject != null)
            {
                this.ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.FireProjectUpdatedEvent();
            }
        }
        
        /// <summary>
        /// Called when [dies].
        /// </summary>
        /// <param name="mySinkObject">The my sink object.</param>
        /// <param name="mySourceType">Type of my source.</param>
        public void OnDies(IEventSinkBase mySinkObject, Type mySourceType)
        {
            // A null source type means "any type". Otherwise the action reacts only when the type
            // given is exactly its own runtime type, not a base type.
            if (mySourceType == null || mySourceType == this.GetType())
            {
                Updated = null;
                SaveTo = null;
                if (ShallUnsubscribe != null)
                {
                    // ShallUnsubscribe is raised before it is cleared, so subscribers get one last
                    // chance to detach. Updated and SaveTo are dropped first, so no further update
                    // reaches them.
                    ShallUnsubscribe(this);
                }
                ShallUnsubscribe = null;
            }
        }
        #endregion

        /// <summary>
        /// Set the numero action depending on its position in the phase
        /// </summary>
        /// <typeparam name="T">Type of action to found the position</typeparam>
        /// <returns>Numero of the action. 1 is the first action else 0 if the action guid is not contained in the phase of action.</returns>
        protected int GetNumeroActionInPhasage<T>()
            where T : KReaAction
        {
            // The number counts only actions of type T, across all phases of the phasage in order,
            // starting at 1. Example: two T actions in phase 1 and this one first in phase 2 gives
            // 3.
            int index = 1;

            foreach (Phase phase in this.ParentPhase.ParentPhasage.Phases)
            {
                foreach (var action in phase.Actions)
                {
                    if (action is T)
                    {
                        if (action.Identifiant == this.Identifiant)
                        {
                            return index;
                        }
                        else
                        {
                            index++;
                        }
                    }
                }
            }
            // Zero means this action's Guid was not found among the T actions of its own phasage.
            return 0;
        }

        #region utils Methods
        /// <summary>
        /// Verifie qu'un action est bien présente dans liste d'action.
        /// </summary>
        /// <param name="tempList">
        /// <see cref="List{T}"/>!!! List is castable to <see cref="List{KReaAction}"/>
        /// </param>
        /// <returns>
        /// <see cref="bool"/>
        /// </returns>
        internal static bool SearchActionInListDesactivableByGuid(List<KReaAction> tempList, Guid actionGuid)
        {
            bool bResult = false;
            // Matching is by Identifiant only, so an action whose values were changed but whose
            // Guid is the same still counts as present.
            foreach (KReaAction actionTmp in tempList)
            {
                if (actionTmp.Identifiant == actionGuid)
                {
                    bResult = true;
                    break;
                }
            }

            return bResult;
        }

        #endregion
        #endregion
    }
}
