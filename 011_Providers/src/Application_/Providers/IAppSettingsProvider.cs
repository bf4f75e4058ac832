using System.Collections.Generic;

namespace Application_.Providers
{
    /// <summary>
    /// The application settings read from the configuration file.
    /// </summary>
    public interface IAppSettingsProvider
    {
        /// <summary>
        /// The languages offered, by key, from the section "General/Languages".
        /// </summary>
        Dictionary<string, string> Languages { get; }

        /// <summary>
        /// The connection string of the sheet pile database, with the database path filled in.
        /// </summary>
        string PilesDbConnectionString { get; }

        /// <summary>
        /// The version shown for the Durability module.
        /// </summary>
        string DurabilityVersion { get; }

        /// <summary>
        /// The version shown for the Dralelia module.
        /// </summary>
        string DraleliaVersion { get; }
    }
}
