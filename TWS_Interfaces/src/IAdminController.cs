/*
 * Declares a WCF administration service contract; each method marked OperationContract becomes a
 * remote operation, and the interface holds no state and imposes no call order. Most entity kinds
 * follow one pattern: a getter returns an array filtered by a domain guid, a Save method takes the
 * whole object and returns CResult wrapping that type, and a Delete method takes an array of guids
 * and returns a plain CResult. The rest covers lookups by guid or short name, group membership,
 * starting and stopping services, and file writers that report an int.
 */
using System.Collections.Generic;
using System.ServiceModel;
using DorsaLix;
using RaldaNo;

namespace TWS_Interfaces
{
    [ServiceContract]
    public interface IAdminController
    {
        /// <summary>
        /// The guids are declared as an ICollection, but the data contract serializer sends them as
        /// a plain list, so proxies generated from metadata see a concrete collection type rather
        /// than the interface.
        /// </summary>
        [OperationContract]
        CMiniData[] GetMiniData(EGuidType type, ICollection<string> guids);

        [OperationContract]
        CMiniData[] GetMiniDataByDomain(EGuidType[] guidTypes, string guidDomain);

        /// <summary>
        /// Because this returns object, the serializer must know the runtime type of the returned
        /// value as a known type. A value of an undeclared type fails when the reply is serialized,
        /// not at compile time.
        /// </summary>
        [OperationContract]
        object GetDefaultObject(string typeName, string parameter, string guidDomain);

        [OperationContract]
        int InitDefaultData(ETwsVariant variant);

        [OperationContract]
        int InitAdminWebSvcIpAddrForCloud();

        /// <summary>
        /// All quick-setup values travel as separate primitive parameters rather than one data
        /// object, so adding a setting changes this operation's signature for every caller.
        /// </summary>
        [OperationContract]
        CQuickConfigResult RunQuickConfig(string companyName, string domainName, string pbxType, string pbxIpAddress, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix, string username, string encryptedPassword);

        /// <summary>
        /// The save path wraps the config in CResult, but GetConfigStandalone returns it bare, so
        /// only saving reports a result status.
        /// </summary>
        [OperationContract]
        CResult<CConfigStandalone> SaveConfigStandalone(CConfigStandalone config);

        [OperationContract]
        CConfigStandalone GetConfigStandalone();

        [OperationContract]
        string[] GetHiddenItems(string guidDomain);

        [OperationContract]
        CMiniData[] GetDeviceUse(string deviceNumber, string guidDomain);

        [OperationContract]
        CDevice GetDeviceByNumber(string deviceNumber, string guidDomain);

        /// <summary>
        /// WCF requires unique operation names within a contract, so this overload is published as
        /// GetDeviceByNumberAndParent. Generated clients call it by that name, and renaming it
        /// would break them.
        /// </summary>
        [OperationContract(Name = "GetDeviceByNumberAndParent")]
        CDevice GetDeviceByNumber(string deviceNumber, string guidDomain, EGuidType deviceParent);

        [OperationContract]
        CDevice[] GetDevicesByDomain(string guidDomain);

        [OperationContract]
        CResult<CDevice> SaveDevice(CDevice device);

        [OperationContract]
        CTwsService[] GetServicesStatus();

        [OperationContract]
        int StartService(string serviceName);

        [OperationContract]
        int StopService(string serviceName);

        /// <summary>
        /// This operation is request-reply despite returning void, so the caller blocks until
        /// completion and receives any fault the service raises.
        /// </summary>
        [OperationContract]
        void SetLocalAdminUser(string username, string domain, string password);

        [OperationContract]
        CResult<CAdminUser> CheckAdminUser(string username, string password);

        [OperationContract]
        CAdminUser[] GetAllAdminUsers();

        [OperationContract]
        CResult<CAdminUser> SaveAdminUser(CAdminUser adminUser);

        /// <summary>
        /// Each Delete operation takes a guid array and returns a single CResult for the whole
        /// batch, so the return type cannot show per-guid outcomes.
        /// </summary>
        [OperationContract]
        CResult DeleteAdminUsers(string[] guidsAdminUsers);

        [OperationContract]
        CCompany[] GetCompanies();

        [OperationContract]
        CResult<CCompany> SaveCompany(CCompany company);

        [OperationContract]
        CResult DeleteCompanies(string[] guidsCompanies);

