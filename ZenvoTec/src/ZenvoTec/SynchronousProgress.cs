/*
 * Runs the progress callback immediately on whichever thread calls Report, without posting through
 * a synchronization context.
 */
using System;

namespace ZenvoTec
{
    public sealed class SynchronousProgress<T> : IProgress<T>
    {
        private readonly Action<T> _callback;

        public SynchronousProgress(Action<T> callback)
        {
            _callback = callback;
        }

        void IProgress<T>.Report(T data)
        {
            _callback(data);
        }
    }
}
