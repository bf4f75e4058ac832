/*
 * Keeps a phase's settings for how MEL coefficients are computed, plus a list of per-soil
 * coefficient entries built from the project's soils on the left and right of the wall. Update
 * fetches the current phase's soils for each side through the ParentPhase chain and matches them
 * to existing entries by soil identifier and side. Matched entries keep any non-void values
 * already set, unmatched soils get new entries, and entries no longer matched are removed. Reading
 * CoefficientsMELSoilData renumbers the entries first. CheckIntegrity, the print methods and the
 * file import all work on this same list.
 */
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.DonneesInitiales;
using KReaBusinessLibrary.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using KReaBusinessLibrary;

namespace KReaBusinessLibrary.Actions
{
    public class ActionCoefficientMEL : KReaAction
    {
        #region Enumerations
        /// <summary>
        /// Calculation method choice; only MethodeD makes MethodeFicheD matter, both in
        /// CheckIntegrity and in GetStringToPrint.
        /// </summary>
        public enum EnumCalculMEL
        {
            MethodeF,
            MethodeD,
        }
        /// <summary>
        /// How the base level is chosen under MethodeD; only NiveauPersonnalise causes
        /// NiveauBaseFiche to be validated and printed.
        /// </summary>
        public enum EnumMethodeFicheD
        {
            PiedEcran,
            NiveauZcPlusSecurite,
            NiveauPersonnalise,
        }
        #endregion

        /// <summary>
        /// Side used by the constructor and by InverseAction when a manually chosen Droite side is
        /// mirrored.
        /// </summary>
        public const EnumCoteParoi CoteParoiDefaultValue = EnumCoteParoi.Gauche;

        /// <summary>
        /// Backing list; NumerotationCoefficients, GetStringSubToPrint and
        /// InitFromDataLineDescriptor read it directly and skip the getter's renumbering. The
        /// parameterless constructor leaves it null until the setter assigns it.
        /// </summary>
        List<CoefficientMELSoilData> _coefficientsMelSoilData;

        #region Membres de KReaAction
        [XmlIgnore]
        public override int NumeroAction
        {
            get { return GetNumeroActionInPhasage<ActionCoefficientMEL>(); }
        }
        #endregion

        #region Constructeurs

        /// <summary>
        /// Leaves every property at its default, including a null coefficient list; XmlSerializer
        /// needs a parameterless constructor.
        /// </summary>
        public ActionCoefficientMEL()
        {
        }

        /// <summary>
        /// Defaults: automatic side and angle correction, automatic method (MethodeD with
        /// PiedEcran), left side, zero over-excavation on both sides, and a base level created with
        /// no value.
        /// </summary>
        public ActionCoefficientMEL(Phase parentPhase)
        {
            this.ParentPhase = parentPhase;
            this.TypeAction = EnumActions.CoefficientMEL;
            this.SelectionAutoCoteButee = true;
            this.AutoCorrectionAngleContreButee = true;
            this.MethodeAutomatique = true;
            this.CoteButee = ActionCoefficientMEL.CoteParoiDefaultValue;
            this.CalculMEL = EnumCalculMEL.MethodeD;
            this.MethodeFicheD = EnumMethodeFicheD.PiedEcran;
            this.NiveauBaseFiche = new Data("zBase", EnumDataType.DistanceCote, false);
            this.SurExcavationDroite = new Data("δa,d", 0, EnumDataType.DistanceCote, false);
            this.SurExcavationGauche = new Data("δa,g", 0, EnumDataType.DistanceCote, false);
            this._coefficientsMelSoilData = new List<CoefficientMELSoilData>();
        }
        #endregion Constructeurs
        public bool SelectionAutoCoteButee { get; set; }

        public KReaAction.EnumCoteParoi CoteButee { get; set; }

        public EnumCalculMEL CalculMEL { get; set; }

        public EnumMethodeFicheD MethodeFicheD { get; set; }

        public Data NiveauBaseFiche { get; set; }

        public Data SurExcavationDroite { get; set; }

        public Data SurExcavationGauche { get; set; }

        public bool AutoCorrectionAngleContreButee { get; set; }

        public bool MethodeAutomatique { get; set; }