        [OperationContract]
        CResult<CCompany> GetCompanyByGuid(string guidCompany);

        [OperationContract]
        CDomain[] GetDomainsByCompany(string guidCompany);

        [OperationContract]
        CResult<CDomain> SaveDomain(CDomain domain);

        /// <summary>
        /// This overload is published as SaveDomainWithDialingPlan for the same unique-name reason
        /// as GetDeviceByNumberAndParent. Its four dialing plan values match the ones
        /// RunQuickConfig takes.
        /// </summary>
        [OperationContract(Name = "SaveDomainWithDialingPlan")]
        CResult<CDomain> SaveDomain(CDomain domain, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix);

        [OperationContract]
        CResult DeleteDomains(string[] guidsDomains);

        [OperationContract]
        CGroup[] GetGroupsByDomain(string guidDomain);

        [OperationContract]
        CResult<CGroup> SaveGroup(CGroup group);

        [OperationContract]
        CResult DeleteGroups(string[] guidsGroups);

        /// <summary>
        /// A bound group is keyed by a guid together with an EGuidType, the same pairing that
        /// DeleteBoundGroups takes for removal.
        /// </summary>
        [OperationContract]
        CResult SaveBoundGroup(string guidWhat, EGuidType guidWhatType, string name, string guidDomain);

        [OperationContract]
        CResult DeleteBoundGroups(string[] guidsWhat, EGuidType guidWhatType);

        [OperationContract]
        string[] GetUsersGuidsByGroup(string guidGroup);

        [OperationContract]
        string[] GetGroupsGuidsByUser(string guidUser);

        /// <summary>
        /// Membership can be changed from either side: the methods taking many users act on one
        /// group, and the methods taking many groups act on one user. GetUsersGuidsByGroup and
        /// GetGroupsGuidsByUser read the same relation back.
        /// </summary>
        [OperationContract]
        CResult AddUsersToGroup(string[] guidsUsers, string guidGroup);

        [OperationContract]
        CResult AddUserToGroups(string guidUser, string[] guidsGroups);

        [OperationContract]
        CResult RemoveUsersFromGroup(string[] guidsUsers, string guidGroup);

        [OperationContract]
        CResult RemoveUserFromGroups(string guidUser, string[] guidsGroups);

        [OperationContract]
        CDirectory[] GetUserImportsByDomain(string guidDomain);

        [OperationContract]
        CDirectory[] GetDirectoriesByDomain(string guidDomain);

        [OperationContract]
        CDirectory GetDirectoryByGuid(string guidDirectory);

        [OperationContract]
        CResult<CDirectory> SaveDirectory(CDirectory directory);

        /// <summary>
        /// The source file is sent inline as a byte array, with its extension as a separate string.
        /// The whole file therefore travels in one message, and the binding's message size quota
        /// caps how large it can be.
        /// </summary>
        [OperationContract]
        CResult<CDirectory> SaveDirectoryWithSource(CDirectory directory, byte[] dataFile, string fileExtension);

        [OperationContract]
        CResult DeleteDirectories(string[] guidsDirectories);

        [OperationContract]
        CResult<bool> GetGoogleAppsFile(string guidDirectory, string domainGuid);

        [OperationContract]
        CApplication[] GetAllApplications();

        [OperationContract]
        CApplication GetApplicationByShortName(string applicationShortName);

        [OperationContract]
        CResult<CApplication> SaveApplication(CApplication application);

        [OperationContract]
        CResult DeleteApplications(string[] guidsApplications);

        [OperationContract]
        CBotsGroup GetBotsGroupByApplicationShortName(string applicationShortName, string guidDomain);

        [OperationContract]
        CResult<CBotsGroup> SaveBotsGroup(CBotsGroup botsGroup);

        [OperationContract]
        CResult DeleteBotsGroups(string[] guidsBotsGroups);

        [OperationContract]
        CPhoneQueue[] GetPhoneQueuesByDomain(string guidDomain);

        [OperationContract]
        CResult<CPhoneQueue> SavePhoneQueue(CPhoneQueue phoneQueue);

        [OperationContract]
        CResult DeletePhoneQueues(string[] guidsPhoneQueues);

        [OperationContract]
        CScript[] GetScriptsByDomain(string guidDomain);

        [OperationContract]
        CResult<CScript> SaveScript(CScript script);

        [OperationContract]
        CResult DeleteScripts(string[] guidsScripts);

