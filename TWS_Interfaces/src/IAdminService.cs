using System.ServiceModel;
using System.ServiceModel.Web;
using DorsaLix;
using RaldaNo;
using System;

namespace TWS_Interfaces
{

	#region Service Contract

	/// <summary>
	/// Interface defining the API for working with admin Services remotely.
	/// </summary>
	[RequiredParametersBehavior]
	[ServiceContract(Namespace = "http://telvirex.fr")]
	public interface IAdminService
	{

		#region MiniData random access

		/// <summary>
		/// Method allowing to get data from a list of object guids.
		/// The list of guids has to be of the same type.
		/// </summary>
		/// <param name="type">The database object type the guids refer to</param>
		/// <param name="guids">The list of guids to get the data for</param>
		/// <returns>An array of CMiniData containing the requested data for each owned device</returns>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CMiniData[] TWS_GetMiniData(EGuidType type, string[] guids);

		/// <summary>
		/// Method allowing to get data of the given types in a domain
		/// </summary>
		/// <param name="guidTypes">The database object types to get the data for</param>
		/// <param name="guidDomain">Guid of the domain</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CMiniData[] TWS_GetMiniDataByDomain(EGuidType[] guidTypes, string guidDomain);

		/// <summary>
		/// Method allowing to get data from a device number in a domain
		/// </summary>
		/// <param name="deviceNumber">Device number to look for</param>
		/// <param name="guidDomain">Guid of the domain</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CMiniData[] TWS_GetDeviceUse(string deviceNumber, string guidDomain);

		#endregion

		#region Users administration

		#region Admin Users

		/// <summary>
		/// Method allowing to get all admin users
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CAdminUser[] TWS_GetAllAdminUsers();

		/// <summary>
		/// Method allowing to authenticate an admin user with its shortname and password.
		/// </summary>
		/// <param name="username">Admin user's username</param>
		/// <param name="password">Admin user's password</param>
		[OperationContract(IsInitiating = true)]
		[WebInvoke(Method = "GET")]
		CAdminUser TWS_CheckAdminUser(string username, string password);

		/// <summary>
		/// Method allowing to create or update an admin user.
		/// </summary>
		/// <remarks>Return null if the save or the update failed</remarks>
		/// <param name="adminUser">Admin user to save or update</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CAdminUser TWS_SaveAdminUser(CAdminUser adminUser);

		/// <summary>
		/// Method allowing to remove admin users.
		/// </summary>
		/// <param name="guidsAdminUsers">Array of guids of the admin users to remove</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_DeleteAdminUsers(string[] guidsAdminUsers);

		#endregion

		#region Applications

		/// <summary>
		/// Method allowing to get all official applications
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CApplication[] TWS_GetAllApplications();

        /// <summary>
        /// Method allowing to get all official client applications.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CApplication[] TWS_GetClientApplications();

        /// <summary>
        /// Method allowing to get an official application with its short name
        /// </summary>
        /// <param name="shortName">Name of the application to find</param>
        [OperationContract]
		[WebInvoke(Method = "GET")]
		CApplication TWS_GetApplicationByShortName(string shortName);

		/// <summary>
		/// Method allowing to create or update an official application
		/// </summary>
		/// <remarks>Return null if the save or the update failed</remarks>
		/// <param name="application">Official application to save or update</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CApplication TWS_SaveApplication(CApplication application);

		/// <summary>
		/// Method allowing to remove official applications.
		/// </summary>
		/// <param name="guidsApplications">Array of guids of the official applications to remove</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_DeleteApplications(string[] guidsApplications);

		#endregion

		#region Companies

		/// <summary>
		/// Method allowing to get all IPnote companies
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CCompany[] TWS_GetAllCompanies();

		/// <summary>
		/// Method allowing to create or update an IPnote company.
		/// </summary>
		/// <remarks>Return null if the save or the update failed</remarks>
		/// <param name="company">IPnote company to save or update</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CCompany TWS_SaveCompany(CCompany company);

		/// <summary>
		/// Method allowing to remove IPnote companies
		/// </summary>
		/// <param name="guidsCompanies">Array of guids of the IPnote companies to remove</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_DeleteCompanies(string[] guidsCompanies);

		/// <summary>
		/// Method allowing to get an IPnote company with its guid
		/// </summary>
		/// <param name="guidCompany">Guid of the searched IPnote company</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CCompany TWS_GetCompanyByGuid(string guidCompany);

		#endregion

		#region Domains

		/// <summary>
		/// Method allowing to get all domains of a company
		/// </summary>
		/// <param name="guidCompany">The guid of the company of the domains to find</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CDomain[] TWS_GetDomainsByCompany(string guidCompany);

		/// <summary>
		/// Method allowing to save a new domain afterwhile a company has been created.
		/// </summary>
		/// <remarks>Returns null if the save failed</remarks>
		/// <param name="domain">The new domain to save</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CDomain TWS_CreateDomain(CDomain domain, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix);

		/// <summary>
		/// Method allowing to create or update a domain.
		/// </summary>
		/// <remarks>Returns null if the save failed</remarks>
		/// <param name="domain">The domain to save</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CDomain TWS_SaveDomain(CDomain domain);

		/// <summary>
		/// Method allowing to remove domains from their guids
		/// </summary>
		/// <param name="guidsDomains">The guids of the domains to remove</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_DeleteDomains(string[] guidsDomains);

		#endregion

		#region Tokens

