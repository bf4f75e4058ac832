/*
 * Computes EPD indicator lines for the head wall and the anchor wall and merges them for display.
 * The public CalculateWallEPD first validates a wall's parameters with CheckWallEPDData. It then
 * turns them into reuse, recycle and landfill percentages with one of three methods, and the
 * private CalculateWallEPD uses those shares and a mass multiplier to fill the A1_A3, A4, C3, D
 * and total values of each line from SheetPileProvider. The number-of-cycles and business-practice
 * methods also write ExpectedTimesSSPAreUsed back into realWallParameters. GetWallSynthesis then
 * sorts both walls' lines and sums them position by position into groups sharing an IdType.
 */
#region

using System;
using System.Collections.Generic;
using Business.Durability.EPD;
using Business.Durability.Enums;
using Business.Durability.Interface;
using Business.Interfaces;
using Business.Shared.Interface;
using Common.Enums;
using Common.Language;
using Common.Utils;
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;

#endregion

namespace Providers.Calculation
{
    public class EPDCalculationProvider : CalculationProvider, IEPDCalculationProvider
    {
        [Unity.InjectionConstructor]
        public EPDCalculationProvider(ISheetPileProvider sheetPileProvider) : base(sheetPileProvider)
        {
        }

        /// <summary>
        ///     Sort raws by type
        /// </summary>
        /// <param name="line1"></param>
        /// <param name="line2"></param>
        /// <returns></returns>
        private int SortEpdLines(IEPDLine line1, IEPDLine line2)
        {
            // Sorts ascending by IdType, and by Id within the same IdType. Sorting both walls this
            // way is what lets GetWallSynthesis pair head and anchor lines by index.
            if (line1.IdType < line2.IdType)
            {
                return -1;
            }
            if (line1.IdType > line2.IdType)
            {
                return 1;
            }
            return line1.Id.CompareTo(line2.Id);
        }

