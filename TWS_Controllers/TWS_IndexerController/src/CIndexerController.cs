using System;
using System.Collections.Concurrent;
using TWS_Interfaces;

namespace TWS_IndexerController
{
	/// <summary>
	/// Gives one indexer per model type, kept for the life of the process, so that the events
	/// subscribed on GetIndexerOf&lt;T&gt;() are raised by the indexing started on a later call.
	/// </summary>
	public class CIndexerController : IIndexerController
	{
		private readonly ConcurrentDictionary<Type, object> _indexers = new ConcurrentDictionary<Type, object>();

		public CIndexerController()
		{
		}

		public IIndexerController<T> GetIndexerOf<T>() where T : class
		{
			return (IIndexerController<T>)_indexers.GetOrAdd(typeof(T), t => new CIndexer<T>());
		}
	}
}
