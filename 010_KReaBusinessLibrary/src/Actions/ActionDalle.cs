/*
 * Models a slab support action within a phasing. It stores the slab's base level, thickness,
 * surface stiffness, surface prestress and pressure bounds, and derives its top level from the
 * project's elevation-or-depth convention. An activated slab checks its own geometry against each
 * screen. A modifying one instead copies geometry and flags from the original activated action
 * reached through ActionOriginelle. Both then check stiffness and prestress and set the pressure
 * bounds, and GetStringToPrint turns the result into localized summary lines numbered by
 * NumeroAction.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.DonneesInitiales;
using KReaBusinessLibrary.Localization;

namespace KReaBusinessLibrary.Actions
{
    /// <summary>
    /// Action "Dalle"
    /// </summary>
    public class ActionDalle : ActionDesactivable
    {

        #region "Public Properties"

        /// <summary>
        /// User-entered Data members, written by XmlSerializer; the derived NiveauSuperieur and
        /// LongueurUtile are marked XmlIgnore and rebuilt on each read instead.
        /// </summary>
        public Data NiveauBaseDalle { get; set; }
        public Data Epaisseur { get; set; }
        public Data RaideurSurfacique { get; set; }
        public Data PrecontrainteSurfacique { get; set; }
        public Data PressionMinimale { get; set; }
        public Data PressionMaximale { get; set; }

        [XmlIgnore()]
        public Data LongueurUtile
        {
            // Rebuilt on every read from the project's DistanceEntreEcrans; the cast requires
            // ProjectOptions to be a ProjectOptionsDoubleEcran, otherwise it throws
            // InvalidCastException.
            get
            {
                return new Data(((ProjectOptionsDoubleEcran)ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions).DistanceEntreEcrans);
            }
        }

        /// <summary>
        /// Set to Bilateral with both working directions on by the phase constructor; for a
        /// modifying slab CheckIntegrity copies these three from the original action, then sets
        /// both directions back to true.
        /// </summary>
        public EnumModeTravail ModeTravailUnilateral { get; set; }
        public bool TravailEnTraction { get; set; }
        public bool TravailEnCompression { get; set; }
        /// <summary>
        /// Records that a modifying slab carries its own prestress: CheckIntegrity sets it when a
        /// non-zero or differing value is entered, and while it is true the prestress is neither
        /// inherited nor reset to 0.
        /// </summary>
        public bool ChangePrecontrainte { get; set; }
        /// <summary>
        /// When false on a modifying slab, CheckIntegrity copies this flag and both pressure bounds
        /// from the original action; it is then forced back to false before the bounds are set.
        /// </summary>
        public bool OptionElastoplastique { get; set; }

        /// <summary>
        /// Niveau supérieur de la dalle (qui ne dépend que de l'épaisseur de la dalle et de son niveau de base)
        /// </summary>
        [XmlIgnore()]
        public Data NiveauSuperieur
        {
            get
            {
                Data retour = new Data(NiveauBaseDalle);
                // Thickness is added when levels are elevations (Cotes) and subtracted otherwise,
                // so the top lies above the base either way: base 10 and thickness 0.5 give 10.5
                // as an elevation and 9.5 as a depth.
                retour.Value += Epaisseur.Value * (ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.TypeProjetCotesProfondeurs == ProjectOptions.EnumTypeProjetCotesProfondeurs.Cotes ? 1 : -1);
                return retour;
            }
        }

        /// <summary>
        /// Numéro de l'action. 0 si non actif
        /// </summary>
        [XmlIgnore()]
        public override int NumeroAction
        {
            get
            {
                // An activated slab is numbered by its rank among all activated ActionDalle in
                // phase order, e.g. the third one met gives 3; a deactivating or modifying slab
                // reuses its target's number, and 0 is returned when it has no target.
                if (TypeActivation == EnumActiverDesactiver.Activer)
                {
                    return GetNumeroActionInPhasage<ActionDalle>();
                }
                if (ActionCible != null)
                {
                    return ActionCible.NumeroAction;
                }
                return 0;
            }
        }

        #endregion


        #region "Constructors"
        /// <summary>
        /// Leaves ParentPhase and the Data members unset; TypeActivation is Activer from the base
        /// constructor.
        /// </summary>
        public ActionDalle()
            : base()
        { }
        
        /// <summary>
        /// TypeActivation stays Activer from the base constructor, so a new slab targets nothing;
        /// ParentPhase is needed by NumeroAction, NiveauSuperieur and the checks, which all walk up
        /// through ParentPhase.ParentPhasage.
        /// </summary>
        public ActionDalle(Phase parentPhase)
            : base()
        {
            ParentPhase = parentPhase;

            TypeAction = EnumActions.Dalle;

            ModeTravailUnilateral = EnumModeTravail.Bilateral;

            TravailEnTraction = true;
            TravailEnCompression = true;

            InitDataMembers();
        }

        /// <summary>
        /// The same calls run from the constructor and at the start of CheckIntegrity, so the
        /// checks do not rely on the constructor having run them.
        /// </summary>
        private void InitDataMembers()
        {
            NiveauBaseDalle = DataHelper.GetInitializedData(NiveauBaseDalle, "zaa", EnumDataType.DistanceCote, false);
            PrecontrainteSurfacique = DataHelper.GetInitializedData(PrecontrainteSurfacique, "ps", EnumDataType.Raideur, true);
            PressionMaximale = DataHelper.GetInitializedData(PressionMaximale, "Pmax", EnumDataType.Raideur, true);
            PressionMinimale = DataHelper.GetInitializedData(PressionMinimale, "Pmin", EnumDataType.Raideur, true);
            Epaisseur = DataHelper.GetInitializedData(Epaisseur, "zab", EnumDataType.DistanceCote, false);
            RaideurSurfacique = DataHelper.GetInitializedData(RaideurSurfacique, "ks", EnumDataType.Rigidite, true);
        }

        #endregion

        #region "public methods"

        /// <summary>
        /// Translation des côtes
        /// </summary>
        /// <param name="refValue"></param>
        public override void Transpose(double refValue)
        {
            // Only the base level is shifted; thickness is a length, and NiveauSuperieur follows
            // because it is derived from both on each read.
            NiveauBaseDalle.Transpose(refValue);
        }

        /// <summary>
        /// Vérification de l'intégrité de l'objet "ActionDalle"
        /// </summary>
        /// <returns></returns>
        public override bool CheckIntegrity()
        {
            //Reset the errors and warning list
            InitDataMembers();
            // Cleared here so messages from an earlier run do not carry over into this one.
            ErrorMessages.Clear();

            //Si l'action est activée ou modifiée
            if (TypeActivation != EnumActiverDesactiver.Desactiver)
            {
                //On vérifie que les paramètres respectent leurs domaines de validité
                Data checkedNiveauBaseDalle = null, checkedEp = null, checkedPrec = null, checkedPmin = null, checkedPmax = null, checkedKs = null;

                // An activated slab validates its own geometry: the base level and the top level
                // must each lie on screen 1 and, in a double-screen project, also on screen 2,
                // each failure adding CommonErrors.HorsEcran to the matching member.
                if (TypeActivation == EnumActiverDesactiver.Activer)
                {
                        checkedNiveauBaseDalle = DataHelper.CheckDataFormat(NiveauBaseDalle, ErrorMessages);
                        checkedEp = DataHelper.CheckDataFormat(Epaisseur, ErrorMessages);

                        if (!DataHelper.IsNullOrVoid(checkedNiveauBaseDalle))
                        {
                            NiveauBaseDalle.CopyFrom(checkedNiveauBaseDalle);
                            if (!ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.DonneesProjet1.IsCoteOnEcran(checkedNiveauBaseDalle, ParentPhase.NumeroPhase, true, true))
                            {
                                AddError(NiveauBaseDalle, "CommonErrors.HorsEcran");
                            }
                            if ((ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran) && (!ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.DonneesProjet2.IsCoteOnEcran(checkedNiveauBaseDalle, ParentPhase.NumeroPhase, true, true)))
                            {
                                AddError(NiveauBaseDalle, "CommonErrors.HorsEcran");
                            }
                        }

                        if (!DataHelper.IsNullOrVoid(checkedEp))
                        {
                            Epaisseur.CopyFrom(checkedEp);
                            if(checkedEp.Value <= 0)
                            {
                                AddError(Epaisseur, "AppuiSurfaciquePanel.KsInfZero");
                            }
                            // NiveauSuperieur reads the base and thickness copied in just above,
                            // so those copies must come first; if the base failed its format
                            // check, the top level uses whatever base value the member still
                            // holds.
                            if (!ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.DonneesProjet1.IsCoteOnEcran(NiveauSuperieur, ParentPhase.NumeroPhase, true, true))
                            {
                                AddError(Epaisseur, "CommonErrors.HorsEcran");
                            }
                            if ((ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran) && (!ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.DonneesProjet2.IsCoteOnEcran(NiveauSuperieur, ParentPhase.NumeroPhase, true, true)))
                            {
                                AddError(Epaisseur, "CommonErrors.HorsEcran");
                            }

                        }

                }
                else if ((ActionCible != null) && (ActionOriginelle != null))
                {
                    ActionDesactivable action = ActionOriginelle;

                    NiveauBaseDalle.CopyFrom(((ActionDalle)action).NiveauBaseDalle);
                    Epaisseur.CopyFrom(((ActionDalle)action).Epaisseur);

                    TravailEnTraction = ((ActionDalle)action).TravailEnTraction;
                    TravailEnCompression = ((ActionDalle)action).TravailEnCompression;
                    ModeTravailUnilateral = ((ActionDalle)action).ModeTravailUnilateral;
                    CoteApplication = action.CoteApplication;

                    //Si le flag de changement de la précontrainte est à false, on recopie la précontrainte définie dans l'action à modifier
                    //Sinon, on veut conserver la précontrainte sasie dans l'action modifier. LA Data est donc déjà remplie ici
                    if (!ChangePrecontrainte)
                    {
                        PrecontrainteSurfacique.CopyFrom(((ActionDalle)action).PrecontrainteSurfacique);
                    }

                    if (!OptionElastoplastique)
                    {
                        OptionElastoplastique = ((ActionDalle)action).OptionElastoplastique;
                        PressionMinimale.CopyFrom(((ActionDalle)action).PressionMinimale);
                        PressionMaximale.CopyFrom(((ActionDalle)action).PressionMaximale);
                    }
                }

                // These format checks run for both activated and modifying slabs, after any
                // inherited values have been copied in, so inherited values are checked too.
                checkedKs = DataHelper.CheckDataFormat(RaideurSurfacique, ErrorMessages);
                checkedPmin = DataHelper.CheckDataFormat(PressionMinimale, ErrorMessages);
                checkedPmax = DataHelper.CheckDataFormat(PressionMaximale, ErrorMessages);
                checkedPrec = DataHelper.CheckDataFormat(PrecontrainteSurfacique, ErrorMessages);

                #region Tests sur la précontrainte surfacique PS

                if (!DataHelper.IsNullOrVoid(checkedPrec))
                {
                    //On vérifie ici qu'il y a eu changement de la précontrainte par l'utilisateur. Si la précontrainte saisie est différente, il y a eu changement
                    if ((checkedPrec.Value != 0) || ((ActionCible != null) && (checkedPrec.Value != ((ActionDalle)ActionCible).PrecontrainteSurfacique.Value)))
                    {
                        ChangePrecontrainte = true;
                        PrecontrainteSurfacique.CopyFrom(checkedPrec);
                    }
                }
                else
                {
                    //Si le flag de changement de la précontrainte est à false et que la data est nulle, on la réinitialise à 0
                    if (!ChangePrecontrainte)
                    {
                        // An empty or invalid entry becomes 0 unless a prestress was already
                        // entered for this modification.
                        PrecontrainteSurfacique.Value = 0;
                    }
                }

                #endregion

                if (!DataHelper.IsNullOrVoid(checkedKs))
                {
                    RaideurSurfacique.CopyFrom(checkedKs);

                    // A zero or negative stiffness is reported, but the value stays copied in.
                    if (checkedKs.Value <= 0)
                    {
                        AddError(RaideurSurfacique, "AncrageLiaisonPanel.KInfZero");
                    }
                }

                // Both directions are forced on and the elastoplastic option off, overriding
                // entered or inherited values, so the first branch below runs and the pressure
                // bounds become the elastic limits.
                TravailEnCompression = true;
                TravailEnTraction = true;
                OptionElastoplastique = false;

                if (!OptionElastoplastique)
                {
                    if (TravailEnCompression)
                    {
                        // Compression governs the maximum pressure and traction the minimum; a
                        // disabled direction gets a bound of 0.
                        PressionMaximale.Value = COMPORTEMENT_ELASTIQUE_MAX_VALUE;
                    }
                    else
                    {
                        PressionMaximale.Value = 0;
                    }
                    if (TravailEnTraction)
                    {
                        PressionMinimale.Value = COMPORTEMENT_ELASTIQUE_MIN_VALUE;
                    }
                    else
                    {
                        PressionMinimale.Value = 0;
                    }
                }
                else
                {
                    // With the elastoplastic option, an enabled direction takes its checked bound
                    // and keeps the member's current value when the entry is empty or invalid.
                    if (TravailEnCompression)
                    {
                        if (!DataHelper.IsNullOrVoid(checkedPmax))
                        {
                            PressionMaximale.CopyFrom(checkedPmax);
                        }
                    }
                    else
                    {
                        PressionMaximale.Value = 0;
                    }
                    if (TravailEnTraction)
                    {
                        if (!DataHelper.IsNullOrVoid(checkedPmin))
                        {
                            PressionMinimale.CopyFrom(checkedPmin);
                        }
                    }
                    else
                    {
                        PressionMinimale.Value = 0;
                    }
                }
            }


            //Gestion de l'action appelante de l'action dalle si nécessaire (action modifiée)
            if (TypeActivation != EnumActiverDesactiver.Activer)
            {

                #region Gestion de l'action appelante

                // Deactivating and modifying slabs must point at a slab still active at this
                // phase; a target missing from that list is cleared to Guid.Empty through the
                // ActionCible setter, and a missing target is reported as
                // AncrageLiaisonPanel.AucuneSelection.
                List<KReaAction> lstActionDalles = ParentPhase.ParentPhasage.GetActionsActivesAtPhase(EnumActions.Dalle, ParentPhase, ParentPhase.ParentPhasage, true, this);

                //Si l'action appelée originelle n'est plus dans la liste des actions dalle actives, on la desélectionne
                if ((ActionCible != null) && (!SearchActionInListDesactivableByGuid(lstActionDalles, ActionCible.Identifiant)))
                {
                    ActionCible = null;
                }
                
                if (ActionCible == null)
                {
                    AddError(null, "AncrageLiaisonPanel.AucuneSelection");
                }
                #endregion
            }
            return !HasError;

        }

        /// <summary>
        /// Each case opens with a header built from the class name and TypeActivation, e.g. the key
        /// KreaPrintSynthPhas.ActionDalle.Activer followed by the action number; detail lines are
        /// tab-indented.
        /// </summary>
        public override List<string> GetStringToPrint(bool forElu)
        {
            List<string> retour = new List<string>();
            switch (TypeActivation)
            {
                case EnumActiverDesactiver.Activer:

                    retour.Add(string.Format("{0} n°{1}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.{1}", GetType().Name.ToString(), TypeActivation), LocalizedGroup.Controls], NumeroAction));
                    // An activated slab lists its top level, base level and surface stiffness; a
                    // modifying one lists only the stiffness, and a deactivating one only the
                    // header.
                    retour.Add(string.Format("\t{0} {1}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.NiveauSuperieur", GetType().Name.ToString()), LocalizedGroup.Controls], NiveauSuperieur.DisplayUnitAndValue));

                    retour.Add(string.Format("\t{0} {1}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.NiveauInferieur", GetType().Name.ToString()), LocalizedGroup.Controls], NiveauBaseDalle.DisplayUnitAndValue));
                    retour.Add(string.Format("\t{0} {1}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.RaideurSurfacique", GetType().Name.ToString()), LocalizedGroup.Controls], RaideurSurfacique.DisplayUnitAndValue));

                    break;
                case EnumActiverDesactiver.Desactiver:

                    retour.Add(string.Format("{0} n°{1}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.{1}", GetType().Name.ToString(), TypeActivation), LocalizedGroup.Controls], NumeroAction));

                    break;
                case EnumActiverDesactiver.Modifier:

                    retour.Add(string.Format("{0} n°{1}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.{1}", GetType().Name.ToString(), TypeActivation), LocalizedGroup.Controls], NumeroAction));

                    retour.Add(string.Format("\t{0} {1}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.RaideurSurfacique", GetType().Name.ToString()), LocalizedGroup.Controls], RaideurSurfacique.DisplayUnitAndValue));

                    break;
            }

            return retour;
        }

        #endregion

        /// <summary>
        /// The old phasing line format has no line for this action, so there is nothing to read.
        /// </summary>
        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            // Callers reading old phasing lines get a NotSupportedException whose message is the
            // runtime type name.
            throw new System.NotSupportedException(GetType().Name);
        }

        public override string GetLocalizedActionName()
        {
            // The key is EnumComboActionsAncragesEcran.Dalle in the Enumerations group.
            return Project.Localizer["EnumComboActionsAncragesEcran." + EnumActions.Dalle, LocalizedGroup.Enumerations];
        }
    }
}