        /// <summary>
        ///     Synthesize result for head and anchor wall
        /// </summary>
        /// <param name="durabilityScenario"></param>
        /// <param name="headWallResults"></param>
        /// <param name="anchorWallResults"></param>
        /// <returns></returns>
        public List<IEPDResultSynthesis> GetWallSynthesis(IDurabilityScenario durabilityScenario,
            IEPDWallResult headWallResults, IEPDWallResult anchorWallResults)
        {
            // A wall is shown only when it has lines and its EPD was requested; the anchor wall
            // must also be present.
            var displayHead = headWallResults?.Lines != null && headWallResults.Lines.Count > 0 &&
                              durabilityScenario.CalculateEPDHeadWall;
            var displayAnchor = anchorWallResults?.Lines != null && anchorWallResults.Lines.Count > 0 &&
                                durabilityScenario.IsAnchorWallPresent && durabilityScenario.CalculateEPDAnchorWall;

            // A wall that was requested but has no lines makes the whole synthesis null instead of
            // an empty list.
            if ((headWallResults?.Lines == null || headWallResults.Lines.Count == 0) &&
                durabilityScenario.CalculateEPDHeadWall ||
                (anchorWallResults?.Lines == null || anchorWallResults.Lines.Count == 0) &&
                durabilityScenario.IsAnchorWallPresent && durabilityScenario.CalculateEPDAnchorWall)
            {
                return null;
            }

            var resultSynthesis = new List<IEPDResultSynthesis>();
            if (displayHead)
            {
                headWallResults.Lines.Sort(SortEpdLines);
            }

            if (displayAnchor)
            {
                anchorWallResults.Lines.Sort(SortEpdLines);
            }

            var item = new EPDResultSynthesis();
            // The head wall's lines drive the loop when shown, otherwise the anchor wall's. If the
            // chosen result or its lines are null, an empty list is returned.
            var wallResults = displayHead ? headWallResults : anchorWallResults;
            if (wallResults?.Lines == null)
            {
                return resultSynthesis;
            }
            // Per-use totals are summed only when a single wall is shown, or when both are shown
            // with the same non-zero use count. Head 3 and anchor 3 gives true; head 3 and anchor
            // 4 gives false; both 0 gives false.
            var displayTotal = (displayHead && displayAnchor && headWallResults.ExpectedTimesSSPAreUsed != 0 &&
                                anchorWallResults.ExpectedTimesSSPAreUsed != 0 &&
                                headWallResults.ExpectedTimesSSPAreUsed ==
                                anchorWallResults.ExpectedTimesSSPAreUsed) ||
                               (displayHead && !displayAnchor) || (!displayHead && displayAnchor);
            // The first group takes the IdType of the first sorted line, or 1 when there are no
            // lines.
            item.IdType = wallResults.Lines.Count > 0 ? wallResults.Lines[0].IdType : 1;
            resultSynthesis.Add(item);
            var index = 0;
            for (var i = 0; i < wallResults.Lines.Count; i++)
            {
                var line = new EPDLine();
                // Starting from NaN instead of 0 makes every later addition stay NaN, which marks
                // the combined per-use total as not shown.
                line.TotalPerUse = displayTotal ? 0 : double.NaN;
                // Because the lines are sorted, a change of IdType between neighbours opens a new
                // group. IdTypes 1, 1, 2 give two groups, holding two lines and one line.
                if (i > 0 && wallResults.Lines.Count > i && wallResults.Lines[i].IdType != wallResults.Lines[i - 1].IdType)
                {
                    var newItem = new EPDResultSynthesis();
                    newItem.IdType = wallResults.Lines.Count > 0 ? wallResults.Lines[i].IdType : 1;
                    resultSynthesis.Add(newItem);
                    index++;
                }
                if (displayHead)
                {
                    // Code and ConversionFactor come from the head wall line, and every module
                    // value is summed over the shown walls.
                    line.Code = headWallResults.Lines[i].Code;
                    line.ConversionFactor = headWallResults.Lines[i].ConversionFactor;
                    line.A1_A3 += headWallResults.Lines[i].A1_A3;
                    line.A4 += headWallResults.Lines[i].A4;
                    line.D += headWallResults.Lines[i].D;
                    line.C1 += headWallResults.Lines[i].C1;
                    line.C2 += headWallResults.Lines[i].C2;
                    line.C3 += headWallResults.Lines[i].C3;
                    line.Total += headWallResults.Lines[i].Total;
                    line.TotalPerUse += headWallResults.Lines[i].TotalPerUse;
                }
                if (displayAnchor)
                {
                    // Uses the same index as the head wall, so this assumes that both sorted lists
                    // line up one to one when both walls are shown.
                    line.A1_A3 += anchorWallResults.Lines[i].A1_A3;
                    line.A4 += anchorWallResults.Lines[i].A4;
                    line.D += anchorWallResults.Lines[i].D;
                    line.C1 += anchorWallResults.Lines[i].C1;
                    line.C2 += anchorWallResults.Lines[i].C2;
                    line.C3 += anchorWallResults.Lines[i].C3;
                    line.Total += anchorWallResults.Lines[i].Total;
                    line.TotalPerUse += anchorWallResults.Lines[i].TotalPerUse;
                }
                // Each synthesis entry keeps the original line of each wall, or null for a wall
                // not shown, next to the summed line.
                var synthesis = new EPDLineSynthesis(displayHead ? headWallResults.Lines[i] : null,
                    displayAnchor ? anchorWallResults.Lines[i] : null, line);
                resultSynthesis[index].Lines.Add(synthesis);
            }
            return resultSynthesis;
        }

