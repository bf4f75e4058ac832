/*
 * Writes Dralelia calculation results to an XLS workbook with one sheet for each result case that
 * finished without a kernel error. Each sheet has a row of localized column titles, then a row of
 * unit labels chosen by the unit system, then one row per level result. Each numeric value goes
 * through a conversion item from the injected provider and is parsed back into a double. The
 * column positions (level, displacement, moment, shear, and normal force in column 12) and the "m"
 * unit cell match what DurabilityExcelProvider reads back.
 */
using System;
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;
using Business.Durability.Interface;
using Business.Dralelia.Interface;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using Common;
using Common.Enums;
using Common.Language;
using Common.Logging;
using Providers.Conversion;
using System.IO;

namespace Providers.File.Excel.Dralelia
{
    public class DraleliaExcelProvider : IDraleliaExcelProvider
    {
        IConversionProvider _conversionProvider;

        public DraleliaExcelProvider(IConversionProvider conversionProvider)
        {
            this._conversionProvider = conversionProvider;
        }

        /// <summary>
        /// The workbook is built in memory and written once, after every case is laid out.
        /// FileMode.Create opens the file first, so an existing file of that name is truncated even
        /// if a later step throws. Cases with an error get no sheet, so a result whose cases all
        /// failed gives a workbook with no sheets.
        /// </summary>
        public void Save(string filename, IDraleliaScenario scenario, IDraleliaResult result, UnitSystem unitSystem)
        {
            try
            {
                using (FileStream fileStream = new FileStream(filename, FileMode.Create, FileAccess.Write))
                {
                    IWorkbook wb = new HSSFWorkbook();
                    foreach (var resultCase in result.Results)
                    {
                        if (resultCase.Error != DraleliaKernelErrorType.NoError)
                            continue;

                        // Sheet names must be unique, or sheet creation throws; a name longer than the
                        // 31 characters of the XLS format is cut to fit.
                        var sheet = wb.CreateSheet(WorkbookUtil.CreateSafeSheetName(result.GetShortCaseName(resultCase)));
                        // Row 0 holds the titles. Columns 7 to 11 are never filled, so normal
                        // force in column 12 sits after five empty columns.
                        var row = sheet.CreateRow(0);
                        row.CreateCell(0).SetCellValue(LanguageProvider.Get("Level"));
                        row.CreateCell(1).SetCellValue(LanguageProvider.Get("Displacement"));
                        row.CreateCell(2).SetCellValue(LanguageProvider.Get("Moment"));
                        row.CreateCell(3).SetCellValue(LanguageProvider.Get("ShearForceRido"));
                        row.CreateCell(4).SetCellValue(LanguageProvider.Get("DistributedLoadRido"));
                        row.CreateCell(5).SetCellValue(LanguageProvider.Get("PressSoil1Rido"));
                        row.CreateCell(6).SetCellValue(LanguageProvider.Get("PressSoil2Rido"));
                        row.CreateCell(12).SetCellValue(LanguageProvider.Get("NormalForce"));

                        row = sheet.CreateRow(1);
                        // The reader treats this cell as the unit switch, where "m" means metric
                        // and any other text means imperial.
                        row.CreateCell(0).SetCellValue(unitSystem == UnitSystem.Imperial ? "ft" : "m");
                        row.CreateCell(1).SetCellValue(unitSystem == UnitSystem.Imperial ? "inch" : "mm");
                        row.CreateCell(2).SetCellValue(unitSystem == UnitSystem.Imperial ? "kips*ft/ft" : "kNm/m");
                        row.CreateCell(3).SetCellValue(unitSystem == UnitSystem.Imperial ? "kips/ft" : "kN/m");
                        row.CreateCell(4).SetCellValue(unitSystem == UnitSystem.Imperial ? "lbf/ft²" : "kN/m²");
                        row.CreateCell(5).SetCellValue(unitSystem == UnitSystem.Imperial ? "lbf/ft²" : "kN/m²");
                        row.CreateCell(6).SetCellValue(unitSystem == UnitSystem.Imperial ? "lbf/ft²" : "kN/m²");
                        row.CreateCell(12).SetCellValue(unitSystem == UnitSystem.Imperial ? "kips/ft" : "kN/m");

                        // Data starts at row 2. A reader that looks for the first row whose column
                        // 0 parses as a number lands here, because both header cells above are
                        // text.
                        for (int i = 0; i < resultCase.LevelResults.Count; i++)
                        {
                            row = sheet.CreateRow(i + 2);

                            // The value is formatted by ToSystem and then run through FromString
                            // for the chosen unit system. The resulting text becomes the cell
                            // value, and text that does not parse is written as 0.
                            ConversionItem<Length> conversionLength = _conversionProvider.Get(DataValueType.UnitLengthMetersOrFeetAcc0Dot01m) as ConversionItem<Length>;
                            row.CreateCell(0).SetCellValue(ToDoubleOrZero(conversionLength.FromString(conversionLength.ToSystem(resultCase.LevelResults[i].Z), unitSystem)));

                            conversionLength = _conversionProvider.Get(DataValueType.UnitLengthMillimetersOrInchesAcc1mm) as ConversionItem<Length>;
                            row.CreateCell(1).SetCellValue(ToDoubleOrZero(conversionLength.FromString(conversionLength.ToSystem(resultCase.LevelResults[i].E), unitSystem)));

                            ConversionItem<Force> conversionForce = _conversionProvider.Get(DataValueType.UnitMomentKNewtonMeterPerMeterOrKipFeetPerFootAcc01) as ConversionItem<Force>;
                            row.CreateCell(2).SetCellValue(ToDoubleOrZero(conversionForce.FromString(conversionForce.ToSystem(resultCase.LevelResults[i].MEd), unitSystem)));

                            conversionForce = _conversionProvider.Get(DataValueType.UnitForceKNewtonPerMeterOrKipPerFootAcc01) as ConversionItem<Force>;
                            // Math.Round rounds shear force to a whole number before conversion,
                            // and halves go to the even neighbour: 12.5 becomes 12 and 13.5
                            // becomes 14.
                            row.CreateCell(3).SetCellValue(ToDoubleOrZero(conversionForce.FromString(conversionForce.ToSystem(Math.Round(resultCase.LevelResults[i].VEd)), unitSystem)));

                            // The distributed load column is written as 0 on every row.
                            row.CreateCell(4).SetCellValue(0);

                            ConversionItem<double> conversionPress = _conversionProvider.Get(DataValueType.UnitForceKNewtonPerSquareMeterOrKipPerSquareFootAcc001) as ConversionItem<double>;
                            row.CreateCell(5).SetCellValue(ToDoubleOrZero(conversionPress.FromString(conversionPress.ToSystem(resultCase.LevelResults[i].PassiveEarthPressure), unitSystem)));

                            conversionPress = _conversionProvider.Get(DataValueType.UnitForceKNewtonPerSquareMeterOrKipPerSquareFootAcc001) as ConversionItem<double>;
                            row.CreateCell(6).SetCellValue(ToDoubleOrZero(conversionPress.FromString(conversionPress.ToSystem(resultCase.LevelResults[i].ActiveEarthPressure), unitSystem)));

                            conversionForce = _conversionProvider.Get(DataValueType.UnitForceKNewtonPerMeterOrKipPerFootAcc01) as ConversionItem<Force>;
                            // Normal force is rounded to a whole number the same way as shear
                            // force.
                            row.CreateCell(12).SetCellValue(ToDoubleOrZero(conversionForce.FromString(conversionForce.ToSystem(Math.Round(resultCase.LevelResults[i].NEd)), unitSystem)));
                        }
                    }
                    wb.Write(fileStream);
                }
            }
            catch (Exception x)
            {
                // Errors are logged and passed on, so the caller can tell that the save failed.
                Logging.Error("Error loading Excel : " + x.Message + " Line: " + x.Source);
                throw;
            }
        }

        /// <summary>
        /// Uses Double.TryParse with the current culture. Null, empty or unparsable text gives 0,
        /// so a failed conversion shows as a zero cell instead of raising an error.
        /// </summary>
        private double ToDoubleOrZero(string text)
        {
            if (!Double.TryParse(text, out double t))
                return 0;

            return t;
        }
    }
}
