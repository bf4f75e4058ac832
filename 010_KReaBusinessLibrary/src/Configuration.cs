using System;
using System.Drawing;
using System.IO;

namespace KReaBusinessLibrary
{
    /// <summary>
    /// Settings of the library: the program it runs for, its file extensions and its folders.
    /// </summary>
    public static class Configuration
    {
        /// <summary>
        /// Programs sharing this library.
        /// </summary>
        public enum EnumProgram
        {
            KRea,
            PelviRen,
            NewProgram
        }

        /// <summary>
        /// Kinds of files whose folder the library looks up.
        /// </summary>
        public enum EnumFileType
        {
            PilesDataBaseFile
        }

        /// <summary>
        /// Internal (in-house) or external (customer) release.
        /// </summary>
        public enum EnumInterne
        {
            Interne,
            Externe
        }

        /// <summary>
        /// The library reads the projects of the PelviRen program.
        /// </summary>
        public static EnumProgram ProgramName { get; set; } = EnumProgram.PelviRen;

        /// <summary>
        /// Every kind of step is offered, so a project's steps are kept as stored.
        /// </summary>
        public static EnumInterne ModeInterneExterne { get; set; } = EnumInterne.Interne;

        /// <summary>
        /// The elastoplastic parameters of the supports are offered, so those stored in a project
        /// are kept.
        /// </summary>
        public static bool ActivateElastoplasticParameters { get; set; } = true;

        /// <summary>
        /// Values offered for the βd factor; the first one is the default.
        /// </summary>
        public static double[] BetaDValues { get; set; } = { 1.0 };

        private static readonly Color[] SoilColors =
        {
            Color.FromArgb(255, 230, 180), Color.FromArgb(222, 184, 135), Color.FromArgb(205, 170, 125),
            Color.FromArgb(189, 183, 107), Color.FromArgb(210, 180, 140), Color.FromArgb(188, 143, 143),
            Color.FromArgb(244, 164, 96), Color.FromArgb(160, 82, 45), Color.FromArgb(169, 169, 169),
            Color.FromArgb(143, 188, 143), Color.FromArgb(176, 196, 222), Color.FromArgb(238, 232, 170)
        };

        /// <summary>
        /// Default colour of a soil layer, by index from 1; indices past the last colour start over.
        /// </summary>
        public static Color DefaultSoilColor(int index)
        {
            int i = (Math.Max(index, 1) - 1) % SoilColors.Length;
            return SoilColors[i];
        }

        /// <summary>
        /// Extension of the current project files, without the dot, in upper case.
        /// </summary>
        public static string GetProjectFileExtension()
        {
            return "AM2";
        }

        /// <summary>
        /// Extension of the project files of version 3, upgraded when opened.
        /// </summary>
        public static string GetV3ProjectFileExtension()
        {
            return "AM1";
        }

        /// <summary>
        /// Extension of the oldest project files (version 2).
        /// </summary>
        public static string GetOldProjectFileExtension()
        {
            return "AM";
        }

        /// <summary>
        /// Extension of the results archive saved beside the project file.
        /// </summary>
        public static string GetResultFileExtension()
        {
            return "AR2";
        }

        /// <summary>
        /// Folder of the given kind of file: under the folder of this library.
        /// </summary>
        public static string GetFolderPath(EnumFileType fileType)
        {
            switch (fileType)
            {
                case EnumFileType.PilesDataBaseFile:
                    return Path.Combine(GetProgramFolder(), "Data");
                default:
                    throw new ArgumentOutOfRangeException(nameof(fileType));
            }
        }

        /// <summary>
        /// Path of a settings file of the user, in the program's application data folder.
        /// </summary>
        public static string GetConfigurationFilePath(string fileName)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Solnerex", ProgramName.ToString(), fileName);
        }

        /// <summary>
        /// Folder first offered for the project files: the user's documents.
        /// </summary>
        public static string GetDefaultProjectFilesFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }

        private static string GetProgramFolder()
        {
            return Path.GetDirectoryName(new Uri(typeof(Configuration).Assembly.CodeBase).LocalPath);
        }
    }
}