        /// <summary>
        ///     Check if wall data are correct for EPD calculation
        /// </summary>
        /// <param name="scenario"></param>
        /// <param name="wall"></param>
        /// <param name="wallParameters"></param>
        /// <param name="realWallParameters"></param>
        /// <param name="errors"></param>
        /// <param name="isHeadWall"></param>
        /// <returns></returns>
        public bool CheckWallEPDData(IEPDScenario scenario, IWall wall, IEPDWallParameters wallParameters,
            IEPDWallParameters realWallParameters, List<string> errors, bool isHeadWall)
        {
            var isValid = true;

            // Without recycling and reuse nothing is checked and the data counts as valid.
            if (!wallParameters.IsRecyclingAndReuse)
            {
                return true;
            }
            // Every failing check below adds its own localized message with this wall name and
            // carries on, so one call reports all problems.
            string name = isHeadWall ? LanguageProvider.Get("HeadWall") : LanguageProvider.Get("AnchorWall");

            if (wallParameters.ShowTransport && wallParameters.Transports.Count > 0)
            {
                foreach (var transport in wallParameters.Transports)
                {
                    // The distance is checked after dividing by 1000, the same scaling used when
                    // A4 is summed.
                    if (!CheckField(DataValueType.DistanceTransport, transport.Distance/1000, null))
                    {
                        errors.Add(string.Format(LanguageProvider.GetError("InvalidEPDTransport"), name));
                        isValid = false;
                    }
                }
            }
            if (wallParameters.EpdCalculationMethod == EpdCalculationMethod.BusinessPractices)
            {
                if (wallParameters.CuttingPilesPerUseType == EPDCuttingPilesPerUseType.Length)
                {
                    // The cut must be positive and no longer than InitialLength minus MinLength,
                    // so the first cut still leaves the minimum length. With initial 20 and
                    // minimum 6, cuts up to 14 pass.
                    if (!CheckField(DataValueType.CuttingLength, wallParameters.CuttingLength, null) ||
                        wallParameters.CuttingLength >
                        realWallParameters.InitialLength - realWallParameters.MinLength ||
                        wallParameters.CuttingLength <= 0)
                    {
                        errors.Add(string.Format(LanguageProvider.GetError("InvalidEPDCuttingLength"), name));
                        isValid = false;
                    }
                }
                if (wallParameters.CuttingPilesPerUseType == EPDCuttingPilesPerUseType.Percentage)
                {
                    // The percentage is first turned into a length of the initial length: 10 % of
                    // 20 is 2, which must also be at most 20 − 6 = 14.
                    if (!CheckField(DataValueType.CuttingPercentage, wallParameters.CuttingPercentage, null) ||
                        ((wallParameters.CuttingPercentage*realWallParameters.InitialLength)/100) >
                        realWallParameters.InitialLength - realWallParameters.MinLength ||
                        wallParameters.CuttingPercentage <= 0)
                    {
                        errors.Add(string.Format(LanguageProvider.GetError("InvalidEPDCuttingPercentage"), name));
                        isValid = false;
                    }
                }
                // The initial length must be non-zero and at least both the wall's LSsp and the
                // minimum length.
                if (!CheckField(DataValueType.InitialLength, realWallParameters.InitialLength, null) ||
                    realWallParameters.InitialLength == 0 ||
                    realWallParameters.InitialLength <
                    wall.SteelQuantities.LSsp || realWallParameters.InitialLength < realWallParameters.MinLength)
                {
                    errors.Add(string.Format(LanguageProvider.GetError("InvalidEPDInitialLength"), name));
                    isValid = false;
                }
                if (!CheckField(DataValueType.RecyclingRate, wallParameters.RecyclingRate, null))
                {
                    errors.Add(string.Format(LanguageProvider.GetError("InvalidEPDRecyclingRate"), name));
                    isValid = false;
                }
                if (!CheckField(DataValueType.MinLength, realWallParameters.MinLength, null) ||
                    realWallParameters.MinLength == 0 || realWallParameters.MinLength >= realWallParameters.InitialLength)
                {
                    errors.Add(string.Format(LanguageProvider.GetError("InvalidEPDMinLength"), name));
                    isValid = false;
                }
            }
            else if (wallParameters.EpdCalculationMethod == EpdCalculationMethod.ReuseAndRecycle)
            {
                // Reuse and recycling together may not exceed 100, because landfill is computed as
                // what remains of 100.
                if (!CheckField(DataValueType.Reuse, wallParameters.Reuse, null) ||
                    !CheckField(DataValueType.RecyclingRate, wallParameters.RecyclingRate, null) ||
                    wallParameters.RecyclingRate + wallParameters.Reuse > 100)
                {
                    errors.Add(string.Format(LanguageProvider.GetError("InvalidEPDReuseRecycle"), name));
                    isValid = false;
                }
            }
            else if (wallParameters.EpdCalculationMethod == EpdCalculationMethod.TimeOfUse)
            {
                if (!CheckField(DataValueType.RecyclingRate, wallParameters.RecyclingRate, null))
                {
                    errors.Add(string.Format(LanguageProvider.GetError("InvalidEPDRecyclingRate"), name));
                    isValid = false;
                }
                if (!CheckField(DataValueType.TimesSSpUsed, wallParameters.TimesSSpUsed, null))
                {
                    // The message is formatted with the largest allowed use count, read in metric
                    // from the validation data, followed by the wall name.
                    errors.Add(
                        string.Format(LanguageProvider.GetError("InvalidEPDTimesSSpUsed"),
                            SheetPileProvider.GetValidationData(DataValueType.TimesSSpUsed)
                                .MaxValue(UnitSystem.Metric), name));
                    isValid = false;
                }
            }
            return isValid;
        }

