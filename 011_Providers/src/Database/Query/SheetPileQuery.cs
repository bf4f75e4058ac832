/*
 * Reads sheet pile sections, steel grades, product series and HZM/AZ wall combinations from an
 * Access database through OleDb, and hands callers copies with most values converted to SI units.
 * Sheet piles and steel grades come from one joined query on first access. Each pile is linked
 * both ways with its allowed grades and a status number, and both lists stay cached in fields for
 * the life of the object. Public pile queries run the cached piles through serie selection,
 * threshold filters and sorting, then copy each result, often with section values picked for one
 * corrosion level from 0 to 7 mm. Yield strength is written into the shared grade objects for the
 * requested unit system before copying, so the last unit system asked for stays on them; HZM/AZ
 * combinations and status notes are queried fresh on every call.
 */
using Business.Durability;
using Business.Dralelia;
using Business.Shared;
using Business.Shared.Interface;
using Common.Configuration;
using Common.Enums;
using Common.Extensions;
using Common.Logging;
using Common.Utils;
using Providers.Database.Data;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using UnitsNet;
using Pressure = UnitsNet.Pressure;
using UnitSystem = Common.Enums.UnitSystem;

namespace Providers.Database.Query
{
    /// <summary>
    /// Keeps every cache in instance fields, so two instances over the same manager each load their
    /// own lists.
    /// </summary>
    public class SheetPileQuery
    {
        #region Members

        /// <summary>
        /// Supplies every query and column read; each method that opens a reader here closes it
        /// before a normal return.
        /// </summary>
        private AccessDataBaseManager _accessManager { get; set; }
        /// <summary>
        /// The database-backed caches stay null until first read; a query with no rows leaves its
        /// cache null, so the next read runs the query again.
        /// </summary>
        private List<IHzmSection> _hzmSections = null;
        /// <summary>
        /// Filled together with _allSteelGrades by InitSheetPiles; each pile holds grade objects
        /// that are also in _allSteelGrades, so the two lists share instances.
        /// </summary>
        private List<DbSheetPile> _allSheetPiles = null;
        private List<DbSteelGrade> _allSteelGrades = null;
        private List<HzmSolutionType> _hzmSolutions = null;
        private List<DataBaseSerieType> _azSeries = null;
        private List<DataBaseSerieType> _series = null;
        /// <summary>
        /// Keyed by the Id column of SteelGradeTypes; key 0 is the fallback type for grades whose
        /// type id has no entry.
        /// </summary>
        private IDictionary<int, SteelGradeType> _steelGradeTypes = null;

        #endregion Members

        #region Constructors

        /// <summary>
        /// Runs no query; each cached list loads through the manager on its first use.
        /// </summary>
        public SheetPileQuery(AccessDataBaseManager accessManager)
        {
            _accessManager = accessManager;
        }
        #endregion Constructors

        #region Methodes

        #region Series

        /// <summary>
        /// Returns the cached Series list itself, so a caller that changes it changes what later
        /// calls see.
        /// </summary>
        public List<DataBaseSerieType> GetMainSeries()
        {
            return Series;
        }

        /// <summary>
        /// Adds HZM_AZ to the database series. Concat builds a new list, so the cached
        /// Series list is not changed.
        /// </summary>
        public List<DataBaseSerieType> GetDraleliaMainSeries()
        {
            return Series.Concat(new List<DataBaseSerieType>()
                {
                    DataBaseSerieType.HZM_AZ
                }).ToList();
        }

        /// <summary>
        /// Returns the shared list of the four AZ width series, not a copy.
        /// </summary>
        public List<DataBaseSerieType> GetAzSeries()
        {
            return AzSeries;
        }
        #endregion Series

        #region SteelGrades
        /// <summary>
        /// Finds the grade by exact name, writes Fy for the unit system into the cached object,
        /// then returns a copy. Because the cache holds the shared instance, every pile linking
        /// this grade now also sees that Fy.
        /// </summary>
        public ISteelGrade GetSteelGrade(string name, UnitSystem unitSystem)
        {
            var sg = AllSteelGrades.Find(x => x.Name == name);
            ComputeSteelGradeUnit(new List<DbSteelGrade>()
                {
                    sg
                }, unitSystem);
            return sg.CopyFrom();
        }

        /// <summary>
        /// Sets Fy on every cached grade first, so each copy carries the Fy for unitSystem; copies
        /// come in grade Order because AllSteelGrades sorts on each read.
        /// </summary>
        public List<ISteelGrade> GetAllSteelGrades(UnitSystem unitSystem)
        {
            ComputeSteelGradeUnit(AllSteelGrades, unitSystem);
            return AllSteelGrades.Select(x => x.CopyFrom()).ToList();
        }

        /// <summary>
        /// Finds the pile by exact name and returns copies of its allowed grades, without their
        /// status numbers, in the order InitSheetPiles linked them, which follows the grade Order
        /// of the SQL sort.
        /// </summary>
        public List<ISteelGrade> GetSteelGradesBySheetSection(ISheetSection sheetSection, UnitSystem unitSystem)
        {
            ComputeSteelGradeUnit(AllSteelGrades, unitSystem);
            var steelGrades = AllSheetPiles.Find(x => x.Name == sheetSection.Name).SteelGrades.Select(x => x.First).ToList();
            ComputeSteelGradeUnit(steelGrades, unitSystem);
            return steelGrades.Select(x => x.CopyFrom()).ToList();
        }
        #endregion SteelGrades

        #region SheetPiles

        /// <summary>
        /// Runs the same serie, filter and sort pipeline as GetPileList, but keeps piles that do
        /// not allow steelGrade and marks them with IsValid false instead of dropping them.
        /// </summary>
        public List<ISheetSection> GetPileListBySteelGrade(DataBaseSerieType serie, string steelGrade, List<Pair<SheetPileFilterType, double>> filter, SheetPileSortType sortType)
        {
            // Starts from the cached list; GetSerie with All hands it on as is, and GetSort builds
            // a new list, so the cache itself is never reordered.
            var listReturned = AllSheetPiles;
            listReturned = GetSerie(serie, listReturned);
            listReturned = BuildFilter(filter, listReturned);
            listReturned = GetSort(sortType, listReturned);
            return listReturned.Select(x =>
            {
                {
                    // Names are compared exactly, so a steelGrade that differs in case or spacing
                    // matches no grade and leaves every section invalid.
                    var section = x.CopyFrom(); section.IsValid = x.SteelGrades.Exists(y => steelGrade == y.First.Name);
                    return section;
                }
            }).ToList();
        }

