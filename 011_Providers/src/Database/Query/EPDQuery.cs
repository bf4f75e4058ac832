/*
 * Reads environmental product declaration (EPD) data from an Access database through
 * AccessDataBaseManager and serves it from four lazily built caches: type texts, EPD value rows,
 * distinct transport labels and the raw transport rows. Each private property runs its query only
 * when its field is still null, fills the field, then closes the reader, so each table is read
 * once per instance and never refreshed. If a query returns no rows the field stays null, the
 * property returns null and the query runs again on the next access. The public methods only read
 * these caches; GetEPDList also picks the column set for the requested sheet pile variant.
 */
using Business.Durability.EPD;
using Business.Durability.Enums;
using Providers.Database.Data;
using Common.Configuration;
using Common.Utils;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;

namespace Providers.Database.Query
{
    public class EPDQuery
    {
        /// <summary>
        /// Outer key is the EPDType Id, inner key is a language code from
        /// ConfigurationHandler.Languages, value is that language's text.
        /// </summary>
        private IDictionary<int, IDictionary<string, string>> _epdTypes;
        /// <summary>
        /// Raw rows holding all three column sets (base, ECO, GU); GetEPDList reads from these and
        /// assigns onto the result of CopyFrom.
        /// </summary>
        private List<DbEPDLine> _epdLines;
        private List<IEPDTransportLine> _epdTransportLines;
        /// <summary>
        /// Every EPDTransport row with its transport id, EPD id and Value, unlike
        /// _epdTransportLines, which holds one labelled entry per transport id.
        /// </summary>
        private List<IEPDTransportLine> _allEPDTransports;

        private AccessDataBaseManager _accessManager { get; set; }


        /// <summary>
        /// Only stores the manager; no query runs until a property or public method needs its
        /// cache.
        /// </summary>
        public EPDQuery(AccessDataBaseManager accessManager)

        {
            _accessManager = accessManager;
        }

        /// <summary>
        /// Builds one result per cached row in EPDLines order, with the variant columns applied. If
        /// EPDLines is null because the EPD query returned no rows, Select throws.
        /// </summary>
        public List<IEPDLine> GetEPDList(IEnumerable<IEPDTransport> transports, SheetPileTypeEnum sheetPileTypeEnum)
        {
            return EPDLines.Select(l =>
                                   {
                                       var line = l.CopyFrom();
                                       // Only Eco and EcoPlus swap in their own columns, EcoPlus
                                       // the GU ones; any other variant keeps the base columns
                                       // read into the copy.
                                       if (sheetPileTypeEnum == SheetPileTypeEnum.Eco)
                                       {
                                           line.A1_A3 = l.A1_A3_Eco;
                                           line.C1 = l.C1_Eco;
                                           line.C2 = l.C2_Eco;
                                           line.C3 = l.C3_Eco;
                                           line.C4 = l.C4_Eco;
                                           line.ValueOfScrap = l.ValueOfScrap_Eco;
                                       }
                                       else if (sheetPileTypeEnum == SheetPileTypeEnum.EcoPlus)
                                       {
                                           line.A1_A3 = l.A1_A3_GU;
                                           line.C1 = l.C1_GU;
                                           line.C2 = l.C2_GU;
                                           line.C3 = l.C3_GU;
                                           line.C4 = l.C4_GU;
                                           line.ValueOfScrap = l.ValueOfScrap_GU;
                                       }

                                       // Runs after the variant swap, so the sum uses the chosen
                                       // column set; for example C1 = 2, C2 = 3 and C3 = 5 give C3
                                       // = 10, while C1 and C2 keep 2 and 3.
                                       line.C3 = line.C1 + line.C2 + line.C3;

                                       return line;

                                   })
                                    .ToList();
        }

        /// <summary>
        /// Returns the cached list itself, or null when the query found no rows.
        /// </summary>
        public IEnumerable<IEPDTransportLine> GetEPDTransportList()
        {
            return EpdTransportLines;
        }

