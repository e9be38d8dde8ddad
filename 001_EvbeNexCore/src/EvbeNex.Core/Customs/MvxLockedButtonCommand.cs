using System;
using System.Runtime.CompilerServices;
using System.Threading;
using MvvmCross.Commands;

namespace EvbeNex.Core.Customs
{
    /// <summary>
    /// Command that locks itself while its action runs (an async void action until it has finished), so double taps do nothing
    /// </summary>
    public class MvxLockedButtonCommand : MvxCommand
    {
        public MvxLockedButtonCommand(Action execute) : base(new CommandLock(execute).Execute)
        {
        }

        #region nested class

        /// <summary>
        /// Runs the action once at a time. An async void action reports its start and end to the synchronization context
        /// it started on, so the action runs on a context that unlocks when that action has ended; what the action starts in
        /// turn (a view's toast shown for it) runs on the outer context and does not hold the lock.
        /// </summary>
        private class CommandLock : SynchronizationContext
        {
            private readonly Action _execute;
            private SynchronizationContext _outerContext;
            private int _isLocked;
            private int _runningOperations;

            public CommandLock(Action execute)
            {
                _execute = execute;
            }

            public void Execute()
            {
                if (Interlocked.CompareExchange(ref _isLocked, 1, 0) == 1)
                {
                    return;
                }

                _outerContext = Current;
                _runningOperations = 1;
                if (_execute.Method.IsDefined(typeof(AsyncStateMachineAttribute), false))
                {
                    SetSynchronizationContext(this);
                }

                try
                {
                    _execute();
                }
                finally
                {
                    SetSynchronizationContext(_outerContext);
                    EndOperation();
                }
            }

            public override void OperationStarted()
            {
                Interlocked.Increment(ref _runningOperations);
                _outerContext?.OperationStarted();
                SetSynchronizationContext(_outerContext);
            }

            public override void OperationCompleted()
            {
                _outerContext?.OperationCompleted();
                EndOperation();
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                if (_outerContext != null)
                {
                    _outerContext.Post(d, state);
                }
                else
                {
                    base.Post(d, state);
                }
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                if (_outerContext != null)
                {
                    _outerContext.Send(d, state);
                }
                else
                {
                    base.Send(d, state);
                }
            }

            public override SynchronizationContext CreateCopy() => this;

            private void EndOperation()
            {
                if (Interlocked.Decrement(ref _runningOperations) == 0)
                {
                    Interlocked.Exchange(ref _isLocked, 0);
                }
            }
        }

        #endregion
    }
}
