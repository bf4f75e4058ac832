using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;

namespace KReaBusinessLibrary.Actions
{
    /// <summary>
    /// Classe donnees pour l'action Pose blindage
    /// </summary>
    public class ActionPoseBlindage : KReaAction
    {
        /// <summary>
        /// Niveau du pied du blindage
        /// </summary>
        public Data NiveauPiedBlindage { get; set; }

        /// <summary>
        /// Niveau de la tête du blindage
        /// </summary>
        public Data NiveauTeteBlindage
        {
            get
            {
                // The shoring head is never stored: it is always recomputed from the
                // reduced-pressure zones of the first phase, so it follows any later edit of those
                // zones.
                List<KReaAction> listPousseeReduite = ParentPhase.ParentPhasage.Phases[0].GetListeDesActionsDuType(KReaAction.EnumActions.PousseeReduite);
                // Returns an empty Data when phase 0 holds no reduced-pressure action, since the
                // loop in the helper then never runs.
                return this.GetHigherValuePousseeReduite(listPousseeReduite);
            }
        }

        /// <summary>
        /// Retourne le numéro d'action pour la phase en cours
        /// </summary>
        [XmlIgnore()]
        public override int NumeroAction
        {
            get { return this.GetNumeroActionInPhasage<ActionPoseBlindage>(); }
        }

        /// <summary>
        /// Constructeur vide
        /// </summary>
        public ActionPoseBlindage()
            : base()
        { 
        }
        
        /// <summary>
        /// Renvoie l'action Pose blindage d'une phase
        /// </summary>
        public ActionPoseBlindage(Phase parentPhase)
        {
            // The parent phase must be set before InitValues, which reads the project soil levels
            // through it.
            this.ParentPhase = parentPhase;
            this.TypeAction = KReaAction.EnumActions.PoseBlindage;
            // The foot level must exist before InitValues assigns its Value.
            this.NiveauPiedBlindage = new Data("z", EnumDataType.DistanceCote, false);
            this.InitValues();
        }

        /// <summary>
        /// Initialiser les valeurs pas défaut pour une nouvelle action:
        /// - le niveau du pied du blindage au plus bas des niveaux de sol gauche et droite
        /// </summary>
        public void InitValues()
        {

            Data ZgGauche = this.ParentPhase.ParentPhasage.ParentDonneesProjet.GetNiveauSolToit(EnumCoteParoi.Gauche, this.ParentPhase.NumeroPhase, true, true);
            Data ZgDroite = this.ParentPhase.ParentPhasage.ParentDonneesProjet.GetNiveauSolToit(EnumCoteParoi.Droite, this.ParentPhase.NumeroPhase, true, true);

            // When either ground level is missing the foot level keeps no default value and is
            // left for the user to enter.
            if ((!DataHelper.IsNullOrVoid(ZgGauche)) && (!DataHelper.IsNullOrVoid(ZgDroite)))
            {
                // Takes the lower of the two ground levels, so with left at -2 and right at -3.5
                // the foot starts at -3.5.
                this.NiveauPiedBlindage.Value = Project.Point1EstEnDessousDePoint2(ZgDroite, ZgGauche) ? ZgDroite.Value : ZgGauche.Value;
            }

        }

        /// <summary>
        /// Projection du niveau du pied du blindage
        /// </summary>
        public override void Transpose(double refValue)
        {
            // Only the foot level is shifted; the head level needs no shift because it is read
            // from the reduced-pressure actions, which shift their own levels.
            this.NiveauPiedBlindage.Transpose(refValue);
        }


        /// <summary>
        /// retourne un data avec la plus haute valeur de niveau supérieur d'une liste de pousseeReduite
        /// </summary>
        /// <param name="listPousseeReduite"></param>
        /// <returns></returns>
        private Data GetHigherValuePousseeReduite(List<KReaAction> listPousseeReduite)
        {
            Data rendData = new Data();

            // The cast assumes every element is an ActionPousseeReduite; any other action type in
            // the list would throw InvalidCastException.
            foreach (ActionPousseeReduite act in listPousseeReduite)
            {
                // The first element always seeds the result because rendData starts empty; after
                // that only a strictly higher top level replaces it, so ties keep the earlier one.
                if (DataHelper.IsNullOrVoid(rendData) ||
                     Project.Point1EstAuDessusDePoint2(act.NiveauSuperieur, rendData) //Plus haut que le niveau actuel
                   )
                {
                    // Copies into the local Data so the returned value never aliases the level of
                    // a reduced-pressure action.
                    rendData.CopyFrom(act.NiveauSuperieur);
                }
            }

            return rendData;
        }

