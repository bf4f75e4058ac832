/*
 * Builds the synthesis table off the UI thread. SyncWithModel cancels any running workers and
 * starts a new BackgroundWorker. That worker copies each scenario, checks and validates the copy,
 * computes results for valid copies, and queues one line per scenario into TemporaryLines through
 * the UI dispatcher. When a run finishes without cancellation, TemporaryLines becomes Lines, the
 * progress bar is hidden, and every line is refreshed. _workers is shared between runs, so a newer
 * sync stops the older ones.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Business.Dralelia;
using Business.Shared.Validation;
using Common.Enums;
using Common.Extensions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Providers.BusinessIntegrityRules;
using Providers.Calculation;
using Unity;
using UnitsNet;
using ViewModels.Shared;
using System.Windows;
using System.Windows.Threading;
using Business.Dralelia.Interface;
using Business.Shared;
using Common.Utils;
using Kernel.Dralelia.Utils;

namespace ViewModels.ViewModels.Dralelia.ScenarioSynthesis
{
    public class DraleliaScenarioSynthesisTabViewModel : HandleConversionViewModel<IDraleliaScenario>, IDraleliaScenarioSynthesisTabViewModel
    {
        #region Fields

        /// <summary>
        /// Each sync adds its worker here, and each completion removes it, so the list holds only
        /// workers that have not yet completed.
        /// </summary>
        protected List<BackgroundWorker> _workers = new List<BackgroundWorker>();

        #endregion

        #region Constructors

        public DraleliaScenarioSynthesisTabViewModel() : base(null, RegisterToken.None) { }

        [InjectionConstructor]
        public DraleliaScenarioSynthesisTabViewModel(IMessenger messenger) : base(messenger)
        {
            // nothing to do
        }

        #endregion

        #region Properties
        public ObservableCollection<IDraleliaScenarioSynthesisLineViewModel> Lines { get; set; }
        /// <summary>
        /// Filled by the running worker while Lines keeps showing the previous results until a run
        /// completes.
        /// </summary>
        private ObservableCollection<IDraleliaScenarioSynthesisLineViewModel> TemporaryLines { get; set; }
        public bool ShowProgressBar { get; set; }

        #endregion

        #region Methods
        public override void ResetValues()
        {
        }
        public override void SyncWithModel()
        {
            // Shown at the start of every sync; it is hidden only by a run that completes without
            // cancellation.
            ShowProgressBar = true;
            RaisePropertyChanged("ShowProgressBar");

            if (Lines != null)
            {
                foreach (var line in Lines)
                {
                    // The old lines are about to be replaced, so they stop listening to messages
                    // first.
                    line.DisconnectFromMessenger();
                }
            }

            // CancelAsync only sets CancellationPending, so an older worker stops at its next
            // check of that flag.
            _workers.ForEach(x => { if (x.IsBusy) { x.CancelAsync(); } });

            var worker = new BackgroundWorker();
            _workers.Add(worker);
            // Without this, CancelAsync on this worker would throw InvalidOperationException in a
            // later sync.
            worker.WorkerSupportsCancellation = true;

            worker.DoWork += (x, y) =>
            {
                // DoWork runs on a pool thread, so the collection is created and filled on the UI
                // thread. Items posted with BeginInvoke at the same priority run in posting order,
                // so this creation runs before any of the adds.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new System.Action(() =>
                {
                   TemporaryLines = new ObservableCollection<IDraleliaScenarioSynthesisLineViewModel>();
                }));

                foreach (var w in _scenarioManager.Scenarios)
                {
                    if (worker.CancellationPending) { break; }

                    IDraleliaScenario copyScenario = w.CopyFrom();

                    bool isChecked = true;
                    try
                    {
                        // A stopped check is reported as DraleliaCalculationStoppedException and
                        // treated the same as a failed validation.
                        ServiceLocator.Current.GetInstance<IDraleliaBusinessIntegrityRulesProvider>().CheckScenario(copyScenario);
                    }
                    catch (DraleliaCalculationStoppedException)
                    {
                        isChecked = false;
                    }

                    // An invalid scenario, or one the check stops, still gets a line, with a null
                    // result, so it displays "-" and false. The later scenarios are processed
                    // after it.
                    if (!isChecked || !new DraleliaScenarioValidatable(copyScenario, _provider, true).IsValidated())
                    {
                        // Checked before queuing, so a cancelled run adds nothing more.
                        if (worker.CancellationPending) { break; }

                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new System.Action(() =>
                        {
                            TemporaryLines.Add(new DraleliaScenarioSynthesisLineViewModel(
                               messenger: this.Messenger,
                               scenario: copyScenario,
                               model: null
                           ));
                        }));

                        continue;
                    }

                    IDraleliaCalculationProvider calc = ServiceLocator.Current.GetInstance<IDraleliaCalculationProvider>();

                    // ComputedResult is read after Compute returns, so the call has to come first.
                    calc.Compute(copyScenario, new List<string> { });


                    DraleliaScenarioSynthesisLineViewModel line = new DraleliaScenarioSynthesisLineViewModel(
                               messenger: this.Messenger,
                               scenario: copyScenario,
                               model: calc.ComputedResult
                           );
                    // Synced on the worker thread before it is handed to the dispatcher.
                    line.SyncWithModel();

                    // A cancellation that arrives during the computation discards this line.
                    if (worker.CancellationPending) { break; }

                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new System.Action(() =>
                    {
                        TemporaryLines.Add(line);
                    }));
                }
                // Sets Cancelled on the completion event, which makes the completed handler leave
                // Lines untouched.
                y.Cancel = worker.CancellationPending;
            };

            worker.RunWorkerCompleted += (x, y) =>
            {
                // Removed in every case. A cancelled run then returns, leaving Lines and the
                // progress bar for the newer worker to set.
                _workers.Remove(worker);
                if (y.Cancelled) { return; }

                ShowProgressBar = false;
                RaisePropertyChanged("ShowProgressBar");

                Lines = TemporaryLines;

                // Guards the case where the queued creation of TemporaryLines has not run.
                if (Lines == null) { return; }

                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new System.Action(() =>
                {
                    // Notifies the view of the new collection, then has each line raise its own
                    // property changes.
                    RaisePropertyChanged("Lines");
                    foreach (var item in Lines)
                    {
                        item.Update();
                    }
                }));
            };

            worker.RunWorkerAsync();
        }
        public override void Update()
        {
        }

        #endregion
    }
}
