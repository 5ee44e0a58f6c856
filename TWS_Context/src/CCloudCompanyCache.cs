/*
 * Caches CCloudCompany records by Guid, reading them from the shared database on a miss and
 * expiring them when a cloud company is created or modified.
 */
using System.Linq;

using RaldaNo;
using DorsaLix;
using DorsaLix.Cloud;

namespace TWS_Context
{
	public class CCloudCompanyCache : CCacheBase<CCloudCompany>
	{
		public CCloudCompanyCache() : base()
		{
            subscribeToUpdate(
                EUpdateWhat.CloudCompanyCreate,
                EUpdateWhat.CloudCompanyModify
            );
		}

		protected override CCloudCompany getItem(string key)
		{
			return CContext.Database.Queryable<CCloudCompany>().Where(p => p.Guid == key).FirstOrDefault();
        }
	}
}
