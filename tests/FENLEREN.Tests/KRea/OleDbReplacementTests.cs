/*
 * Runs one catalogue-style query through the OleDb connection and command types that the KRea
 * business library assembly contains, over an SQL script written to a temporary folder. The types
 * are reached by reflection and used through dynamic. The asserts check the filter, the sort order
 * and how a column shared by two joined tables is named.
 */
using System;
using System.IO;
using KReaBusinessLibrary;
using Xunit;

namespace FENLEREN.Tests.Parts.KRea
{
    public class OleDbReplacementTests
    {
        /// <summary>
        /// Off Windows the sheet pile database is an SQL script read through the OleDb replacement
        /// compiled into the parts. The catalogue query of the program (brackets, backticks, a
        /// "Table.Order" sort, a double-quoted pattern) runs on it, and a column that two joined tables
        /// share is read as "Table.Column", as Access names it.
        /// </summary>
        [Fact]
        public void Sheet_pile_query_on_sql_script_answers_as_access()
        {
            // A new GUID in the folder name keeps runs apart; the folder is deleted in finally.
            string folder = Path.Combine(Path.GetTempPath(), "krea-oledb-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string script = Path.Combine(folder, "db.sql");
            // Two tables both have an Order column, so the reader has to tell them apart by table
            // name.
            File.WriteAllText(script,
                "CREATE TABLE SheetPiles (Wall TEXT, Serie TEXT, [Order] INTEGER);\n" +
                "CREATE TABLE AllowedSteelGrade (SheetPileName TEXT, SteelGradeName TEXT);\n" +
                "CREATE TABLE [Steel Grades] ([Steel Grades] TEXT, fy DOUBLE, [Order] INTEGER);\n" +
                "INSERT INTO SheetPiles VALUES ('AZ 18', 'AZ', 7), ('HZ 880', 'HZ', 1);\n" +
                "INSERT INTO AllowedSteelGrade VALUES ('AZ 18', 'S355'), ('AZ 18', 'S240');\n" +
                "INSERT INTO [Steel Grades] VALUES ('S240', 240, 1), ('S355', 355, 3);\n");

            // Passing true makes GetType throw at once if the assembly holds no such type.
            Type connectionType = typeof(Project).Assembly.GetType("System.Data.OleDb.OleDbConnection", true);
            Type commandType = typeof(Project).Assembly.GetType("System.Data.OleDb.OleDbCommand", true);
            dynamic connection = Activator.CreateInstance(connectionType,
                "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + script + ";Mode=Read;Jet OLEDB:Encrypt Database=True");
            connection.Open();
            try
            {
                // The HZ row is filtered out. AZ 18 joins both of its grades, which are sorted by
                // grade Order: S240 (1) before S355 (3).
                dynamic command = Activator.CreateInstance(commandType,
                    "SELECT * FROM (SheetPiles LEFT JOIN AllowedSteelGrade ON SheetPiles.Wall = AllowedSteelGrade.SheetPileName) " +
                    "LEFT JOIN [Steel Grades] ON AllowedSteelGrade.SteelGradeName = [Steel Grades].`Steel Grades` " +
                    "WHERE Serie NOT LIKE \"HZ%\" ORDER BY Wall, `Steel Grades`.Order", connection);
                dynamic reader = command.ExecuteReader();

                Assert.True(reader.HasRows);
                Assert.True(reader.Read());
                Assert.Equal("S240", (string)reader["SteelGradeName"]);
                // The shared Order column is read through the Table.Column name of each table.
                Assert.Equal(1L, (long)reader["Steel Grades.Order"]);
                Assert.Equal(7L, (long)reader["SheetPiles.Order"]);
                Assert.True(reader.Read());
                // "FY" finds the column created as fy, so the name lookup does not depend on case.
                Assert.Equal(355.0, (double)reader["FY"]);
                // Only the two AZ 18 rows come back.
                Assert.False(reader.Read());
                reader.Close();
            }
            finally
            {
                connection.Close();
                // The connection is closed before the folder, together with the script, is
                // deleted.
                Directory.Delete(folder, true);
            }
        }
    }
}
