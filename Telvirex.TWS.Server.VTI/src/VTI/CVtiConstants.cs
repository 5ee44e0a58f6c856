namespace Telvirex.TWS.Server.VTI
{
    // Constants, parameter keys and enumerations the VTI connector names. Numbers follow the
    // literals the code sends in their place (the tN_ names carry their value).

    /// <summary>telComType values of a TelCom invoke (tN_ = N).</summary>
    public enum ETelComType
    {
        t0_telCallDataEvent = 0,
        t1_telCallEventReceived = 1,
        t2_telCallDataEventReceived = 2,
        t3_telCallDataRelease = 3,
        t128_telSupervisionEvent = 128,
        t129_telSupervisionDataEvent = 129,
    }

    /// <summary>telComStatus values of a TelCom invoke (tN_ = N).</summary>
    public enum ETelComStatus
    {
        t0_Connected = 0,
        t1_Offering = 1,
        t2_Moving = 2,
        t3_Missrouting = 3,
        t5_Progress = 5,
        t8_PreOffering = 8,
    }

    /// <summary>PBX protocol version from which the switch sends and takes the newMediaIP form.</summary>
    public enum PbxVersionTrame
    {
        PbxVersionHighTrame = 4096,
    }

    /// <summary>encodingLaw / encodingSubLaw values (Device.SendServiceCxOtherCTI sends law 1 with sub-law 33 for G.711 A-law).</summary>
    public enum EEncodingLaws
    {
        AUTO = 0,
        OPTIMUM = 1,
        G711 = 2,
        G729 = 3,
        PCMA = 8,
        G711_ALAW_64K = 33,
    }

    /// <summary>encodingLawMode values (Device.SendServiceCxOtherCTI sends 0).</summary>
    public enum EEncodingLawsMode
    {
        G711_NO_SILENCE_SUPPRESSION = 0,
    }

    /// <summary>encodingLawType values (Device.SendServiceCxOtherCTI sends 0).</summary>
    public enum EEncodingLawType
    {
        ELEMENTARY = 0,
    }

    /// <summary>frameRate values (Device.SendServiceCxOtherCTI sends 1 then 2).</summary>
    public enum EFrameRateData
    {
        TX_20 = 1,
        RX_20 = 2,
    }

    /// <summary>Defaults of the Systeme/ProtocoleSpecifique/Popc3x parameters.</summary>
    public static class DefaultProps
    {
        public const int Popc3xNumberOfAudit = 5;
        public const bool Popc3xCallGuidGenerator = false;
        public const int Popc3xAuditSendTimer = 30000;
        public const string Popc3xFacilityBypassForward = "";
        public const bool Popc3xAutoStartDevicesForAllUsers = false;
        public const bool Popc3xPbxSynchro = false;
        public const bool Popc3xSipDisplayLayout = false;
    }

    /// <summary>Names of the configuration files whose change DoOnConfigChange handles.</summary>
    public static class CSystemParameters
    {
        public const string TWS_SYSTEM = "TWS_System.xml";
        public const string TWS_KEYS = "TWS_Keys.xml";
        public const string TWS_SIP_GROUPINTERCOM = "TWS_SIP_GroupIntercom.xml";
        public const string TWS_SIP_AUTOSTART_DEVICES = "TWS_SIP_AutoStartDevices.xml";
    }

    /// <summary>Parameter keys of the VTI devices.</summary>
    public static class CUseOfparameters
    {
        public const string KEY_VTI_FAKENUMBERSDA = "Systeme/ProtocoleSpecifique/Popc3x/FakeNumberSDA";
        public const string KEY_VTI_SENDONLYONECCO = "Systeme/ProtocoleSpecifique/Popc3x/SendOnlyOneCCo";
    }

    /// <summary>Other parameter keys.</summary>
    public static class MiscellaneousSettings
    {
        public const string VTIXMLCallSupervisionOfIntercomOnly = "Systeme/ProtocoleSpecifique/Popc3x/XMLCallSupervisionOfIntercomOnly";
        public const string DisabledDoubleClickTime = "Systeme/DisabledDoubleClickTime";
    }

    /// <summary>Per-device parameter key prefixes of the no-answer forward (the device number follows).</summary>
    public static class Configuration
    {
        public const string PARAM_CC_NO_ANS = "CC_NO_ANS_";
        public const string PARAM_CC_NO_ANS_DELAY = "CC_NO_ANS_DELAY_";
    }

    /// <summary>Marker a client may put in a call id to name the first call of a call group.</summary>
    public static class CCoId
    {
        public const string BitString_FIRST_CALL = "#1";
    }

    /// <summary>Source name of the connector's exception traces.</summary>
    public static class TWS_SERVER_TYPE
    {
        public const string VTI = "VTI";
    }

    /// <summary>Event-log descriptions.</summary>
    public static class EEventDescription
    {
        public const string VTIServer = "VTIServer: device {0} exception {1} ({2}) {3}";
    }

    /// <summary>Trace formats of the device functions ({0} is the device number).</summary>
    public static class LogStrings
    {
        public const string de_device_function_generic_acceptcall_withparameter = "Device[{0}] AcceptCall({1})";
        public const string de_device_function_generic_acceptcallwithforwardinfo = "Device[{0}] AcceptCallWithForwardInfo";
        public const string de_device_function_generic_acceptcallwithforwardinfo_withparameter = "Device[{0}] AcceptCallWithForwardInfo({1}, {2})";
        public const string de_device_function_generic_answerofferingcall = "Device[{0}] AnswerOfferingCall";
        public const string de_device_function_generic_answerofferingcall_status = "Device[{0}] AnswerOfferingCall: status";
        public const string de_device_function_generic_answerofferingcall_status_general = "Device[{0}] AnswerOfferingCall: failed";
        public const string de_device_function_generic_answerofferingcall_status_unavailablecom = "Device[{0}] AnswerOfferingCall: no com";
        public const string de_device_function_generic_answerofferingcall_status_unavailablefwd = "Device[{0}] AnswerOfferingCall: no forward action";
        public const string de_device_function_generic_callbackconnection = "Device[{0}] CallbackConnection";
        public const string de_device_function_generic_callbackconnection_active = "Device[{0}] CallbackConnection on the active call";
        public const string de_device_function_generic_callbackconnection_generic = "Device[{0}] CallbackConnection({1})";
        public const string de_device_function_generic_callbackconnection_status = "Device[{0}] CallbackConnection: status";
        public const string de_device_function_generic_rejectofferingcall = "Device[{0}] RejectOfferingCall";
        public const string de_device_function_generic_rejectofferingcall_status = "Device[{0}] RejectOfferingCall: status";
        public const string de_device_function_generic_rejectofferingcall_withparamter = "Device[{0}] RejectOfferingCall({1})";
        public const string de_device_function_generic_transfercallactive = "Device[{0}] TransferCall on the active call";
        public const string de_device_function_specific_values = "Device[{0}] specific values";
        public const string vti_cgdservice_enter_setforward_values = "Device[{0}] SetForward feature {1} type {2} number {3}";
    }
}
