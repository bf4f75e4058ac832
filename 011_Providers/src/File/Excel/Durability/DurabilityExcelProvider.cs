/*
 * Builds a new durability project from one or two spreadsheet workbooks. The head-wall workbook is
 * read first and creates one scenario per sheet. An optional anchor-wall workbook then fills the
 * anchor wall of existing scenarios, matched by sheet position plus an offset. ReadScenario walks
 * the sheets and hands each one to ReadWall, which reads water levels, load rows and anchor
 * reactions into the wall and the scenario's anchor list. Anchor-wall rows are tied to head-wall
 * anchors by the identifier text in column 7, so the head-wall pass must run first.
 */
using System;
using System.Linq;
using Business.Interfaces;
using System.IO;
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Common;
using Common.Enums;
using Common.Extensions;
using Common.Logging;
using Providers.Calculation;

namespace Providers.File.Excel.Durability
{
    public class DurabilityExcelProvider : IDurabilityExcelProvider
    {
        IDataProvider _dataProvider = null;
        public IAnchorCalculationProvider AnchorCalculationProvider { get; set; }


        public DurabilityExcelProvider(IDataProvider dataProvider, IAnchorCalculationProvider anchorCalculationProvider)
        {
            AnchorCalculationProvider = anchorCalculationProvider;
            _dataProvider = dataProvider;
        }

        /// <summary>
        /// The head-wall file is required, and anchorWallFileName may be null to skip the anchor
        /// wall. Read failures come back as exceptions from ReadScenario, not as a false result.
        /// </summary>
        public bool Load(string headWallFileName, string anchorWallFileName, int offset, out IDurabilityProject project)
        {
            project = _dataProvider.GetProject<IDurabilityScenario>(false) as IDurabilityProject;

            if (!ReadScenario(headWallFileName, project, true, offset)) return false;
            if (anchorWallFileName != null)
            {
                if (!ReadScenario(anchorWallFileName, project, false, offset)) return false;
            }

            return true; ;
        }

