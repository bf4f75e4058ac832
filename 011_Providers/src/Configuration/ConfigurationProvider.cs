/*
 * Builds the corrosion tables once from the configuration section exposed by
 * ConfigurationHandler.CorrosionTables, and hands every caller that same list. Each table gets its
 * name, its years sorted ascending, and a list of lines that opens with an "ATM" line whose Values
 * is null. Each configured value type then adds a line of (years, value) pairs ordered by years.
 * Null-valued "SOIL" and "WATER" lines are inserted where the type names move from an ATM to a
 * SOIL prefix, or from SOIL to WATER.
 */
using Business.Durability;
using Business.Durability.Interface;
using Common.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Providers.Configuration
{
    public class ConfigurationProvider : IConfigurationProvider
    {
        /// <summary>
        /// A static constructor runs once, before the first instance or static member is used, so
        /// the tables are built once per process; an exception thrown here surfaces as a
        /// TypeInitializationException.
        /// </summary>
        static ConfigurationProvider()
        {
            InitCorrosionTables();
        }
        

        public List<ICorrosionTable> GetCorrosionTables()
        {
            // Returns the shared static list itself, so a change made by one caller is seen by all
            // others.
            return CorrosionTables;
        }

        #region corrosion tables configuration
        static List<ICorrosionTable> CorrosionTables;

        static void InitCorrosionTables()
        {
            CorrosionTables = new List<ICorrosionTable>();
            foreach (TableValueTypeElement element in ConfigurationHandler.CorrosionTables.List)
            {
                CorrosionTable table = new CorrosionTable();
                table.Name = element.Name;


                foreach (AllowedValueElement value in element.AllowedValues)
                {
                    table.Years.Add(value.Years);
                }
                table.Years.Sort();

                CorrosionValueTypeElement previousvalue = null;
                table.Lines.Add(new CorrosionTableLine()
                {
                    Surroundings = "ATM",
                    Values = null
                    
                });

                foreach (CorrosionValueTypeElement value in element.CorrosionValueTypes)
                {

                    // Only the step between two consecutive types adds a header. For types ATM1,
                    // ATM2, SOIL1, WATER1 the lines are ATM, ATM1, ATM2, SOIL, SOIL1, WATER,
                    // WATER1, while a jump straight from an ATM type to a WATER type adds neither
                    // SOIL nor WATER.
                    if(previousvalue != null && (previousvalue.Name.StartsWith("ATM") && value.Name.StartsWith("SOIL")))
                    {
                        table.Lines.Add(new CorrosionTableLine()
                        {
                            Surroundings = "SOIL",
                            Values = null

                        });

                    }
                    else if (previousvalue != null && (previousvalue.Name.StartsWith("SOIL") && value.Name.StartsWith("WATER")))
                    {
                        table.Lines.Add(new CorrosionTableLine()
                        {
                            Surroundings = "WATER",
                            Values = null

                        });

                    }

                    CorrosionTableLine line = new CorrosionTableLine();
                    line.Surroundings = value.Name;

                    foreach (CorrosionValueElement val in value.CorrosionValues)
                    {
                        line.Values.Add(new Common.Utils.Pair<int, double>(val.Years, val.Value));
                    }

                    // sorting
                    line.Values = line.Values.OrderBy(x => x.First).ToList();


                    table.Lines.Add(line);

                    previousvalue = value;
                    
                }

                CorrosionTables.Add(table);


            }

            
        }
        #endregion







    }
}