        /// <summary>
        /// Retourne un data avec la plus basse valeur de niveau inférieur d'une liste de pousseeReduite
        /// </summary>
        /// <param name="listPousseeReduite"></param>
        /// <returns></returns>
        private Data GetLowerValuePousseeReduite(List<KReaAction> listPousseeReduite)
        {
            Data rendData = new Data();

            foreach (ActionPousseeReduite act in listPousseeReduite)
            {
                // Same scan as the higher-value helper, keeping the strictly lowest bottom level,
                // for example bottoms at -4 and -6 give -6.
                if (DataHelper.IsNullOrVoid(rendData) ||
                     Project.Point1EstEnDessousDePoint2(act.NiveauInferieur, rendData) //Plus bas que le niveau actuel
                   )
                {
                    rendData.CopyFrom(act.NiveauInferieur);
                }
            }

            return rendData;
        }

        /// <summary>
        /// Verifie si les valeurs des controles sont convenables et
        /// que les controles qui les ont saisies dans les PropertyGrid sont bien notifies.
        /// </summary>
        public override bool CheckIntegrity()
        {
            this.ErrorMessages.Clear();
            // zp is the checked copy of the foot level; format errors are appended to
            // ErrorMessages, which was cleared just before.
            Data zp = DataHelper.CheckDataFormat(this.NiveauPiedBlindage, this.ErrorMessages);
            List<KReaAction> listPousseeReduite = ParentPhase.ParentPhasage.Phases[0].GetListeDesActionsDuType(KReaAction.EnumActions.PousseeReduite);

            if (!DataHelper.IsNullOrVoid(zp))
            {
                this.NiveauPiedBlindage.CopyFrom(zp);

                //Verifier si les niveaux du blindage sont dans l'ecran
                if ((listPousseeReduite != null) && (listPousseeReduite.Count > 0))
                {
                    // When any reduced-pressure action is itself in error its levels are not used,
                    // and a single error is raised instead of a range check against them.
                    if (listPousseeReduite.Exists(n => n.HasError == true)) AddError(this.NiveauPiedBlindage, "PoseBlindagePanel.ErreurPousseeReduite");
                    else
                    {
                        Data zPoussBasMax = this.GetLowerValuePousseeReduite(listPousseeReduite);
                        Data zPoussHautMax = this.GetHigherValuePousseeReduite(listPousseeReduite);

                        // The foot must lie between the lowest bottom and the highest top of all
                        // zones, both bounds inclusive; with zones spanning -6 to 0 a foot at -7
                        // fails.
                        if (!Project.Point1EstEnDessousOuMemeNiveauQuePoint2(zp, zPoussHautMax) || !Project.Point1EstAuDessusOuMemeNiveauQuePoint2(zp, zPoussBasMax))
                        {
                            AddError(this.NiveauPiedBlindage, "PoseBlindagePanel.ZHorsEcran");
                        }
                    }
                }
                else AddError(this.NiveauPiedBlindage, "PoseBlindagePanel.ErreurPousseeReduite");

            }
            return !this.HasError;
        }

        /// <summary>
        /// Renvoi une liste de chaines formatées, représentant les données a afficher 
        /// pour une synthèse des phases
        /// </summary>
        /// <returns></returns>
        public override List<string> GetStringToPrint(bool forElu)
        {
            List<string> stringList = new List<string>();

            stringList.Add(String.Format("{0}", Project.Localizer["KreaPrintSynthPhas." + this.GetType().Name.ToString(), LocalizedGroup.Controls]));
            stringList.Add(String.Format("\t{0} {1}", Project.Localizer["KreaPrintSynthPhas." + this.GetType().Name.ToString() + ".NiveauPiedBlindage", LocalizedGroup.Controls], this.NiveauPiedBlindage.DisplayUnitAndValue));

            return stringList;
        }

        /// <summary>
        /// Initialiser lines selon une ligne donnée
        /// </summary>
        /// <param name="oLine"></param>
        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            // Parameter index 1 of the imported line holds the foot level, converted as a level.
            this.NiveauPiedBlindage.Value = oLine.ParametreValueConverted(1, EnumDataType.DistanceCote);
        }

        /// <summary>
        /// Retourne le nom a afficher dans la combo box des actions
        /// </summary>
        /// <returns></returns>
        public override string GetLocalizedActionName()
        {
            return Project.Localizer["EnumComboActionsTravaux.PoseBlindage", LocalizedGroup.Enumerations];
        }
    }
}
