// Stand-in for WindowsBase's Dispatcher (System.Windows.Threading): under Mono its BeginInvoke and
// DispatcherSynchronizationContext throw NotImplementedException. A dispatcher belongs to the
// thread that first asks for Dispatcher.CurrentDispatcher; Run() makes that thread run the queued
// delegates one by one, in order, until the process ends.
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace System.Windows.Threading
{
    public enum DispatcherOperationStatus { Pending, Aborted, Completed, Executing }

    public sealed class DispatcherOperation
    {
        private readonly TaskCompletionSource<object> _done = new TaskCompletionSource<object>();
        internal readonly Delegate method;
        internal readonly object[] args;

        internal DispatcherOperation(Delegate method, object[] args)
        {
            this.method = method;
            this.args = args;
        }

        public DispatcherOperationStatus Status { get; internal set; }
        public object Result { get; private set; }
        public Task Task { get { return _done.Task; } }

        public TaskAwaiter GetAwaiter() { return ((Task)_done.Task).GetAwaiter(); }

        internal void invoke()
        {
            Status = DispatcherOperationStatus.Executing;
            try
            {
                Result = method.DynamicInvoke(args != null && args.Length > 0 ? args : null);
                Status = DispatcherOperationStatus.Completed;
                _done.TrySetResult(Result);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                Status = DispatcherOperationStatus.Aborted;
                _done.TrySetException(e.InnerException ?? e);
            }
        }
    }

    public sealed class Dispatcher
    {
        [ThreadStatic]
        private static Dispatcher _current;
        private readonly BlockingCollection<DispatcherOperation> _queue = new BlockingCollection<DispatcherOperation>();

        public Thread Thread { get; }

        private Dispatcher(Thread thread)
        {
            Thread = thread;
        }

        public static Dispatcher CurrentDispatcher
        {
            get { return _current ?? (_current = new Dispatcher(Thread.CurrentThread)); }
        }

        public bool CheckAccess() { return Thread.CurrentThread == Thread; }

        public DispatcherOperation BeginInvoke(Delegate method, params object[] args)
        {
            DispatcherOperation op = new DispatcherOperation(method, args);
            _queue.Add(op);
            return op;
        }

        /// <summary>Runs the queued delegates on the calling thread (the dispatcher's).</summary>
        public static void Run()
        {
            Dispatcher d = CurrentDispatcher;
            SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(d));
            foreach (DispatcherOperation op in d._queue.GetConsumingEnumerable())
            {
                try
                {
                    op.invoke();
                }
                catch (Exception)
                {
                    // As in WPF's default, a failing delegate does not stop the loop here: its
                    // operation is aborted and the exception goes to whoever awaits it.
                }
            }
        }
    }

    /// <summary>Sends posted continuations to the dispatcher's thread.</summary>
    public class DispatcherSynchronizationContext : SynchronizationContext
    {
        private readonly Dispatcher _dispatcher;

        public DispatcherSynchronizationContext(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            _dispatcher.BeginInvoke(d, state);
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (_dispatcher.CheckAccess())
                d(state);
            else
                _dispatcher.BeginInvoke(d, state).Task.Wait();
        }

        public override SynchronizationContext CreateCopy() { return new DispatcherSynchronizationContext(_dispatcher); }
    }
}

namespace System.Windows
{
    // The connector's files name this namespace of WindowsBase; nothing of it is used.
    internal static class NamespaceMarker { }
}
