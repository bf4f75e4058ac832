using System;
using System.Collections.Concurrent;
using System.Threading;
using CommonServiceLocator;
using Xunit;

namespace FENLEREN.Tests.Jobs
{
    /// <summary>
    /// Stands in for the WPF dispatcher: the modules' background calculations hand their results
    /// back to the test's thread, which runs them between two user actions, as the program's UI
    /// thread does.
    /// </summary>
    internal sealed class UiThread : SynchronizationContext
    {
        private readonly BlockingCollection<Action> _posted = new BlockingCollection<Action>();
        private int _running;

        public override void Post(SendOrPostCallback d, object state) => _posted.Add(() => d(state));
        public override void OperationStarted() => Interlocked.Increment(ref _running);
        public override void OperationCompleted() => Interlocked.Decrement(ref _running);
        public override SynchronizationContext CreateCopy() => this;

        /// <summary>
        /// Does the user's actions one by one on this thread, each after a garbage collection and followed by the calculations it started.
        /// </summary>
        public void Run(params Action[] actions)
        {
            var previous = Current;
            SetSynchronizationContext(this);
            try
            {
                foreach (var action in actions)
                {
                    // what the messenger holds weakly goes now, as at some collection in the program
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    action();
                    Wait();
                }
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }

        /// <summary>
        /// Starts the program (its container, as App does) and takes T from the container, on this thread.
        /// </summary>
        public T Start<T>()
        {
            var resolved = default(T);
            Run(() => new TBootStrap.Bootstrap(), () => resolved = ServiceLocator.Current.GetInstance<T>());
            return resolved;
        }

        /// <summary>
        /// Waits until no calculation runs, then runs what they handed back, in order, until none is left.
        /// </summary>
        private void Wait()
        {
            var end = DateTime.Now.AddMinutes(2);
            while (true)
            {
                while (Volatile.Read(ref _running) > 0)
                {
                    Assert.True(DateTime.Now < end, "calculation did not end");
                    Thread.Sleep(10);
                }
                if (!_posted.TryTake(out var completion))
                {
                    return;
                }
                completion();
            }
        }
    }
}
