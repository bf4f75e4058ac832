/*
 * Holds the folders and extensions of a reference calculation set and a new one, plus the Inverse
 * and Transpose options that callers set directly, and builds synthesis file paths from them.
 */
namespace KReaBusinessLibrary.Validation.Donnees
{
    /// <summary>
    /// Classe SyntheseContext, contient le context de la synthese
    /// </summary>
    public class SyntheseContext
    {
        private string refPath;
        private string newPath;
        private string refExt;
        private string newExt;
        public bool Inverse;

        public double Transpose;

        public SyntheseContext(string referencePath, string newCalculPath, string referenceExtension, string newCalculExtension)
        {
            this.refPath = referencePath;
            this.newPath = newCalculPath;
            this.refExt = referenceExtension;
            this.newExt = newCalculExtension;
        }

        internal string GetReferenceSyntheseFilePath(string fileName)
        {
            // Paths are joined by plain concatenation, so refPath needs its own trailing
            // separator: "ref/" with "a" gives "ref/a_SYNTHESE.xml", while "ref" gives
            // "refa_SYNTHESE.xml".
            return refPath + fileName + "_SYNTHESE.xml";
        }

        internal bool ExistReferenceSyntheseFile(string fileName)
        {
            return System.IO.File.Exists(GetReferenceSyntheseFilePath(fileName));
        }

        internal string GetNewCalculSyntheseFilePath(string fileName)
        {
            return newPath + fileName + "_SYNTHESE.xml";
        }

        internal bool ExistNewCalculSyntheseFile(string fileName)
        {
            return System.IO.File.Exists(GetNewCalculSyntheseFilePath(fileName));
        }

        internal string[] GetRefProjectFilesList()
        {
            // The extension is given without a dot because "*." is prepended, and only the top
            // folder is searched.
            return System.IO.Directory.GetFiles(refPath, "*." + refExt);
        }
    }
}
