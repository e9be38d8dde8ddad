// Stand-in for the Android device (stubs/AndroidHost): part of the console host that starts the app and plays taps.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace AndroidHost
{
    /// <summary>
    /// Knows when the work a typed line started is over: HTTP requests in flight (seen through the HTTP
    /// handler's diagnostic events), continuations running on the host's synchronization context, and a
    /// quiet while with neither. Exceptions of async work that reach the context are handed to ReportError.
    /// </summary>
    public class WorkTracker : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        private static readonly TimeSpan QuietTime = TimeSpan.FromMilliseconds(500);
        private static readonly TimeSpan BusyProbeLimit = TimeSpan.FromSeconds(10);
        private static readonly TimeSpan MaxWait = TimeSpan.FromSeconds(60);

        private readonly List<IDisposable> _subscriptions = new List<IDisposable>();
        private int _requestsInFlight;
        private int _callbacksRunning;
        private long _lastActivityTicks = DateTime.UtcNow.Ticks;

        public WorkTracker()
        {
            Context = new HostSynchronizationContext(this);
            _subscriptions.Add(DiagnosticListener.AllListeners.Subscribe(this));
        }

        /// <summary>
        /// The "main thread" context: what is posted to it runs on the host's main thread, one at a time, counted as work
        /// </summary>
        public SynchronizationContext Context { get; }

        /// <summary>
        /// True while the app shows it is busy (e.g. an indicator); asked only for a while after the last activity
        /// </summary>
        public Func<bool> IsAppBusy { get; set; } = () => false;

        public Action<Exception> ReportError { get; set; } = e => Console.WriteLine(e);

        public void MarkActivity() => Interlocked.Exchange(ref _lastActivityTicks, DateTime.UtcNow.Ticks);

        /// <summary>
        /// Runs the action on the main thread, as a tap is, then waits until its work is over
        /// </summary>
        public void Run(Action action)
        {
            MarkActivity();
            Context.Post(unused => action(), null);
            WaitUntilIdle();
        }

        public void WaitUntilIdle()
        {
            var started = DateTime.UtcNow;
            while (DateTime.UtcNow - started < MaxWait)
            {
                Thread.Sleep(50);
                var sinceActivity = DateTime.UtcNow - new DateTime(Interlocked.Read(ref _lastActivityTicks), DateTimeKind.Utc);
                var busy = Volatile.Read(ref _requestsInFlight) > 0
                           || Volatile.Read(ref _callbacksRunning) > 0
                           || (sinceActivity < BusyProbeLimit && IsAppBusy());
                if (busy)
                {
                    MarkActivity();
                }
                else if (sinceActivity >= QuietTime)
                {
                    return;
                }
            }

            Console.WriteLine($"(still busy after {MaxWait.TotalSeconds:0} s)");
        }

        #region callbacks of the context

        internal void BeginCallback()
        {
            Interlocked.Increment(ref _callbacksRunning);
        }

        internal void EndCallback()
        {
            Interlocked.Decrement(ref _callbacksRunning);
            MarkActivity();
        }

        #endregion

        #region HTTP diagnostic events

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
            {
                lock (_subscriptions)
                {
                    _subscriptions.Add(listener.Subscribe(this, (name, request, unused) => true));
                }
            }
        }

        public void OnNext(KeyValuePair<string, object> diagnosticEvent)
        {
            switch (diagnosticEvent.Key)
            {
                case "System.Net.Http.Request":
                    Interlocked.Increment(ref _requestsInFlight);
                    MarkActivity();
                    break;
                case "System.Net.Http.Response":
                    Interlocked.Decrement(ref _requestsInFlight);
                    MarkActivity();
                    break;
            }
        }

        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
        }

        #endregion
    }

    /// <summary>
    /// Stands in for the UI thread's context, a phone's main looper: what is posted to it runs on one thread, one callback at a
    /// time in the order posted, with this context set, so that async void commands keep coming back here and their exceptions
    /// are reported instead of ending the process
    /// </summary>
    public class HostSynchronizationContext : SynchronizationContext
    {
        private readonly WorkTracker _tracker;
        private readonly BlockingCollection<(SendOrPostCallback Callback, object State)> _queue = new BlockingCollection<(SendOrPostCallback, object)>();

        public HostSynchronizationContext(WorkTracker tracker)
        {
            _tracker = tracker;
            new Thread(Loop) { IsBackground = true, Name = "main" }.Start();
        }

        public override void Post(SendOrPostCallback callback, object state)
        {
            _tracker.BeginCallback();
            _queue.Add((callback, state));
        }

        public override void Send(SendOrPostCallback callback, object state) => callback(state);

        public override SynchronizationContext CreateCopy() => this;

        private void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var (callback, state) in _queue.GetConsumingEnumerable())
            {
                try
                {
                    callback(state);
                }
                catch (Exception e)
                {
                    _tracker.ReportError(e);
                }
                finally
                {
                    _tracker.EndCallback();
                }
            }
        }
    }
}
