using System.Security.Cryptography;

namespace RaldaNo
{
    #region EUpdateWhat
    /// <summary>
    /// Fields to refresh data for generic methods
    /// </summary>
    public enum EUpdateWhat
    {
        /// <summary>
        /// Update concerning licence overflow
        /// </summary>
        LicenceLimitOverflow,
        /// <summary>
        /// Cached users changes
        /// </summary>
        UsersCache,
        /// <summary>
        /// Cached voicemails, directories and voice mail groups changes
        /// </summary>
        SomethingsCache,
        /// <summary>
        /// Updates about groups of users for the user server
        /// </summary>
        Group_UPDATE,
        /// <summary>
        /// Works with <see cref="Group_UPDATE"/>
        /// </summary>
        Group_DELETE,
        /// <summary>
        /// Updates concerning a specific Tapi
        /// </summary>
        User_UPDATE,
        /// <summary>
        /// Works with <see cref="User_UPDATE"/>, informs the deletion of an [user server] user
        /// </summary>
        User_DELETE,
        /// <summary>
        /// Updates concerning a specific domain
        /// </summary>
        Domain_UPDATE,
        /// <summary>
        /// Works with <see cref="Domain_UPDATE"/>, informs the deletion of an [user server] domain
        /// </summary>
        Domain_DELETE,
        /// <summary>
        /// Updates concerning a specific phone queue
        /// </summary>
        PhoneQueue_UPDATE,
        /// <summary>
        /// Works with <see cref="PhoneQueue_UPDATE"/>, updates concerning a specific [user server] phone queue
        /// </summary>
        PhoneQueue_DELETE,
        /// <summary>
        /// Updates concerning a specific bots group
        /// </summary>
        BotsGroup_UPDATE,
        /// <summary>
        /// Works with <see cref="BotsGroup_UPDATE"/>
        /// </summary>
        BotsGroup_DELETE,
        /// <summary>
        /// Updates concerning a specific intercom group
        /// </summary>
        IntercomGroup_UPDATE,
        /// <summary>
        /// Works with <see cref="IntercomGroup_UPDATE"/>
        /// </summary>
        IntercomGroup_DELETE,
        /// <summary>
        /// Updates concerning a specific directory
        /// </summary>
        Directory_UPDATE,
        /// <summary>
        /// Works with <see cref="Directory_UPDATE"/>
        /// </summary>
        Directory_DELETE,
        /// <summary>
        /// Updates about pbx links
        /// </summary>
        PbxLinksCsta_UPDATE,
        /// <summary>
        /// Works with <see cref="PbxLinksCsta_UPDATE"/>
        /// </summary>
        PbxLinksCsta_DELETE,
        /// <summary>
        /// Update concerning pbx links
        /// </summary>
        PbxLinksVtixml_UPDATE,
        /// <summary>
        /// Works with <see cref="PbxLinksCsta_UPDATE"/>
        /// </summary>
        PbxLinksVtixml_DELETE,
        /// <summary>
        /// Updates concerniong pbx links
        /// </summary>
        PbxLinksAtcp3_UPDATE,
        /// <summary>
        /// Works with <see cref="PbxLinksCsta_UPDATE"/>
        /// </summary>
        PbxLinksAtcp3_DELETE,
        /// <summary>
        /// Updates concerning pbx links
        /// </summary>
        PbxLinksSip_UPDATE,
        /// <summary>
        /// Works with <see cref="PbxLinksCsta_UPDATE"/>
        /// </summary>
        PbxLinksSip_DELETE,
        /// <summary>
        /// Updates concerning pbx links
        /// </summary>
        PbxLinksTelenor_UPDATE,
        /// <summary>
        /// Works with <see cref="PbxLinksCsta_UPDATE"/>
        /// </summary>
        PbxLinksTelenor_DELETE,
        /// <summary>
        /// Updates concerning a directory server intelligate
        /// </summary>
        DirectoryServerIntelligate_UPDATE,
        /// <summary>
        /// Works with <see cref="DirectoryServerIntelligate_UPDATE"/>
        /// </summary>
        DirectoryServerIntelligate_DELETE,
        /// <summary>
        /// Sync all directories
        /// </summary>
        Directory_SYNC,
        /// <summary>
        /// Updates concerning a directory server A5000
        /// </summary>
        DirectoryServerA5000_UPDATE,
        /// <summary>
        /// Works with <see cref="DirectoryServerA5000_UPDATE"/>
        /// </summary>
        DirectoryServerA5000_DELETE,
        /// <summary>
        /// Updates concerning a rcc connection
        /// </summary>
        RccConnection_UPDATE,
        /// <summary>
        /// Works with <see cref="RccConnection_UPDATE"/>
        /// </summary>
        RccConnection_DELETE,
        /// <summary>
        /// Updates concerning a dialing plan
        /// </summary>
        DialingPlan_UPDATE,
        /// <summary>
        /// Works with <see cref="DialingPlan_UPDATE"/>
        /// </summary>
        DialingPlan_DELETE,
        /// <summary>
        /// Updates concerning a global phone alias
        /// </summary>
        GlobalPhoneAlias_UPDATE,
        /// <summary>
        /// Updates concerning the whole removed global alias
        /// </summary>
        BlackList_UPDATE,
        /// <summary>
        /// Updates concerning the favorites
        /// </summary>
        Favorite_Sync,
        /// <summary>
        /// Updates concerning a global parameter
        /// </summary>
        Parameter,
        /// <summary>
        /// Updates concerning a company
        /// </summary>
        Company_UPDATE,
        /// <summary>
        /// Updates about company removed
        /// </summary>
        Company_DELETE,
        /// <summary>
        /// Updates concerning new pbxlink
        /// </summary>
        PbxLinksCsta_CREATE,
        /// <summary>
        /// Updates concerning new pbx link
        /// </summary>
        PbxLinksAtcp3_CREATE,
        /// <summary>
        /// Updates concerning new pbx link
        /// </summary>
        PbxLinksVtixml_CREATE,
        /// <summary>
        /// Updates concerning new pbx link
        /// </summary>
        PbxLinksSip_CREATE,
        /// <summary>
        /// Update concerning new user
        /// </summary>
        User_CREATE,
        /// <summary>
        /// Update concerning new phone queue
        /// </summary>
        PhoneQueue_CREATE,
        /// <summary>
        /// Update concerning a specific Tapi on supervision
        /// </summary>
        User_SUPERVISION_UPDATE,
        /// <summary>
        /// Update concerning new company
        /// </summary>
        CloudCompany_CREATE,
        /// <summary>
        /// Update concerning company
        /// </summary>
        CloudCompany_UPDATE,
        /// <summary>
        /// Update concerning delete company
        /// </summary>
        CloudCompany_DELETE,
        /// <summary>
        /// Update concerning ContactsList;
        /// </summary>
        ContactsList_UPDATE,

