using System;
using System.Collections.Generic;
using System.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace RenleZo
{
    /// <summary>
    /// The quick configuration of IAdminController.RunQuickConfig: one company, one domain with
    /// its dialing plan, the TCP link to the PBX and the admin user who manages the company. Each
    /// is found by name and reused, or created, as SaveConfigStandalone does for a single site.
    /// Errors are thrown to RunQuickConfig, which logs them and returns null.
    /// </summary>
    internal class CQuickConfigManager
    {
        public CQuickConfigResult RunQuickConfig(string companyName, string domainName, string pbxType, string pbxIpAddress,
            int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix,
            string dialingPlanInternationalPrefix, string username, string encryptedPassword)
        {
            IAdminController admin = CContext.Controllers.Admin;

            EPbxType type;
            if (!Enum.TryParse(pbxType, true, out type))
                throw new CTwsException("Unknown PBX type " + pbxType);

            // Company
            CCompany company = CContext.Database.Queryable<CCompany>().Where(c => c.Name == companyName).FirstOrDefault();
            if (company == null)
            {
                CResult<CCompany> companyResult = admin.SaveCompany(new CCompany { Name = companyName });
                companyResult.ThrowIfError();
                company = companyResult.Result;
            }

            // Domain: a new one gets the given dialing plan, an existing one keeps its own.
            CDomain domain = CContext.Database.Queryable<CDomain>().Where(d => d.CompanyGuid == company.Guid && d.Name == domainName).FirstOrDefault();
            if (domain == null)
            {
                CResult<CDomain> domainResult = admin.SaveDomain(new CDomain { Name = domainName, CompanyGuid = company.Guid },
                    dialingPlanInternalLength, dialingPlanLocalCountryPrefix, dialingPlanExternalPrefix, dialingPlanInternationalPrefix);
                domainResult.ThrowIfError();
                domain = domainResult.Result;
            }

            // Pbx link: the domain's TCP link is reused, as in the standalone setup.
            CPbxLink[] pbxLinks = admin.GetPbxLinksByDomain(domain.Guid) ?? new CPbxLink[0];
            CPbxLink pbxLink = pbxLinks.FirstOrDefault(x => x.Protocol == EProtocol.tcp) ?? new CPbxLink();
            pbxLink.Ip = pbxIpAddress;
            pbxLink.PbxType = type;
            pbxLink.Protocol = EProtocol.tcp;
            pbxLink.Capacity = 250;
            pbxLink.Audit = 5000;
            pbxLink.DomainGuid = domain.Guid;
            admin.SavePbxLink(pbxLink).ThrowIfError();

            // Admin user: the password is stored as it came, already encrypted by the caller.
            CAdminUser adminUser = CContext.Database.Queryable<CAdminUser>().Where(u => u.Username == username).FirstOrDefault();
            if (adminUser == null)
                adminUser = new CAdminUser { Username = username, CreateOn = DateTime.UtcNow };
            adminUser.Password = encryptedPassword;
            if (adminUser.CompaniesGuids == null)
                adminUser.CompaniesGuids = new List<string>();
            if (!adminUser.CompaniesGuids.Contains(company.Guid))
                adminUser.CompaniesGuids.Add(company.Guid);
            admin.SaveAdminUser(adminUser).ThrowIfError();

            CLogger.Info("RunQuickConfig done for company " + companyName + ", domain " + domainName);
            return new CQuickConfigResult();
        }
    }
}
