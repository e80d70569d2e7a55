// Phone stand-in: the main (UI) thread's loop. Work posted to it runs in order on the thread that
// pumps it; the app is idle when nothing is queued and no async void handler is still running.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Carsharing.Phone
{
    public class MainLoop : SynchronizationContext
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private int _operations;

        /// <summary>Exceptions that escaped the app's handlers, for the screen.</summary>
        public ConcurrentQueue<string> Crashes { get; } = new ConcurrentQueue<string>();

        /// <summary>True while the app waits on the user (an alert), so running handlers may stay open.</summary>
        public Func<bool> WaitsOnUser { get; set; } = () => false;

        public override void Post(SendOrPostCallback d, object state) => _queue.Add(() => d(state));

        public override void Send(SendOrPostCallback d, object state) => Post(d, state);

        public override void OperationStarted() => Interlocked.Increment(ref _operations);

        public override void OperationCompleted() => Interlocked.Decrement(ref _operations);

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Runs the action on this loop, then pumps until the app is idle or the time is up.</summary>
        public bool Run(Action action, TimeSpan timeout)
        {
            var previous = Current;
            SetSynchronizationContext(this);
            try
            {
                Post(_ => action(), null);
                var end = DateTime.UtcNow + timeout;
                while (DateTime.UtcNow < end)
                {
                    if (_queue.TryTake(out var next, 20))
                    {
                        try
                        {
                            next();
                        }
                        catch (Exception ex)
                        {
                            // An exception that leaves a handler would end the app on a phone.
                            Crashes.Enqueue(ex.ToString());
                        }
                        continue;
                    }
                    if (Volatile.Read(ref _operations) == 0 || WaitsOnUser())
                        return true;
                }
                return false;
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }
    }
}
