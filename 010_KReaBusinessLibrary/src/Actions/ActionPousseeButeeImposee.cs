using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using KReaBusinessLibrary.Assistants;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;

namespace KReaBusinessLibrary.Actions
{
    /// <summary>
    /// Classe donnees pour l'action Pousee et butee imposee
    /// </summary>
    public class ActionPousseeButeeImposee : KReaAction
    {
        #region Variables
        /// <summary>
        /// Liste des points de pression imposes.
        /// </summary>
        private List<PointPressionsImposees> _PointsPressionsImposees;

        /// <summary>
        /// Assitant
        /// </summary>
        public SpiruEncoder AssistantSpiru;

        #endregion


        #region Proprietes

        /// <summary>
        /// Liste des points de pressions imposees
        /// </summary>
        public List<PointPressionsImposees> PointsPressionImposees
        {
            get
            {
                if (this._PointsPressionsImposees != null)
                {
                    // Every read sorts the stored list in place by level and renumbers the points
                    // from 1, so the order and numbers always follow the levels even after direct
                    // edits to the list.
                    this._PointsPressionsImposees.Sort(PointPressionsImposees.ComparePointsByCote);

                    int i = 1;
                    foreach (PointPressionsImposees point in this._PointsPressionsImposees)
                    {
                        point.Numero = i;
                        i++;
                    }
                }

                return this._PointsPressionsImposees;
            }
            // The setter keeps the given list without sorting; sorting happens on the next read.
            set { this._PointsPressionsImposees = value; }
        }

        /// <summary>
        /// Indique si les pressions au repos sont imposees.
        /// </summary>
        public bool IsPressionsReposImposees { get; set; }

        /// <summary>
        /// Indique si la pousee limite est imposee
        /// </summary>
        public bool IsPousseeLimiteImposee { get; set; }

        /// <summary>
        /// Indique si la butee limite est imposee
        /// </summary>
        public bool IsButeeLimiteImposee { get; set; }

        /// <summary>
        /// Constructeur
        /// </summary>
        public ActionPousseeButeeImposee() : base()
        { 
        
       }

        /// <summary>
        /// Renvoie l'action Pousee et butee imposee d'une phase
        /// </summary>
        public ActionPousseeButeeImposee(Phase parentPhase)
        {
            this.ParentPhase = parentPhase;
            this.TypeAction = KReaAction.EnumActions.PousseeButeeImposee;
            // The side is set to the left before InitValues, which matches earlier actions on this
            // same side.
            this.CoteApplication = KReaAction.EnumCoteParoi.Gauche;
            // Must be set before InitValues, which may replace it with a copy from an earlier
            // action.
            this.PointsPressionImposees = new List<PointPressionsImposees>();
            InitValues();
        }


        /// <summary>
        /// Projection d'une profondeur
        /// </summary>
        public override void Transpose(double refValue)
        {
            foreach (PointPressionsImposees point in this.PointsPressionImposees)
            {
                point.Transpose(refValue);
            }
        }

        /// <summary>
        /// Permet d'initialiser les valeurs des objets contenus dans l'object ActionPousseeButeeImposee.
        /// </summary>
        public void InitValues()
        {
            this.IsPressionsReposImposees = false;
            this.IsButeeLimiteImposee = false;
            this.IsPousseeLimiteImposee = false;

            // The result is assumed to be non-null, since its Count is read directly.
            List<KReaAction> listPressionsImposees = this.ParentPhase.ParentPhasage.GetActionsFromInitialPhaseToPhase(EnumActions.PousseeButeeImposee, this.ParentPhase, this.ParentPhase.ParentPhasage, true, false, true, null, false);

            // With no earlier action on the same side, all imposed flags stay false and the point
            // list stays empty.
            if (listPressionsImposees.Count > 0) //On a trouvé des pressions imposées dans la meme phase.
            {
                int j = listPressionsImposees.Count - 1;
                bool trouve = false;

                // Walks backwards so the closest preceding action on the same side is the one
                // copied; the action itself is skipped by its identifier.
                while ((j >= 0) && (trouve == false))
                {
                    ActionPousseeButeeImposee actionPressionsImposees = (ActionPousseeButeeImposee)listPressionsImposees[j];
                    if ((actionPressionsImposees.CoteApplication == this.CoteApplication) && (actionPressionsImposees.Identifiant != this.Identifiant))
                    {
                        //On a trouvé
                        trouve = true;
                        this.PointsPressionImposees = new List<PointPressionsImposees>();
                        //Copie
                        foreach (PointPressionsImposees point in actionPressionsImposees.PointsPressionImposees)
                        {
                            // Each point is rebuilt from its values so edits here never change the
                            // earlier action's points; the imposed flags are not copied and stay
                            // false.
                            this.PointsPressionImposees.Add(new PointPressionsImposees(point.Niveau.Value, point.PousseeLimiteImposee.Value, point.ButeeLimiteImposee.Value, point.PressionReposImposee.Value));
                        }
                    }
                    j--;

                }

            }
        }

