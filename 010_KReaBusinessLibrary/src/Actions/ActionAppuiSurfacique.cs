using System.Collections.Generic;
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;

namespace KReaBusinessLibrary.Actions
{
    /// <summary>
    /// Classe permettant l'interprétation des actions liées aux appuis surfaciques présents dans les phases de calcul.
    /// </summary> 
    public class ActionAppuiSurfacique : ActionDesactivable
    {
        #region Propriétés

        /// <summary>
        /// Gets the numéro de l'action ou du bouton fluant.
        /// </summary>
        /// <value>The numero.</value>
        [XmlIgnore]
        public override int NumeroAction
        {
            get
            {
                // Activation actions get their own rank among the surface supports of the phasing.
                // Modify and deactivate actions reuse the number of their target, so the printout
                // names the same support. The number is 0 while no target is selected.
                return TypeActivation == KReaAction.EnumActiverDesactiver.Activer ? GetNumeroActionInPhasage<ActionAppuiSurfacique>() : ActionCible != null ? ActionCible.NumeroAction : 0;
            }
        }

        /// <summary>
        /// Gets or sets le niveau supérieur d'application.
        /// </summary>
        /// <value>Le niveau supérieur.</value>
        public Data NiveauSuperieur { get; set; }

        /// <summary>
        /// Gets or sets le niveau inférieur d'application.
        /// </summary>
        /// <value>Le niveau inférieur.</value>
        public Data NiveauInferieur { get; set; }

        /// <summary>
        /// Raideur surfacique
        /// </summary>
        public Data RaideurSurfacique { get; set; }

        /// <summary>
        /// Gets or sets la précontrainte.
        /// </summary>
        /// <value>La précontrainte.</value>
        public Data Precontrainte { get; set; }

        /// <summary>
        /// Gets or sets la pression minimale.
        /// </summary>
        /// <value>La pression minimale.</value>
        public Data PressionMinimale { get; set; }

        /// <summary>
        /// Gets or sets la pression maximale.
        /// </summary>
        /// <value>La pression maximale.</value>
        public Data PressionMaximale { get; set; }

        /// <summary>
        /// Angle entre l'ancrage et la paroi
        /// </summary>
        public Data Angle { get; set; }

        /// <summary>
        /// Gets or sets le mode de travail de l'ancrage
        /// </summary>
        /// <value>Le mode de travail.</value>
        public EnumModeTravail ModeTravail { get; set; }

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
        #endregion

