using System;
using System.Collections.Generic;
using Application_.Providers;
using Business.Durability;
using Business.Durability.Anchor;
using Business.Durability.EPD;
using Business.Durability.Enums;
using Business.Durability.Interface;
using Business.Interfaces;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Business.Shared.Validation;
using Common.Enums;
using Common.Utils;
using Providers.Database.Query;
using Unity;

namespace Providers.Database
{
    /// <summary>
    /// Provider for a sheetpiles database
    /// </summary>
    public class SheetPileDatabaseProvider : ISheetPileProvider
    {
        private EPDQuery _epdQuery;

        private Query.ExternalDataPiles ExternalDataPiles { get; set; }

        private SheetPileQuery _sheetPileQuery;
        private SoilQuery _soilQuery;

        /// <summary>
        /// Unity builds this provider through this constructor and supplies the settings provider
        /// from the container.
        /// </summary>
        [InjectionConstructor]
        public SheetPileDatabaseProvider(IAppSettingsProvider appSettingsProvider)
        {
            // A single manager is shared by every query object, so they all read the same database
            // file given by the configured connection string.
            var accessDb = new AccessDataBaseManager(appSettingsProvider.PilesDbConnectionString);
            this.ExternalDataPiles = new Query.ExternalDataPiles(accessDb);
            this._epdQuery = new EPDQuery(accessDb);
            this._sheetPileQuery = new SheetPileQuery(accessDb);
            this._soilQuery = new SoilQuery(accessDb);
        }
        
        /// <summary>
        /// Gets the sheetpile types
        /// </summary>
        /// <returns>List of piles</returns>
        public List<DataBaseSerieType> GetSheetPileTypes()
        {
            return this._sheetPileQuery.GetMainSeries();
        }        
        
        /// <summary>
        /// Gets the sheetpile types for DraleLia
        /// </summary>
        /// <returns>List of piles</returns>
        public List<DataBaseSerieType> GetDraleliaSheetPileTypes()
        {
            return this._sheetPileQuery.GetDraleliaMainSeries();
        }

        /// <summary>
        /// Gets the AZ sheetpile types
        /// </summary>
        /// <returns>List of piles</returns>
        public List<DataBaseSerieType> GetAzSheetPileTypes()
        {
            return this._sheetPileQuery.GetAzSeries();
        }

        /// <summary>
        /// Gets the sheetpiles from the db
        /// </summary>
        /// <param name="sheetPileType">Type of sheetpile</param>
        /// <param name="filter">Filter to apply</param>
        /// <param name="sortType">Type of sort</param>
        /// <returns>List of piles</returns>
        public List<ISheetSection> GetSheetPiles(DataBaseSerieType sheetPileType, List<Pair<SheetPileFilterType, double>> filter, SheetPileSortType sortType)
        {
            return this._sheetPileQuery.GetPileList(sheetPileType, filter, sortType);
        }
        
        /// <summary>
        /// Gets the sheetpiles from the db
        /// </summary>
        /// <param name="family">Family of the sheet pile</param>
        /// <param name="steelGrade">Steel grade</param>
        /// <param name="filter">Filter to apply</param>
        /// <param name="sortType">Type of sort</param>
        /// <returns>List of piles</returns>
        public List<ISheetSection> GetSheetPiles(DataBaseSerieType family, ISteelGrade steelGrade, List<Pair<SheetPileFilterType, double>> filter, SheetPileSortType sortType)
        {
            // Only the grade name reaches the query, so steelGrade must not be null; a null value
            // throws NullReferenceException here before any query runs.
            return this._sheetPileQuery.GetPileListBySteelGrade(family, steelGrade.Name, filter, sortType);
        }
        
        /// <summary>
        /// Gets a sheetpile
        /// </summary>
        /// <param name="name">Name of the sheetpile</param>
        /// <returns>Sheetpile named <paramref name="name"/></returns>
        public ISheetSection GetSheetPile(string name)
        {
            return this._sheetPileQuery.GetSheetPile(name);
        }

        /// <summary>
        /// Gets all the steelgrades of a sheetpile
        /// </summary>
        /// <param name="sheetPile">Sheetpile</param>
        /// <param name="unitSystem">Unit system</param>
        /// <returns>List of steelgrades</returns>
        public List<ISteelGrade> GetSteelGrades(ISheetSection sheetPile, UnitSystem unitSystem)
        {
            return this._sheetPileQuery.GetSteelGradesBySheetSection(sheetPile, unitSystem);
        }
        