        // Other names used by the controllers and caches for the signals above
        Company = Company_UPDATE,
        CompanyModify = Company_UPDATE,
        CompanyDeleted = Company_DELETE,
        CloudCompanyCreate = CloudCompany_CREATE,
        CloudCompanyModify = CloudCompany_UPDATE,
        Domain = Domain_UPDATE,
        DomainModify = Domain_UPDATE,
        Domains = Domain_DELETE,
        DirectoryModify = Directory_UPDATE,
        Groups = Group_DELETE,
        InsertPhoneQueue = PhoneQueue_CREATE,
        UpdatePhoneQueue = PhoneQueue_UPDATE,
        DeletePhoneQueue = PhoneQueue_DELETE,
        AllFromIntercomGroup = IntercomGroup_UPDATE,
        DeleteFromIntercomGroup = IntercomGroup_DELETE,
        DirectoryServerIntelligateChanged = DirectoryServerIntelligate_UPDATE,
        DirectoryServerIntelligateRemoved = DirectoryServerIntelligate_DELETE,
        DirectoryServerA5000Changed = DirectoryServerA5000_UPDATE,
        DirectoryServerA5000Removed = DirectoryServerA5000_DELETE,
        TelenorSmsChanged = PbxLinksTelenor_UPDATE,
        TelenorSmsRemoved = PbxLinksTelenor_DELETE,
        Blacklistupdate = BlackList_UPDATE,
        DialingPlan = DialingPlan_UPDATE,
        DialingPlanDelete = DialingPlan_DELETE,
        ContactList = ContactsList_UPDATE,
        /// <summary>
        /// A new user (contact with a user name) was saved
        /// </summary>
        eContacts = User_CREATE,
        eContact_User = User_UPDATE,
        CONTACT_UPDATE = User_UPDATE,
        CONTACT_DELETE = User_DELETE,
        /// <summary>
        /// Sent when cleaning the licences finds users over the limit
        /// </summary>
        USR = UsersCache,

        /// <summary>
        /// Update concerning new company
        /// </summary>
        CompanyCreate = 53,
        /// <summary>
        /// Update concerning new domain
        /// </summary>
        DomainCreate = 54,
        /// <summary>
        /// Update concerning new directory
        /// </summary>
        DirectoryCreate = 55,
        /// <summary>
        /// Update concerning new directory server intelligate
        /// </summary>
        DirectoryServerIntelligateAdded = 56,
        /// <summary>
        /// Update concerning new directory server A5000
        /// </summary>
        DirectoryServerA5000Added = 57,
        /// <summary>
        /// Update concerning new Telenor SD directory server
        /// </summary>
        TelenorSdAdded = 58,
        /// <summary>
        /// Updates concerning a Telenor SD directory server
        /// </summary>
        TelenorSdChanged = 59,
        /// <summary>
        /// Update concerning new database scanner
        /// </summary>
        DatabaseScannerAdded = 60,
        /// <summary>
        /// Updates concerning a database scanner
        /// </summary>
        DatabaseScannerChanged = 61,
        /// <summary>
        /// Works with <see cref="DatabaseScannerChanged"/>
        /// </summary>
        DatabaseScannerRemoved = 62,
        /// <summary>
        /// The devices of a user changed
        /// </summary>
        eUsersDevicesChanged = 63,
        /// <summary>
        /// Authorizations of deleted users were removed
        /// </summary>
        Authorizations = 64,
        /// <summary>
        /// A provider (PBX link) is restarted
        /// </summary>
        Brains = 65
    }
    #endregion
}
