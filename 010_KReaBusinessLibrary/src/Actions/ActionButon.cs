using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Assistants;
using KReaBusinessLibrary.Localization;

namespace KReaBusinessLibrary.Actions
{
    /// <summary>
    /// Classe permettant l'interprétation des actions liées aux butons présents dans les phases de calcul.
    /// </summary>
    public class ActionButon : ActionDesactivable
    {
        #region Enumération

        /// <summary>
        /// Enumération regroupant les types de butons
        /// </summary>
        public enum EnumTypeButon
        {
            /// <summary>
            /// XmlSerializer stores enum members by name, so renaming a member makes saved files
            /// unreadable.
            /// </summary>
            Activer,
            Desactiver,
            Fluage
        }

        #endregion

        #region Propriétés

        /// <summary>
        /// Gets or sets le GUID de la phase contenant l'action de butonnage fluant associé à cette action
        /// </summary>
        public Guid GuidActionFluage { get; set; }

        /// <summary>
        /// Gets or sets le butonnage fluant associé à cette action
        /// </summary>
        [Obsolete("Utiliser desormais ActionDesactivable.ActionCible")]
        [XmlIgnore]
        public ActionButon ButonFluage { get; set; }

        /// <summary>
        /// Gets or sets la raideur fluage
        /// </summary>
        /// <value>La raideur fluage.</value>
        public Data RaideurFluage { get; set; }

        /// <summary>
        /// Gets or sets le type de butons
        /// </summary>
        /// <value>The type butons action.</value>
        public EnumTypeButon TypeButonAction { get; set; }

        /// <summary>
        /// Gets or sets le zs d'application.
        /// </summary>
        /// <value>Le zs d'application.</value>
        public Data NiveauApplication { get; set; }

        /// <summary>
        /// Gets or sets la raideur.
        /// </summary>
        /// <value>La raideur.</value>
        public Data Raideur { get; set; }

        /// <summary>
        /// Assistant de saisie de la raideur du buton
        /// </summary>
        [Obsolete]
        public AssistantButon AssistantButon { get; set; }

        /// <summary>
        /// Assistant de saisie de la raideur du buton
        /// </summary>
        public AssistantButonv2 AssistantButonv2 { get; set; }

        /// <summary>
        /// Gets or sets l'effort minimal.
        /// </summary>
        /// <value>L'effort minimal.</value>
        public Data EffortMinimal { get; set; }

        /// <summary>
        /// Gets or sets l'effort maximal.
        /// </summary>
        /// <value>L'effort maximal.</value>
        public Data EffortMaximal { get; set; }

        /// <summary>
        /// Gets or sets la precontrainte.
        /// </summary>
        /// <value>La precontrainte.</value>
        public Data Precontrainte { get; set; }

        /// <summary>
        /// Gets or sets l'angle.
        /// </summary>
        /// <value>L'angle.</value>
        public Data Angle { get; set; }

        /// <summary>
        /// Gets the numéro de l'action ou du bouton fluant.
        /// </summary>
        /// <value>The numero.</value>
        [XmlIgnore]
        public override int NumeroAction
        {
            get
            {
                // Activation actions are ranked among the struts of the phasing. Modify and
                // deactivate actions show their target's number, and 0 while none is selected.
                return TypeActivation == EnumActiverDesactiver.Activer ? GetNumeroActionInPhasage<ActionButon>()
                     : ActionCible != null ? ActionCible.NumeroAction : 0;
            }
        }

        /// <summary>
        /// Gets or sets une valeur indiquant si oui ou non l'ancrage travail en traction.
        /// </summary>
        /// <value><c>true</c> si travail en traction; sinon, <c>false</c>.</value>
        public bool TravailEnTraction { get; set; }

        /// <summary>
        /// Gets or sets une valeur indiquant si oui ou non l'ancrage travail en compression.
        /// </summary>
        /// <value><c>true</c> si travail en compression; sinon, <c>false</c>.</value>
        public bool TravailEnCompression { get; set; }

        /// <summary>
        /// Gets or sets une valeur indiquant si la precontrainte de l'ancrage a ete modifiee.
        /// </summary>
        /// <value><c>true</c> si precontrainte modifiee; sinon, <c>false</c>.</value>
        public bool ChangePrecontrainte { get; set; }

