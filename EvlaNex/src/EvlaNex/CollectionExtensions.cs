using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace EvlaNex
{
    /// <summary>
    /// The model's contact collections (phones, emails, devices, presences...) are
    /// ObservableCollection; this code calls List's methods on them. These do the same on an
    /// ObservableCollection, in place.
    /// </summary>
    internal static class CollectionExtensions
    {
        public static bool Exists<T>(this ObservableCollection<T> collection, Predicate<T> match)
        {
            return collection.Any(i => match(i));
        }

        public static int RemoveAll<T>(this ObservableCollection<T> collection, Predicate<T> match)
        {
            List<T> removed = collection.Where(i => match(i)).ToList();
            foreach (T item in removed)
                collection.Remove(item);
            return removed.Count;
        }

        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items.ToList())
                collection.Add(item);
        }

        public static void ForEach<T>(this ObservableCollection<T> collection, Action<T> action)
        {
            foreach (T item in collection.ToList())
                action(item);
        }

        public static void Sort<T>(this ObservableCollection<T> collection, IComparer<T> comparer)
        {
            List<T> sorted = collection.ToList();
            sorted.Sort(comparer);
            for (int i = 0; i < sorted.Count; i++)
                collection[i] = sorted[i];
        }
    }
}
