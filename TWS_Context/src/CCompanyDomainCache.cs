using System.Linq;

using RaldaNo;
using DorsaLix;

namespace TWS_Context
{
	/// <summary>
	/// Maps a domain Guid to its owning company, so it expires on both domain and company notices.
	/// </summary>
	public class CCompanyDomainCache : CCacheBase<CCompany>
	{
		public CCompanyDomainCache() : base()
		{
            subscribeToUpdate(
                EUpdateWhat.DomainCreate,
                EUpdateWhat.DomainModify,
                EUpdateWhat.CompanyCreate,
                EUpdateWhat.CompanyModify
            );
        }

        protected override CCompany getItem(string guidDomain)
		{
			// When the domain is missing, guidCompany is null and the second query looks for a
			// company with a null Guid.
			string guidCompany = CContext.Database.Queryable<CDomain>().Where(p => p.Guid == guidDomain).Select(p => p.CompanyGuid).FirstOrDefault();

			return CContext.Database.Queryable<CCompany>().Where(p => p.Guid == guidCompany).FirstOrDefault();
        }
	}
}