        /// <summary>
        /// Finds the cached pile by exact name and asks GetSurroundingSheetPiles for the section
        /// values at the whole corrosion levels around corrosion.
        /// </summary>
        public Pair<ISheetSection, ISheetSection> GetSurroundingSheetPilesByCorrosion(ISheetSection pile, double corrosion)
        {
            var sheetPile = AllSheetPiles.Find(x => x.Name == pile.Name);
            return GetSurroundingSheetPiles(sheetPile, corrosion);
        }

        /// <summary>
        /// Copies each chosen pile so callers can change the results without touching the cache;
        /// even with serie All and no filter the list is new, because GetSort always builds one.
        /// </summary>
        public List<ISheetSection> GetPileList(DataBaseSerieType serie, List<Pair<SheetPileFilterType, double>> filter, SheetPileSortType sortType)
        {
            var listReturned = GetSerie(serie, AllSheetPiles);
            listReturned = BuildFilter(filter, listReturned);
            listReturned = GetSort(sortType, listReturned);
            return listReturned.Select(x => x.CopyFrom()).ToList();
        }

        /// <summary>
        /// Returns a copy of the cached pile found by exact name; no corrosion level is applied
        /// here.
        /// </summary>
        public ISheetSection GetSheetPile(string name)
        {
            return AllSheetPiles.Find(x => x.Name == name).CopyFrom();
        }

        /// <summary>
        /// Builds one result per pile of the serie, in pile Order, holding the section for each
        /// corrosion level plus every allowed grade with its status. Fy is set on the cached grades
        /// first so the copied grades carry the value for unitSystem.
        /// </summary>
        public List<SheetPileTempResult> GetAllSheetPilesForAllSteelGrade(DataBaseSerieType serie, UnitSystem unitSystem)
        {
            ComputeSteelGradeUnit(AllSteelGrades, unitSystem);
            // GetSerie with All returns the cache itself, but OrderBy builds a new list, so the
            // loop below never works on the cache.
            var sheetPiles = GetSerie(serie, AllSheetPiles).OrderBy(x => x.Order).ToList();
            var listReturned = new List<SheetPileTempResult>();
            foreach (var s in sheetPiles)
            {
                var result = new SheetPileTempResult();
                // Every level the table holds, 0 to 7 mm.
                for (int i = 0; i <= 7; ++i) result.SheetSections.Add(i, GetSheetPileByCorrosion(s, i));
                // Grades are reordered by their own Order here; the status integer from
                // AllowedSteelGrade travels along as the link's second value.
                foreach (var gr in s.SteelGrades.OrderBy(x => x.First.Order))
                {
                    result.SteelGrades.Add(new SteelGradeLink(gr.First.CopyFrom(), gr.Second));
                }
                listReturned.Add(result);
            }
            return listReturned;
        }

