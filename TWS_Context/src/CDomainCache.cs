/*
 * Caches CDomain records by Guid, loading misses from the shared database and expiring entries on
 * domain create or modify notices.
 */
using System;
using System.Linq;

using RaldaNo;
using DorsaLix;

namespace TWS_Context
{
	public class CDomainCache : CCacheBase<CDomain>
	{
		public CDomainCache() : base()
		{
            subscribeToUpdate(
                EUpdateWhat.DomainCreate,
                EUpdateWhat.DomainModify
            );
		}

        protected override CDomain getItem(string key)
        {
			return CContext.Database.Queryable<CDomain>().Where(p => p.Guid == key).FirstOrDefault();
        }
    }
}
