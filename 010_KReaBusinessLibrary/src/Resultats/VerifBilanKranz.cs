/*
 * Holds the result lines of a Kranz check, the wall side it concerns, and a path to a detailed
 * file.
 */
using System.Collections.Generic;
using KReaBusinessLibrary.Actions;
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Resultats
{
    public class VerifBilanKranz
    {
        #region Propriétés
        public List<LigneVerifBilanKranz> LignesVerifBilanKranz { get; set; }
        /// <summary>
        /// This property is static and shared by all instances. Every constructor call resets it to
        /// empty, so a path set earlier is lost when another VerifBilanKranz is created.
        /// </summary>
        public static string PathFichierDetailleKranz { get; set; }

        public KReaAction.EnumCoteParoi coteMassif { get; set; }
        #endregion

        #region Initialisation
        public VerifBilanKranz()
        {
            LignesVerifBilanKranz = new List<LigneVerifBilanKranz>();
            PathFichierDetailleKranz = string.Empty;
        }
        #endregion
    }
}