        /// <summary>
        ///     Method to calculate EPD for the wall, depend on the method selected in wall parameters
        /// </summary>
        /// <param name="durabilityScenario"></param>
        /// <param name="scenario"></param>
        /// <param name="wall"></param>
        /// <param name="wallParameters"></param>
        /// <param name="realWallParameters"></param>
        /// <param name="system"></param>
        /// <param name="errors"></param>
        /// <param name="isHeadWall"></param>
        /// <returns></returns>
        public IEPDWallResult CalculateWallEPD(IDurabilityScenario durabilityScenario, IEPDScenario scenario, IWall wall,
            IEPDWallParameters wallParameters, IEPDWallParameters realWallParameters, UnitSystem system,
            List<string> errors, bool isHeadWall)
        {
            // Invalid data gives null, and the reasons are already in errors.
            if (!CheckWallEPDData(scenario, wall, wallParameters, realWallParameters, errors, isHeadWall))
            {
                return null;
            }
            if (wallParameters.EpdCalculationMethod == EpdCalculationMethod.BusinessPractices)
            {
                return CalculateWallEPDBusinessPracticeMethod(durabilityScenario, scenario, wall, wallParameters,
                    realWallParameters, system);
            }
            if (wallParameters.EpdCalculationMethod == EpdCalculationMethod.ReuseAndRecycle)
            {
                return CalculateWallEPDReuseRecycleMethod(durabilityScenario, scenario, wall, wallParameters,
                    realWallParameters, system);
            }
            // Any method other than business practices and reuse-and-recycle is computed as a
            // number of cycles.
            return CalculateWallEPDNumberOfCyclesMethod(durabilityScenario, scenario, wall, wallParameters,
                realWallParameters, system);
        }

        /// <summary>
        ///     Calculate EPD for wall if method is reuse recycle selected
        /// </summary>
        /// <param name="durabilityScenario"></param>
        /// <param name="scenario"></param>
        /// <param name="wall"></param>
        /// <param name="wallParameters"></param>
        /// <param name="realWallParameters"></param>
        /// <param name="system"></param>
        /// <returns></returns>
        private IEPDWallResult CalculateWallEPDReuseRecycleMethod(IDurabilityScenario durabilityScenario,
            IEPDScenario scenario, IWall wall, IEPDWallParameters wallParameters, IEPDWallParameters realWallParameters,
            UnitSystem system)
        {
            var res = new EPDWallResult();
            res.Reuse = wallParameters.Reuse;
            res.Recycle = wallParameters.RecyclingRate;
            // Reuse and recycle are taken as entered. Reuse 60 and recycling 30 leave a landfill
            // of 10.
            res.LandFill = 100 - res.Reuse - res.Recycle;
            // Zero uses is harmless here, because the shared calculation divides by this count
            // only for the other methods.
            res.ExpectedTimesSSPAreUsed = 0;
            return CalculateWallEPD(durabilityScenario, scenario, wall, wallParameters, realWallParameters, system, res);
        }

