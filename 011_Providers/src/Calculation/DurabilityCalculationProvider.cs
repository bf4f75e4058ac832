/*
 * Checks durability input for a sheet pile wall, works out corrosion by elevation, reduces the
 * sheet section's properties by that corrosion, and runs one Eurocode (EC3) or ASD check per load.
 * IsCalculationPossible validates the wall and scenario first. Compute then calls
 * ComputeCorrosion, which sorts the wall's corrosion rows by descending Z and fills their computed
 * front and back losses. Next, ReduceSheetPile finds each load's corrosion with FindCorrosionOnZ,
 * interpolates the section through GetCorrodedSection and sets RhoP. FindCorrosionOnZ depends on
 * that sort and those computed values. The search methods overwrite the wall's main picker
 * section, its grade and the corrosion rows' CIR factors, and leave them changed afterwards.
 */
using Business.Durability;
using Business.Durability.Interface;
using Business.Interfaces;
using Kernel.Durability.SheetPileEurocode35Method;
using Business.Shared;
using Business.Shared.Interface;
using Common.Language;
using Common.Utils;
using System.Collections.Generic;
using Common.Enums;
using System;
using System.Linq;
using Kernel.Durability.SheetPileAsdMethod;
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;
using Common.Extensions;

namespace Providers.Calculation
{
    public class DurabilityCalculationProvider : CalculationProvider, IDurabilityCalculationProvider
    {
        #region Constructors
        /// <summary>
        /// Set to each SheetPileTempResult in turn while ComputeAllSheetPilesForAllSteelGrades
        /// walks the sheet piles.
        /// </summary>
        private SheetPileTempResult tempSheetPileLink; //Link from a result of durability calculation to a sheet pile
        public DurabilityCalculationProvider(ISheetPileProvider sheetPileProvider) : base(sheetPileProvider) { }

        #endregion

