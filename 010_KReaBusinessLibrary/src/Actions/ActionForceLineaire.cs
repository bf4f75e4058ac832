using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;

using KReaBusinessLibrary.DonneesInitiales;

namespace KReaBusinessLibrary.Actions
{
    /// <summary>
    /// Classe permettant de gérer une action de type Force linéaire
    /// </summary>
    public class ActionForceLineaire : ActionDesactivableCombinable
    {
        // méthode d'initialisation des données membres de l'action lineaire/moment
        private void InitInfos()
        {
            // Sets the defaults of a new force: activated, permanent and unfavourable. It is also
            // called on import before the line overwrites these values.
            TypeActivation = EnumActiverDesactiver.Activer;
            TypeAction = EnumActions.ForceLineaire;
            NatureSurchargePermanenteVariable = EnumNatureChargePermanenteVariable.Permanente;
            NatureSurchargeDefavorableFavorable = EnumNatureChargeFavorableDefavorable.Defavorable;
            InitDataMembers();
        }

        // méthode d'initialisation des propriétés de type data qui fixe les informations à afficher dans les double curframe 
        private void InitDataMembers()
        {
           // GetInitializedData keeps an existing Data where one is present, so it can run again
           // on deserialized objects to restore the labels and types without losing values.
           NiveauApplication = DataHelper.GetInitializedData(NiveauApplication, "z", EnumDataType.DistanceCote,false);
           ValeurEffort = DataHelper.GetInitializedData(ValeurEffort, "F", EnumDataType.Effort, true);
           Angle = DataHelper.GetInitializedData(Angle, "α", EnumDataType.Angle,false);
        }
        /// <summary>
        /// Permet de faire un transpose de toutes les cotes contenues dans cet objet
        /// </summary>
        /// <param name="refValue"></param>
        public override void Transpose(double refValue)
        {
            // Only the application level is an elevation; the force and angle values do not depend
            // on the reference.
            this.NiveauApplication.Transpose(refValue);
        }
        /// <summary>
        /// Non valeur d'apllication de l'action.
        /// Memorise <value>Donnee</value> réel de application de la force
        /// </summary>
        public Data NiveauApplication { get; set; }
        /// <summary>
        /// Valeur de l'effort de l'action permanente.
        /// 
        /// <value>Donnee</value> réel 
        /// </summary>
        public Data ValeurEffort { get; set; }
        /// <summary>
        /// L'inclinaison de la force linéaire par rapport à l'horizon.
        /// <value>Donnee</value> réel 
        /// </summary>
        public Data Angle { get; set; }

        /// <summary>
        /// propriété permettant la numérotation de l'action dans la liste des Actions de la phase
        /// </summary>
        [XmlIgnore]
        public override int NumeroAction
        {
            // An activated force gets its own rank. A modification or deactivation shows the rank
            // of its target force, and returns 0 when no target is set.
            get {
                if (TypeActivation == EnumActiverDesactiver.Activer)
                {                    
                    return this.GetNumeroActionInPhasage<ActionForceLineaire>();
                }
                else if(ActionCible != null)
                {                                   
                     return ActionCible.NumeroAction;
                }
                return 0;
            }
        }
        
        /// <summary>
        /// propriété qui précise si l'action est variable ou permanente 
        /// </summary>
        public EnumNatureChargePermanenteVariable NatureSurchargePermanenteVariable {get;set;}
        public EnumNatureChargeFavorableDefavorable NatureSurchargeDefavorableFavorable { get; set; }
        /// <summary>
        /// propriété récupérant le string correspondant à la variable NatureSurcharge + booléen NatureSurchargeDefavorableFavorable pour export dans les tableaux excel
        /// </summary>
        public string NatureSurchargeDefavorableFavorableStrForTablePrint
        {
            get
            {
                // A variable load is always treated as unfavourable (see CheckIntegrity), so the
                // favourable/unfavourable column shows "-" for it.
                if (NatureSurchargePermanenteVariable != EnumNatureChargePermanenteVariable.Variable)
                {
                    return NatureSurchargeDefavorableFavorable.LocalizedString();
                }
                else
                {
                    return "-";
                }
            }
        }
        /// <summary>
        /// constructeur par défaut
        /// </summary>
        public ActionForceLineaire() { }

        /// <summary>
        /// constructeur avec référence à une phase parent
        /// </summary>
        /// <param name="parentPhase"></param>
        public ActionForceLineaire(Phase parentPhase)
        {
            // InitInfos runs before the parent is assigned; it does not use ParentPhase.
            InitInfos();
             
            ParentPhase = parentPhase;
        }

