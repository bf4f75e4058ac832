using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.DonneesInitiales;
using KReaBusinessLibrary.Localization;
using KReaBusinessLibrary.Actions.Obsoletes;

namespace KReaBusinessLibrary.Actions
{
    /// <summary>
    /// Classe permettant de gérer une action de type Hydraulique
    /// </summary>
    public class ActionHydraulique : KReaAction
    {
        /// <summary>
        /// booléen indiquant si l'action est définie par un gradient hydraulique
        /// </summary>
        public bool gradient;
        /// <summary>
        /// Donnee réelle contenant la valeur de la cote du niveau de la nappe pour l'action hydraulique
        /// </summary>
        public Data NiveauNappe { get; set; }
        /// <summary>
        /// Container de points permettant d'avoir un suivi de l'évolution du gradient hydraulique sous forme d instance <see cref="KReaBusinessLibrary.Actions.PointHydraulique">PointHydraulique</see>
        /// </summary>
        private List<PointHydraulique> _PointsHydrauliques;

        /// <summary>
        /// Container de points permettant d'avoir un suivi de l'évolution du gradient hydraulique sous forme d instance <see cref="KReaBusinessLibrary.Actions.PointHydraulique">PointHydraulique</see>
        /// </summary>
        public List<PointHydraulique> PointsHydrauliques
        {
            // Each read sorts the stored list by level and renumbers the points from 1, so the
            // order and numbers always follow the levels. Reading the property therefore changes
            // the list in place.
            get 
            {
                if (_PointsHydrauliques != null)
                {                    
                    _PointsHydrauliques.Sort(PointHydraulique.ComparePointsByCote);
                    int i = 1;
                    foreach (PointHydraulique p in _PointsHydrauliques)
                    {
                        p.Numero = i;
                        i++;
                    }
                }
                return _PointsHydrauliques;
            }
            set 
            {
                _PointsHydrauliques = value; 
            }
        }
        /// <summary>
        /// propriété permettant la numérotation de l'action dans la liste des Actions de la phase
        /// </summary>
        [XmlIgnore]
        public override int NumeroAction
        {
            get { return this.GetNumeroActionInPhasage<ActionHydraulique>(); }
        }

        /// <summary>
        /// constructeur par défaut
        /// </summary>
        public ActionHydraulique() {}
        /// <summary>
        /// constructeur avec référence à la phase parente
        /// </summary>
        /// <param name="parentPhase"></param>
        public ActionHydraulique(Phase parentPhase)
        {
            // ParentPhase must be set before the side test and before InitValues, which read the
            // phasing through it.
            ParentPhase = parentPhase;
            TypeAction = EnumActions.ActionHydraulique;
            //choix du coté par défaut
            if (parentPhase.ExisteAction(EnumActions.ActionHydraulique, EnumCoteParoi.Gauche, null))
            {
                CoteApplication = EnumCoteParoi.Droite;
            }
            else
            {
                CoteApplication = EnumCoteParoi.Gauche;
            }
            gradient = false;
            // The list is created before InitValues, which may replace it with copies of an
            // earlier action's points.
            PointsHydrauliques = new List<PointHydraulique>();

            NiveauNappe = new Data("zw", EnumDataType.DistanceCote,false);
            InitValues();
        }

