/*
 * Loads reference data for anchor, plate, waling and partial-factor calculations from an Access
 * database through AccessDataBaseManager, and hands it out with optional filtering. Each private
 * property runs its SQL query on first read, converts the stored units to SI (lengths in
 * millimeters become meters, areas and volumes likewise), rounds them, and caches the list in its
 * backing field. Public methods choose a cache by AnchorCalculationMethod (EC35 against the
 * eccentric tables) and then narrow it by Kt, name prefix, diameter and Fy. The caches depend on
 * one another: reading AllBolts also loads AllAnchors, and ValidationDatas queries the SheetPiles,
 * Anchors and Bolt tables after Boundaries.
 */
using Business.Durability;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Business.Shared.Validation;
using Common.Configuration;
using Common.Enums;
using Common.Extensions;
using Common.Utils;
using Providers.Database.Data;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using UnitsNet;
using Pressure = UnitsNet.Pressure;

namespace Providers.Database.Query
{
    public class ExternalDataPiles
    {
        #region Properties and fields

        /// <summary>
        /// Source of every query and column read in this class; all loaders call ExecuteQuery and
        /// then the typed getters on the returned reader.
        /// </summary>
        private AccessDataBaseManager _accessManager;

        private List<IDraleliaFactors> _eurocodeDraleliaFactors; // The factor sets of AvailableEurocodeFactors.
        /// <summary>
        /// Lazily filled caches follow. Null means the matching property has not run yet, or its
        /// table returned no rows, in which case the next read queries again.
        /// </summary>
        private List<BetaStandard> _betaStandards;
        private List<EccentricPlate> _eccentricTable6Plates;
        private List<EurocodePlate> _eurocodePlates;
        private List<IWaling> _walings;
        private List<ISteelGrade> _walingSteelGrades;
        private List<IGammaStandard> _gammaFactors;
        private List<IPlateSteelGrade> _plateSteelGrades;
        private Dictionary<string, ValidationData> _validationDatas; // Keys are the variable name.
        private List<DataBaseAnchorType> _anchorTypes;
        /// <summary>
        /// Bolts whose dA has a row in the eccentric table, built by EccentricBolts.
        /// </summary>
        private List<DbAnchorFixation> _eccentricBolts;
        /// <summary>
        /// Every Bolt row ordered by ID, followed by copies of the Torrevan anchors, built by
        /// AllBolts.
        /// </summary>
        private List<DbAnchorFixation> _allBolts;
        /// <summary>
        /// Non-Torrevan anchors whose dA has a row in the eccentric table, built by
        /// EccentricAnchors.
        /// </summary>
        private List<DbAnchorFixation> _eccentricAnchors;
        /// <summary>
        /// Every Anchors row, with AnchorType, diameters and AsIni chosen by name prefix in
        /// AllAnchors.
        /// </summary>
        private List<DbAnchorFixation> _allAnchors;

        /// <summary>
        /// Approach types recognised when loading Eurocode factors. A table row is kept only when
        /// its ApproachName equals the GetDescription text of one of these members.
        /// </summary>
        private List<DraleliaFactorsApproachType> AvailableEurocodeFactors = new List<DraleliaFactorsApproachType>()
        {
            DraleliaFactorsApproachType.NationalAnnex,
            DraleliaFactorsApproachType.A2M1R1,
            DraleliaFactorsApproachType.Custom,
            DraleliaFactorsApproachType.A1M2R1,
            DraleliaFactorsApproachType.A1M1R1
        };

        #endregion

        #region Constructors