        /// <summary>
        /// Check Durability calculation is possible
        /// </summary>
        /// <param name="scenario">Durability scenario</param>
        /// <param name="wall">Wall</param>
        /// <param name="unitSystem">Unit</param>
        /// <param name="errors">Returned errors</param>
        /// <returns>A boolean, to indicate id calculation is possible</returns>
        public bool IsCalculationPossible(IDurabilityScenario scenario, IWall wall, UnitSystem unitSystem, out List<string> errors)
        {
            // The errors list is always new here. Because && short-circuits, external data is not
            // examined when the sheet pile fails, so the list then holds only sheet-pile messages.
            errors = new List<string>();
            return IsSheetPileCorrect(scenario, wall, errors) && AreExternalDataCorrect(scenario, wall, unitSystem, errors);
        }
        /// <summary>
        /// Check Sheetpile is correct
        /// </summary>
        /// <param name="scenario">Durability scenario</param>
        /// <param name="wall">Wall</param>
        /// <param name="errors">Returned errors</param>
        /// <returns>True if sheetpile is correct</returns>
        public bool IsSheetPileCorrect(IDurabilityScenario scenario, IWall wall, List<string> errors)
        {
            // Collects a failure without returning, so further sheet-pile checks can add their own
            // messages.
            bool isPosible = true;
            // A missing section, grade or name returns at once, because the class check below
            // reads fields of the section.
            if (wall.MainPicker.SheetSection == null || wall.MainPicker.SheetSection.Grade == null ||
                wall.MainPicker.SheetSection.Name.IsNullOrEmpty())
            {
                errors.Add(LanguageProvider.GetError("NoSelectionOnSheetPile"));
                return false;
            }
            // A class 4 section is accepted only when the wall reduces fy for class 3. Otherwise
            // it is reported and the result becomes false.
            if (wall.MainPicker.SheetSection.ClassIni == 4 && !wall.ReduceFyForClass3)
            {
                errors.Add(LanguageProvider.Get("IncorrectClass4"));
                isPosible = false;
            }

            return isPosible;
        }
        /// <summary>
        /// Check exernal datas to be calculated (Beta factors, corrosion rates, ect...)
        /// </summary>
        /// <param name="wall">Wall</param>
        /// <param name="errors">Returned errors</param>
        /// <returns>True if external datas are correct</returns>
        public bool AreExternalDataCorrect(IDurabilityScenario scenario, IWall wall, UnitSystem unitSystem, List<string> errors)
        {
            // Failures are gathered rather than returned, so the user sees every message at once.
            // Only the null-object and null-gamma cases return early.
            bool isPossible = true;
            // Every check below dereferences these five objects, so any null ends validation with
            // a single message.
            if (wall.BetaFactors == null || wall.SteelQuantities == null
                || wall.Geometry == null || wall.CorrosionRates == null || wall.Loads == null)
            {
                errors.Add(LanguageProvider.GetError("NullObject"));
                return false;
            }
            #region General Data
            // CheckField is the range check for a value type. A false result adds a message, and
            // validation continues.
            if (!CheckField(DataValueType.BetaB, wall.BetaFactors.BetaB))
            {
                errors.Add(LanguageProvider.GetError("IncorrectBetaB"));
                isPossible = false;
            }
            if (!CheckField(DataValueType.BetaB, wall.BetaFactors.BetaD))
            {
                errors.Add(LanguageProvider.GetError("IncorrectBetaD"));
                isPossible = false;
            }
            if (!CheckField(DataValueType.ServiceLife, scenario.ServiceLife))
            {
                errors.Add(LanguageProvider.GetError("IncorrectServiceLife"));
                isPossible = false;
            }
            // Every other elevation in this method is compared against the sheet pile top, so a
            // NaN top is reported on its own.
            if (wall.Geometry.ZTopSheetPile.IsNan())
            {
                errors.Add(LanguageProvider.GetError("IncorrectZTop"));
                isPossible = false;
            }

            // Under EC3 a water level must be a number, must not lie above the sheet pile top, and
            // the gap between back and front levels must not exceed the metric MaxZW limit. For
            // example, with ZTop 10 and ZWBack 12 this is rejected.
            if (scenario.CalculationMethod == CalculationMethod.EC3)
            {
                if (wall.Geometry.ZWBack > wall.Geometry.ZTopSheetPile || wall.Geometry.ZWBack.IsNan() ||
                 Math.Abs(wall.Geometry.ZWBack - wall.Geometry.ZWFront) > SheetPileProvider.GetValidationData(DataValueType.MaxZW).MaxValueDouble(UnitSystem.Metric))
                {
                    errors.Add(LanguageProvider.GetError("IncorrectZWBack"));
                    isPossible = false;

                }
            }
            // Uses the same gap test as the back level, so a gap that is too large reports both
            // IncorrectZWBack and IncorrectZWFront.
            if (scenario.CalculationMethod == CalculationMethod.EC3)
            {
                if (wall.Geometry.ZWFront > wall.Geometry.ZTopSheetPile || wall.Geometry.ZWFront.IsNan() ||
                    Math.Abs(wall.Geometry.ZWBack - wall.Geometry.ZWFront) > SheetPileProvider.GetValidationData(DataValueType.MaxZW).MaxValueDouble(UnitSystem.Metric))
                {
                    errors.Add(LanguageProvider.GetError("IncorrectZWFront"));
                    isPossible = false;
                }
            }
            // The common buckling length L is needed only for EC3 with buckling checked, a common
            // length, and a scenario that says buckling is needed. Zero is rejected even if it
            // lies in the allowed range.
            if (scenario.CalculationMethod == CalculationMethod.EC3 && wall.Geometry.CheckBuckling && wall.Geometry.IsBucklingCommon && scenario.BucklingNeeded(wall))
            {
                if (!CheckField(DataValueType.BucklingLength, wall.Geometry.L) || wall.Geometry.L == 0)
                {
                    errors.Add(LanguageProvider.GetError("IncorrectBucklingLength"));
                    isPossible = false;
                }
            }


            // One-based row number used in the messages, so the first corrosion row is reported as
            // 1.
            int cpt = 1;
            foreach (ICorrosionValue cor in wall.CorrosionRates.Corrosions)
            {
                // A corrosion row must have a numeric elevation no higher than the sheet pile top.
                if (cor.Z.IsNan() || cor.Z > wall.Geometry.ZTopSheetPile)
                {
                    errors.Add(string.Format(LanguageProvider.GetError("IncorrectZCorrosion"), cpt));
                    isPossible = false;
                }
                // The total corrosion for the row must be in range. The message quotes a 7 mm
                // figure, the same value ComputeCorrosion compares the summed back and front
                // losses against. It is shown as "7 mm" in metric or converted to mils with F0
                // (about "276 mils").
                if (!CheckField(DataValueType.CorrosionTotalLoss, scenario.GetTotalCorrosion(wall, cor)))
                {
                    string corrosion = "";
                    if (unitSystem == UnitSystem.Metric)
                    {
                        corrosion = Length.FromMillimeters(7).Millimeters.ToString("F0") + " mm";
                    }
                    else
                    {
                        corrosion = Length.FromMillimeters(7).Mils.ToString("F0") + " mils";
                    }
                    errors.Add(string.Format(LanguageProvider.GetError("IncorrectCorrosion"), cpt, corrosion));
                    isPossible = false;
                }

                if (wall.IsProtectionNeeded)
                {
                    // Protection durations are checked only when the wall needs protection. A
                    // value of int.MaxValue is rejected as well as anything out of range.
                    if (!CheckField(DataValueType.Protection, cor.ProtectionBack) || cor.ProtectionBack == int.MaxValue)
                    {
                        errors.Add(string.Format(LanguageProvider.GetError("IncorrectProtectionBack"), cpt));
                        isPossible = false;
                    }
                    if (!CheckField(DataValueType.Protection, cor.ProtectionFront) || cor.ProtectionFront == int.MaxValue)
                    {
                        errors.Add(string.Format(LanguageProvider.GetError("IncorrectProtectionFront"), cpt));
                        isPossible = false;
                    }
                }
                cpt++;
            }

            #endregion
            #region Loads
            // An empty load list adds NoAction here. Because no load can then set
            // oneCheckableLoad, NoValueOnLoads is reported too.
            if (wall.Loads.Count == 0)
            {
                errors.Add(LanguageProvider.GetError("NoAction"));
                isPossible = false;
            }
            // Becomes true once any load carries a value the chosen method can check.
            bool oneCheckableLoad = false;
            int cpt2 = 1;
            foreach (ILoads loads in wall.Loads)
            {
                // Each load must have a numeric elevation at or below the sheet pile top. The
                // message carries the one-based load number.
                if (loads.Z > wall.Geometry.ZTopSheetPile || loads.Z.IsNan())
                {
                    errors.Add(string.Format(LanguageProvider.GetError("IncorrectZLoad"), cpt2));
                    isPossible = false;
                }
                // Force values are multiplied by 1000 before the range check, so an MEd of 0.25 is
                // checked as 250. VEd is checked only under EC3.
                if (!CheckField(DataValueType.MEd, loads.MEd * 1000))
                {
                    errors.Add(string.Format(LanguageProvider.GetError("IncorrectMEd"), cpt2));
                    isPossible = false;
                }
                if (scenario.CalculationMethod == CalculationMethod.EC3 && !CheckField(DataValueType.VEd, loads.VEd * 1000))
                {
                    errors.Add(string.Format(LanguageProvider.GetError("IncorrectVEd"), cpt2));
                    isPossible = false;
                }
                // Rejects a load's buckling length if it is out of range. Under EC3 with per-load
                // buckling checked, it also rejects a zero length when the load has a non-zero
                // NEd. This message has no load number.
                if (!CheckField(DataValueType.BucklingLength, loads.BucklingLength) ||      //In case of < 0 //And if buckling is checked, buckling length is 0 and the normal force different from 0
                    (wall.Geometry.CheckBuckling && !wall.Geometry.IsBucklingCommon && loads.BucklingLength == 0 && scenario.CalculationMethod == CalculationMethod.EC3 && loads.NEd != 0))
                {
                    errors.Add(LanguageProvider.GetError("IncorrectBucklingLength"));
                    isPossible = false;
                }
                if (!CheckField(DataValueType.NEd, loads.NEd * 1000))
                {
                    errors.Add(string.Format(LanguageProvider.GetError("IncorrectNEd"), cpt2));
                    isPossible = false;
                }
                // E is stored in meters and checked in millimeters, so 0.012 m is checked as 12.
                if (!CheckField(DataValueType.DeflectionE, Length.FromMeters(loads.E).Millimeters))
                {
                    errors.Add(string.Format(LanguageProvider.GetError("IncorrectE"), cpt2));
                    isPossible = false;
                }
                // A load counts as checkable when it has a moment or axial force, or a shear under
                // EC3. An ASD load with only VEd does not count.
                if ((loads.MEd != 0 || loads.NEd != 0 || ((loads.VEd != 0) && scenario.CalculationMethod == CalculationMethod.EC3)))
                {
                    oneCheckableLoad = true;
                }
                cpt2++;
            }
            if (!oneCheckableLoad)
            {
                errors.Add(LanguageProvider.GetError("NoValueOnLoads"));
                isPossible = false;
            }
            #endregion

            #region Eurocode Methods
            if (scenario.CalculationMethod == CalculationMethod.EC3)
            {
                // Missing gamma factors return at once, because the next two checks read Gamma0
                // and Gamma1.
                if (scenario.GammaStandard?.GammaFactor == null)
                {
                    errors.Add(LanguageProvider.GetError("NullGammaFactors"));
                    return false;
                }
                if (!CheckField(DataValueType.GammaM0, scenario.GammaStandard.GammaFactor.Gamma0))
                {
                    errors.Add(LanguageProvider.GetError("IncorrectGamma0"));
                    isPossible = false;
                }
                if (!CheckField(DataValueType.GammaM1, scenario.GammaStandard.GammaFactor.Gamma1))
                {
                    errors.Add(LanguageProvider.GetError("IncorrectGamma1"));
                    isPossible = false;
                }
            }
            #endregion
            else            //Asd method
            {
                // ASD needs a safety factor FS and a maximum FSMax, both in range.
                if (!CheckField(DataValueType.Sf, scenario.FS))
                {
                    errors.Add(LanguageProvider.GetError("IncorrectFs"));
                    isPossible = false;
                }
                if (!CheckField(DataValueType.SfMax, scenario.FSMax))
                {
                    errors.Add(LanguageProvider.GetError("IncorrectFsMax"));
                    isPossible = false;
                }
            }
            return isPossible;
        }
        /// <summary>
        /// Compute design sheetpile checks
        /// </summary>
        /// <param name="scenario">Durability scenario</param>
        /// <param name="wall">Wall</param>
        /// <param name="errors">Returned errors</param>
        /// <returns>One check per load, using the Eurocode or the Asd method</returns>
        public List<IDurabilityCheck> Compute(IDurabilityScenario scenario, IWall wall, List<string> errors)
        {
            //Check corrosion rates
            ComputeCorrosion(scenario, wall, scenario.ServiceLife, errors);

            // ComputeCorrosion has sorted the rows and may have added errors. Any error, including
            // one already in the caller's list, returns null rather than an empty list.
            if (errors.Count > 0)
            {
                return null;
            }
            List<IDurabilityCheck> checks = new List<IDurabilityCheck>();
            for (int i = 0; i < wall.Loads.Count; i++)
            {
                // Each load gets its own copy of the main picker section, so corrosion reduction
                // never changes the selected section. The null function makes GetCorrodedSection
                // ask SheetPileProvider for the surrounding tabulated sections.
                ISheetSection reducedSheetSection = ReduceSheetPile(scenario, wall, wall.MainPicker.SheetSection.CopyFrom(), wall.Loads[i], null, errors, true);
                if (errors.Count > 0)
                {
                    return null;
                }

                // One check per load, in wall.Loads order: EC3 uses the beta and gamma factors and
                // the buckling flag, and ASD uses the load's deflection E and FS.
                if (scenario.CalculationMethod == CalculationMethod.EC3)
                {

                    checks.Add(new Kernel.Durability.SheetPileEurocode35Method.SheetPileEurocode35Check(reducedSheetSection, wall.BetaFactors, scenario.GammaStandard.GammaFactor, wall.Loads[i], wall.Geometry.CheckBuckling));
                }
                else
                {
                    checks.Add(new SheetPileAsdCheck(reducedSheetSection, wall.Loads[i], wall.Loads[i].E, scenario.FS));
                }
            }
            return checks;
        }

