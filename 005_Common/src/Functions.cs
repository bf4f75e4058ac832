/*
 * Appends an object as indented JSON, plus a newline, to the given file. FileMode.Append creates a
 * missing file and never truncates it, so repeated calls accumulate entries.
 */
using System.IO;
using Newtonsoft.Json;

namespace Common
{
    public static class Functions
    {
        public static void WriteObjectToFile(string path, object @object)
        {
            using (var fileStream = new FileStream(path, FileMode.Append))
            {
                using (var streamWriter = new StreamWriter(fileStream))
                {
                    var json = JsonConvert.SerializeObject(@object, Formatting.Indented);
                    streamWriter.WriteLine(json);
                }
            }
        }
    }
}
