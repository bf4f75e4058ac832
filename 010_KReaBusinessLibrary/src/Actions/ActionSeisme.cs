/*
 * Stores the seismic coefficients of a phase (kv, kh, the XP factor) and one SeismeSoilData entry
 * per soil and wall side. Update asks the project for the soils on the left and right of the wall
 * at this phase and merges the soils that match on both sides into one key. It then reconciles the
 * stored entries: every entry is unmarked, each soil reuses or creates an entry and marks it,
 * unmarked entries are dropped, and the list is sorted. Each read of SeismeSoilsData renumbers the
 * entries from 1. CheckIntegrity validates the coefficients and then gathers each soil entry's own
 * errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using KReaBusinessLibrary.CasDeCharges;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.DonneesInitiales;
using KReaBusinessLibrary.Localization;

namespace KReaBusinessLibrary.Actions
{
    public class ActionSeisme : KReaAction
    {
        #region Members

        /// <summary>
        /// Backing list for SeismeSoilsData; it stays null after the parameterless constructor
        /// until the setter assigns it.
        /// </summary>
        List<SeismeSoilData> _SeismeSoilData = null;
        #endregion
        #region Properties

        public Data AccelerationVerticale { get; set; }
        public Data AccelerationHorizontale { get; set; }
        public Data FacteurLimitationButee { get; set; }

        /// <summary>
        /// Not stored or serialized; the number is recomputed by GetNumeroActionInPhasage for the
        /// ActionSeisme type each time it is read.
        /// </summary>
        [XmlIgnore]
        public override int NumeroAction
        {
            get
            {
                return GetNumeroActionInPhasage<ActionSeisme>();
            }
        }

        public List<SeismeSoilData> SeismeSoilsData
        {
            get
            {
                // Renumbering on every read keeps NumeroSol in step with list order: after one of
                // three entries is removed, the next read gives the other two 1 and 2.
                NumerotationSols();
                return _SeismeSoilData;
            }
            set { _SeismeSoilData = value; }
        }
        #endregion
        #region Constructeurs

        /// <summary>
        /// Leaves the coefficients and the soil list null, so the members must be filled (for
        /// example by XmlSerializer, which needs a parameterless constructor) before CheckIntegrity
        /// or Update run.
        /// </summary>
        public ActionSeisme()
        {
        }

        public ActionSeisme(Phase parentPhase)
        {
            ParentPhase = parentPhase;

            TypeAction = EnumActions.Seisme;
            AccelerationVerticale = new Data("kv", EnumDataType.SansUnite2Decimales, false);
            AccelerationHorizontale = new Data("kh", EnumDataType.SansUnite2Decimales, false);
            // Unlike kv and kh, XP is created with the value 1.
            FacteurLimitationButee = new Data("XP", 1, EnumDataType.SansUnite2Decimales, false);

            // Starts with an empty list; GlobalInit or Update fills it from the project soils.
            SeismeSoilsData = new List<SeismeSoilData>();
        }
        #endregion
        #region Methodes

        public override bool CheckIntegrity()
        {
            // Cleared first so that messages from an earlier call do not pile up.
            ErrorMessages.Clear();
            // The checked copy is written back only when it is not null or void, so a bad entry
            // keeps its current value and only adds a message.
            Data checkeddKh = DataHelper.CheckDataFormat(AccelerationHorizontale, ErrorMessages);
            if (!DataHelper.IsNullOrVoid(checkeddKh))
            {
                AccelerationHorizontale.CopyFrom(checkeddKh);
            }

            Data checkeddKv = DataHelper.CheckDataFormat(AccelerationVerticale, ErrorMessages);
            if (!DataHelper.IsNullOrVoid(checkeddKv))
            {
                AccelerationVerticale.CopyFrom(checkeddKv);
            }

            //control Kh or kv different from zero
            if (AccelerationHorizontale.Value == 0 && AccelerationVerticale.Value == 0)
            {
                // The same message goes to the action and to both Data objects, so either input
                // can show the error.
                ErrorMessages.Add(Project.Localizer["SeismePanel.KhOrKvShouldBeNotNull", LocalizedGroup.Erreurs]);
                AccelerationVerticale.ErrorMessages.Add(Project.Localizer["SeismePanel.KhOrKvShouldBeNotNull", LocalizedGroup.Erreurs]);
                AccelerationHorizontale.ErrorMessages.Add(Project.Localizer["SeismePanel.KhOrKvShouldBeNotNull", LocalizedGroup.Erreurs]);
            }

            // XP can be null when the parameterless constructor was used; it is then rebuilt with
            // the overload that takes no value, not the default of 1.
            if (FacteurLimitationButee == null)
                FacteurLimitationButee = new Data("XP", EnumDataType.SansUnite2Decimales, false);

            Data checkedFacteurLimitationButee = DataHelper.CheckDataFormat(FacteurLimitationButee, ErrorMessages);
            if (!DataHelper.IsNullOrVoid(checkedFacteurLimitationButee))
            {
                FacteurLimitationButee.CopyFrom(checkedFacteurLimitationButee);
            }

            // Reading the property here also renumbers the entries before each one checks itself;
            // its messages are appended after the action's own.
            foreach (SeismeSoilData seismeSoildata in SeismeSoilsData)
            {
                //control
                seismeSoildata.CheckIntegrity();
                //Error concatenation
                ErrorMessages.AddRange(seismeSoildata.ErrorMessages);
            }
            // The result is the negation of HasError once every check has added its messages.
            return !HasError;
        }

        /// <summary>
        /// The old phasing line format has no line for this action, so there is nothing to read.
        /// </summary>
        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            // Thrown with the type name, so a caller that reads an old phasing file sees which
            // action has no line format.
            throw new System.NotSupportedException(GetType().Name);
        }

        public override string GetLocalizedActionName()
        {
            return Project.Localizer["EnumComboActionsDivers.Seisme", LocalizedGroup.Enumerations];
        }

        /// <summary>
        /// forElu has no effect here: the result is a title line and one tab-separated line of kv,
        /// kh and XP, each label followed by its unit and value.
        /// </summary>
        public override List<string> GetStringToPrint(bool forElu)
        {
            List<string> result = new List<string>();

            result.Add(Project.Localizer[string.Format("KreaPrintSynthPhas.{0}", GetType().Name.ToString()), LocalizedGroup.Controls]);

            result.Add(string.Format("{0} {1}\t{2} {3}\t{4} {5}",
                Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.AccelerationVerticale", GetType().Name.ToString()), LocalizedGroup.Controls],
                AccelerationVerticale.DisplayUnitAndValue,
                Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.AccelerationHorizontale", GetType().Name.ToString()), LocalizedGroup.Controls],
                AccelerationHorizontale.DisplayUnitAndValue,
                Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.FacteurLimitationButee", GetType().Name.ToString()), LocalizedGroup.Controls],
                FacteurLimitationButee.DisplayUnitAndValue
                ));

            return result;
        }

        /// <summary>
        /// Uses the backing field, so no renumbering happens here. Each entry's strings are joined
        /// with tabs and the line gets a leading tab, e.g. ["1","18"] gives "\t1\t18"; the last
        /// line gets a trailing CRLF.
        /// </summary>
        public List<string> GetStringSubToPrint(bool inline)
        {
            List<string> result = new List<string>();
            foreach (SeismeSoilData data in _SeismeSoilData)
            {
                string temp = string.Empty;
                temp = data.GetStringToPrint(inline).Aggregate((s0, s1) => s0 + "\t" + s1);
                result.Add(string.Format("\t{0}", temp));
            }
            if (result.Count > 0)
                result[result.Count - 1] = result[result.Count - 1] + "\r\n";
            return result;
        }

        /// <summary>
        /// The order matters: the merged soil map is built, the entries are reconciled against it,
        /// and only then sorted with CompareForActionPanel.
        /// </summary>
        public void Update()
        {
            Dictionary<Soil, EnumCoteParoi> updatedSoils = GetNewListFromBothside();
            Update(updatedSoils);
            SeismeSoilsData.Sort(SeismeSoilData.CompareForActionPanel);
        }

        /// <summary>
        /// Clearing first means no entry is reused, so every entry is rebuilt with its weight
        /// copied again from the project soil.
        /// </summary>
        public void GlobalInit()
        {
            SeismeSoilsData.Clear();
            Update();
        }

        void NumerotationSols()
        {
            if (_SeismeSoilData != null)
            {
                int numCouche = 1;
                foreach (SeismeSoilData data in _SeismeSoilData)
                {
                    data.NumeroSol = numCouche;
                    numCouche++;
                }
            }
        }

        #region Update internal methods
        /// <summary>
        /// Make a list of the 2 sides lists of soil
        /// </summary>
        /// <returns></returns>
        Dictionary<Soil, EnumCoteParoi> GetNewListFromBothside()
        {
            //Sol from Left
            List<Soil> leftSoils = ParentPhase.ParentPhasage.ParentDonneesProjet.GetListeSols(
                EnumCoteParoi.Gauche, ParentPhase.NumeroPhase, true, true, true);

            //Sol from Right
            List<Soil> RightSoils = ParentPhase.ParentPhasage.ParentDonneesProjet.GetListeSols(
                EnumCoteParoi.Droite, ParentPhase.NumeroPhase, true, true, true);

            // Keys are the soils, values the side they lie on; a soil found on both sides ends up
            // as one key with GaucheEtDroite.
            Dictionary<Soil, EnumCoteParoi> newList = new Dictionary<Soil, EnumCoteParoi>();

            foreach (Soil leftSol in leftSoils)
            {
                newList.Add(leftSol, EnumCoteParoi.Gauche);
            }

            Soil similarSol;
            foreach (Soil rightSol in RightSoils)
            {
                // The search runs over all keys added so far, including right soils added earlier
                // in this loop.
                similarSol = Soil.GetSolInListSols(rightSol, newList.Keys.ToList());
                if (similarSol == null)
                {
                    //Add right side soil
                    newList.Add(rightSol, EnumCoteParoi.Droite);
                }
                else
                {
                    // A matching soil whose isModified flag differs from the right-hand one is
                    // kept apart: the right soil gets its own Droite key.
                    if (similarSol.isModified != rightSol.isModified)
                    {
                        //Add right side soil
                        newList.Add(rightSol, EnumCoteParoi.Droite);
                    }
                    else
                    {
                        // Removing and re-adding the matched key changes its side to
                        // GaucheEtDroite. Example: left A,B and right A',C with A' matching A give
                        // A both sides, B left, C right.
                        newList.Remove(similarSol);
                        //Add both side soil
                        newList.Add(similarSol, EnumCoteParoi.GaucheEtDroite);
                    }
                }
            }

            return newList;
        }

        void Update(Dictionary<Soil, EnumCoteParoi> newList)
        {
            // Every entry is unmarked first, so RemoveNotUpdatedSoils can drop those that no soil
            // in the new map claims.
            SetUpdatedFromProjectSoils(false);
            List<SeismeSoilData> soilData;
            SeismeSoilData updatingSoilData;
            foreach (var kvp in newList)
            {
                // Collects every entry with the soil's Identifiant, whatever its side.
                soilData = GetSeismeSoilData(SeismeSoilsData, kvp.Key);

                if (kvp.Value == EnumCoteParoi.GaucheEtDroite)
                {
                    if (soilData.Count >= 1)
                    {
                        // remove all soils with the same id
                        soilData.RemoveRange(1, soilData.Count - 1);
                        AddOrUpdateCoeffFromSoil(soilData[0], kvp.Key, kvp.Value);
                    }
                    else
                    {
                        AddOrUpdateCoeffFromSoil(null, kvp.Key, kvp.Value);
                    }
                }
                else
                {
                    // For a soil now on one side, an entry that was on both sides is reused first
                    // and moved to that side; otherwise an entry on the same side is looked up,
                    // and a null result makes AddOrUpdateCoeffFromSoil create one.
                    updatingSoilData = GetSeismeSoilDataForCote(kvp.Key, EnumCoteParoi.GaucheEtDroite);
                    if (updatingSoilData != null)
                    {
                        AddOrUpdateCoeffFromSoil(updatingSoilData, kvp.Key, kvp.Value);
                    }
                    else
                    {
                        updatingSoilData = GetSeismeSoilDataForCote(kvp.Key, kvp.Value);
                        AddOrUpdateCoeffFromSoil(updatingSoilData, kvp.Key, kvp.Value);
                    }
                }
            }
            RemoveNotUpdatedSoils();
        }

        /// <summary>
        /// A new entry takes the soil's wet unit weight; an existing entry keeps its weight unless
        /// it is void. In both cases the soil, the side and the updated flag are set.
        /// </summary>
        void AddOrUpdateCoeffFromSoil(SeismeSoilData existingCoeff, Soil projectSoil, EnumCoteParoi coteParoi)
        {
            if (existingCoeff == null)
            {
                existingCoeff = new SeismeSoilData();
                existingCoeff.PoidsVolumiqueHumide.CopyFrom(projectSoil.PoidsVolumiqueHumide);
                SeismeSoilsData.Add(existingCoeff);
            }
            else
            {
                if (existingCoeff.PoidsVolumiqueHumide.IsVoid)
                    existingCoeff.PoidsVolumiqueHumide.CopyFrom(projectSoil.PoidsVolumiqueHumide);
            }
            existingCoeff.SolModifie = projectSoil;
            existingCoeff.CoteApplication = coteParoi; //mis à jour ici maintenant, ancien emplacement ne fonctionnait pas
            existingCoeff.IsUpdatedFromProjectSoils = true;
        }

        void SetUpdatedFromProjectSoils(bool isUpdated)
        {
            foreach (SeismeSoilData soilData in SeismeSoilsData)
            {
                soilData.IsUpdatedFromProjectSoils = isUpdated;
            }
        }

        void RemoveNotUpdatedSoils()
        {
            // Runs backwards so that removing an entry does not shift the index of one not yet
            // visited.
            for (int i = SeismeSoilsData.Count - 1; i >= 0; i--)
            {
                if (!SeismeSoilsData[i].IsUpdatedFromProjectSoils)
                    SeismeSoilsData.Remove(SeismeSoilsData[i]);
            }
        }

        /// <summary>
        /// Matching is by the Identifiant of the entry's SolModifie, so SolModifie must be set on
        /// every entry.
        /// </summary>
        List<SeismeSoilData> GetSeismeSoilData(List<SeismeSoilData> listCoeff, Soil sol)
        {
            List<SeismeSoilData> resultList = new List<SeismeSoilData>();
            foreach (SeismeSoilData coeff in listCoeff)
            {
                if (coeff.SolModifie.Identifiant == sol.Identifiant)
                {
                    resultList.Add(coeff);
                }
            }
            return resultList;
        }
        #endregion

        /// <summary>
        /// Returns the first entry matching both the soil identifier and the side, or null if none
        /// does.
        /// </summary>
        public SeismeSoilData GetSeismeSoilDataForCote(Soil sol, EnumCoteParoi coteParoi)
        {
            foreach (SeismeSoilData coeff in SeismeSoilsData)
            {
                if (coeff.SolModifie.Identifiant == sol.Identifiant &&
                    coeff.CoteApplication == coteParoi)
                {
                    return coeff;
                }
            }
            return null;
        }

        #endregion

        #region ITranposable

        public override void Transpose(double refValue)
        {
            //Coefficient have no position data
        }

        #endregion
    }
}