        /// <summary>
        /// Permet de faire un transpose de toutes les cotes contenues dans cet objet
        /// </summary>
        /// <param name="refValue"></param>
        public override void Transpose(double refValue)
        {
            NiveauNappe.Transpose(refValue);
            foreach (PointHydraulique pt in PointsHydrauliques)
            {
                pt.Transpose(refValue);
            }
        }
        /// <summary>
        /// Permet d'initialiser les données membres de l'action à partir des données des actions précédentes
        /// </summary>
        public void InitValues()
        {

            // Goes backwards through the hydraulic actions from the first phase to this one and
            // takes the most recent one on the same side, excluding this action itself. Its points
            // are copied so that the two actions do not share the same objects.
            List<KReaAction> localListHydraulique = ParentPhase.ParentPhasage.GetActionsFromInitialPhaseToPhase(EnumActions.ActionHydraulique, ParentPhase, ParentPhase.ParentPhasage, true, false, true, null);
            
            if (localListHydraulique.Count > 0)
            {
                int i = localListHydraulique.Count - 1;
                bool trouve = false;
                while (i >= 0 && (!trouve))
                {
                    ActionHydraulique action = (ActionHydraulique)localListHydraulique[i];
                    if ((action.CoteApplication == CoteApplication) && (action.Identifiant != Identifiant))
                    {
                        trouve = true;
                        NiveauNappe.Value = action.NiveauNappe.Value;
                        gradient = action.gradient;
                        if (gradient)
                        {
                            PointsHydrauliques = new List<PointHydraulique>();
                            foreach (PointHydraulique pt in action.PointsHydrauliques)
                            {
                                PointsHydrauliques.Add(new PointHydraulique(pt.Niveau, pt.PotentielHydraulique, pt.PressionHydraulique));
                            }
                        }
                    }
                    i--;
                }
                // Without an earlier action on this side, the project groundwater level is used
                // without a profile. When the list is empty, the values set by the constructor are
                // kept.
                if (!trouve)
                {
                    gradient = false;
                    NiveauNappe.Value = ParentPhase.ParentPhasage.ParentDonneesProjet.NiveauPhreatique.Value;
                }
            }
        }
     /// <summary>
     /// Constructeur d'une action hydraulique à partir d'une ActionGradientHydraulique.
     /// Initialise la valeur du niveau de la nappe phréatique au niveau de la phase precedente.
     /// 
     /// <remarks>Ajoute un point correspondant au point le plus bas à prendre en compte pour le calcul du gradient hydraulique de l'excavation.</remarks>
     /// </summary>
     /// <param name="actionGradient"></param>
        public ActionHydraulique(ActionGradientHydraulique actionGradient) : this (actionGradient.ParentPhase)
        {
            // Each pressure is the height of water above the junction point times the unit weight
            // of water. For example, a level of 5.0 over a point at 2.0 with 10 kN/m3 gives 30.
            // When the water is not above the point, the pressure stays 0.
            double potentielHydrauliqueAmont = 0, potentielHydrauliqueAval = 0;
            double poidsVolumiqueEauLocal = actionGradient.ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.PoidsVolumiqueEau.Value;

            gradient = true;
            // The gradient action is also set to the excavation's side, so that both actions
            // agree.
            CoteApplication = actionGradient.ActionExcavationEauPhaseN.CoteApplication;
            actionGradient.CoteApplication = actionGradient.ActionExcavationEauPhaseN.CoteApplication;

            NiveauNappe.Value = actionGradient.NiveauPhasePrecedente.Value;

            if (Project.Point1EstAuDessusDePoint2(actionGradient.NiveauPhasePrecedente, actionGradient.NiveauPointRaccordPhasePrecedente))
            {
                potentielHydrauliqueAmont = System.Math.Abs(actionGradient.NiveauPointRaccordPhasePrecedente.Value - actionGradient.NiveauPhasePrecedente.Value) * poidsVolumiqueEauLocal;
            }

            if (Project.Point1EstAuDessusDePoint2(actionGradient.NiveauPhaseActuelle, actionGradient.NiveauPointRaccordPhaseActuelle))
            {
                potentielHydrauliqueAval = System.Math.Abs(actionGradient.NiveauPointRaccordPhaseActuelle.Value - actionGradient.NiveauPhaseActuelle.Value) * poidsVolumiqueEauLocal;
            }
            //A l'origine, niveau de toit de l'excavation de phase N-1, potentiel 0

            PointsHydrauliques = new List<PointHydraulique>();
            PointsHydrauliques.Add(new PointHydraulique(actionGradient.NiveauPhasePrecedente.Value, 0, 0));
            // The points are added out of order; the PointsHydrauliques getter sorts them by
            // level.
            PointsHydrauliques.Add(new PointHydraulique(actionGradient.NiveauPointRaccordPhasePrecedente.Value, 0, potentielHydrauliqueAmont));
            PointsHydrauliques.Add(new PointHydraulique(actionGradient.NiveauPointRaccordPhaseActuelle.Value, 0, potentielHydrauliqueAval));
        }

        /// <summary>
        /// Checks the validity of data contained in PropertyMembers_.
        /// This function is automatically called by Check method.
        /// </summary>
        /// <returns>true if data are valid</returns>