        #endregion

        #region Methodes

        /// <summary>
        /// Retourne le numéro d'action pour la phase en cours
        /// </summary>
        [XmlIgnore()]
        public override int NumeroAction
        {
            // Numbered with the ActionHydraulique type parameter, unlike the other actions, which
            // use their own type.
            get { return this.GetNumeroActionInPhasage<ActionHydraulique>(); }
        }

        /// <summary>
        /// Verifie si les valeurs des controles sont convenables et
        /// que les controles qui les ont saisies dans les PropertyGrid sont bien notifies.
        /// </summary>
        public override bool CheckIntegrity()
        {
            // Only verif is returned, so errors added through AddError, such as the side clash,
            // do not change the returned value; the two-point minimum sets verif itself.
            bool verif = true;

            //Mettre le messages d'erreurs à vide
            this.ErrorMessages.Clear();

            //Verif si pousee limite imposee, pression au repos impossee
            //ou butee limite imposee.
            if ((this.IsPousseeLimiteImposee) || (this.IsPressionsReposImposees) || (this.IsButeeLimiteImposee))
            {
                //Verif si un point au moins dans liste
                verif = verif && (this.PointsPressionImposees.Count > 0);

                //Verif items de la liste
                int i = 0;
                // Reading the property sorts the points by level first, so the numbering given
                // here follows that order.
                foreach (PointPressionsImposees point in this.PointsPressionImposees)
                {
                    i++;
                    point.Numero = i; //pour que ça soit integre.
                    // The && short-circuits, so once one point fails, later points are not
                    // checked.
                    verif = verif && point.CheckIntegrity(this);
                }

                //Point 2 points minumimum
                if (this.PointsPressionImposees.Count < 2)
                {
                    this.AddError(null, "CommonErrors.DeuxPointsMini");
                    verif = false;
                }
            }

            // Another action of this type on the same side in this phase is reported, whatever the
            // imposed flags are.
            if (this.ParentPhase.ExisteAction(KReaAction.EnumActions.PousseeButeeImposee, this.CoteApplication, this))
            {
                this.AddError(null, "CommonErrors.CoteApplicationNonDisponible");
            }

            return verif;
        }