        /// <summary>
        /// Reads one sheet into the wall. Row 1 carries the unit switch and the water levels. Load
        /// rows start at the first row (within the first 15) whose column 0 parses as a number, and
        /// they run until a row has no column-0 cell.
        /// </summary>
        private void ReadWall(ISheet wb, IDurabilityScenario scenario, IWall wall, bool isHeadWall)
        {
            double maxZ = double.MinValue;
            UnitSystem unitSystem = UnitSystem.Metric;
            // Row 1, column 0 holds the level unit. Any text other than "m" switches the whole
            // sheet to imperial, and an empty cell keeps metric.
            if (wb.GetRow(1)?.GetCell(0) != null && wb.GetRow(1).GetCell(0).ToString() != "m")
                unitSystem = UnitSystem.Imperial;
            // Column 11 of row 1 holds the back water level and column 10 the front one. Both also
            // count toward the top of the sheet pile.
            if (wb.GetRow(1)?.GetCell(11) != null)
            {
                wall.Geometry.ZWBack = wb.GetRow(1).GetCell(11).ToString().ToMetersOrFeet(unitSystem, 2).Meters;
                maxZ = Math.Max(maxZ, wall.Geometry.ZWBack);
            }
            if (wb.GetRow(1)?.GetCell(10) != null)
            {
                wall.Geometry.ZWFront = wb.GetRow(1).GetCell(10).ToString().ToMetersOrFeet(unitSystem, 2).Meters;
                maxZ = Math.Max(maxZ, wall.Geometry.ZWFront);
            }

            // Scans rows 0 to 14 for a numeric column 0, which skips text header rows. If no such
            // row is found, the method returns with only the water levels set, and Loads and
            // ZTopSheetPile keep their previous values.
            int rowIndex = 0;
            while ((wb.GetRow(rowIndex)?.GetCell(0) == null || !double.TryParse(wb.GetRow(rowIndex).GetCell(0).ToString(), out double _)) && rowIndex < 15) rowIndex++;
            if (rowIndex == 15) return;

            // Loads are cleared only after a data row is found, so a sheet without data keeps the
            // wall's earlier loads.
            wall.Loads.Clear();
            while (wb.GetRow(rowIndex)?.GetCell(0) != null)
            {
                ILoads loads = _dataProvider.Get<ILoads>();
                loads.Z = wb.GetRow(rowIndex).GetCell(0).ToString().ToMetersOrFeet(unitSystem, 2).Meters;
                maxZ = Math.Max(maxZ, loads.Z);

                // Forces are taken in kilonewtons and divided by 1000 before they are stored, so a
                // cell that converts to 250 kN is stored as 0.25.
                if (wb.GetRow(rowIndex)?.GetCell(2) != null)
                    loads.MEd = wb.GetRow(rowIndex).GetCell(2).ToString().ToKNewtonOrKips(unitSystem).Kilonewtons / 1000;

                if (wb.GetRow(rowIndex)?.GetCell(3) != null)
                    loads.VEd = wb.GetRow(rowIndex).GetCell(3).ToString().ToKNewtonOrKipsByMetersOrFeet(unitSystem).Kilonewtons / 1000;
                // A missing normal force cell is read as "0", so NEd is set even when column 12 is
                // absent.
                loads.NEd = (wb?.GetRow(rowIndex)?.GetCell(12)?.ToString() ?? "0").ToKNewtonOrKipsByMetersOrFeet(unitSystem).Kilonewtons / 1000;
                // Displacement is stored as an absolute value in meters, so -12 mm and 12 mm both
                // give 0.012.
                if (wb.GetRow(rowIndex)?.GetCell(1) != null)
                    loads.E = Math.Abs(wb.GetRow(rowIndex).GetCell(1).ToString().ToMillimetersOrInches(unitSystem).Meters);

                IAnchorage anchor = null;
                int anchorNumber = 1;
                string anchorId = string.Empty;
                // anchor on head wall
                if (wb.GetRow(rowIndex)?.GetCell(7) != null && wb.GetRow(rowIndex).GetCell(7).ToString() != string.Empty)
                {
                    anchorId = wb.GetRow(rowIndex).GetCell(7).ToString();
                    if (isHeadWall && anchor == null)
                    {
                        anchor = _dataProvider.GetAnchorLevel(scenario);
                        anchor.Beta = double.NaN;
                        anchor.ZHeadWall = loads.Z;
                        scenario.Anchors.Add(anchor);
                        anchor.ExcelId = anchorId;
                        anchor.Number = anchorNumber;
                        anchorNumber++;
                    }
                    // anchor on anchor wall
                    else if (!isHeadWall)
                    {
                        anchor = scenario.Anchors.Find(x => x.ExcelId == anchorId);
                        if (anchor == null)
                        {
                            anchor = _dataProvider.GetAnchorLevel(scenario);
                            anchor.Beta = double.NaN;
                            scenario.Anchors.Add(anchor);
                            anchor.ExcelId = anchorId;
                            anchor.Number = anchorNumber;
                            anchorNumber++;
                        }
                        anchor.ZAnchorWall = loads.Z;
                    }
                }

                // Columns 8 and 9 hold the ULS and SLS axial reactions and are read only on the
                // head wall. A reaction on a row without an identifier still creates an anchor at
                // that level, and that anchor has no ExcelId.
                if (isHeadWall)
                {
                    if (wb.GetRow(rowIndex)?.GetCell(8) != null)
                    {
                        if (anchor == null)
                        {
                            anchor = _dataProvider.GetAnchorLevel(scenario);
                            anchor.Beta = double.NaN;
                            anchor.ZHeadWall = loads.Z;
                            scenario.Anchors.Add(anchor);
                            anchor.Number = anchorNumber;
                            anchorNumber++;
                        }

                        anchor.ReactionUlsAxialPerUnitLength = wb.GetRow(rowIndex).GetCell(8).ToString().ToKNewtonOrKipsByMetersOrFeet(unitSystem).Kilonewtons / 1000;
                    }
                    if (wb.GetRow(rowIndex)?.GetCell(9) != null)
                    {
                        if (anchor == null)
                        {
                            anchor = _dataProvider.GetAnchorLevel(scenario);
                            anchor.Beta = double.NaN;
                            anchor.ZHeadWall = loads.Z;
                            scenario.Anchors.Add(anchor);
                            anchor.Number = anchorNumber;
                            anchorNumber++;
                        }
                        anchor.ReactionSlsAxialPerUnitLength = wb.GetRow(rowIndex).GetCell(9).ToString().ToKNewtonOrKipsByMetersOrFeet(unitSystem).Kilonewtons / 1000;
                    }
                }

                wall.Loads.Add(loads);
                rowIndex++;
            }
            
            // maxZ always holds a real level here, because at least one load row was read before
            // this point.
            wall.Geometry.ZTopSheetPile = maxZ;
        }
        /// <summary>
        /// WorkbookFactory accepts XLS or XLSX, and sheets are read in index order. The method
        /// returns true or rethrows the logged exception.
        /// </summary>
        private bool ReadScenario(string fileName, IDurabilityProject project, bool isHeadWall, int offset)
        {
            IWorkbook workbook = null;
            ISheet worksheet = null;
            try
            {
                workbook = WorkbookFactory.Create(new FileStream(fileName, FileMode.Open, FileAccess.Read));
                for (int iSheet = 0; iSheet < workbook.NumberOfSheets; iSheet++)
                {
                    worksheet = workbook.GetSheetAt(iSheet);
                    IDurabilityScenario scenario = null;
                    if (isHeadWall)
                    {
                        scenario = _dataProvider.GetScenario(project);
                        scenario.Description = worksheet.SheetName;

                        ReadWall(worksheet, scenario, scenario.HeadWall, isHeadWall);
                        project.Scenarios.Add(scenario);
                    }
                    else
                    {
                        // An offset below 0 or above the scenario count falls back to 0. With 3
                        // scenarios and offset 1, sheet 0 fills scenario 1 and sheet 1 fills
                        // scenario 2. Sheet 2 has no match, so a new scenario is created and
                        // appended.
                        if (offset > project.Scenarios.Count || offset < 0)
                            offset = 0;

                        scenario = iSheet + offset < project.Scenarios.Count ? project.Scenarios[iSheet + offset] : _dataProvider.GetScenario(project);
                        scenario.IsAnchorWallPresent = true;
                        ReadWall(worksheet, scenario, scenario.AnchorWall, isHeadWall);

                        //If we hadn't the right amount of scenario, create more
                        if (iSheet + offset >= project.Scenarios.Count)
                        {
                            scenario.Description = worksheet.SheetName;
                            project.Scenarios.Add(scenario);
                        }
                    }

                    // After each sheet, recommended anchorages are computed for every anchor in
                    // the scenario, including anchors added during the head-wall pass. Nothing is
                    // computed when no anchor calculation provider is set.
                    foreach (var anchor in scenario.Anchors)
                    {
                        if (this.AnchorCalculationProvider != null)
                        {
                            this.AnchorCalculationProvider.GetRecommandedAnchorage(scenario, anchor);
                        }
                    }
                }
            }
            catch (Exception x)
            {
                Logging.Error("Error loading Excel : " + x.Message + " Line: " + x.Source);
                throw x;
            }
            return true;
        }
    }
}
