/*
 * Runs the external Kranz.exe on one set of parameters and returns its results. GetKranzResults
 * writes a names file holding the input and output file names, writes the input file, starts the
 * program inside the instance folder and waits for it, then parses fourteen numeric lines of
 * output into a KranzResults. Each instance is bound at construction to one numbered folder under
 * External beside the application, and a static lock per folder number makes runs in the same
 * folder take turns. Input and output file names come from the calling thread's managed id.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Business.Dralelia;
using Business.Dralelia.Interface;

namespace Kernel.Dralelia.EurocodeMethod.Kranz.Class
{
    public class KranzService : IKranzService
    {
        #region Private Properties / Ctor
        /// <summary>
        /// Cycles the folder numbers 1 to 9, so a tenth instance shares folder 1 with the first.
        /// The static counter is updated under a lock, so two threads never read it mid-update.
        /// </summary>
        public KranzService()
        {
            // It locks the array object itself, not one of its entries, so handing out a folder
            // never waits on a run that holds a folder lock.
            lock (FolderLocks)
            {
                FolderNumber = CurrentFolderNumber;
                CurrentFolderNumber++;
                if (CurrentFolderNumber > 9)
                {
                    CurrentFolderNumber = 1;
                }
            }
        }

        /// <summary>
        /// Fixed for the instance's lifetime. It picks both the folder and the FolderLocks entry
        /// that GetKranzResults locks.
        /// </summary>
        private int FolderNumber { get; set; }
        
        private string KranzFolderName
        {
            get { return Path.Combine("External", FolderNumber.ToString()); }
        }
        
        private string KranzFolder
        {
            get
            {
                // The trailing separator lets callers append bare file names with +, as in
                // KranzFolder + "input.kz".
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, KranzFolderName) + Path.DirectorySeparatorChar;
            }
        }
        
        private string NamesFile
        {
            get { return KranzFolder + "input.kz"; }
        }
        
        private static int Num
        {
            // Per-thread number used in the file names: on a thread with managed id 12, the files
            // are a12.ikz and a12.okz, and the program argument is a12.
            get { return Thread.CurrentThread.ManagedThreadId; }
        }
        
        private static string InputFileName
        {
            // Passed without extension as the command-line argument to Kranz.exe. The extension is
            // added only when writing and deleting the file.
            get { return "a" + Format(Num); }
        }
        
        private static string InputFileNameWithExtension
        {
            get { return InputFileName + ".ikz"; }
        }
        
        private static string OutputFileName
        {
            get { return "a" + Format(Num) + ".okz"; }
        }

        private static string KranzFile
        {
            get { return "Kranz.exe"; }
        }

        #endregion
        #region Public Methods
        /// <summary>
        /// The steps must stay in this order: the names file and the input file, then the run, then
        /// the read, then deleting the input and output files. The names file is kept. Runs that
        /// share a folder share its names file, so they take their turns.
        /// </summary>
        public IKranzResults GetKranzResults(IKranzInputParameters kranzInputParameters)
        {
            // Locking only this folder's entry lets instances bound to other folders run at the
            // same time.
            lock (FolderLocks[FolderNumber])
            {
                WriteNamesFile();
                WriteInputFile(kranzInputParameters);

                // Kranz.exe is started by its full path. The exit code is not checked, and ReadFile
                // throws if no output file was written.
                StartProgram(KranzFolder + KranzFile, InputFileName);

                var kranzResults = ReadFile(KranzFolder + OutputFileName);

                // If writing, the run or ReadFile throws, these deletes are skipped and both files
                // stay in the folder. The lock statement still releases the lock.
                System.IO.File.Delete(KranzFolder + InputFileNameWithExtension);
                System.IO.File.Delete(KranzFolder + OutputFileName);
                return kranzResults;
            }
        }
        #endregion        
        #region Private Methods
        /// <summary>
        /// Writes one record per line, with values separated by single spaces. StreamWriter
        /// replaces any existing file of that name. The soil layer, Graux and calculation point
        /// counts come from Nc, Nch2 and Ni. The Caquot and Boussinesq counts come from the list
        /// sizes.
        /// </summary>
        private void WriteInputFile(IKranzInputParameters input)
        {
            using (var writer = new StreamWriter(KranzFolder + InputFileNameWithExtension))
            {
                writer.WriteLine(Format(input.Icadre) + " " + Format(input.Kh) + " " + Format(input.Kv) + " " +
                                 Format(input.Pas));
                writer.WriteLine(Format(input.Zd) + " " + Format(input.Zc) + " " + Format(input.Xb) + " " +
                                 Format(input.Alpha));
                writer.WriteLine(Format(input.ITal) + " " + Format(input.XTal1) + " " + Format(input.Xtal2) + " " +
                                 Format(input.HTal) + " " + Format(input.GTal));
                // Format takes a double, so the int count widens first; an Nc of 3 is written as 3
                // with no decimal part.
                writer.WriteLine(Format(input.Nc) ?? "");
                for (var i = 0; i < input.Nc; i++)
                {
                    var layer = input.SoilLayersItems[i];
                    writer.WriteLine(Format(layer.Z1) + " " + Format(layer.Z2) + " " + Format(layer.G) + " " +
                                     Format(layer.Phi) + " " + Format(layer.Da) + " " + Format(layer.Db) + " " +
                                     Format(layer.Ka) + " " + Format(layer.C) + " " + Format(layer.Kc) + " " +
                                     Format(layer.Dc));
                }
                // A null CaquotLoadsItems or BoussinesqLoadsItems throws NullReferenceException
                // here. An empty list writes 0 and no item lines.
                writer.WriteLine(Format(input.CaquotLoadsItems.Count) ?? "");
                for (var i = 0; i < input.CaquotLoadsItems.Count; i++)
                {
                    var caquot = input.CaquotLoadsItems[i];
                    writer.WriteLine(Format(caquot.Q0) + " " + Format(caquot.IVal));
                }
                writer.WriteLine(Format(input.BoussinesqLoadsItems.Count) ?? "");
                for (var i = 0; i < input.BoussinesqLoadsItems.Count; i++)
                {
                    var boussinesq = input.BoussinesqLoadsItems[i];
                    writer.WriteLine(Format(boussinesq.Zp) + " " + Format(boussinesq.Xp) + " " + Format(boussinesq.Lp) +
                                     " " + Format(boussinesq.Q) + " " + Format(boussinesq.IVal));
                }
                writer.WriteLine(Format(input.Nch2) ?? "");
                for (var i = 0; i < input.Nch2; i++)
                {
                    var graux = input.GrauxLoadsItems[i];
                    writer.WriteLine(Format(graux.Zp) + " " + Format(graux.Xp) + " " + Format(graux.Lp) + " " +
                                     Format(graux.Q) + " " + Format(graux.IVal));
                }
                writer.WriteLine(Format(input.Ni) ?? "");
                for (var i = 0; i < input.Ni; i++)
                {
                    var calcPoint = input.CalculationPointsItems[i];
                    writer.WriteLine(Format(calcPoint.Z) + " " + Format(calcPoint.Pah1) + " " + Format(calcPoint.Pav1));
                }

            }
        }

        /// <summary>
        /// Two lines, the input file name with extension and then the output file name, both
        /// without a folder part.
        /// </summary>
        private void WriteNamesFile()
        {
            using (var writer = new StreamWriter(NamesFile))
            {
                writer.WriteLine(InputFileNameWithExtension);
                writer.WriteLine(OutputFileName);
            }
        }

        /// <summary>
        /// Reads one value per line in a fixed order of fourteen fields, NBlocs through Tdsbk. A
        /// missing line comes back null from ReadLine and, like any non-numeric text, parses to NaN
        /// instead of throwing.
        /// </summary>
        private static IKranzResults ReadFile(string filePath)
        {
            IKranzResults kranzResults = new KranzResults();

            string text;
            StreamReader sr = new StreamReader(filePath);

            text = sr.ReadLine();
            kranzResults.NBlocs = ParseString(text);
            text = sr.ReadLine();
            kranzResults.Zd = ParseString(text);
            text = sr.ReadLine();
            kranzResults.Xc = ParseString(text);
            text = sr.ReadLine();
            kranzResults.Ztop = ParseString(text);
            text = sr.ReadLine();
            kranzResults.Zc = ParseString(text);
            text = sr.ReadLine();
            kranzResults.Alpha = ParseString(text);
            text = sr.ReadLine();
            kranzResults.Wtot = ParseString(text);
            text = sr.ReadLine();
            kranzResults.P1h = ParseString(text);
            text = sr.ReadLine();
            kranzResults.P1V = ParseString(text);
            text = sr.ReadLine();
            kranzResults.P2h = ParseString(text);
            text = sr.ReadLine();
            kranzResults.P2V = ParseString(text);
            text = sr.ReadLine();
            kranzResults.Rh = ParseString(text);
            text = sr.ReadLine();
            kranzResults.Rv = ParseString(text);
            text = sr.ReadLine();
            kranzResults.Tdsbk = ParseString(text);
            sr.Close();

            return kranzResults;
        }

        /// <summary>
        /// NumberStyles.Any with the invariant culture accepts a point decimal, exponents and
        /// thousands commas, so 1.5E-3 gives 0.0015 and 1,234.5 gives 1234.5.
        /// </summary>
        private static double ParseString(string stringToParse)
        {
            double result;
            var isParsed = double.TryParse(stringToParse, NumberStyles.Any, CultureInfo.InvariantCulture, out result);
            if (!isParsed)
                return double.NaN;

            return result;
        }

        /// <summary>
        /// The child runs with the instance folder as its working directory, where the names, input
        /// and output files are written. WaitForExit has no timeout, so this call and the folder
        /// lock around it last until Kranz.exe ends.
        /// </summary>
        private void StartProgram(string programName, string arguments)
        {
            var programProcess = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    WorkingDirectory = KranzFolder, 
                    FileName = programName, 
                    Arguments = arguments
                }
            };

            programProcess.Start();
            programProcess.WaitForExit();

        }

        /// <summary>
        /// The invariant culture keeps the decimal separator a period whatever the machine culture,
        /// so 0.5 is written as 0.5 and never as 0,5.
        /// </summary>
        private static string Format(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
        #endregion
        /// <summary>
        /// Next folder number to hand out. It is shared by every instance and changed only inside
        /// the constructor's lock.
        /// </summary>
        private static int CurrentFolderNumber = 1;
        /// <summary>
        /// One lock object per folder number, indexed directly by FolderNumber and shared by all
        /// instances.
        /// </summary>
        private static readonly object[] FolderLocks = Enumerable.Range(0, 10).Select(n => new object()).ToArray();
    }
}