		/// <summary>
		/// Method allowing to get the token of a user with the user's guid
		/// </summary>
		/// <param name="guidUser">Guid of the user the token will be returned</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CToken TWS_GetTokenByUser(string guidUser);

		#endregion

		#region Contacts

		/// <summary>
		/// Method allowing to get the contact having the input deviceNumber
		/// </summary>
		/// <remarks>
		/// As said in the data dictionary, contacts and users share their device properties "CTelephone", "CMiniPhone", "CTelFax",
		/// "CTelMobilePerso" and "CTelMobilePro". We want to check a device number can't belong to two of them.
		/// </remarks>
		/// <param name="deviceNumber">Device number of the contact</param>
		/// <param name="guidDomain">Domain of the contact</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CContact TWS_GetUserByDeviceNumber(string deviceNumber, string guidDomain);

		#endregion

		#region Users

		/// <summary>
		/// Method allowing to get a user using it's username
		/// </summary>
		/// <param name="userName">Username of the searched user</param>
		/// <param name="guidDomain">Guid of the domain of the user</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CContact TWS_GetUserByUserName(string userName, string guidDomain);

		/// <summary>
		/// Method allowing to get all users of a domain
		/// </summary>
		/// <param name="guidDomain">Guid of the domain containing the users to find</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CContact[] TWS_GetUsersByDomain(string guidDomain);

		/// <summary>
		/// Method allowing to get all users of a domain which use pbxlink
		/// </summary>
		/// <param name="guidDomain">Guid of the domain containing the users to find</param>
		/// <param name="guidPbxLink">Guid of the pbx link used by the users</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CContact[] TWS_GetUsersByDomainAndPbxLink(string guidDomain, string guidPbxLink);

		/// <summary>
		/// Method allowing to count all users of a domain
		/// </summary>
		/// <remarks>Returns -1 if the count failed</remarks>
		/// <param name="guidDomain">Guid of the domain containing the users to count</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		int TWS_CountUsersByDomain(string guidDomain);

		/// <summary>
		/// Method allowing to create or update a user.
		/// </summary>
		/// <remarks>Return null if the save or the update failed</remarks>
		/// <param name="user">User to save or update</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CContact TWS_SaveUser(CContact user);

		/// <summary>
		/// Method allowing to create or update a contact.
		/// </summary>
		/// <remarks>Return null if the save or the update failed</remarks>
		/// <param name="contact">Contact to save or update</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CContact TWS_SaveContact(CContact contact);
        
		/// <summary>
		/// Method allowing to remove users from their guids
		/// </summary>
		/// <param name="guidsUsers">The guids of the users to remove</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_DeleteUsers(string[] guidsUsers);

		/// <summary>
		/// Acts on every disabled user of the domain given by guidDomain, not on a list of guids.
		/// It is declared as an HTTP GET, so over the web binding the domain guid is sent in the
		/// query string.
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		int TWS_DeleteDisabledUsers(string guidDomain);

		/// <summary>
		/// Acts on the users of a whole domain in one call and is declared as an HTTP GET, so the
		/// domain guid is sent in the query string. The int it returns is the only result the
		/// caller gets.
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		int TWS_DisableUsers(string guidDomain);

		/// <summary>
		/// Counterpart of TWS_DisableUsers, also applied to a whole domain and declared as an HTTP
		/// GET. Callers that toggle a domain's users should call the two in a matching order.
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		int TWS_EnableUsers(string guidDomain);

		#endregion

		#region Groups

		/// <summary>
		/// Method allowing to get all groups of a domain.
		/// </summary>
		/// <param name="guidDomain">Domain of the groups to find</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CGroup[] TWS_GetGroupsByDomain(string guidDomain);

		/// <summary>
		/// Method allowing to create or update a group.
		/// </summary>
		/// <remarks>Return NULL if the save or the update failed.</remarks>
		/// <param name="group">Group to save or update</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CGroup TWS_SaveGroup(CGroup group);

		/// <summary>
		/// Method allowing to remove groups from their guids.
		/// </summary>
		/// <param name="guidsGroups">The guids of the groups to remove</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_DeleteGroups(string[] guidsGroups);

		/// <summary>
		/// Method allowing to get the guids of all users of a group.
		/// </summary>
		/// <param name="guidGroup">Guid of the group to which the users belong.</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		string[] TWS_GetUsersGuidsByGroup(string guidGroup);

		/// <summary>
		/// Method allowing to get all groups of a user.
		/// </summary>
		/// <param name="guidUser">Guid of the user to who the groups belong.</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		string[] TWS_GetGroupsGuidsByUser(string guidUser);

		/// <summary>
		/// Method to add some users to a group.
		/// </summary>
		/// <param name="guidsUsers">Guids of the users to add</param>
		/// <param name="guidGroup">Guid of the group</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_AddUsersToGroup(string[] guidsUsers, string guidGroup);

		/// <summary>
		/// Method to add a user to some groups.
		/// </summary>
		/// <param name="guidUser">Guid of the user to add</param>
		/// <param name="guidsGroups">Groups of the user to add</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_AddUserToGroups(string guidUser, string[] guidsGroups);

		/// <summary>
		/// Method to remove some users from a group.
		/// </summary>
		/// <param name="guidsUsers">Guids of the users to remove</param>
		/// <param name="guidGroup">Guid of the group</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_RemoveUsersFromGroup(string[] guidsUsers, string guidGroup);