        /// <summary>
        /// Gets all the steelgrades
        /// </summary>
        /// <param name="unitSystem">Unit system</param>
        /// <returns>List of steelgrades</returns>
        public List<ISteelGrade> GetSteelGrades(UnitSystem unitSystem)
        {
            return this._sheetPileQuery.GetAllSteelGrades(unitSystem);
        }

        /// <summary>
        /// Retrive a steelgrade from the database
        /// </summary>
        /// <param name="name">Name of steelgrade</param>
        /// <param name="unitSystem">Unit system</param>
        /// <returns>ISteelGrade</returns>
        public ISteelGrade GetSteelGrade(string name,UnitSystem unitSystem)
        {
            return this._sheetPileQuery.GetSteelGrade(name, unitSystem);
        }
        
        /// <summary>
        /// Method to get both sheetpiles for a corroded section
        /// </summary>
        /// <param name="pile">Sheetpile</param>
        /// <param name="corrosion">Corrosion</param>
        /// <returns>Pair of sheetpiles, with the first being the corroded, second being a new one</returns>
        public Pair<ISheetSection, ISheetSection> GetCorrodedSheetPiles(ISheetSection pile, double corrosion)
        {
            // Corrosion is passed through as given; no range check is made here.
            return this._sheetPileQuery.GetSurroundingSheetPilesByCorrosion(pile, corrosion);
        }

        /// <summary>
        /// Gets all the sheet piles for all the steel grades of a serie.
        /// </summary>
        /// <param name="serie">Serie</param>
        /// <param name="unitSystem">Unit system</param>
        /// <returns>List of SheetPileTempResult</returns>
        public List<SheetPileTempResult> GetAllSheetPilesForAllSteelGrade(DataBaseSerieType serie, UnitSystem unitSystem)
        {
            return this._sheetPileQuery.GetAllSheetPilesForAllSteelGrade(serie, unitSystem);
        }

        /// <summary>
        /// Gets all the possible statuses for a steel grade.
        /// </summary>
        /// <returns>List of Pair in form of (int-key, string-value)</returns>
        public List<Pair<int, string>> GetSteelGradeStatus()
        {
            return this._sheetPileQuery.GetSteelGradeStatus();
        }

        /// <summary>
        /// Returns a list of HzmAzCombination for a given sheetsection
        /// </summary>
        /// <param name="sort">HzmSortType</param>
        /// <param name="section">ISheetSection</param>
        /// <param name="solution">HzmSolutionType</param>
        /// <returns>list of sheetpiles from the db</returns>
        public List<IHzmAzCombination> GetHzmAzCombinations(HzmSortType sort, ISheetSection section, HzmSolutionType solution)
        {
            return this._sheetPileQuery.GetHzmAzCombinations(sort, section, solution);
        }
        
        /// <summary>
        /// Returns all the HZM solutions
        /// </summary>
        /// <returns>Hzmsolutions</returns>
        public List<HzmSolutionType> GetHzmSolutions()
        {
            return this._sheetPileQuery.GetHzmSolutions();
        }

        /// <summary>
        /// Returns HzmAzCombination from a solution, a HZM section and a sheet section
        /// </summary>
        /// <param name="solutionType">solutionType</param>
        /// <param name="hzmSection">hzmSection</param>
        /// <param name="sheetSection">sheetSection</param>
        /// <returns>HzmAzCombination</returns>
        public IHzmAzCombination GetHzmAzCombination(HzmSolutionType solutionType, IHzmSection hzmSection, ISheetSection sheetSection)
        {
            return this._sheetPileQuery.GetHzmAzCombination(solutionType, hzmSection, sheetSection);
        }
        
        /// <summary>
        /// Get the list of EPDs
        /// </summary>
        /// <returns>List of EPD lines</returns>
        public List<IEPDLine> GetEPDList(IEnumerable<IEPDTransport> lines, SheetPileTypeEnum sheetPileType)
        {
            return this._epdQuery.GetEPDList(lines, sheetPileType);
        }

        /// <summary>
        /// Get the list of EPD Transport
        /// </summary>
        /// <returns>List EPDTransport</returns>
        public IEnumerable<IEPDTransportLine> GetEPDTransport()
        {
            return this._epdQuery.GetEPDTransportList();
        }

        /// <summary>
        /// The EPD line and the chosen transports are handed on to the EPD query, which builds the
        /// transport lines for that line.
        /// </summary>
        public List<IEPDTransportLine> GetEPDTransportListFromEPD(IEPDLine line, List<IEPDTransport> transports)
        {
            return this._epdQuery.GetEPDTransportListFromEPD(line, transports);
        }
        
        /// <summary>
        /// The language selects which text is returned for the EPD type with the given id.
        /// </summary>
        public string GetEPDType(string language, int idType)
        {
            return this._epdQuery.GetEPDType(language, idType);
        }

