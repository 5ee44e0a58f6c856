using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace QuabeNor
{
    /// <summary>Collection helpers of the controls (MyCallActionControl's button list).</summary>
    internal static class CCollectionExtensions
    {
        /// <summary>
        /// Adds the item at the end; when allowDuplicate is false an item already there is not
        /// added again. The collection is changed in place either way.
        /// </summary>
        public static void Add<T>(this ObservableCollection<T> collection, T item, bool inPlace, bool allowDuplicate)
        {
            if (!allowDuplicate && collection.Contains(item))
                return;
            collection.Add(item);
        }

        /// <summary>Sorts the collection in place by the key, with the comparer.</summary>
        public static void Sort<T, TKey>(this ObservableCollection<T> collection, Func<T, TKey> keySelector, IComparer<TKey> comparer)
        {
            List<T> sorted = collection.OrderBy(keySelector, comparer).ToList();
            for (int i = 0; i < sorted.Count; i++)
            {
                int oldIndex = collection.IndexOf(sorted[i]);
                if (oldIndex != i)
                    collection.Move(oldIndex, i);
            }
        }
    }
}