        #region Reduce SheetPiles
        /// <summary>
        /// Calculate the new corrosion rates
        /// </summary>
        /// <param name="wall">Wall</param>
        /// <param name="serviceLife">Service life</param>
        /// <param name="errors">Returned errors</param>
        public void ComputeCorrosion(IDurabilityScenario scenario, IWall wall, double serviceLife, List<string> errors)
        {
            //Sort cirRates in descending order for z value
            wall.CorrosionRates.Corrosions.Sort((x, y) => y.Z.CompareTo(x.Z));
            // Rows are sorted by descending Z first, so FindCorrosionOnZ can read them top-down.
            // The loop variable is the concrete CorrosionValue, so each row must be of that type.
            foreach (CorrosionValue corrosion in wall.CorrosionRates.Corrosions)
            {
                // Front and back losses come from the scenario separately. A row whose sum exceeds
                // 7, or with a negative side, adds a message per offending row, so several rows
                // can repeat a message. A null errors list skips reporting.
                corrosion.ComputedCorrosionFront = scenario.GetTotalCorrosion(wall, corrosion, true);
                corrosion.ComputedCorrosionBack = scenario.GetTotalCorrosion(wall, corrosion, false);
                if ((corrosion.ComputedCorrosionBack + corrosion.ComputedCorrosionFront > 7) && errors != null)
                {
                    errors.Add(LanguageProvider.GetError("CorrosionTooHigh"));
                }
                if ((corrosion.ComputedCorrosionBack < 0 || corrosion.ComputedCorrosionFront < 0) && errors != null)
                {
                    errors.Add(LanguageProvider.GetError("CorrosionTooLow"));
                }
            }
        }
        /// <summary>
        /// Find the new value of the initial sheetpile using the corrosion rate
        /// </summary>
        /// <param name="wall">Wall</param>
        /// <param name="sheetSection">Sheetpile not corroded</param>
        /// <param name="corrosion">Corrosion rate</param>
        /// <param name="errors">Returned errors</param>
        public void GetCorrodedSection(IDurabilityScenario scenario, IWall wall, ISheetSection sheetSection, double corrosion, Func<ISheetSection, double, Pair<ISheetSection, ISheetSection>> getSurroundingsFunc, List<string> errors)
        {
            // A null section is ignored, leaving nothing changed.
            if (sheetSection == null)
            {
                return;
            }
            // Corrosion is stored before the lookup because CalculateReducedSheetPilevalue reads
            // it when interpolating.
            sheetSection.Corrosion = corrosion;
            Pair<ISheetSection, ISheetSection> sheetPiles;
            // A caller-supplied function replaces the provider lookup of the two tabulated
            // sections that surround this corrosion.
            if (getSurroundingsFunc != null)
            {
                sheetPiles = getSurroundingsFunc.Invoke(sheetSection, corrosion);
            }
            else
            {
                sheetPiles = SheetPileProvider.GetCorrodedSheetPiles(sheetSection, corrosion);
            }
            // With no surrounding pair the section keeps its current properties and only its
            // Corrosion changes.
            if (sheetPiles != null)
            {
                CalculateReducedSheetPilevalue(wall, sheetSection, errors, sheetPiles);
            }
        }

