/*
 * Holds one instance of each entity cache for CContext.Caches, creating each on the first read of
 * its property and reusing it afterwards. Creating a cache runs its constructor, which subscribes
 * it to update notices through CContext.Controllers, so Controllers is built at that point if it
 * does not exist yet.
 */
namespace TWS_Context
{
	public class CCaches
	{
		private CDirectoryCache _directory;
		private CDomainCache _domain;
		private CCompanyCache _company;
		private CCompanyDomainCache _companyDomain;
		private CCloudCompanyCache _cloudCompany;
		private CDomainsByCompanyCache _domainsByCompany;
		
		public CDirectoryCache Directory
		{
			get
			{
				if (_directory == null)
				{
					_directory = new CDirectoryCache();
				}

				return _directory;
			}
		}

		public CDomainCache Domain
		{
			get
			{
				if (_domain == null)
				{
					_domain = new CDomainCache();
				}

				return _domain;
			}
		}

		public CCompanyCache Company
		{
			get
			{
				if (_company == null)
				{
					_company = new CCompanyCache();
				}

				return _company;
			}
		}

		public CCompanyDomainCache CompanyDomain
		{
			get
			{
				if (_companyDomain == null)
				{
					_companyDomain = new CCompanyDomainCache();
				}

				return _companyDomain;
			}
		}

		public CCloudCompanyCache CloudCompany
		{
			get
			{
				if (_cloudCompany == null)
				{
					_cloudCompany = new CCloudCompanyCache();
				}

				return _cloudCompany;
			}
		}

		/// <summary>
		/// Unlike the other caches, the entries here are arrays of domain guids keyed by company
		/// guid.
		/// </summary>
		public CDomainsByCompanyCache DomainsByCompany
		{
			get
			{
				if (_domainsByCompany == null)
				{
					_domainsByCompany = new CDomainsByCompanyCache();
				}

				return _domainsByCompany;
			}
		}
	}
}
