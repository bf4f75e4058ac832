/*
 * Reads the program's configuration on every property access, with nothing cached between calls.
 * It exposes the language entries of one section as a dictionary, builds the database connection
 * string from a template and a file location, and passes two version settings through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using Application_.Providers;

namespace BootStrap.Providers
{
    internal class AppSettingsProvider : IAppSettingsProvider
    {
        public Dictionary<string, string> Languages
        {
            get
            {
                var languagesSection = ConfigurationManager.GetSection("General/Languages") as System.Collections.Specialized.NameValueCollection;
                // AllKeys holds each key once, so ToDictionary cannot meet a duplicate, and every
                // key maps to its configured value.
                return languagesSection.AllKeys.ToDictionary(key => key, key => languagesSection[key]);
            }
        }

        public string PilesDbConnectionString
        {
            get
            {
                var section = ConfigurationManager.GetSection("General/Database") as System.Collections.Specialized.NameValueCollection;

                var connectionString = section["ConnectionString"];
                var fileName = section["FileName"];
                var folder = section["Folder"];

                // Resolved against the application base folder, so the working directory
                // the program is launched from does not matter.
                var databasePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder, fileName);

                // The configured connection string is a format template and the path fills its {0}
                // placeholder, e.g. folder "Data" and file "piles.db" give "<base>\Data\piles.db"
                // in that position.
                return string.Format(connectionString, databasePath);
            }
        }

        /// <summary>
        /// The AppSettings indexer returns null when a key is absent, so both version properties
        /// can be null.
        /// </summary>
        public string DurabilityVersion => ConfigurationManager.AppSettings["DurabilityVersion"];
        public string DraleliaVersion => ConfigurationManager.AppSettings["DraleliaVersion"];
    }
}
