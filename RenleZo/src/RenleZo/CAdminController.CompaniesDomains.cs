/*
 * Company and domain administration for the admin controller: listing, saving, looking up and
 * deleting companies and their domains through the shared database context. Failures are logged,
 * and the returned objects carry the error message; list and lookup methods return null instead.
 * Each successful save or delete sends an update signal. Deleting companies removes their domains
 * first. Saving a new domain creates a default setup for it, either with built-in dialing-plan
 * values or, through the five-argument overload, with values supplied by the caller.
 */
using System;
using System.Linq;
using DialingPlanInstaller;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace RenleZo
{
    public partial class CAdminController : IAdminController
    {
        /// <summary>
        /// Returns every domain of the same company as the given domain, the given domain included;
        /// the first query finds its company guid, and the second lists all domains with that guid.
        /// </summary>
        private CDomain[] GetSiblingDomains(string guid)
        {
            string companyGuid = CContext.Database.Queryable<CDomain>().Where(c => c.Guid == guid).Select(c => c.CompanyGuid).FirstOrDefault();

            return CContext.Database.Queryable<CDomain>().Where(c => c.CompanyGuid == companyGuid).ToArray();
        }

        public CCompany[] GetCompanies()
        {
            CCompany[] companies = null;

            try
            {
                // The rows are fetched first and then sorted by name in memory, not in the
                // database query.
                companies = CContext.Database.Queryable<CCompany>().ToArray().OrderBy(c => c.Name).ToArray();
            }
            catch (Exception x)
            {
                CLogger.Error(x);
            }

            return companies;
        }

        /// <summary>
        /// An empty name throws, and the catch turns that into ErrorMessage. The update signal is
        /// only sent when the save returned an entity.
        /// </summary>
        public CResult<CCompany> SaveCompany(CCompany company)
        {
            CResult<CCompany> res = new CResult<CCompany>();

            try
            {
                if (string.IsNullOrEmpty(company.Name))
                    throw new CTwsException("Company name cannot be empty!");

                res = CContext.Database.Save(company);

                if (res.Result != null)
                    CContext.Controllers.Update.SignalUpdate(EUpdateWhat.Company, res.Result.Guid, true);

            }
            catch (Exception x)
            {
                res.ErrorMessage = x.Message;
                CLogger.Error(x);
            }

            return res;
        }

        public CResult<CCompany> GetCompanyByGuid(string guidCompany)
        {
            CResult<CCompany> res = new CResult<CCompany>();
            try
            {
                // Result stays null when no company has that guid; an exception is logged but
                // leaves ErrorMessage unset.
                res.Result = CContext.Database.Queryable<CCompany>().Where(c => c.Guid == guidCompany).FirstOrDefault();
            }
            catch (Exception x)
            { CLogger.Error(x); }
            return res;
        }

        public CResult DeleteCompanies(string[] guidsCompanies)
        {
            CResult res = new CResult();

            try
            {
                // The company's domains are collected and deleted before the companies themselves.
                string[] domains = CContext.Database.Queryable<CDomain>().Where(d => guidsCompanies.Contains(d.CompanyGuid)).Select(d => d.Guid).ToArray();

                DeleteDomains(domains);

                res = CContext.Database.Delete<CCompany>(guidsCompanies, 10000);
                
                // Turns a failed delete into an exception, so the deletion signal below is only
                // sent after a successful delete.
                res.ThrowIfError();


                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.CompanyDeleted, guidsCompanies);
            }
            catch (Exception x)
            {
                res.ErrorMessage = x.Message;
                CLogger.Error(x);
            }
            return res;
        }

        public CDomain[] GetDomainsByCompany(string guidCompany)
        {
            CDomain[] domains = null;

            try
            {
                // The sorting runs in memory, and the method returns null if the query fails.
                domains = CContext.Database.Queryable<CDomain>().Where(d => d.CompanyGuid == guidCompany).ToArray().OrderBy(d => d.Name).ToArray();
            }
            catch (Exception x)
            {
                CLogger.Error(x);
            }

            return domains;
        }

        public CResult<CDomain> SaveDomain(CDomain domain)
        {
            // Uses the default dialing-plan setup for new domains.
            return SaveDomain(domain, false);
        }

        public CResult<CDomain> SaveDomain(CDomain domain, bool willBeInitLater)
        {
            CResult<CDomain> res = new CResult<CDomain>();

            try
            {
                CLogger.Info("SaveDomain called with " + domain + "...");

                if (string.IsNullOrEmpty(domain.CompanyGuid))
                    throw new CTwsException("Missing domain company guid!");

                if (string.IsNullOrEmpty(domain.Name))
                    throw new CTwsException("Domain name cannot be empty!");

                res = CContext.Database.Save(domain);

                CLogger.Info("SaveDomain(" + domain + ") res Ok = " + res.Ok);

                if (res.Result != null)
                {
                    // A new domain gets a default setup here unless the caller will create it:
                    // internal length 4, empty local and external prefixes, and the default
                    // international prefix. Existing domains are only re-signalled.
                    if (res.WasNew && !willBeInitLater)
                    {
                        ServerInstaller policies = new ServerInstaller();

                        policies.CreateDefaultSetup(res.Result.Guid, 4, "", "", CDialingPlan.DefaultInternationalPrefix);
                    }
                    CContext.Controllers.Update.SignalUpdate(EUpdateWhat.Domain, res.Result.Guid, true);
                }
            }
            catch (Exception x)
            {
                res.ErrorMessage = x.Message;
                CLogger.Error(x);
            }

            return res;
        }

        public CResult<CDomain> SaveDomain(CDomain domain, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix)
        {
            CResult <CDomain> res = new CResult<CDomain>();

            try
            {
                // Passing true skips the built-in default setup, so the caller's dialing-plan
                // values are applied below. Errors inside that call are already caught there and
                // come back in res.ErrorMessage. The domain update signal has already been sent
                // before this setup runs.
                res = SaveDomain(domain, true);

                if ((res.Result != null) && res.WasNew)
                {
                    ServerInstaller policies = new ServerInstaller();

                    policies.CreateDefaultSetup(res.Result.Guid, dialingPlanInternalLength, dialingPlanLocalCountryPrefix, dialingPlanExternalPrefix, dialingPlanInternationalPrefix);
                }
            }
            catch (Exception x)
            {
                CLogger.Error(x);
                res.ErrorMessage = x.Message;
            }

            return res;
        }
    }
}