        /// <summary>
        /// Gets or sets une valeur indiquant si à la présence d'un comportement élastoplastique.
        /// </summary>
        /// <value><c>true</c> si comportement élastoplastique; sinon, <c>false</c>.</value>
        public bool OptionElastoplastique { get; set; }

        /// <summary>
        /// Gets or sets le mode de travail de l'ancrage
        /// </summary>
        /// <value>Le mode de travail.</value>
        public EnumModeTravail ModeTravail { get; set; }
        #endregion

        #region Constructeurs

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionButon"/> class.
        /// </summary>
        public ActionButon()
            : base()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionButon"/> class.
        /// </summary>
        /// <param name="parentPhase">Phase parent</param>
        public ActionButon(Phase parentPhase)
            : base()
        {
            // CoteApplication is set after InitInfos so that the phase's excavation side replaces
            // any default.
            this.ParentPhase = parentPhase;
            this.InitInfos();
            CoteApplication = parentPhase.GetCoteFouille();
        }
        #endregion

        #region Méthodes

        /// <summary>
        /// Méthode permettant de vérifier l'intégrité de l'action mais aussi de corriger les incohérences le cas échéant.
        /// </summary>
        /// <returns>La méthode retourne <c>true</c> si l'action respecte le format KReaDikeCalc</returns>
        public override bool CheckIntegrity()
        {
            // Tableau contenant les messages d'erreurs
            this.InitDataMembers();
            // Data members are re-created before validation so that CopyFrom never hits null.
            // Errors are reset for this run.
            this.ErrorMessages.Clear();

            // Vérification de l'intégrité des données
            if (TypeActivation != EnumActiverDesactiver.Desactiver)
            {
                Data dataRaideur;
                Data dataPrecontrainte;
                Data dataEffortMinimal;
                Data dataEffortMaximal;

                // Action d'activation
                if (TypeActivation == EnumActiverDesactiver.Activer)
                {
                    // Initialisation des Data
                    Data dataZa = ConvertibleData.DataHelper.CheckDataFormat(this.NiveauApplication, this.ErrorMessages);
                    // The angle is only read on activation; a modification inherits it from the
                    // original strut.
                    Data dataAngle = ConvertibleData.DataHelper.CheckDataFormat(this.Angle, this.ErrorMessages);

                    // Vérification que la Zs d'application est correcte
                    if (!DataHelper.IsNullOrVoid(dataZa))
                    {
                        this.NiveauApplication.CopyFrom(dataZa);

                        // The application level must lie on the wall at this phase number.
                        if (!this.ParentPhase.ParentPhasage.ParentDonneesProjet.IsCoteOnEcran(dataZa, this.ParentPhase.NumeroPhase))
                            this.AddError(this.NiveauApplication, "ButonPanel.ZaHorsEcran");
                    }

                    // Vérification de la présence d'une valeur d'angle
                    if (!DataHelper.IsNullOrVoid(dataAngle))
                        this.Angle.CopyFrom(dataAngle);
                }
                else
                {
                    // A modification inherits level, angle, working flags and side from the
                    // original strut. Without both references the entered values stay and the
                    // missing target is reported later.
                    if (ActionCible != null && this.ActionOriginelle != null)
                    {
                        // Initialisation des Data avec les valeurs existantes pour une modification ou fluage
                        var actionButon = this.ActionOriginelle as ActionButon;

                        // Inherited values are copied before the common checks, so those checks
                        // see them.
                        this.NiveauApplication.CopyFrom(actionButon.NiveauApplication);
                        this.Angle.CopyFrom(actionButon.Angle);
                        this.TravailEnTraction = actionButon.TravailEnTraction;
                        this.TravailEnCompression = actionButon.TravailEnCompression;
                        this.ModeTravail = actionButon.ModeTravail;
                        this.CoteApplication = actionButon.CoteApplication;

                        // A preload already changed in this action is kept. Otherwise it follows
                        // the original.
                        if (!this.ChangePrecontrainte)
                        {
                            this.Precontrainte.CopyFrom(actionButon.Precontrainte);
                        }

                        // Force bounds are inherited unless this action already sets its own
                        // elastoplastic option.
                        if (!this.OptionElastoplastique)
                        {
                            this.OptionElastoplastique = actionButon.OptionElastoplastique;
                            this.EffortMaximal.CopyFrom(actionButon.EffortMaximal);
                            this.EffortMinimal.CopyFrom(actionButon.EffortMinimal);
                        }
                    }
                }

                // Initialisation des Data
                dataRaideur = ConvertibleData.DataHelper.CheckDataFormat(this.Raideur, this.ErrorMessages);
                dataPrecontrainte = ConvertibleData.DataHelper.CheckDataFormat(this.Precontrainte, this.ErrorMessages);
                dataEffortMinimal = ConvertibleData.DataHelper.CheckDataFormat(this.EffortMinimal, this.ErrorMessages);
                dataEffortMaximal = ConvertibleData.DataHelper.CheckDataFormat(this.EffortMaximal, this.ErrorMessages);

                // Vérification de la présence d'une valeur de Raideur pour l'ancrage
                if (!DataHelper.IsNullOrVoid(dataRaideur))
                {
                    // The stiffness must be strictly positive; 0 is rejected.
                    this.Raideur.CopyFrom(dataRaideur);

                    if (dataRaideur.Value <= 0)
                        this.AddError(this.Raideur, "ButonPanel.KInfZero");
                }

                // Vérification de la vozleur de Précontrainte pour l'ancrage
                if (!DataHelper.IsNullOrVoid(dataPrecontrainte))
                {
                    // A preload counts as changed when non-zero or different from the target's
                    // preload. For example, target 80 with 0 entered records a change to 0, while
                    // target 0 with 0 entered does not.
                    if (dataPrecontrainte.Value != 0 || (ActionCible != null && dataPrecontrainte.Value != (this.ActionCible as ActionButon).Precontrainte.Value))
                    {
                        this.ChangePrecontrainte = true;
                        this.Precontrainte.CopyFrom(dataPrecontrainte);
                    }
                }
                else if (!ChangePrecontrainte)
                {
                    // An empty, never-changed preload becomes 0.
                    this.Precontrainte.Value = 0;
                }

                // Traitement du mode de travail
                if (this.TravailEnTraction)
                {
                    // Working in traction means the strut works both ways.
                    this.ModeTravail = EnumModeTravail.Bilateral;
                }
                else
                {
                    // Without traction the strut is one-sided, and compression is forced so it
                    // always carries some load.
                    this.ModeTravail = EnumModeTravail.Unilateral;
                    this.TravailEnCompression = true;
                }

                // The global configuration switch overrides the user's elastoplastic choice when
                // these parameters are turned off.
                if (!Configuration.ActivateElastoplasticParameters)
                    this.OptionElastoplastique = false;


                if (!this.OptionElastoplastique)
                {
                    // on exploite pas les paramètres élastoplastiques (même si présents dans l'objet KreaData, on les ignore)
                    if (this.TravailEnCompression)
                    {
                        // Elastic behaviour: compression is bounded only by the elastic limit
                        // constant, and the entered Fmax is not kept.
                        this.EffortMaximal.Value = COMPORTEMENT_ELASTIQUE_MAX_VALUE;
                    }
                    else
                    {
                        // A side that does not work gets a zero bound, so the strut carries no
                        // force on that side.
                        this.EffortMaximal.Value = 0;
                    }

                    if (this.TravailEnTraction)
                    {
                        this.EffortMinimal.Value = COMPORTEMENT_ELASTIQUE_MIN_VALUE;
                    }
                    else
                    {
                        this.EffortMinimal.Value = 0;
                    }
                }
                else
                {
                    //on exploite les paramètres élastoplastiques (on tient compte de Fmax et Fmin)
                    if (this.TravailEnCompression)
                    {
                        // Elastoplastic behaviour keeps the entered Fmax only when it was valid.
                        // Otherwise the previous value stays.
                        if (!DataHelper.IsNullOrVoid(dataEffortMaximal))
                        {
                            this.EffortMaximal.CopyFrom(dataEffortMaximal);
                        }

                    }
                    else
                    {
                        this.EffortMaximal.Value = 0;
                    }

                    if (this.TravailEnTraction)
                    {
                        // Likewise, the entered Fmin replaces the stored one only when valid.
                        if (!DataHelper.IsNullOrVoid(dataEffortMinimal))
                        {
                            this.EffortMinimal.CopyFrom(dataEffortMinimal);
                        }

                    }
                    else
                    {
                        this.EffortMinimal.Value = 0;
                    }
                }
            }

            // Vérification de la prsence d'une sélection dans la phase précédente en cas d'action désactivation
            if (TypeActivation != EnumActiverDesactiver.Activer)
            {
                // These are the struts active at this phase, excluding this action, used to
                // confirm the target still exists here.
                List<KReaAction> actions = this.ParentPhase.ParentPhasage.GetActionsActivesAtPhase(KReaAction.EnumActions.Buton,
                                                                                            this.ParentPhase,
                                                                                            this.ParentPhase.ParentPhasage,
                                                                                            true,
                                                                                            this);

                // A target that is no longer active is dropped so that it is reported as missing.
                if (this.ActionCible != null && !KReaAction.SearchActionInListDesactivableByGuid(actions, this.ActionCible.Identifiant))
                {
                    this.ActionCible = null;
                }

                // Vérification que la sélection n'est pas nulle
                if (this.ActionCible == null)
                {
                    // This error has no field because it concerns the selection.
                    this.AddError(null, "ButonPanel.AucuneSelection");
                }
            }

            return !this.HasError;
        }