        /// <summary>
        /// Renvoi une liste de chaines formatées, représentant les données a afficher 
        /// pour une synthèse des phases
        /// </summary>
        /// <returns></returns>
        /// <remarks>La première chaine indique le nom de la classe</remarks>
        public override List<string> GetStringToPrint(bool forElu)
        {

            List<string> stringList = new List<string>();

            // A blank point is built only to read the unit label of the rest pressure, which is
            // used for all three pressure lines.
            PointPressionsImposees point = new PointPressionsImposees();
            // The unit label uses the active unit system, so printed units follow the current unit
            // setting.
            string units = String.Format("[{0}]", ProgramDataTypes.Instance.GetUnitLabel(point.PressionReposImposee.DataTypeName, UnitConverter.ActiveUnitSystem, point.PressionReposImposee.IsPerLinearUnitData));

            // The first printed string is the class title followed by the localized side.
            stringList.Add(String.Format("{0} {1}", Project.Localizer["KreaPrintSynthPhas." + this.GetType().Name.ToString(), LocalizedGroup.Controls], Project.Localizer["KreaPrintSynthPhas.Action." + this.CoteApplication.ToString(), LocalizedGroup.Controls]));
            stringList.Add(String.Format("\t{0} {1} {2} = {3}", Project.Localizer["KreaPrintSynthPhas." + this.GetType().Name.ToString() + ".PressionRepos", LocalizedGroup.Controls], Project.Localizer["KreaPrintSynthPhas." + this.GetType().Name.ToString() + ".p0", LocalizedGroup.Controls], this.IsPressionsReposImposees ? units : "", Project.Localizer["KreaPrintSynthPhas." + this.GetType().Name.ToString() + "." + (this.IsPressionsReposImposees ? "Imposee" : "Automatique"), LocalizedGroup.Controls]));
            stringList.Add(String.Format("\t{0} {1} {2} = {3}", Project.Localizer["KreaPrintSynthPhas." + this.GetType().Name.ToString() + ".ButeeLimite", LocalizedGroup.Controls], Project.Localizer["KreaPrintSynthPhas." + this.GetType().Name.ToString() + ".pb", LocalizedGroup.Controls], this.IsButeeLimiteImposee ? units : "", Project.Localizer["KreaPrintSynthPhas." + this.GetType().Name.ToString() + "." + (this.IsButeeLimiteImposee ? "Imposee" : "Automatique"), LocalizedGroup.Controls]));
            stringList.Add(String.Format("\t{0} {1} {2} = {3}\n", Project.Localizer["KreaPrintSynthPhas." + this.GetType().Name.ToString() + ".PousseeLimite", LocalizedGroup.Controls], Project.Localizer["KreaPrintSynthPhas." + this.GetType().Name.ToString() + ".pa", LocalizedGroup.Controls], this.IsPousseeLimiteImposee ? units : "", Project.Localizer["KreaPrintSynthPhas." + this.GetType().Name.ToString() + "." + (this.IsPousseeLimiteImposee ? "Imposee" : "Automatique"), LocalizedGroup.Controls]));

            // The point table is printed only when at least one pressure kind is imposed.
            if (this.IsPressionsReposImposees || this.IsButeeLimiteImposee || this.IsPousseeLimiteImposee)
            {

                //Afficher liste des points de pression imposee
                foreach (PointPressionsImposees pointModel in PointsPressionImposees)
                {
                    // Each pair of pressure columns is shown only when its own pressure kind is
                    // imposed.
                    stringList.Add(String.Format("{0}{1}{2}{3}{4}{5}{6}{7}",
                                                    Project.Localizer["KreaPrintSynthPhas." + this.GetType().Name.ToString() + ".z", LocalizedGroup.Controls],
                                                    pointModel.Niveau.DisplayUnitAndValue,
                                                    this.IsPressionsReposImposees ? "\t" + Project.Localizer["KreaPrintSynthPhas." + this.GetType().Name.ToString() + ".p0", LocalizedGroup.Controls] : "",
                                                    this.IsPressionsReposImposees ? " = " + pointModel.PressionReposImposee.DisplayValue : "",
                                                    this.IsButeeLimiteImposee ? "\t" + Project.Localizer["KreaPrintSynthPhas." + this.GetType().Name.ToString() + ".pb", LocalizedGroup.Controls] : "",
                                                    this.IsButeeLimiteImposee ? " = " + pointModel.ButeeLimiteImposee.DisplayValue : "",
                                                    this.IsPousseeLimiteImposee ? "\t" + Project.Localizer["KreaPrintSynthPhas." + this.GetType().Name.ToString() + ".pa", LocalizedGroup.Controls] : "",
                                                    this.IsPousseeLimiteImposee ? " = " + pointModel.PousseeLimiteImposee.DisplayValue : ""));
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

        /// <summary>
        /// Retourne le nom a afficher dans la combo box des actions
        /// </summary>
        /// <returns></returns>
        public override string GetLocalizedActionName()
        {
            return Project.Localizer["EnumComboActionsCaracteristiquesSols.PousseeButeeImposee", LocalizedGroup.Enumerations];
        }


        #endregion

    }
}