        /// <summary>
        ///     Calculate EPD for wall if method is number of cycles selected
        /// </summary>
        /// <param name="durabilityScenario"></param>
        /// <param name="scenario"></param>
        /// <param name="wall"></param>
        /// <param name="wallParameters"></param>
        /// <param name="realWallParameters"></param>
        /// <param name="system"></param>
        /// <returns></returns>
        private IEPDWallResult CalculateWallEPDNumberOfCyclesMethod(IDurabilityScenario durabilityScenario,
            IEPDScenario scenario, IWall wall, IEPDWallParameters wallParameters, IEPDWallParameters realWallParameters,
            UnitSystem system)
        {
            var res = new EPDWallResult();
            // With n uses, (n − 1)/n of the steel counts as reused; the double cast keeps the
            // fraction. For n = 4 and a recycling rate of 80, reuse is 75, recycle is 25 × 0.8 =
            // 20 and landfill is 5. With n = 1, reuse is 0.
            res.Reuse = (wallParameters.TimesSSpUsed - 1)/(double) wallParameters.TimesSSpUsed*100;
            res.ExpectedTimesSSPAreUsed = wallParameters.TimesSSpUsed;
            // The count is written into realWallParameters as well as the result.
            realWallParameters.ExpectedTimesSSPAreUsed = res.ExpectedTimesSSPAreUsed;
            res.Recycle = (100 - res.Reuse)*wallParameters.RecyclingRate/100;
            res.LandFill = 100 - res.Reuse - res.Recycle;
            return CalculateWallEPD(durabilityScenario, scenario, wall, wallParameters, realWallParameters, system, res);
        }

        /// <summary>
        ///     Calculate EPD for wall if method is cutting piles selected
        /// </summary>
        /// <param name="durabilityScenario"></param>
        /// <param name="scenario"></param>
        /// <param name="wall"></param>
        /// <param name="wallParameters"></param>
        /// <param name="realWallParameters"></param>
        /// <param name="system"></param>
        /// <returns></returns>
        private IEPDWallResult CalculateWallEPDBusinessPracticeMethod(IDurabilityScenario durabilityScenario,
            IEPDScenario scenario, IWall wall, IEPDWallParameters wallParameters, IEPDWallParameters realWallParameters,
            UnitSystem system)
        {
            var res = new EPDWallResult();
            // With a zero initial length the shares stay at their defaults and only the lines are
            // computed.
            if (realWallParameters.InitialLength != 0)
            {
                var cuttingLength = wallParameters.CuttingPilesPerUseType == EPDCuttingPilesPerUseType.Length
                    ? wallParameters.CuttingLength
                    : (realWallParameters.InitialLength*wallParameters.CuttingPercentage/100.0);
                if (cuttingLength > 0)
                {
                    var actualLength = realWallParameters.InitialLength;
                    res.Reuse = 0;
                    res.Recycle = 0;
                    res.LandFill = 0;
                    var times = 0;
                    // Each pass is one use: one cut is taken off, the length that remains counts
                    // as reused if it is still at least the minimum, and the cut piece is split
                    // between recycle and landfill by the recycling rate. Because the cut is
                    // positive, the loop ends once the length drops below the minimum. For initial
                    // 12, minimum 6, cut 3 and rate 80, reuse adds 9 and 6, and the loop runs 3
                    // times and leaves 3.
                    while (actualLength >= realWallParameters.MinLength)
                    {
                        if ((actualLength - cuttingLength) >= realWallParameters.MinLength)
                        {
                            res.Reuse += (actualLength - cuttingLength);
                        }
                        res.Recycle += cuttingLength*wallParameters.RecyclingRate/100;
                        res.LandFill += cuttingLength*(100 - wallParameters.RecyclingRate)/100;
                        actualLength -= cuttingLength;
                        times++;
                    }
                    // The leftover piece is split like a cut. In the example above, recycle ends
                    // at 9.6 and landfill at 2.4.
                    res.Recycle += actualLength*wallParameters.RecyclingRate/100;
                    res.LandFill += actualLength*(100 - wallParameters.RecyclingRate)/100;
                    res.ExpectedTimesSSPAreUsed = times;
                    realWallParameters.ExpectedTimesSSPAreUsed = res.ExpectedTimesSSPAreUsed;
                    res.ExpectedLength = 0;
                    res.ExpectedPercentage = 0;
                    // The quantities are rescaled to percentages of their sum: 15, 9.6 and 2.4
                    // over 27 give about 55.6, 35.6 and 8.9.
                    var recycleLandFillReuseSum = res.Recycle + res.LandFill + res.Reuse;
                    res.Reuse = (res.Reuse/recycleLandFillReuseSum)*100;
                    res.Recycle = (res.Recycle/recycleLandFillReuseSum)*100;
                    res.LandFill = (res.LandFill/recycleLandFillReuseSum)*100;
                }
                else
                {
                    // A cut that is not positive means the wall is fully reused, and the use count
                    // stays 0.
                    res.Reuse = 100;
                    res.Recycle = 0;
                    res.LandFill = 0;
                }
            }
            return CalculateWallEPD(durabilityScenario, scenario, wall, wallParameters, realWallParameters, system, res);
        }

