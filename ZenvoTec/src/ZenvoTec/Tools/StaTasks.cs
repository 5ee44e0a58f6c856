using System;
using System.Threading;
using System.Threading.Tasks;

namespace ZenvoTec.Tools
{
    /// <summary>Provides additional task factories.</summary>
    public static class StaTasks
    {

        # region Start methods.
        /// <summary>Starts a new task on a single-threaded apartment.</summary>
        /// <param name="action">The work to execute asynchronously</param>
        /// <returns>A task that represents the work queued to execute in a STA thread.</returns>
        public static Task Start(Action action)
        {
			// A TaskCompletionSource lets a plain Thread report its result to awaiting code as a
			// Task.
			TaskCompletionSource<object> taskSource = new TaskCompletionSource<object>();

            Thread thread = new Thread(() => {
                try {
                    action();
                    taskSource.SetResult(null);
                } catch (Exception ex) {
                    // The exception is stored on the task rather than thrown, so it never escapes
                    // the thread.
                    taskSource.SetException(ex);
                }
            });

            // The apartment must be set before Start; it cannot be changed afterwards.
            thread.SetApartmentState(ApartmentState.STA);

            thread.Start();
            
            return taskSource.Task;

        }

        /// <summary>Starts a new task on a single-threaded apartment.</summary>
        /// <param name="function">The work to execute asynchronously</param>
        /// <returns>A task that represents the work queued to execute in a STA thread.</returns>
        public static Task<TResult> Start<TResult>(Func<TResult> function)
        {
			// Same as the method above, except the task carries the function's return value.
			TaskCompletionSource<TResult> taskSource = new TaskCompletionSource<TResult>();

            Thread thread = new Thread(() =>
            {
                try
                {
                    taskSource.SetResult(function());
                }
                catch (Exception ex)
                {
                    taskSource.SetException(ex);
                }
            });

            thread.SetApartmentState(ApartmentState.STA);

            thread.Start();
            
            return taskSource.Task;
        }
        #endregion
    }
}