		/// <summary>
		/// Method to remove a user from some groups.
		/// </summary>
		/// <param name="guidUser">Guid of the user to remove</param>
		/// <param name="guidsGroups">Groups to remove the user from</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_RemoveUserFromGroups(string guidUser, string[] guidsGroups);

		#endregion

		#region User Imports

		/// <summary>
		/// Method allowing to get all directories (equivalent to users import for IPpilot) of a domain.
		/// </summary>
		/// <param name="guidDomain">Domain of the directories to find</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CDirectory[] TWS_GetUserImportsByDomain(string guidDomain);

		#endregion

        #region Directories

        /// <summary>
        /// Method allowing to get all directories of a domain for the control panel.
        /// </summary>
        /// <param name="guidDomain">Domain of the directories to find</param>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CDirectory[] TWS_GetDirectoriesByDomain(string guidDomain);

        /// <summary>
        /// Method allowing to get a directory
        /// </summary>
        /// <param name="guidDirectory">The guid of the directory to find</param>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CDirectory TWS_GetDirectoryByGuid(string guidDirectory);

        /// <summary>
        /// Method allowing to create or update a directory.
        /// </summary>
        /// <remarks>Return null if the save or the update failed</remarks>
        /// <param name="directory">Directory to save or update</param>
        [OperationContract]
		[WebInvoke(Method = "POST")]
		CDirectory TWS_SaveDirectory(CDirectory directory);

		/// <summary>
		/// Method allowing to create or update a directory with its configuration file initialization.
		/// </summary>
		/// <remarks>Return null if the save or the update failed</remarks>
		/// <param name="directory">Directory to save or update</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CDirectory TWS_SaveDirectoryWithSource(CDirectory directory, byte[] dataFile, string fileExtension);

		/// <summary>
		/// Method allowing to remove directories from their guids
		/// </summary>
		/// <param name="guidsDirectories">The guids of the directories to remove</param>
		[OperationContract]
        [WebInvoke(Method = "POST")]
        int TWS_DeleteDirectories(string[] guidsDirectories);

		/// <summary>
		/// Method allowing to init and get a Google Apps file from an import directory
		/// </summary>
		/// <param name="guidDirectory">The guid of the directory to load</param>
		/// <param name="domainGuid">The guid domain of the directory to load</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CResult<bool> TWS_GetGoogleAppsFile(string guidDirectory, string domainGuid);

		#endregion

		#region Authorizations

		/// <summary>
		/// Method allowing to get a MiniData array for an EGuidType 
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CMiniData[] TWS_GetAuthorizedMiniDataBySomething(EGuidType guidWhatType, string guidWhat, EGuidType[] guidWhoTypes, string guidDomain);

		/// <summary>
		/// Method to add authorizations
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_AddAuthorizations(CAuthorization[] authorizations);

		/// <summary>
		/// Method to remove some authorizations
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_RemoveAuthorizations(string[] guidsWho, string guidWhat, EGuidType guidWhatType);

		/// <summary>
		/// Method to delete some authorization
		/// </summary>
		/// <param name="guidsAuthorizations">the guid of the authorizations to be deleted</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_DeleteAuthorizations(string[] guidsAuthorizations);

		#endregion

		#region PbxLinks

		/// <summary>
		/// Method allowing to get all PbxLinks of a domain
		/// </summary>
		/// <param name="guidDomain">Domain of the PbxLinks to find</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CPbxLink[] TWS_GetPbxLinksByDomain(string guidDomain);

		/// <summary>
		/// Method allowing to get all PbxLinks of a domain using a protocol
		/// </summary>
		/// <param name="guidDomain">Domain of the PbxLinks to find</param>
		/// <param name="protocol">Protocol of the PbxLinks to find</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CPbxLink[] TWS_GetPbxLinksByProtocol(string guidDomain, EProtocol protocol);

		/// <summary>
		/// Method allowing to create or update a pbxlink.
		/// </summary>
		/// <remarks>Return NULL if the save or the update failed.</remarks>
		/// <param name="pbxLink">PbxLink to save or update</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CPbxLink TWS_SavePbxLink(CPbxLink pbxLink);

		/// <summary>
		/// Method allowing to remove pbxLinks from their guids
		/// </summary>
		/// <param name="guidsPbxLinks">The guids of the PbxLinks to remove</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_DeletePbxLinks(string[] guidsPbxLinks);

		/// <summary>
		/// Method allowing to get all PbxLink's property usernames used in the contacts and users of a domain
		/// </summary>
		/// <param name="guidPbxLink">Guid of the pbx link to find</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		string[] TWS_GetUsernamesUsedPbxLink(string guidPbxLink);

		#endregion

		#region DialingPlans

		/// <summary>
		/// Method to get a dialing plan by its domain
		/// </summary>
		/// <remarks>Return null if any dialing plan were found</remarks>
		/// <param name="guidDomain">Guid of the domain</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CDialingPlan TWS_GetDialingPlanByDomain(string guidDomain);

		/// <summary>
		/// Method allowing to get a dialing plan by its guid and domain
		/// </summary>
		/// <param name="guidDomain">Guid of the domain containing the dialing plan</param>
		/// <param name="guid">Guid of the dialing plan to get</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CDialingPlan TWS_GetDialingPlan(string guidDomain, string guid);

		/// <summary>
		/// Method allowing to get all dialingPlans of a domain
		/// </summary>
		/// <param name="guidDomain">Domain of the dialingPlans to find</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CDialingPlan[] TWS_GetDialingPlansByDomain(string guidDomain);