        // méthode permettant d'inverser l'action
        /// <summary>
        /// Méthode permettant de faire l'inverse d'une action.
        /// 
        /// L'inversion d'une force de niveau (ValeurEffort) 100kN à l'horizontale (Angle 0.0 °) sur le côté "CoteApplication.Gauche" vas donner une force de :
        /// 
        /// ValeurEffort -100kN;
        /// Angle 0.0 °;
        /// Application CoteApplication.Droite;
        /// NatureSurchargeDefavorableFavorable (EnumNatureChargeFavorableDefavorable) inchangé.
        /// </summary>
        public override void InverseAction()
        {
            // A side other than left or right is left unchanged. The force and the angle both
            // change sign; for example, F=100, α=10° becomes F=-100, α=-10°.
            switch (CoteApplication)
            {
                case EnumCoteParoi.Gauche:
                    CoteApplication = EnumCoteParoi.Droite;
                    break;
                case EnumCoteParoi.Droite:
                    CoteApplication = EnumCoteParoi.Gauche;
                    break;
            }
            ValeurEffort.Value = -1 * ValeurEffort.Value;
            Angle.Value = -1 * Angle.Value;
        }

        /// <summary>
        /// Checks the validity of data contained in PropertyMembers_.
        /// This function is automatically called by Check method.
        /// </summary>
        /// <returns>true if data are valid</returns>