        /// <summary>
        /// Get the corroded section associated with a z value
        /// </summary>
        /// <param name="scenario">Durability scenario</param>
        /// <param name="wall">Wall</param>
        /// <param name="sheetSection">Considered sheet pile section</param>
        /// <param name="z">Ground elevation</param>
        /// <param name="getSurroundingsFunc">Function for getting the original sheets for calculation</param>
        /// <param name="errors">List of errors</param>
        public void GetCorrodedSectionFromZ(IDurabilityScenario scenario, IWall wall, ISheetSection sheetSection, double z, Func<ISheetSection, double, Pair<ISheetSection, ISheetSection>> getSurroundingsFunc, List<string> errors)
        {
            // A null section is ignored before corrosion is recomputed.
            if (sheetSection == null)
            {
                return;
            }
            // Recomputing sorts the rows and refreshes their losses from the current CIR factors
            // before the lookup by elevation.
            ComputeCorrosion(scenario, wall, scenario.ServiceLife, errors); //Reset cir values
            double corrosion = FindCorrosionOnZ(wall, z);
            GetCorrodedSection(scenario, wall, sheetSection, corrosion, getSurroundingsFunc, errors);
        }

        /// <summary>
        /// Calulate the rhop factor of a sheet section
        /// </summary>
        /// <param name="wall">Wall</param>
        /// <param name="section">Section sheet, which used to calculate btmin times epsilon</param>
        /// <param name="load">Load we need to take load and HZW into account</param>
        /// <param name="errors">Returned errors</param>
        public void CalculateRhoP(IDurabilityScenario scenario, IWall wall, ISheetSection section, ILoads load, List<string> errors)
        {
            // Stays 0 when the load is at or above both water levels, giving the RhoP for zero
            // difference.
            double HzW = 0;
            // Welded Z piles and sections other than Z piles get no water pressure reduction, so
            // RhoP stays 1.
            if (wall.WeldedZPiles || section.Type != SheetPileType.ZPile)
            {
                // The method returns here, so no water difference check or error is produced for
                // these sections.
                section.RhoP = 1;
                return;
            }
            // With ZWBack 5 and ZWFront 2, a load at Z 1 gets HzW 3, a load at Z 4 gets 5 - 4 = 1,
            // and a load at Z 6 keeps 0.
            if (load.Z < Math.Max(wall.Geometry.ZWBack, wall.Geometry.ZWFront))
            {
                if (load.Z < Math.Min(wall.Geometry.ZWBack, wall.Geometry.ZWFront))
                {
                    HzW = Math.Abs(wall.Geometry.ZWBack - wall.Geometry.ZWFront);
                }
                else
                {
                    HzW = Math.Abs(Math.Max(wall.Geometry.ZWBack, wall.Geometry.ZWFront) - load.Z);
                }
            }
            // RhoP comes from the water difference together with the section's BTMinTimesEpsilon.
            double rhoP = WaterPressureReductionFactor.GetRhoP(HzW, section.BTMinTimesEpsilon);
            // A difference above 20 adds an error, but RhoP is still assigned.
            if (HzW > 20 && errors != null)
            {
                errors.Add(LanguageProvider.GetError("WaterDifferenceTooHigh"));
            }
            section.RhoP = rhoP;
        }

