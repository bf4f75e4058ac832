/*
 * Keeps the user's soil library as an XML-serialized list and saves it to Soils.xml in the
 * configuration folder, logging the outcome. ExportSoil adds a copy of a soil after checking that
 * its name is not already used.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using KReaBusinessLibrary.DonneesInitiales;
using KReaBusinessLibrary.Serialization;

namespace KReaBusinessLibrary
{
    public class ExternalDataSoils : ExternalData
    {
        [XmlIgnore]
        public static ExternalDataSoils Instance { get; set; }

        public List<Soil> Sols { get; set; }

        /// <summary>
        /// Ordinal, case-sensitive match on Nom. It returns null when no soil has the name.
        /// </summary>
        private Soil this[string name]
        {
            get 
            {
                return Sols.Find
                (
                        delegate(Soil soil)
                        {
                            return string.CompareOrdinal(soil.Nom, name) == 0;
                        }
                );
            }
        }

        public ExternalDataSoils() : base()
        {
            Sols = new List<Soil>();
        }

        public override bool Save()
        {
            return Save(Configuration.GetConfigurationFilePath("Soils.xml"));
        }

        protected override bool Save(string iStrFilePath)
        {
            bool isOk = base.SaveToFile(iStrFilePath);
            if (isOk)
            {
                Logger.Instance?.Log(LogLevel.Info, "Sauvegarde des sols avec succès : " + iStrFilePath);
            }
            else
            {
                Logger.Instance?.Log(LogLevel.Warning, "Echec de la sauvegarde des sols : " + iStrFilePath);
            }
            return isOk;
        }

        /// <summary>
        /// Returns an empty string on success, or a message key on a name clash or a failed save.
        /// The name check reads this object's list, while the copy is added and saved through the
        /// static Instance. After a failed save the soil stays in the list.
        /// </summary>
        public string ExportSoil(Soil solAExporter)
        {
            if (this[solAExporter.Nom] != null)
            {
                return "CommonMessages.ErrorExportSolBDD_NameExists";
            }
            Soil nouveauSol = new Soil();
            nouveauSol.CopyFrom(solAExporter, true, true);
            
            // Void increments are stored as 0 so the saved soil carries a value for them.
            if (nouveauSol.IncrementCohesion.IsVoid)
                nouveauSol.IncrementCohesion.Value = 0;
            
            if (nouveauSol.IncrementCoefficientReactionHorizontalProf.IsVoid)
                nouveauSol.IncrementCoefficientReactionHorizontalProf.Value = 0;
            
            Instance.Sols.Add(nouveauSol);
            if (Instance.Save())
            {
                return string.Empty;
            }

            return "CommonMessages.ErrorExportSolBDD";
        }
    }
}
