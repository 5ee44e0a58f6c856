/*
 * Telephony control web service calls, each taking a token guid plus call, device and number
 * strings. Most return an integer code. NormalizeNumber and GetBisNumber return a string,
 * ResolveForCall returns a CGenericUser, GetMyDeviceSetList returns device sets, and
 * SendMessageEvent returns nothing. Calls on two legs, namely conference, alternate, transfer and
 * reconnect, take the active or first call and device, then the held call and device. The
 * ActiveByDefaultDevice variants take only the token.
 */
using Telvirex.TWS.GenericClass;
using System.Threading.Tasks;

namespace ZenvoTec.Interfaces.WebServices
{
    public interface IToolkit
    {
        Task<int> TWS_ConferenceCallAsync(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev);

        Task<int> TWS_ConferenceCallActiveByDefaultDeviceAsync(string tokenGuid);

        Task<int> TWS_WebStartMonitorAsync(string guidToken, string szApp, string szDevice);

        Task<int> TWS_AnswerCallAsync(string guidToken, string szCall, string szDevice);

        Task<int> TWS_DivertCallAsync(string guidToken, string szCall, string szDevice, string szTo);

        /// <summary>
        /// The queued divert takes no call id, only the device and the destination.
        /// </summary>
        Task<int> TWS_DivertCallQueuedAsync(string guidToken, string szDevice, string szTo);

        Task<int> TWS_DivertCallFromQueueAsync(string guidToken, string szCall, string szDevice, string szTo);

        /// <summary>
        /// Same as DivertCallFromQueueAsync, with the caller added as a fifth argument.
        /// </summary>
        Task<int> TWS_DivertCallFromQueue2Async(string guidToken, string szCall, string szDevice, string szTo, string szCaller);

        Task<int> TWS_HoldCallAsync(string guidToken, string szCall, string szDevice);

        Task<int> TWS_AlternateCallAsync(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev);

        /// <summary>
        /// Intercept takes the device and destination but no call id.
        /// </summary>
        Task<int> TWS_InterceptCallAsync(string tokenGuid, string szDevice, string szTo);

        Task<int> TWS_SingleStepTransAsync(string tokenGuid, string szCall, string szDevice, string szTo);

        Task<int> TWS_TransferCallAsync(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDev);

        Task<int> TWS_TransferCallActiveByDefaultDeviceAsync(string tokenGuid);

        Task<int> TWS_RetrieveCallAsync(string tokenGuid, string szCall, string szDevice);

        Task<int> TWS_MakeCallAsync(string tokenGuid, string szDevice, string szTo);

        Task<int> TWS_ReconnectCallAsync(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDevice);

        Task<int> TWS_ClearConnectionAsync(string tokenGuid, string szCall, string szDevice);

        Task<string> TWS_NormalizeNumberAsync(string guidToken, string szTo);

        Task<int> TWS_WebResetDeviceMonitorAsync(string guidToken, string number);

        Task<CGenericUser> TWS_ResolveForCallAsync(string guidToken, string number);

        Task<CGenericDeviceSet[]> TWS_GetMyDeviceSetListAsync(string guidToken, string szDevice);

        /// <summary>
        /// DTMF digits are sent as one string against the device's active call, with no call id.
        /// </summary>
        Task<int> TWS_ActionSendDTMFActiveCallAsync(string tokenGuid, string szDevice, string szDTMF);

        Task<string> TWS_GetBisNumberAsync(string tokenGuid, string szDevice);

        Task TWS_SendMessageEventAsync(string tokenGuid, string _userGuid, string type, string application, string message);
    }
}
