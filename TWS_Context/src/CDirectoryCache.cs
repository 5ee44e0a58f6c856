/*
 * Caches CDirectory records by Guid, loading misses from the shared database and expiring entries
 * on directory create or modify notices.
 */
using System.Linq;

using RaldaNo;
using DorsaLix;

namespace TWS_Context
{
	public class CDirectoryCache : CCacheBase<CDirectory>
	{
		public CDirectoryCache() : base()
		{
            subscribeToUpdate(
                EUpdateWhat.DirectoryCreate,
                EUpdateWhat.DirectoryModify
            );
        }

        protected override CDirectory getItem(string key)
		{
			return CContext.Database.Queryable<CDirectory>().Where(p => p.Guid == key).FirstOrDefault();
        }
	}
}
