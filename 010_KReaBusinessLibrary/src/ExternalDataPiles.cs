/*
 * Reads sheet-pile series and pile sections from an Access database over OleDb, through an
 * AccessManager that the constructor creates only when the database folder exists. Series queries
 * go through GetPileSerie and pile queries through GetPileFromReader, and every query aliases its
 * columns to the names these readers expect. The lookups by id or selection load a full list and
 * search it linearly. Text columns follow the language set with setActiveLanguage. Both Save
 * overloads return false, so nothing is ever written back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using KReaBusinessLibrary.Assistants.Paroi;
using System.Xml.Serialization;
using KReaBusinessLibrary.Serialization;
using System.Data.OleDb;
using System.IO;
using System.Globalization;
using KReaBusinessLibrary.Localization;

namespace KReaBusinessLibrary
{
    public class ExternalDataPiles : ExternalData
    {
        /// <summary>
        /// Null when the database folder is missing or the manager's constructor throws. The query
        /// methods call it without a check, so callers such as the assistant test it first.
        /// </summary>
        public AccessDataBaseManager AccessManager { get; set; }

        /// <summary>
        /// Chooses the Texts column used for names. Until setActiveLanguage is called it holds the
        /// enum's default value.
        /// </summary>
        private EnumProgramLanguage _activeLanguage;

        [XmlIgnore]
        public static ExternalDataPiles Instance { get; set; }

        public void setActiveLanguage(EnumProgramLanguage activeLanguage)
        {
            _activeLanguage = activeLanguage;
        }

        // XmlSerializer should not be removed
        public ExternalDataPiles() : base()
        {
            if (Directory.Exists(Configuration.GetFolderPath(Configuration.EnumFileType.PilesDataBaseFile)))
            {
                try
                {
                    AccessManager = new AccessDataBaseManager();
                }
                catch
                {
                    AccessManager = null;
                }
            }
        }

        public override bool Save()
        {
            return false;
        }

        protected override bool Save(string iStrFilePath)
        {
            return false;
        }

        /// <summary>
        /// The LEFT JOINs keep series that have no text row, and the IIf/Val wrappers map a null
        /// text reference to 0 before joining. Results follow the Pos column.
        /// </summary>
        public List<PileSerie> GetMainSeries()
        {
            string query = string.Format(@"
                    SELECT  SE.ID_Serie as ID, TE.{0} as Nom, SE.Pic, 
                            SE.C1, SE.C2, SE.CF, TE1.{0} as Nom1, TE2.{0} as Nom2, TEF.{0} as NomF
                    FROM ((((Serie SE)
                    LEFT JOIN Texts TE
                        ON Val(IIf(IsNull(SE.Nom), 0, SE.Nom)) = TE.id_text)
                    LEFT JOIN Texts TE1 
                        ON Val(IIf(IsNull(SE.C1_Text), 0, SE.C1_Text)) = TE1.id_text)
                    LEFT JOIN Texts TE2
                        ON Val(IIf(IsNull(SE.C2_Text), 0, SE.C2_Text)) = TE2.id_text)
                    LEFT JOIN Texts TEF
                        ON Val(IIf(IsNull(SE.CF_Text), 0, SE.CF_Text)) = TEF.id_text
                    ORDER BY SE.Pos", GetTextFieldName());

            return GetPileSerie(query);
        }
        /// <summary>
        /// SubSerie1 reads SSerie1 filtered by ID_Serie. Any other level reads SSerie2 filtered by
        /// ID_SS1. For example, SubSerie2 with parentId 5 gives FROM SSerie2 … WHERE ID_SS1 = 5.
        /// </summary>
        public List<PileSerie> GetSousSerie(PileSerie.SerieLevel level, int parentId)
        {
            string query = string.Format(@"
                    SELECT SE.ID_SS{0} as ID, TE.{1} as Nom, SE.Pic, 
                           SE.C1, SE.C2, SE.CF, TE1.{1} as Nom1, TE2.{1} as Nom2, TEF.{1} as NomF
                    FROM ((((SSerie{0} SE)
                    LEFT JOIN Texts TE
                        ON Val(IIf(IsNull(SE.Nom), 0, SE.Nom)) = TE.id_text)
                    LEFT JOIN Texts TE1 
                        ON Val(IIf(IsNull(SE.C1_Text), 0, SE.C1_Text)) = TE1.id_text)
                    LEFT JOIN Texts TE2
                        ON Val(IIf(IsNull(SE.C2_Text), 0, SE.C2_Text)) = TE2.id_text)
                    LEFT JOIN Texts TEF
                        ON Val(IIf(IsNull(SE.CF_Text), 0, SE.CF_Text)) = TEF.id_text
                    WHERE {2} = {3}
                    ORDER BY SE.Pos", level == PileSerie.SerieLevel.SubSerie1 ? 1 : 2, GetTextFieldName(),
                            level == PileSerie.SerieLevel.SubSerie1 ? "ID_Serie" : "ID_SS1", parentId);
            return GetPileSerie(query);
        }
        /// <summary>
        /// Builds one of five queries over NewData_AM. Every variant returns the same column
        /// aliases, so GetPileFromReader can map any row.
        /// </summary>
        public List<Pile> GetPileList(int pileListId, bool isCombinePredefini, bool isCombineCalcule, int comboId, string c1Text, string c2KingPile = "")
        {
            string query = string.Empty;
            if (isCombinePredefini)
            {
                // Predefined mode lists distinct names only, with the numeric columns zeroed and
                // min(nID) as the id. C2 (comboId 2) lists KingPile names; other combo ids list
                // InfillSheet names, and CF (comboId 3) is restricted to the chosen C2 king pile.
                query = string.Format(@"SELECT min([nID]) as nID, 0 as [Serie], [{1}] as Nom, 0 as [Bsyst], 0 as [Height], 0 as [Inertia], 0 as [Module], 0 as [Weight], '' as [Prod]  
                    FROM NewData_AM
                    WHERE Serie = {0}{2} group by [{1}] order by min([nID])",
                    pileListId,
                    comboId == 2 ? "KingPile" : "InfillSheet",
                    comboId == 3 ? string.Format(" AND KingPile = '{0}'", EscapeSqlText(c2KingPile)) : string.Empty);
            }
            else if (isCombineCalcule)
            {
                if (comboId == 1)
                {
                    // Calculated mode for C1 lists the distinct Height values as names.
                    query = string.Format(@"
                    SELECT min([nID]) as nID, 0 as [Serie], [Height] as Nom, 0 as [Bsyst], 0 as [Height], 0 as [Inertia], 0 as [Module], 0 as [Weight], '' as [Prod]
                    FROM NewData_AM
                    WHERE Serie = {0} group by [Height] order by min([nID])", pileListId);
                }
                else
                {
                    // Calculated mode for C2 or CF returns full rows named by KingPile or
                    // InfillSheet. Only C2 is filtered by the C1 height, for example c1Text "12.5"
                    // adds AND [Height] = 12.5.
                    query = string.Format(@"
                    SELECT [nID], [Serie], [{1}] as Nom, [Bsyst], [Height], [Inertia], [Module], [Weight], [Prod]
                    FROM NewData_AM
                    WHERE Serie = {0}{2}
                    ORDER BY nID", pileListId, comboId == 3 ? "InfillSheet" : "KingPile", comboId == 2 ? " AND [Height] = " + FormatSqlNumber(c1Text) : string.Empty);
                }
            }
            else
            {
                // Outside combined modes, the pile rows are named by the Wall column.
                query = string.Format(@"
                    SELECT [nID], [Serie], [Wall] as Nom, [Bsyst], [Height], [Inertia], [Module], [Weight], [Prod]
                    FROM NewData_AM
                    WHERE Serie = {0}
                    ORDER BY nID", pileListId);
            }


            Pile pile;
            List<Pile> pileList = new List<Pile>();
            // Requires a non-null AccessManager. The reader is closed before the list is returned.
            OleDbDataReader reader = AccessManager.ExecuteQuery(query);
            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    pile = GetPileFromReader(reader);
                    pileList.Add(pile);
                }
            }
            reader.Close();
            return pileList;
        }

        /// <summary>
        /// Returns the first row, in nID order, that matches both names, or null when none does.
        /// </summary>
        public Pile GetPileCombinePredefini(int pileListId, string kingPile, string infillSheet)
        {
            string query = string.Format(@"
                    SELECT [nID], [Serie], [Wall] as Nom, [Bsyst], [Height], [Inertia], [Module], [Weight], [Prod]
                    FROM NewData_AM
                    WHERE Serie = {0} AND KingPile = '{1}' AND InfillSheet = '{2}'
                    ORDER BY nID", pileListId,
                    EscapeSqlText(kingPile), EscapeSqlText(infillSheet));

            Pile pile = null;
            OleDbDataReader reader = AccessManager.ExecuteQuery(query);
            if (reader.HasRows)
            {
                if (reader.Read())
                {
                    pile = GetPileFromReader(reader);
                }
            }
            reader.Close();
            return pile;
        }

        /// <summary>
        /// Re-runs GetPileList with the assistant's current mode and C1/C2 names, then returns the
        /// row whose Id and NomSection both equal the given pile's. It returns null when the
        /// selection no longer exists under those filters.
        /// </summary>
        public Pile GetPileByAssistantPile(Pile selectedPile, int pileListId, int comboId, IPileDescriptor assistant)
        {
            string c1Text = string.Empty;
            if (assistant.ComboC1Pile != null)
            {
                c1Text = assistant.ComboC1Pile.NomSection;
            }
            string c2KingPile = string.Empty;
            if (assistant.ComboC2Pile != null)
            {
                c2KingPile = assistant.ComboC2Pile.NomSection;
            }
            List<Pile> pileList = GetPileList(pileListId, assistant.IsCombinePredefini, assistant.IsCombineCalcule, comboId, c1Text, c2KingPile);
            foreach (Pile pile in pileList)
            {
                if (pile.Id == selectedPile.Id && pile.NomSection == selectedPile.NomSection)
                {
                    return pile;
                }
            }
            return null;
        }
        /// <summary>
        /// A level outside the three cases leaves the list empty and yields null, as does an id
        /// that is not found.
        /// </summary>
        public PileSerie GetPileSerieById(int selectedId, PileSerie.SerieLevel level, int parentId = 0)
        {
            List<PileSerie> serieList = new List<PileSerie>();
            switch (level)
            {
                case PileSerie.SerieLevel.MainSerie:
                    serieList = GetMainSeries();
                    break;
                case PileSerie.SerieLevel.SubSerie1:
                    serieList = GetSousSerie(level, parentId);
                    break;
                case PileSerie.SerieLevel.SubSerie2:
                    serieList = GetSousSerie(level, parentId);
                    break;
            }
            foreach (PileSerie serie in serieList)
            {
                if (serie.IdSerie == selectedId)
                {
                    return serie;
                }   
            }
            return null;
        }


        private List<PileSerie> GetPileSerie(string query)
        {
            PileSerie serie;
            List<PileSerie> lSeries = new List<PileSerie>();
            OleDbDataReader reader = AccessManager.ExecuteQuery(query);
            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    serie = new PileSerie();
                    serie.IdSerie = AccessManager.GetInt(reader, "ID");
                    serie.Nom = AccessManager.GetString(reader, "Nom");
                    serie.Picture = AccessManager.GetString(reader, "Pic");
                    serie.C1Id = AccessManager.GetInt(reader, "C1");
                    serie.C1Text = AccessManager.GetString(reader, "Nom1");
                    serie.C2Id = AccessManager.GetInt(reader, "C2");
                    serie.C2Text = AccessManager.GetString(reader, "Nom2");
                    serie.CFId = AccessManager.GetInt(reader, "CF");
                    serie.CFText = AccessManager.GetString(reader, "NomF");

                    lSeries.Add(serie);
                }
            }
            reader.Close();
            return lSeries;
        }

        /// <summary>
        /// Only French selects a different column. English, Spanish and any other value read the
        /// "english" column.
        /// </summary>
        private string GetTextFieldName()
        {
            string lStrTextFieldName = "";
            switch (_activeLanguage)
            {
                case EnumProgramLanguage.French:
                    lStrTextFieldName = "français";
                    break;
                case EnumProgramLanguage.English:
                    lStrTextFieldName = "english";
                    break;
                case EnumProgramLanguage.Spanish:
                    lStrTextFieldName = "english";
                    break;
                default:
                    lStrTextFieldName = "english";
                    break;
            }
            return lStrTextFieldName;
        }

        /// <summary>
        /// Doubles single quotes so names can sit inside '…' literals, for example d'acier becomes
        /// d''acier. Null stays null, which string.Format then inserts as an empty string.
        /// </summary>
        private static string EscapeSqlText(string text)
        {
            return text == null ? null : text.Replace("'", "''");
        }

        /// <summary>
        /// Tries the invariant culture first, then the current one, and writes the value back in
        /// invariant round-trip form. For example, "12,5" fails the invariant parse, parses as 12.5
        /// under a French culture and becomes "12.5". Unparseable text gives NULL, and Height =
        /// NULL matches no rows.
        /// </summary>
        private static string FormatSqlNumber(string text)
        {
            double value;
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                && !double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                return "NULL";
            }
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        private Pile GetPileFromReader(OleDbDataReader reader)
        {
            return new Pile()
            {
                Id = AccessManager.GetInt(reader, "nID"),
                Serie = AccessManager.GetInt(reader, "Serie"),
                NomSection = AccessManager.GetString(reader, "Nom"),
                BSyst = { Value = AccessManager.GetDouble(reader, "Bsyst") },
                Height = { Value = AccessManager.GetDouble(reader, "Height") },
                Inertia = { Value = AccessManager.GetDouble(reader, "Inertia") },
                Module = { Value = AccessManager.GetDouble(reader, "Module") },
                Weight = { Value = AccessManager.GetDouble(reader, "Weight") },
                Prod = AccessManager.GetString(reader, "Prod"),
            };
        }
    }
}
