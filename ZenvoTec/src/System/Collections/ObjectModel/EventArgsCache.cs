/*
 * Keeps one shared instance each of the event arguments for a Count change, an indexer ("Item[]")
 * change and a collection reset. Collection code can then raise these notifications without
 * building new arguments every time.
 */
namespace System.Collections.ObjectModel {
    internal static class EventArgsCache {
        internal static readonly System.ComponentModel.PropertyChangedEventArgs CountPropertyChanged = new System.ComponentModel.PropertyChangedEventArgs("Count");
        
        internal static readonly System.ComponentModel.PropertyChangedEventArgs IndexerPropertyChanged = new System.ComponentModel.PropertyChangedEventArgs("Item[]");
        
        internal static readonly System.Collections.Specialized.NotifyCollectionChangedEventArgs ResetCollectionChanged = new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset);
    }
}
