/*
 * Holds one anchor-tie action within a phase of a phasage. An activation carries its own level,
 * stiffness, prestress, angle, lengths and force bounds. A modification or a deactivation instead
 * points at an active tie through ActionCible. Values live in Data objects, which are filled
 * either from an imported data line or by the constructor from the parent phase. CheckIntegrity
 * then parses, normalises and validates them, and takes the unchanged fields of a modification
 * from ActionOriginelle. GetStringToPrint turns the checked values into localized summary lines.
 * Most checks reach the project options through the
 * ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject chain, so ParentPhase must be set
 * first.
 */
namespace KReaBusinessLibrary.Actions
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    using KReaBusinessLibrary.Assistants;
    using KReaBusinessLibrary.ConvertibleData;

    using KReaBusinessLibrary;
    using KReaBusinessLibrary.DonneesInitiales;

    /// <summary>
    /// The activation type decides which fields matter: Activer uses every field, Modifier uses
    /// stiffness, prestress and forces, and Desactiver needs only a target tie.
    /// </summary>
    public class ActionTirant : ActionDesactivable
    {
        #region Members

        /// <summary>
        /// Level labelled "za". For an activation, CheckIntegrity requires it to lie on the screen
        /// at the parent phase, and Transpose shifts it.
        /// </summary>
        public Data NiveauApplication { get; set; }

        /// <summary>
        /// Stiffness labelled "K". CheckIntegrity rejects any parsed value of zero or less.
        /// </summary>
        public Data Raideur { get; set; }

        /// <summary>
        /// Prestress labelled "P". Negative values raise an error, but a value that differs from
        /// the target's may still be copied in before that error is raised.
        /// </summary>
        public Data Precontrainte { get; set; }

        /// <summary>
        /// Angle labelled "α". Its absolute value must stay below 90.
        /// </summary>
        public Data Angle { get; set; }

        /// <summary>
        /// CheckIntegrity forces this to Unilateral on every call, whatever was loaded.
        /// </summary>
        public EnumModeTravail ModeTravail { get; set; }

        /// <summary>
        /// Useful length labelled "Lu". It is kept only while the project's ELU verifications are
        /// enabled, and it is cleared otherwise.
        /// </summary>
        public Data LongueurUtile { get; set; }

        /// <summary>
        /// Sealing length labelled "Ls". Under ELU checks it must be greater than 0 and at most
        /// twice Lu.
        /// </summary>
        public Data LongueurScellement { get; set; }
        
        /// <summary>
        /// Lower force bound labelled "Fmin". CheckIntegrity resets it to 0 unless it is copied
        /// from the input in the elastoplastic branch.
        /// </summary>
        public Data EffortMinimal { get; set; }

        /// <summary>
        /// Upper force bound labelled "Fmax". In elastic mode it is replaced by
        /// COMPORTEMENT_ELASTIQUE_MAX_VALUE.
        /// </summary>
        public Data EffortMaximal { get; set; }

        /// <summary>
        /// CheckIntegrity forces this to false whenever
        /// Configuration.ActivateElastoplasticParameters is off.
        /// </summary>
        public bool OptionElastoplastique { get; set; }

        /// <summary>
        /// Indique que la précontrainte a été modifiée.
        /// </summary>
        public bool ChangePrecontrainte { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// The number is computed on demand, so it is not written to XML.
        /// </summary>
        [XmlIgnore]
        public override int NumeroAction
        {
            get
            {
                // An activation is numbered by its position among the ActionTirant actions of the
                // phasage.
                if (this.TypeActivation == EnumActiverDesactiver.Activer)
                {
                    return this.GetNumeroActionInPhasage<ActionTirant>();
                }
                else
                {
                    // A modification or deactivation reuses the number of the tie it targets, so
                    // the printouts match the original. It returns 0 while no target is set.
                    return this.ActionCible != null ? this.ActionCible.NumeroAction : 0;
                }
            }
        }

        /// <summary>
        /// Utilisé pour la création de l'action.
        /// </summary>
        [Obsolete]
        public AssistantTirant AssistantTirant { get; set; }

        /// <summary>
        /// Utilisé pour la création de l'action.
        /// </summary>
        public AssistantTirantv2 AssistantTirantv2 { get; set; }

        #endregion Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionTirant"/> class.
        /// </summary>
        public ActionTirant()
            : base()
        {
        }

        /// <summary>
        /// Pour l'initialisation d'un projet
        /// </summary>
        /// <param name="oLine"></param>
        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            // Resets the defaults and builds the Data members before any Value is written to them.
            this.InitInfos();
            // Parameters 2 to 5 hold za, K, P and α, and each is converted into its own data type.
            NiveauApplication.Value = oLine.ParametreValueConverted(2, EnumDataType.DistanceCote);
            Raideur.Value = oLine.ParametreValueConverted(3, EnumDataType.Raideur);
            Precontrainte.Value = oLine.ParametreValueConverted(4, EnumDataType.Effort);
            Angle.Value = oLine.ParametreValueConverted(5, EnumDataType.Angle);
            TypeActivation = EnumActiverDesactiver.Activer;
            // A "UNI" token at position 6 shifts what follows by one. The side is then read at 7,
            // Lu at 8 and Ls at 9; without the token they are read at 6, 7 and 8.
            if (oLine.Parametres(6) == "UNI")
            {
                // A side code of -1 selects the right side, and any other integer selects the
                // left. Convert.ToInt32 throws if the token is not numeric.
                if (Convert.ToInt32(oLine.Parametres(7)) == -1)
                {
                    CoteApplication = EnumCoteParoi.Droite;
                }
                else
                {
                    CoteApplication = EnumCoteParoi.Gauche;
                }
                this.ModeTravail = EnumModeTravail.Unilateral;

                LongueurUtile.Value = oLine.ParametreValueConverted(8, EnumDataType.DistanceCote);
                LongueurScellement.Value = oLine.ParametreValueConverted(9, EnumDataType.DistanceCote);
            }
            else
            {
                if (Convert.ToInt32(oLine.Parametres(6)) == -1)
                {
                    CoteApplication = EnumCoteParoi.Droite;
                }
                else
                {
                    CoteApplication = EnumCoteParoi.Gauche;
                }

                this.ModeTravail = EnumModeTravail.Unilateral;

                LongueurUtile.Value = oLine.ParametreValueConverted(7, EnumDataType.DistanceCote);
                LongueurScellement.Value = oLine.ParametreValueConverted(8, EnumDataType.DistanceCote);
            }
        }

        /// <summary>
        /// Constructeur Tirant
        /// </summary>
        /// <param name="parentPhase"></param>
        public ActionTirant(Phase parentPhase)
            : this()
        {
            // ParentPhase must be assigned before GetCoteApplication, which walks up from it to
            // the project data.
            this.ParentPhase = parentPhase;
            this.InitInfos();
            // The default side comes from comparing the ground roof levels on both sides at this
            // phase.
            this.CoteApplication = this.GetCoteApplication(parentPhase.NumeroPhase);
            this.TypeActivation = EnumActiverDesactiver.Activer;
            // Without ELU verifications, both lengths start at 0 instead of being left empty.
            if (!this.ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.EffectuerVerificationsELU)
            {
                this.LongueurScellement.Value = 0.0;
                this.LongueurUtile.Value = 0.0;
            }
        }

        /// <summary>
        /// Validates the action and normalises it in place. Errors are collected in ErrorMessages
        /// and on each offending Data, and the method returns true only when none were recorded.
        /// </summary>
        public override bool CheckIntegrity()
        {
            // Rebuilds the Data members so every field read below exists. Clearing the messages
            // makes each run report only the current errors.
            InitDataMembers();
            this.ErrorMessages.Clear();

            if (this.TypeActivation == EnumActiverDesactiver.Activer || this.TypeActivation == EnumActiverDesactiver.Modifier)
            {
                Data tmpRaideurData;
                Data tmpPrecData;
                Data tmpFminData;
                Data tmpFmaxData;

                // Only an activation validates its geometry. A modification inherits it from the
                // original action in the branch below.
                if (this.TypeActivation == EnumActiverDesactiver.Activer)
                {
                    bool bEffectuerVerifELU = this.ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.EffectuerVerificationsELU;
                    // CheckDataFormat parses each input and logs any format error. A parse that
                    // yields nothing is detected with IsNullOrVoid.
                    Data tmpAngleData = DataHelper.CheckDataFormat(this.Angle, this.ErrorMessages);
                    Data tmplsData = DataHelper.CheckDataFormat(this.LongueurScellement, this.ErrorMessages);
                    Data tmpluData = DataHelper.CheckDataFormat(this.LongueurUtile, this.ErrorMessages);
                    Data tmpniveauData = DataHelper.CheckDataFormat(this.NiveauApplication, this.ErrorMessages);
                    bool bVerifd = bEffectuerVerifELU;
                    if (!DataHelper.IsNullOrVoid(tmpAngleData))
                    {
                        this.Angle.CopyFrom(tmpAngleData);
                        // For example, α = 90 or α = -95 is rejected, while α = 89.9 passes.
                        if (Math.Abs(tmpAngleData.Value) >= 90)
                        {
                            this.AddError(this.Angle, "TirantPanel.AbsAlphaSuperieurEgal90");
                        }
                    }

                    // Under ELU checks Ls is mandatory. For example, Lu = 5 and Ls = 12 fails
                    // because 12 > 10, Ls = 10 passes, and Ls = 0 fails the positivity check.
                    if (bVerifd)
                    {
                        if (!DataHelper.IsNullOrVoid(tmplsData))
                        {
                            this.LongueurScellement.CopyFrom(tmplsData);
                            if (!DataHelper.IsNullOrVoid(tmpluData))
                            {
                                if (tmplsData.Value > (2 * tmpluData.Value))
                                {
                                    this.AddError(this.LongueurScellement, "TirantPanel.LsSup2Lu");
                                }
                            }
                            if (tmplsData.Value <= 0)
                            {
                                this.AddError(this.LongueurScellement, "TirantPanel.LsInfZero");
                            }
                        }
                        else
                        {
                            this.AddError(this.LongueurScellement, "CommonErrors.ErreurChampObligatoire");
                        }
                    }
                    else
                    {
                        // Without ELU checks, both lengths are cleared so that no stale values get
                        // printed or used.
                        this.LongueurScellement.CopyFrom(null);
                    }
                    if (bEffectuerVerifELU)
                    {
                        // Under ELU checks Lu is mandatory and must be greater than 0.
                        if (!DataHelper.IsNullOrVoid(tmpluData))
                        {
                            this.LongueurUtile.CopyFrom(tmpluData);
                            if (this.ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.EffectuerVerificationsELU
                                && tmpluData.Value <= 0)
                            {
                                this.AddError(this.LongueurUtile, "TirantPanel.LuInfZero");
                            }
                            if (!this.ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.EffectuerVerificationsELU
                                && tmpluData.Value < 0)
                            {
                                this.AddError(this.LongueurUtile, "TirantPanel.LuInfEgaleZero");
                            }
                        }
                        else
                        {
                            this.AddError(this.LongueurUtile, "CommonErrors.ErreurChampObligatoire");
                        }
                    }
                    else
                    {
                        this.LongueurUtile.CopyFrom(null);
                    }
                    if (!DataHelper.IsNullOrVoid(tmpniveauData))
                    {
                        this.NiveauApplication.CopyFrom(tmpniveauData);
                        // The level must fall on the screen at this phase number. A value outside
                        // it is flagged "ZaHorsEcran".
                        if (!this.ParentPhase.ParentPhasage.ParentDonneesProjet.IsCoteOnEcran(
                                tmpniveauData,
                                this.ParentPhase.NumeroPhase,
                                true,
                                true,
                                null))
                        {
                            this.AddError(this.NiveauApplication, "TirantPanel.ZaHorsEcran");
                        }
                    }
                }
                else if (this.ActionCible != null && this.ActionOriginelle != null)
                {
                    ActionDesactivable originalAction = this.ActionOriginelle;
                    NiveauApplication.CopyFrom(((ActionTirant)originalAction).NiveauApplication);
                    LongueurUtile.CopyFrom(((ActionTirant)originalAction).LongueurUtile);
                    LongueurScellement.CopyFrom(((ActionTirant)originalAction).LongueurScellement);
                    Angle.CopyFrom(((ActionTirant)originalAction).Angle);
                    this.ModeTravail = ((ActionTirant)originalAction).ModeTravail;
                    this.CoteApplication = originalAction.CoteApplication;
                    if (!ChangePrecontrainte)
                        Precontrainte.CopyFrom(((ActionTirant)originalAction).Precontrainte);
                    if (!this.OptionElastoplastique)
                    {
                        OptionElastoplastique = ((ActionTirant)originalAction).OptionElastoplastique;
                        EffortMaximal.CopyFrom(((ActionTirant)originalAction).EffortMaximal);
                        EffortMinimal.CopyFrom(((ActionTirant)originalAction).EffortMinimal);
                    }
                }

                // Stiffness, prestress and force bounds are checked for both activation and
                // modification.
                tmpRaideurData = DataHelper.CheckDataFormat(this.Raideur, this.ErrorMessages);
                tmpPrecData = DataHelper.CheckDataFormat(this.Precontrainte, this.ErrorMessages);
                tmpFminData = DataHelper.CheckDataFormat(this.EffortMinimal, this.ErrorMessages);
                tmpFmaxData = DataHelper.CheckDataFormat(this.EffortMaximal, this.ErrorMessages);

                if (!DataHelper.IsNullOrVoid(tmpRaideurData))
                {
                    this.Raideur.CopyFrom(tmpRaideurData);
                    if (tmpRaideurData.Value <= 0)
                    {
                        this.AddError(this.Raideur, "TirantPanel.KInfZero");
                    }
                }

                if (!DataHelper.IsNullOrVoid(tmpPrecData))
                {
                    // The entered prestress is adopted when it is non-negative or differs from the
                    // target's. For example, with a target at P = 100, entering -5 is copied and
                    // flagged, then rejected by the check below. Setting ChangePrecontrainte stops
                    // later checks from overwriting the value with the original's and makes it
                    // print for a modification.
                    if (tmpPrecData.Value >= 0 
                        || (ActionCible != null && tmpPrecData.Value != ((ActionTirant)ActionCible).Precontrainte.Value ))
                    {
                        this.ChangePrecontrainte = true;
                        this.Precontrainte.CopyFrom(tmpPrecData);
                    }
                    if (tmpPrecData.Value < 0)
                    {
                        this.AddError(this.Precontrainte, "TirantPanel.PInfZero");
                    }
                }

                this.ModeTravail = EnumModeTravail.Unilateral;

                // The configuration switch overrides any elastoplastic choice stored in the
                // action.
                if(!Configuration.ActivateElastoplasticParameters)
                    OptionElastoplastique = false;

                // Elastic behaviour bounds the force between 0 and the base class maximum.
                if (!this.OptionElastoplastique)
                {
                    EffortMinimal.Value = 0;
                    EffortMaximal.Value = COMPORTEMENT_ELASTIQUE_MAX_VALUE;
                }
                else
                {
                    // Because ModeTravail was forced to Unilateral above, this branch sets Fmin to
                    // 0.0.
                    if (!DataHelper.IsNullOrVoid(tmpFminData)
                        && this.ModeTravail == EnumModeTravail.Bilateral)
                        EffortMinimal.CopyFrom(tmpFminData);
                    else
                        EffortMinimal.Value = 0.0;
                    // Fmax is replaced only when it parses. Otherwise the previous value stays.
                    if (!DataHelper.IsNullOrVoid(tmpFmaxData))
                        EffortMaximal.CopyFrom(tmpFmaxData);
                }
            }
            
            // A modification or deactivation must target a tie that is still active at this phase.
            // A target that is no longer active is dropped, and an error with no field attached is
            // added.
            if (this.TypeActivation != EnumActiverDesactiver.Activer)
            {
                List<KReaAction> tiragesActifs = this.ParentPhase.ParentPhasage.GetActionsActivesAtPhase(EnumActions.Tirant, this.ParentPhase, this.ParentPhase.ParentPhasage, true, this);
                if (ActionCible != null && !SearchActionInListDesactivableByGuid(tiragesActifs, ActionCible.Identifiant))
                {
                    ActionCible = null;
                }

                if (ActionCible == null)
                {
                    this.AddError(null, "TirantPanel.AucuneSelection");
                }
            }
            return this.HasError == false;
        }

        /// <summary>
        /// Builds localized lines from keys of the form
        /// "KreaPrintSynthPhas.ActionTirant.&lt;field&gt;". The lengths are printed only for
        /// simple-screen options where both the ELU checks and PriseCompteLongueurScellementTirants
        /// are on.
        /// </summary>
        public override List<string> GetStringToPrint(bool forElu)
        {
            bool bIsPrintLs = false;
            if (this.ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions is ProjectOptionsSimpleEcran)
            {
                bIsPrintLs = this.ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.EffectuerVerificationsELU && ((ProjectOptionsSimpleEcran)this.ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions).PriseCompteLongueurScellementTirants;
            }

            List<string> lst = new List<string>();

            switch (TypeActivation)
            {
                case EnumActiverDesactiver.Activer:
                    {
                        // The header combines the localized activation type, the localized side
                        // and the action number.
                        lst.Add(String.Format("{0} {1} n°{2}", 
                            Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", GetType().Name.ToString(), TypeActivation), KReaBusinessLibrary.Localization.LocalizedGroup.Controls],
                            Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", GetType().Name.ToString(), CoteApplication), KReaBusinessLibrary.Localization.LocalizedGroup.Controls],
                            NumeroAction));
                        lst.Add(String.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NiveauApplication", GetType().Name.ToString()), KReaBusinessLibrary.Localization.LocalizedGroup.Controls], NiveauApplication.DisplayUnitAndValue));
                        lst.Add(String.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Raideur", GetType().Name.ToString()), KReaBusinessLibrary.Localization.LocalizedGroup.Controls], Raideur.DisplayUnitAndValue));
                        lst.Add(String.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Precontrainte", GetType().Name.ToString()), KReaBusinessLibrary.Localization.LocalizedGroup.Controls], Precontrainte.DisplayUnitAndValue));
                        lst.Add(String.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Angle", GetType().Name.ToString()), KReaBusinessLibrary.Localization.LocalizedGroup.Controls], Angle.DisplayUnitAndValue));
                        if (bIsPrintLs)
                        {
                            lst.Add(String.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.LongueurUtile", GetType().Name.ToString()), KReaBusinessLibrary.Localization.LocalizedGroup.Controls], LongueurUtile.DisplayUnitAndValue));
                            lst.Add(String.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.LongueurScellement", GetType().Name.ToString()), KReaBusinessLibrary.Localization.LocalizedGroup.Controls], LongueurScellement.DisplayUnitAndValue));
                        }
                        if(OptionElastoplastique)
                            lst.Add(String.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.EffortMaximal", GetType().Name.ToString()), KReaBusinessLibrary.Localization.LocalizedGroup.Controls], EffortMaximal.DisplayUnitAndValue));
                    }
                    break;

                // A deactivation prints only its header and number.
                case EnumActiverDesactiver.Desactiver:
                    {
                        lst.Add(String.Format("{0} n°{1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", GetType().Name.ToString(), TypeActivation), KReaBusinessLibrary.Localization.LocalizedGroup.Controls], NumeroAction));
                    }
                    break;

                // A modification prints the stiffness, the prestress only when it was changed, and
                // Fmax only in elastoplastic mode.
                case EnumActiverDesactiver.Modifier:
                    {
                        lst.Add(String.Format("{0} {1} n°{2}", 
                            Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", GetType().Name.ToString(), TypeActivation), KReaBusinessLibrary.Localization.LocalizedGroup.Controls],
                            Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", GetType().Name.ToString(), CoteApplication), KReaBusinessLibrary.Localization.LocalizedGroup.Controls],  
                            NumeroAction));
                        lst.Add(String.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Raideur", GetType().Name.ToString()), KReaBusinessLibrary.Localization.LocalizedGroup.Controls], Raideur.DisplayUnitAndValue));
                        if (ChangePrecontrainte)
                            lst.Add(String.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Precontrainte", GetType().Name.ToString()), KReaBusinessLibrary.Localization.LocalizedGroup.Controls], Precontrainte.DisplayUnitAndValue));
                        if (OptionElastoplastique)
                            lst.Add(String.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.EffortMaximal", GetType().Name.ToString()), KReaBusinessLibrary.Localization.LocalizedGroup.Controls], EffortMaximal.DisplayUnitAndValue));

                       
                    }
                    break;
            }

            return lst;
        }

        /// <summary>
        /// Initialise les membres de la classe.
        /// </summary>
        private void InitInfos()
        {
            // Defaults: the right side, unilateral mode, elastic behaviour, an unchanged prestress
            // and no assistant.
            this.TypeAction = EnumActions.Tirant;
            this.CoteApplication = EnumCoteParoi.Droite;
            this.ModeTravail = EnumModeTravail.Unilateral;
            OptionElastoplastique = false;
            ChangePrecontrainte = false;
            AssistantTirantv2 = null;

            InitDataMembers();
        }

        private void InitDataMembers()
        {
            // Each Data is passed to GetInitializedData together with its display symbol and data
            // type. CheckIntegrity calls this method before reading any field.
            NiveauApplication = DataHelper.GetInitializedData(NiveauApplication, "za", EnumDataType.DistanceCote, false);
            Raideur = DataHelper.GetInitializedData(Raideur, "K", EnumDataType.Raideur, true);
            Precontrainte = DataHelper.GetInitializedData(Precontrainte, "P", EnumDataType.Effort, true);
            Angle = DataHelper.GetInitializedData(Angle, "α", EnumDataType.Angle, false);
            LongueurUtile = DataHelper.GetInitializedData(LongueurUtile, "Lu", EnumDataType.DistanceCote, false);
            LongueurScellement = DataHelper.GetInitializedData(LongueurScellement, "Ls", EnumDataType.DistanceCote, false);
            EffortMinimal = DataHelper.GetInitializedData(EffortMinimal, "Fmin", EnumDataType.Effort, true);
            EffortMaximal = DataHelper.GetInitializedData(EffortMaximal, "Fmax", EnumDataType.Effort, true);
        }

        /// <summary>
        /// Transpose le niveau d'application par rapport à la valeur de référence.
        /// </summary>
        /// <param name="refValue"></param>
        public override void Transpose(double refValue)
        {
            // Only the level is shifted; the lengths, angle and forces are not changed.
            NiveauApplication.Transpose(refValue); 
        }
        /// <summary>
        /// Détermine le côté d'application pour une phase donnée.
        /// </summary>
        /// <param name="phase"></param>
        /// <returns></returns>
        private EnumCoteParoi GetCoteApplication(int phase)
        {
            // Determine cote application par défaut
            Data tmpCoteApplication = null;

            // If the left ground roof level lies above the right one, the tie goes on the left. In
            // every other case it goes on the right.
            tmpCoteApplication = this.ParentPhase.ParentPhasage.ParentDonneesProjet.GetNiveauSolToit(EnumCoteParoi.Droite, phase, true, true, false);
            if (Project.Point1EstAuDessusDePoint2(
                this.ParentPhase.ParentPhasage.ParentDonneesProjet.GetNiveauSolToit(EnumCoteParoi.Gauche, phase, true, true, false),
                tmpCoteApplication))
            {
                return EnumCoteParoi.Gauche;
            }
            else
            {
                return EnumCoteParoi.Droite;
            }
        }

        public override string GetLocalizedActionName()
        {
            // The name is looked up in the Enumerations localization group, not in Controls.
            return Project.Localizer["EnumComboActionsAncragesEcran.Tirant", KReaBusinessLibrary.Localization.LocalizedGroup.Enumerations];
        }
    }
}