        /// <summary>
        /// Only stores the manager. No query runs until a property or public method first needs its
        /// data.
        /// </summary>
        public ExternalDataPiles(AccessDataBaseManager accessManager)
        {
            _accessManager = accessManager;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Boundaries rows are keyed by the VariableName column, so the enum member name produced
        /// by ToString must match that column exactly. For any name with no row, the shared
        /// DefaultValidationData is returned.
        /// </summary>
        public ValidationData GetValidationData(DataValueType data)
        {
            ValidationData validationData;
            if (ValidationDatas.TryGetValue(data.ToString(), out validationData)) return validationData;
            return ValidationData.DefaultValidationData;
        }

        /// <summary>
        /// Returns the cached list instance itself, so changes a caller makes to the list are seen
        /// by later callers.
        /// </summary>
        public List<IDraleliaFactors> GetEurocodeDraleliaFactors()
        {
            return EurocodeDraleliaFactors;
        }

        /// <summary>
        /// Builds one DraleliaFactors per recognised row of Eurocode_7_1_Factors, in table order.
        /// </summary>
        private List<IDraleliaFactors> EurocodeDraleliaFactors
        {
            get
            {
                if (_eurocodeDraleliaFactors == null)
                {
                    string request = string.Empty;
                    request = @"SELECT * FROM [Eurocode_7_1_Factors] ";
                    var dataReader = _accessManager.ExecuteQuery(request);

                    // The reader is closed after reading, as in the other loaders. An
                    // empty table leaves the cache null, so the query runs again on every call.
                    if (dataReader.HasRows)
                    {
                        // Rows whose ApproachName matches none of AvailableEurocodeFactors are
                        // read but never added, so the list may be shorter than the table.
                        _eurocodeDraleliaFactors = new List<IDraleliaFactors>();
                        while (dataReader.Read())
                        {
                            var factors = new DraleliaFactors();
                            string approachName = _accessManager.GetString(dataReader, "ApproachName");
                            // FindIndex returns the first member whose description equals the
                            // stored name. For example, a row named with the description of A2M1R1
                            // gives index 1 and FactorsType A2M1R1. No match gives -1.
                            int index = AvailableEurocodeFactors.FindIndex((x) => { return x.GetDescription() == approachName; });
                            if (index != -1)
                            {
                                factors.FactorsType = AvailableEurocodeFactors[index];
                                // These factors are stored as read, with no unit conversion or
                                // rounding, unlike the lengths and steel grades elsewhere in this
                                // class.
                                factors.GammaPaDst = _accessManager.GetDouble(dataReader, "GammaPa");
                                factors.GammaPaStb = _accessManager.GetDouble(dataReader, "GammaPaStb");
                                factors.GammaPb = _accessManager.GetDouble(dataReader, "GammaPb");
                                factors.GammaPwDst = _accessManager.GetDouble(dataReader, "GammaPwDst");
                                factors.GammaPwStb = _accessManager.GetDouble(dataReader, "GammaPwStb");
                                factors.GammaWallWeight = _accessManager.GetDouble(dataReader, "GammaW");
                                // The column suffixes Favorable and UnFavorable select which of
                                // the four load groups (soil or wall, favorable or unfavorable)
                                // receives each G and Q factor.
                                factors.FavorableSoilLoads.GammaLoadsSoilG = _accessManager.GetDouble(dataReader, "GammaLoadsSoilGFavorable");
                                factors.FavorableSoilLoads.GammaLoadsSoilQ = _accessManager.GetDouble(dataReader, "GammaLoadsSoilQFavorable");
                                factors.UnfavorableSoilLoads.GammaLoadsSoilG = _accessManager.GetDouble(dataReader, "GammaLoadsSoilGUnFavorable");
                                factors.UnfavorableSoilLoads.GammaLoadsSoilQ = _accessManager.GetDouble(dataReader, "GammaLoadsSoilQUnFavorable");
                                factors.FavorableWallLoads.GammaLoadsSoilG = _accessManager.GetDouble(dataReader, "GammaLoadsWallGFavorable");
                                factors.FavorableWallLoads.GammaLoadsSoilQ = _accessManager.GetDouble(dataReader, "GammaLoadsWallQFavorable");
                                factors.UnfavorableWallLoads.GammaLoadsSoilG = _accessManager.GetDouble(dataReader, "GammaLoadsWallGUnFavorable");
                                factors.UnfavorableWallLoads.GammaLoadsSoilQ = _accessManager.GetDouble(dataReader, "GammaLoadsWallQUnFavorable");
                                factors.Drained.GammaPhi = _accessManager.GetDouble(dataReader, "DrainedGammaPhi");
                                factors.Drained.GammaC = _accessManager.GetDouble(dataReader, "DrainedGammaC");
                                factors.Undrained.GammaPhi = _accessManager.GetDouble(dataReader, "UndrainedGammaPhi");
                                factors.Undrained.GammaC = _accessManager.GetDouble(dataReader, "UndrainedGammaC");
                                factors.GammaAnc = _accessManager.GetDouble(dataReader, "GammaAnc");
                                factors.GammaKrz = _accessManager.GetDouble(dataReader, "GammaKrz");
                                _eurocodeDraleliaFactors.Add(factors);
                            }
                        }
                    }
                    dataReader.Close();
                }
                return _eurocodeDraleliaFactors;
            }
        }

        /// <summary>
        /// Public cached list of BetaStandard rows, each joined with its Texts row so that the
        /// localized names can be read from columns named after the language codes.
        /// </summary>
        public IEnumerable<BetaStandard> BetaStandards
        {
            get
            {
                if (_betaStandards == null)
                {
                    string request = string.Empty;
                    request = @"SELECT * FROM [BetaStandard] LEFT JOIN [Texts] ON [BetaStandard].[Name] = [Texts].[id_text];";
                    var dataReader = _accessManager.ExecuteQuery(request);

                    if (dataReader.HasRows)
                    {
                        _betaStandards = new List<BetaStandard>();
                        while (dataReader.Read())
                        {
                            var betaStandard = new BetaStandard();
                            // Each configured language code, taken from the First of each entry in
                            // ConfigurationHandler.Languages, is used as a column name of the
                            // joined Texts row, and the text found there becomes that language's
                            // name.
                            foreach (var key in ConfigurationHandler.Languages.Select((x) => { return x.First; }))
                            {
                                var databaseColumnName = _accessManager.GetString(dataReader, key);
                                betaStandard.Names.Add(key, databaseColumnName);
                            }
                            betaStandard.Language = _accessManager.GetString(dataReader, "Language");
                            betaStandard.FileFromBase = _accessManager.GetString(dataReader, "File");
                            betaStandard.EnglishFile = _accessManager.GetString(dataReader, "EnglishFile");
                            betaStandard.OfficialTranslation = _accessManager.GetBool(dataReader, "OfficialTranslation");
                            _betaStandards.Add(betaStandard);
                        }
                    }
                    dataReader.Close();
                }
                return _betaStandards;
            }
        }
        /// <summary>
        /// The bolt source depends on the method: EC35 uses AllBolts, which includes the Torrevan
        /// copies, and any other method uses EccentricBolts, which holds only bolts found in the
        /// eccentric table. The result is a new list of CopyFrom results, so the filters below
        /// never change the caches.
        /// </summary>
        public List<IAnchorFixation> GetBoltList(DataBaseAnchorType type, AnchorCalculationMethod anchorCalculationMethod, List<Pair<AnchorFilterType, double>> filters)
        {
            List<IAnchorFixation> data = null;
            if (anchorCalculationMethod == AnchorCalculationMethod.EC35)
            {
                data = AllBolts.Select((x) => { return x.CopyFrom(); }).ToList();
            }
            else
            {
                data = EccentricBolts.Select((x) => { return x.CopyFrom(); }).ToList();
            }
            // Any other DataBaseAnchorType, All included, keeps the whole source list without a
            // name filter.
            if (type == DataBaseAnchorType.GewiBolt)
            {
                // In Gewi mode, names starting with the Torrevan description are dropped, which
                // removes the Torrevan entries copied in from Anchors. Torrevan mode instead drops names
                // that contain the Gewi description anywhere, not only at the start.
                data = data.Where((x) => { return !x.Name.StartsWith(DataBaseAnchorType.TORREVAN.GetDescription()); }).ToList();
            }
            else if (type == DataBaseAnchorType.TORREVAN)
            {
                data = data.Where((x) => { return !x.Name.Contains(DataBaseAnchorType.GewiBolt.GetDescription()); }).ToList();
            }
            // Apply filters
            if (filters != null && filters.Count > 0)
            {
                // Filters are applied one after another and each narrows the previous result.
                // Units follow the loaders: Diameter compares against UpsetThreadDiameter in
                // meters and Fy against megapascals. For example, Diameter 0.032 and Fy 500 keep
                // bolts with dA of at least 32 mm and fy of at least 500 MPa. Two filters of the
                // same kind leave the larger threshold in effect, and filter kinds other than
                // these two are ignored.
                foreach (var filter in filters)
                {
                    if (filter.First == AnchorFilterType.Diameter)
                    {
                        data = data.Where((x) => { return x.UpsetThreadDiameter >= filter.Second; }).ToList();
                    }
                    else if (filter.First == AnchorFilterType.Fy)
                    {
                        data = data.Where((x) => { return x.Fy >= filter.Second; }).ToList();
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// True only when kt is a number equal to an entry of Common.Constants.KtValues. The test
        /// uses exact equality, unlike the Epsilon comparisons in GetAnchorList.
        /// </summary>
        private bool FilterOnKt(double kt)
        {
            return !double.IsNaN(kt) && Common.Constants.KtValues.Exists((x) => { return x == kt; });
        }

        /// <summary>
        /// Anchor counterpart of GetBoltList. Kt and withTorrevan select rows first, then the type
        /// prefix and the Diameter and Fy filters narrow the result. The returned list is new and
        /// holds CopyFrom results.
        /// </summary>
        public List<IAnchorFixation> GetAnchorList(DataBaseAnchorType type, double kt, AnchorCalculationMethod anchorCalculationMethod, bool withTorrevan, List<Pair<AnchorFilterType, double>> filters)
        {
            List<IAnchorFixation> data = null;
            if (anchorCalculationMethod == AnchorCalculationMethod.EC35)
            {
                // Eurocode keeps two kinds of row. The first kind is any row whose Kt is not in
                // Common.Constants.KtValues, including NaN, and it is kept only when withTorrevan is
                // true. The second kind is any row whose Kt is in the list, kept when the
                // requested kt is unset or not in the list, or when it matches within 1e-05. For
                // example, with kt = NaN every row having a listed Kt passes, whatever its value.
                data = AllAnchors.Where((x) => { return (!FilterOnKt(x.Kt) && withTorrevan) || (FilterOnKt(x.Kt) && (!FilterOnKt(kt) || Math.Abs(x.Kt - kt) < Common.Constants.Epsilon)); }).Select((x) => { return x.CopyFrom(); }).ToList();
            }
            else
            {
                // In eccentric mode there is no withTorrevan switch, because that cache already leaves
                // out Torrevan codes. A kt that is NaN or not listed keeps every row. Otherwise only
                // rows within 1e-05 of kt remain.
                data = EccentricAnchors.Where((x) => { return Math.Abs(x.Kt - kt) < Common.Constants.Epsilon || !FilterOnKt(kt); }).Select((x) => { return x.CopyFrom(); }).ToList();
            }
            // For a specific type, only names starting with its description remain. For example,
            // GewiBolt keeps codes beginning with the Gewi description and drops Torrevan ones.
            if (type != DataBaseAnchorType.All)
            {
                data = data.Where((x) => { return x.Name.StartsWith(type.GetDescription()); }).ToList();
            }
            // Apply filters
            if (filters != null && filters.Count > 0)
            {
                // Same filter pass as in GetBoltList: thresholds in meters for Diameter and
                // megapascals for Fy, applied in order.
                foreach (var filter in filters)
                {
                    if (filter.First == AnchorFilterType.Diameter)
                    {
                        data = data.Where((x) => { return x.UpsetThreadDiameter >= filter.Second; }).ToList();
                    }
                    else if (filter.First == AnchorFilterType.Fy)
                    {
                        data = data.Where((x) => { return x.Fy >= filter.Second; }).ToList();
                    }
                }
            }
            return data;
        }
        /// <summary>
        /// Exact, case-sensitive name lookup in AllAnchors. The first match is returned through
        /// CopyFrom, and null is returned when no code matches.
        /// </summary>
        public IAnchorFixation GetAnchor(string name)
        {
            return AllAnchors.Find((x) => { return x.Name == name; })?.CopyFrom();
        }
        /// <summary>
        /// Same lookup over AllBolts, so a Torrevan anchor code also resolves here because of the
        /// copies appended to that list.
        /// </summary>
        public IAnchorFixation GetBolt(string name)
        {
            return AllBolts.Find((x) => { return x.Name == name; })?.CopyFrom();
        }
        /// <summary>
        /// Returns the shared cached list of DataBaseAnchorType values, not a copy.
        /// </summary>
        public List<DataBaseAnchorType> GetAnchorTypes()
        {
            return AnchorTypes;
        }

        /// <summary>
        /// Dispatches to the EC35 or eccentric plate filler. A null context or plate leaves
        /// everything unchanged. The fillers read anchorContext.AnchorFixation, which is not
        /// checked for null here.
        /// </summary>
        public void FillPlate(IAnchorFixationContext anchorContext, AnchorCalculationMethod calculationMethod, IPlate plate, bool isBolt, bool hasSwivel)
        {
            if (anchorContext == null || plate == null)
            {
                return;
            }
            if (calculationMethod == AnchorCalculationMethod.EC35)
            {
                FillEurocodePlate(anchorContext, plate, isBolt);
            }
            else
            {
                FillEccentricPlate(anchorContext, plate, isBolt, hasSwivel);
            }
        }

        /// <summary>
        /// Rows of the eccentric anchoring table, keyed in practice by dA. FillEccentricPlate and
        /// the joins in EccentricBolts and EccentricAnchors rely on this table.
        /// </summary>
        private List<EccentricPlate> EccentricTable6Plates
        {
            get
            {
                if (_eccentricTable6Plates == null)
                {
                    string request = @"SELECT * FROM [Table 6 Ancrage Excentrique]";
                    var dataReader = _accessManager.ExecuteQuery(request);

                    if (dataReader.HasRows)
                    {
                        _eccentricTable6Plates = new List<EccentricPlate>();
                        while (dataReader.Read())
                        {
                            var swivelPlate = new EccentricPlate();
                            // Each dimension is read in millimeters, converted to meters and then
                            // rounded to Common.Constants.nbDecimalRound decimals, so the rounding
                            // applies to the meter value. For example, 32 mm becomes 0.032 before
                            // rounding.
                            swivelPlate.DWithSwivel = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "d (Plate avec SP)")).Meters;
                            swivelPlate.DWithSwivel = Math.Round(swivelPlate.DWithSwivel, Common.Constants.nbDecimalRound);
                            swivelPlate.DWithoutSwivel = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "d (Plate sans Swivel plate)")).Meters;
                            swivelPlate.DWithoutSwivel = Math.Round(swivelPlate.DWithoutSwivel, Common.Constants.nbDecimalRound);
                            swivelPlate.DPrime = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "d' (sans SP)")).Meters;
                            swivelPlate.DPrime = Math.Round(swivelPlate.DPrime, Common.Constants.nbDecimalRound);
                            swivelPlate.Da = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "dA")).Meters;
                            swivelPlate.Da = Math.Round(swivelPlate.Da, Common.Constants.nbDecimalRound);
                            swivelPlate.Nut.Dsg = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "dSG")).Meters;
                            swivelPlate.Nut.Dsg = Math.Round(swivelPlate.Nut.Dsg, Common.Constants.nbDecimalRound);
                            swivelPlate.Nut.E = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "e")).Meters;
                            swivelPlate.Nut.E = Math.Round(swivelPlate.Nut.E, Common.Constants.nbDecimalRound);
                            swivelPlate.Swivel.Dsp = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "dSP")).Meters;
                            swivelPlate.Swivel.Dsp = Math.Round(swivelPlate.Swivel.Dsp, Common.Constants.nbDecimalRound);
                            swivelPlate.Swivel.Bsp = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "bsp")).Meters;
                            swivelPlate.Swivel.Bsp = Math.Round(swivelPlate.Swivel.Bsp, Common.Constants.nbDecimalRound);
                            swivelPlate.Swivel.Hsp = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "hsp")).Meters;
                            swivelPlate.Swivel.Hsp = Math.Round(swivelPlate.Swivel.Hsp, Common.Constants.nbDecimalRound);
                            swivelPlate.Swivel.Tsp = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "tsp")).Meters;
                            swivelPlate.Swivel.Tsp = Math.Round(swivelPlate.Swivel.Tsp, Common.Constants.nbDecimalRound);
                            swivelPlate.Swivel.Wsp = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "wsp")).Meters;
                            swivelPlate.Swivel.Wsp = Math.Round(swivelPlate.Swivel.Wsp, Common.Constants.nbDecimalRound);
                            _eccentricTable6Plates.Add(swivelPlate);
                        }
                    }
                    dataReader.Close();
                }
                return _eccentricTable6Plates;
            }
        }

        /// <summary>
        /// Copies the dimensions of the eccentric table row that matches the fixation's upset
        /// thread diameter into the plate. When no row matches, the plate keeps whatever values it
        /// already had.
        /// </summary>
        private void FillEccentricPlate(IAnchorFixationContext anchorContext, IPlate plate, bool isBolt, bool hasSwivel)
        {
            // Swivel plate, nut and shaft.
            var row = EccentricTable6Plates.Find((x) => { return Math.Abs(x.Da - anchorContext.AnchorFixation.UpsetThreadDiameter) < Common.Constants.Epsilon; });
            // The row was found as the first one whose Da lies within Common.Constants.Epsilon of
            // UpsetThreadDiameter, both in meters.
            if (row != null)
            {
                // Only an anchor with a swivel uses the with-swivel D, and in that case DPrime is
                // left untouched. Bolts, and anchors without a swivel, get the without-swivel D
                // together with DPrime.
                if (hasSwivel && !isBolt)
                    plate.D = row.DWithSwivel;
                else
                {
                    plate.D = row.DWithoutSwivel;
                    plate.DPrime = row.DPrime;
                }
                // The remaining dimensions are copied whatever the swivel choice, so a bolt also
                // receives swivel sizes from its row.
                plate.Da = row.Da;
                plate.Nut.Dsg = row.Nut.Dsg;
                plate.Nut.E = row.Nut.E;
                plate.Swivel.Dsp = row.Swivel.Dsp;
                plate.Swivel.Bsp = row.Swivel.Bsp;
                plate.Swivel.Hsp = row.Swivel.Hsp;
                plate.Swivel.Tsp = row.Swivel.Tsp;
                plate.Swivel.Wsp = row.Swivel.Wsp;
            }
        }
        /// <summary>
        /// Plate data for EC35, keyed by FixationName. Anchor rows carry nut and swivel sizes, and
        /// bolt rows carry only the nut width.
        /// </summary>
        private List<EurocodePlate> EurocodePlates
        {
            get
            {
                if (_eurocodePlates == null)
                {
                    // Anchors are joined to the swivel plate by dA and to Nuts by anchor code.
                    // With LEFT JOINs, anchors that lack a swivel or nut row are still returned.
                    string request = "SELECT * FROM (Anchors LEFT JOIN [Swivel Plate] ON Anchors.dA = [Swivel Plate].dA)" +
                        " LEFT JOIN Nuts ON Anchors.`Anchor Code` = Nuts.`Anchor Code`";
                    var dataReader = _accessManager.ExecuteQuery(request);

                    if (dataReader.HasRows)
                    {
                        _eurocodePlates = new List<EurocodePlate>();
                        while (dataReader.Read())
                        {
                            var swivelPlate = new EurocodePlate();
                            // The name is taken from the Nuts side of the join, qualified because
                            // both Anchors and Nuts have an Anchor Code column.
                            swivelPlate.FixationName = _accessManager.GetString(dataReader, "Nuts.Anchor Code");
                            // E is set to Common.Constants.DefaultPlateE for every row rather than
                            // read from the database.
                            swivelPlate.E = Common.Constants.DefaultPlateE;
                            swivelPlate.Nut.Dsg = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "dsg")).Meters;
                            swivelPlate.Nut.Dsg = Math.Round(swivelPlate.Nut.Dsg, Common.Constants.nbDecimalRound);
                            swivelPlate.Nut.E = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "Nuts.e")).Meters;
                            swivelPlate.Nut.E = Math.Round(swivelPlate.Nut.E, Common.Constants.nbDecimalRound);
                            swivelPlate.Swivel.Bsp = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "bsp")).Meters;
                            swivelPlate.Swivel.Bsp = Math.Round(swivelPlate.Swivel.Bsp, Common.Constants.nbDecimalRound);
                            swivelPlate.Swivel.Hsp = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "hsp")).Meters;
                            swivelPlate.Swivel.Hsp = Math.Round(swivelPlate.Swivel.Hsp, Common.Constants.nbDecimalRound);
                            swivelPlate.Swivel.Tsp = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "tsp")).Meters;
                            swivelPlate.Swivel.Tsp = Math.Round(swivelPlate.Swivel.Tsp, Common.Constants.nbDecimalRound);
                            swivelPlate.Swivel.Dsp = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "dsp")).Meters;
                            swivelPlate.Swivel.Dsp = Math.Round(swivelPlate.Swivel.Dsp, Common.Constants.nbDecimalRound);
                            swivelPlate.Swivel.Wsp = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "wsp")).Meters;
                            swivelPlate.Swivel.Wsp = Math.Round(swivelPlate.Swivel.Wsp, Common.Constants.nbDecimalRound);
                            _eurocodePlates.Add(swivelPlate);
                        }
                    }
                    dataReader.Close();

                    // THREADED BARs have no swivels but they have nuts ! (see Table 3-5)
                    request = "SELECT * FROM Bolt LEFT JOIN Nuts ON Bolt.`Thread` = Nuts.`Anchor Code` ";
                    // The second query adds to the same list, so anchor rows come before bolt
                    // rows. If a bolt thread name equals an anchor code, Find in FillEurocodePlate
                    // returns the anchor row.
                    dataReader = _accessManager.ExecuteQuery(request);
                    if (dataReader.HasRows)
                    {
                        // The first query may have returned no rows and left the list null, so it
                        // is created here. Otherwise the anchor rows are kept.
                        if (_eurocodePlates == null)
                        {
                            _eurocodePlates = new List<EurocodePlate>();
                        }
                        while (dataReader.Read())
                        {
                            var nut = new EurocodePlate();
                            nut.FixationName = _accessManager.GetString(dataReader, "Thread");
                            nut.E = Common.Constants.DefaultPlateE;
                            nut.Nut.Dsg = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "Width Across Flats dsg")).Meters;
                            nut.Nut.Dsg = Math.Round(nut.Nut.Dsg, Common.Constants.nbDecimalRound);
                            _eurocodePlates.Add(nut);
                        }
                    }
                    dataReader.Close();
                }
                return _eurocodePlates;
            }
        }

        private void FillEurocodePlate(IAnchorFixationContext anchorContext, IPlate plate, bool isBolt)
        {
            // Anchors and Torrevan bolts get nut and swivel dimensions. Other bolts, which are
            // threaded bars, only get the nut width Dsg, because their rows in EurocodePlates come
            // from the Bolt/Nuts join and have no swivel data.
            if (!isBolt || anchorContext.AnchorFixation.AnchorType == AnchorType.TORREVAN)
            {
                // The lookup uses an exact name match against FixationName.
                var plateElement = EurocodePlates.Find((x) => { return x.FixationName == anchorContext.AnchorFixation.Name; });
                if (plateElement != null)
                {
                    plate.E = Common.Constants.DefaultPlateE;
                    plate.Nut.Dsg = plateElement.Nut.Dsg;
                    plate.Nut.E = plateElement.Nut.E;
                    plate.Swivel.Bsp = plateElement.Swivel.Bsp;
                    plate.Swivel.Hsp = plateElement.Swivel.Hsp;
                    plate.Swivel.Tsp = plateElement.Swivel.Tsp;
                    plate.Swivel.Dsp = plateElement.Swivel.Dsp;
                    plate.Swivel.Wsp = plateElement.Swivel.Wsp;
                }
                else
                {
                    // With no matching row, every nut and swivel dimension is set to NaN, so the
                    // plate never keeps values from an earlier fixation.
                    plate.E = Common.Constants.DefaultPlateE;
                    plate.Nut.Dsg = double.NaN;
                    plate.Nut.E = double.NaN;
                    plate.Swivel.Bsp = double.NaN;
                    plate.Swivel.Hsp = double.NaN;
                    plate.Swivel.Tsp = double.NaN;
                    plate.Swivel.Dsp = double.NaN;
                    plate.Swivel.Wsp = double.NaN;
                }
                return;
            }
            else
            {
                // Threaded bars are matched by their Thread name, which is the FixationName given
                // to the rows from the Bolt and Nuts join.
                var plateElement = EurocodePlates.Find((x) => { return x.FixationName == anchorContext.AnchorFixation.Name; });
                if (plateElement != null)
                {
                    plate.E = Common.Constants.DefaultPlateE;
                    plate.Nut.Dsg = plateElement.Nut.Dsg;
                    return;
                }
                else
                {
                    // Only Dsg is reset to NaN here, and the other plate fields keep their current
                    // values.
                    plate.E = Common.Constants.DefaultPlateE;
                    plate.Nut.Dsg = double.NaN;
                }
            }
        }

        /// <summary>
        /// Returns plate steel grades for swivels, limited to the Torrevan grade when isTorrevan is
        /// true and then capped by maxSteelGrade.
        /// </summary>
        public List<IPlateSteelGrade> GetSwivelSteelGradeList(bool isTorrevan, double maxSteelGrade)
        {
            List<IPlateSteelGrade> data = null;
            // In the non-Torrevan case, with no cap, the cached list itself is returned. A
            // filtered case returns a new list.
            if (!isTorrevan)
            {
                data = PlateSteelGrades;
            }
            else
            {
                // Torrevan is limited to the grade named exactly "S 355". The match is case- and
                // space-sensitive.
                data = PlateSteelGrades.Where((x) => { return x.Name == Common.Constants.TorrevanPlateSteelGrade; }).ToList();
            }
            // -1 and NaN both mean no cap. For example, with maxSteelGrade 355 only grades whose
            // MaxFy is at most 355 remain.
            if (maxSteelGrade == -1 || double.IsNaN(maxSteelGrade))
            {
                return data;
            }
            return data.Where((x) => { return x.MaxFy <= maxSteelGrade; }).ToList();
        }

        /// <summary>
        /// Same Torrevan restriction as GetSwivelSteelGradeList but with no cap. The non-Torrevan
        /// case returns the shared cached list.
        /// </summary>
        public List<IPlateSteelGrade> GetPlateSteelGradeList(bool isTorrevan)
        {
            if (!isTorrevan)
            {
                return PlateSteelGrades;
            }

            return PlateSteelGrades.Where((x) => { return x.Name == Common.Constants.TorrevanPlateSteelGrade; }).ToList();
        }


        /// <summary>
        /// Returns a new list of CopyFrom results, so callers do not hold the cached list.
        /// </summary>
        public List<IGammaStandard> GetGammaStandards()
        {
            return GammaFactors.Select((x) => { return x.CopyFrom(); }).ToList();
        }
        #endregion

        #region Walings

        #region Public Methods
        /// <summary>
        /// Builds a new list on each call. All is the option that GetWalings treats as no filter.
        /// </summary>
        public List<WalingType> GetWalingTypes()
        {
            return new List<WalingType>
            {
                        WalingType.All,
                        WalingType.CofraSheetPile,
                        WalingType.SheetPile,
                        WalingType.EuronormSteelWaling
            };
        }
        /// <summary>
        /// A null type returns null rather than an empty list.
        /// </summary>
        public List<IWaling> GetWalings(WalingType? type)
        {
            if (type == null)
            {
                return null;
            }
            switch (type)
            {
                case WalingType.All:
                    return Walings;
                default:
                    // Other types filter by the enum member name as a prefix of Designation. For
                    // example, SheetPile keeps names starting with SheetPile, and CofraSheetPile
                    // rows do not match that prefix.
                    return Walings.Where((x) => { return x.Name.StartsWith(type.ToString()); }).ToList();
            }
        }

        public List<ISteelGrade> GetWalingSteelGrades()
        {
            return WalingSteelGrades;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Waling sections from the Waling table, with section properties converted to SI units.
        /// </summary>
        private List<IWaling> Walings
        {
            get
            {
                if (_walings == null)
                {
                    string request = @"SELECT * FROM [Waling];";
                    var dataReader = _accessManager.ExecuteQuery(request);

                    if (dataReader.HasRows)
                    {
                        _walings = new List<IWaling>();
                        while (dataReader.Read())
                        {
                            var waling = new Waling();
                            waling.Name = _accessManager.GetString(dataReader, "Designation");
                            // The section modulus is stored in cm³ and becomes m³, so 1000 cm³
                            // becomes 0.001 before rounding. The area goes from cm² to m², and b,
                            // H and ss_cat go from mm to m.
                            waling.Wy = Volume.FromCubicCentimeters(_accessManager.GetDouble(dataReader, "Wel,y")).CubicMeters;
                            waling.Wy = Math.Round(waling.Wy, Common.Constants.nbDecimalRound);
                            waling.A = Area.FromSquareCentimeters(_accessManager.GetDouble(dataReader, "A")).SquareMeters;
                            waling.A = Math.Round(waling.A, Common.Constants.nbDecimalRound);
                            waling.WidthFlange = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "b")).Meters;
                            waling.WidthFlange = Math.Round(waling.WidthFlange, Common.Constants.nbDecimalRound);
                            waling.Height = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "H")).Meters;
                            waling.Height = Math.Round(waling.Height, Common.Constants.nbDecimalRound);
                            waling.SPrime = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "ss_cat")).Meters;
                            waling.SPrime = Math.Round(waling.SPrime, Common.Constants.nbDecimalRound);
                            _walings.Add(waling);
                        }
                    }
                    dataReader.Close();
                }
                return _walings;
            }
        }
        /// <summary>
        /// Waling steel grades with Fy in megapascals.
        /// </summary>
        private List<ISteelGrade> WalingSteelGrades
        {
            get
            {
                if (_walingSteelGrades == null)
                {
                    string request = @"SELECT * FROM [WalingSteelGrades];";
                    var dataReader = _accessManager.ExecuteQuery(request);

                    if (dataReader.HasRows)
                    {
                        _walingSteelGrades = new List<ISteelGrade>();
                        while (dataReader.Read())
                        {
                            var steelGrade = new SteelGrade();
                            steelGrade.Name = _accessManager.GetString(dataReader, "SteelGrade");
                            // Converting megapascals to megapascals leaves the number unchanged,
                            // so only the rounding changes the stored value.
                            steelGrade.Fy = Pressure.FromMegapascals(_accessManager.GetDouble(dataReader, "Fy")).Megapascals;
                            steelGrade.Fy = Math.Round(steelGrade.Fy, Common.Constants.nbDecimalRound);
                            _walingSteelGrades.Add(steelGrade);
                        }
                    }
                    dataReader.Close();
                }
                return _walingSteelGrades;
            }
        }

        #endregion
        #endregion

        #region Private methods

        /// <summary>
        /// Gamma standards joined with Texts by Code, so that localized names can be read per
        /// language column, in the same way as in BetaStandards.
        /// </summary>
        private List<IGammaStandard> GammaFactors
        {
            get
            {
                if (_gammaFactors == null)
                {
                    string request = @"SELECT * FROM [GammaStandard] LEFT JOIN [Texts] ON [GammaStandard].[Code] = [Texts].[id_text];";
                    var dataReader = _accessManager.ExecuteQuery(request);

                    if (dataReader.HasRows)
                    {
                        _gammaFactors = new List<IGammaStandard>();
                        while (dataReader.Read())
                        {
                            var standard = new GammaStandard();
                            standard.Id = _accessManager.GetInt(dataReader, "Id");
                            // One name per configured language code, read from the column of that
                            // name in the joined row.
                            foreach (var key in ConfigurationHandler.Languages.Select((x) => { return x.First; }))
                            {
                                var databaseColumnName = _accessManager.GetString(dataReader, key);
                                standard.Names.Add(key, databaseColumnName);
                            }
                            // The four material factors are stored without unit conversion and
                            // only rounded.
                            standard.GammaFactor.Gamma0 = _accessManager.GetDouble(dataReader, "GammaM0");
                            standard.GammaFactor.Gamma0 = Math.Round(standard.GammaFactor.Gamma0, Common.Constants.nbDecimalRound);
                            standard.GammaFactor.Gamma1 = _accessManager.GetDouble(dataReader, "GammaM1");
                            standard.GammaFactor.Gamma1 = Math.Round(standard.GammaFactor.Gamma1, Common.Constants.nbDecimalRound);
                            standard.GammaFactor.Gamma2 = _accessManager.GetDouble(dataReader, "GammaM2");
                            standard.GammaFactor.Gamma2 = Math.Round(standard.GammaFactor.Gamma2, Common.Constants.nbDecimalRound);
                            standard.GammaFactor.GammaMtser = _accessManager.GetDouble(dataReader, "GammaMtSer");
                            standard.GammaFactor.GammaMtser = Math.Round(standard.GammaFactor.GammaMtser, Common.Constants.nbDecimalRound);
                            _gammaFactors.Add(standard);
                        }
                    }
                    dataReader.Close();
                }
                return _gammaFactors;
            }
        }

        /// <summary>
        /// Plate steel grades from TableEN1993-1-1, each holding a yield strength per thickness
        /// limit.
        /// </summary>
        private List<IPlateSteelGrade> PlateSteelGrades
        {
            get
            {
                if (_plateSteelGrades == null)
                {
                    string request = @"SELECT * FROM [TableEN1993-1-1]";
                    var dataReader = _accessManager.ExecuteQuery(request);

                    if (dataReader.HasRows)
                    {
                        _plateSteelGrades = new List<IPlateSteelGrade>();
                        while (dataReader.Read())
                        {
                            // Thirteen thickness limits, from 3 mm up to 250 mm, are each read as
                            // an integer and passed through ComputeFy.
                            double fyt3Mm = _accessManager.GetInt(dataReader, "fy t <= 3 mm");
                            ComputeFy(ref fyt3Mm);
                            double fyt16Mm = _accessManager.GetInt(dataReader, "fy t <= 16 mm");
                            ComputeFy(ref fyt16Mm);
                            double fyt40Mm = _accessManager.GetInt(dataReader, "fy t <= 40 mm");
                            ComputeFy(ref fyt40Mm);
                            double fyt50Mm = _accessManager.GetInt(dataReader, "fy t <= 50 mm");
                            ComputeFy(ref fyt50Mm);
                            double fyt63Mm = _accessManager.GetInt(dataReader, "fy t <= 63 mm");
                            ComputeFy(ref fyt63Mm);
                            double fyt80Mm = _accessManager.GetInt(dataReader, "fy t <= 80 mm");
                            ComputeFy(ref fyt80Mm);
                            double fyt90Mm = _accessManager.GetInt(dataReader, "fy t <= 90 mm");
                            ComputeFy(ref fyt90Mm);
                            double fyt100Mm = _accessManager.GetInt(dataReader, "fy t <= 100 mm");
                            ComputeFy(ref fyt100Mm);
                            double fyt125Mm = _accessManager.GetInt(dataReader, "fy t <= 125 mm");
                            ComputeFy(ref fyt125Mm);
                            double fyt140Mm = _accessManager.GetInt(dataReader, "fy t <= 140 mm");
                            ComputeFy(ref fyt140Mm);
                            double fyt150Mm = _accessManager.GetInt(dataReader, "fy t <= 150 mm");
                            ComputeFy(ref fyt150Mm);
                            double fyt200Mm = _accessManager.GetInt(dataReader, "fy t <= 200 mm");
                            ComputeFy(ref fyt200Mm);
                            double fyt250Mm = _accessManager.GetInt(dataReader, "fy t <= 250 mm");
                            ComputeFy(ref fyt250Mm);
                            string name = _accessManager.GetString(dataReader, "Steel Grade");
                            int id = _accessManager.GetInt(dataReader, "Id");
                            // The constructor receives the values in ascending thickness order,
                            // matching the order in which they are read above.
                            PlateSteelGrade plateSteelGrade = new PlateSteelGrade(name, id, fyt3Mm, fyt16Mm, fyt40Mm, fyt50Mm, fyt63Mm, fyt80Mm, fyt90Mm, fyt100Mm, fyt125Mm, fyt140Mm, fyt150Mm, fyt200Mm, fyt250Mm);
                            _plateSteelGrades.Add(plateSteelGrade);
                        }
                    }
                    dataReader.Close();
                }
                return _plateSteelGrades;
            }
        }

        /// <summary>
        /// Marks a missing yield strength: any value of zero or below becomes NaN, while a positive
        /// value such as 355 is left unchanged.
        /// </summary>
        private void ComputeFy(ref double fy)
        {
            if (fy <= 0) fy = double.NaN;
        }

        /// <summary>
        /// Validation bounds by variable name. The Boundaries rows come first, and then some
        /// maximum values are replaced using maxima found in other tables.
        /// </summary>
        private Dictionary<string, ValidationData> ValidationDatas
        {
            get
            {
                if (_validationDatas == null)
                {
                    // Each bound is rounded and then stored as text through double.ToString, which
                    // follows the current culture's number format.
                    string request = "SELECT * FROM Boundaries";
                    var dataReader = _accessManager.ExecuteQuery(request);
                    if (dataReader.HasRows)
                    {
                        _validationDatas = new Dictionary<string, ValidationData>();
                        while (dataReader.Read())
                        {
                            double minVal = _accessManager.GetDouble(dataReader, "MinMetric");
                            minVal = Math.Round(minVal, Common.Constants.nbDecimalRound);
                            double maxVal = _accessManager.GetDouble(dataReader, "MaxMetric");
                            maxVal = Math.Round(maxVal, Common.Constants.nbDecimalRound);
                            double initialVal = _accessManager.GetDouble(dataReader, "InitialMetric");
                            initialVal = Math.Round(initialVal, Common.Constants.nbDecimalRound);
                            double minValImp = _accessManager.GetDouble(dataReader, "MinImperial");
                            minValImp = Math.Round(minValImp, Common.Constants.nbDecimalRound);
                            double maxValImp = _accessManager.GetDouble(dataReader, "MaxImperial");
                            maxValImp = Math.Round(maxValImp, Common.Constants.nbDecimalRound);
                            double initialValImp = _accessManager.GetDouble(dataReader, "InitialImperial");
                            initialValImp = Math.Round(initialValImp, Common.Constants.nbDecimalRound);
                            string name = _accessManager.GetString(dataReader, "VariableName");
                            ValidationData validationData = new ValidationData(initialVal.ToString(), initialValImp.ToString(), minVal.ToString(), minValImp.ToString(), maxVal.ToString(), maxValImp.ToString());
                            _validationDatas.Add(name, validationData);
                        }
                    }
                    dataReader.Close();

                    // The format call builds the column name Ix0, so the query returns the largest
                    // web thickness, flange thickness and Ix0 in SheetPiles.
                    request = "SELECT MAX(tweb) as maxTw, MAX(tflange) as maxTf, MAX(" + string.Format("Ix{0}", 0) + ") as maxI FROM SheetPiles ";
                    dataReader = _accessManager.ExecuteQuery(request);
                    if (dataReader.HasRows)
                    {
                        // An aggregate query returns a single row, so one Read is enough.
                        dataReader.Read();
                        double tfMax = _accessManager.GetDouble(dataReader, "maxTf");
                        // These assignments need Boundaries rows named TfMin, TwMin and IMin, and
                        // the Dictionary indexer throws when a key is absent. Thicknesses are in
                        // millimeters, and the imperial value uses 25.4 mm per inch, so 12.7 mm
                        // gives 0.5.
                        _validationDatas["TfMin"].MaxValueMetric = Length.FromMillimeters(tfMax).Millimeters.ToString();
                        _validationDatas["TfMin"].MaxValueImperial = Length.FromMillimeters(tfMax).Inches.ToString();

                        double twMax = _accessManager.GetDouble(dataReader, "maxTw");
                        _validationDatas["TwMin"].MaxValueMetric = Length.FromMillimeters(twMax).Millimeters.ToString();
                        _validationDatas["TwMin"].MaxValueImperial = Length.FromMillimeters(twMax).Inches.ToString();

                        double iMax = _accessManager.GetDouble(dataReader, "maxI");
                        // The moment of inertia is read in cm⁴ and its imperial form is in⁴, where
                        // one in⁴ is about 41.62 cm⁴. These values are not rounded, unlike the
                        // Boundaries values.
                        _validationDatas["IMin"].MaxValueMetric = AreaMomentOfInertia.FromCentimetersToTheFourth(iMax).CentimetersToTheFourth.ToString();
                        _validationDatas["IMin"].MaxValueImperial = AreaMomentOfInertia.FromCentimetersToTheFourth(iMax).InchesToTheFourth.ToString();
                    }
                    dataReader.Close();

                    // Running maxima over both the Anchors and Bolt tables. They stay 0 when both
                    // queries return no rows.
                    double maxD1 = 0;
                    double maxFy = 0;

                    // The diameter maximum takes the larger of the upset thread and optimum shaft
                    // diameters from Anchors.
                    request = "SELECT MAX(`Nominal Upset thread diameter`) as maxD1, MAX(`fy`) as maxFy, MAX(`Optimum Shaft diameter`) as maxD2 FROM Anchors ";
                    dataReader = _accessManager.ExecuteQuery(request);
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        // For example, with 32 mm upset, 40 mm shaft and 36 mm for the bolts,
                        // maxD1 ends at 40.
                        maxD1 = Math.Max(_accessManager.GetDouble(dataReader, "maxD1"), _accessManager.GetDouble(dataReader, "maxD2"));
                        maxFy = _accessManager.GetDouble(dataReader, "maxFy");
                    }
                    dataReader.Close();

                    // The bolt diameter comes from dA, so the upper bound of the diameter filter
                    // covers both the anchor lists and the bolt lists.
                    request = "SELECT MAX(`dA`) as maxD, MAX(`fy`) as maxFy FROM Bolt ";
                    dataReader = _accessManager.ExecuteQuery(request);
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        maxD1 = Math.Max(maxD1, _accessManager.GetDouble(dataReader, "maxD"));
                        maxFy = Math.Max(maxFy, _accessManager.GetDouble(dataReader, "maxFy"));
                    }
                    dataReader.Close();
                    // The DiameterFilter bound is overwritten only when a positive maximum was
                    // found. For example, 40 mm is stored as 40 and as about 1.575 inches.
                    if (maxD1 > 0)
                    {
                        _validationDatas["DiameterFilter"].MaxValueMetric = Length.FromMillimeters(maxD1).Millimeters.ToString();
                        _validationDatas["DiameterFilter"].MaxValueImperial = Length.FromMillimeters(maxD1).Inches.ToString();
                    }
                    // Fy is in megapascals, and its imperial form is in ksi, so 500 MPa is stored
                    // as about 72.52.
                    if (maxFy > 0)
                    {
                        _validationDatas["FyFilter"].MaxValueMetric = Pressure.FromMegapascals(maxFy).Megapascals.ToString();
                        _validationDatas["FyFilter"].MaxValueImperial = Pressure.FromMegapascals(maxFy).KilopoundsForcePerSquareInch.ToString();
                    }
                }
                return _validationDatas;
            }
        }

        /// <summary>
        /// A fixed two-entry list, All and GewiBolt, created once and then shared with callers of
        /// GetAnchorTypes.
        /// </summary>
        private List<DataBaseAnchorType> AnchorTypes
        {
            get
            {
                if (_anchorTypes == null)
                {
                    _anchorTypes = new List<DataBaseAnchorType>
                    {
                        DataBaseAnchorType.All,
                        DataBaseAnchorType.GewiBolt
                    };
                }
                return _anchorTypes;
            }
        }

        /// <summary>
        /// Bolts that also appear in the eccentric table, all typed ASDO. Kt is not read, so these
        /// fixations keep the default Kt of DbAnchorFixation.
        /// </summary>
        private List<DbAnchorFixation> EccentricBolts
        {
            get
            {
                if (_eccentricBolts == null)
                {
                    // The INNER JOIN drops bolts whose dA has no eccentric row, and the join
                    // yields one fixation per matching pair of rows.
                    string request = "SELECT * FROM Bolt INNER JOIN [Table 6 Ancrage Excentrique] ON Bolt.dA = [Table 6 Ancrage Excentrique].dA";
                    var dataReader = _accessManager.ExecuteQuery(request);

                    if (dataReader.HasRows)
                    {
                        // The fixation is added to the list before its fields are set, which does
                        // not matter because the list holds the same reference.
                        _eccentricBolts = _eccentricBolts ?? new List<DbAnchorFixation>();
                        while (dataReader.Read())
                        {
                            DbAnchorFixation fixation = new DbAnchorFixation();
                            _eccentricBolts.Add(fixation);
                            fixation.Name = _accessManager.GetString(dataReader, "Thread");
                            fixation.Fy = Pressure.FromMegapascals(_accessManager.GetDouble(dataReader, "fy")).Megapascals;

                            fixation.Fua = Pressure.FromMegapascals(_accessManager.GetDouble(dataReader, "fua")).Megapascals;

                            // dA is qualified with Bolt because both joined tables have a dA
                            // column. The same dA fills both the upset and optimum diameters.
                            fixation.UpsetThreadDiameter = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "Bolt.dA")).Meters;

                            fixation.OptimumShaftDiameter = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "Bolt.dA")).Meters;

                            fixation.AsIni = Area.FromSquareMillimeters(_accessManager.GetDouble(dataReader, "Stress Are Asp")).SquareMeters;

                            // 3.10.1 table 3-3 Tolerance between the insert hole and the polyester plate
                            fixation.Tolerance = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "x'")).Meters;

                            // C and E are read in millimeters and stored in meters.
                            fixation.C = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "C")).Meters;

                            fixation.E = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "E")).Meters;
                            // Every bolt in this cache is typed ASDO. Only AllAnchors assigns
                            // TORREVAN.
                            fixation.AnchorType = AnchorType.ASDO;
                        }
                    }
                    dataReader.Close();
                }
                return _eccentricBolts;
            }
        }

        /// <summary>
        /// Bolt list for EC35. Unlike the other caches, its list is created before the query, so it
        /// is non-null even when the Bolt table is empty.
        /// </summary>
        private List<DbAnchorFixation> AllBolts
        {
            get
            {
                if (_allBolts == null)
                {
                    _allBolts = new List<DbAnchorFixation>();
                    // Rows are ordered by ID, so GetBolt and GetBoltList see bolts in ID order,
                    // and the Torrevan copies come after them.
                    string request = "SELECT * FROM Bolt ORDER BY ID";
                    var dataReader = _accessManager.ExecuteQuery(request);

                    if (dataReader.HasRows)
                    {
                        _allBolts = _allBolts ?? new List<DbAnchorFixation>();
                        while (dataReader.Read())
                        {
                            var fixation = new DbAnchorFixation();
                            _allBolts.Add(fixation);
                            // The Thread column is the bolt's name and is also the key used in
                            // EurocodePlates.
                            fixation.Name = _accessManager.GetString(dataReader, "Thread");

                            fixation.Fy = Pressure.FromMegapascals(_accessManager.GetDouble(dataReader, "fy")).Megapascals;

                            fixation.Fua = Pressure.FromMegapascals(_accessManager.GetDouble(dataReader, "fua")).Megapascals;

                            fixation.UpsetThreadDiameter = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "dA")).Meters;

                            fixation.OptimumShaftDiameter = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "dA")).Meters;

                            fixation.AsIni = Area.FromSquareMillimeters(_accessManager.GetDouble(dataReader, "Stress Are Asp")).SquareMeters;

                            // 3.10.1 table 3-3 Tolerance between the insert hole and the polyester plate
                            fixation.Tolerance = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "x'")).Meters;

                            fixation.C = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "C")).Meters;

                            fixation.E = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "E")).Meters;
                            fixation.AnchorType = AnchorType.ASDO;
                        }
                    }
                    dataReader.Close();
                    // Torrevan rows come from the Anchors table but are appended as copies, so
                    // Eurocode bolt lists also offer them. This is why reading AllBolts also loads
                    // and caches AllAnchors. If the Anchors query returns no rows, AllAnchors is
                    // null and this line throws.
                    AllAnchors.Where((x) => { return x.Name.StartsWith(DataBaseAnchorType.TORREVAN.GetDescription()); }).ToList().ForEach((x) => { _allBolts.Add(x.CopyFrom() as DbAnchorFixation); });
                }
                // Returns the shared cache. Callers in this class pass it through CopyFrom before
                // returning it.
                return _allBolts;
            }
        }

        /// <summary>
        /// Non-Torrevan anchors found in the eccentric table, used by GetAnchorList when the method
        /// is not EC35.
        /// </summary>
        private List<DbAnchorFixation> EccentricAnchors
        {
            get
            {
                if (_eccentricAnchors == null)
                {
                    // Torrevan codes are left out here, and only anchors whose dA has a row in the
                    // eccentric table remain.
                    string request = "SELECT * FROM Anchors INNER JOIN [Table 6 Ancrage Excentrique] ON Anchors.dA = [Table 6 Ancrage Excentrique].dA WHERE Anchors.`Anchor Code` NOT LIKE '" + AnchorType.TORREVAN.ToString() + "%'";
                    // The excluded prefix is the enum member name of AnchorType.TORREVAN, not the
                    // DataBaseAnchorType description used by the filters in memory.
                    var dataReader = _accessManager.ExecuteQuery(request);

                    if (dataReader.HasRows)
                    {
                        _eccentricAnchors = new List<DbAnchorFixation>();
                        while (dataReader.Read())
                        {
                            var fixation = new DbAnchorFixation();
                            // Every anchor in this cache is typed ASDO and uses the optimum shaft
                            // diameter and the thread stress area, as Gewi codes do in AllAnchors.
                            fixation.Name = _accessManager.GetString(dataReader, "Anchor Code");
                            fixation.AnchorType = AnchorType.ASDO;

                            fixation.OptimumShaftDiameter = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "Optimum Shaft diameter")).Meters;

                            fixation.UpsetThreadDiameter = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "Nominal Upset thread diameter")).Meters;

                            fixation.AsIni = Area.FromSquareMillimeters(_accessManager.GetDouble(dataReader, "Thread tensile stress area")).SquareMeters;

                            // 3.10.1 table 3-3 Tolerance between the insert hole and the polyester plate
                            fixation.Tolerance = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "x'")).Meters;
                            fixation.Fy = Pressure.FromMegapascals(_accessManager.GetDouble(dataReader, "fy")).Megapascals;

                            fixation.Fua = Pressure.FromMegapascals(_accessManager.GetDouble(dataReader, "fua")).Megapascals;

                            // Kt is stored as read, with no conversion. GetAnchorList compares it
                            // against the requested kt within Common.Constants.Epsilon.
                            fixation.Kt = _accessManager.GetDouble(dataReader, "kt");

                            fixation.C = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "C")).Meters;

                            fixation.E = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "E")).Meters;
                            _eccentricAnchors.Add(fixation);
                        }
                    }
                    dataReader.Close();
                }
                return _eccentricAnchors;
            }
        }

        /// <summary>
        /// Every Anchors row. GetAnchorList in EC35 mode, GetAnchor, AllBolts and FillEurocodePlate
        /// all depend on this cache.
        /// </summary>
        private List<DbAnchorFixation> AllAnchors
        {
            get
            {
                if (_allAnchors == null)
                {
                    string request = "SELECT * FROM Anchors";
                    var dataReader = _accessManager.ExecuteQuery(request);

                    if (dataReader.HasRows)
                    {
                        _allAnchors = new List<DbAnchorFixation>();
                        while (dataReader.Read())
                        {
                            var fixation = new DbAnchorFixation();
                            // The anchor code decides the type below and is also the key that
                            // GetAnchor matches exactly.
                            fixation.Name = _accessManager.GetString(dataReader, "Anchor Code");
                            // Gewi codes use the optimum shaft and the thread stress area. Every
                            // other code is treated as Torrevan, using the upset diameter for both
                            // diameters and the shaft gross area as AsIni.
                            if (fixation.Name.StartsWith(DataBaseAnchorType.GewiBolt.GetDescription()))
                            {
                                // Gewi anchors are typed ASDO, like the eccentric anchors and the
                                // bolts.
                                fixation.AnchorType = AnchorType.ASDO;
                                fixation.OptimumShaftDiameter = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "Optimum Shaft diameter")).Meters;

                                fixation.UpsetThreadDiameter = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "Nominal Upset thread diameter")).Meters;

                                fixation.AsIni = Area.FromSquareMillimeters(_accessManager.GetDouble(dataReader, "Thread tensile stress area")).SquareMeters;
                            }
                            else
                            {
                                // Setting TORREVAN here is what lets FillEurocodePlate give swivel
                                // data to Torrevan copies listed among the bolts.
                                fixation.AnchorType = AnchorType.TORREVAN;
                                fixation.OptimumShaftDiameter = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "Nominal Upset thread diameter")).Meters;

                                fixation.UpsetThreadDiameter = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "Nominal Upset thread diameter")).Meters;

                                fixation.AsIni = Area.FromSquareMillimeters(_accessManager.GetDouble(dataReader, "Shaft gross area")).SquareMeters;
                            }

                            fixation.Fy = Pressure.FromMegapascals(_accessManager.GetDouble(dataReader, "fy")).Megapascals;

                            fixation.Fua = Pressure.FromMegapascals(_accessManager.GetDouble(dataReader, "fua")).Megapascals;

                            // Kt is read for every row. Rows whose Kt is not a listed value are
                            // treated in GetAnchorList as the Torrevan kind.
                            fixation.Kt = _accessManager.GetDouble(dataReader, "kt");

                            // 3.10.1 table 3-3 Tolerance between the insert hole and the polyester plate
                            fixation.Tolerance = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "x'")).Meters;

                            // C and E are converted from millimeters to meters but, like the other
                            // anchor fields, are not rounded.
                            fixation.C = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "C")).Meters;

                            fixation.E = Length.FromMillimeters(_accessManager.GetDouble(dataReader, "E")).Meters;
                            _allAnchors.Add(fixation);
                        }
                    }
                    dataReader.Close();
                }
                return _allAnchors;
            }
        }
        #endregion
    }
}
