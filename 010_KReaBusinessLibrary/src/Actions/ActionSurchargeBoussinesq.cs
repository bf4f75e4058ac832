/*
 * Models a strip surcharge computed with Boussinesq. It can be activated, modified or deactivated
 * across phases, and is defined by level z, distance x, width L, pressure q and a correction
 * factor αe. The phase constructor creates the Data members and sets z to the top soil level on
 * the default left side. CheckIntegrity branches on the activation type. Activer validates z
 * between the wall toe and the ground, requires x and L above zero and checks αe. Modifier copies
 * the geometry from its target and validates only q. Any type other than Activer must point to an
 * action still active at this phase. InitFromDataLineDescriptor fills the values from a positional
 * parameter line.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using KReaBusinessLibrary.CasDeCharges;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.DonneesInitiales;
using KReaBusinessLibrary.Localization;

namespace KReaBusinessLibrary.Actions
{
    public class ActionSurchargeBoussinesq : ActionDesactivableCombinable, IActionSurcharge
    {
        #region public properties
        /// <summary>
        /// Level z; Transpose moves only this value.
        /// </summary>
        public Data NiveauApplication { get; set; }

        public Data DistanceEcran { get; set; }

        /// <summary>
        /// Width L; must be above zero when activating.
        /// </summary>
        public Data LargeurApplication { get; set; }

        public Data ValeurSurcharge { get; set; }

        public Data ParametreCorrecteur { get; set; }

        /// <summary>
        /// Printed only when GetStringToPrint is called with forElu.
        /// </summary>
        public EnumNatureChargePermanenteVariable NatureSurcharge { get; set; }

        /// <summary>
        /// Not read from a parameter line; copied from the target when modifying.
        /// </summary>
        public EnumNatureBoussinesq NatureBoussinesq { get; set; }

        /// <summary>
        /// Not serialized. An activating action is numbered among ActionSurchargeBoussinesq
        /// actions; a deactivation or modification reuses its target's number, or 0 when it has no
        /// target.
        /// </summary>
        [XmlIgnore]
        public override int NumeroAction
        {
            get
            {
                if (this.TypeActivation == EnumActiverDesactiver.Activer)
                    return GetNumeroActionInPhasage<ActionSurchargeBoussinesq>();
                else if (this.ActionCible != null)
                    return this.ActionCible.NumeroAction;
                else
                    return 0;
            }
        }
        #endregion

        #region constructors
        /// <summary>
        /// Leaves every Data member null; CheckIntegrity calls InitDataMembers before using them.
        /// </summary>
        public ActionSurchargeBoussinesq()
            : base()
        {
        }

        public ActionSurchargeBoussinesq(Phase parentPhase)
            : base()
        {
            //ctor called from grid add new row
            ParentPhase = parentPhase;

            TypeAction = EnumActions.SurchargeBoussinesq;
            TypeActivation = EnumActiverDesactiver.Activer;
            // Left is the default side, so InitValues reads the left-side soil level.
            CoteApplication = EnumCoteParoi.Gauche;
            NatureSurcharge = KReaAction.EnumNatureChargePermanenteVariable.Permanente;

            // Must run before InitValues, which copies into NiveauApplication.
            InitDataMembers();
            InitValues();
        }

        /// <summary>
        /// Each member is passed in with its symbol and data type; the same call runs in the
        /// constructor and at the start of CheckIntegrity.
        /// </summary>
        void InitDataMembers()
        {
            NiveauApplication = DataHelper.GetInitializedData(NiveauApplication, "z", EnumDataType.DistanceCote, false);
            DistanceEcran = DataHelper.GetInitializedData(DistanceEcran, "x", EnumDataType.DistanceCote, false);
            LargeurApplication = DataHelper.GetInitializedData(LargeurApplication, "L", EnumDataType.DistanceCote, false);
            ValeurSurcharge = DataHelper.GetInitializedData(ValeurSurcharge, "q", EnumDataType.Pression, true);
            ParametreCorrecteur = DataHelper.GetInitializedData(ParametreCorrecteur, "αe", EnumDataType.SansUnite, false);
        }
        #endregion

        #region public methods

        /// <summary>
        /// Only the level moves with refValue; x, L, q and αe stay as they are.
        /// </summary>
        public override void Transpose(double refValue)
        {
            this.NiveauApplication.Transpose(refValue);
        }

        /// <summary>
        /// When the project returns a null or void soil level, z keeps its current value.
        /// </summary>
        public void InitValues()
        {
            Data soilLevel = ParentPhase.ParentPhasage.ParentDonneesProjet.GetNiveauSolToit(CoteApplication, ParentPhase.NumeroPhase, true, true, false);
            if (!DataHelper.IsNullOrVoid(soilLevel))
            {
                NiveauApplication.CopyFrom(soilLevel);
            }
        }

        /// <summary>
        /// InitDataMembers runs first so the checks below never meet a null member.
        /// </summary>
        public override bool CheckIntegrity()
        {
            InitDataMembers();
            ErrorMessages.Clear();
            if (TypeActivation == EnumActiverDesactiver.Activer
                || TypeActivation == EnumActiverDesactiver.Modifier)
            {
                // Wall toe level, the lower bound for z.
                Data cotePiedEcran = ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.GetNiveauPiedEcran();

                if (TypeActivation == EnumActiverDesactiver.Activer)
                {
                    Data checkedZParametrePoussee = DataHelper.CheckDataFormat(NiveauApplication, ErrorMessages);
                    Data checkedX = DataHelper.CheckDataFormat(DistanceEcran, ErrorMessages);
                    Data checkedL = DataHelper.CheckDataFormat(LargeurApplication, ErrorMessages);

                    if (!DataHelper.IsNullOrVoid(checkedZParametrePoussee))
                    {
                        NiveauApplication.CopyFrom(checkedZParametrePoussee);
                        // Gives an error when z is not above the wall toe level.
                        if (!Project.Point1EstAuDessusDePoint2(checkedZParametrePoussee, cotePiedEcran))
                            AddError(NiveauApplication, "SurchargeBoussinesqPanel.ZInfCotePiedEcran");

                        // Ground level on the action's side with the last flag set to true, unlike
                        // InitValues. A z above it gives an error, so a valid z lies between toe
                        // and ground.
                        Data groundLevel = ParentPhase.ParentPhasage.ParentDonneesProjet.GetNiveauSolToit(CoteApplication, ParentPhase.NumeroPhase, true, true, true);
                        if (Project.Point1EstAuDessusDePoint2(checkedZParametrePoussee, groundLevel))
                            AddError(NiveauApplication, "SurchargeBoussinesqPanel.ZSupCoucheSol");
                    }

                    if (!DataHelper.IsNullOrVoid(checkedX))
                    {
                        DistanceEcran.CopyFrom(checkedX);
                        // Zero is rejected as well: x = 0 gives XInfZero.
                        if (checkedX.Value <= 0)
                            AddError(DistanceEcran, "SurchargeBoussinesqPanel.XInfZero");
                    }

                    if (!DataHelper.IsNullOrVoid(checkedL))
                    {
                        LargeurApplication.CopyFrom(checkedL);
                        if (checkedL.Value <= 0)
                            AddError(LargeurApplication, "SurchargeBoussinesqPanel.LInfZero");
                    }

                    // The combination check is skipped in phase 0.
                    if (ParentPhase.NumeroPhase > 0 && !Combinaison.checkCombinableFieldsIntegrity(this, ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject))
                        AddError(null, "CommonErrors.AucuneSelectionFamille");

                    if (ParametreCorrecteur == null)
                        ParametreCorrecteur = new Data("αe", EnumDataType.SansUnite, false);

                    // In phase 0 αe is forced to 1 before its format is checked.
                    if (ParentPhase.NumeroPhase == 0)
                        ParametreCorrecteur.Value = 1;

                    Data checkedBlock = DataHelper.CheckDataFormat(ParametreCorrecteur, ErrorMessages);
                    if (!DataHelper.IsNullOrVoid(checkedBlock))
                        ParametreCorrecteur.CopyFrom(checkedBlock);
                }
                else if (ActionCible != null)
                {
                    // Modifier copies αe, x, L, z, side and Boussinesq nature from the target,
                    // which must be an ActionSurchargeBoussinesq. Only q is validated below for
                    // this case.
                    ParametreCorrecteur.CopyFrom(((ActionSurchargeBoussinesq)ActionCible).ParametreCorrecteur);
                    DistanceEcran.CopyFrom(((ActionSurchargeBoussinesq)ActionCible).DistanceEcran);
                    LargeurApplication.CopyFrom(((ActionSurchargeBoussinesq)ActionCible).LargeurApplication);
                    NiveauApplication.CopyFrom(((ActionSurchargeBoussinesq)ActionCible).NiveauApplication);
                    CoteApplication = ((ActionSurchargeBoussinesq)ActionCible).CoteApplication;
                    NatureBoussinesq = ((ActionSurchargeBoussinesq)ActionCible).NatureBoussinesq;
                }

                Data checkedPression = DataHelper.CheckDataFormat(ValeurSurcharge, ErrorMessages);
                if (!DataHelper.IsNullOrVoid(checkedPression))
                    ValeurSurcharge.CopyFrom(checkedPression);
            }

            // Desactiver and Modifier: if the target is no longer among the actions active at this
            // phase it is cleared, and a null target then adds the no-selection error.
            if (TypeActivation != EnumActiverDesactiver.Activer)
            {
                List<KReaAction> desactivables = ParentPhase.ParentPhasage.GetActionsActivesAtPhase(TypeAction, ParentPhase, ParentPhase.ParentPhasage, true, this);
                if (ActionCible != null && !SearchActionInListDesactivableByGuid(desactivables, ActionCible.Identifiant))
                    ActionCible = null;

                if (ActionCible == null)
                    AddError(null, "ButonPanel.AucuneSelection");
            }

            // The result is the negation of HasError after every branch has added its messages.
            return !HasError;
        }

        public override List<string> GetStringToPrint(bool forElu)
        {
            List<string> result = new List<string>();
            switch (TypeActivation)
            {
                case EnumActiverDesactiver.Activer:
                    // Activer prints a header with side and number, then one tab-indented line
                    // each for z, x, L, q and αe.
                    result.Add(string.Format("{0} {1} n°{2}",
                        Project.Localizer[string.Format("KreaPrintSynthPhas.{0}", GetType().Name.ToString()), LocalizedGroup.Controls],
                        Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", GetType().Name.ToString(), CoteApplication), LocalizedGroup.Controls],
                        NumeroAction));

                    result.Add(string.Format("\t{0} {1}",
                        Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NiveauApplication", GetType().Name.ToString()), LocalizedGroup.Controls],
                        NiveauApplication.DisplayUnitAndValue));

                    result.Add(string.Format("\t{0} {1}",
                        Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.DistanceEcran", GetType().Name.ToString()), LocalizedGroup.Controls],
                        DistanceEcran.DisplayUnitAndValue));

                    result.Add(string.Format("\t{0} {1}",
                        Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.LargeurApplication", GetType().Name.ToString()), LocalizedGroup.Controls],
                        LargeurApplication.DisplayUnitAndValue));

                    result.Add(string.Format("\t{0} {1}",
                        Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.ValeurSurcharge", GetType().Name.ToString()), LocalizedGroup.Controls],
                        ValeurSurcharge.DisplayUnitAndValue));

                    result.Add(string.Format("\t{0} {1}",
                        Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.ParametreCorrecteur", GetType().Name.ToString()), LocalizedGroup.Controls],
                        ParametreCorrecteur.DisplayUnitAndValue));

                    if (forElu)
                    {
                        result.Add(string.Format("\t{0} {1}",
                            Project.Localizer[string.Format("KreaPrintSynthPhas.Action.Nature"), LocalizedGroup.Controls],
                            NatureSurcharge.LocalizedString()));
                    }

                    break;
                case EnumActiverDesactiver.Desactiver:
                    // Desactiver and Modifier print the target's number, or 0 without a target.
                    result.Add(string.Format("{0} n°{1}",
                        Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", GetType().Name.ToString(), EnumActiverDesactiver.Desactiver), LocalizedGroup.Controls],
                        NumeroAction));
                    break;
                case EnumActiverDesactiver.Modifier:
                    // Modifier prints the header and only q, the one value it does not copy from
                    // its target.
                    result.Add(string.Format("{0} {1} n°{2}",
                            Project.Localizer[string.Format("KreaPrintSynthPhas.{0}", GetType().Name.ToString()), LocalizedGroup.Controls],
                            Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", GetType().Name.ToString(), CoteApplication), LocalizedGroup.Controls],
                            NumeroAction));

                    result.Add(string.Format("\t{0} {1}",
                        Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.ValeurSurcharge", GetType().Name.ToString()), LocalizedGroup.Controls],
                        ValeurSurcharge.DisplayUnitAndValue));
                    break;
            }

            return result;
        }

        /// <summary>
        /// Parameters are positional from index 2, one further when index 2 holds "SUPERPOSER".
        /// With that word, q is at 3, x at 4, L at 5, z at 6 and the nature flag at 8.
        /// </summary>
        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            int startindex = 2;

            if (oLine.Parametres(startindex) == "SUPERPOSER")
                startindex++;

            NiveauApplication.Value = oLine.ParametreValueConverted(startindex + 3, EnumDataType.DistanceCote);
            DistanceEcran.Value = oLine.ParametreValueConverted(startindex + 1, EnumDataType.DistanceCote);
            // The sign of x gives the side: a negative value means left and is stored as its
            // absolute value, while zero or positive means right.
            if (DistanceEcran.Value < 0)
            {
                CoteApplication = KReaAction.EnumCoteParoi.Gauche;
                DistanceEcran.Value = -DistanceEcran.Value;
            }
            else
            {
                CoteApplication = KReaAction.EnumCoteParoi.Droite;
            }

            LargeurApplication.Value = oLine.ParametreValueConverted(startindex + 2, EnumDataType.DistanceCote);
            ValeurSurcharge.Value = oLine.ParametreValueConverted(startindex, EnumDataType.Pression);
            // A flag of 0 means permanent; any other integer means variable.
            if (System.Convert.ToInt32(oLine.Parametres(startindex + 5)) == 0)
                NatureSurcharge = KReaAction.EnumNatureChargePermanenteVariable.Permanente;
            else
                NatureSurcharge = KReaAction.EnumNatureChargePermanenteVariable.Variable;
        }
        #endregion

        public override string GetLocalizedActionName()
        {
            return Project.Localizer["EnumComboActionsChargementsForcesMoments.SurchargeBoussinesq", LocalizedGroup.Enumerations];
        }

        /// <summary>
        /// Explicit values 0 and 1 keep the stored numbers fixed if members are reordered.
        /// </summary>
        public enum EnumNatureBoussinesq
        {
            Elastic = 0,
            Elastoplastic = 1,
        }
    }
}
