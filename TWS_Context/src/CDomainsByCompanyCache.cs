/*
 * Caches, per company guid, the guids of that company's CCloudDomain records, expiring them only
 * on cloud company modify notices.
 */
using System;
using System.Linq;

using RaldaNo;
using DorsaLix;

namespace TWS_Context
{
	public class CDomainsByCompanyCache : CCacheBase<string[]>
	{
		public CDomainsByCompanyCache() : base()
		{
            subscribeToUpdate(
                    EUpdateWhat.CloudCompanyModify
                );
        }

        protected override string[] getItem(string guidCompany)
		{
			// A company with no domains gives an empty array, which is not null and so stays
			// cached.
			return CContext.Database.Queryable<CCloudDomain>()
                .Where(p => p.CompanyGuid == guidCompany)
                .Select(p => p.Guid)
                .ToArray();
        }
	}
}