        [OperationContract]
        CCollaborationServer[] GetCollaborationServersByDomain(string guidDomain);

        [OperationContract]
        CCollaborationServer GetCollaborationServerByGuid(string guidCollaborationServer);

        [OperationContract]
        CResult<CCollaborationServer> SaveCollaborationServer(CCollaborationServer collaborationServer);

        [OperationContract]
        CResult DeleteCollaborationServers(string[] guidsCollaborationServers);

        [OperationContract]
        CIntercomGroup[] GetIntercomGroupsByDomain(string guidDomain);

        [OperationContract]
        CResult<CIntercomGroup> SaveIntercomGroup(CIntercomGroup intercomGroup);

        [OperationContract]
        CResult DeleteIntercomGroups(string[] guidsIntercomGroups);

        [OperationContract]
        CMailServer[] GetMailServersByDomain(string guidDomain);

        [OperationContract]
        CResult<CMailServer> SaveMailServer(CMailServer mailServer);

        [OperationContract]
        CResult DeleteMailServers(string[] guidsMailServers);

        [OperationContract]
        CSmsProvider[] GetSmsProvidersByDomain(string guidDomain);

        [OperationContract]
        CResult<CSmsProvider> SaveSmsProvider(CSmsProvider smsProvider);

        [OperationContract]
        CResult DeleteSmsProviders(string[] guidsSmsProviders);

        [OperationContract]
        CPbxLink[] GetPbxLinksByDomain(string guidDomain);

        [OperationContract]
        CPbxLink[] GetPbxLinksByProtocol(string guidDomain, EProtocol protocol);

        [OperationContract]
        CResult<CPbxLink> SavePbxLink(CPbxLink pbxLink);

        [OperationContract]
        CResult DeletePbxLinks(string[] guidsPbxLinks);

        [OperationContract]
        CResult<string[]> GetUsernamesUsedPbxLink(string guidPbxLink);

        [OperationContract]
        CTelenorLink[] GetTelenorLinksByDomain(string guidDomain);

        [OperationContract]
        CResult<CTelenorLink> SaveTelenorLink(CTelenorLink telenorLink);

        [OperationContract]
        CResult DeleteTelenorLinks(string[] guidsTelenorLinks);

        [OperationContract]
        CCallbackGroup[] GetCallbackGroupsByDomain(string guidDomain);

        [OperationContract]
        CResult<CCallbackGroup> SaveCallbackGroup(CCallbackGroup callbackGroup);

        [OperationContract]
        CResult DeleteCallbackGroups(string[] guidsCallbackGroups);

        [OperationContract]
        CDirectoryServerA5000[] GetDirectoryServersA5000ByDomain(string guidDomain);

        [OperationContract]
        CResult<CDirectoryServerA5000> SaveDirectoryServerA5000(CDirectoryServerA5000 directoryServerA5000);

        [OperationContract]
        CResult DeleteDirectoryServersA5000(string[] guidsDirectoryServersA5000);

        [OperationContract]
        CDirectoryServerIntelligate[] GetDirectoryServersIntelligateByDomain(string guidDomain);

        [OperationContract]
        CResult<CDirectoryServerIntelligate> SaveDirectoryServerIntelligate(CDirectoryServerIntelligate directoryServerIntelligate);

        [OperationContract]
        CResult DeleteDirectoryServersIntelligate(string[] guidsDirectoryServersIntelligate);

        [OperationContract]
        CRccConnection[] GetRccConnectionsByDomain(string guidDomain);

        [OperationContract]
        CResult<CRccConnection> SaveRccConnection(CRccConnection rccConnection);

        [OperationContract]
        CResult DeleteRccConnections(string[] guidsRccConnections);

        [OperationContract]
        CEmailConfiguration GetEmailConfigurationByApplicationShortName(string applicationShortName, string guidDomain);

        [OperationContract]
        CResult<CEmailConfiguration> SaveEmailConfiguration(CEmailConfiguration emailConfiguration);

        [OperationContract]
        CResult DeleteEmailConfigurations(string[] guidsEmailConfigurations);

        /// <summary>
        /// These three writers take no parameters, so whatever they write can come only from state
        /// held by the service, not from caller input.
        /// </summary>
        [OperationContract]
        int WriteCallerIniFile();

        [OperationContract]
        int WriteCallerMacXmlFile();

        [OperationContract]
        int WriteAdminXmlFile();
    }
}