		/// <summary>
		/// Method allowing to create or update a dialing plan.
		/// </summary>
		/// <remarks>Return NULL if the save or the update failed.</remarks>
		/// <param name="dialingPlan">Dialing plan to save or update</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CDialingPlan TWS_SaveDialingPlan(CDialingPlan dialingPlan);

		/// <summary>
		/// Method allowing to remove dialing plans from their guids
		/// </summary>
		/// <param name="guidsDialingPlans">The guids of the dialing plans to remove</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_DeleteDialingPlans(string[] guidsDialingPlans);

		/// <summary>
		/// Method allowing to import some dialing plan rules in the technical database
		/// </summary>
		/// <param name="guidDomain">Guid of the domain of the dialingPlans rules</param>
		/// <param name="type">Type of the dialing plan rules import</param>
		/// <param name="content">Content of the dialing plan rules file to import</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_ImportDialingPlanRules(string guidDomain, EDialingPlanRuleType type, string content);

		/// <summary>
		/// Method allowing to normalize a number with a dialing plan
		/// </summary>
		/// <param name="guidDomain">Guid of a domain containing the dialing plan</param>
		/// <param name="guidDialingPlan">Guid of the dialing plan to use or null if no specific adress book has been used to get the number</param>
		/// <param name="number">Number to normalize</param>
		/// <param name="type">Type of the number</param>
		/// <param name="direction">Direction of the call</param>
		/// <param name="useCache">True to use the devices lists</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		string TWS_NormalizeNumberByDialingPlan(string guidDomain, string guidDialingPlan, string number, EDialingPlanRuleType type,
			EDialingPlanRuleDirection direction, bool useCache = true);

		/// <summary>
		/// Exports a file of ipbx rules of type matching arguments
		/// </summary>
		/// <param name="guidDomain">guid of domain containing the rules</param>
		/// <param name="type">Type of the rules (RaldaNo.EDialingPlanRuleType.ITYPE_PREFIXES or RaldaNo.EDialingPlanRuleType.ITYPE_REPLACEMENT) </param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_ExportDialingPlanRules(string guidDomain, EDialingPlanRuleType type);

		#endregion

		#region BotsGroups

		/// <summary>
		/// Method to get a bots group of a domain by its application
		/// </summary>
		/// <param name="applicationShortName">Name of the application</param>
		/// <param name="guidDomain">The guid of the domain containing the bots group</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CBotsGroup TWS_GetBotsGroupByApplicationShortName(string applicationShortName, string guidDomain);

		/// <summary>
		/// Method allowing to create or update a botsGroup.
		/// </summary>
		/// <remarks>Return NULL if the save or the update failed.</remarks>
		/// <param name="botsGroup">BotsGroup to save or update</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CBotsGroup TWS_SaveBotsGroup(CBotsGroup botsGroup);

		/// <summary>
		/// Method allowing to remove botsGroups from their guids
		/// </summary>
		/// <param name="guidsBotsGroups">The guids of the BotsGroups to remove</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_DeleteBotsGroups(string[] guidsBotsGroups);

		#endregion

		#region Callback Groups

		/// <summary>
		/// Method allowing to get all callback groups of a domain
		/// </summary>
		/// <param name="guidDomain">Domain of the callback groups to find</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CCallbackGroup[] TWS_GetCallbackGroupsByDomain(string guidDomain);

		/// <summary>
		/// Method allowing to create or update a callbackGroup.
		/// </summary>
		/// <remarks>Return NULL if the save or the update failed.</remarks>
		/// <param name="callbackGroup">CallbackGroup to save or update</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CCallbackGroup TWS_SaveCallbackGroup(CCallbackGroup callbackGroup);
        
		/// <summary>
		/// Method allowing to remove callbackGroups from their guids
		/// </summary>
		/// <param name="guidsCallbackGroups">The guids of the CallbackGroups to remove</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_DeleteCallbackGroups(string[] guidsCallbackGroups);

		#endregion

        #region Collaboration Servers

        /// <summary>
        /// Method allowing to get all collaboration servers of a domain.
        /// </summary>
        /// <param name="guidDomain">Domain of the collaboration servers to find</param>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CCollaborationServer[] TWS_GetCollaborationServersByDomain(string guidDomain);

		/// <summary>
		/// Method allowing to get a collaboration server
		/// </summary>
		/// <param name="guidCollaborationServer">The guid of the collaboration server to find</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CCollaborationServer TWS_GetCollaborationServerByGuid(string guidCollaborationServer);

		/// <summary>
		/// Method allowing to create or update a collaboration server.
		/// </summary>
		/// <remarks>Return null if the save or the update failed</remarks>
		/// <param name="collaborationServer">Collaboration server to save or update</param>
		[OperationContract]
        [WebInvoke(Method = "POST")]
        CCollaborationServer TWS_SaveCollaborationServer(CCollaborationServer collaborationServer);

        /// <summary>
        /// Method allowing to remove collaboration servers from their guids
        /// </summary>
        /// <param name="guidsCollaborationServers">The guids of the collaboration servers to remove</param>
        [OperationContract]
        [WebInvoke(Method = "POST")]
        int TWS_DeleteCollaborationServers(string[] guidsCollaborationServers);

		#endregion

		#region Intercom Groups

		/// <summary>
		/// Method allowing to get all intercom groups of a domain.
		/// </summary>
		/// <param name="guidDomain">Domain of the intercom groups to find</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CIntercomGroup[] TWS_GetIntercomGroupsByDomain(string guidDomain);