        #region Constructeurs

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionAppuiSurfacique"/> class.
        /// </summary>
        public ActionAppuiSurfacique()
            : base()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionAppuiSurfacique"/> class.
        /// </summary>
        /// <param name="parentPhase">Phase.</param>
        public ActionAppuiSurfacique(Phase parentPhase)
            : base()
        {
            // The excavation side is assigned after InitInfos because InitInfos resets
            // CoteApplication to Droite. The phase's own excavation side must win over that
            // default.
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
            // Data members are re-created first so that every CopyFrom below has a non-null
            // target. Errors are cleared so the result reflects only this check.
            this.ErrorMessages.Clear();

            // Vérification de l'intégrité des données
            if (TypeActivation == EnumActiverDesactiver.Activer || TypeActivation == EnumActiverDesactiver.Modifier)
            {
                // These are filled after the activate/modify split, so both branches validate
                // stiffness, preload and pressures the same way.
                Data dataRaideurSurfacique;
                Data dataPressionMinimale;
                Data dataPressionMaximale;
                Data dataPrecontrainte;

                // Action d'activation
                if (TypeActivation == EnumActiverDesactiver.Activer)
                {
                    // Initialisation des Data
                    Data dataZsup = ConvertibleData.DataHelper.CheckDataFormat(this.NiveauSuperieur, this.ErrorMessages);
                    // CheckDataFormat reports format errors into ErrorMessages and returns the
                    // checked value. A null or void result means nothing is copied back and no
                    // range test is done.
                    Data dataZinf = ConvertibleData.DataHelper.CheckDataFormat(this.NiveauInferieur, this.ErrorMessages);

                    // Vérification que la valeur Zsup est correcte
                    if (!DataHelper.IsNullOrVoid(dataZsup))
                    {
                        this.NiveauSuperieur.CopyFrom(dataZsup);
                        // The upper level must lie on the wall as it exists at this phase number.
                        if(!this.ParentPhase.ParentPhasage.ParentDonneesProjet.IsCoteOnEcran(dataZsup, this.ParentPhase.NumeroPhase))
                            this.AddError(this.NiveauSuperieur, "AppuiSurfaciquePanel.ZsupHorsEcran");
                    }

                    // Vérification que la valeur Zinf est correcte
                    if (!DataHelper.IsNullOrVoid(dataZinf))
                    {
                        this.NiveauInferieur.CopyFrom(dataZinf);
                        if (!this.ParentPhase.ParentPhasage.ParentDonneesProjet.IsCoteOnEcran(dataZinf, this.ParentPhase.NumeroPhase))
                            this.AddError(this.NiveauInferieur, "AppuiSurfaciquePanel.ZinfHorsEcran");
                    }

                    // Vérification que la Zsup est au dessus de Zinf
                    if (!DataHelper.IsNullOrVoid(dataZinf) && !DataHelper.IsNullOrVoid(dataZsup) && !Project.Point1EstAuDessusDePoint2(dataZsup, dataZinf))
                    {
                        // Both levels are flagged so that both inputs show the error when Zsup is
                        // not above Zinf.
                        this.AddError(this.NiveauSuperieur, "AppuiSurfaciquePanel.ZsupInfZinf");
                        this.AddError(this.NiveauInferieur, "AppuiSurfaciquePanel.ZsupInfZinf");
                    }
                }
                else
                {
                    // A modification inherits geometry, working mode and side from the original
                    // action. Only stiffness, preload and elastoplastic values may differ. Without
                    // both references the entered values are kept, and the missing target is
                    // reported further down.
                    if (this.ActionCible != null && this.ActionOriginelle != null)
                    {
                        // Initialisation des Data avec les valeurs existantes pour une modification ou fluage
                        var appuiSurfacique = this.ActionOriginelle as ActionAppuiSurfacique;

                        // The inherited values are copied before the common checks, so those
                        // checks run on the inherited data.
                        this.NiveauSuperieur.CopyFrom(appuiSurfacique.NiveauSuperieur);
                        this.NiveauInferieur.CopyFrom(appuiSurfacique.NiveauInferieur);
                        this.Angle.CopyFrom(appuiSurfacique.Angle);
                        this.TravailEnTraction = appuiSurfacique.TravailEnTraction;
                        this.TravailEnCompression = appuiSurfacique.TravailEnCompression;
                        this.ModeTravail = appuiSurfacique.ModeTravail;
                        this.CoteApplication = appuiSurfacique.CoteApplication;

                        // Once the preload has been changed in this action it is kept. Otherwise
                        // it follows the original action.
                        if (!ChangePrecontrainte)
                        {
                            this.Precontrainte.CopyFrom(appuiSurfacique.Precontrainte);
                        }

                        // Pressure bounds are inherited unless this action already carries its own
                        // elastoplastic option.
                        if (!OptionElastoplastique)
                        {
                            this.OptionElastoplastique = appuiSurfacique.OptionElastoplastique;
                            this.PressionMinimale.CopyFrom(appuiSurfacique.PressionMinimale);
                            this.PressionMaximale.CopyFrom(appuiSurfacique.PressionMaximale);
                        }
                    }
                }

                // Initialisation des Data
                dataRaideurSurfacique = ConvertibleData.DataHelper.CheckDataFormat(this.RaideurSurfacique, this.ErrorMessages);
                dataPressionMinimale = ConvertibleData.DataHelper.CheckDataFormat(this.PressionMinimale, this.ErrorMessages);
                dataPressionMaximale = ConvertibleData.DataHelper.CheckDataFormat(this.PressionMaximale, this.ErrorMessages);
                dataPrecontrainte = ConvertibleData.DataHelper.CheckDataFormat(this.Precontrainte, this.ErrorMessages);

                // Vérification de la présence d'une valeur de Raideur pour l'ancrage
                if (!DataHelper.IsNullOrVoid(dataRaideurSurfacique))
                {
                    // The surface stiffness must be strictly positive; 0 is rejected like a
                    // negative value.
                    this.RaideurSurfacique.CopyFrom(dataRaideurSurfacique);
                    if (dataRaideurSurfacique.Value <= 0)
                        this.AddError(this.RaideurSurfacique, "AppuiSurfaciquePanel.KsInfZero");
                }

                // Vérification de la vozleur de Précontrainte pour l'ancrage
                if (!DataHelper.IsNullOrVoid(dataPrecontrainte))
                {
                    // A preload counts as changed when it is non-zero or differs from the target's
                    // preload. For example, a target at 50 with 0 entered records a change to 0,
                    // while a target at 0 with 0 entered records no change.
                    if (dataPrecontrainte.Value != 0 || (this.ActionCible != null && dataPrecontrainte.Value != (this.ActionCible as ActionAppuiSurfacique).Precontrainte.Value))
                    {
                        this.ChangePrecontrainte = true;
                        this.Precontrainte.CopyFrom(dataPrecontrainte);
                    }
                }
                else if (!ChangePrecontrainte)
                {
                    // An empty preload that was never changed falls back to 0.
                    this.Precontrainte.Value = 0;
                }

                // Traitement du mode de travail
                this.TravailEnTraction = true;
                if (this.TravailEnTraction)
                {
                    this.ModeTravail = EnumModeTravail.Bilateral;
                }
                else
                {
                    this.ModeTravail = EnumModeTravail.Unilateral;
                }
                this.TravailEnCompression = true;

                // The elastoplastic option is cleared here, so entered Pmin and Pmax are replaced
                // by the elastic limit constants below.
                this.OptionElastoplastique = false;
                if (!this.OptionElastoplastique)
                {
                    // on exploite pas les paramètres élastoplastiques (même si présents dans l'objet KreaData, on les ignore)
                    if (this.TravailEnCompression)
                    {
                        // In compression the upper pressure is opened to the elastic limit
                        // constant rather than left as entered.
                        this.PressionMaximale.Value = COMPORTEMENT_ELASTIQUE_MAX_VALUE;
                    }
                    else
                    {
                        this.PressionMaximale.Value = 0;
                    }

                    if (this.TravailEnTraction)
                    {
                        // In traction the lower pressure takes the elastic limit constant.
                        this.PressionMinimale.Value = COMPORTEMENT_ELASTIQUE_MIN_VALUE;
                    }
                    else
                    {
                        this.PressionMinimale.Value = 0;
                    }
                }
                else
                {
                    //on exploite les paramètres élastoplastiques (on tient compte de Fmax et Fmin)
                    if (this.TravailEnCompression)
                    {
                        if (!DataHelper.IsNullOrVoid(dataPressionMaximale))
                        {
                            this.PressionMaximale.CopyFrom(dataPressionMaximale);
                        }
                    }
                    else
                    {
                        this.PressionMaximale.Value = 0;
                    }

                    if (this.TravailEnTraction)
                    {
                        if (!DataHelper.IsNullOrVoid(dataPressionMinimale))
                        {
                            this.PressionMinimale.CopyFrom(dataPressionMinimale);
                        }
                    }
                    else
                    {
                        this.PressionMinimale.Value = 0;
                    }
                }
            }

            // Vérification de la prsence d'une sélection dans la phase précédente en cas d'action désactivation
            if (TypeActivation != EnumActiverDesactiver.Activer)
            {
                // These are the surface supports active at this phase, excluding this action. The
                // list is used to confirm that the target can still be modified or removed here.
                List<KReaAction> actions = this.ParentPhase.ParentPhasage.GetActionsActivesAtPhase(KReaAction.EnumActions.AppuiSurfacique,
                                                                                            this.ParentPhase,
                                                                                            this.ParentPhase.ParentPhasage,
                                                                                            true,
                                                                                            this);

                // A target whose identifier is no longer in the active list is dropped, so it is
                // reported as missing below.
                if (this.ActionCible != null && !KReaAction.SearchActionInListDesactivableByGuid(actions, this.ActionCible.Identifiant))
                {
                    this.ActionCible = null;
                }

                // Vérification que la sélection n'est pas nulle
                if (this.ActionCible == null)
                {
                    // The error is attached to no field because it concerns the selection, not an
                    // input value.
                    this.AddError(null, "AppuiSurfaciquePanel.AucuneSelection");
                }
            }

            // Format errors recorded by CheckDataFormat also count toward this result.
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
                    // The resource key is built from the type name and activation, e.g.
                    // "KreaPrintSynthPhas.ActionAppuiSurfacique.Activer". Renaming the class or
                    // the enum values requires matching resource keys. The side label uses the
                    // shared "KreaPrintSynthPhas.Action.<side>" key.
                    stringPrinting.Add(string.Format("{0} {1} n°{2}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", this.GetType().Name, this.TypeActivation), LocalizedGroup.Controls], Project.Localizer[string.Format("KreaPrintSynthPhas.Action.{0}", this.CoteApplication), LocalizedGroup.Controls], this.NumeroAction));
                    stringPrinting.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NiveauSuperieur", this.GetType().Name), LocalizedGroup.Controls], NiveauSuperieur.DisplayUnitAndValue));
                    stringPrinting.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NiveauInferieur", this.GetType().Name), LocalizedGroup.Controls], NiveauInferieur.DisplayUnitAndValue));
                    stringPrinting.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.RaideurSurfacique", this.GetType().Name), LocalizedGroup.Controls], RaideurSurfacique.DisplayUnitAndValue));
                    break;

