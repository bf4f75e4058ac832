/*
 * Declares access to the list of corrosion tables from the configuration.
 */
using System.Collections.Generic;
using Business.Durability.Interface;

namespace Providers.Configuration
{
    public interface IConfigurationProvider
    {
        List<ICorrosionTable> GetCorrosionTables();
    }
}
