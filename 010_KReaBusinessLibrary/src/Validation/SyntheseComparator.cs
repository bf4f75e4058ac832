/*
 * Runs the comparison of every reference project on a BackgroundWorker and writes one CSV line per
 * project to an output file. DemarreComparaison stores the file name and starts the worker,
 * DoComparaison runs on the worker thread, and progress and completion come back through the
 * worker's events, which this class forwards to its own subscribers. Cancellation is checked
 * before each project.
 */
using System;
using System.IO;
using KReaBusinessLibrary.Validation.Donnees;

namespace KReaBusinessLibrary.Validation
{
    public class SyntheseComparator
    {
        #region Attributs

        private SyntheseContext context;
        private System.ComponentModel.BackgroundWorker bgw;
        private String outputFileName;

        /// <summary>
        /// True from DemarreComparaison until completion. Calling DemarreComparaison while busy
        /// makes RunWorkerAsync throw InvalidOperationException.
        /// </summary>
        public bool IsBusy {
            get { return bgw.IsBusy; }
        }
        #endregion
        #region Events
        public event System.ComponentModel.ProgressChangedEventHandler ProgressChanged;
        public event EventHandler ComparaisonCompleted;
        #endregion
        public SyntheseComparator(SyntheseContext contextSynth)
        {
            this.context = contextSynth;
            this.bgw = new System.ComponentModel.BackgroundWorker();
            bgw.WorkerReportsProgress = true;
            bgw.WorkerSupportsCancellation = true;
            bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DoComparaison);
            bgw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.OnProgressChanged);
            bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.OnComplete);
        }

        private void OnComplete(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Passes on the worker's RunWorkerCompletedEventArgs, so subscribers can read
            // Cancelled and Error.
            if (ComparaisonCompleted != null) ComparaisonCompleted(sender, e);
        }

        private void DoComparaison(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Deleting first makes AppendText start an empty file instead of adding to an earlier
            // run.
            if (File.Exists(outputFileName))
            {
                File.Delete(outputFileName);
            }
            using (StreamWriter w = File.AppendText(outputFileName))
            {
                Log(w, "Nom fichier; En erreur; Calcul de ref abouti; Nouveau calcul abouti; Verif ELU; Double rideau; Ecart max (%)");
                string[] f = context.GetRefProjectFilesList();
                int tot = f.Length;
                for (int i = 0; i < tot; i++)
                {
                    // Setting e.Cancel marks the run as cancelled in the completion arguments; the
                    // using block still closes the file.
                    if (bgw.CancellationPending)
                    {
                        e.Cancel = true;
                        return; // c'est "plus clean" que break dans le sens où on sort directement.
                    }
                    string projName = Path.GetFileNameWithoutExtension(f[i]);
                    SyntheseComparaison comparaison = new SyntheseComparaison(this.context, projName, projName);
                    Log(w, comparaison.ToCSV());
                    // Integer percentage after each project: with 3 files it reports 33, 66, then
                    // 100. With no files the loop never runs, so there is no division by zero.
                    int prct = (((i + 1) * 100) / tot);
                    bgw.ReportProgress(prct);
                }
            }
        }

        private void Log(TextWriter w, String text)
        {
            w.WriteLine(text);
        }

        private void OnProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            if (ProgressChanged != null)
            {
                ProgressChanged(sender, e);
            }
        }

        public void DemarreComparaison(String outputFile)
        {
            // Must be set before the worker starts, since DoComparaison reads it on the worker
            // thread.
            this.outputFileName = outputFile;
            this.bgw.RunWorkerAsync();
        }

        public void CancelAsync()
        {
            if (this.bgw.WorkerSupportsCancellation)
            {
                this.bgw.CancelAsync();
            }
        }
    }
}