        /// <summary>
        /// Keeps rows whose EPD id equals line.Id and whose transport id appears in transports. A
        /// transport used by several EPDs has one row per EPD, so only the line's own Value is
        /// returned.
        /// </summary>
        public List<IEPDTransportLine> GetEPDTransportListFromEPD(IEPDLine line, List<IEPDTransport> transports)
        {
            return AllEPDTransports.Where(x => x.IdEpd == line.Id && transports.Exists(y => y.Id == x.Id)).ToList();
        }

        /// <summary>
        /// Throws KeyNotFoundException when idType or language is absent, and
        /// NullReferenceException when the EPDType query returned no rows.
        /// </summary>
        public string GetEPDType(string language, int idType)
        {
            return EpdTypes[idType][language];
        }

        #region Properties

        private IDictionary<int, IDictionary<string, string>> EpdTypes
        {
            get
            {

                if (_epdTypes == null)
                {

                    // The join adds the Texts columns, which are read by language code, so each
                    // type row carries its translations.
                    string strQuery = "SELECT * FROM EPDType LEFT JOIN Texts ON EPDType.Type = Texts.id_text";


                    var reader = _accessManager.ExecuteQuery(strQuery);

                    if (reader.HasRows)
                    {

                        _epdTypes = new Dictionary<int, IDictionary<string, string>>();

                        while (reader.Read())
                        {

                            var descriptions = new Dictionary<string, string>();

                            foreach (var language in ConfigurationHandler.Languages.Select(x => x.First))
                            {
                                var description = _accessManager.GetString(reader, language);

                                descriptions.Add(language, description);
                            }

                            // Dictionary.Add throws on a repeated Id, so the query must not return
                            // two rows with the same Id.
                            _epdTypes.Add(_accessManager.GetInt(reader, "Id"), descriptions);
                        }
                    }

                    // Closed whether or not rows were found; a null result is not cached and is
                    // queried again on the next access.
                    reader.Close();

                }



                return _epdTypes;
            }
        }

        private List<DbEPDLine> EPDLines
        {
            get
            {
                if (_epdLines == null)
                {
                    // Same join pattern as EpdTypes: Parameter points at the Texts row that
                    // supplies the per-language descriptions.
                    string strQuery = "SELECT * FROM EPD LEFT JOIN Texts ON EPD.Parameter = Texts.id_text ";

                    var reader = _accessManager.ExecuteQuery(strQuery);

                    if (reader.HasRows)
                    {
                        _epdLines = new List<DbEPDLine>();

                        while (reader.Read())
                        {
                            // Each row is mapped by GetEPDFromReader.
                            _epdLines.Add(GetEPDFromReader(reader));
                        }
                    }

                    reader.Close();
                }

                return _epdLines;
            }
        }

        private List<IEPDTransportLine> EpdTransportLines
        {
            get {
                if (_epdTransportLines == null)
                {
                    // DISTINCT on Transport reduces the many per-EPD rows to one row per transport
                    // type, joined to its texts; Value and EPD are not selected.
                    string strQuery = "SELECT DISTINCT(Transport), Texts.* FROM EPDTransport LEFT JOIN Texts ON EPDTransport.Transport = Texts.id_text";

                    var reader = _accessManager.ExecuteQuery(strQuery);

                    if (reader.HasRows)
                    {
                        _epdTransportLines = new List<IEPDTransportLine>();

                        while (reader.Read())
                        {
                            IEPDTransportLine line = new EPDTransportLine();
                            // The transport id from the Transport column; it is also the key
                            // GetEPDTransportListFromEPD matches against.
                            line.Id = _accessManager.GetInt(reader, "Transport");
                            line.Languages = new Dictionary<string, string>();

                            foreach (var language in ConfigurationHandler.Languages.Select(x => x.First))
                            {
                                line.Languages.Add(language, _accessManager.GetString(reader, language));
                            }

                            _epdTransportLines.Add(line);
                        }
                    }

                    reader.Close();
                

                }

            

                return _epdTransportLines;
            }
        }

