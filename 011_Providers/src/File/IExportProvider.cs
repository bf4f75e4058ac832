/*
 * Declares generic XML writing and reading. ReadXML takes an existing item and returns nothing.
 */
namespace Providers.File
{
    public interface IExportProvider
    {
        void WriteXML<T>(string fileName, T item) where T : class;

        void ReadXML<T>(string fileName, T item) where T : class;
    }
}