        /// <summary>
        /// Méthode permettant de récupérer les informations pour l'impression.
        /// </summary>
        /// <returns>La liste des informations à imprimer.</returns>
        public override List<string> GetStringToPrint(bool forElu)
        {
            List<string> stringPrinting = new List<string>();

            switch (this.TypeActivation)
            {
                case EnumActiverDesactiver.Activer:
                    // The resource keys are built from the class name, activation and side.
                    // Renaming any of them requires matching entries in the localization
                    // resources.
                    stringPrinting.Add(string.Format("{0} {1} n°{2}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", this.GetType().Name.ToString(), this.TypeActivation), LocalizedGroup.Controls], Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", this.GetType().Name.ToString(), this.CoteApplication), LocalizedGroup.Controls], this.NumeroAction));
                    stringPrinting.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NiveauApplication", this.GetType().Name.ToString()), LocalizedGroup.Controls], this.NiveauApplication.DisplayUnitAndValue));
                    stringPrinting.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Raideur", this.GetType().Name.ToString()), LocalizedGroup.Controls], this.Raideur.DisplayUnitAndValue));
                    stringPrinting.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Angle", this.GetType().Name.ToString()), LocalizedGroup.Controls], this.Angle.DisplayUnitAndValue));
                    stringPrinting.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Precontrainte", this.GetType().Name.ToString()), LocalizedGroup.Controls], this.Precontrainte.DisplayUnitAndValue));

                    
                    // Force bounds are printed only for the sides that work, and only in
                    // elastoplastic mode.
                    if (this.OptionElastoplastique)
                    {
                        if (this.TravailEnCompression)
                        {
                            stringPrinting.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.EffortMaximal", this.GetType().Name.ToString()), LocalizedGroup.Controls], this.EffortMaximal.DisplayUnitAndValue));
                        }

                        if (this.TravailEnTraction)
                        {
                            stringPrinting.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.EffortMinimal", this.GetType().Name.ToString()), LocalizedGroup.Controls], this.EffortMinimal.DisplayUnitAndValue));
                        }
                    }
                    break;
                
                case EnumActiverDesactiver.Desactiver:
                    // A deactivation prints the number of the strut it removes.
                    int numeroAction = this.NumeroAction;
                    stringPrinting.Add(string.Format("{0} n°{1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", this.GetType().Name.ToString(), this.TypeActivation), LocalizedGroup.Controls], numeroAction));
                    break;