		/// <summary>
		/// Method allowing to create or update a intercomGroup.
		/// </summary>
		/// <remarks>Return NULL if the save or the update failed.</remarks>
		/// <param name="intercomGroup">IntercomGroup to save or update</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CIntercomGroup TWS_SaveIntercomGroup(CIntercomGroup intercomGroup);

		/// <summary>
		/// Method allowing to remove intercomGroups from their guids
		/// </summary>
		/// <param name="guidsIntercomGroups">The guids of the IntercomGroups to remove</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_DeleteIntercomGroups(string[] guidsIntercomGroups);

		#endregion

		#region Mail Servers

		/// <summary>
		/// Method to get all mail servers of a domain
		/// </summary>
		/// <param name="guidDomain">The guid of the domain containing the mail servers</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CMailServer[] TWS_GetMailServersByDomain(string guidDomain);

		/// <summary>
		/// Method allowing to create or update a mail server.
		/// </summary>
		/// <remarks>Return NULL if the save or the update failed.</remarks>
		/// <param name="mailServer">Mail server to save or update</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CMailServer TWS_SaveMailServer(CMailServer mailServer);

		/// <summary>
		/// Method allowing to remove mail servers from their guids
		/// </summary>
		/// <param name="guidsMailServers">The guids of the mail servers to remove</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_DeleteMailServers(string[] guidsMailServers);

		#endregion

        #region Phone queues

        /// <summary>
        /// Method allowing to get all phone queues of a domain
        /// </summary>
        /// <param name="guidDomain">Domain of the phone queues to find</param>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CPhoneQueue[] TWS_GetPhoneQueuesByDomain(string guidDomain);

		/// <summary>
		/// Method allowing to create or update a phone queue.
		/// </summary>
		/// <remarks>Return NULL if the save or the update failed.</remarks>
		/// <param name="phoneQueue">Phone queue to save or update</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CPhoneQueue TWS_SavePhoneQueue(CPhoneQueue phoneQueue);

        /// <summary>
        /// Method allowing to remove phone queues from their guids
        /// </summary>
        /// <param name="guidsPhoneQueues">The guids of the phone queues to remove</param>
        [OperationContract]
        [WebInvoke(Method = "POST")]
        int TWS_DeletePhoneQueues(string[] guidsPhoneQueues);

		#endregion

		#region Scripts

		/// <summary>
		/// Method allowing to get all Scripts of a domain
		/// </summary>
		/// <param name="guidDomain">Domain of the Scripts to find</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CScript[] TWS_GetScriptsByDomain(string guidDomain);

		/// <summary>
		/// Method allowing to create or update a Script.
		/// </summary>
		/// <remarks>Return NULL if the save or the update failed.</remarks>
		/// <param name="script">Script to save or update</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CScript TWS_SaveScript(CScript script);

		/// <summary>
		/// Method allowing to remove Scripts from their guids
		/// </summary>
		/// <param name="guidsScripts">The guids of the Scripts to remove</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_DeleteScripts(string[] guidsScripts);

		#endregion

		#region Sms providers

		/// <summary>
		/// Method to get all sms providers of a domain
		/// </summary>
		/// <param name="guidDomain">The guid of the domain containing the sms providers</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CSmsProvider[] TWS_GetSmsProvidersByDomain(string guidDomain);

		/// <summary>
		/// Method allowing to create or update a sms provider.
		/// </summary>
		/// <remarks>Return NULL if the save or the update failed.</remarks>
		/// <param name="smsProvider">Sms provider to save or update</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CSmsProvider TWS_SaveSmsProvider(CSmsProvider smsProvider);

		/// <summary>
		/// Method allowing to remove sms providers from their guids
		/// </summary>
		/// <param name="guidsSmsProviders">The guids of the sms providers to remove</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_DeleteSmsProviders(string[] guidsSmsProviders);

		#endregion

		#region Telenor links

		/// <summary>
		/// Method allowing to get all telenor links of a domain
		/// </summary>
		/// <param name="guidDomain">Domain of the telenor links to find</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CTelenorLink[] TWS_GetTelenorLinksByDomain(string guidDomain);

		/// <summary>
		/// Method allowing to create or update a telenor link.
		/// </summary>
		/// <remarks>Return NULL if the save or the update failed.</remarks>
		/// <param name="telenorLink">Telenor link to save or update</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CTelenorLink TWS_SaveTelenorLink(CTelenorLink telenorLink);

		/// <summary>
		/// Method allowing to remove telenor links from their guids
		/// </summary>
		/// <param name="guidsTelenorLinks">The guids of the telenor links to remove</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_DeleteTelenorLinks(string[] guidsTelenorLinks);

		#endregion

		#region Directory servers a5000

		/// <summary>
		/// Method allowing to get all directory servers a5000 of a domain
		/// </summary>
		/// <param name="guidDomain">Domain of the directory servers a5000 to find</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CDirectoryServerA5000[] TWS_GetDirectoryServersA5000ByDomain(string guidDomain);

		/// <summary>
		/// Method allowing to create or update a directory server a5000.
		/// </summary>
		/// <remarks>Return NULL if the save or the update failed.</remarks>
		/// <param name="directoryServerA5000">Directory server a5000 to save or update</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CDirectoryServerA5000 TWS_SaveDirectoryServerA5000(CDirectoryServerA5000 directoryServerA5000);