        public override bool CheckIntegrity()
        {
            bool checkResult = true;
            ErrorMessages.Clear();
            Data tmpNiveauNappeData = DataHelper.CheckDataFormat(NiveauNappe, ErrorMessages);
            if (!DataHelper.IsNullOrVoid(tmpNiveauNappeData))
            {
                NiveauNappe.CopyFrom(tmpNiveauNappeData);
                string errorText;
                // The water level must lie within the limits checked by
                // ProprietesEcran.CheckNiveau; the error text comes from that method.
                if (!DonneesInitiales.ProprietesEcran.CheckNiveau(tmpNiveauNappeData, out errorText))
                {
                    AddError(NiveauNappe, errorText);
                    checkResult = false;
                }
            }
            if (gradient)
            {
                // An empty profile makes the check fail even without an added message. Fewer than
                // two points adds the minimum-points error and fails the check too.
                checkResult = checkResult && (PointsHydrauliques.Count > 0);
                int i = 0;
                foreach (PointHydraulique pt in PointsHydrauliques)
                {
                    i++;
                    pt.Numero = i;
                    checkResult = checkResult && pt.CheckIntegrity(this);
                }
                if (PointsHydrauliques.Count < 2)
                {
                    AddError(null, "CommonErrors.DeuxPointsMini");
                    checkResult = false;
                }
            }

            if (ParentPhase.ExisteAction(EnumActions.ActionHydraulique, CoteApplication, this))
            {
                AddError(null, "CommonErrors.CoteApplicationNonDisponible");
                checkResult = false;
            }

            return checkResult;

        }

        /// <summary>
        /// renvoie true si this est identique à action
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public bool IsIdenticalTo(ActionHydraulique action)
        {
            // Levels are compared as exact doubles. When neither action uses a gradient, the
            // points are ignored.
            if (NiveauNappe.Value != action.NiveauNappe.Value)
            {
                return false;
            }

            if (gradient != action.gradient)
            {
                return false;
            }
            if (!gradient)
            {
                return true;
            }
            if (PointsHydrauliques.Count != action.PointsHydrauliques.Count)
            {
                return false;
            }
            for (int i = 0; i < PointsHydrauliques.Count; i++)
            {
                // Points are compared one by one in sorted order, using the project's gradient
                // mode (potential or pressure).
                if (!PointsHydrauliques[i].IsIdenticalTo(action.PointsHydrauliques[i], ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.ModeDeDefinitionGradient))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// renvoyer la chaine de caractères contenant les données de cette action
        /// </summary>
        /// <param name="forElu"></param>
        /// <returns></returns>
        public override List<string> GetStringToPrint(bool forElu)
        {

            List<string> stringList = new List<string>();
            // on écrit le titre de cette action
            string s = string.Format("{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}", GetType().Name.ToString()), KReaBusinessLibrary.Localization.LocalizedGroup.Controls],
                                         Project.Localizer[string.Format("KreaPrintSynthPhas.Action.{0}", CoteApplication.ToString()), KReaBusinessLibrary.Localization.LocalizedGroup.Controls]); // intérieur/extérieur);
            stringList.Add(s);
            s = string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.zw", GetType().Name.ToString()), LocalizedGroup.Controls], NiveauNappe.DisplayUnitAndValue);
            stringList.Add(s);
            if (gradient)
            {
                s = string.Format("\t{0} ", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Gradient", GetType().Name.ToString()), LocalizedGroup.Controls]);
                stringList.Add(s);
                foreach (PointHydraulique pt in PointsHydrauliques)
                {
                    // Each point prints its potential or its pressure, depending on the project's
                    // gradient mode.
                    if (ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.ModeDeDefinitionGradient == ProjectOptions.EnumModeGradient.Potentiels)
                    {
                        s = string.Format("\t{0} {1}\t{2} {3}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.GradientZpt", GetType().Name.ToString()), LocalizedGroup.Controls], pt.Niveau.DisplayUnitAndValue, Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.GradientZwpt", GetType().Name.ToString()), LocalizedGroup.Controls], pt.PotentielHydraulique.DisplayUnitAndValue);
                    }
                    else
                    {
                        s = string.Format("\t{0} {1}\t{2} {3}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.GradientZpt", GetType().Name.ToString()), LocalizedGroup.Controls], pt.Niveau.DisplayUnitAndValue, Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.GradientUwpt", GetType().Name.ToString()), LocalizedGroup.Controls], pt.PressionHydraulique.DisplayUnitAndValue);
                    }

                    stringList.Add(s);
                }
            }
            return stringList;
        }

        /// <summary>
        /// The old phasing line format has no line for this action, so there is nothing to read.
        /// </summary>
        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            throw new System.NotSupportedException(GetType().Name);
        }

        public override string GetLocalizedActionName()
        {
            return Project.Localizer["EnumComboActionsHydraulique.Hydraulique", LocalizedGroup.Enumerations];
        }
    }
}