                case EnumActiverDesactiver.Modifier:
                    stringPrinting.Add(string.Format("{0} {1} n°{2}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", this.GetType().Name.ToString(), this.TypeActivation), LocalizedGroup.Controls], Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", this.GetType().Name.ToString(), this.CoteApplication), LocalizedGroup.Controls], this.NumeroAction));
                    stringPrinting.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Raideur", this.GetType().Name.ToString()), LocalizedGroup.Controls], this.Raideur.DisplayUnitAndValue));
                    // The preload appears in a modification only when it was changed in this
                    // action.
                    if (this.ChangePrecontrainte)
                        stringPrinting.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Precontrainte", this.GetType().Name.ToString()), LocalizedGroup.Controls], this.Precontrainte.DisplayUnitAndValue));
                    if (this.OptionElastoplastique)
                    {
                        stringPrinting.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.EffortMaximal", this.GetType().Name.ToString()), LocalizedGroup.Controls], this.EffortMaximal.DisplayUnitAndValue));
                        stringPrinting.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.EffortMinimal", this.GetType().Name.ToString()), LocalizedGroup.Controls], this.EffortMinimal.DisplayUnitAndValue));
                    }
                    
                    break;
            }

            return stringPrinting;
        }

        /// <summary>
        /// initialise les informations du buton à partir d'une ligne KreaL de phasage
        /// </summary>
        /// <param name="oLine">ligne KreaL de phasage</param>
        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            // Defaults are reset first so that nothing from a previous state leaks into the
            // imported strut.
            this.InitInfos();

            // Parameter positions: 2 is the level, 3 the stiffness, 4 the mode or side, and 5 the
            // side for one-sided struts.
            this.NiveauApplication.Value = oLine.ParametreValueConverted(2, EnumDataType.DistanceCote);
            this.Raideur.Value = oLine.ParametreValueConverted(3, EnumDataType.Raideur);

            // For "UNI", parameter 5 gives the side: 1 means right, any other integer means left.
            if (oLine.Parametres(4)== "UNI")
            {
                if (Convert.ToInt32(oLine.Parametres(5)) == 1)
                {
                    CoteApplication = EnumCoteParoi.Droite;
                }
                else
                {
                    CoteApplication = EnumCoteParoi.Gauche;
                }

                ModeTravail = EnumModeTravail.Unilateral;
            }
            else
            {
                // Otherwise parameter 4 itself is the side: -1 means left, any other integer means
                // right. Convert.ToInt32 throws a FormatException on non-numeric text.
                if (Convert.ToInt32(oLine.Parametres(4)) == -1)
                {
                    CoteApplication = EnumCoteParoi.Gauche;
                }
                else
                {
                    CoteApplication = EnumCoteParoi.Droite;
                }

                ModeTravail = EnumModeTravail.Bilateral;
                TravailEnTraction = true;
            }
        }

        /// <summary>
        ///  Retourne le nom localisé de l'action
        /// </summary>
        /// <returns>Nom de l'action</returns>
        public override string GetLocalizedActionName()
        {
            return Project.Localizer["EnumComboActionsAncragesEcran.Buton", LocalizedGroup.Enumerations];
        }

        /// <summary>
        /// Méthode permettant d'initier les informations de la mesurede type buton
        /// </summary>
        private void InitInfos()
        {
            this.TypeAction = KReaAction.EnumActions.Buton;
            this.TypeActivation = KReaAction.EnumActiverDesactiver.Activer;

            this.OptionElastoplastique = false;

            this.TravailEnCompression = true;
            // A new strut works in compression only, so it starts one-sided once checked.
            this.TravailEnTraction = false;
            this.AssistantButonv2 = null;

            this.InitDataMembers();
        }

        /// <summary>
        /// Init Data members if nulls
        /// </summary>
        private void InitDataMembers()
        {
            // Only missing Data objects are created. The symbols ("za", "K", "P", and so on) are
            // the labels shown to the user, and the data type selects the units.
            this.NiveauApplication = DataHelper.GetInitializedData(this.NiveauApplication, "za", EnumDataType.DistanceCote, false);
            this.Raideur = DataHelper.GetInitializedData(this.Raideur, "K", EnumDataType.Raideur, true);
            this.Precontrainte = DataHelper.GetInitializedData(this.Precontrainte, "P", EnumDataType.Effort, true);
            this.Angle = DataHelper.GetInitializedData(this.Angle, "α", EnumDataType.Angle, false);
            this.EffortMinimal = DataHelper.GetInitializedData(this.EffortMinimal, "Fmin", EnumDataType.Effort, true);
            this.EffortMaximal = DataHelper.GetInitializedData(this.EffortMaximal, "Fmax", EnumDataType.Effort, true);
        }

        /// <summary>
        /// Transpose
        /// </summary>
        /// <param name="refValue"></param>
        public override void Transpose(double refValue)
        {
            // Only the application level is an elevation. Stiffness, preload, angle and forces are
            // unaffected by the reference.
            NiveauApplication.Transpose(refValue);
        }
        #endregion
    }
}
