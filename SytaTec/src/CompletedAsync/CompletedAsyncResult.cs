/*
 * Wraps a value that is already known in an IAsyncResult that reports itself finished from
 * construction on, so callers get the value back through GetState or AsyncState without waiting.
 */
using System;
using System.Security.Cryptography;
using System.Threading;

namespace CompletedAsync
{
    internal class CompletedAsyncResult<T>
     : System.IAsyncResult
    {
        private T state;

        public CompletedAsyncResult(T value)
        {
            this.state = value;
        }

        public T GetState()
        {
            return this.state;
        }

        /// <summary>
        /// When T is a value type, each read boxes a new copy.
        /// </summary>
        public object AsyncState
        {
            get
            {
                return this.state;
            }
        }

        public System.Threading.WaitHandle AsyncWaitHandle
        {
            get
            {
                // Reading this handle always throws, so callers must rely on IsCompleted rather
                // than wait.
                throw new
                  System.Exception(StringLookup.e3pgKHq5Cx(
                  268));
            }
        }

        public bool CompletedSynchronously
        {
            get
            {
                return true;
            }
        }

        public bool IsCompleted
        {
            get
            {
                return true;
            }
        }
    }
}
