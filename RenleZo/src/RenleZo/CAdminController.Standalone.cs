/*
 * Sets up or updates a single-company standalone installation from one CConfigStandalone in one
 * locked pass. It reuses the first company and its first domain, or creates them, then rewrites
 * the dialing plan, the PBX links, the single user contact with its first device, and the Asterisk
 * and Outlook directories. It then records install and per-user parameters and grants that user
 * rights on the application and the directories. Each save returns a CResult, and ThrowIfError
 * turns a failed save into an exception, so later steps never run on a failed save. Existing
 * objects are found by protocol or server type and updated in place, so calling it again edits
 * rather than duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;
using System.ServiceProcess;
using System.Management;

#region NAMESPACE

namespace RenleZo
{
    #region CLASSES

    public partial class CAdminController : IAdminController
    {
        #region PUBLIC METHODS

        /// <summary>
        /// Returns a CResult whose Result is the configuration read back after saving, or whose
        /// ErrorMessage holds the message of the first exception; it never throws to the caller.
        /// config is used without a null check, so a null config ends as a NullReferenceException
        /// message in ErrorMessage.
        /// </summary>
        public CResult<CConfigStandalone> SaveConfigStandalone(CConfigStandalone config)
        {
            CResult<CConfigStandalone> ret = new CResult<CConfigStandalone>();

            try
            {
                // Every read and write of the company, domain and their children runs under
                // companiesLock, so it is serialized with any other code that locks the same
                // object; the final GetConfigStandalone runs after the lock is released.
                lock (companiesLock)
                {
                    CDirectory asteriskMysqlDirectory = null; CDirectory asteriskSqliteDirectory = null;
                    CDirectory outlookCacheDirectory = null; CDirectory outlookLiveDirectory = null;
                    // The PBX type picks the default data variant: Asterisk maps to lite and every
                    // other PBX type to essential. This call comes before every lookup below.
                    InitDefaultData(config.PbxType == EPbxType.Asterisk ? ETwsVariant.lite : ETwsVariant.essential);

                    CCompany company = null;
                    CDomain domain = null;
                    CPbxLink pbxLinkUA = null;
                    CPbxLink pbxLinkSoft = null;

                    // Company
                    CCompany[] companies = this.GetCompanies();
                    // A null array is treated as a failure, distinct from an empty one; an empty
                    // array leads to creating a company below.
                    if (companies == null)
                    {
                        throw new CTwsException(Resources.StringTable.dIUvisJocY(482));
                    }

                    if(companies.Length > 0)
                    {
                        // Only the first company is used and any others are left untouched, which
                        // makes this a single-company setup.
                        company = companies[0];
                    }

                    if (company == null)
                    {
                        company = new CCompany();
                        company.Name = Resources.StringTable.dIUvisJocY(530);
                        // The company is saved before the domain because the domain needs
                        // company.Guid, which is taken from the saved result rather than the local
                        // object.
                        CResult<CCompany> companyResult = this.SaveCompany(company);
                        companyResult.ThrowIfError();
                        company = companyResult.Result;
                    }

                    // Domain
                    CDomain[] domains = this.GetDomainsByCompany(company.Guid);
                    if (domains == null)
                    {
                        throw new CTwsException(Resources.StringTable.dIUvisJocY(554));
                    }

                    // As with companies, null aborts, empty creates a domain, and only the first
                    // domain is used.
                    if(domains.Length > 0)
                    {
                        domain = domains[0];
                    }

                    if (domain == null)
                    {
                        domain = new CDomain();
                        domain.Name = Resources.StringTable.dIUvisJocY(530);
                        domain.CompanyGuid = company.Guid;
                        // A new domain is saved with the dialing values from config; the dialing
                        // plan below is overwritten with the same values anyway, so an existing
                        // domain ends up with them too.
                        CResult<CDomain> domainResult = this.SaveDomain(domain, config.InternalLength, config.LocalCountryPrefix, config.ExternalPrefix, config.InternationalPrefix);
                        domainResult.ThrowIfError();
                        domain = domainResult.Result;
                    }

                    // dialing plan
                    CDialingPlan dialingPlan = CContext.Controllers.DialingPlan.GetByDomain(domain.Guid, false);
                    // The domain must already have a dialing plan; a null return aborts the whole
                    // save before any PBX link or contact is written.
                    if (dialingPlan == null)
                    {
                        throw new CTwsException(Resources.StringTable.dIUvisJocY(598));
                    }

                    dialingPlan.InternalLength = config.InternalLength;
                    dialingPlan.LocalCountryPrefix = config.LocalCountryPrefix;
                    dialingPlan.ExternalPrefix = config.ExternalPrefix;
                    dialingPlan.InternationalPrefix = config.InternationalPrefix;
                    dialingPlan.DomainGuid = domain.Guid;

                    // Rules are replaced only when config supplies a list; null keeps the stored
                    // rules, while an empty list replaces them with nothing.
                    if (config.DialingPlanRules != null)
                    {
                        dialingPlan.DialingPlanRules = config.DialingPlanRules;
                    }

                    CResult<CDialingPlan> dialingPlanResult = CContext.Controllers.DialingPlan.Save(dialingPlan);
                    dialingPlanResult.ThrowIfError();
                    dialingPlan = dialingPlanResult.Result;

                    // Pbx link
                    if (config.IsSoftPhone == false)
                    {
                        CPbxLink[] pbxLinks = this.GetPbxLinksByDomain(domain.Guid);
                        if(pbxLinks == null)
                        {
                            throw new CTwsException(Resources.StringTable.dIUvisJocY(650));
                        }

                        // Asterisk gets two links: a sip link that reuses the first existing sip
                        // link, and the tcp link below. Other PBX types get only the tcp link.
                        if (config.PbxType == EPbxType.Asterisk)
                        {
                            pbxLinkSoft = pbxLinks.FirstOrDefault(x => x.Protocol == EProtocol.sip);
                            if (pbxLinkSoft == null)
                            {
                                pbxLinkSoft = new CPbxLink();
                            }

                            pbxLinkSoft.Ip = config.PbxIp;
                            pbxLinkSoft.Port = config.PbxPort;
                            pbxLinkSoft.PbxType = config.PbxType;
                            // Inside this branch PbxType is always Asterisk, so the protocol is
                            // always sip here.
                            pbxLinkSoft.Protocol = config.PbxType == EPbxType.Asterisk ? EProtocol.sip : EProtocol.tcp;
                            pbxLinkSoft.SiteGrappe = Resources.StringTable.dIUvisJocY(696);
                            // Capacity 250 and Audit 5000 are fixed values written on every save,
                            // overwriting whatever the stored link had.
                            pbxLinkSoft.Capacity = 250;
                            pbxLinkSoft.Audit = 5000;
                            pbxLinkSoft.PbxDomain = config.PbxDomain;
                            pbxLinkSoft.DomainGuid = domain.Guid;

                            CResult<CPbxLink> pbxLinkResult_1 = this.SavePbxLink(pbxLinkSoft);
                            pbxLinkResult_1.ThrowIfError();
                            pbxLinkSoft = pbxLinkResult_1.Result;
                        }

                        // The tcp link is searched in the list fetched before the sip save, so the
                        // sip link just saved cannot be picked here.
                        pbxLinkUA = pbxLinks.FirstOrDefault(x => x.Protocol == EProtocol.tcp);
                        if (pbxLinkUA == null)
                        {
                            pbxLinkUA = new CPbxLink();
                        }

                        pbxLinkUA.Ip = config.PbxIp;
                        // With Asterisk the tcp link uses the fixed port 3211 while config.PbxPort
                        // goes to the sip link; for other PBX types config.PbxPort goes to this
                        // link. Example: Asterisk with PbxPort 5060 gives a sip link on 5060 and a
                        // tcp link on 3211.
                        if (config.PbxType == EPbxType.Asterisk)
                        {
                            pbxLinkUA.Port = 3211;
                        }
                        else
                        {
                            pbxLinkUA.Port = config.PbxPort;
                        }

                        pbxLinkUA.PbxType = config.PbxType;
                        pbxLinkUA.Protocol = EProtocol.tcp;
                        // Only the tcp link carries the PBX user name and password.
                        pbxLinkUA.Username = config.PbxUser;
                        pbxLinkUA.Password = config.PbxPassword;
                        pbxLinkUA.Capacity = 250;
                        pbxLinkUA.Audit = 5000;
                        pbxLinkUA.PbxDomain = config.PbxDomain;
                        pbxLinkUA.DomainGuid = domain.Guid;

                        CResult<CPbxLink> pbxLinkResult_2 = this.SavePbxLink(pbxLinkUA);
                        pbxLinkResult_2.ThrowIfError();
                        pbxLinkUA = pbxLinkResult_2.Result;
                    }

                    // Contact
                    CContact[] contacts = CContext.Controllers.Contacts.GetByDomain(domain.Guid, true);
                    if (contacts == null)
                    {
                        throw new CTwsException(Resources.StringTable.dIUvisJocY(706));
                    }

                    // The contact is tied to the domain's directory whose ServerType is
                    // Deprecated. If there is no such directory, the save aborts before the
                    // contact is touched.
                    string directoryGuid = CContext.Database.Queryable<CDirectory>().Where(a => a.DomainGuid == domain.Guid && (int)a.ServerType == (int)EDirectoryServerType.Deprecated).Select(a => a.Guid).FirstOrDefault();
                    if (directoryGuid == null)
                    {
                        throw new CTwsException(Resources.StringTable.dIUvisJocY(752));
                    }

                    // With no contacts a new one is created; otherwise the first contact is
                    // overwritten with the configured user name and marked as a user.
                    CContact currentContact = contacts.Length > 0 ? contacts[0] : new CContact();
                    currentContact.Lastname = config.Username;
                    currentContact.IsUser = true;
                    currentContact.DomainGuid = domain.Guid;
                    // Missing sub-objects are created so the assignments below can write into them
                    // without further null checks.
                    if (currentContact.UserInfos == null)
                    {
                        currentContact.UserInfos = new CUserInfos();
                    }

                    if (currentContact.DirectoryInfos == null)
                    {
                        currentContact.DirectoryInfos = new CDirectoryInfos();
                    }

                    if (currentContact.Phones == null)
                    {
                        currentContact.Phones = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                    }

                    if (currentContact.Devices == null)
                    {
                        currentContact.Devices = new System.Collections.ObjectModel.ObservableCollection<CDevice>();
                    }

                    currentContact.DirectoryInfos.DirectoryGuid = directoryGuid;
                    currentContact.UserInfos.Enabled = true;

                    currentContact.UserInfos.Username = config.Username;

                    CDevice device = null;
                    // Only the first device is configured. A new device gets a lower-case GUID
                    // string made here before saving, and any further devices are left as they
                    // are.
                    if (currentContact.Devices.Count > 0)
                    {
                        device = currentContact.Devices[0];
                    }
                    else
                    {
                        device = new CDevice();
                        device.Guid = Guid.NewGuid().ToString().ToLower();
                        currentContact.Devices.Add(device);
                    }

                    // Number, password and PBX domain come from config; Cco is fixed at 3 on every
                    // save.
                    device.Number = config.PhoneNumber;
                    device.Pass = config.PhonePassword;
                    device.Cco = 3;
                    device.PbxDomain = config.PbxDomain;

                    // A hardware phone is bound to the sip link under Asterisk and to the tcp link
                    // otherwise; for a softphone PbxLinkGuid keeps its previous value.
                    if (!config.IsSoftPhone)
                    {
                        device.PbxLinkGuid = config.PbxType == EPbxType.Asterisk ? pbxLinkSoft.Guid : pbxLinkUA.Guid;
                    }

                    // A softphone gets sipnoconfig whatever the PBX type; a phone gets sip under
                    // Asterisk and tcp otherwise, matching the link chosen just above.
                    if (config.IsSoftPhone)
                    {
                        device.Protocole = EProtocol.sipnoconfig;
                    }
                    else
                    {
                        device.Protocole = config.PbxType == EPbxType.Asterisk ? EProtocol.sip : EProtocol.tcp;
                    }

                    device.MediaProtocole = EMediaProtocol.RTP;

                    if (config.IsSoftPhone)
                    {
                        device.Type = (int)EDeviceType.softphone;
                    }
                    else
                    {
                        device.Type = (int)EDeviceType.phone;
                    }

                    device.DomainGuid = domain.Guid;

                    device.Ip = config.Ip;

                    // A softphone gets a fresh CSipConfiguration on each save, so any SIP setting
                    // not written below falls back to the value of a new object.
                    if (config.IsSoftPhone)
                    {
                        device.SipConfiguration = new CSipConfiguration();
                        device.SipConfiguration.DtmfMethod = config.ModeDTMF;
                        device.SipConfiguration.ExpireInterval = 120;
                        device.SipConfiguration.IsMonitoredByServer = false;

                        // TLS selects SRTP media with TLS signalling; any other UseTLS value gives
                        // RTP media over UDP.
                        if (config.UseTLS == true)
                        {
                            device.SipConfiguration.MediaTransport = EMediaTransport.SRTP;
                            device.SipConfiguration.SipTransport = ESipTransport.TLS;

                            // The 5061 set here is kept, because the int.Parse of
                            // config.PortProxySip a few lines down is skipped for this value.
                            if (config.PortProxySip == Resources.StringTable.dIUvisJocY(814))
                            {
                                device.SipConfiguration.ProxyPort = 5061;
                            }
                        }
                        else
                        {
                            device.SipConfiguration.MediaTransport = EMediaTransport.RTP;
                            device.SipConfiguration.SipTransport = ESipTransport.UDP;
                        }

                        device.SipConfiguration.Password = config.UserPasswordSip;

                        device.SipConfiguration.Proxy = config.ProxySip;

                        // This condition is the exact negation of the TLS check above, so the port
                        // comes from config.PortProxySip in every case except TLS with that one
                        // string. int.Parse throws on a null or non-numeric string, which ends the
                        // save through the catch.
                        if (config.UseTLS != true || config.PortProxySip != Resources.StringTable.dIUvisJocY(814))
                        {
                            device.SipConfiguration.ProxyPort = int.Parse(config.PortProxySip);
                        }

                        device.SipConfiguration.Realm = config.Realm;

                        device.SipConfiguration.Stun = config.ServerSTUN;
                        device.SipConfiguration.Username = config.UserSip;

                        
                        // When video is enabled only h264 is offered; otherwise VideoCodec is set
                        // to null rather than to an empty array.
                        if (config.UseVideo == true)
                        {
                            List<EVideoCodec> videoCodecs = new List<EVideoCodec>();
                            videoCodecs.Add(EVideoCodec.h264);
                            device.SipConfiguration.VideoCodec = videoCodecs.ToArray();
                        }
                        else
                        {
                            device.SipConfiguration.VideoCodec = null;
                        }
                        
                        // Audio codecs keep list order, and G729 is inserted at index 0 when
                        // enabled. Example: UseG729 true gives g729, pcmu, pcma; false gives pcmu,
                        // pcma.
                        List<ECodec> audioCodecs = new List<ECodec>();
                        audioCodecs.Add(ECodec.pcmu);
                        audioCodecs.Add(ECodec.pcma);
                        if (config.UseG729 == true)
                        {
                            audioCodecs.Insert(0, ECodec.g729);
                        }
                        device.SipConfiguration.AudioCodec = audioCodecs.ToArray();
                        
                    }

                    CContactInfo contactNumber = new CContactInfo();
                    // The phone list is cleared and rebuilt with one work number, so any other
                    // numbers stored on the contact are dropped. The key is a fixed prefix
                    // followed by the directory GUID found above.
                    currentContact.Phones.Clear();

                    contactNumber.Key = Resources.StringTable.dIUvisJocY(826) + directoryGuid;
                    contactNumber.Label = Resources.StringTable.dIUvisJocY(842);
                    contactNumber.Type = EContactInfoType.workphone;
                    contactNumber.Value = config.PhoneNumber;

                    currentContact.Phones.Add(contactNumber);
                    // The saved result replaces currentContact so that its Guid is available when
                    // the contact was new; the parameters and authorizations below rely on that
                    // Guid.
                    CResult<CContact> saveContactResult = CContext.Controllers.Contacts.Save(currentContact, true);
                    saveContactResult.ThrowIfError();
                    currentContact = saveContactResult.Result;

                    // AD et OL
                    CDirectory[] directories = this.GetDirectoriesByDomain(domain.Guid);

                    if (directories == null)
                    {
                        throw new CTwsException(Resources.StringTable.dIUvisJocY(858));
                    }

                    // The two Asterisk directories are written only for Asterisk setups; for other
                    // PBX types both variables stay null and get no right below. Directories of
                    // those types left from an earlier setup are not removed here.
                    if (config.PbxType == EPbxType.Asterisk)
                    {
                        asteriskMysqlDirectory = directories.Where(x => x.ServerType == EDirectoryServerType.asterisk_mysql).FirstOrDefault();
                        if (asteriskMysqlDirectory == null)
                        {
                            asteriskMysqlDirectory = CTools.CopyObject<CDirectory, CDirectory>(CContext.Controllers.Contacts.GetDiretoryTemplate(EDirectoryServerType.asterisk_mysql));
                        }
                        asteriskMysqlDirectory.Type = EDirectoryType.uaconfgiuration;
                        asteriskMysqlDirectory.Host = config.PbxIp;
                        asteriskMysqlDirectory.DomainGuid = domain.Guid;
                        // Only the MySQL directory has its Picture field emptied. Fields is read
                        // without a null check on both found and template-built directories.
                        asteriskMysqlDirectory.Fields.Picture = string.Empty;
                        asteriskMysqlDirectory.Password = config.PbxDirectoryPassword;

                        CResult<CDirectory> ADCustomResult = SaveDirectory(asteriskMysqlDirectory);
                        ADCustomResult.ThrowIfError();
                        asteriskMysqlDirectory = ADCustomResult.Result;

                        asteriskSqliteDirectory = directories.Where(x => x.ServerType == EDirectoryServerType.asterisk_sqlite).FirstOrDefault();
                        if (asteriskSqliteDirectory == null)
                        {
                            asteriskSqliteDirectory = CTools.CopyObject<CDirectory, CDirectory>(CContext.Controllers.Contacts.GetDiretoryTemplate(EDirectoryServerType.asterisk_sqlite));
                        }
                        asteriskSqliteDirectory.Type = EDirectoryType.uaconfgiuration;
                        asteriskSqliteDirectory.Host = config.PbxIp;
                        asteriskSqliteDirectory.DomainGuid = domain.Guid;
                        asteriskSqliteDirectory.Password = config.PbxDirectoryPassword;

                        CResult<CDirectory> ADCustomResult_2 = SaveDirectory(asteriskSqliteDirectory);
                        ADCustomResult_2.ThrowIfError();
                        asteriskSqliteDirectory = ADCustomResult_2.Result;
                    }

                    // The Outlook cache directory is written for every PBX type and always set to
                    // the crm type.
                    outlookCacheDirectory = directories.Where(x => x.ServerType == EDirectoryServerType.outlook_cache).FirstOrDefault();
                    if (outlookCacheDirectory == null)
                    {
                        outlookCacheDirectory = CTools.CopyObject<CDirectory, CDirectory>(CContext.Controllers.Contacts.GetDiretoryTemplate(EDirectoryServerType.outlook_cache));
                    }
                    outlookCacheDirectory.Type = EDirectoryType.crm;
                    outlookCacheDirectory.DomainGuid = domain.Guid;

                    CResult<CDirectory> OLCustomResult = SaveDirectory(outlookCacheDirectory);
                    OLCustomResult.ThrowIfError();
                    outlookCacheDirectory = OLCustomResult.Result;

                    outlookLiveDirectory = directories.Where(x => x.ServerType == EDirectoryServerType.outlook_live).FirstOrDefault();
                    if (outlookLiveDirectory == null)
                    {
                        // The Outlook live directory has no template. Its name and server type are
                        // set here, and they are reapplied to an existing one as well.
                        outlookLiveDirectory = new CDirectory();
                    }

                    outlookLiveDirectory.Name = Resources.StringTable.dIUvisJocY(910);
                    outlookLiveDirectory.ServerType = EDirectoryServerType.outlook_live;
                    outlookLiveDirectory.Type = EDirectoryType.crm;
                    outlookLiveDirectory.DomainGuid = domain.Guid;

                    CResult<CDirectory> OLDivResult = SaveDirectory(outlookLiveDirectory);
                    OLDivResult.ThrowIfError();
                    outlookLiveDirectory = OLDivResult.Result;

                    // Install-wide values come first; the same IsActivateTracePdu value is written
                    // under two keys. The values after them are keyed to the saved contact's Guid.
                    CContext.Controllers.Parameters.SetValueForInstall<bool>(Resources.StringTable.dIUvisJocY(198), config.IsActivateTracePdu);
                    CContext.Controllers.Parameters.SetValueForInstall<bool>(Resources.StringTable.dIUvisJocY(146), config.IsActivateTracePdu);
                    CContext.Controllers.Parameters.SetValueForUser(Resources.StringTable.dIUvisJocY(246), currentContact.Guid, config.CommandRef);
                    CContext.Controllers.Parameters.SetValueForUser(Resources.StringTable.dIUvisJocY(270), currentContact.Guid, config.DayLeft);
                    CContext.Controllers.Parameters.SetValueForUser<bool>(Resources.StringTable.dIUvisJocY(288), currentContact.Guid, config.IsAutoSyncOutlook);
                    CContext.Controllers.Parameters.SetValueForUser<bool>(Resources.StringTable.dIUvisJocY(326), currentContact.Guid, config.IsManualSyncOutlook);
                    CContext.Controllers.Parameters.SetValueForUser(Resources.StringTable.dIUvisJocY(368), currentContact.Guid, config.LicenseId);
                    CContext.Controllers.Parameters.SetValueForUser(Resources.StringTable.dIUvisJocY(390), currentContact.Guid, config.SerialNumber);
                    CContext.Controllers.Parameters.SetValueForUser(Resources.StringTable.dIUvisJocY(418), currentContact.Guid, config.UtilisationType);
                    CContext.Controllers.Parameters.SetValueForUser<bool>(Resources.StringTable.dIUvisJocY(452), currentContact.Guid, config.IsAutoConnect);
                    // Two user values are always forced, one boolean to false and one to a fixed
                    // string; a third boolean is forced to false only for Xivo.
                    CContext.Controllers.Parameters.SetValueForUser<bool>(Resources.StringTable.dIUvisJocY(922), currentContact.Guid, false);
                    CContext.Controllers.Parameters.SetValueForUser(Resources.StringTable.dIUvisJocY(954), currentContact.Guid, Resources.StringTable.dIUvisJocY(980));
                    if (config.PbxType == EPbxType.Xivo)
                    {
                        CContext.Controllers.Parameters.SetValueForUser<bool>(Resources.StringTable.dIUvisJocY(992), currentContact.Guid, false);
                    }

                    List<CAuthorization> authorizations = new List<CAuthorization>();

                    // The user always gets the CAL application right; unlike the directory rights
                    // below, it leaves GuidWhatDomainGuid unset.
                    CAuthorization agendaAuth = new CAuthorization();
                    agendaAuth.GuidWhat = CTwsApplicationsGuids.CAL;
                    agendaAuth.GuidWhatType = EGuidType.application;
                    agendaAuth.GuidWho = currentContact.Guid;
                    agendaAuth.GuidWhoType = EGuidType.contact;
                    agendaAuth.GuidWhoDomainGuid = domain.Guid;
                    authorizations.Add(agendaAuth);

                    // Each directory variable that is non-null gets the same contact-to-directory
                    // right; the Asterisk ones stay null for other PBX types, so they add nothing
                    // then.
                    if (asteriskMysqlDirectory != null)
                    {
                        CAuthorization auth = new CAuthorization();
                        auth.GuidWhat = asteriskMysqlDirectory.Guid;
                        auth.GuidWhatType = EGuidType.directory;
                        auth.GuidWhatDomainGuid = domain.Guid;
                        auth.GuidWho = currentContact.Guid;
                        auth.GuidWhoType = EGuidType.contact;
                        auth.GuidWhoDomainGuid = domain.Guid;
                        authorizations.Add(auth);
                    }

                    if (asteriskSqliteDirectory != null)
                    {
                        CAuthorization auth = new CAuthorization();
                        auth.GuidWhat = asteriskSqliteDirectory.Guid;
                        auth.GuidWhatType = EGuidType.directory;
                        auth.GuidWhatDomainGuid = domain.Guid;
                        auth.GuidWho = currentContact.Guid;
                        auth.GuidWhoType = EGuidType.contact;
                        auth.GuidWhoDomainGuid = domain.Guid;
                        authorizations.Add(auth);
                    }

                    if (outlookCacheDirectory != null)
                    {
                        CAuthorization auth = new CAuthorization();
                        auth.GuidWhat = outlookCacheDirectory.Guid;
                        auth.GuidWhatType = EGuidType.directory;
                        auth.GuidWhatDomainGuid = domain.Guid;
                        auth.GuidWho = currentContact.Guid;
                        auth.GuidWhoType = EGuidType.contact;
                        auth.GuidWhoDomainGuid = domain.Guid;
                        authorizations.Add(auth);
                    }

                    if (outlookLiveDirectory != null)
                    {
                        CAuthorization auth = new CAuthorization();
                        auth.GuidWhat = outlookLiveDirectory.Guid;
                        auth.GuidWhatType = EGuidType.directory;
                        auth.GuidWhatDomainGuid = domain.Guid;
                        auth.GuidWho = currentContact.Guid;
                        auth.GuidWhoType = EGuidType.contact;
                        auth.GuidWhoDomainGuid = domain.Guid;
                        authorizations.Add(auth);
                    }

                    #region Ajoute droit sur annuaire consultcenter et web 

                    // The two XiVO phonebook directories are looked up across the whole table
                    // without a domain filter, one of type crm and one of type uaconfgiuration.
                    // Each one found is granted with the current domain as its domain.
                    string DirectoryXiVOPhoneForLookupGuid = CContext.Database.Queryable<CDirectory>().Where(a => (int)a.ServerType == (int)EDirectoryServerType.xivo_phonebook && (int)a.Type == (int)EDirectoryType.crm).Select(a => a.Guid).FirstOrDefault();
                    string DirectoryXiVOPhoneGuid = CContext.Database.Queryable<CDirectory>().Where(a => (int)a.ServerType == (int)EDirectoryServerType.xivo_phonebook && (int)a.Type == (int)EDirectoryType.uaconfgiuration).Select(a => a.Guid).FirstOrDefault();

                    if (DirectoryXiVOPhoneForLookupGuid != null)
                    {
                        CAuthorization auth = new CAuthorization();
                        auth.GuidWhat = DirectoryXiVOPhoneForLookupGuid;
                        auth.GuidWhatType = EGuidType.directory;
                        auth.GuidWhatDomainGuid = domain.Guid;
                        auth.GuidWho = currentContact.Guid;
                        auth.GuidWhoType = EGuidType.contact;
                        auth.GuidWhoDomainGuid = domain.Guid;
                        authorizations.Add(auth);
                    }

                    if (DirectoryXiVOPhoneGuid != null)
                    {
                        CAuthorization auth = new CAuthorization();
                        auth.GuidWhat = DirectoryXiVOPhoneGuid;
                        auth.GuidWhatType = EGuidType.directory;
                        auth.GuidWhatDomainGuid = domain.Guid;
                        auth.GuidWho = currentContact.Guid;
                        auth.GuidWhoType = EGuidType.contact;
                        auth.GuidWhoDomainGuid = domain.Guid;
                        authorizations.Add(auth);
                    }
                    #endregion

                    // All rights are added in one call after every object has been saved, because
                    // each right needs the saved GUIDs.
                    CContext.Controllers.Authorizations.AddAuthorizations(authorizations.ToArray(), true);
                }

                // The result is read back through GetConfigStandalone, so it shows what was stored
                // rather than echoing the incoming config.
                ret.Result = this.GetConfigStandalone();
            }
            catch (Exception ex)
            {
                // Any exception, including ThrowIfError failures, CTwsException from the null
                // lookups and int.Parse errors, is logged and its message returned; Result is not
                // assigned then.
                CLogger.Error(ex);
                ret.ErrorMessage = ex.Message;
            }
            return ret;
        }

        #endregion PUBLIC METHODS
    }

    #endregion CLASSES
}

#endregion NAMESPACE