        /// <summary>
        /// Compute a sheetpile with another wall corrosion
        /// </summary>
        /// <param name="wall">Wall</param>
        /// <param name="sheetSection">Sheetpile not corroded</param>
        /// <param name="load">Load</param>
        /// <param name="getSurroundingsFunc">Function for extracting original sheets</param>
        /// <param name="errors">Returned errors</param>
        /// <returns>Corroded sheetpile</returns>
        public ISheetSection ReduceSheetPile(IDurabilityScenario scenario, IWall wall, ISheetSection sheetSection, ILoads load,
            Func<ISheetSection, double, Pair<ISheetSection, ISheetSection>> getSurroundingsFunc, List<string> errors, bool reduce = true)
        {
            // With buckling checked, the section takes either the wall's common length or the
            // load's own buckling length.
            if (wall.Geometry.CheckBuckling)
            {
                if (wall.Geometry.IsBucklingCommon)
                {
                    sheetSection.BuckL = wall.Geometry.L;
                }
                else
                {
                    sheetSection.BuckL = load.BucklingLength;
                }
            }
            //If there is no corrosion rate, sheetpile is used as base for optimisation calculation
            if (wall.CorrosionRates.Corrosions.Count == 0 || !reduce)
            {
                // With no corrosion rows or reduce false, initial properties are restored through
                // the null pair, and RhoP is still worked out.
                CalculateReducedSheetPilevalue(wall, sheetSection, errors, null);
                CalculateRhoP(scenario, wall, sheetSection, load, errors);
                return sheetSection;
            }
            // The rows must already be sorted and computed by ComputeCorrosion. The same section
            // instance is changed and returned.
            sheetSection.Corrosion = FindCorrosionOnZ(wall, load.Z);
            GetCorrodedSection(scenario, wall, sheetSection, sheetSection.Corrosion, getSurroundingsFunc, errors);
            CalculateRhoP(scenario, wall, sheetSection, load, errors);
            return sheetSection;
        }
        /// <summary>
        /// Find the corresponding value of corrosion regarding the value of z
        /// </summary>
        /// <param name="wall">Wall</param>
        /// <param name="z">Z</param>
        /// <returns>Corrosion</returns>
        private double FindCorrosionOnZ(IWall wall, double z)
        {
            // Rates apply from their own level up to the next higher row. With rows at Z 10, 5 and
            // 0: z 12 uses row 10, z 7 and z 5 use row 5, z 0 uses row 0, and z -1 gets 0.
            double total = 0;
            // With no rows there is no corrosion anywhere.
            if (wall.CorrosionRates.Corrosions.Count == 0)
            {
                return 0;
            }
            // At or above the highest row, that top row's summed back and front loss applies.
            if (z >= wall.CorrosionRates.Corrosions[0].Z)
            {
                //Rates are sort in descending order for z
                return wall.CorrosionRates.Corrosions[0].ComputedCorrosionBack + wall.CorrosionRates.Corrosions[0].ComputedCorrosionFront;
            }
            else if (z < wall.CorrosionRates.Corrosions.Last().Z)
            {
                // Below the lowest row there is no corrosion.
                total = 0;
            }
            else
            {
                // In a descending list the bands are disjoint, so at most one band matches even
                // without stopping early.
                for (int i = 0; i < wall.CorrosionRates.Corrosions.Count; i++)
                {
                    // The last row has no lower neighbour, so the scan stops before reading past
                    // the end.
                    if (i + 1 == wall.CorrosionRates.Corrosions.Count)
                    {
                        break;
                    }
                    if (z < wall.CorrosionRates.Corrosions[i].Z && z >= wall.CorrosionRates.Corrosions[i + 1].Z)
                    {
                        total = wall.CorrosionRates.Corrosions[i + 1].ComputedCorrosionBack + wall.CorrosionRates.Corrosions[i + 1].ComputedCorrosionFront;
                    }
                }
            }
            return total;
        }

