/*
 * Loads every row of the Access table Soil into one Soil of layers and writes a given soil back by
 * syncing on layer name. SaveIntoDatabase first reloads the stored layers through
 * GetSoilsFromDatabase and compares against that snapshot. It deletes stored names missing from
 * the input, updates names already stored, and inserts the rest. All SQL is built as text: names
 * are quoted through EscapeText, numbers are formatted by ToStrInvariantNoNaN, and every statement
 * runs through the shared AccessDataBaseManager.
 */
namespace Providers.Database.Query
{
    using System;
    using System.Collections.Generic;
    using System.Data.OleDb;
    using Business.Dralelia;
    using Business.Dralelia.Interface;
    using Common.Extensions;

    public class SoilQuery
    {
        /// <summary>
        /// Every read and write in this class goes through this manager; the constructor stores it
        /// without a null check.
        /// </summary>
        private AccessDataBaseManager _accessManager;

        public SoilQuery(AccessDataBaseManager accessManager)
        {
            _accessManager = accessManager;
        }

        /// <summary>
        /// Builds a new Soil on each call with one layer per row, added in reader order; when the
        /// table has no rows, no layers are added.
        /// </summary>
        public ISoil GetSoilsFromDatabase()
        {
            Soil soil = new Soil();
            string query = "SELECT * FROM [Soil]";
            OleDbDataReader reader = _accessManager.ExecuteQuery(query);
            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    ISoilLayer soilLayer = GetSoilLayerFromReader(reader);
                    soil.SoilLayers.Add(soilLayer);
                }
            }