		/// <summary>
		/// Method allowing to remove directory servers a5000 from their guids
		/// </summary>
		/// <param name="guidsDirectoryServersA5000">The guids of the directory servers a5000 to remove</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_DeleteDirectoryServersA5000(string[] guidsDirectoryServersA5000);

		#endregion

		#region Directory servers Intelligate

		/// <summary>
		/// Method allowing to get all directory servers Intelligate of a domain
		/// </summary>
		/// <param name="guidDomain">Domain of the directory servers Intelligate to find</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CDirectoryServerIntelligate[] TWS_GetDirectoryServersIntelligateByDomain(string guidDomain);

		/// <summary>
		/// Method allowing to create or update a directory server Intelligate.
		/// </summary>
		/// <remarks>Return NULL if the save or the update failed.</remarks>
		/// <param name="directoryServerIntelligate">Directory server Intelligate to save or update</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CDirectoryServerIntelligate TWS_SaveDirectoryServerIntelligate(CDirectoryServerIntelligate directoryServerIntelligate);

		/// <summary>
		/// Method allowing to remove directory servers Intelligate from their guids
		/// </summary>
		/// <param name="guidsDirectoryServersIntelligate">The guids of the directory servers Intelligate to remove</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_DeleteDirectoryServersIntelligate(string[] guidsDirectoryServersIntelligate);

		#endregion

		#region RCC connections

		/// <summary>
		/// Method allowing to get all rcc connections of a domain
		/// </summary>
		/// <param name="guidDomain">Domain of the rcc connections to find</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CRccConnection[] TWS_GetRccConnectionsByDomain(string guidDomain);

		/// <summary>
		/// Method allowing to create or update a rcc connection.
		/// </summary>
		/// <remarks>Return NULL if the save or the update failed.</remarks>
		/// <param name="rccConnection">Rcc connection to save or update</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CRccConnection TWS_SaveRccConnection(CRccConnection rccConnection);

		/// <summary>
		/// Method allowing to remove unused rcc connections from their guids
		/// </summary>
		/// <param name="guidsRccConnections">The guids of the rcc connections to remove</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_DeleteRccConnections(string[] guidsRccConnections);

		#endregion

		#region Email configurations

		/// <summary>
		/// Method allowing to get the email configuration of an application for a domain with its application short name
		/// </summary>
		/// <param name="applicationShortName">shortName of the application</param>
		/// <param name="guidDomain">Guid of the domain of the email configurations</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CEmailConfiguration TWS_GetEmailConfigurationByApplicationShortName(string applicationShortName, string guidDomain);

		/// <summary>
		/// Method allowing to create or update a emailConfiguration.
		/// </summary>
		/// <remarks>Return NULL if the save or the update failed.</remarks>
		/// <param name="emailConfiguration">Email configuration to save or update</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CEmailConfiguration TWS_SaveEmailConfiguration(CEmailConfiguration emailConfiguration);

		/// <summary>
		/// Method allowing to remove emailConfigurations from their guids
		/// </summary>
		/// <param name="guidsEmailConfigurations">The guids of the EmailConfigurations to remove</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		int TWS_DeleteEmailConfigurations(string[] guidsEmailConfigurations);

		#endregion

		#region Parameters

		/// <summary>
		/// Method allowing to get the default value of a parameter given its internale name
		/// </summary>
		/// <param name="parameterName">Internal name of the paraemeter of which to get the default value</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		string TWS_GetParameterDefaultValue(string parameterName);

		/// <summary>
		/// Method allowing to get the parameters of an application.
		/// </summary>
		/// <param name="applicationShortName">Short name of the application</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CParameter[] TWS_GetParametersByApplication(string applicationShortName);

		/// <summary>
		/// Method allowing to edit the default value of a parameter.
		/// </summary>
		/// <remarks>Returns null if the save fails</remarks>
		/// <param name="parameter">Parameter to save</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CParameter TWS_SaveParameter(CParameter parameter);

        #endregion

        #region Targeted Parameters

        /// <summary>
        /// Method allowing to get the targeted parameters of a parameter.
        /// </summary>
        /// <param name="guidParameter">Guid of the parameter</param>
        /// <param name="guidDomain">Guid of the domain of the targeted parameters</param>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CTargetedParameter[] TWS_GetTargetedParametersByParameter(string guidParameter, string guidDomain);

        /// <summary>
        /// Method allowing to save a targeted parameter..
        /// </summary>
        /// <remarks>Returns null if the save fails</remarks>
        /// <param name="targetedParameter">Targeted parameter to save</param>
        [OperationContract]
        [WebInvoke(Method = "POST")]
        CTargetedParameter TWS_SaveTargetedParameter(CTargetedParameter targetedParameter);

        /// <summary>
        /// Method allowing to delete targeted parameters from their guids
        /// </summary>
        /// <param name="guidsTargetedParameters">The guids of the TargetedParameters to remove</param>
        [OperationContract]
        [WebInvoke(Method = "POST")]
        int TWS_DeleteTargetedParameters(string[] guidsTargetedParameters);

        /// <summary>
        /// Method allowing to set the value of a parameter for a group of contacts
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST")]
        CResult TWS_SetParameterValueForParametersGroup(string guidGroup, CMiniParameter miniParameter);

        /// <summary>
        /// Method allowing to set the values of some parameters for a group of contacts
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST")]
        CResult TWS_SetParametersValuesForGroup(string guidGroup, CMiniParameter[] miniParameters);

        #endregion

        #region Services

