using System;
using System.Threading.Tasks;

namespace ZenvoTec.Tools
{
    /// <summary>
    /// Runs an async method from synchronous code.
    /// </summary>
    public static class AsyncHelpers
    {
        /// <summary>
        /// Runs the task on the thread pool and waits for its result, so that a continuation bound
        /// to the caller's (UI) thread cannot deadlock; its exception reaches the caller.
        /// </summary>
        public static T RunSync<T>(Func<Task<T>> task)
        {
            return Task.Run(task).GetAwaiter().GetResult();
        }
    }
}
