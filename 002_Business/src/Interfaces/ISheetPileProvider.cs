/*
 * Lookup contract over a database covering sheet pile series and sections, steel grades, HZM/AZ
 * combinations, corroded section pairs, EPD lines and transports, validation data, beta standards,
 * anchors, bolts, plates, gamma standards, walings, Eurocode Dralelia factors and soils. Soils are
 * the only data it can also save back.
 */
using System;
using System.Collections.Generic;
using Business.Durability;
using Business.Durability.Anchor;
using Business.Durability.Enums;
using Business.Durability.EPD;
using Business.Durability.Interface;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Business.Shared.Validation;
using Common.Enums;
using Common.Utils;

namespace Business.Interfaces
{
    public interface ISheetPileProvider
    {
        List<DataBaseSerieType> GetSheetPileTypes();

        List<DataBaseSerieType> GetDraleliaSheetPileTypes();

        List<DataBaseSerieType> GetAzSheetPileTypes();

        /// <summary>
        /// Filters come as (SheetPileFilterType, double) pairs, so several criteria can be passed
        /// at once together with one sort order.
        /// </summary>
        List<ISheetSection> GetSheetPiles(DataBaseSerieType sheetPileType, List<Pair<SheetPileFilterType, double>> filter, SheetPileSortType sortType);

        /// <summary>
        /// This overload adds a steel grade and takes the series as a family argument.
        /// </summary>
        List<ISheetSection> GetSheetPiles(DataBaseSerieType family, ISteelGrade steelGrade, List<Pair<SheetPileFilterType, double>> filter, SheetPileSortType sortType);

        /// <summary>
        /// Steel grades depend on the unit system, and this overload narrows them to a given sheet
        /// pile.
        /// </summary>
        List<ISteelGrade> GetSteelGrades(ISheetSection sheetPile, UnitSystem unitSystem);

        List<ISteelGrade> GetSteelGrades(UnitSystem unitSystem);

        ISteelGrade GetSteelGrade(string name, UnitSystem unitSystem);

        ISheetSection GetSheetPile(string name);

        List<IHzmAzCombination> GetHzmAzCombinations(HzmSortType sort, ISheetSection section, HzmSolutionType solution);

        List<HzmSolutionType> GetHzmSolutions();

        IHzmAzCombination GetHzmAzCombination(HzmSolutionType solutionType, IHzmSection hzmSection, ISheetSection sheetSection);

        /// <summary>
        /// Returns two sections in one Pair for a single corrosion value. This has the shape of the
        /// durability provider's getSurroundingsFunc, Func&lt;ISheetSection, double,
        /// Pair&lt;ISheetSection, ISheetSection&gt;&gt;.
        /// </summary>
        Pair<ISheetSection, ISheetSection> GetCorrodedSheetPiles(ISheetSection pile, double corrosion);

        List<SheetPileTempResult> GetAllSheetPilesForAllSteelGrade(DataBaseSerieType serie, UnitSystem unitSystem);
        List<Pair<int, string>> GetSteelGradeStatus();

        //-------------------- EPD -------------------------

        /// <summary>
        /// Une EPD est composé d'une ligne et d'une ou plusieurs lignes de transport
        /// Cette méthode retourne la liste des lignes
        /// </summary>
        /// <param name="lines">Liste des lignes de transport</param>
        /// <param name="sheetPileType">Type des palplanches liées à cette EPD</param>
        List<IEPDLine> GetEPDList(IEnumerable<IEPDTransport> lines, SheetPileTypeEnum sheetPileType);

        /// <summary>
        /// EPD lookups go both ways: GetEPDList maps transports to EPD lines, and
        /// GetEPDTransportListFromEPD maps one EPD line and its transports back to transport lines.
        /// </summary>
        IEnumerable<IEPDTransportLine> GetEPDTransport();

        List<IEPDTransportLine> GetEPDTransportListFromEPD(IEPDLine line, List<IEPDTransport> transports);

        string GetEPDType(string language, int idType);

        ValidationData GetValidationData(DataValueType data);

        IEnumerable<BetaStandard> GetBetaStandards();

        //--------------------------Anchors------------------------
        List<IAnchorFixation> GetAnchorList(DataBaseAnchorType type, double kt, bool withTorrevan, AnchorCalculationMethod anchorCalculationMethod, List<Pair<AnchorFilterType, double>> filter);

        /// <summary>
        /// Unlike GetAnchorList, bolts take no kt or Torrevan arguments, but they share its filter
        /// pairs and calculation method.
        /// </summary>
        List<IAnchorFixation> GetBoltList(DataBaseAnchorType type, AnchorCalculationMethod anchorCalculationMethod, List<Pair<AnchorFilterType, double>> filter);

        List<DataBaseAnchorType> GetAnchorTypes();

        IAnchorFixation GetAnchor(string name);

        IAnchorFixation GetBolt(string name);

        void FillPlate(IAnchorFixationContext anchorContext, AnchorCalculationMethod calculationMethod,  IPlate plate, bool isBolt, bool hasSwivel);

        List<IPlateSteelGrade> GetPlateSteelGradeList(bool isTorrevan);

        /// <summary>
        /// Swivel grades take an extra maxSteelGrade argument on top of the Torrevan flag that
        /// plate grades use.
        /// </summary>
        List<IPlateSteelGrade> GetSwivelSteelGradeList(bool isTorrevan, double maxSteelGrade);
                
        //-------------------- Dralelia ----------------------
        List<IGammaStandard> GetGammaStandards();

        List<WalingType> GetWalingTypes();

        List<IWaling> GetWalings(WalingType? type);

        List<ISteelGrade> GetWalingSteelGrades();

        /// <summary>
        /// Returns whole IDraleliaFactors sets in one list, each with its own approach type and
        /// gammas.
        /// </summary>
        List<IDraleliaFactors> GetEurocodeDraleliaFactors();

        //---------------------  Soils ------------------------
        /// <summary>
        /// Méthode renvoyant la liste des sols de la base de données par défaut
        /// </summary>
        ISoil GetSoilsFromDatabase();

        /// <summary>
        /// Méthode qui permet de sauvegarder un sol dans la base de données
        /// </summary>
        void SaveIntoDatabase(ISoil soil);
    }
}
