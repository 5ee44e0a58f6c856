/*
 * Caches string-keyed items in memory, loading misses through getItem and dropping entries when
 * update notices arrive. Subclass constructors call subscribeToUpdate so that the update
 * controller calls onExpiration with a changed key. Get and onExpiration share _items under one
 * lock.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using RaldaNo;
using DorsaLix;

namespace TWS_Context
{
	public abstract class CCacheBase<T>
	where T : class
	{
		protected Dictionary<string, T> _items;

		protected CCacheBase()
		{
			_items = new Dictionary<string, T>();
		}

		protected void subscribeToUpdate(params EUpdateWhat[] whats)
		{
			foreach (EUpdateWhat what in whats)
			{
				CContext.Controllers.Update.Subscribe(what, onExpiration);
			}
		}

		public T Get(string key)
		{
			lock (_items)
			{
				if (_items.ContainsKey(key))
				{
					return _items[key];
				}

				// This load runs while the lock is held, so concurrent misses wait for it. A null
				// result is not stored and is fetched again on the next call.
				T item = getItem(key);

				if (item != null)
				{
					_items.Add(key, item);
				}
				
				return item;
			}
		}

		public T[] Get(string[] keys)
		{
			var list = new List<T>();

			foreach (string key in keys)
			{
				list.Add(Get(key));
			}

			return list.ToArray();
		}

		protected virtual T getItem(string key)
		{
			return default(T);
		}

		protected void onExpiration(string key)
		{
			lock (_items)
			{
				if (String.IsNullOrEmpty(key))
				{
					_items.Clear();
				}
				else
				{
					_items.Remove(key);
				}
			}
		}
	}
}