        /// <summary>
        /// Calculation of reduced Sheetpile values
        /// </summary>
        /// <param name="wall">Wall</param>
        /// <param name="sheetSection">Sheetpile corrosed</param>
        /// <param name="errors">Returned errors</param>
        /// <param name="sheetPiles">Surrounding sheetpiles used for interpolation</param>
        private void CalculateReducedSheetPilevalue(IWall wall, ISheetSection sheetSection, List<string> errors, Pair<ISheetSection, ISheetSection> sheetPiles)
        {
            // A null pair means the section is not reduced, so initial modulus, inertia and area
            // are restored.
            if (sheetPiles == null)
            {
                sheetSection.Wel = sheetSection.WelIni;
                sheetSection.I = sheetSection.IIni;
                sheetSection.Area = sheetSection.AreaIni;
                sheetSection.Wpl = sheetSection.WplIni;
            }
            else if (sheetPiles.Second != null)
            {
                // The offset above the smaller of the two tabulated corrosions is the
                // interpolation argument between the Second and First values. With a section at
                // 2.5 and tables at 2 and 3, the offset is 0.5.
                double corrosion = sheetSection.Corrosion - Math.Min(sheetPiles.First.Corrosion, sheetPiles.Second.Corrosion);
                sheetSection.I = Utils.LinearInterpolation(sheetPiles.Second.I, sheetPiles.First.I, corrosion);
                sheetSection.Area = Utils.LinearInterpolation(sheetPiles.Second.Area, sheetPiles.First.Area, corrosion);
                // A zero modulus on either side gives zero instead of an interpolated value.
                if (sheetPiles.Second.Wpl == 0 || sheetPiles.First.Wpl == 0)
                {
                    sheetSection.Wpl = 0;
                }
                else
                {
                    sheetSection.Wpl = Utils.LinearInterpolation(sheetPiles.Second.Wpl, sheetPiles.First.Wpl, corrosion);
                }
                if (sheetPiles.Second.Wel == 0 || sheetPiles.First.Wel == 0)
                {
                    sheetSection.Wel = 0;
                }
                else
                {
                    sheetSection.Wel = Utils.LinearInterpolation(sheetPiles.Second.Wel, sheetPiles.First.Wel, corrosion);
                }
            }
            else
            {
                // With only First, its values are copied directly.
                // ComputeAllSheetPilesForAllSteelGrades passes the section itself here, which
                // leaves its values in place and applies the rounding below.
                sheetSection.Wel = sheetPiles.First.Wel;
                sheetSection.I = sheetPiles.First.I;
                sheetSection.Area = sheetPiles.First.Area;
                sheetSection.Wpl = sheetPiles.First.Wpl;
            }
            // WSsp is always reset to its initial value, whatever the corrosion.
            sheetSection.WSsp = sheetSection.WSspIni;

            //Length in meter
            double corrosionAsMeter = Length.FromMillimeters(sheetSection.Corrosion).Meters;
            // Thicknesses lose the full corrosion, converted to meters. Corrosion 2 mm gives
            // 0.002, so TfIni 0.0105 becomes 0.0085, rounded to 5 decimals, while H is rounded to
            // 4.
            sheetSection.Tf = Math.Round(sheetSection.TfIni - (corrosionAsMeter), 5);
            sheetSection.Tw = Math.Round(sheetSection.TwIni - (corrosionAsMeter), 5);
            sheetSection.H = Math.Round(sheetSection.HIni - (corrosionAsMeter), 4);
            // Wel is nudged by RoundW, then snapped to a 5e-6 grid. For example 0.0012343 gives
            // 1234.3 / 5 = 246.86, rounded to 247, which makes 0.001235. Wpl gets the same two
            // steps in reverse order.
            sheetSection.Wel = RoundW(sheetSection.Wel);
            sheetSection.Wel = Math.Round(sheetSection.Wel * Math.Pow(10, 6) / 5) * 5 / Math.Pow(10, 6);
            sheetSection.Wpl = Math.Round(sheetSection.Wpl * Math.Pow(10, 6) / 5) * 5 / Math.Pow(10, 6);
            sheetSection.Wpl = RoundW(sheetSection.Wpl);
            sheetSection.I = Math.Round(sheetSection.I * Math.Pow(10, 8) / 10) * 10 / Math.Pow(10, 8);
            // A null wall keeps the section's own UseWel flag.
            if (wall != null)
            {
                sheetSection.UseWel = wall.UseWel;
            }
            // Class 1 and 2 sections resist with Wpl, class 3 and 4 (or a wall asking for it) with Wel.
            sheetSection.ResistantModulusUsed = sheetSection.UseWel || sheetSection.Class > 2 ? EnumResistantModulus.Elastic : EnumResistantModulus.Plastic;
        }
        /// <summary>
        /// Shift W slightly below a rounding boundary
        /// </summary>
        /// <param name="w">Section modulus</param>
        /// <returns>Adjusted section modulus</returns>
        private double RoundW(double w)
        {
            // Finds values exactly halfway on the 5e-6 grid (w times 1e7 equal to 50k + 25) and
            // moves them down by 2.5e-8. For example 0.0012325 becomes 0.001232475, which later
            // snaps to 0.00123 instead of using Math.Round's midpoint rule.
            if (((w * Math.Pow(10, 7) - 25) % 50 == 0) || (w * Math.Pow(10, 7) - 25) % 100 == 0)
            {
                return w - (0.25 * Math.Pow(10, -7));
            }
            return w;
        }
        #endregion

        /// <summary>
        /// Builds an ASD check with no load and zero deflection just to read the section's bending
        /// moment capacity for the given FS.
        /// </summary>
        public double GetBMC(ISheetSection section, double fs, List<string> errors)
        {
            SheetPileAsdCheck checker = new SheetPileAsdCheck(section, null, 0, fs);
            return checker.BendingMomentCapacity;
        }
        /// <summary>
        /// Only BetaB and Gamma0 are set, and the other factors keep their defaults.
        /// </summary>
        public double GetMcRd(ISheetSection section, double betaB, double gamma0, List<string> errors)
        {
            DesignSheetSectionEC35 redSec = new DesignSheetSectionEC35(section, new BetaFactors() { BetaB = betaB },
                new GammaFactors() { Gamma0 = gamma0});
            return redSec.McRd;
        }
        /// <summary>
        /// Shear resistance needs only Gamma0, so default beta factors are passed.
        /// </summary>
        public double GetVplRd(ISheetSection section, double gamma0, List<string> errors)
        {
            DesignSheetSectionEC35 redSec = new DesignSheetSectionEC35(section, new BetaFactors(),
                new GammaFactors() { Gamma0 = gamma0 });
            return redSec.VplRd;
        }
        /// <summary>
        /// Moment resistance reduced for shear, using a load that carries only VEd.
        /// </summary>
        public double GetMvRd(ISheetSection section, double betaB, double gamma0, double vEd, List<string> errors)
        {
            DesignSheetSectionEC35 redSec = new DesignSheetSectionEC35(section, new BetaFactors() { BetaB = betaB },
                new GammaFactors() { Gamma0 = gamma0 });
            BendingShear shear = new BendingShear(redSec, new Loads() { VEd = vEd});

            return shear.MvRd;
        }

