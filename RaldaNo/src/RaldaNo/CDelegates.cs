using System;

namespace RaldaNo
{
    /// <summary>
    /// Delegates of the indexer events (IIndexerController&lt;T&gt;).
    /// </summary>
    public static class CDelegates
    {
        public delegate void IndexationProgressEventHandler(object sender, IndexationEventArgs e);
        public delegate void IndexationCompletedEventHandler(object sender, EventArgs e);
    }

    /// <summary>
    /// Progress of an indexation, in percent of the expected item count.
    /// </summary>
    public class IndexationEventArgs : EventArgs
    {
        public int Percentage { get; set; }
    }
}