        public override bool CheckIntegrity()
        {
            // Must run before the checks, because data loaded from XML may lack the labels and
            // types that the error messages and display rely on.
            InitDataMembers(); // Ceci est nécessaire pour ajouter les infos complémentaires (pour le localization notamment) dans class Data id -> kn / kqk / q

            ErrorMessages.Clear();

            switch (TypeActivation)
            {
                case EnumActiverDesactiver.Desactiver:
                    //rien
                    break;
                case EnumActiverDesactiver.Activer:
                    Data tmpNiveauApplication = DataHelper.CheckDataFormat(NiveauApplication, ErrorMessages);
                    Data tmpAngle = DataHelper.CheckDataFormat(Angle, ErrorMessages);
                    if (!DataHelper.IsNullOrVoid(tmpNiveauApplication))
                    {
                        NiveauApplication.CopyFrom(tmpNiveauApplication);
                        if (!ParentPhase.ParentPhasage.ParentDonneesProjet.IsCoteOnEcran(tmpNiveauApplication, ParentPhase.NumeroPhase, true, true))
                        {
                            AddError(NiveauApplication, "ForceLineairePanel.ZHorsEcran");
                        }
                    }
                    if (!DataHelper.IsNullOrVoid(tmpAngle))
                    {
                        Angle.CopyFrom(tmpAngle);
                    }
                    // The load family selection is only required after phase 0.
                    if (ParentPhase.NumeroPhase > 0
                        && !KReaBusinessLibrary.CasDeCharges.Combinaison.checkCombinableFieldsIntegrity(this, ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject))
                        AddError(null, "CommonErrors.AucuneSelectionFamille");
                    break;
                default:
                    // A modification takes its level, angle and side from the target force, so
                    // that only the force value can differ.
                    if (ActionCible != null)
                    {
                        NiveauApplication.CopyFrom(((ActionForceLineaire)ActionCible).NiveauApplication);
                        Angle.CopyFrom(((ActionForceLineaire)ActionCible).Angle);
                        CoteApplication = ActionCible.CoteApplication;
                    }
                    break;
            }
            if (TypeActivation != EnumActiverDesactiver.Desactiver)
            {
                // A variable load is forced to unfavourable; only permanent loads keep the user's
                // choice.
                if (NatureSurchargePermanenteVariable == EnumNatureChargePermanenteVariable.Variable)
                {
                    NatureSurchargeDefavorableFavorable = EnumNatureChargeFavorableDefavorable.Defavorable;
                }
                // The force value is checked both for activation and for modification, but not for
                // deactivation.
                Data tmpValeurEffortLineaireData = DataHelper.CheckDataFormat(ValeurEffort, ErrorMessages);
                if (!DataHelper.IsNullOrVoid(tmpValeurEffortLineaireData))
                {
                    ValeurEffort.CopyFrom(tmpValeurEffortLineaireData);
                }
            }
            if (TypeActivation != EnumActiverDesactiver.Activer)
            {
                // For a deactivation or modification, the target must still be active at this
                // phase. A target that is no longer listed is cleared, and then reported as not
                // selected.
                List<KReaAction> listActionsActivesDesactivables = ParentPhase.ParentPhasage.GetActionsActivesAtPhase(EnumActions.ForceLineaire, ParentPhase, ParentPhase.ParentPhasage, true, this);
                if (ActionCible != null && !KReaAction.SearchActionInListDesactivableByGuid(listActionsActivesDesactivables, ActionCible.Identifiant))
                {
                    ActionCible = null;
                }
                if (ActionCible == null)
                {
                    AddError(null, "ForceLineairePanel.AucuneSelection");
                }
            }
            return !(HasError);
        }
        /// <summary>
        /// renvoyer la chaine de caractères contenant les données de cette action
        /// </summary>
        /// <param name="forElu"></param>
        /// <returns></returns>
        public override List<string> GetStringToPrint(bool forElu)
        {
            List<string> stringList = new List<string>();
            switch (TypeActivation)
            {
                case EnumActiverDesactiver.Activer:
                    stringList.Add(string.Format("{0} n°{1}", 
                        Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", GetType().Name.ToString(),this.TypeActivation), LocalizedGroup.Controls],NumeroAction));
                    stringList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NiveauApplication", GetType().Name.ToString()), LocalizedGroup.Controls], NiveauApplication.DisplayUnitAndValue));
                    stringList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.ValeurEffort", GetType().Name.ToString()), LocalizedGroup.Controls], ValeurEffort.DisplayUnitAndValue));
                    stringList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Angle", GetType().Name.ToString()), LocalizedGroup.Controls], Angle.DisplayUnitAndValue));
                    if (forElu)
                    {
                        if (NatureSurchargePermanenteVariable == EnumNatureChargePermanenteVariable.Variable)
                        {
                            stringList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.Action.Nature", GetType().Name.ToString()), LocalizedGroup.Controls], NatureSurchargePermanenteVariable.LocalizedString()));
                        }
                        else
                        {
                            stringList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.Action.Nature", GetType().Name.ToString()), LocalizedGroup.Controls], NatureSurchargePermanenteVariable.LocalizedString() + " - " + NatureSurchargeDefavorableFavorable.LocalizedString()));
                        }
                    }
                    break;
                case EnumActiverDesactiver.Desactiver:
                    // NumeroAction gives 0 when no target is set.
                    int NumeroActionDesactivee = NumeroAction;
                    stringList.Add(string.Format("{0} n°{1}",
                        Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", GetType().Name.ToString(),this.TypeActivation), LocalizedGroup.Controls],NumeroActionDesactivee));
                    break;
                case EnumActiverDesactiver.Modifier:
                    stringList.Add(string.Format("{0} n°{1}",
                        Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", GetType().Name.ToString(),this.TypeActivation), LocalizedGroup.Controls],NumeroAction));
                    stringList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.ValeurEffort", GetType().Name.ToString()), LocalizedGroup.Controls], ValeurEffort.DisplayUnitAndValue));
                    break;
                default:
                    break;
            }
            return stringList;
        }

        /// <summary>
        /// méthode permettant d'initaliser l'action dérivée à partir d'une ligne de fichier type kx2014
        /// </summary>
        /// <param name="oLine"></param>
        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            InitInfos();
            NiveauApplication.Value = oLine.ParametreValueConverted(2, EnumDataType.DistanceCote);
            ValeurEffort.Value = oLine.ParametreValueConverted(3, EnumDataType.Effort);
            Angle.Value = oLine.ParametreValueConverted(4, EnumDataType.Angle);
            // In columns 5 and 6, 0 means unfavourable and permanent, and any other integer means
            // favourable and variable. A non-numeric value makes Convert.ToInt32 throw.
            if (Convert.ToInt32(oLine.Parametres(5)) == 0) NatureSurchargeDefavorableFavorable = EnumNatureChargeFavorableDefavorable.Defavorable;
            else NatureSurchargeDefavorableFavorable = EnumNatureChargeFavorableDefavorable.Favorable;
            if(Convert.ToInt32(oLine.Parametres(6))== 0) NatureSurchargePermanenteVariable = EnumNatureChargePermanenteVariable.Permanente;
            else NatureSurchargePermanenteVariable = EnumNatureChargePermanenteVariable.Variable;
        }

        public override string GetLocalizedActionName()
        {
            return Project.Localizer["EnumComboActionsChargementsForcesMoments.ForceLineaire", LocalizedGroup.Enumerations]; //Force Linéaire
        }

    }
}
