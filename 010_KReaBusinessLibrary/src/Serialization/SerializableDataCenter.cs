using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;

namespace KReaBusinessLibrary.Serialization
{
    /// <summary>
    /// Classe mère de tous les objets serialisables.
    /// </summary>
    /// <typeparam name="T"> Type d'objet à serializer.</typeparam>
    public abstract class SerializableDataCenter<T>
    {
        #region static methods
        /// <summary>
        /// Crée un objet sérialisé à partir d'un fichier.
        /// </summary>
        /// <param name="filePath">Chemin du fichier à sérialiser.</param>
        /// <returns>L'objet désérializé.</returns>
        public static object FactoryFromFile(string filePath)
        {
            // Returns null when the file cannot be opened or parsed; the error goes to
            // ExceptionManager rather than to the caller.
            object result = null;
            Stream stream = null;
            try
            {
                using (stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    // DTD processing is refused and no resolver is set, so the file cannot pull in
                    // external entities.
                    using (XmlReader reader = new XmlTextReader(stream) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null })
                    {
                        // désérialisation
                        XmlSerializer xSerializer = new XmlSerializer(typeof(T));
                        result = xSerializer.Deserialize(reader);
                        reader.Close();
                        stream.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionManager.ManageException(ex, LogLevel.Error);
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            return result;
        }
        #endregion

        #region protected methods
        /// <summary>
        /// Sauvegarde un objet dans un fichier.
        /// </summary>
        /// <param name="iStrFilePath">Chemin du fichier de sauvegarde.</param>
        /// <returns>True, si la sauvegarde est ok.</returns>
        protected abstract bool Save(string iStrFilePath);

        /// <summary>
        /// Sauvegarde un objet dans un fichier.
        /// </summary>
        /// <param name="strFilePath">Chemin du fichier de sauvegarde.</param>
        /// <returns>True si l'opération s'est correctement effectuée.</returns>
        protected bool SaveToFile(string strFilePath)
        {
            // A null or empty path fails at once without logging.
            if (String.IsNullOrEmpty(strFilePath))
                return false;

            Stream stream = null;
            try
            {
                // passage du fichier en lecture/ecriture							
                if (File.Exists(strFilePath))
                    File.SetAttributes(strFilePath, FileAttributes.Normal);

                // FileMode.Create truncates an existing file, so a failed serialization can leave
                // it partly written.
                using (stream = new FileStream(strFilePath, FileMode.Create))
                {
                    // The file is written as UTF-16; readers must accept that encoding.
                    using (XmlTextWriter xWriter = new XmlTextWriter(stream, Encoding.Unicode)) // permet de creer un fichier Unicode correcte
                    {
                        // sérialisation
                        XmlSerializer xSerializer = new XmlSerializer(typeof(T));
                        xWriter.Formatting = Formatting.Indented;
                        xWriter.Indentation = 4;
                        // Serializes this object as typeof(T), so T must be the concrete class
                        // being saved.
                        xSerializer.Serialize(xWriter, this);
                        xWriter.Close();
                        stream.Close();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionManager.ManageException(ex, LogLevel.Error);
                return false;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Sauvegarde un objet dans un fichier par défault.
        /// </summary>
        /// <returns>True, si la sauvegarde est ok.</returns>
        public abstract bool Save();
        #endregion
    }
}