        public List<CoefficientMELSoilData> CoefficientsMELSoilData
        {
            get 
            {
                // Each read rewrites NumeroSol from 1 in list order, so after a Sort or removal
                // the numbers follow the new order on the next read.
                NumerotationCoefficients();
                return _coefficientsMelSoilData;
            }
            set
            {
                this._coefficientsMelSoilData = value;
            }
        }

        #region Membres de KReaAction

        /// <summary>
        /// Only the base level is shifted by refValue; the over-excavation values are left
        /// unchanged.
        /// </summary>
        public override void Transpose(double refValue)
        {
            this.NiveauBaseFiche.Transpose(refValue);
        }

        public override void InverseAction()
        {
            // Mirroring the wall swaps the left and right over-excavation values, then flips the
            // abutment side.
            base.InverseAction();
            double sauvegardeExcavation;
            sauvegardeExcavation = SurExcavationGauche.Value;
            SurExcavationGauche.Value = SurExcavationDroite.Value;
            SurExcavationDroite.Value = sauvegardeExcavation;
            // A side chosen automatically is left alone; only a manual choice is mirrored. Gauche
            // becomes Droite, Droite becomes the default, and any other value is kept.
            if (!this.SelectionAutoCoteButee)
            {
                switch (this.CoteButee)
                {
                    case EnumCoteParoi.Gauche:
                        this.CoteButee = EnumCoteParoi.Droite;
                        break;
                    case EnumCoteParoi.Droite:
                        this.CoteButee = ActionCoefficientMEL.CoteParoiDefaultValue;
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Global initialisation of the action
        /// </summary>
        public void GlobalInit()
        {
            // Clearing first means Update creates every entry anew, so all six values are copied
            // fresh from the project soils. Values entered earlier are discarded, because Update
            // preserves them only on existing entries.
            CoefficientsMELSoilData.Clear();
            Update();
        }

        public void Update()
        {
            var list = GetNewListFromBothside();
            // The sort runs after the reconciliation, so the new order is numbered on the next
            // read of CoefficientsMELSoilData.
            Update(list);
            CoefficientsMELSoilData.Sort(CoefficientMELSoilData.CompareForActionPanel);
        }

        /// <summary>
        /// Gets the new list from both side soils from project in current phase
        /// </summary>
        /// <returns></returns>
        private List<Tuple<Soil, EnumCoteParoi>> GetNewListFromBothside()
        {
            // Soils of each side as the project reports them for this phase number; the same soil
            // can appear in both lists.
            List<Soil> listLeft = this.ParentPhase.ParentPhasage.ParentDonneesProjet.GetListeSols(EnumCoteParoi.Gauche, ParentPhase.NumeroPhase, true, true, true);
            List<Soil> listRight = this.ParentPhase.ParentPhasage.ParentDonneesProjet.GetListeSols(EnumCoteParoi.Droite, ParentPhase.NumeroPhase, true, true, true);
            // Left soils come first, then right soils, each tagged with its side. For example,
            // soil A on the left and soil B on both sides give (A,Gauche), (B,Gauche), (B,Droite).
            List<Tuple<Soil, EnumCoteParoi>> newListFromBothSide = listLeft.Select(iSol => new Tuple<Soil, EnumCoteParoi>(iSol, EnumCoteParoi.Gauche)).ToList();
            newListFromBothSide.AddRange(listRight.Select(iSol => new Tuple<Soil, EnumCoteParoi>(iSol, EnumCoteParoi.Droite)).ToList());
            return newListFromBothSide;
        }

        /// <summary>
        /// Update soils from project according thrust side
        /// </summary>
        /// <param name="newList"></param>
        private void Update(List<Tuple<Soil, EnumCoteParoi>> newList)
        {
            // Every entry is unflagged first. AddOrUpdateCoeffFromSoil flags each entry it
            // touches, and RemoveNotUpdatedSoils then drops those still unflagged.
            SetUpdatedFromProjectSoils(false);
            foreach (var coupleSolCote in newList)
            {
                List<CoefficientMELSoilData> existingCoefficientSoilList = CoefficientsMELSoilData.Where(sol => sol.SolModifie.Identifiant == coupleSolCote.Item1.Identifiant).ToList();
                // For a both-sides pair, one existing entry with the soil's identifier is reused.
                // RemoveRange trims only the local copy made by ToList, so the extra entries stay
                // in the main list unflagged and are dropped by RemoveNotUpdatedSoils.
                if (coupleSolCote.Item2 == EnumCoteParoi.GaucheEtDroite)
                {
                    if (existingCoefficientSoilList.Count >= 1)
                    {
                        existingCoefficientSoilList.RemoveRange(1, existingCoefficientSoilList.Count - 1);
                        AddOrUpdateCoeffFromSoil(existingCoefficientSoilList[0], coupleSolCote.Item1, coupleSolCote.Item2);
                    }
                    else
                    {
                        AddOrUpdateCoeffFromSoil(null, coupleSolCote.Item1, coupleSolCote.Item2);
                    }
                }
                else
                {
                    // For a single-side pair, an existing both-sides entry for that soil is
                    // preferred and becomes one-sided, because its CoteApplication is overwritten.
                    // Example: entry (soil 3, GaucheEtDroite) with new pairs (3,Gauche) and
                    // (3,Droite). The first pair reuses the entry as Gauche; the second finds
                    // neither a both-sides nor a Droite entry, so a new one is created.
                    CoefficientMELSoilData coefficientSoil = CoefficientsMELSoilData.FindFirst(n => n.SolModifie.Identifiant == coupleSolCote.Item1.Identifiant && n.CoteApplication == EnumCoteParoi.GaucheEtDroite);
                    if (coefficientSoil != null)
                    {
                        AddOrUpdateCoeffFromSoil(coefficientSoil, coupleSolCote.Item1, coupleSolCote.Item2);
                    }
                    else
                    {
                        // A null result here makes AddOrUpdateCoeffFromSoil create and append a
                        // new entry.
                        coefficientSoil = CoefficientsMELSoilData.FindFirst(n => n.SolModifie.Identifiant == coupleSolCote.Item1.Identifiant && n.CoteApplication == coupleSolCote.Item2);
                        AddOrUpdateCoeffFromSoil(coefficientSoil, coupleSolCote.Item1, coupleSolCote.Item2);
                    }
                }
            }
            RemoveNotUpdatedSoils();
        }

        /// <summary>
        /// Add or update CoeffMELSoil from project soil according side to insert
        /// </summary>
        private void AddOrUpdateCoeffFromSoil(CoefficientMELSoilData existingCoeff, Soil projectSoil, EnumCoteParoi coteParoi)
        {
            // A new entry copies all six values from the project soil. An existing entry only
            // fills the values that are void, so values set on the entry survive an Update.
            if (existingCoeff == null)
            {
                existingCoeff = new CoefficientMELSoilData();
                existingCoeff.CoefficientPousseePassiveHorizontale.CopyFrom(projectSoil.CoefficientPousseePassiveHorizontale);
                existingCoeff.CoefficientButeeAppliqueCohesion.CopyFrom(projectSoil.CoefficientButeeAppliqueCohesion);
                existingCoeff.ObliquiteContrainteButee.CopyFrom(projectSoil.ObliquiteContrainteButee);
                existingCoeff.AngleFrottement.CopyFrom(projectSoil.AngleFrottement);
                existingCoeff.Cohesion.CopyFrom(projectSoil.Cohesion);
                existingCoeff.IncrementCohesion.CopyFrom(projectSoil.IncrementCohesion);
                CoefficientsMELSoilData.Add(existingCoeff);
            }
            else
            {
                if (existingCoeff.CoefficientPousseePassiveHorizontale.IsVoid)
                {
                    existingCoeff.CoefficientPousseePassiveHorizontale.CopyFrom(projectSoil.CoefficientPousseePassiveHorizontale);
                }
                if (existingCoeff.CoefficientButeeAppliqueCohesion.IsVoid)
                {
                    existingCoeff.CoefficientButeeAppliqueCohesion.CopyFrom(projectSoil.CoefficientButeeAppliqueCohesion);
                }
                if (existingCoeff.ObliquiteContrainteButee.IsVoid)
                {
                    existingCoeff.ObliquiteContrainteButee.CopyFrom(projectSoil.ObliquiteContrainteButee);
                }
                if (existingCoeff.AngleFrottement.IsVoid)
                {
                    existingCoeff.AngleFrottement.CopyFrom(projectSoil.AngleFrottement);
                }
                if (existingCoeff.Cohesion.IsVoid)
                {
                    existingCoeff.Cohesion.CopyFrom(projectSoil.Cohesion);
                }
                if (existingCoeff.IncrementCohesion.IsVoid)
                {
                    existingCoeff.IncrementCohesion.CopyFrom(projectSoil.IncrementCohesion);
                }
            }
            // The soil reference, side and updated flag are refreshed on both paths, including for
            // entries reused from another side.
            existingCoeff.SolModifie = projectSoil;
            existingCoeff.CoteApplication = coteParoi;
            existingCoeff.IsUpdatedFromProjectSoils = true;
        }

        /// <summary>
        /// Numbering the coefficients
        /// </summary>
        private void NumerotationCoefficients()
        {
            // Guards the null list left by the parameterless constructor.
            if (this._coefficientsMelSoilData != null)
            {
                int numero = 1;
                foreach (CoefficientMELSoilData coefficientSol in this._coefficientsMelSoilData)
                {
                    coefficientSol.NumeroSol = numero;
                    numero++;
                }
            }
        }

        /// <summary>
        /// Vérifie l'intégrité de toutes les infos de l'action et balance un message d'erreur dans la liste si erreur
        /// </summary>
        /// <returns></returns>
        public override bool CheckIntegrity()
        {
            // Messages are rebuilt on every check, so errors fixed since the last call disappear.
            ErrorMessages.Clear();
            // Missing Data objects are recreated with their constructor defaults, so the format
            // checks below never receive null.
            if (NiveauBaseFiche == null)
            {
                NiveauBaseFiche = new Data("zBase", EnumDataType.DistanceCote, false);
            }
            if (SurExcavationDroite == null)
            {
                SurExcavationDroite = new Data("δa,d", 0, EnumDataType.DistanceCote, false);
            }
            if (SurExcavationGauche == null)
            {
                SurExcavationGauche = new Data("δa,g", 0, EnumDataType.DistanceCote, false);
            }
            // CheckDataFormat returns a validated copy and may add format errors to ErrorMessages.
            // The copy is written back only when it is neither null nor void. A negative value
            // adds an error but is still stored.
            Data dataValidateExcavationGauche = DataHelper.CheckDataFormat(SurExcavationGauche, ErrorMessages);
            Data dataValidateExcavationDroite = DataHelper.CheckDataFormat(SurExcavationDroite, ErrorMessages);
            if (!DataHelper.IsNullOrVoid(dataValidateExcavationGauche))
            {
                SurExcavationGauche.CopyFrom(dataValidateExcavationGauche);
                if (dataValidateExcavationGauche.Value < 0)
                {
                    AddError(SurExcavationGauche, "AssistantCoefReactionForm.DataSuperieurZero");
                }
            }
            if (!DataHelper.IsNullOrVoid(dataValidateExcavationDroite))
            {
                SurExcavationDroite.CopyFrom(dataValidateExcavationDroite);
                if (dataValidateExcavationDroite.Value < 0)
                {
                    AddError(SurExcavationDroite, "AssistantCoefReactionForm.DataSuperieurZero");
                }
            }
            // Automatic mode overwrites the user's choice before the base-level check below, so
            // with MethodeAutomatique set NiveauBaseFiche is never validated.
            if (this.MethodeAutomatique)
            {
                this.CalculMEL = EnumCalculMEL.MethodeD;
                this.MethodeFicheD = EnumMethodeFicheD.PiedEcran;
            }
            // Reading through the property renumbers the entries; each entry validates itself, and
            // its messages are merged into this action's list.
            foreach (CoefficientMELSoilData iCoefficient in this.CoefficientsMELSoilData)
            {
                iCoefficient.CheckIntegrity();
                ErrorMessages.AddRange(iCoefficient.ErrorMessages);
            }
            // A custom base level must pass the format check and lie on the screen at this phase
            // number; otherwise a HorsEcran error is added.
            if (this.CalculMEL == EnumCalculMEL.MethodeD && this.MethodeFicheD == EnumMethodeFicheD.NiveauPersonnalise)
            {
                Data dataValidateZB = DataHelper.CheckDataFormat(NiveauBaseFiche, ErrorMessages);
                if (!DataHelper.IsNullOrVoid(dataValidateZB))
                {
                    NiveauBaseFiche.CopyFrom(dataValidateZB);
                    if (!this.ParentPhase.ParentPhasage.ParentDonneesProjet.IsCoteOnEcran(dataValidateZB, this.ParentPhase.NumeroPhase))
                    {
                        AddError(NiveauBaseFiche, "CommonErrors.HorsEcran");
                    }
                }
            }
            // The result is the negation of the base class HasError after all checks above have
            // run.
            return !this.HasError;
        }

        #region Print

        /// <summary>
        /// Builds the synthesis lines from localized keys prefixed with the class name, such as
        /// KreaPrintSynthPhas.ActionCoefficientMEL.SurExcavation. Lines come in this order: title,
        /// over-excavation heading, a left/right values line, method details, abutment side, then
        /// correction mode.
        /// </summary>
        public override List<string> GetStringToPrint(bool forElu)
        {
            List<string> retour = new List<string>();
            retour.Add(Project.Localizer[String.Format("KreaPrintSynthPhas.{0}", this.GetType().Name.ToString()), LocalizedGroup.Controls]);
            retour.Add(Project.Localizer[String.Format("KreaPrintSynthPhas.{0}", this.GetType().Name.ToString() + ".SurExcavation"), LocalizedGroup.Controls]);
            retour.Add(String.Format("\t{0} {1}\t{2} {3}",
                Project.Localizer[String.Format("KreaPrintSynthPhas.{0}", this.GetType().Name.ToString() + ".SurExcavationGauche"), LocalizedGroup.Controls],
                this.SurExcavationGauche.DisplayUnitAndValue,
                Project.Localizer[String.Format("KreaPrintSynthPhas.{0}", this.GetType().Name.ToString() + ".SurExcavationDroite"), LocalizedGroup.Controls],
                this.SurExcavationDroite.DisplayUnitAndValue));
            // In automatic mode a single line replaces the method, base-choice and base-level
            // lines.
            if (this.MethodeAutomatique)
            {
                retour.Add(
                    Project.Localizer[String.Format("KreaPrintSynthPhas.{0}", this.GetType().Name.ToString() + ".MethodeAutomatique"), LocalizedGroup.Controls]);
            }
            else
            {
                retour.Add(
                    String.Format(Project.Localizer[String.Format("KreaPrintSynthPhas.{0}", this.GetType().Name.ToString() + ".Methode"), LocalizedGroup.Controls], this.CalculMEL.LocalizedString()));
                if (this.CalculMEL == EnumCalculMEL.MethodeD)
                {
                    retour.Add(
                        String.Format(Project.Localizer[String.Format("KreaPrintSynthPhas.{0}", this.GetType().Name.ToString() + ".BaseFiche"), LocalizedGroup.Controls], this.MethodeFicheD.LocalizedString()));
                    if (this.MethodeFicheD == EnumMethodeFicheD.NiveauPersonnalise)
                    {
                        retour.Add(
                            String.Format("\t{0} {1}",
                            Project.Localizer[String.Format("KreaPrintSynthPhas.{0}", this.GetType().Name.ToString() + ".NiveauBaseFiche"), LocalizedGroup.Controls],
                            this.NiveauBaseFiche.DisplayUnitAndValue));
                    }
                }
            }
            if (this.SelectionAutoCoteButee)
            {
                retour.Add(
                    String.Format("{0}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}", this.GetType().Name.ToString() + ".SelectionAutoCoteButee"), LocalizedGroup.Controls]));
            }
            else
            {
                // The key ends with the enum value name, for example ...SelectionCoteButee.Droite,
                // so each side has its own localized text.
                retour.Add(
                    String.Format("{0}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}", this.GetType().Name.ToString() + ".SelectionCoteButee." + this.CoteButee), LocalizedGroup.Controls]));
            }
            if (this.AutoCorrectionAngleContreButee)
            {
                retour.Add(
                    String.Format("{0}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}", this.GetType().Name.ToString() + ".CorrectionAuto"), LocalizedGroup.Controls]));
            }
            else
            {
                retour.Add(
                    String.Format("{0}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}", this.GetType().Name.ToString() + ".CorrectionManuelle"), LocalizedGroup.Controls]));
            }
            return retour;
        }
        /// <summary>
        /// Per-soil lines are printed only under manual angle correction; each soil's strings are
        /// joined with tabs and indented. Under automatic correction the output is a single line
        /// break.
        /// </summary>
        public List<string> GetStringSubToPrint(bool inline)
        {
            List<string> retour = new List<string>();
            if (!this.AutoCorrectionAngleContreButee)
            {
                foreach (CoefficientMELSoilData cSol in this._coefficientsMelSoilData)
                {
                    string unitAndTitle = cSol.GetStringToPrint(inline).Aggregate<string>((s0, s1) => s0 + "\t" + s1);
                    retour.Add(String.Format("\t{0}", unitAndTitle));
                }
                if (retour.Count > 0)
                {
                    // A line break is appended to the last soil line to separate this block from
                    // what follows.
                    retour[retour.Count - 1] = retour[retour.Count - 1] + "\r\n";
                }
            }
            else
            {
                retour.Add("\r\n");
            }
            return retour;
        }
        #endregion

        #region Init From File
        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            // An empty list is filled from the project soils first, so the file values below have
            // entries to land on.
            if (_coefficientsMelSoilData.Count == 0)
            {
                this.GlobalInit();
            }
            // The line applies only when its field 1 equals this phase's number.
            if (oLine.ParametreValueConverted(1, EnumDataType.Entier) == ParentPhase.NumeroPhase)
            {
                // The count of Remblaiement actions in this phase shifts the file's 1-based soil
                // index (field 2) into list order. Example: 5 entries and 2 such actions; file
                // indexes 0 to 2 become 2 to 4, while 3 and 4 become 0 and 1.
                int deltaSolRemb = ParentPhase.ParentPhasage.GetAllActionsOfType(EnumActions.Remblaiement, ParentPhase.NumeroPhase).Count;
                int numeroSol = Convert.ToInt32(oLine.ParametreValueConverted(2, EnumDataType.Entier)) - 1;
                if (numeroSol < _coefficientsMelSoilData.Count)
                {
                    if (deltaSolRemb > 0)
                    {
                        if (numeroSol < _coefficientsMelSoilData.Count - deltaSolRemb)
                        {
                            numeroSol = deltaSolRemb + numeroSol;
                        }
                        else
                        {
                            numeroSol -= _coefficientsMelSoilData.Count - deltaSolRemb;
                        }
                    }
                    // Fields 3, 5 and 7 overwrite the entry's obliquity, horizontal passive
                    // coefficient and cohesion coefficient; the other values keep what GlobalInit
                    // copied.
                    _coefficientsMelSoilData[numeroSol].ObliquiteContrainteButee.Value = oLine.ParametreValueConverted(3, EnumDataType.SansUnite);
                    _coefficientsMelSoilData[numeroSol].CoefficientPousseePassiveHorizontale.Value = oLine.ParametreValueConverted(5, EnumDataType.SansUnite);
                    _coefficientsMelSoilData[numeroSol].CoefficientButeeAppliqueCohesion.Value = oLine.ParametreValueConverted(7, EnumDataType.SansUnite);
                }
            }
        }
        #endregion

        public override string GetLocalizedActionName()
        {
            // The name comes from the Enumerations localization group rather than from the class
            // name.
            return Project.Localizer["EnumComboActionsDivers.CoefficientMEL", LocalizedGroup.Enumerations];
        }

        /// <summary>
        /// Sets the same flag on every entry; Update uses it with false to start its
        /// reconciliation.
        /// </summary>
        private void SetUpdatedFromProjectSoils(bool isUpdated)
        {
            foreach (var item in this.CoefficientsMELSoilData)
            {
                item.IsUpdatedFromProjectSoils = isUpdated;
            }
        }

        private void RemoveNotUpdatedSoils()
        {
            // Iterating backwards keeps indexes of entries not yet visited valid while entries are
            // removed.
            for (int i = this.CoefficientsMELSoilData.Count - 1; i >= 0; i--)
            {
                if (!this.CoefficientsMELSoilData[i].IsUpdatedFromProjectSoils)
                {
                    this.CoefficientsMELSoilData.Remove(this.CoefficientsMELSoilData[i]);
                }
            }
        }
    }
}