        /// <summary>
        /// Compute all sheetpiles for all steel grade
        /// </summary>
        /// <param name="wall">Wall</param>
        /// <param name="unitSystem">Unit</param>
        /// <param name="serie">Serie</param>
        /// <param name="optimizationFactor">Factor used for sheetpile optimisation. Weight or section</param>
        /// <returns>List of results by sheet piles</returns>
        public List<SheetPileTotalResult> ComputeAllSheetPilesForAllSteelGrades(IDurabilityScenario scenario, IWall wall, UnitSystem unitSystem, DataBaseSerieType? serie, OptimizationFactorType optimizationFactor, int amLocorFrontFactor, int amLocorBackFactor, int a690FrontFactor, int a690BackFactor)
        {
            // Returns one result per sheet pile, holding one governing value per steel grade.
            List<SheetPileTotalResult> results = new List<SheetPileTotalResult>();

            #region Calculation
            List<string> errors = new List<string>();
            // With no series or no sheet piles, the method returns null rather than an empty list.
            if (serie == null)
            {
                return null;
            }
            List<SheetPileTempResult> SheetPiles = SheetPileProvider.GetAllSheetPilesForAllSteelGrade((DataBaseSerieType)serie, unitSystem);
            if (SheetPiles == null)
            {
                return null;
            }
            // Only the first section of each temporary result is checked, and it is reused for
            // every grade and load.
            foreach (SheetPileTempResult sheetPileLink in SheetPiles) //For all sheetpiles
            {
                tempSheetPileLink = sheetPileLink; //To be used to try checks on sheetpile and sheetpile with corrosion.
                SheetPileTotalResult secResult = new SheetPileTotalResult() { SheetPile = sheetPileLink.SheetSections[0] }; //Create result for a sheetpile
                // Section optimisation passes the section as its own First, so the moduli keep
                // their values but are rounded before the grades are tried.
                if (optimizationFactor == OptimizationFactorType.Section) //Modulus are recalculated from corrosion
                {
                    CalculateReducedSheetPilevalue(wall, secResult.SheetPile, errors, new Pair<ISheetSection, ISheetSection>(secResult.SheetPile, null));
                }
                foreach (SteelGradeLink sgLink in sheetPileLink.SteelGrades) //For all steel grade
                {
                    // Weight optimisation sets CIR factors by grade: AM Locor grades use their
                    // factors, the A690 grade uses its own, and the rest use 1. These stay on the
                    // wall's rows after the method ends.
                    if (optimizationFactor == OptimizationFactorType.Weight)
                    {
                        if (sgLink.Grade.Type.Type == SteelGradeTypeEnum.AMLocor)
                        {
                            ChangeCIR(scenario, wall, amLocorBackFactor, amLocorFrontFactor);
                        }
                        else if (sgLink.Grade.Name == Common.Constants.A690SteelGrade)
                        {
                            ChangeCIR(scenario, wall, a690BackFactor, a690FrontFactor);
                        }
                        else
                        {
                            ChangeCIR(scenario, wall, 1, 1);
                        }
                        // The losses are recomputed with the new factors. Any error returns null
                        // and discards every result gathered so far.
                        ComputeCorrosion(scenario, wall, scenario.ServiceLife, errors); //Apply cir values
                        if (errors.Count > 0)
                        {
                            return null;
                        }
                    }
                    // ASD keeps the smallest safety factor and EC3 the largest utilisation, so
                    // each grade gets the governing load. With no loads, the start value is what
                    // gets stored.
                    double result = scenario.CalculationMethod == CalculationMethod.ASD ? double.MaxValue : double.MinValue;
                    foreach (ILoads load in wall.Loads)
                    {
                        // The grade is set on the shared section before each reduction, because
                        // the checks read it from the section.
                        secResult.SheetPile.Grade = sgLink.Grade;
                        if (optimizationFactor == OptimizationFactorType.Weight) //Sheetpile corrosed if optimisation on weight
                        {
                            // The same instance comes back, so the section is changed load by
                            // load. Each load sets its corrosion, properties and RhoP again.
                            secResult.SheetPile = ReduceSheetPile(scenario, wall, secResult.SheetPile, load, null, errors);
                        }
                        else //Actual sheetpile has been taken instead of redused one
                        {
                            // The reduce flag false keeps initial properties but still sets the
                            // buckling length and RhoP for this load.
                            secResult.SheetPile = ReduceSheetPile(scenario, wall, secResult.SheetPile, load, null, errors, false);
                        }
                        if (errors.Count > 0)
                        {
                            return null;
                        }

                        double ufSf;
                        if (scenario.CalculationMethod == CalculationMethod.EC3)
                        {
                            SheetPileEurocode35Check checker = new SheetPileEurocode35Check(secResult.SheetPile, wall.BetaFactors, scenario.GammaStandard.GammaFactor, load, wall.Geometry.CheckBuckling);
                            ufSf = checker.Uf;
                        }
                        else
                        {
                            SheetPileAsdCheck checker = new SheetPileAsdCheck(secResult.SheetPile, load, load.E, scenario.FS);
                            ufSf = checker.Sf;
                        }
                        result = scenario.CalculationMethod == CalculationMethod.ASD ?
                            Math.Min(result, ufSf) : Math.Max(result, ufSf);
                    }
                    // Pairs the grade with its governing value across all loads.
                    secResult.SteelGradeResults.Add(new Pair<SteelGradeLink, double>(sgLink, result));
                }
                results.Add(secResult);
            }
            return results;
            #endregion
        }

        /// <summary>
        /// Every corrosion row gets the same back and front factors, which ComputeCorrosion applies
        /// when it next runs.
        /// </summary>
        private void ChangeCIR(IDurabilityScenario scenario, IWall wall, double CIRBack, double CIRFront)
        {
            foreach (ICorrosionValue cor in wall.CorrosionRates.Corrosions)
            {
                cor.CIRBack = CIRBack;
                cor.CIRFront = CIRFront;
            }
        }