        /// <summary>
        ///     Calculate EPD for wall for all methods
        /// </summary>
        /// <param name="durabilityScenario"></param>
        /// <param name="scenario"></param>
        /// <param name="wall"></param>
        /// <param name="wallParameters"></param>
        /// <param name="realWallParameters"></param>
        /// <param name="system"></param>
        /// <param name="res"></param>
        /// <returns></returns>
        private IEPDWallResult CalculateWallEPD(IDurabilityScenario durabilityScenario, IEPDScenario scenario, IWall wall,
            IEPDWallParameters wallParameters, IEPDWallParameters realWallParameters, UnitSystem system,
            IEPDWallResult res)
        {
            // Without a sheet section the shares are returned without any lines.
            if (wall.MainPicker.SheetSection == null)
            {
                return res;
            }
            // Eco and EcoPlus sheet piles use their own manufacturing constant per tonne.
            var endOfLifePerTon =
                realWallParameters.SheetPileType == SheetPileTypeEnum.Eco ||
                realWallParameters.SheetPileType == SheetPileTypeEnum.EcoPlus
                    ? Common.Constants.EPDManufacturingEcoSheetPile
                    : Common.Constants.EPDManufacturingSheetPile;
            // The reused share takes back part of the end-of-life value and the recycled share
            // adds its fraction times 1000. lossD sums these, and module D uses it together with
            // each line's scrap value.
            var reuseD = -endOfLifePerTon*res.Reuse/100;
            var recycleD = (res.Recycle/100)*1000;
            var lossD = endOfLifePerTon + reuseD + recycleD;
            // In metric, values are per tonne. Otherwise a short ton is converted to tonnes. In
            // the project calculation, the wall's own steel mass divided by 1000 is used
            // instead.
            var mult = system == UnitSystem.Metric ? 1 : Mass.FromShortTons(1).Tonnes;
            if (scenario.CalculationType == EPDCalculationType.Project)
            {
                mult = wallParameters.EpdCalculationMethod == EpdCalculationMethod.BusinessPractices
                    ? wall.TotalSteelQuantityCalculated(realWallParameters.InitialLength)/1000
                    : (wall.TotalSteelQuantity/1000);
            }
            // The lines are fetched for every call, for the given transports and sheet pile type,
            // and filled in place below.
            res.Lines = SheetPileProvider.GetEPDList(wallParameters.Transports, realWallParameters.SheetPileType);
            foreach (var line in res.Lines)
            {
                if (wallParameters.IsRecyclingAndReuse && durabilityScenario.SumEPDC3AndD)
                {
                    // CRU and MFR take the reuse and recycle percentages times 10. Any other line
                    // adds C4/0.15 scaled by the landfill share: C3 2, C4 0.3 and landfill 5 give
                    // (2 + 0.1) × mult.
                    if (line.Code == "CRU")
                    {
                        line.C3 = res.Reuse*10*mult;
                    }
                    else if (line.Code == "MFR")
                    {
                        line.C3 = res.Recycle*10*mult;
                    }
                    else
                    {
                        line.C3 = (line.C3 + line.C4/0.15*res.LandFill/100)*mult;
                    }
                    // Reads A1_A3 before the SM override and the scaling below, so D uses the
                    // line's unscaled value.
                    line.D = ((-line.A1_A3*res.Reuse/100) + (line.ValueOfScrap*lossD/1000))*mult;
                }
                else
                {
                    line.C3 = 0;
                    line.D = 0;
                }
                // The SM line's A1_A3 becomes the negative end-of-life constant, and is then
                // scaled like every other line.
                if (line.Code == "SM")
                {
                    line.A1_A3 = -endOfLifePerTon;
                }
                line.A1_A3 *= mult;
                if (wallParameters.ShowTransport && durabilityScenario.SumEPDA4)
                {
                    // Each transport line of this EPD line adds its value times the matching
                    // transport's distance/1000 and mult. Only the first transport with the same
                    // Id is used, and the result adds to the A4 value already on the line.
                    var transportLines = SheetPileProvider.GetEPDTransportListFromEPD(line, wallParameters.Transports);
                    foreach (var l in transportLines)
                    {
                        foreach (var t in wallParameters.Transports)
                        {
                            if (l.Id != t.Id)
                            {
                                continue;
                            }
                            line.A4 += l.Value*t.Distance/1000*mult;
                            break;
                        }
                    }
                }
                // The per-use value starts at A1_A3 and adds D and C3 when recycling and the C3
                // and D sum are on.
                line.TotalPerUse = line.A1_A3;
                if (wallParameters.IsRecyclingAndReuse && durabilityScenario.SumEPDC3AndD && durabilityScenario.SumEPDC3AndD)
                {
                    line.TotalPerUse += line.D;
                    line.TotalPerUse += line.C3;
                }
                if (durabilityScenario.SumEPDA4 && wallParameters.ShowTransport)
                {
                    if (wallParameters.EpdCalculationMethod != EpdCalculationMethod.ReuseAndRecycle &&
                        wallParameters.IsRecyclingAndReuse && durabilityScenario.SumEPDC3AndD)
                    {
                        // For methods with a use count, transport is spread over the uses: A4 30
                        // over 3 uses adds 10.
                        line.TotalPerUse += line.A4/res.ExpectedTimesSSPAreUsed;
                    }
                    else
                    {
                        line.TotalPerUse += line.A4;
                    }
                }
                // For SM, CRU and MFR the per-use value becomes the total and the per-use value is
                // zeroed. Other lines multiply it by the use count when one applies, so a per-use
                // value of 12 over 3 uses gives a total of 36.
                if (line.Code == "SM" || line.Code == "CRU" || line.Code == "MFR")
                {
                    line.Total = line.TotalPerUse;
                    line.TotalPerUse = 0;
                }
                else if (wallParameters.EpdCalculationMethod != EpdCalculationMethod.ReuseAndRecycle &&
                         wallParameters.IsRecyclingAndReuse && durabilityScenario.SumEPDC3AndD)
                {
                    line.Total = line.TotalPerUse*res.ExpectedTimesSSPAreUsed;
                }
                else
                {
                    line.Total = line.TotalPerUse;
                }
            }
            return res;
        }
    }
}
