using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.DonneesInitiales;
using KReaBusinessLibrary.Localization;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;


namespace KReaBusinessLibrary.Actions
{
    /// <summary>
    /// Classe permettant de gérer une action de type excavation eau
    /// </summary>
    public class ActionExcavationEau : KReaAction
    {
        /// <summary>
        /// propriété permettant la numérotation de l'action dans la liste des Actions de la phase
        /// </summary>
        [XmlIgnore]
        public override int NumeroAction
        {
            // The number is the rank of this action among the actions of the same type in the
            // phasing, so it shifts when an earlier one is added or removed; it is not stored,
            // which is why it is excluded from XML.
            get { return this.GetNumeroActionInPhasage<ActionExcavationEau>(); }
        }

        /// <summary>
        /// propriété contenant la donnée correspondant au niveau d'excavation
        /// </summary>
        public Data NiveauExcavation { get; set; }

        /// <summary>
        /// option donnant les paramètre de géométrie de l'excavation avec berme
        /// </summary>
        public OptionTalusRisberme optionTalusRisberme { get; set; }

        /// <summary>
        /// propriété contenant la donnée correspondant au niveau de la nappe
        /// </summary>
        public Data NiveauNappe { get; set; }

        /// <summary>
        /// propriété contenant la donnée correspondant à la valeur de la surcharge
        /// </summary>
        public Data ValeurSurcharge { get; set; }

        /// <summary>
        /// propriété qui précise si l'action est variable ou permanente
        /// </summary>
        public EnumNatureChargePermanenteVariable NatureSurchargePermanenteVariable { get; set; }

        /// <summary>
        /// constructeur par défaut
        /// </summary>
        public ActionExcavationEau() { }

        /// <summary>
        /// constructeur avec référence à une phase parente
        /// </summary>
        /// <param name="parentPhase"></param>
        public ActionExcavationEau(Phase parentPhase)
        {
            // ParentPhase must be set before the side test and before InitValues, which reads the
            // phasing and project data through it.
            ParentPhase = parentPhase;
            TypeAction = EnumActions.ExcavationEau;
            // If a left-side excavation already exists in the phase, the new one defaults to the
            // right side; otherwise it starts on the left. A third excavation still defaults to
            // the right and is then rejected by the side check in CheckIntegrity.
            if (parentPhase.ExisteAction(EnumActions.ExcavationEau, EnumCoteParoi.Gauche, null))
            {
                CoteApplication = EnumCoteParoi.Droite;
            }
            else
            {
                CoteApplication = EnumCoteParoi.Gauche;
            }

            // définition de l'option de géométrie d'excavation avec berme
            optionTalusRisberme = new OptionTalusRisberme();
            // The level is created empty before InitValues, which copies into it rather than
            // replacing it.
            NiveauExcavation = new Data("zh", EnumDataType.DistanceCote,false);

            InitValues();
        }

        /// <summary>
        /// Permet d'initialiser les données membres à partir de la géométrie de sol et des données de la phase actuelle
        /// </summary>
        public void InitValues()
        {

            // The level defaults to the current ground top on the applied side for this phase. If
            // no ground is defined there, the empty value created by the constructor is kept.
            Data tmpDataLocal;
            // NiveauExcavation           
             tmpDataLocal = ParentPhase.ParentPhasage.ParentDonneesProjet.GetNiveauSolToit(CoteApplication, ParentPhase.NumeroPhase, true, true);
             if (!DataHelper.IsNullOrVoid(tmpDataLocal))
             {
                 NiveauExcavation.CopyFrom(tmpDataLocal);
             }
        }

