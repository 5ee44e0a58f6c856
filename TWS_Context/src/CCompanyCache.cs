/*
 * Caches CCompany records by Guid, loading misses from the shared database and expiring entries on
 * company create or modify notices.
 */
using System.Linq;

using RaldaNo;
using DorsaLix;

namespace TWS_Context
{
	public class CCompanyCache : CCacheBase<CCompany>
	{
		public CCompanyCache() : base()
		{
            subscribeToUpdate(
                EUpdateWhat.CompanyCreate,
                EUpdateWhat.CompanyModify
            );
        }

        protected override CCompany getItem(string key)
		{
			return CContext.Database.Queryable<CCompany>().Where(p => p.Guid == key).FirstOrDefault();
        }
	}
}
