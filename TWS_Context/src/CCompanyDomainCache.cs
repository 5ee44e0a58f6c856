/*
 * Maps a domain guid to the company that owns it, using two queries: first the domain's
 * CompanyGuid, then the company with that Guid.
 */
using System.Linq;

using RaldaNo;
using DorsaLix;

namespace TWS_Context
{
	public class CCompanyDomainCache : CCacheBase<CCompany>
	{
		public CCompanyDomainCache() : base()
		{
            // Domain notices expire only the changed domain's entry, since entries are keyed by
            // domain guid.
            subscribeToUpdate(
                EUpdateWhat.DomainCreate,
                EUpdateWhat.DomainModify
            );
            // Company notices name the company, not a domain key, so they drop every entry.
            CContext.Controllers.Update.Subscribe(EUpdateWhat.CompanyCreate, guidCompany => onExpiration(null));
            CContext.Controllers.Update.Subscribe(EUpdateWhat.CompanyModify, guidCompany => onExpiration(null));
        }

        protected override CCompany getItem(string guidDomain)
		{
			string guidCompany = CContext.Database.Queryable<CDomain>().Where(p => p.Guid == guidDomain).Select(p => p.CompanyGuid).FirstOrDefault();

			return CContext.Database.Queryable<CCompany>().Where(p => p.Guid == guidCompany).FirstOrDefault();
        }
	}
}
