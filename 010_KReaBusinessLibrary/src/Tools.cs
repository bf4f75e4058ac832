/*
 * Converts angles between degrees and radians, wires the event handlers that connect data sinks to
 * their sources, and builds file paths for projects and for a calculation directory of its own for
 * each running process under the system temp folder. The subscription helpers come in pairs: a
 * full link goes both ways, a read-only link leaves out the save handlers, and unsubscribing
 * detaches the full set. The calculation-path helpers all rest on GetPIDCalculationPath, so the
 * directory they create, return and later delete is the same one.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Diagnostics;
namespace KReaBusinessLibrary
{
    public static class Tools
    {
        #region Conversions radian-degrés

        /// <summary>
        /// Example: 180 gives Math.PI and 90 gives Math.PI / 2.
        /// </summary>
        public static double DegreesToRadians(double angle)
        {
            return (Math.PI * angle) / 180;
        }
        public static double RadiansToDegrees(double angle)
        {
            return angle * (180.0 / Math.PI);
        }

        #endregion

        #region Mise en place des sources d'évènements

        /// <summary>
        /// The source's Updated, SaveTo and ShallUnsubscribe events call the sink, and the sink's
        /// NeedSaveTo and Dies events call the source, so each side can notify the other.
        /// UnSubscribeSinkFromSource removes the same five handlers.
        /// </summary>
        public static void SubscribeSinkToSource<T>(IEventSink<T> i_mySinkObject, IEventSource<T> i_mySourceObject)
        {
            i_mySourceObject.Updated += i_mySinkObject.OnDataUpdated;
            i_mySourceObject.SaveTo += i_mySinkObject.OnSaveToData;
            i_mySourceObject.ShallUnsubscribe += i_mySinkObject.OnShallUnsubscribe;

            i_mySinkObject.NeedSaveTo += i_mySourceObject.OnNeedSaveTo;
            i_mySinkObject.Dies += i_mySourceObject.OnDies;

            if (Logger.Instance != null) Logger.Instance.Log(LogLevel.Debug, "Souscription de " + i_mySinkObject.ToString() + " à " + i_mySourceObject.ToString());
        }

        /// <summary>
        /// Same as SubscribeSinkToSource without SaveTo and NeedSaveTo, so the sink is told of
        /// updates but the two never exchange saves. Passing such a pair to
        /// UnSubscribeSinkFromSource is harmless: removing a handler that was never added leaves a
        /// C# event unchanged.
        /// </summary>
        public static void SubscribeSinkToReadOnlySource<T>(IEventSink<T> i_mySinkObject, IEventSource<T> i_mySourceObject)
        {
            i_mySourceObject.Updated += i_mySinkObject.OnDataUpdated;
            i_mySourceObject.ShallUnsubscribe += i_mySinkObject.OnShallUnsubscribe;

            i_mySinkObject.Dies += i_mySourceObject.OnDies;

            if (Logger.Instance != null) Logger.Instance.Log(LogLevel.Debug, "Souscription en lecture-seule de " + i_mySinkObject.ToString() + " à " + i_mySourceObject.ToString());
        }

        public static void UnSubscribeSinkFromSource<T>(IEventSink<T> i_mySinkObject, IEventSource<T> i_mySourceObject)
        {
            i_mySourceObject.Updated -= i_mySinkObject.OnDataUpdated;
            i_mySourceObject.SaveTo -= i_mySinkObject.OnSaveToData;
            i_mySourceObject.ShallUnsubscribe -= i_mySinkObject.OnShallUnsubscribe;

            i_mySinkObject.NeedSaveTo -= i_mySourceObject.OnNeedSaveTo;
            i_mySinkObject.Dies -= i_mySourceObject.OnDies;

            if (Logger.Instance != null) Logger.Instance.Log(LogLevel.Debug, "Annulation de la souscription de " + i_mySinkObject.ToString() + " à " + i_mySourceObject.ToString());
        }

        #endregion
        #region chemins

        /// <summary>
        /// Tries suffixes from 0 upward until a file is free. Example: for C:\dir\proj.ext it tries
        /// C:\dir\proj(0).ext, then proj(1).ext, and so on; the extension always comes from
        /// Configuration, whatever the input had.
        /// </summary>
        public static string findNewFreeProjectName(string actuPath)
        {
            int count = 0;
            string newPath = string.Format("{0}({1}).{2}", Tools.GetFilePathWithoutExtension(actuPath), count.ToString(), Configuration.GetProjectFileExtension());
            while (File.Exists(newPath))
            {
                count++;
                newPath = string.Format("{0}({1}).{2}", Tools.GetFilePathWithoutExtension(actuPath), count.ToString(), Configuration.GetProjectFileExtension());
            }
            return newPath;
        }
        /// <summary>
        /// Returns null once the reader is at end of stream. Otherwise splits only on spaces and
        /// drops empty pieces, so "  1  2 " gives ["1", "2"]; tabs are not separators.
        /// </summary>
        public static string[] getSplittedLineFromStreamReader(StreamReader sr)
        {
            string str;
            char[] separator = new char[] { ' ' };
            return (((str = sr.ReadLine()) == null) ? null : str.Split(separator, StringSplitOptions.RemoveEmptyEntries));
        }
        /// <summary>
        /// Keeps the directory and drops the extension. When Path.GetDirectoryName returns null,
        /// for instance on a root path, the result is the empty string and not the bare name.
        /// </summary>
        public static string GetFilePathWithoutExtension(string filePath)
        {
            string dir = Path.GetDirectoryName(filePath);
            string name = Path.GetFileNameWithoutExtension(filePath);
            if (dir != null)
            {
                return Path.Combine(dir, name);
            }
            return String.Empty;
        }

        public static string GetCalculationFilePathWithoutExtension(string filePath)
        {
            return Path.Combine(GetCalculationDirectoryPath(filePath), "file");
        }
        /// <summary>
        /// Path.GetDirectoryName on a path that ends in a backslash returns that same folder, so
        /// the folder created here is the per-process calculation directory itself; the returned
        /// string keeps its trailing backslash.
        /// </summary>
        public static string GetCalculationDirectoryPath(string filePath)
        {
            string procId = Process.GetCurrentProcess().Id.ToString();
            string str = Tools.GetPIDCalculationPath();
            string directoryName = Path.GetDirectoryName(str);
            if (directoryName != null && !Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }
            return str;
        }

        /// <summary>
        /// Spaces and every character other than ASCII letters, digits, '.' and '_' become '_', so
        /// the length never changes. Example: "é b" gives "__b".
        /// </summary>
        private static string RemoveSpecialCharacters(string str)
        {
            StringBuilder sb = new StringBuilder();
            str = str.Replace(' ', '_');
            foreach (char c in str)
            {
                if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '.' || c == '_')
                {
                    sb.Append(c);
                }
                else
                {
                    sb.Append('_');
                }
            }
            return sb.ToString();
        }

        public static string GetPIDCalculationPath()
        {
            // The process id keeps each running instance in its own directory, so two instances
            // never share calculation files.
            string procId = Process.GetCurrentProcess().Id.ToString();
            // The result is the temp path, then Solnerex\<program>\<pid>\, and it always ends with
            // a backslash.
            return string.Format("{0}{1}{2}\\", System.IO.Path.GetTempPath(), @"Solnerex\" + Configuration.ProgramName + @"\" , procId);
        }
        /// <summary>
        /// On supprime le répertoire de calcul propre à l'instance à la fermeture de KReA
        /// </summary>
        public static void CleanCalculationPath()
        {
            string cpath = GetPIDCalculationPath();
            try
            {
                // Recursive: removes every file and subfolder. Any exception, such as a missing
                // directory or a file still in use, is ignored so the caller continues.
                Directory.Delete(cpath, true);
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