        /// <summary>
        /// Method allowing to check and get the status of all windows services related to the current set of IP!pilot desktop.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CTwsService[] TWS_GetServicesStatus();

		/// <summary>
		/// Method allowing to start a windows service
		/// </summary>
		/// <param name="serviceName">Name of the service to start</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		int TWS_StartService(string serviceName);

		/// <summary>
		/// Method allowing to stop a windows service
		/// </summary>
		/// <param name="serviceName">Name of the service to stop</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		int TWS_StopService(string serviceName);

		#endregion

		#region Login

		/// <summary>
		/// Method allowing to set the TWS windows user allowed to access specific functionnalities like restarting a server
		/// </summary>
		/// <param name="username">The name of the user to declare</param>
		/// <param name="domain">The domain of the user to allow</param>
		/// <param name="password">The password of the windows user (will not be stored, only used for check check)</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		void TWS_SetLocalAdminUser(string username, string domain, string password);

		#endregion

		#region Remoting


		/// <summary>
		/// Test for server remoting communication
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		int TWS_RemotingTest();

		#endregion

		#region Licence

		/// <summary>
		/// Method allowing to get the status of the licences.
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CLicenceInfos[] TWS_GetLicencesStatus();

		/// <summary>
		/// Method allowing to read the serial number of the server's dongle
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		string TWS_GetDongleIdent();

		/// <summary>
        /// Method allowing to save the licence file after its UI upload.
        /// </summary>
        /// <param name="content">Content of the licence file</param>
        [OperationContract]
		[WebInvoke(Method = "GET")]
		int TWS_SaveLicenceFile(string content);

		#endregion

		#region Session

		/// <summary>
		/// Method allowing to check that the session of the user is still active and extends it.
		/// </summary>
		/// <remarks>If the session has expired, a SessionExpired exception is sent to the client side</remarks>
		[OperationContract, WebInvoke(Method = "GET")]
		int TWS_KeepSessionAlive();

		#endregion

		#region Init

		/// <summary>
		/// Method to retrieve the default version of an object
		/// </summary>
		/// <param name="typeName">The name of the object type to retrieve</param>
		/// <param name="parameter">the parameter to retrieve</param>
		/// <param name="guidDomain">The guid of the domain of the object</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		object TWS_GetDefaultObject(string typeName, string parameter, string guidDomain);

		/// <summary>
		/// Method to initialize the data contained in the database at first launch.
		/// </summary>
		/// <param name="variant">The variant of the product to initialize</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		int TWS_InitDefaultData(ETwsVariant variant);

        #endregion

        #region Server Data

        /// <summary>
        /// Method allowing to get the current configarion path of the server.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        string TWS_GetConfigPath();

        /// <summary>
        /// Method allowing to get the current version of the webservice dll.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        string TWS_GetVersion();


		#endregion

		#region User Management

		/// <summary>
		/// Method for allowing the user management configuration
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		string TWS_GetAdminMenu();

		#endregion

		#region Quick Config