        /// <summary>
        /// Get the Validation Data
        /// </summary>
        /// <returns>List Validation Data</returns>
        public ValidationData GetValidationData(DataValueType data)
        {
            return this.ExternalDataPiles.GetValidationData(data);
        }

        /// <summary>
        /// The parameter order here differs from the query method: withTorrevan and the calculation
        /// method swap places in the call below, so a change to either signature must keep this
        /// mapping.
        /// </summary>
        public List<IAnchorFixation> GetAnchorList(DataBaseAnchorType type, double kt, bool withTorrevan, AnchorCalculationMethod anchorCalculationMethod, List<Pair<AnchorFilterType, double>> filter)
        {
            return this.ExternalDataPiles.GetAnchorList(type, kt, anchorCalculationMethod, withTorrevan, filter);
        }

        public List<IAnchorFixation> GetBoltList(DataBaseAnchorType type, AnchorCalculationMethod anchorCalculationMethod, List<Pair<AnchorFilterType, double>> filter)
        {
            return this.ExternalDataPiles.GetBoltList(type, anchorCalculationMethod, filter);
        }

        public List<DataBaseAnchorType> GetAnchorTypes()
        {
            return this.ExternalDataPiles.GetAnchorTypes();
        }

        public IAnchorFixation GetAnchor(string name)
        {
            return this.ExternalDataPiles.GetAnchor(name);
        }
        public IAnchorFixation GetBolt(string name)
        {
            return this.ExternalDataPiles.GetBolt(name);
        }

        public void FillPlate(IAnchorFixationContext anchorContext, AnchorCalculationMethod calculationMethod, IPlate plate, bool isBolt, bool hasSwivel)
        {
            this.ExternalDataPiles.FillPlate(anchorContext, calculationMethod, plate, isBolt, hasSwivel);
        }

        /// <summary>
        /// Get The list of plate steelGrades
        /// </summary>
        /// <param name="isTorrevan">True if Anchor Torrevan</param>
        /// <returns>List PlateSteelGrades</returns>
        public List<IPlateSteelGrade> GetPlateSteelGradeList(bool isTorrevan)
        {
            return this.ExternalDataPiles.GetPlateSteelGradeList(isTorrevan);
        }

        /// <summary>
        /// Get the list of Swivel steelGrades
        /// </summary>
        /// <param name="isTorrevan">True if Anchor Torrevan</param>
        /// <param name="maxSteelGrade">Max steel grade</param>
        /// <returns>List PlateSteelGrades</returns>
        public List<IPlateSteelGrade> GetSwivelSteelGradeList(bool isTorrevan, double maxSteelGrade)
        {
            return this.ExternalDataPiles.GetSwivelSteelGradeList(isTorrevan, maxSteelGrade);
        }

        /// <summary>
        /// Get the Gamma Standard
        /// </summary>
        /// <returns>List GammaStandard</returns>
        public List<IGammaStandard> GetGammaStandards()
        {
            return this.ExternalDataPiles.GetGammaStandards();
        }

        public List<WalingType> GetWalingTypes()
        {
            return this.ExternalDataPiles.GetWalingTypes();
        }

        /// <summary>
        /// A null type is passed on unchanged; what null selects is decided by the query.
        /// </summary>
        public List<IWaling> GetWalings(WalingType? type)
        {
            return this.ExternalDataPiles.GetWalings(type);
        }

        public List<ISteelGrade> GetWalingSteelGrades()
        {
            return this.ExternalDataPiles.GetWalingSteelGrades();
        }
        
        /// <summary>
        /// Gets the soils from the database
        /// </summary>
        public ISoil GetSoilsFromDatabase()
        {
            return this._soilQuery.GetSoilsFromDatabase();
        }

        /// <summary>
        /// method to save all the soil values in the database
        /// </summary>
        public void SaveIntoDatabase(ISoil soil)
        {
            this._soilQuery.SaveIntoDatabase(soil);
        }

        /// <summary>
        /// Get The list of Beta Standard
        /// </summary>
        /// <returns>List BetaStandard</returns>
        public IEnumerable<BetaStandard> GetBetaStandards()
        {
            // Returns the property as it is, without copying, so a caller that holds the sequence
            // shares it with the query object.
            return this.ExternalDataPiles.BetaStandards;
        }

        /// <summary>
        /// Get the list of Eurocode Factors for DraleLia
        /// </summary>
        public List<IDraleliaFactors> GetEurocodeDraleliaFactors()
        {
            return this.ExternalDataPiles.GetEurocodeDraleliaFactors();
        }
    }
}