                case EnumActiverDesactiver.Desactiver:
                    stringPrinting.Add(string.Format("{0} n°{1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", this.GetType().Name, this.TypeActivation), LocalizedGroup.Controls], NumeroAction));
                    break;

                case EnumActiverDesactiver.Modifier:
                    // The side label here is looked up under the type-specific key, so that key
                    // must exist for each side as well.
                    stringPrinting.Add(string.Format("{0} {1} n°{2}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", this.GetType().Name, this.TypeActivation), LocalizedGroup.Controls], Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", this.GetType().Name, this.CoteApplication), LocalizedGroup.Controls], NumeroAction));
                    stringPrinting.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.RaideurSurfacique", this.GetType().Name), LocalizedGroup.Controls], RaideurSurfacique.DisplayUnitAndValue));
                    break;
            }

            return stringPrinting;
        }

        /// <summary>
        /// The old phasing line format has no line for this action, so there is nothing to read.
        /// </summary>
        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            throw new System.NotSupportedException(GetType().Name);
        }

        /// <summary>
        ///  Retourne le nom localisé de l'action
        /// </summary>
        /// <returns>Nom de l'action</returns>
        public override string GetLocalizedActionName()
        {
            return Project.Localizer["EnumComboActionsAncragesEcran.AppuiSurfacique", LocalizedGroup.Enumerations];
        }

        /// <summary>
        /// Méthode permettant d'initier les informations de la mesurede type appui surfacique
        /// </summary>
        private void InitInfos()
        {
            this.TypeAction = KReaAction.EnumActions.AppuiSurfacique;
            this.TypeActivation = KReaAction.EnumActiverDesactiver.Activer;
            this.CoteApplication = EnumCoteParoi.Droite;

            this.OptionElastoplastique = false;

            this.ModeTravail = KReaAction.EnumModeTravail.Bilateral;
            this.TravailEnCompression = true;
            this.TravailEnTraction = true;

            this.InitDataMembers();
        }

        /// <summary>
        /// Init Data members if nulls
        /// </summary>
        private void InitDataMembers()
        {
            // Existing Data objects are kept and only missing ones are created. The symbols given
            // here ("p", "zsup", and so on) are the labels shown to the user, and the data type
            // drives unit conversion.
            this.Precontrainte = DataHelper.GetInitializedData(this.Precontrainte, "p", EnumDataType.Raideur, true);
            this.NiveauSuperieur = DataHelper.GetInitializedData(this.NiveauSuperieur, "zsup", EnumDataType.DistanceCote, false);
            this.NiveauInferieur = DataHelper.GetInitializedData(this.NiveauInferieur, "zinf", EnumDataType.DistanceCote, false);
            this.RaideurSurfacique = DataHelper.GetInitializedData(this.RaideurSurfacique, "ks", EnumDataType.RigiditeCylindrique, false); 
            this.PressionMinimale = DataHelper.GetInitializedData(this.PressionMinimale, "Pmin", EnumDataType.Raideur, true);
            this.PressionMaximale = DataHelper.GetInitializedData(this.PressionMaximale, "Pmax", EnumDataType.Raideur, true);
            this.Angle = DataHelper.GetInitializedData(this.Angle, "α", EnumDataType.Angle, false);
        }
        /// <summary>
        /// Transpose
        /// </summary>
        /// <param name="refValue"></param>
        public override void Transpose(double refValue)
        {
            // Only the two levels are elevations that depend on the reference. Stiffness, preload
            // and pressures are not shifted.
            NiveauSuperieur.Transpose(refValue);
            NiveauInferieur.Transpose(refValue);
        }
        #endregion
    }
}
