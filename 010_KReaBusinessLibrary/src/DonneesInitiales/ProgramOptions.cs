using System;
using System.Collections.Generic;
using KReaBusinessLibrary.Serialization;
using KReaBusinessLibrary.Localization;
using KReaBusinessLibrary.ConvertibleData;
using Hasp4KRea.Connectors;

namespace KReaBusinessLibrary.DonneesInitiales
{
    /// <summary>
    /// Sauvegarde les options du programme, dans un fichier xml.
    /// Cette classe prend la responsabilité de sérialiser et de désérialiser les données.
    /// </summary>
    public class ProgramOptions : SerializableDataCenter<ProgramOptions>, IEventSource<ProgramOptions>
    {
        //------------------------------------------------------------------------------------------
        // Dans ce fichier sont répertoriées les options générales, donc sans lien avec
        // un calcul / projet précis.
        // Les options de type "do you want to save this project", "Confirm deletion" n'en font pas partie:
        // il s'agit en effet de choix spécifiques) à la machine sur laquelle le logiciel est installé.
        // On les met donc dans un fichier différent (historiquement dans le registre, maintenant en xml aussi).
        // Les options générales concernent des enregistrements du type "retenir la langue d'affichage",
        // "Retenir le système d'unité par défaut", "retenir le dossier de travail"

        #region Nouveau pattern observeur

        public event Action<ProgramOptions> Updated;
        public event Action<ProgramOptions> SaveTo;

        /// <summary>
        /// Appelée quand lorsque l'objet change et qu'il faut sauvegarder les options
        /// </summary>
        public void OnNeedSaveTo(IEventSinkBase i_mySinkObject)
        {
            // SaveTo is skipped when nobody has subscribed; Updated fires only after the save
            // handlers have run.
            if (SaveTo != null)
                SaveTo(this);

            if (Updated != null)
                Updated(this);
        }

        public event Action<ProgramOptions> ShallUnsubscribe;

        /// <summary>
        /// Appelée lorsque l'option meurt et doit être désabonné
        /// </summary>
        public void OnDies(IEventSinkBase i_mySinkObject, Type i_mySourceType)
        {
            // A null source type means "every source", so the unsubscribe request is propagated
            // whatever kind of object died.
            if ((i_mySourceType == null) || (i_mySourceType == GetType()))
            {
                // Subscribers are not cleared here, unlike in ProjectOptions, so handlers stay
                // attached after the unsubscribe notice.
                if (ShallUnsubscribe != null)
                    ShallUnsubscribe(this);
            }
        }
        #endregion
        /// <summary>
        /// The initializer runs on every construction, including deserialization, so the configured
        /// default folder applies whenever the XML file has no value.
        /// </summary>
        private string _DefaultProjectFilesFolder = Configuration.GetDefaultProjectFilesFolder();
        public string ProjectFilesFolder
        {
            get { return this._DefaultProjectFilesFolder; }
            set
            {
                this._DefaultProjectFilesFolder = value;
                // Every setter raises Updated but never saves; persisting is left to listeners or
                // to an explicit Save call.
                if (Updated != null) Updated(this);
            }
        }

        /// <summary>
        /// Liste des projets ouverts récemment
        /// </summary>
        public List<string> RecentOpenedProjects
        {
            get { return this._RecentOpenedProjects; }
            set
            {
                // The list is stored by reference, so later edits made through
                // AddRecentOpenedProject also change the caller's list, and a null value makes the
                // next AddRecentOpenedProject throw.
                this._RecentOpenedProjects = value;
                if (Updated != null) Updated(this);
            }
        }

        private List<string> _RecentOpenedProjects = new List<string>();

        public void AddRecentOpenedProject(string projectFilePath)
        {
            // Null or empty paths are ignored so they never enter the list and never trigger a
            // save.
            if (string.IsNullOrEmpty(projectFilePath))  return;

            // si le fichier est déja présent dans la liste, on le retire puis on le met en première position
            if (this._RecentOpenedProjects.Contains(projectFilePath))
            {
                // Matching is ordinal and case-sensitive, so the same path typed with different
                // casing gets a second entry.
                int index = this._RecentOpenedProjects.FindIndex(myString => myString == projectFilePath);
                if (index >= 0)
                    this._RecentOpenedProjects.RemoveAt(index);

                // An existing entry moves to the front without changing the count, so no eviction
                // is needed on this branch.
                this._RecentOpenedProjects.Insert(0, projectFilePath); // dans la liste, le dernier fichier ouvert est le premier de la liste
            }
            else
            {
                // si on a déja le max de fichier dans la liste, on retire le dernier
                if (this._RecentOpenedProjects.Count >= 5)
                    this._RecentOpenedProjects.RemoveAt(this._RecentOpenedProjects.Count - 1);

                this._RecentOpenedProjects.Insert(0, projectFilePath);
            }

            // Unlike the property setters, this method writes the file itself and raises no
            // Updated event.
            this.Save();
        }

        private EnumUnitSystem _DefaultUnitSystem;

        /// <summary>
        /// Renvoie le système d'unité par défaut pour ce poste de travail
        /// </summary>
        public EnumUnitSystem DefaultUnitSystem
        {
            get { return _DefaultUnitSystem; }
            set
            {
                _DefaultUnitSystem = value;
                if (Updated != null) Updated(this);
            }
        }

        private EnumProgramLanguage _ActiveLanguage = EnumProgramLanguage.English;
        public EnumProgramLanguage ActiveLanguage
        {
            get { return _ActiveLanguage; }
            set
            {
                _ActiveLanguage = value;
                if (Updated != null) Updated(this);
            }
        }

        private ModeConnexion _LastProtectionMode;
        public ModeConnexion LastProtectionMode
        {
            get { return _LastProtectionMode; }
            set
            {
                _LastProtectionMode = value;
                if (Updated != null) Updated(this);
            }
        }

        private long _LastKeyId = 0;
        public long LastKeyId
        {
            get { return _LastKeyId; }
            set
            {
                _LastKeyId = value;
                if (Updated != null) Updated(this);
            }
        }



        /// <summary>
        /// Sauvegarde les options dans le fichier par défaut
        /// </summary>
        public override bool Save()
        {
            // The default file name is fixed, so every instance saves to and overwrites the same
            // machine-wide file.
            return Save(Configuration.GetConfigurationFilePath("ProgramOptions.xml"));
        }

        /// <summary>
        /// Sauvegarde les options générales, dans le fichier spécifié
        /// </summary>
        protected override bool Save(string iStrFilePath)
        {
            // A failed write is only logged as a warning, and the false result is returned to the
            // caller.
            bool bResult = base.SaveToFile(iStrFilePath);
            if (!bResult)
            {
                Logger.Instance?.Log(LogLevel.Warning, "Echec de la sauvegarde des options du programme.");
                return bResult;
            }

            Logger.Instance?.Log(LogLevel.Info, "Sauvegarde des options du programme avec succès.");

            return bResult;
        }


        /// <summary>
        /// Options du programme actif (les plus utilisées dans le code pour le moment)
        /// </summary>
        public static ProgramOptions CurrentProgramOptions { get; set; }
    }

}