		/// <summary>
		/// Method allowing to run an express configuration
		/// </summary>
		/// <param name="companyName">Name of the company to create</param>
		/// <param name="domainName">Name of the domain to create</param>
		/// <param name="pbxType">Type of the pbx</param>
		/// <param name="pbxIpAddress">Ip address of the Pbx</param>
		/// <param name="username">Username of the pabx</param>
		/// <param name="encryptedPassword">Encrypted password of the pabx</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CQuickConfigResult TWS_RunQuickConfig(string companyName, string domainName, string pbxType, string pbxIpAddress,
			int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix,
			string username, string encryptedPassword);

		#endregion

		#region Hidden Items

		/// <summary>
		/// Method allowing to get the hidden items of a domain.
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		string[] TWS_GetHiddenItems(string guidDomain);

		#endregion

		#region Device

		/// <summary>
		/// Method for retrieve all devices of a domain
		/// </summary>
		/// <param name="guidDomain">the domain of the devices</param>
		[OperationContract]
		[WebInvoke(Method = "GET")]
		CDevice[] TWS_GetDevicesByDomain(string guidDomain);

		/// <summary>
		/// Method for saving or updating a device
		/// </summary>
		/// <param name="device">the device to save or update</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CResult<CDevice> TWS_SaveDevice(CDevice device);

		/// <summary>
        /// Method allowing to generate a licences report in an excel file.
        /// </summary>
        [OperationContract]
		[WebInvoke(Method = "GET")]
		string TWS_GenerateLicencesReport();

        #endregion

        /// <summary>
        /// Method to retrieve mini data about guids that someone is authorized to handle.
        /// </summary>
        /// <param name="guidWhoType">The type of the person</param>
        /// <param name="guidWho">the guid of the person</param>
        /// <param name="guidWhatTypes">the types of the things</param>
        /// <param name="guidDomain">the guid domain of the things</param>
        [OperationContract]
        [WebInvoke(Method = "POST")]
        CMiniData[] TWS_GetAuthorizedMiniDataBySomeone(EGuidType guidWhoType, string guidWho, EGuidType[] guidWhatTypes, string guidDomain);

        #region User profil

        /// <summary>
        /// Returns the list of users of a domain or check and return the user corresponding to the input userGuid. If the page parameter is -1, the count of users of the requested domain is returned.
        /// </summary>
        /// <param name="domainGuid">Guid of the user's domain</param>
        /// <param name="page">Page number of returned users</param>
        /// <param name="count">Number of users to return</param>
        /// <param name="sortBy">Field used to sort</param>
        /// <param name="sortDirection">Direction to sort asc or desc</param>
        /// <param name="search">String used for search</param>
        [OperationContract]
        [WebInvoke(Method = "POST")]
        CSearchResult TWS_GetUsers(string domainGuid, int page, int count, string sortBy, string sortDirection, string search);

        /// <summary>
        /// Returns the list of users of a domain which use a pbxlink or check and return the user corresponding to the input userGuid. If the page parameter is -1, the count of users of the requested domain is returned.
        /// </summary>
        /// <param name="domainGuid">Guid of the user's domain</param>
        /// <param name="pbxLinkGuid">Guid of the pbx link used by the users</param>
        /// <param name="page">Page number of returned users</param>
        /// <param name="count">Number of users to return</param>
        /// <param name="sortBy">Field used to sort</param>
        /// <param name="sortDirection">Direction to sort asc or desc</param>
        /// <param name="search">String used for search</param>
        [OperationContract]
        [WebInvoke(Method = "POST")]
        CSearchResult TWS_GetUsersByPbxLink(string domainGuid, string pbxLinkGuid, int page, int count, string sortBy, string sortDirection, string search);

        /// <summary>
        /// Returns the list of users of a domain which use a pbx type or check and return the user corresponding to the input userGuid. If the page parameter is -1, the count of users of the requested domain is returned.
        /// </summary>
        /// <param name="domainGuid">Guid of the user's domain</param>
        /// <param name="pbxType">Type of the pbx used by the users</param>
        /// <param name="page">Page number of returned users</param>
        /// <param name="count">Number of users to return</param>
        /// <param name="sortBy">Field used to sort</param>
        /// <param name="sortDirection">Direction to sort asc or desc</param>
        /// <param name="search">String used for search</param>
        [OperationContract]
        [WebInvoke(Method = "POST")]
        CSearchResult TWS_GetUsersByPbxType(string domainGuid, EPbxType pbxType, int page, int count, string sortBy, string sortDirection, string search);


        /// <summary>
		/// Returns the list of users of a domain or check and return the user corresponding to the input userGuid. If the page parameter is -1, the count of users of the requested domain is returned.
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CSearchResult TWS_GetUsersForAdmin(string domainGuid, int page, int count, string search);

		/// <summary>
		/// Get all Informations about a user
		/// </summary>
		/// <param name="domainGuid">Guid of the user's domain</param>
		/// <param name="userGuid">Guid of the user</param>
		[OperationContract]
		[WebInvoke(Method = "POST")]
		CResult<CContact> TWS_GetUser(string domainGuid, string userGuid);

        /// <summary>
        /// Check that the username is unique
        /// </summary>
        /// <param name="userGuid">Guid of the user</param>
        /// <param name="username">username to check</param>
        [OperationContract]
        [WebInvoke(Method = "POST")]
        CResult<bool> TWS_CheckUniqueUsername(string userGuid, string username);

        /// <summary>
        /// Check that the device number is unique
        /// </summary>
        /// <param name="userGuid">Guid of the user</param>
        /// <param name="domainGuid">Guid domain</param>
        /// <param name="number">device to check</param>
        [OperationContract]
        [WebInvoke(Method = "POST")]
        CResult<bool> TWS_CheckUniqueDeviceNumber(string userGuid, string domainGuid, string number);


        /// <summary>
        /// Get the value (and default value) of a parameter for a user
        /// </summary>
        /// <param name="parameterName">Name of the parameter</param>
        /// <param name="userGuid">Guid of the user</param>
        /// <param name="domainGuid">domain guid of the user</param>
        [OperationContract]
        [WebInvoke(Method = "POST")]
        CMiniParameter TWS_GetMiniParameter(string parameterName, string userGuid, string domainGuid);

        /// <summary>
        /// Get the value of a parameter for a guid (user or domain), without binary value
        /// </summary>
        /// <param name="parameterName">Name of the parameter</param>
        /// <param name="defaultValue">Default value required in result</param>
        /// <param name="guidUserOrDomain">the guid of the user or the domain</param>
        /// <param name="appShortName">The name of the application</param>
        [OperationContract]
        [WebInvoke(Method = "POST")]
        string TWS_GetParameterValue(string parameterName, string defaultValue, string guidUserOrDomain, string appShortName);

        /// <summary>
        /// Save a new value of a parameter for a user
        /// </summary>
        /// <param name="userGuid">guid of user</param>
        /// <param name="miniParameter">Parameter to save</param>
        [OperationContract]
        [WebInvoke(Method = "POST")]
        CResult TWS_SetMiniParameter(string userGuid, CMiniParameter miniParameter);

        /// <summary>
        /// Create a personnal contact list
        /// </summary>
        /// <param name="userGuid">Guid of the user</param>
        /// <param name="contactsList">The contact list to create</param>
        [OperationContract]
        [WebInvoke(Method = "POST")]
        CContactsList TWS_CreateContactsList(string userGuid, CContactsList contactsList);

        /// <summary>
        /// Add persons in contacts list parameter
        /// </summary>
        /// <param name="userGuid">Guid of the user</param>
        /// <param name="guidContactsList">Guid of the contacts list</param>
        /// <param name="guidPersons">List of guids persons</param>
        [OperationContract]
        [WebInvoke(Method = "POST")]
        CContact[] TWS_AddPersonsInContactsList(string userGuid, string guidContactsList, string[] guidPersons);

		#endregion

		#endregion
	}

	#endregion
}
