using System;
using System.Collections.Generic;
using RaldaNo;
using DorsaLix;

namespace TWS_Interfaces
{
    /// <summary>
    /// Represents a general fictory for an indexer selector.
    /// </summary>
    public interface IIndexerController
    {
        /// <summary>
        /// Returns the indexer for type T.
        /// </summary>
        IIndexerController<T> GetIndexerOf<T>() where T : class;
    }

    /// <summary>
    /// Represents a general fictory for an indexer of type T.
    /// </summary>
    /// <typeparam name="T">Type of the indexer. this type must have a Guid and be public.</typeparam>
    public interface IIndexerController<T> where T: class
    {
        /// <summary>
        /// Progress and completion are raised during indexing.
        /// </summary>
        event CDelegates.IndexationProgressEventHandler IndexationProgress;
        event CDelegates.IndexationCompletedEventHandler IndexationCompleted;
        void CreateIndex();
        void DeleteIndex();
        bool ExistsIndex();
        void IndexAll();
        void Indexes(IEnumerable<T> items);
        /// <summary>
        /// The total is the expected item count, used to report progress.
        /// </summary>
        void Indexes(IEnumerable<T> items, int total);
        void Index(T item);
        string IndexName { get; }
        /// <summary>
        /// Upper bound on the number of results a search returns.
        /// </summary>
        int SearchResultCountMax { get; set; }
        /// <summary>
        /// This json will be dynamically updated with two fields
        /// ${TOKEN} and ${SIZE} for each search request.
        /// </summary>
        string SearchRequestJson { get; set; }
        /// <summary>
        /// Extra match values are applied to the search as additional conditions.
        /// </summary>
        CSearchIndexResult<T> Search(string valueToSearch, params object[] matches);
    }
}
