/*
 * Carries one flat set of configuration values, grouped into regions for activation, PBX
 * connection, dialing plan, synchronization flags, softphone and SIP settings. Every property is a
 * plain get/set pair over a private field, so nothing is validated, converted or cross-checked on
 * assignment. Callers fill and read the object as a whole. Each property carries [DataMember] so
 * the values can travel together in serialized form. Apart from Expiration, every field starts at
 * its language default: null strings and list, zero integers, false flags and the zero value of
 * each enum.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using RaldaNo;
using System.Xml.Serialization;

namespace DorsaLix
{
    /*
        This class contains all Dialer configurations for TWS-Core-Dotnet. 
    */

    public class CConfigStandalone
    {
        #region Unknown
        private string _machineId;

        [DataMember]
        public string MachineId { get => _machineId; set => _machineId = value; }
        #endregion

        #region Activation
        /// <summary>
        /// All activation values are strings, DayLeft included, so a caller that needs a number
        /// from one of them must parse it and handle null, which is what every one of them holds
        /// until assigned.
        /// </summary>
        private string _commandRef;
        private string _serialNumber;
        private string _dayLeft;
        private string _licenseId;
        private string _username;
        private string _phoneNumber;
        private string _phonePassword;

        [DataMember]
        public string CommandRef { get => _commandRef; set => _commandRef = value; }
        [DataMember]
        public string SerialNumber { get => _serialNumber; set => _serialNumber = value; }
        [DataMember]
        public string DayLeft { get => _dayLeft; set => _dayLeft = value; }
        [DataMember]
        public string LicenseId { get => _licenseId; set => _licenseId = value; }
        [DataMember]
        public string Username { get => _username; set => _username = value; }
        [DataMember]
        public string PhoneNumber { get => _phoneNumber; set => _phoneNumber = value; }
        [DataMember]
        public string PhonePassword { get => _phonePassword; set => _phonePassword = value; }
        #endregion

        #region Phone
        /// <summary>
        /// UtilisationType is free text, while PbxType is an enum, so only PbxType is limited to
        /// named values at compile time.
        /// </summary>
        private EPbxType _pbxType;
        private string _utilisationType;
        private bool _isActivateTracePdu;

        [DataMember]
        public string UtilisationType { get => _utilisationType; set => _utilisationType = value; }
        [DataMember]
        public EPbxType PbxType { get => _pbxType; set => _pbxType = value; }
        [DataMember]
        public bool IsActivateTracePdu { get => _isActivateTracePdu; set => _isActivateTracePdu = value; }
        #endregion

        #region PBX
        private string _pbxDomain;
        private string _pbxIp;
        private string _pbxUser;
        /// <summary>
        /// The PBX port is an int, whereas PortProxySip in the softphone region is a string, so
        /// copying a port between the two needs a conversion.
        /// </summary>
        private int _pbxPort;
        private string _pbxPassword;

        [DataMember]
        public string PbxDomain { get => _pbxDomain; set => _pbxDomain = value; }
        [DataMember]
        public string PbxIp { get => _pbxIp; set => _pbxIp = value; }
        [DataMember]
        public int PbxPort { get => _pbxPort; set => _pbxPort = value; }
        [DataMember]
        public string PbxUser { get => _pbxUser; set => _pbxUser = value; }
        [DataMember]
        public string PbxPassword { get => _pbxPassword; set => _pbxPassword = value; }
        #endregion

        #region Dialing Plan
        /// <summary>
        /// InternalLength is an int count that defaults to 0, while the three prefixes are kept as
        /// strings, which preserves any leading zeros they contain.
        /// </summary>
        private int _internalLength;
        private string _localCountryPrefix;
        private string _externalPrefix;
        private string _internationalPrefix;
        /// <summary>
        /// No list is created here: DialingPlanRules is null until a list is assigned, so code that
        /// adds rules must create the list first.
        /// </summary>
        private List<CDialingPlanRule> _dialingPlanRules;

        [DataMember]
        public int InternalLength { get => _internalLength; set => _internalLength = value; }
        [DataMember]
        public string LocalCountryPrefix { get => _localCountryPrefix; set => _localCountryPrefix = value; }
        [DataMember]
        public string ExternalPrefix { get => _externalPrefix; set => _externalPrefix = value; }
        [DataMember]
        public string InternationalPrefix { get => _internationalPrefix; set => _internationalPrefix = value; }
        [DataMember]
        public List<CDialingPlanRule> DialingPlanRules { get => _dialingPlanRules; set => _dialingPlanRules = value; }
        #endregion

        #region Outlook
        /// <summary>
        /// The two sync flags are independent, and nothing here stops both from being true at once.
        /// </summary>
        private bool _isAutoSyncOutlook;
        private bool _isManualSyncOutlook;

        [DataMember]
        public bool IsAutoSyncOutlook { get => _isAutoSyncOutlook; set => _isAutoSyncOutlook = value; }
        [DataMember]
        public bool IsManualSyncOutlook { get => _isManualSyncOutlook; set => _isManualSyncOutlook = value; }
        #endregion

        #region Misc
        private bool _isAutoConnect;
        private string _pbxDirectoryPassword;
        [DataMember]
        public bool IsAutoConnect { get => _isAutoConnect; set => _isAutoConnect = value; }
        [DataMember]
        public string PbxDirectoryPassword { get => _pbxDirectoryPassword; set => _pbxDirectoryPassword = value; }
        #endregion

        #region SoftPhone
        /// <summary>
        /// These three directory identifiers are held as strings rather than System.Guid, so their
        /// format is not checked when they are assigned.
        /// </summary>
        private string _guidDirectoryA5000Int;
        private string _guidDirectoryA5000Ext;
        private string _guidDirectoryOutlook;
        private bool _isSoftPhone;
        private string _ip;
        private int _ccos;
        private string _userSip;
        private string _userPasswordSip;
        private string _proxySip;
        private string _portProxySip;
        private EDtmfMethod _modeDTMF;
        private bool _useVideo;

        [DataMember]
        public string GuidDirectoryA5000Int { get => _guidDirectoryA5000Int; set => _guidDirectoryA5000Int = value; }
        [DataMember]
        public string GuidDirectoryA5000Ext { get => _guidDirectoryA5000Ext; set => _guidDirectoryA5000Ext = value; }
        [DataMember]
        public string GuidDirectoryOutlook { get => _guidDirectoryOutlook; set => _guidDirectoryOutlook = value; }
        [DataMember]
        public bool IsSoftPhone { get => _isSoftPhone; set => _isSoftPhone = value; }
        [DataMember]
        public string Ip { get => _ip; set => _ip = value; }
        [DataMember]
        public int Ccos { get => _ccos; set => _ccos = value; }
        [DataMember]
        public string UserSip { get => _userSip; set => _userSip = value; }
        [DataMember]
        public string UserPasswordSip { get => _userPasswordSip; set => _userPasswordSip = value; }
        [DataMember]
        public string ProxySip { get => _proxySip; set => _proxySip = value; }
        [DataMember]
        public string PortProxySip { get => _portProxySip; set => _portProxySip = value; }
        [DataMember]
        public EDtmfMethod ModeDTMF { get => _modeDTMF; set => _modeDTMF = value; }
        [DataMember]
        public bool UseVideo { get => _useVideo; set => _useVideo = value; }
        #endregion

        #region Sip
        private string _serverSTUN;
        private string _realm;
        private bool _useG729;
        private bool _useTLS;
        private bool _isOneNumber;
        /// <summary>
        /// Expiration starts at 120 rather than 0, so a caller that constructs the object and never
        /// assigns it reads 120.
        /// </summary>
        private int _expiration = 120;

        [DataMember]
        public string ServerSTUN { get => _serverSTUN; set => _serverSTUN = value; }
        [DataMember]
        public string Realm { get => _realm; set => _realm = value; }
        [DataMember]
        public bool UseG729 { get => _useG729; set => _useG729 = value; }
        [DataMember]
        public bool UseTLS { get => _useTLS; set => _useTLS = value; }
        [DataMember]
        public bool IsOneNumber { get => _isOneNumber; set => _isOneNumber = value; }
        [DataMember]
        public int Expiration { get => _expiration; set => _expiration = value; }
        #endregion
    }
}