        /// <summary>
        /// Compute value used by user interface to propose sheetpile. Modulus are not reduced
        /// </summary>
        /// <param name="wall">Wall</param>
        /// <param name="sheetPiles">SheetPiles</param>
        /// <param name="steelGrade">Steel grade</param>
        /// <param name="unitSystem">Unit</param>
        /// <returns>List of checked sheetpiles</returns>
        public List<ISheetSection> GetValidSheetPiles(IDurabilityScenario scenario, IWall wall, List<ISheetSection> sheetPiles, ISteelGrade steelGrade, UnitSystem unitSystem)
        {
            List<ISheetSection> checkedSheets = new List<ISheetSection>();
            // Missing sections or grade yield an empty list.
            if (sheetPiles == null || sheetPiles.Count == 0 || steelGrade == null)
            {
                return checkedSheets;
            }
            // Input is validated once, with the first section and this grade placed on the main
            // picker.
            wall.MainPicker.SheetSection = sheetPiles[0];
            wall.MainPicker.SheetSection.Grade = steelGrade;
            List<string> errors;
            if (!IsCalculationPossible(scenario, wall, unitSystem, out errors))
            {
                return checkedSheets;
            }
            // Compute reads the main picker, so each section is placed there in turn. The last
            // section tried stays selected afterwards.
            foreach (ISheetSection section in sheetPiles)
            {
                wall.MainPicker.SheetSection = section;
                section.Grade = steelGrade;
                // Messages from the previous section are cleared. A section whose Compute reports
                // errors is skipped.
                errors.Clear();
                List<IDurabilityCheck> checkPair = Compute(scenario, wall, errors);
                if (errors.Count > 0)
                {
                    continue;
                }

                // A section passes only if every per-load check is valid.
                bool validSP = true;
                foreach (IDurabilityCheck check in checkPair)
                {
                    if (!check.Valid)
                    {
                        validSP = false;
                        break;
                    }
                }
                if (validSP)
                {
                    checkedSheets.Add(section);
                }
            }
            return checkedSheets;
        }

        /// <summary>
        /// Compute value used by user interface to propose sheetpile. Modulus are not reduced
        /// </summary>
        /// <param name="wall">Wall</param>
        /// <param name="sheetPiles">SheetPiles</param>
        /// <param name="unitSystem">Unit</param>
        /// <returns>List of checked sheetpiles</returns>
        public List<ISheetSection> GetValidSheetPiles(IDurabilityScenario scenario, IWall wall, List<ISheetSection> sheetPiles, UnitSystem unitSystem)
        {
            List<ISheetSection> checkedSheets = new List<ISheetSection>();
            if (sheetPiles == null || sheetPiles.Count == 0)
            {
                return checkedSheets;
            }
            // Expects at least one grade for the first section, because its first grade is used
            // for the one-time validation.
            List<ISteelGrade> grades = SheetPileProvider.GetSteelGrades(sheetPiles[0], unitSystem);
            wall.MainPicker.SheetSection = sheetPiles[0];
            wall.MainPicker.SheetSection.Grade = grades[0];
            List<string> errors;
            if (!IsCalculationPossible(scenario, wall, unitSystem, out errors))
            {
                return checkedSheets;
            }
            foreach (ISheetSection section in sheetPiles)
            {
                wall.MainPicker.SheetSection = section;
                // Each section tries its own grades in provider order.
                grades = SheetPileProvider.GetSteelGrades(section, unitSystem);
                foreach (ISteelGrade grade in grades)
                {
                    errors.Clear();
                    section.Grade = grade;
                    List<IDurabilityCheck> checkPair = Compute(scenario, wall, errors);
                    if (errors.Count > 0)
                    {
                        continue;
                    }

                    bool validSP = true;
                    foreach (IDurabilityCheck check in checkPair)
                    {
                        if (!check.Valid)
                        {
                            validSP = false;
                            break;
                        }
                    }
                    if (validSP)
                    {
                        checkedSheets.Add(section);
                        // The first passing grade adds the section and stops, so each section
                        // appears once and keeps that grade.
                        break;
                    }
                }
            }
            return checkedSheets;
        }

        /// <summary>
        /// Compute value used by user interface to propose steel grade. Modulus are not reduced
        /// </summary>
        /// <param name="wall">Wall</param>
        /// <param name="steelGrades">SteelGrade</param>
        /// <param name="sheetSection">Sheetpile</param>
        /// <param name="unitSystem">Unit</param>
        /// <returns>List of checked steel grades</returns>
        public List<ISteelGrade> GetValidSteelGrade(IDurabilityScenario scenario, UnitSystem unitSystem, IWall wall, List<ISteelGrade> steelGrades, ISheetSection sheetSection)
        {
            List<ISteelGrade> checkedSteelGrades = new List<ISteelGrade>();
            // A null grade list yields an empty list.
            if (steelGrades == null)
            {
                return checkedSteelGrades;
            }
            // The section must already carry a grade here, since IsSheetPileCorrect rejects a null
            // grade.
            wall.MainPicker.SheetSection = sheetSection;
            List<string> errors;
            if (!IsCalculationPossible(scenario, wall, unitSystem, out errors))
            {
                return checkedSteelGrades;
            }
            foreach (ISteelGrade grade in steelGrades)
            {
                errors.Clear();
                // Each grade is set on the main picker section, which Compute copies per load. The
                // last grade tried stays set.
                wall.MainPicker.SheetSection.Grade = grade;
                List<IDurabilityCheck> checkPair = Compute(scenario, wall, errors);
                if (errors.Count > 0)
                {
                    continue;
                }
                // A grade passes only if every per-load check is valid.
                bool validSP = true;
                foreach (IDurabilityCheck check in checkPair)
                {
                    if (!check.Valid)
                    {
                        validSP = false;
                        break;
                    }
                }
                if (validSP)
                {
                    checkedSteelGrades.Add(grade);
                }
            }
            return checkedSteelGrades;
        }
    }
}
