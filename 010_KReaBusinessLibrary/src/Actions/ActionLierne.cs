/*
 * Models a lierne action inside a construction phase, which can be activated, modified or
 * deactivated. The parameterised constructor sets defaults and the side from the phase.
 * CheckIntegrity then normalises the data members: it parses the entered values, inherits settings
 * from the original lierne on modification, derives the work mode and force bounds, and records
 * errors. For every type except activation, it also verifies that the targeted lierne is still
 * active. RigiditeCylindrique is recomputed on each read from RigiditeOrthoradiale and Rayon, and
 * GetStringToPrint builds a localized, tab-indented description that depends on the activation
 * type.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using KReaBusinessLibrary.Localization;
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Actions
{
    /// <summary>
    /// Définit l'action de lierne
    /// </summary>
    public class ActionLierne : ActionDesactivable
    {
        /// <summary>
        /// Obtient le numéro d'action de l'action. Si le type de l'action est une action propre à cet action,
        /// on prend son index comme numéro ; Sinon c'est l'index de l'action ciblée
        /// </summary>
        [XmlIgnore]
        public override int NumeroAction
        {
            get
            {
                // An activation is numbered by its own position among ActionLierne actions in the
                // phasing. Modifications and deactivations reuse the target's number, so the
                // printed number points to the lierne they act on. Without a target the number is
                // 0.
                if (this.TypeActivation == EnumActiverDesactiver.Activer)
                {
                    return GetNumeroActionInPhasage<ActionLierne>();
                }
                else if (this.ActionCible != null)
                {
                    return this.ActionCible.NumeroAction;
                }
                return 0;
            }
        }

        /// <summary>
        /// Obtient ou définit le niveau d'application de l'action de lierne
        /// </summary>
        public Data NiveauApplication { get; set; }
        /// <summary>
        /// Obtient ou définit le rayon de l'action de lierne
        /// </summary>
        public Data Rayon { get; set; }
        /// <summary>
        /// Obtient ou définit la rigidité orthoradiale de l'action de lierne
        /// </summary>
        public Data RigiditeOrthoradiale { get; set; }
        /// <summary>
        /// Obtient la rigidité cylindrique de l'action de lierne
        /// </summary>
        [XmlIgnore]
        public Data RigiditeCylindrique
        {
            get
            {
                // A new Data object is built on every read, so changing the result does not change
                // the action. With ES = 1000 and R = 10, Rc = 1000 / (10 × 10) = 10.
                Data rigiditeCylindrique = new Data("Rc", EnumDataType.Pression, false);
                // The division is skipped when the radius is 0, so Rc keeps the value given by the
                // Data constructor instead of dividing by zero.
                if (this.Rayon.Value != 0)
                {
                    rigiditeCylindrique.Value = this.RigiditeOrthoradiale.Value / (this.Rayon.Value * this.Rayon.Value);
                }
                return rigiditeCylindrique;
            }
        }
        /// <summary>
        /// Obtient ou définit la précontrainte de l'action de lierne
        /// </summary>
        public Data Precontrainte { get; set; }
        /// <summary>
        /// Obtient ou définit le mode de travail
        /// </summary>
        public EnumModeTravail ModeTravail { get; set; }
        /// <summary>
        /// Obtient ou définit l'effort minimal
        /// </summary>
        public Data EffortMinimal { get; set; }
        /// <summary>
        /// Obtient ou définit l'effort maximal
        /// </summary>
        public Data EffortMaximal { get; set; }
        /// <summary>
        /// Obtient ou définit si la lierne travaille en traction
        /// </summary>
        public bool TravailEnTraction { get; set; }
        /// <summary>
        /// Obtient ou définit si la lierne travaille en compression
        /// </summary>
        public bool TravailEnCompression { get; set; }
        /// <summary>
        /// Obtient ou définit si la précontrainte a changé
        /// </summary>
        public bool ChangePrecontrainte { get; set; }
        /// <summary>
        /// Obtient ou définit si l'action de lierne utilise un comportement élastoplastique
        /// </summary>
        public bool OptionElastoplastique { get; set; }

        /// <summary>
        /// Initialise la nouvelle instance de la classe <see cref="ActionLierne"/>
        /// </summary>
        public ActionLierne()
            : base()
        {
        }

        /// <summary>
        /// Initialise la nouvelle instance de la classe <see cref="ActionLierne"/>
        /// </summary>
        /// <param name="parentPhase">the phase associée</param>
        public ActionLierne(Phase parentPhase)
            : base()
        {
            this.ParentPhase = parentPhase;
            // InitInfos sets CoteApplication to Droite among its defaults. The next line must run
            // after it so that the side taken from the phase is the one kept.
            InitInfos();
            this.CoteApplication = parentPhase.GetCoteFouille();
        }

        /// <summary>
        /// Vérifie l'intégrité de l'action. 
        /// </summary>
        /// <returns>retourne vrai si la vérification est ok (pas d'erreurs)</returns>
        public override bool CheckIntegrity()
        {
            // Runs first so that every Data member is initialized through DataHelper before it is
            // read. The parameterless constructor, used for XML deserialization, sets none of them
            // itself.
            this.InitDataMembers();
            // The list is cleared so that each call reports only the problems found by this check.
            this.ErrorMessages.Clear();
            if (this.TypeActivation == EnumActiverDesactiver.Activer || this.TypeActivation == EnumActiverDesactiver.Modifier)
            {
                Data newNiveauApplication;
                Data newRayon;
                if (this.TypeActivation == EnumActiverDesactiver.Activer)
                {
                    // CheckDataFormat adds any format error to ErrorMessages. The value it returns
                    // is copied back into the member only when it is neither null nor void, so an
                    // invalid entry leaves the stored value unchanged.
                    newNiveauApplication = DataHelper.CheckDataFormat(this.NiveauApplication, this.ErrorMessages);
                    newRayon = DataHelper.CheckDataFormat(this.Rayon, this.ErrorMessages);

                    if (!DataHelper.IsNullOrVoid(newNiveauApplication))
                    {
                        this.NiveauApplication.CopyFrom(newNiveauApplication);
                        // verification du niveau dans l'ecran
                        if (!ParentPhase.ParentPhasage.ParentDonneesProjet.IsCoteOnEcran(newNiveauApplication, this.ParentPhase.NumeroPhase, true, true, null))
                        {
                            AddError(this.NiveauApplication, "LiernePanel.ZaHorsEcran");
                        }
                    }
                    if (!DataHelper.IsNullOrVoid(newRayon))
                    {
                        this.Rayon.CopyFrom(newRayon);
                        // The radius must be strictly positive. RigiditeCylindrique divides by its
                        // square, so R = 0 would leave the derived stiffness uncomputed.
                        if (newRayon.Value <= 0)
                        {
                            this.AddError(this.Rayon, "LiernePanel.RInfZero");
                        }
                    }
                }
                else if (this.ActionCible != null && this.ActionOriginelle != null)
                {
                    // A modification that has both a target and an original inherits level,
                    // radius, traction and compression flags and side from the original lierne. It
                    // only re-enters the stiffness, plus the prestress and force bounds when it
                    // overrides them.
                    ActionDesactivable actionOrigin = this.ActionOriginelle;
                    this.NiveauApplication.CopyFrom(((ActionLierne)actionOrigin).NiveauApplication);
                    this.Rayon.CopyFrom(((ActionLierne)actionOrigin).Rayon);
                    this.TravailEnTraction = ((ActionLierne)actionOrigin).TravailEnTraction;
                    this.TravailEnCompression = ((ActionLierne)actionOrigin).TravailEnCompression;
                    this.CoteApplication = actionOrigin.CoteApplication;
                    // The prestress is inherited only when this modification has not already
                    // flagged its own value as changed.
                    if (!this.ChangePrecontrainte)
                    {
                        this.Precontrainte.CopyFrom(((ActionLierne)actionOrigin).Precontrainte);
                    }
                    // If this modification enables the elastoplastic option, its own bounds are
                    // kept. Otherwise the option and both force bounds come from the original.
                    if (!this.OptionElastoplastique)
                    {
                        this.OptionElastoplastique = ((ActionLierne)actionOrigin).OptionElastoplastique;
                        this.EffortMaximal.CopyFrom(((ActionLierne)actionOrigin).EffortMaximal);
                        this.EffortMinimal.CopyFrom(((ActionLierne)actionOrigin).EffortMinimal);
                    }
                }

                // These checked copies are taken before the work mode and force bounds are
                // rewritten below. The elastoplastic branch therefore copies the bounds as they
                // stood at this point. The cylindrical stiffness checked here is a freshly
                // computed instance.
                Data newOriginRyCylindrique = DataHelper.CheckDataFormat(this.RigiditeCylindrique, this.ErrorMessages);
                Data newOriginRyOrthoradiale = DataHelper.CheckDataFormat(this.RigiditeOrthoradiale, this.ErrorMessages);
                Data newOriginRyPrecontrainte = DataHelper.CheckDataFormat(this.Precontrainte, this.ErrorMessages);
                Data newOriginRyEffortMin = DataHelper.CheckDataFormat(this.EffortMinimal, this.ErrorMessages);
                Data newOriginRyEffortMax = DataHelper.CheckDataFormat(this.EffortMaximal, this.ErrorMessages);

                // Traction gives a bilateral lierne. Without traction the lierne is unilateral and
                // compression is forced on, so traction = false and compression = false ends as
                // Unilateral with compression = true.
                if (this.TravailEnTraction)
                {
                    this.ModeTravail = EnumModeTravail.Bilateral;
                }
                else
                {
                    this.ModeTravail = EnumModeTravail.Unilateral;
                    this.TravailEnCompression = true;
                }

                // The global configuration switch overrides the stored option, so elastoplastic
                // bounds are never applied while it is off.
                if (!Configuration.ActivateElastoplasticParameters)
                {
                    this.OptionElastoplastique = false;
                }

                // In elastic behaviour, each allowed direction gets the class constant bound and
                // each forbidden one gets 0. Compression only gives Fmax =
                // COMPORTEMENT_ELASTIQUE_MAX_VALUE and Fmin = 0.
                if (!this.OptionElastoplastique)
                {
                    if (this.TravailEnCompression)
                    {
                        this.EffortMaximal.Value = COMPORTEMENT_ELASTIQUE_MAX_VALUE;
                    }
                    else
                    {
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
                    // In elastoplastic behaviour, the user's bound is kept for each allowed
                    // direction when it parsed correctly. The bound for a forbidden direction is
                    // still forced to 0.
                    if (this.TravailEnCompression)
                    {
                        if (!DataHelper.IsNullOrVoid(newOriginRyEffortMax))
                        {
                            this.EffortMaximal.CopyFrom(newOriginRyEffortMax);
                        }
                    }
                    else
                    {
                        this.EffortMaximal.Value = 0;
                    }
                    if (this.TravailEnTraction)
                    {
                        if (!DataHelper.IsNullOrVoid(newOriginRyEffortMin))
                        {
                            this.EffortMinimal.CopyFrom(newOriginRyEffortMin);
                        }
                    }
                    else
                    {
                        this.EffortMinimal.Value = 0;
                    }
                    
                }
                
                // The orthoradial stiffness is copied back when it parsed, and it must be strictly
                // positive.
                if (!DataHelper.IsNullOrVoid(newOriginRyOrthoradiale))
                {
                    this.RigiditeOrthoradiale.CopyFrom(newOriginRyOrthoradiale);
                    if (newOriginRyOrthoradiale.Value <= 0)
                    {
                        this.AddError(this.RigiditeOrthoradiale, "CommonErrors.InfEgalZero");
                    }
                }
                // The cylindrical stiffness is derived, so it is never copied back; only its sign
                // is checked. The error is attached to another freshly computed instance.
                if (!DataHelper.IsNullOrVoid(newOriginRyCylindrique))
                {
                    if (newOriginRyCylindrique.Value <= 0)
                    {
                        this.AddError(this.RigiditeCylindrique, "CommonErrors.InfEgalZero");
                    }
                }
                if (!DataHelper.IsNullOrVoid(newOriginRyPrecontrainte))
                {
                    // The prestress counts as changed when it is nonzero, or when it differs from
                    // the target's prestress. With a target P = 50 and an entered 0, 0 ≠ 50 sets
                    // the flag and stores 0. With no target, an entered 0 changes nothing.
                    if (newOriginRyPrecontrainte.Value != 0 || (this.ActionCible != null && newOriginRyPrecontrainte.Value != ((ActionLierne)this.ActionCible).Precontrainte.Value))
                    {
                        this.ChangePrecontrainte = true;
                        this.Precontrainte.CopyFrom(newOriginRyPrecontrainte);
                    }
                }
                else if (!this.ChangePrecontrainte)
                {
                    // A void prestress that was never flagged as changed falls back to 0.
                    this.Precontrainte.Value = 0;
                }
            }
            // Modifications and deactivations must point to a lierne still active at this phase. A
            // target that is missing from that list is dropped first, and the missing selection is
            // then reported as an error.
            if (this.TypeActivation != EnumActiverDesactiver.Activer)
            {
                List<KReaAction> availableActions = this.ParentPhase.ParentPhasage.GetActionsActivesAtPhase(EnumActions.Lierne, this.ParentPhase, this.ParentPhase.ParentPhasage, true, this);
                if (ActionCible != null && !SearchActionInListDesactivableByGuid(availableActions, ActionCible.Identifiant))
                {
                    ActionCible = null;
                }

                if (this.ActionCible == null)
                {
                    AddError(null, "LiernePanel.AucuneSelection");
                }
            }
            return !this.HasError;
        }

        /// <summary>
        /// Retourne la description de l'action 
        /// </summary>
        /// <returns>retourne la liste des strings contenant la description</returns>
        public override List<string> GetStringToPrint(bool forElu)
        {
            // Returns a heading line followed by tab-indented value lines. Deactivation yields
            // only the heading, and any other activation type yields an empty list.
            List<string> strList = new List<string>();
            switch (this.TypeActivation)
            {
                case EnumActiverDesactiver.Activer:
                    // Keys are built from the runtime type name and activation type, e.g.
                    // "KreaPrintSynthPhas.ActionLierne.Activer". The side label uses the shared
                    // "KreaPrintSynthPhas.Action.{side}" key, whereas a modification uses a
                    // type-specific side key.
                    strList.Add(string.Format("{0} {1} n°{2}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", this.GetType().Name.ToString(), this.TypeActivation), LocalizedGroup.Controls], Project.Localizer[string.Format("KreaPrintSynthPhas.Action.{0}", this.CoteApplication), LocalizedGroup.Controls], this.NumeroAction));
                    strList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NiveauApplication", this.GetType().Name.ToString()), LocalizedGroup.Controls], this.NiveauApplication.DisplayUnitAndValue));
                    strList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.RigiditeCylindrique", this.GetType().Name.ToString()), LocalizedGroup.Controls], this.RigiditeCylindrique.DisplayUnitAndValue));
                    strList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Precontrainte", this.GetType().Name.ToString()), LocalizedGroup.Controls], this.Precontrainte.DisplayUnitAndValue));
                    strList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Rayon", this.GetType().Name.ToString()), LocalizedGroup.Controls], this.Rayon.DisplayUnitAndValue));

                    // Force bounds are printed only with the elastoplastic option: Fmax when
                    // compression is allowed and Fmin when traction is allowed, matching the
                    // values CheckIntegrity keeps.
                    if (this.OptionElastoplastique)
                    {
                        if (this.TravailEnCompression)
                        {
                            strList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.EffortMaximal", this.GetType().Name.ToString()), LocalizedGroup.Controls], this.EffortMaximal.DisplayUnitAndValue));
                        }
                        if (this.TravailEnTraction)
                        {
                            strList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.EffortMinimal", this.GetType().Name.ToString()), LocalizedGroup.Controls], this.EffortMinimal.DisplayUnitAndValue));
                        }
                    }
                    break;
                case EnumActiverDesactiver.Desactiver:
                    strList.Add(string.Format("{0} n°{1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", this.GetType().Name.ToString(), this.TypeActivation), LocalizedGroup.Controls], this.NumeroAction));
                    break;
                case EnumActiverDesactiver.Modifier:
                    strList.Add(string.Format("{0} {1} n°{2}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", this.GetType().Name.ToString(), this.TypeActivation), LocalizedGroup.Controls], Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", this.GetType().Name.ToString(), this.CoteApplication), LocalizedGroup.Controls], this.NumeroAction));
                    strList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.RigiditeCylindrique", this.GetType().Name.ToString()), LocalizedGroup.Controls], this.RigiditeCylindrique.DisplayUnitAndValue));
                    strList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Precontrainte", this.GetType().Name.ToString()), LocalizedGroup.Controls], this.Precontrainte.DisplayUnitAndValue));
                    strList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Rayon", this.GetType().Name.ToString()), LocalizedGroup.Controls], this.Rayon.DisplayUnitAndValue));

                    if (this.OptionElastoplastique)
                    {
                        if (this.TravailEnCompression)
                        {
                            strList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.EffortMaximal", this.GetType().Name.ToString()), LocalizedGroup.Controls], this.EffortMaximal.DisplayUnitAndValue));
                        }
                        if (this.TravailEnTraction)
                        {
                            strList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.EffortMinimal", this.GetType().Name.ToString()), LocalizedGroup.Controls], this.EffortMinimal.DisplayUnitAndValue));
                        }
                    }
                    break;
            }
            return strList;
        }

        /// <summary>
        /// Initialise les valeurs par défaut de l'action
        /// </summary>
        private void InitInfos()
        {
            // A new lierne starts as an activation on the right side, unilateral and elastic. The
            // Data members are then created with their symbols.
            this.TypeAction = EnumActions.Lierne;
            this.TypeActivation = EnumActiverDesactiver.Activer;
            this.CoteApplication = EnumCoteParoi.Droite;
            this.ModeTravail = EnumModeTravail.Unilateral;
            this.OptionElastoplastique = false;

            this.InitDataMembers();
        }

        /// <summary>
        /// Permet d'initiliser les composants.
        /// </summary>
        private void InitDataMembers()
        {
            // The level and radius are typed as DistanceCote, while the stiffness, prestress and
            // both force bounds are typed as Effort.
            this.NiveauApplication = DataHelper.GetInitializedData(this.NiveauApplication, "za", EnumDataType.DistanceCote, false);
            this.RigiditeOrthoradiale = DataHelper.GetInitializedData(this.RigiditeOrthoradiale, "ES", EnumDataType.Effort, false);
            this.Rayon = DataHelper.GetInitializedData(this.Rayon, "R", EnumDataType.DistanceCote, false);
            this.Precontrainte = DataHelper.GetInitializedData(this.Precontrainte, "P", EnumDataType.Effort, false);
            this.EffortMinimal = DataHelper.GetInitializedData(this.EffortMinimal, "Fmin", EnumDataType.Effort, false);
            this.EffortMaximal = DataHelper.GetInitializedData(this.EffortMaximal, "Fmax", EnumDataType.Effort, false);
        }

        /// <summary>
        /// effectue la transposition des action d'Ancrage et de Lierne.
        /// </summary>
        public override void Transpose(double refValue)
        {
            // Only the application level is shifted by refValue. The radius, stiffness and forces
            // are left unchanged.
            ExtensionMethods.Transpose(this.NiveauApplication, refValue);
        }

        /// <summary>
        /// The old phasing line format has no line for this action, so there is nothing to read.
        /// </summary>
        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            // Always throws NotSupportedException carrying the type name, so callers must not
            // build this action from a data line.
            throw new System.NotSupportedException(GetType().Name);
        }

        /// <summary>
        /// Retourne le nom localise de l'action. 
        /// </summary>
        /// <returns>retourne le nom localise de l'action</returns>
        public override string GetLocalizedActionName()
        {
            // The name is read from the Enumerations group under the anchor and wall combo key.
            return Project.Localizer["EnumComboActionsAncragesEcran.Lierne", LocalizedGroup.Enumerations];
        }
    }
}