        /// <summary>
        /// Returns an id and description pair per row, or an empty list when the table has no rows;
        /// nothing is cached, so each call queries again.
        /// </summary>
        public List<Pair<int, string>> GetSteelGradeStatus()
        {
            var listReturned = new List<Pair<int, string>>();
            var query = string.Empty;
            query = "SELECT * FROM [Steel Grade - Notes]";
            var reader = _accessManager.ExecuteQuery(query);
            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    listReturned.Add(new Pair<int, string>(_accessManager.GetInt(reader, "Id"), _accessManager.GetString(reader, "Description")));
                }
            }
            reader.Close();
            return listReturned;
        }

        /// <summary>
        /// Lists the wall combinations stored for a solution. For ShiftSheet4 and ShiftSheet5 the
        /// query matches rows whose InfillSheet is empty or null, so section is not used; for other
        /// solutions only rows with InfillSheet equal to section.Name are read.
        /// </summary>
        public List<IHzmAzCombination> GetHzmAzCombinations(HzmSortType sort, ISheetSection section, HzmSolutionType solution)
        {
            var query = string.Empty;
            if (solution != HzmSolutionType.ShiftSheet4 && solution != HzmSolutionType.ShiftSheet5)
            {
                // Only the sheet name goes through EscapeSqlValue; the solution text comes from
                // the enum description.
                query = "SELECT * FROM HzmAzCombinations WHERE " +
                        "HzmSolution = '" + solution.GetDescription() + "' " +
                        "AND InfillSheet = '" + EscapeSqlValue(section.Name) + "' " +
                        "ORDER BY [Order]";
            }
            else
            {
                query = "SELECT * FROM HzmAzCombinations WHERE " +
                        "HzmSolution = '" + solution.GetDescription() + "' " +
                        "AND (InfillSheet = '' OR InfillSheet IS NULL) " +
                        "ORDER BY [Order]";
            }
            var reader = _accessManager.ExecuteQuery(query);
            var listReturned = new List<IHzmAzCombination>();
            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    // Ix0, Weight and Wx,el0 are read with GetInt into Iy, Mass and Wx with no
                    // unit conversion, so they stay in table units, not the SI units
                    // GetPileFromReader produces.
                    var combination = new HzmAzCombination();
                    combination.Name = _accessManager.GetString(reader, "Wall");
                    combination.Iy = _accessManager.GetInt(reader, "Ix0");
                    combination.Mass = _accessManager.GetInt(reader, "Weight");
                    combination.Wx = _accessManager.GetInt(reader, "Wx,el0");
                    combination.BSyst = _accessManager.GetDouble(reader, "Bsyst");
                    combination.KingPileName = _accessManager.GetString(reader, "KingPile");
                    listReturned.Add(combination);
                }
            }
            reader.Close();
            // Sorting happens in memory after reading. With Size or an unknown sort, the SQL [Order]
            // column sets the order.
            switch (sort)
            {
                default:
                case HzmSortType.Size: return listReturned;
                case HzmSortType.Stiffness: return listReturned.OrderBy(x => x.Iy).ToList();
                case HzmSortType.Weight: return listReturned.OrderBy(x => x.Mass).ToList();
                case HzmSortType.Width: return listReturned.OrderBy(x => x.Wx).ToList();
            }
        }

        /// <summary>
        /// Looks up one combination by solution, king pile and, except for ShiftSheet4 and
        /// ShiftSheet5, infill sheet. Only the first matching row is read; further matches are
        /// ignored.
        /// </summary>
        public IHzmAzCombination GetHzmAzCombination(HzmSolutionType solutionType, IHzmSection hzmSection, ISheetSection sheetSection)
        {
            var query = string.Empty;
            if (solutionType != HzmSolutionType.ShiftSheet4 && solutionType != HzmSolutionType.ShiftSheet5)
            {
                query = "SELECT * FROM HzmAzCombinations WHERE " +
                        "HzmSolution = '" + solutionType.GetDescription() + "' " +
                        "AND KingPile = '" + EscapeSqlValue(hzmSection.Name) + "' " +
                        "AND InfillSheet = '" + EscapeSqlValue(sheetSection.Name) + "'";
            }
            else
            {
                query = "SELECT * FROM HzmAzCombinations WHERE " +
                        "HzmSolution = '" + solutionType.GetDescription() + "' " +
                        "AND KingPile = '" + EscapeSqlValue(hzmSection.Name) + "'";
            }
            var reader = _accessManager.ExecuteQuery(query);
            // Created before the read, so a miss still returns a non-null combination with default
            // field values; the miss shows only in the two log lines.
            var combination = new HzmAzCombination();
            if (reader.HasRows)
            {
                reader.Read();
                combination.Name = _accessManager.GetString(reader, "Wall");
                combination.Iy = _accessManager.GetInt(reader, "Ix0");
                combination.Mass = _accessManager.GetInt(reader, "Weight");
                combination.Wx = _accessManager.GetInt(reader, "Wx,el0");
                combination.BSyst = _accessManager.GetDouble(reader, "Bsyst");
                combination.KingPileName = _accessManager.GetString(reader, "KingPile");
            }
            else
            {
                Logging.Error("Failed to find result for query : " + query);
                Logging.Error("Failed to find HZM/AZ combination with solution = " + solutionType.GetDescription() + " and Kingpile = " + hzmSection?.Name + " and AZ = " + sheetSection?.Name);
            }
            reader.Close();
            return combination;
        }
        #endregion SheetPiles

        #region HzmSection & HzmSolution
        /// <summary>
        /// Returns the shared fixed list of six solutions, not a copy.
        /// </summary>
        public List<HzmSolutionType> GetHzmSolutions()
        {
            return HzmSolutions;
        }

        #endregion HzmSection & HzmSolution

        #region Getters

        /// <summary>
        /// Reads every king pile name from HzmPiles once; only Name is set on each HzmSection, and
        /// the result is null when the table has no rows.
        /// </summary>
        public List<IHzmSection> HzmSections
        {
            get
            {
                if (_hzmSections == null)
                {
                    var query = "SELECT * FROM HzmPiles";
                    var reader = _accessManager.ExecuteQuery(query);
                    if (reader.HasRows)
                    {
                        _hzmSections = new List<IHzmSection>();
                        while (reader.Read())
                        {
                            var section = new HzmSection();
                            section.Name = _accessManager.GetString(reader, "HzmPileName");
                            _hzmSections.Add(section);
                        }
                    }
                    reader.Close();
                }
                return _hzmSections;
            }
        }

        /// <summary>
        /// InitSheetPiles fills this cache together with the steel grade cache, so the first read
        /// of either loads both.
        /// </summary>
        private List<DbSheetPile> AllSheetPiles
        {
            get
            {
                if (_allSheetPiles == null)
                {
                    InitSheetPiles();
                }
                return _allSheetPiles;
            }
        }

        /// <summary>
        /// Sorts into a new list on every read. Adding to the result does not reach the cache, but
        /// changing a grade in it does, since the elements are the shared instances.
        /// </summary>
        private List<DbSteelGrade> AllSteelGrades
        {
            get
            {
                if (_allSteelGrades == null)
                {
                    InitSheetPiles();
                }
                return _allSteelGrades.OrderBy(x => x.Order).ToList();
            }
        }

        /// <summary>
        /// Reads one row per pile and allowed grade pair; the LEFT JOINs keep piles that have no
        /// allowed grade, and Serie values starting with HZ are excluded. Rows come sorted by Wall
        /// then grade Order, and the loop relies on that: a new pile starts only when the Wall name
        /// differs from the previous row, so rows of one pile must be adjacent.
        /// </summary>
        private void InitSheetPiles()
        {
            var query = "SELECT * FROM " +
                "(SheetPiles " +
                "LEFT JOIN AllowedSteelGrade ON SheetPiles.Wall = AllowedSteelGrade.SheetPileName) " +
                "LEFT JOIN [Steel Grades] ON AllowedSteelGrade.SteelGradeName = [Steel Grades].`Steel Grades` " +
                "WHERE Serie NOT LIKE \"HZ%\" " +
                "ORDER BY Wall, `Steel Grades`.Order";
            var reader = _accessManager.ExecuteQuery(query);
            if (reader.HasRows)
            {
                _allSteelGrades = new List<DbSteelGrade>();
                _allSheetPiles = new List<DbSheetPile>();
                // The first row is handled before the loop to seed lastSheetPile; its grade needs
                // no duplicate check because both lists are still empty.
                reader.Read();
                var lastSheetPile = GetPileFromReader(reader);
                var currentSheetPile = lastSheetPile;
                DbSteelGrade steelGrade = GetSteelGradeFromReader(reader);
                var status = _accessManager.GetInt(reader, "Status");
                currentSheetPile.SteelGrades.Add(new Pair<DbSteelGrade, int>(steelGrade, status));
                steelGrade.SheetPiles.Add(new Pair<DbSheetPile, int>(currentSheetPile, status));
                _allSheetPiles.Add(currentSheetPile);
                _allSteelGrades.Add(steelGrade);
                while (reader.Read())
                {
                    var sheetPile = GetPileFromReader(reader);
                    // When the name repeats, the freshly read pile object is dropped and this
                    // row's grade is attached to currentSheetPile.
                    if (lastSheetPile.Name != sheetPile.Name)
                    {
                        currentSheetPile = sheetPile;
                        _allSheetPiles.Add(currentSheetPile);
                    }
                    steelGrade = GetSteelGradeFromReader(reader);
                    // Reuses the grade instance already loaded under the same name, so every pile
                    // links one shared object per grade. AllSteelGrades sorts a new list on each
                    // pass but holds the same instances, so the else branch adds to the real
                    // cache.
                    var gr = AllSteelGrades.Find(x => x.Name == steelGrade.Name);
                    if (gr != null) steelGrade = gr;
                    else _allSteelGrades.Add(steelGrade);
                    // Status is stored on both sides of the link, so pile.SteelGrades and
                    // steelGrade.SheetPiles carry the same number for a pair.
                    status = _accessManager.GetInt(reader, "Status");
                    currentSheetPile.SteelGrades.Add(new Pair<DbSteelGrade, int>(steelGrade, status));
                    steelGrade.SheetPiles.Add(new Pair<DbSheetPile, int>(currentSheetPile, status));
                    lastSheetPile = currentSheetPile;
                }
            }
            reader.Close();
        }

        /// <summary>
        /// Built once; the same list instance is returned on every read.
        /// </summary>
        public List<HzmSolutionType> HzmSolutions
        {
            get
            {
                if (_hzmSolutions == null)
                {
                    _hzmSolutions = new List<HzmSolutionType>() {
                        HzmSolutionType.KingPile,
                        HzmSolutionType.Shaft,
                        HzmSolutionType.ShiftSheet2,
                        HzmSolutionType.ShiftSheet3,
                        HzmSolutionType.ShiftSheet4,
                        HzmSolutionType.ShiftSheet5
                    };
                }
                return _hzmSolutions;
            }
        }

        private List<DataBaseSerieType> AzSeries
        {
            get
            {
                if (_azSeries == null)
                {
                    _azSeries = new List<DataBaseSerieType> {
                        DataBaseSerieType.AZ,
                        DataBaseSerieType.AZ_750,
                        DataBaseSerieType.AZ_770_700,
                        DataBaseSerieType.AZ_800
                    };
                }
                return _azSeries;
            }
        }

        /// <summary>
        /// Maps each SheetPileTypes.Type text to a DataBaseSerieType through its description,
        /// following the table's Order column. A text with no matching description throws
        /// ArgumentException and is skipped, so the list can be shorter than the table.
        /// </summary>
        private List<DataBaseSerieType> Series
        {
            get
            {
                if (_series == null)
                {
                    var query = "SELECT * FROM SheetPileTypes ORDER BY SheetPileTypes.Order ASC";
                    var reader = _accessManager.ExecuteQuery(query);
                    if (reader.HasRows)
                    {
                        _series = new List<DataBaseSerieType>();
                        while (reader.Read())
                        {
                            try
                            {
                                var type = _accessManager.GetString(reader, "Type").GetValueFromDescription<DataBaseSerieType>();
                                _series.Add(type);
                            }
                            catch (ArgumentException)
                            {
                                // ignored bug in data base
                            }
                        }
                    }
                    reader.Close();
                }
                return _series;
            }
        }

        /// <summary>
        /// Builds the grade type table once, joined with Texts so each row carries one text column
        /// per configured language.
        /// </summary>
        private IDictionary<int, SteelGradeType> SteelGradeTypes
        {
            get
            {
                if (_steelGradeTypes == null)
                {
                    var query = "SELECT * FROM SteelGradeTypes " +
                        "LEFT JOIN Texts ON Texts.id_text = SteelGradeTypes.Type";
                    var reader = _accessManager.ExecuteQuery(query);
                    if (reader.HasRows)
                    {
                        _steelGradeTypes = new Dictionary<int, SteelGradeType>();
                        // Seeded before the rows so key 0 exists even when no row has Id 0;
                        // GetSteelGradeFromReader falls back to it.
                        _steelGradeTypes.Add(0, new SteelGradeType() { Type = SteelGradeTypeEnum.Undefined });
                        while (reader.Read())
                        {
                            // Stored by indexer at the end of the try, so a row with a repeated Id
                            // replaces the earlier entry instead of throwing as Add would.
                            var gradeType = new SteelGradeType();
                            try
                            {
                                var id = _accessManager.GetInt(reader, "Id");
                                // Enum.Parse accepts any numeric string, even one with no named
                                // member, so the IsDefined check below is what skips ids outside
                                // SteelGradeTypeEnum.
                                var type = (SteelGradeTypeEnum)Enum.Parse(typeof(SteelGradeTypeEnum), id.ToString());
                                if (!Enum.IsDefined(typeof(SteelGradeTypeEnum), type))
                                {
                                    continue;
                                }
                                gradeType.Type = type;
                                gradeType.Order = _accessManager.GetInt(reader, "Order");
                                // Each language code from the configuration is also read as a
                                // column name of the Texts join.
                                foreach (var lang in ConfigurationHandler.Languages.Select(x => x.First))
                                {
                                    gradeType.Translations.Add(lang, _accessManager.GetString(reader, lang));
                                }
                                // A row with Id 0 gives the grades of no special type their texts.
                                _steelGradeTypes[id] = gradeType;
                            }
                            catch (ArgumentException)
                            {
                                // ignored bug in data base
                            }
                        }
                    }
                    reader.Close();
                }
                return _steelGradeTypes;
            }
        }
        #endregion Getters
        #region Privates

        /// <summary>
        /// Doubles single quotes so a name can sit inside a quoted SQL literal: AZ'1 becomes AZ''1.
        /// Null stays null, and string concatenation then inserts nothing, giving an empty literal
        /// ''.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Returns the section values at the two whole corrosion levels that bracket corrosion,
        /// higher level first. Trace for 2.4: the fraction 0.4 is not near zero, so max is Ceiling
        /// 3 and first is the 3 mm section; 0.4 lies between Epsilon and 0.99999, so second is the
        /// 2 mm section; 3 &gt; 2.4 &gt; 2 gives (3 mm, 2 mm).
        /// </summary>
        private Pair<ISheetSection, ISheetSection> GetSurroundingSheetPiles(DbSheetPile pile, double corrosion)
        {
            ISheetSection first = null, second = null;
            var max = (Math.Abs(corrosion % 1.0) < Common.Constants.Epsilon) ? corrosion : Math.Ceiling(corrosion);
            // A level above 7 or below 0 reaches no case in GetSheetPileByCorrosion, so that
            // section keeps its copied values and only Corrosion changes.
            first = GetSheetPileByCorrosion(pile, (int)max);
            if (corrosion % 1.0 > Common.Constants.Epsilon && corrosion % 1.0 < 0.99999)
            { second = GetSheetPileByCorrosion(pile, (int)Math.Floor(corrosion)); }

            // A whole value such as 3.0 leaves second null and returns (3 mm, null). So does a
            // fraction of at least 0.99999: 2.999995 gives Ceiling 3 and no lower level.
            if (second == null || (first != null && Math.Abs(first.Corrosion - corrosion) < Common.Constants.Epsilon))
            {
                return new Pair<ISheetSection, ISheetSection>(first, null);
            }
            if (first != null && second != null && ((first.Corrosion > corrosion && second.Corrosion < corrosion) ||
                (second.Corrosion > corrosion && first.Corrosion < corrosion)))
            {
                if (first.Corrosion > second.Corrosion) return new Pair<ISheetSection, ISheetSection>(first, second);
                else return new Pair<ISheetSection, ISheetSection>(second, first);
            }
            return null;
        }

        /// <summary>
        /// Selects piles for a product serie. AU, CAU, CU, PU and similar series go by name prefix,
        /// while AZ_750, AZ_770_700 and AZ_800 go by Bs system width in metres (0.75, 0.70 or 0.77,
        /// and 0.80). AZ takes every current Z pile. All and unknown values return the input list
        /// itself, not a copy.
        /// </summary>
        private List<DbSheetPile> GetSerie(DataBaseSerieType serie, List<DbSheetPile> sheetPiles)
        {
            switch (serie)
            {
                default:
                case DataBaseSerieType.All: return sheetPiles;

                // Every case except All, Old and HZM_AZ drops piles flagged IsOld. Prefix tests
                // use StartsWith on the trimmed Wall name, so AU does not match CAU and PU does
                // not match PAU.
                case DataBaseSerieType.AU: return sheetPiles.Where(x => x.Type == SheetPileType.UPile && !IsOldSheetPile(x) && x.Name.StartsWith("AU")).ToList();

                case DataBaseSerieType.AZ: return sheetPiles.Where(x => x.Type == SheetPileType.ZPile && !IsOldSheetPile(x)).ToList();
                // Bs is compared within Common.Constants.Epsilon rather than with ==, since widths
                // are doubles.
                case DataBaseSerieType.AZ_750: return sheetPiles.Where(x => x.Type == SheetPileType.ZPile && !IsOldSheetPile(x) && Math.Abs(x.Bs - 0.750) < Common.Constants.Epsilon).ToList();
                case DataBaseSerieType.AZ_770_700: return sheetPiles.Where(x => x.Type == SheetPileType.ZPile && !IsOldSheetPile(x) && (Math.Abs(x.Bs - 0.770) < Common.Constants.Epsilon || Math.Abs(x.Bs - 0.700) < Common.Constants.Epsilon)).ToList();
                case DataBaseSerieType.AZ_800: return sheetPiles.Where(x => x.Type == SheetPileType.ZPile && !IsOldSheetPile(x) && Math.Abs(x.Bs - 0.800) < Common.Constants.Epsilon).ToList();

                case DataBaseSerieType.CAU: return sheetPiles.Where(x => x.Type == SheetPileType.UPile && !IsOldSheetPile(x) && x.Name.StartsWith("CAU")).ToList();
                case DataBaseSerieType.CAZ: return sheetPiles.Where(x => x.Type == SheetPileType.ZPile && !IsOldSheetPile(x) && x.Name.StartsWith("CAZ")).ToList();
                case DataBaseSerieType.CGU: return sheetPiles.Where(x => x.Type == SheetPileType.UPile && !IsOldSheetPile(x) && x.Name.StartsWith("CGU")).ToList();
                case DataBaseSerieType.CU: return sheetPiles.Where(x => x.Type == SheetPileType.UPile && !IsOldSheetPile(x) && x.Name.StartsWith("CU")).ToList();
                case DataBaseSerieType.GU: return sheetPiles.Where(x => x.Type == SheetPileType.UPile && !IsOldSheetPile(x) && x.Name.StartsWith("GU")).ToList();

                case DataBaseSerieType.Old: return sheetPiles.Where(x => IsOldSheetPile(x)).ToList();

                case DataBaseSerieType.PAL: return sheetPiles.Where(x => x.Type == SheetPileType.UPile && !IsOldSheetPile(x) && x.Name.StartsWith("PAL")).ToList();
                case DataBaseSerieType.PAU: return sheetPiles.Where(x => x.Type == SheetPileType.UPile && !IsOldSheetPile(x) && x.Name.StartsWith("PAU")).ToList();
                case DataBaseSerieType.PAZ: return sheetPiles.Where(x => x.Type == SheetPileType.UPile && !IsOldSheetPile(x) && x.Name.StartsWith("PAZ")).ToList();
                case DataBaseSerieType.PU: return sheetPiles.Where(x => x.Type == SheetPileType.UPile && !IsOldSheetPile(x) && x.Name.StartsWith("PU")).ToList();

                // Ignores type and IsOld and keeps only the piles named as infill sheets in
                // HzmAzCombinations.
                case DataBaseSerieType.HZM_AZ: return GetSheetPileWithHzm(sheetPiles);
            }
        }

        /// <summary>
        /// The one place old piles are recognised; every serie case except All and HZM_AZ calls it.
        /// </summary>
        private bool IsOldSheetPile(DbSheetPile sheetPile)
        {
            return sheetPile.IsOld;
        }

        /// <summary>
        /// Runs a DISTINCT query over InfillSheet on each call and keeps the input piles whose name
        /// matches one of those values exactly. Output follows the order of the query rows, not
        /// pile Order, and infill names with no matching pile are skipped.
        /// </summary>
        private List<DbSheetPile> GetSheetPileWithHzm(List<DbSheetPile> sheetPiles)
        {
            var query = string.Empty;
            query = "SELECT DISTINCT(InfillSheet) FROM HzmAzCombinations";
            var reader = _accessManager.ExecuteQuery(query);
            var listReturned = new List<DbSheetPile>();
            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    // GetString runs once per pile tested inside Find, since the lambda reads the
                    // current row each time.
                    var sheet = sheetPiles.Find(x => x.Name == _accessManager.GetString(reader, "InfillSheet"));
                    if (sheet != null) listReturned.Add(sheet);
                }
            }
            reader.Close();
            return listReturned;
        }

        /// <summary>
        /// Always returns a new list. OrderBy is stable, so piles with equal keys keep their input
        /// order, and unknown sort values fall through to Order.
        /// </summary>
        private List<DbSheetPile> GetSort(SheetPileSortType sortType, IEnumerable<DbSheetPile> sheetPiles)
        {
            switch (sortType)
            {
                case SheetPileSortType.ByWeightPerSquareMeterDecreasing: return sheetPiles.OrderBy(x => x.IIni).ToList();
                case SheetPileSortType.ByWeightPerUnitsProfile: return sheetPiles.OrderBy(x => x.WelIni).ToList();
                case SheetPileSortType.ByWeightPerUnitsSurfaceAreaStrip: return sheetPiles.OrderBy(x => x.WSspIni).ToList();
                default:
                case SheetPileSortType.Default: return sheetPiles.OrderBy(x => x.Order).ToList();
            }
        }

        /// <summary>
        /// Applies each filter in turn and keeps only piles strictly above the threshold, so
        /// filters combine as AND. Thresholds arrive in cm^4 or mm and are converted to the metre
        /// units GetPileFromReader stores: (IthresholdValue, 20000) keeps piles with IIni &gt;
        /// 0.0002 m^4, and (ThresholdWebThickness, 10) keeps TwIni &gt; 0.01 m.
        /// </summary>
        private List<DbSheetPile> BuildFilter(List<Pair<SheetPileFilterType, double>> filters, List<DbSheetPile> sheetPiles)
        {
            // Null or empty filters return the input list itself; both callers still end with a
            // new list because GetSort runs next.
            if (filters == null || filters.Count == 0) return sheetPiles;
            foreach (var filter in filters)
            {
                if (filter.First == SheetPileFilterType.IthresholdValue)
                    sheetPiles = sheetPiles.Where(x => x.IIni > AreaMomentOfInertia.FromCentimetersToTheFourth(filter.Second).MetersToTheFourth).ToList();
                else if (filter.First == SheetPileFilterType.ThresholdWebThickness)
                    sheetPiles = sheetPiles.Where(x => x.TwIni > Length.FromMillimeters(filter.Second).Meters).ToList();
                else if (filter.First == SheetPileFilterType.ThresholdFlangeThickness)
                    sheetPiles = sheetPiles.Where(x => x.TfIni > Length.FromMillimeters(filter.Second).Meters).ToList();
            }
            return sheetPiles;
        }

        /// <summary>
        /// Serie is trimmed before matching: Z, JaggedZ, old Z and CAZ-AZ give ZPile; U, JaggedU
        /// and old U give UPile; any other text gives Null.
        /// </summary>
        private SheetPileType GetSerieFromReader(OleDbDataReader reader)
        {
            var serie = _accessManager.GetString(reader, "Serie").Trim();
            if (serie == "Z" || serie == "JaggedZ" || serie == "old Z" || serie == "CAZ-AZ")
                return SheetPileType.ZPile;
            else if (serie == "U" || serie == "JaggedU" || serie == "old U")
                return SheetPileType.UPile;
            else return SheetPileType.Null;
        }

        /// <summary>
        /// Copies the pile and replaces Area, I, Wel and Wpl with the column set for the given
        /// level, so 3 takes A3, I3, Wel3 and Wpl3. Height and thicknesses are not changed, and a
        /// level outside 0 to 7 matches no case, leaving the copied values with only Corrosion
        /// updated.
        /// </summary>
        private ISheetSection GetSheetPileByCorrosion(DbSheetPile pile, int corrosion)
        {
            var sheetPile = pile.CopyFrom();
            switch (corrosion)
            {
                case 0:
                    sheetPile.Area = pile.AreaIni;
                    sheetPile.I = pile.IIni;
                    sheetPile.Wel = pile.WelIni;
                    sheetPile.Wpl = pile.WplIni;
                    break;

                case 1:
                    sheetPile.Area = pile.A1;
                    sheetPile.I = pile.I1;
                    sheetPile.Wel = pile.Wel1;
                    sheetPile.Wpl = pile.Wpl1;
                    break;

                case 2:
                    sheetPile.Area = pile.A2;
                    sheetPile.I = pile.I2;
                    sheetPile.Wel = pile.Wel2;
                    sheetPile.Wpl = pile.Wpl2;
                    break;

                case 3:
                    sheetPile.Area = pile.A3;
                    sheetPile.I = pile.I3;
                    sheetPile.Wel = pile.Wel3;
                    sheetPile.Wpl = pile.Wpl3;
                    break;

                case 4:
                    sheetPile.Area = pile.A4;
                    sheetPile.I = pile.I4;
                    sheetPile.Wel = pile.Wel4;
                    sheetPile.Wpl = pile.Wpl4;
                    break;

                case 5:
                    sheetPile.Area = pile.A5;
                    sheetPile.I = pile.I5;
                    sheetPile.Wel = pile.Wel5;
                    sheetPile.Wpl = pile.Wpl5;
                    break;

                case 6:
                    sheetPile.Area = pile.A6;
                    sheetPile.I = pile.I6;
                    sheetPile.Wel = pile.Wel6;
                    sheetPile.Wpl = pile.Wpl6;
                    break;

                case 7:
                    sheetPile.Area = pile.A7;
                    sheetPile.I = pile.I7;
                    sheetPile.Wel = pile.Wel7;
                    sheetPile.Wpl = pile.Wpl7;
                    break;
            }
            sheetPile.Corrosion = corrosion;
            return sheetPile;
        }

        /// <summary>
        /// Maps one joined row to a pile. Most lengths go from mm to m, areas from cm^2 to m^2,
        /// moduli from cm^3 to m^3 and inertia from cm^4 to m^4, while Weight, alpha and EI are
        /// copied without conversion.
        /// </summary>
        private DbSheetPile GetPileFromReader(OleDbDataReader reader)
        {
            var pile = new DbSheetPile();
            // Name is trimmed here, and every lookup in this class compares names exactly, so the
            // trim decides what matches.
            pile.Name = _accessManager.GetString(reader, "Wall").Trim();
            pile.Alpha = _accessManager.GetDouble(reader, "alpha");
            pile.BfOut = Length.FromMillimeters(_accessManager.GetDouble(reader, "bout")).Meters;
            pile.BfIn = Length.FromMillimeters(_accessManager.GetDouble(reader, "bin")).Meters;
            pile.Bf = Length.FromMillimeters(_accessManager.GetDouble(reader, "bflange")).Meters;
            pile.HIni = Length.FromMillimeters(_accessManager.GetDouble(reader, "Height")).Meters;
            pile.R0 = Length.FromMillimeters(_accessManager.GetDouble(reader, "r0")).Meters;
            pile.TfIni = Length.FromMillimeters(_accessManager.GetDouble(reader, "tflange")).Meters;
            pile.TwIni = Length.FromMillimeters(_accessManager.GetDouble(reader, "tweb")).Meters;
            pile.WSspIni = _accessManager.GetDouble(reader, "Weight");
            // Bsyst is doubled before the mm to m step: a Bsyst of 700 gives Bd = 1.4 m.
            pile.Bd = Length.FromMillimeters(_accessManager.GetDouble(reader, "Bsyst") * 2).Meters;
            // The Megapascals and Meters round trips leave the value unchanged, so c ant, l ec and
            // Max L keep their table values.
            pile.Cant = Pressure.FromMegapascals(_accessManager.GetDouble(reader, "c ant")).Megapascals;
            pile.Lec = Length.FromMeters(_accessManager.GetDouble(reader, "l ec")).Meters;
            pile.Kl = Length.FromMillimeters(_accessManager.GetDouble(reader, "kl")).Meters;
            // Fec,355 is divided by 1000 and the kilonewton round trip keeps that, so 250000 in
            // the table becomes 250.
            pile.Fec355 = Force.FromKilonewtons(_accessManager.GetDouble(reader, "Fec,355") / 1000).Kilonewtons;
            pile.Sy = Volume.FromCubicCentimeters(_accessManager.GetDouble(reader, "Sy")).CubicMeters;
            pile.EI = _accessManager.GetDouble(reader, "EI");
            pile.Bc = Length.FromMillimeters(_accessManager.GetDouble(reader, "bc")).Meters;
            pile.MaxL = Length.FromMeters(_accessManager.GetDouble(reader, "Max L")).Meters;
            pile.Serie = _accessManager.GetString(reader, "Serie");
            // Qualified column name, because the join returns both SheetPiles.Order and Steel
            // Grades.Order.
            pile.Order = _accessManager.GetInt(reader, "SheetPiles.Order");
            // Serie is compared untrimmed here; Type drives every GetSerie case except All, Old
            // and HZM_AZ.
            if (pile.Serie == "Z" || pile.Serie == "JaggedZ" || pile.Serie == "old Z" || pile.Serie == "CAZ-AZ")
                pile.Type = SheetPileType.ZPile;
            else if (pile.Serie == "U" || pile.Serie == "JaggedU" || pile.Serie == "old U")
                pile.Type = SheetPileType.UPile;
            else pile.Type = SheetPileType.Null;
            pile.DefaultBa = Length.FromMillimeters(_accessManager.GetDouble(reader, "Default ba")).Meters;
            pile.DefaultTa = Length.FromMillimeters(_accessManager.GetDouble(reader, "Default ta")).Meters;
            pile.DefaultHa = Length.FromMillimeters(_accessManager.GetDouble(reader, "Default ha")).Meters;
            pile.MaxBa = Length.FromMillimeters(_accessManager.GetDouble(reader, "Max ba")).Meters;
            pile.MinBa = Length.FromMillimeters(_accessManager.GetDouble(reader, "Min ba")).Meters;
            // c is converted from mm to m before SetCValue stores it, so 12 becomes 0.012.
            var c = 0.0;
            c = _accessManager.GetDouble(reader, "c");
            c = Length.FromMillimeters(c).Meters;
            pile.SetCValue(c);
            // Columns A, Ix, Wx,pl and Wx,el carry a suffix 0 to 7 for each corrosion level.
            // Suffix 0 fills the Ini values, and 1 to 7 the numbered ones that
            // GetSheetPileByCorrosion reads. Ix0 of 20000 cm^4 becomes IIni = 0.0002 m^4, and A0
            // of 150 cm^2 becomes 0.015 m^2.
            pile.AreaIni = Area.FromSquareCentimeters(_accessManager.GetDouble(reader, string.Format("A{0}", 0))).SquareMeters;
            pile.IIni = AreaMomentOfInertia.FromCentimetersToTheFourth(_accessManager.GetDouble(reader, string.Format("Ix{0}", 0))).MetersToTheFourth;
            pile.WplIni = Volume.FromCubicCentimeters(_accessManager.GetDouble(reader, string.Format("Wx,pl{0}", 0))).CubicMeters;
            pile.WelIni = Volume.FromCubicCentimeters(_accessManager.GetDouble(reader, string.Format("Wx,el{0}", 0))).CubicMeters;
            pile.A1 = Area.FromSquareCentimeters(_accessManager.GetDouble(reader, string.Format("A{0}", 1))).SquareMeters;
            pile.I1 = AreaMomentOfInertia.FromCentimetersToTheFourth(_accessManager.GetDouble(reader, string.Format("Ix{0}", 1))).MetersToTheFourth;
            pile.Wpl1 = Volume.FromCubicCentimeters(_accessManager.GetDouble(reader, string.Format("Wx,pl{0}", 1))).CubicMeters;
            pile.Wel1 = Volume.FromCubicCentimeters(_accessManager.GetDouble(reader, string.Format("Wx,el{0}", 1))).CubicMeters;
            pile.A2 = Area.FromSquareCentimeters(_accessManager.GetDouble(reader, string.Format("A{0}", 2))).SquareMeters;
            pile.I2 = AreaMomentOfInertia.FromCentimetersToTheFourth(_accessManager.GetDouble(reader, string.Format("Ix{0}", 2))).MetersToTheFourth;
            pile.Wpl2 = Volume.FromCubicCentimeters(_accessManager.GetDouble(reader, string.Format("Wx,pl{0}", 2))).CubicMeters;
            pile.Wel2 = Volume.FromCubicCentimeters(_accessManager.GetDouble(reader, string.Format("Wx,el{0}", 2))).CubicMeters;
            pile.A3 = Area.FromSquareCentimeters(_accessManager.GetDouble(reader, string.Format("A{0}", 3))).SquareMeters;
            pile.I3 = AreaMomentOfInertia.FromCentimetersToTheFourth(_accessManager.GetDouble(reader, string.Format("Ix{0}", 3))).MetersToTheFourth;
            pile.Wpl3 = Volume.FromCubicCentimeters(_accessManager.GetDouble(reader, string.Format("Wx,pl{0}", 3))).CubicMeters;
            pile.Wel3 = Volume.FromCubicCentimeters(_accessManager.GetDouble(reader, string.Format("Wx,el{0}", 3))).CubicMeters;
            pile.A4 = Area.FromSquareCentimeters(_accessManager.GetDouble(reader, string.Format("A{0}", 4))).SquareMeters;
            pile.I4 = AreaMomentOfInertia.FromCentimetersToTheFourth(_accessManager.GetDouble(reader, string.Format("Ix{0}", 4))).MetersToTheFourth;
            pile.Wpl4 = Volume.FromCubicCentimeters(_accessManager.GetDouble(reader, string.Format("Wx,pl{0}", 4))).CubicMeters;
            pile.Wel4 = Volume.FromCubicCentimeters(_accessManager.GetDouble(reader, string.Format("Wx,el{0}", 4))).CubicMeters;
            pile.A5 = Area.FromSquareCentimeters(_accessManager.GetDouble(reader, string.Format("A{0}", 5))).SquareMeters;
            pile.I5 = AreaMomentOfInertia.FromCentimetersToTheFourth(_accessManager.GetDouble(reader, string.Format("Ix{0}", 5))).MetersToTheFourth;
            pile.Wpl5 = Volume.FromCubicCentimeters(_accessManager.GetDouble(reader, string.Format("Wx,pl{0}", 5))).CubicMeters;
            pile.Wel5 = Volume.FromCubicCentimeters(_accessManager.GetDouble(reader, string.Format("Wx,el{0}", 5))).CubicMeters;
            pile.A6 = Area.FromSquareCentimeters(_accessManager.GetDouble(reader, string.Format("A{0}", 6))).SquareMeters;
            pile.I6 = AreaMomentOfInertia.FromCentimetersToTheFourth(_accessManager.GetDouble(reader, string.Format("Ix{0}", 6))).MetersToTheFourth;
            pile.Wpl6 = Volume.FromCubicCentimeters(_accessManager.GetDouble(reader, string.Format("Wx,pl{0}", 6))).CubicMeters;
            pile.Wel6 = Volume.FromCubicCentimeters(_accessManager.GetDouble(reader, string.Format("Wx,el{0}", 6))).CubicMeters;
            pile.A7 = Area.FromSquareCentimeters(_accessManager.GetDouble(reader, string.Format("A{0}", 7))).SquareMeters;
            pile.I7 = AreaMomentOfInertia.FromCentimetersToTheFourth(_accessManager.GetDouble(reader, string.Format("Ix{0}", 7))).MetersToTheFourth;
            pile.Wpl7 = Volume.FromCubicCentimeters(_accessManager.GetDouble(reader, string.Format("Wx,pl{0}", 7))).CubicMeters;
            pile.Wel7 = Volume.FromCubicCentimeters(_accessManager.GetDouble(reader, string.Format("Wx,el{0}", 7))).CubicMeters;
            return pile;
        }

        /// <summary>
        /// Resets the working section values to their Ini counterparts, the level-0 values; fields
        /// without an Ini pair, such as Bf and Bd, are left as they are.
        /// </summary>
        private void FillReducedProperties(ISheetSection section)
        {
            section.Area = section.AreaIni;
            section.H = section.HIni;
            section.I = section.IIni;
            section.Tf = section.TfIni;
            section.Tw = section.TwIni;
            section.Wpl = section.WplIni;
            section.Wel = section.WelIni;
            section.WSsp = section.WSspIni;
        }

        /// <summary>
        /// Reads the grade columns of a joined row. FyImperial is converted from ksi to MPa, so 50
        /// ksi gives about 344.7, while FyMetric is used as stored.
        /// </summary>
        private DbSteelGrade GetSteelGradeFromReader(OleDbDataReader reader)
        {
            var steelGrade = new DbSteelGrade();
            steelGrade.Name = _accessManager.GetString(reader, "Steel Grades");
            steelGrade.Order = _accessManager.GetInt(reader, "Steel Grades.Order");
            steelGrade.FyMetric = _accessManager.GetDouble(reader, "FyMetric");
            steelGrade.FyImperial = Pressure.FromKilopoundsForcePerSquareInch(_accessManager.GetDouble(reader, "FyImperial")).Megapascals;
            // The first call here triggers the SteelGradeTypes load, which runs its own query
            // while the caller's reader is still open. An id with no entry falls back to key 0,
            // the seeded Undefined type or the Id 0 row.
            var gradeType = _accessManager.GetInt(reader, "SteelGradeType");
            SteelGradeType value;
            if (SteelGradeTypes.TryGetValue(gradeType, out value))
                steelGrade.Type = value;
            else steelGrade.Type = SteelGradeTypes[0];
            // Galvanized grades get ratios 1, 3, 5 and the grade named by
            // Common.Constants.A690SteelGrade gets 1, 2, 3; the galvanization test runs first, and
            // other grades keep the value DbSteelGrade starts with.
            if (steelGrade.Type.Type == SteelGradeTypeEnum.Galvanization)
                steelGrade.CorrosionImpedimentRatio = new List<double>() { 1, 3, 5 };
            else if (steelGrade.Name == Common.Constants.A690SteelGrade)
                steelGrade.CorrosionImpedimentRatio = new List<double>() { 1, 2, 3 };
            return steelGrade;
        }

        /// <summary>
        /// Writes Fy on the given objects in place: Imperial picks FyImperial and any other unit
        /// system FyMetric. The grades are the cached instances, so the choice stays until the next
        /// call with another system.
        /// </summary>
        private void ComputeSteelGradeUnit(IEnumerable<DbSteelGrade> steelGrades, UnitSystem unitSystem)
        {
            foreach (var steelGrade in steelGrades)
            {
                if (unitSystem == UnitSystem.Imperial)
                    steelGrade.Fy = steelGrade.FyImperial;
                else steelGrade.Fy = steelGrade.FyMetric;
            }
        }
        #endregion Privates
        #endregion Methodes
    }
}
