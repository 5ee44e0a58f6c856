/*
 * Server error and state codes: the first eight run implicitly from 0 to 7, ENoError is 8, and the
 * rest run explicitly from 9 to 34.
 */
namespace RaldaNo
{
    public enum EServerError
    {
        SessionDisconnected,
        Disconnected,
        Connected,
        InvalidPassword,
        SiteDisconnected,
        ProviderLinkNull,
        inhibited,
        OutOfService,
        // Other spellings used by callers
        eServerErrorNone = ENoError,
        PbxOk = ENoError,
        SERVER_ERROR_NONE = ENoError,
        SE_OK = ENoError,
        Success = ENoError,
        twsRUNNING = ENoError,

        // Used by callers; values follow the existing ones
        ENoError = 8,
        ERROR_CONNECTION_1 = 9,
        SE_CONNECTION_FAILED = 10,
        twsERROR = 11,
        ERROR_SERVICECX_NOGET = 12,
        ERROR_START_MONITOR = 13,
        ERROR_UNDEFINED = 14,
        SE_DEVICE_FAILED = 15,
        EMaxError = 16,
        ERROR_CONNECTION_6 = 17,
        ERROR_NO_PROVIDER_LEFT = 18,
        SE_SERVER_UNAVAILABLE = 19,
        TransportFailed = 20,
        EConnectionLost = 21,
        ERROR_CONNECTION_3 = 22,
        ERROR_NO_DEVICE_PBX = 23,
        ERROR_SITE_OUT_OF_SERVICE = 24,
        SERVICE_IN_PROGRESS = 25,
        SE_DEVICE_NOT_REGISTERED = 26,
        SE_SUPERVIZIO_INACTIVE = 27,
        SIP_GET_MY_PROVIDER = 28,
        SIP_RETURN_CODE_KO = 29,
        eServerErrorConnectionReset = 30,
        eServerErrorProviderReset = 31,
        invalid_provider = 32,
        supervised = 33,
        // Own value, not Disconnected's: m_LastError goes to the clients as text (ToString)
        EConnectionDown = 34,
    }
}