        /// <summary>
        /// Permet de faire un transpose de toutes les cotes contenues dans cet objet
        /// </summary>
        /// <param name="refValue"></param>
        public override void Transpose(double refValue)
        {
            // Only elevations are shifted; the overload and water level are not transposed here.
            NiveauExcavation.Transpose(refValue);
            optionTalusRisberme.Transpose(refValue);
        }
        /// <summary>
        /// Renvoie l'état de vérification de l'action dérivée
        /// si la phase est la phase 0, vérifie que la cote de l'excavation est bien la meme sur les deux cotes de parois            
        /// </summary>
        /// <returns></returns>
        public bool CheckInitial()
        {
            bool checkResult = true;
            // Pour la phase = 0 il ne faut pas l'excavation doit etre de niveau sur les deux parois 
            if (ParentPhase.NumeroPhase == 0)
            {
              // In phase 0 the ground level against the wall must match on both sides. The
              // comparison is an exact equality of doubles, so values that differ only by rounding
              // fail.
              Data hj =   ParentPhase.ParentPhasage.ParentDonneesProjet.GetNiveauSolDroitEcran(CoteApplication, ParentPhase.NumeroPhase, true, true);
              EnumCoteParoi coteOpp = (CoteApplication == EnumCoteParoi.Gauche) ? EnumCoteParoi.Droite : EnumCoteParoi.Gauche;

              Data hjOpp = ParentPhase.ParentPhasage.ParentDonneesProjet.GetNiveauSolDroitEcran(coteOpp, ParentPhase.NumeroPhase, true, true);
              
              checkResult = (hj.Value == hjOpp.Value) ? true : false;
            }
            return checkResult;
        }
        /// <summary>
        /// Checks the validity of data contained in PropertyMembers_.
        /// This function is automatically called by Check method.
        /// </summary>
        /// <returns>true if data are valid</returns>

        public override bool CheckIntegrity()
        {
            ErrorMessages.Clear();

            Data tmpNiveauExcavData;
            tmpNiveauExcavData = DataHelper.CheckDataFormat(NiveauExcavation, ErrorMessages);
            if (!DataHelper.IsNullOrVoid(tmpNiveauExcavData))
            {
                NiveauExcavation.CopyFrom(tmpNiveauExcavData);
                // The comparison uses the ground top of the previous phase (NumeroPhase - 1),
                // because an excavation may only go down from what already exists. For example,
                // ground at 10.0 in phase 1 lets phase 2 dig to 10.0 or below, but not to 10.5.
                Data tmpNiveauSolToit = ParentPhase.ParentPhasage.ParentDonneesProjet.GetNiveauSolToit(CoteApplication, ParentPhase.NumeroPhase - 1, true, true);
                if (!DataHelper.IsNullOrVoid(tmpNiveauSolToit))
                {
                    if (!(Project.Point1EstEnDessousOuMemeNiveauQuePoint2(tmpNiveauExcavData, tmpNiveauSolToit)))
                    {
                        AddError(NiveauExcavation, "ExcavationEauPanel.ZhSupNiveauSol");
                    }
                }
                else
                {
                    AddError(NiveauExcavation, "ExcavationEauPanel.AucunSolDefini");
                }

                Data tmpNiveauPiedEcran = ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.GetNiveauPiedEcran();
                // A missing wall toe is reported with the same error as an excavation below the
                // toe, so a level can never be accepted without a toe to compare against.
                if (DataHelper.IsNullOrVoid(tmpNiveauPiedEcran) || Project.Point1EstEnDessousDePoint2(tmpNiveauExcavData, tmpNiveauPiedEcran))
                {
                    AddError(NiveauExcavation, "ExcavationEauPanel.ZhInfEcran");
                }

            }



            // Only one excavation or backfill is allowed per side and phase; this action is passed
            // in so that it does not count itself.
            if (ParentPhase.ExisteAction(EnumActions.Remblaiement, CoteApplication, this) ||
               (ParentPhase.ExisteAction(EnumActions.ExcavationEau, CoteApplication, this)))
            {
                AddError(null, "CommonErrors.CoteApplicationNonDisponible");
            }
            // Deserialized objects may have no option, so one is created here before it is
            // checked.
            if (optionTalusRisberme == null)
            {
                optionTalusRisberme = new OptionTalusRisberme();
            }
            optionTalusRisberme.CheckIntegrity(this);
            if (optionTalusRisberme.HasError)
            { 
                ErrorMessages.AddRange(optionTalusRisberme.ErrorMessages); 
            }
            if (optionTalusRisberme.IsActif)
            {
                // The warning is only computed while the slope option is active, and it is cleared
                // in every other case, so no stale text from a previous check is kept.
                List<Soil> listSoilFrict = this.GetSoilWithFrictionAngleProblem();
                if (listSoilFrict.Count >0) 
                {                    
                    // The warning lists the slope angle β and then each layer with its friction
                    // angle φ, one per line.
                    this.SoilWarning = Project.Localizer["ExcavationEauPanel.WarningBank", LocalizedGroup.Erreurs]
                    + "\nβ=" + this.optionTalusRisberme.Angle.DisplayValueAndUnit + ">"
                    + string.Join(", ", listSoilFrict.Select(n => "\n - \"" + n.Nom + "\": φ=" + n.AngleFrottement.DisplayValueAndUnit).ToArray());
                    this.SoilWarningVisible = true;
                }
                else
                {                    
                    this.SoilWarning = string.Empty;
                    this.SoilWarningVisible = false;
                }
            }
            else
            {                
                this.SoilWarning = string.Empty;
                this.SoilWarningVisible = false;
            } 
            return !(HasError);
        }
        /// <summary>
        /// Flag to set to true to display warning about soil with invalid friction angle value
        /// </summary>
        [XmlIgnore]
        public bool SoilWarningVisible { get; set; }
        /// <summary>
        /// Warning text to display, can be not initialized.
        /// </summary>
        [XmlIgnore]
        public string SoilWarning { get; set; }
        /// <summary>
        /// Method to search for soil layers with warning on friction angle
        /// </summary>
        /// <returns></returns>
        private List<Soil> GetSoilWithFrictionAngleProblem() 
        {
            // A layer is flagged when its top lies above the slope base, it has zero cohesion, and
            // its friction angle is smaller than the slope angle. For example, β=35° flags a sand
            // with c=0 and φ=30°.
            return this.ParentPhase.ParentPhasage.ParentDonneesProjet.GetGeometrieSol(CoteApplication, ParentPhase.NumeroPhase, true, true)
                .Where(soil => Project.Point1EstAuDessusDePoint2(soil.NiveauToitCouche, this.optionTalusRisberme.zBase)
                        && soil.Cohesion.Value == 0.0
                        && soil.AngleFrottement.Value < this.optionTalusRisberme.Angle.Value).ToList();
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
                                         Project.Localizer[string.Format("KreaPrintSynthPhas.ActionExcavationEau.{0}", CoteApplication.ToString()), KReaBusinessLibrary.Localization.LocalizedGroup.Controls]); // intérieur/extérieur);
            stringList.Add(s);

