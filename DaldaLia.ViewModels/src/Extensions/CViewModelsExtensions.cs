using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using RaldaNo;
using TWS_Localizing.Languages;
using ZenvoTec.Interfaces;

namespace DaldaLia.ViewModels
{
    /// <summary>
    /// The extension methods the view models call on their collections, strings and streams.
    /// In namespace DaldaLia.ViewModels, so every view model sees them.
    /// </summary>
    public static class CViewModelsExtensions
    {
        /// <summary>
        /// Adds the items at the end, one by one.
        /// </summary>
        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items.ToList())
            {
                collection.Add(item);
            }
        }

        /// <summary>
        /// Adds the items at the top, keeping their order: the first item becomes the first of the
        /// collection (011's chat, for the older messages of a page).
        /// </summary>
        public static void AddRangeTop<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            int index = 0;
            foreach (T item in items.ToList())
            {
                collection.Insert(index++, item);
            }
        }

        /// <summary>
        /// Adds the items at the end. The caller's second argument says it already runs where the
        /// collection may change (the list being rebuilt): the items are added in place.
        /// </summary>
        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items, bool inPlace)
        {
            collection.AddRange(items);
        }

        /// <summary>
        /// Removes the item in place (see AddRange with the same argument).
        /// </summary>
        public static bool Remove<T>(this ObservableCollection<T> collection, T item, bool inPlace)
        {
            return collection.Remove(item);
        }

        /// <summary>
        /// Empties the collection, then adds the items. The items are read first, so a source
        /// built from the collection itself is kept.
        /// </summary>
        public static void ClearAndAddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            List<T> list = items.ToList();
            collection.Clear();
            collection.AddRange(list);
        }

        /// <summary>
        /// Adds the item on the UI thread.
        /// </summary>
        public static Task AddAsync<T>(this ObservableCollection<T> collection, T item)
        {
            return SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() => collection.Add(item));
        }

        /// <summary>
        /// Removes the item on the UI thread.
        /// </summary>
        public static Task RemoveAsync<T>(this ObservableCollection<T> collection, T item)
        {
            return SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() => collection.Remove(item));
        }

        /// <summary>
        /// Sorts the collection in place by the key (stable), moving items rather than rebuilding it.
        /// </summary>
        public static void Sort<T, TKey>(this ObservableCollection<T> collection, Func<T, TKey> keySelector, IComparer<TKey> comparer = null)
        {
            List<T> sorted = collection.OrderBy(keySelector, comparer ?? Comparer<TKey>.Default).ToList();
            for (int i = 0; i < sorted.Count; i++)
            {
                int oldIndex = collection.IndexOf(sorted[i]);
                if (oldIndex != i)
                {
                    collection.Move(oldIndex, i);
                }
            }
        }

        /// <summary>
        /// A copy of the object, typed (ICloneable.Clone).
        /// </summary>
        public static T Clone<T>(this T item) where T : ICloneable
        {
            return (T)item.Clone();
        }

        /// <summary>
        /// A new U with the members of the object copied by name (CTools.CopyObject).
        /// </summary>
        public static U CopyObject<U, T>(this T item)
            where U : class
            where T : class
        {
            return CTools.CopyObject<U, T>(item);
        }

        /// <summary>
        /// The text mended by CTools.Correct.
        /// </summary>
        public static string Correct(this string text)
        {
            return CTools.Correct(text);
        }

        /// <summary>
        /// True when the text is a Guid.
        /// </summary>
        public static bool IsGUID(this string text)
        {
            return Guid.TryParse(text, out _);
        }

        /// <summary>
        /// The localized text of the key, or the key itself when the resources have none.
        /// </summary>
        public static string GetString(this string key)
        {
            return Language.ResourceManager.GetString(key) ?? key;
        }

        /// <summary>
        /// The array without the given items.
        /// </summary>
        public static T[] Removes<T>(this T[] array, IEnumerable<T> items)
        {
            return array.Where(u => !items.Contains(u)).ToArray();
        }

        /// <summary>
        /// Reads the stream from its current position to its end.
        /// </summary>
        public static byte[] ReadFully(this Stream stream)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                stream.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }
        }
    }
}
