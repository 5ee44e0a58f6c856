// Stand-in for the outside Sharpnado.TaskMonitor library (not served): only the members the client parts call.
using System;
using System.Threading.Tasks;

namespace Sharpnado.Tasks
{
    /// <summary>
    /// A monitored task: its state once it has ended.
    /// </summary>
    public interface ITaskMonitor
    {
        Task Task { get; }
        bool IsCompleted { get; }
        bool IsFaulted { get; }
        bool IsSuccessfullyCompleted { get; }
        Exception Exception { get; }
    }

    /// <summary>
    /// Where a monitored task that faults reports its error (task, error message, exception).
    /// </summary>
    public static class TaskMonitorConfiguration
    {
        public static Action<ITaskMonitor, string, Exception> ErrorHandler { get; set; }
    }

    /// <summary>
    /// Runs a task without awaiting it and calls the callbacks when it ends: whenCompleted always,
    /// whenFaulted on a fault (after the ErrorHandler), whenSuccessfullyCompleted on success. A task
    /// that ends before Create returns has already called its callbacks.
    /// </summary>
    public class TaskMonitor : ITaskMonitor
    {
        protected TaskMonitor(Task task)
        {
            Task = task;
        }

        public Task Task { get; }
        public bool IsCompleted => Task.IsCompleted;
        public bool IsFaulted => Task.IsFaulted;
        public bool IsSuccessfullyCompleted => Task.Status == TaskStatus.RanToCompletion;
        public Exception Exception => Task.Exception?.InnerException ?? Task.Exception;

        public static TaskMonitor Create(Func<Task> taskSource, Action<ITaskMonitor> whenCompleted = null, Action<ITaskMonitor> whenFaulted = null, Action<ITaskMonitor> whenSuccessfullyCompleted = null)
        {
            return Create(Start(taskSource), whenCompleted, whenFaulted, whenSuccessfullyCompleted);
        }

        public static TaskMonitor Create(Task task, Action<ITaskMonitor> whenCompleted = null, Action<ITaskMonitor> whenFaulted = null, Action<ITaskMonitor> whenSuccessfullyCompleted = null)
        {
            TaskMonitor monitor = new TaskMonitor(task);
            monitor.Watch(whenCompleted, whenFaulted, () => whenSuccessfullyCompleted?.Invoke(monitor));
            return monitor;
        }

        private static Task Start(Func<Task> taskSource)
        {
            try
            {
                return taskSource();
            }
            catch (Exception exc)
            {
                TaskCompletionSource<bool> faulted = new TaskCompletionSource<bool>();
                faulted.SetException(exc);
                return faulted.Task;
            }
        }

        protected void Watch(Action<ITaskMonitor> whenCompleted, Action<ITaskMonitor> whenFaulted, Action whenSuccessfullyCompleted)
        {
            Task.ContinueWith(t =>
            {
                if (t.IsFaulted)
                {
                    TaskMonitorConfiguration.ErrorHandler?.Invoke(this, Exception?.Message, Exception);
                    whenFaulted?.Invoke(this);
                }
                else if (t.Status == TaskStatus.RanToCompletion)
                {
                    whenSuccessfullyCompleted();
                }

                whenCompleted?.Invoke(this);
            }, TaskContinuationOptions.ExecuteSynchronously);
        }
    }

    /// <summary>
    /// A monitored task with a result, handed to whenSuccessfullyCompleted.
    /// </summary>
    public class TaskMonitor<TResult> : TaskMonitor
    {
        private TaskMonitor(Task<TResult> task) : base(task)
        {
        }

        public TResult Result => ((Task<TResult>)Task).Result;

        public static TaskMonitor<TResult> Create(Func<Task<TResult>> taskSource, Action<ITaskMonitor> whenCompleted = null, Action<ITaskMonitor> whenFaulted = null, Action<ITaskMonitor, TResult> whenSuccessfullyCompleted = null)
        {
            Task<TResult> task;
            try
            {
                task = taskSource();
            }
            catch (Exception exc)
            {
                TaskCompletionSource<TResult> faulted = new TaskCompletionSource<TResult>();
                faulted.SetException(exc);
                task = faulted.Task;
            }

            TaskMonitor<TResult> monitor = new TaskMonitor<TResult>(task);
            monitor.Watch(whenCompleted, whenFaulted, () => whenSuccessfullyCompleted?.Invoke(monitor, monitor.Result));
            return monitor;
        }
    }
}