            s = string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NiveauExcavation", GetType().Name.ToString()), LocalizedGroup.Controls], NiveauExcavation.DisplayUnitAndValue);
            stringList.Add(s);
            if (this.optionTalusRisberme.IsActif)
            {
                stringList.AddRange(this.optionTalusRisberme.GetStringToPrint());
            }
            return stringList;
        }

        /// <summary>
        /// méthode permettant d'initaliser l'action dérivée à partir d'une ligne de fichier type kx2014
        /// </summary>
        /// <param name="oLine"></param>
        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            // In the imported line, parameter 1 gives the side: "INTERIEUR" maps to the left side,
            // and every other value maps to the right side.
            if (oLine.Parametres(1) == "INTERIEUR")
            {
                CoteApplication = EnumCoteParoi.Gauche;
            }
            else
            {
                CoteApplication = EnumCoteParoi.Droite;
            }

            // Only the level is read from the line; the slope option keeps the values set by the
            // constructor.
            NiveauExcavation.Value = oLine.ParametreValueConverted(2, EnumDataType.DistanceCote);
        }
        /// <summary>
        /// méthode permettant de renvoyer le nom de l'action dérivée localisée
        /// </summary>
        /// <returns></returns>
        public override string GetLocalizedActionName()
        {
            return Project.Localizer["EnumComboActionsTravaux.ExcavationEau", Localization.LocalizedGroup.Enumerations];
        }
    }
}