        private List<IEPDTransportLine> AllEPDTransports
        {
            get {

                if (_allEPDTransports == null)
                {
                    // No join is made here because only ids and values are read; labels come from
                    // EpdTransportLines.
                    string strQuery = "SELECT * FROM EPDTransport";

                    var reader = _accessManager.ExecuteQuery(strQuery);

                    if (reader.HasRows)
                    {
                        _allEPDTransports = new List<IEPDTransportLine>();

                        while (reader.Read())
                        {
                            IEPDTransportLine line = new EPDTransportLine();

                            // Id is the transport type and IdEpd the EPD row it belongs to, so one
                            // transport type recurs once for each EPD.
                            line.Id = _accessManager.GetInt(reader, "Transport");
                            line.Value = _accessManager.GetDouble(reader, "Value");
                            line.IdEpd = _accessManager.GetInt(reader, "EPD");

                            _allEPDTransports.Add(line);
                        }
                    }

                    reader.Close();
                }


                return _allEPDTransports;

            }

        }

        #endregion Properties

        #region Private Methods

        /// <summary>
        /// Maps the current reader row to a DbEPDLine without advancing the reader. The caller must
        /// have called Read and must pass a reader whose row carries the joined Texts columns.
        /// </summary>
        private DbEPDLine GetEPDFromReader(OleDbDataReader reader)
        {
            var line = new DbEPDLine();

            // Each configured language code is read as a column name from the joined Texts row.
            foreach (var language in ConfigurationHandler.Languages.Select(x => x.First))
            {
                var description = _accessManager.GetString(reader, language);

                line.Descriptions.Add(language, description);
            }


            line.Unit = _accessManager.GetString(reader, "Unit");
            line.ImperialUnit = _accessManager.GetString(reader, "ImperialUnit");
            // Unit, ImperialUnit and ConversionFactor are stored as read; no conversion happens
            // here.
            line.ConversionFactor = _accessManager.GetDouble(reader, "ConversionFactor");
            line.Id = _accessManager.GetInt(reader, "Id");
            line.IdType = _accessManager.GetInt(reader, "IdType");
            line.Code = _accessManager.GetString(reader, "Code");


            // Column names contain spaces and hyphens, so they must match the database spelling
            // exactly.
            line.A1_A3 = _accessManager.GetDouble(reader, "A1-A3");
            line.C1 = _accessManager.GetDouble(reader, "C1");
            line.C2 = _accessManager.GetDouble(reader, "C2");
            line.C3 = _accessManager.GetDouble(reader, "C3");
            line.C4 = _accessManager.GetDouble(reader, "C4");
            line.ValueOfScrap = _accessManager.GetDouble(reader, "Value of scrap");

            // ECO and GU sets are kept separately so GetEPDList can choose one per call without
            // querying again.
            line.A1_A3_Eco = _accessManager.GetDouble(reader, "A1-A3 ECO");
            line.C1_Eco = _accessManager.GetDouble(reader, "C1 ECO");
            line.C2_Eco = _accessManager.GetDouble(reader, "C2 ECO");
            line.C3_Eco = _accessManager.GetDouble(reader, "C3 ECO");
            line.C4_Eco = _accessManager.GetDouble(reader, "C4 ECO");
            line.ValueOfScrap_Eco = _accessManager.GetDouble(reader, "Value of scrap ECO");

            line.A1_A3_GU = _accessManager.GetDouble(reader, "A1-A3 GU");
            line.C1_GU = _accessManager.GetDouble(reader, "C1 GU");
            line.C2_GU = _accessManager.GetDouble(reader, "C2 GU");
            line.C3_GU = _accessManager.GetDouble(reader, "C3 GU");
            line.C4_GU = _accessManager.GetDouble(reader, "C4 GU");
            line.ValueOfScrap_GU = _accessManager.GetDouble(reader, "Value of scrap GU");

            return line;
        }

        #endregion Private Methods
    }
}