            reader.Close();
            return soil;            
        }

        /// <summary>
        /// Names match by exact, case-sensitive string equality. The snapshot is not refreshed
        /// during the save, so a name that appears twice in the input and is not yet stored gets
        /// two INSERTs.
        /// </summary>
        public void SaveIntoDatabase(ISoil soil)
        {
            ISoil soilFromDatabase = GetSoilsFromDatabase();

            // Stap 1: Zoek alle layers welke verwijderd moeten worden en verwijder ze uit de database.
            var toRemove = new List<ISoilLayer>();
            // A stored layer is kept if any input layer has the same name; each stored layer scans
            // the whole input list.
            foreach (ISoilLayer layerFromDatabase in soilFromDatabase.SoilLayers)
            {
                bool layerStillExists = false;
                foreach (ISoilLayer layer in soil.SoilLayers)
                {
                    if (layerFromDatabase.Name == layer.Name)
                    {
                        layerStillExists = true;
                        break;
                    }
                }

                if (!layerStillExists)
                {
                    toRemove.Add(layerFromDatabase);
                }
            }

            // The guard prevents sending a DELETE whose WHERE clause is empty. For example, stored
            // names A and B missing from the input give "DELETE FROM Soil WHERE SoilName = 'A' OR
            // SoilName = 'B';".
            if (toRemove.Count > 0)
            {
                string deleteQuery = "DELETE FROM Soil WHERE ";
                for (int i = 0; i < toRemove.Count; i++)
                {
                    // Only the last term ends the statement with ';'; every earlier term is joined
                    // to the next by " OR ".
                    if (i == toRemove.Count - 1)
                    {
                        deleteQuery += "SoilName = '" + EscapeText(toRemove[i].Name) + "';";
                    }
                    else
                    {
                        deleteQuery += "SoilName = '" + EscapeText(toRemove[i].Name) + "' OR ";
                    }
                }
                
                _accessManager.ExecuteNonQuery(deleteQuery);
            }

            // Stap 2: Sla alle nieuwe en aangepaste lagen op in de database.
            foreach (ISoilLayer soilToUpdate in soil.SoilLayers)
            {
                string updateQuery = string.Empty;
                // Layers removed in step 1 never appear in the input, so only names found in the
                // start-of-save snapshot get an UPDATE.
                if (soilFromDatabase.SoilLayers.Exists(x => x.Name == soilToUpdate.Name))
                {
                    // Sets the twelve numeric columns but never SoilName, which appears only in
                    // WHERE. A renamed layer therefore ends up as a delete of the old name plus an
                    // insert of the new one. Column names are bracketed because several contain
                    // '/'.
                    updateQuery = "UPDATE Soil " +
                        "SET [Gamma] = " + soilToUpdate.Gamma.ToStrInvariantNoNaN() + ", " +
                        "[GammaD] = " + soilToUpdate.GammaDry.ToStrInvariantNoNaN() + ", " +
                        "[GammaPrime] = " + soilToUpdate.GammaPrime.ToStrInvariantNoNaN() + ", " +
                        "[C] = " + soilToUpdate.CK.ToStrInvariantNoNaN() + ", " +
                        "[Phi] = " + soilToUpdate.PhiK.ToStrInvariantNoNaN() + ", " +
                        "[DeltaA/PhiPrime] = " + soilToUpdate.StaticActive.DeltaPhi.ToStrInvariantNoNaN() + ", " +
                        "[KaGamma] = " + soilToUpdate.StaticActive.KGamma.ToStrInvariantNoNaN() + ", " +
                        "[Kac] = " + soilToUpdate.StaticActive.KC.ToStrInvariantNoNaN() + ", " +
                        "[KaGammaMin] = " + soilToUpdate.StaticActive.KMin.ToStrInvariantNoNaN() + ", " +
                        "[DeltaP/PhiPrime] = " + soilToUpdate.StaticPassive.DeltaPhi.ToStrInvariantNoNaN() + ", " +
                        "[KpGamma] = " + soilToUpdate.StaticPassive.KGamma.ToStrInvariantNoNaN() + ", " +
                        "[Kpc] = " + soilToUpdate.StaticPassive.KC.ToStrInvariantNoNaN() + " " +
                        "WHERE SoilName = '" + EscapeText(soilToUpdate.Name) + "'";
                }
                else
                {
                    // Values must follow the column list position by position; here KaGammaMin
                    // comes after Kac in both lists, unlike the order used when reading.
                    updateQuery = "INSERT INTO Soil ([SoilName], [Gamma], [GammaD], [GammaPrime], [C], [Phi], " +
                        "[DeltaA/PhiPrime], [KaGamma], [Kac], [KaGammaMin], [DeltaP/PhiPrime], [KpGamma], [Kpc]) " +
                        "VALUES ('" + EscapeText(soilToUpdate.Name) + "', " + 
                        soilToUpdate.Gamma.ToStrInvariantNoNaN() + ", " +
                        soilToUpdate.GammaDry.ToStrInvariantNoNaN() + ", " +
                        soilToUpdate.GammaPrime.ToStrInvariantNoNaN() + ", " +
                        soilToUpdate.CK.ToStrInvariantNoNaN() + ", " +
                        soilToUpdate.PhiK.ToStrInvariantNoNaN() + ", " +
                        soilToUpdate.StaticActive.DeltaPhi.ToStrInvariantNoNaN() + ", " +
                        soilToUpdate.StaticActive.KGamma.ToStrInvariantNoNaN() + ", " +
                        soilToUpdate.StaticActive.KC.ToStrInvariantNoNaN() + ", " +
                        soilToUpdate.StaticActive.KMin.ToStrInvariantNoNaN() + ", " +
                        soilToUpdate.StaticPassive.DeltaPhi.ToStrInvariantNoNaN() + ", " +
                        soilToUpdate.StaticPassive.KGamma.ToStrInvariantNoNaN() + ", " +
                        soilToUpdate.StaticPassive.KC.ToStrInvariantNoNaN() + ");";
                }

                // Each layer runs as its own statement, one command per layer.
                _accessManager.ExecuteNonQuery(updateQuery);
            }
        }

        /// <summary>
        /// Doubles single quotes so a name like Clay'Sand becomes Clay''Sand inside the SQL
        /// literal. Null is returned unchanged, and concatenating it gives '' in the query.
        /// </summary>
        private static string EscapeText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Maps one row to a layer using the same column names the save statements write, so
        /// reading and saving address identical columns.
        /// </summary>
        private ISoilLayer GetSoilLayerFromReader(OleDbDataReader reader)
        {
            ISoilLayer soilLayer = new SoilLayer();
            // Stored names are kept exactly as read, and the save logic compares against these
            // names.
            soilLayer.Name = _accessManager.GetString(reader, "SoilName");
            soilLayer.Gamma = _accessManager.GetDouble(reader, "Gamma");
            soilLayer.GammaDry = _accessManager.GetDouble(reader, "GammaD");
            soilLayer.GammaPrime = _accessManager.GetDouble(reader, "GammaPrime");
            soilLayer.CK = _accessManager.GetDouble(reader, "C");
            soilLayer.PhiK = _accessManager.GetDouble(reader, "Phi");
            soilLayer.StaticActive.DeltaPhi = _accessManager.GetDouble(reader, "DeltaA/PhiPrime");
            soilLayer.StaticActive.KGamma = _accessManager.GetDouble(reader, "KaGamma");
            soilLayer.StaticActive.KMin = _accessManager.GetDouble(reader, "KaGammaMin");            
            soilLayer.StaticActive.KC = _accessManager.GetDouble(reader, "Kac");
            soilLayer.StaticPassive.DeltaPhi = _accessManager.GetDouble(reader, "DeltaP/PhiPrime");
            soilLayer.StaticPassive.KGamma = _accessManager.GetDouble(reader, "KpGamma");
            soilLayer.StaticPassive.KC = _accessManager.GetDouble(reader, "Kpc");

            return soilLayer;
        }
    }
}
