/*
 * Exposes telephony-style operations as awaitable methods by forwarding each one, with its
 * arguments unchanged, to the matching synchronous operation on the Channel inherited from
 * CBaseWebSvc<IToolkitWebSvc>. Each method runs that blocking call on a thread-pool thread through
 * Task.Run and awaits it. The caller's thread is free while the remote call runs, but one pool
 * thread is held for the whole call. No method catches anything, so a fault from the channel is
 * rethrown at the caller's await. All methods share this instance's one Channel and keep no state
 * of their own.
 */
using Telvirex.TWS.GenericClass;
using System;
using System.Threading.Tasks;
using RaldaNo;
using ZenvoTec.Interfaces.WebServices;
using SytaTec;

namespace BrideNor.WebServices
{
    public class CToolkitWebSvc : CBaseWebSvc<IToolkitWebSvc>, IToolkit
    {
        /// <summary>
        /// Hides the base Client member with one typed as this class, so code reaching the service
        /// through Client gets these async wrappers; code holding the object as its base type still
        /// sees the base member.
        /// </summary>
        public new CToolkitWebSvc Client { get { return this; } }

        public CToolkitWebSvc(WEBSERVICES_CONNECTION_TYPE connectionType, string servername, int port) : base(connectionType, servername, port)
        {
            // Composite-format template whose placeholders {0}, {1} and {2} sit where scheme, host
            // and port go; it is assigned before SetRemoteAddress is called so that call can see
            // this service's path.
            remoteAddress = "{0}://{1}:{2}/tws/SytaTec/SytaTec.svc";
            SetRemoteAddress();
        }

        /// <summary>
        /// Returns the channel's int result unchanged; this wrapper does no check on it, as is true
        /// for every int-returning method here.
        /// </summary>
        public async Task<int> TWS_WebStartMonitorAsync(string guidToken, string szApp, string szDevice)
        {

            // Awaiting the Task.Run unwraps the result, and an exception thrown by the channel
            // surfaces at the await as the original exception, not wrapped in an
            // AggregateException.
            return await Task.Run<int>(() =>
            {
                return Channel.TWS_WebStartMonitor(guidToken, szApp, szDevice);
            });

        }

        public async Task<int> TWS_AnswerCallAsync(string guidToken, string szCall, string szDevice)
        {

            return await Task.Run<int>(() =>
            {
                return Channel.TWS_AnswerCall(guidToken, szCall, szDevice);
            });

        }

        public async Task<int> TWS_DivertCallAsync(string guidToken, string szCall, string szDevice, string szTo)
        {

            return await Task.Run<int>(() =>
            {
                return Channel.TWS_DivertCall(guidToken, szCall, szDevice, szTo);
            });

        }

        /// <summary>
        /// Unlike the other divert methods, no call identifier is passed, only the device and the
        /// destination.
        /// </summary>
        public async Task<int> TWS_DivertCallQueuedAsync(string guidToken, string szDevice, string szTo)
        {

            return await Task.Run<int>(() =>
            {
                return Channel.TWS_DivertCallQueued(guidToken, szDevice, szTo);
            });

        }

        public async Task<int> TWS_DivertCallFromQueueAsync(string guidToken, string szCall, string szDevice, string szTo)
        {

            return await Task.Run<int>(() =>
            {
                return Channel.TWS_DivertCallFromQueue(guidToken, szCall, szDevice, szTo);
            });

        }

        /// <summary>
        /// Same arguments as TWS_DivertCallFromQueueAsync plus szCaller, passed through as the
        /// fifth argument.
        /// </summary>
        public async Task<int> TWS_DivertCallFromQueue2Async(string guidToken, string szCall, string szDevice, string szTo, string szCaller)
        {
            return await Task.Run<int>(() =>
            {
                return Channel.TWS_DivertCallFromQueue2(guidToken, szCall, szDevice, szTo, szCaller);
            });
        }

        public async Task<int> TWS_HoldCallAsync(string guidToken, string szCall, string szDevice)
        {

            return await Task.Run<int>(() =>
            {
                return Channel.TWS_HoldCall(guidToken, szCall, szDevice);
            });

        }

        /// <summary>
        /// Takes two call/device pairs, the active pair first and the held pair second; swapping
        /// them changes which pair the channel receives as active.
        /// </summary>
        public async Task<int> TWS_AlternateCallAsync(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev)
        {
            return await Task.Run<int>(() =>
            {
                return Channel.TWS_AlternateCall(tokenGuid, szActiveCall, szActiveDev, szHeldCall, szHeldDev);
            });

        }

        public async Task<int> TWS_InterceptCallAsync(string tokenGuid, string szDevice, string szTo)
        {
            return await Task.Run<int>(() =>
            {
                return Channel.TWS_InterceptCall(tokenGuid, szDevice, szTo);
            });

        }

        public async Task<int> TWS_SingleStepTransAsync(string tokenGuid, string szCall, string szDevice, string szTo)
        {
            return await Task.Run<int>(() =>
            {
                return Channel.TWS_SingleStepTrans(tokenGuid, szCall, szDevice, szTo);
            });

        }

        public async Task<int> TWS_TransferCallAsync(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDev)
        {
            return await Task.Run<int>(() =>
            {
                return Channel.TWS_TransferCall(tokenGuid, szCall, szDevice, szHeldCall, szHeldDev);
            });

        }

        /// <summary>
        /// Only the token is passed, so the caller does not name the call or device to act on.
        /// </summary>
        public async Task<int> TWS_TransferCallActiveByDefaultDeviceAsync(string tokenGuid)
        {

            return await Task.Run<int>(() =>
            {
                return Channel.TWS_TransferCallActiveByDefaultDevice(tokenGuid);
            });

        }

        public async Task<int> TWS_RetrieveCallAsync(string tokenGuid, string szCall, string szDevice)
        {

            return await Task.Run<int>(() =>
            {
                return Channel.TWS_RetrieveCall(tokenGuid, szCall, szDevice);
            });

        }

        public async Task<int> TWS_MakeCallAsync(string tokenGuid, string szDevice, string szTo)
        {
            return await Task.Run<int>(() =>
            {
                return Channel.TWS_MakeCall(tokenGuid, szDevice, szTo);
            });

        }

        public async Task<int> TWS_ReconnectCallAsync(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDevice)
        {
            return await Task.Run<int>(() =>
            {
                return Channel.TWS_ReconnectCall(tokenGuid, szCall, szDevice, szHeldCall, szHeldDevice);
            });

        }

        public async Task<int> TWS_ClearConnectionAsync(string tokenGuid, string szCall, string szDevice)
        {
            return await Task.Run<int>(() =>
            {
                return Channel.TWS_ClearConnection(tokenGuid, szCall, szDevice);
            });

        }

        public async Task<int> TWS_ConferenceCallAsync(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev)
        {
            return await Task.Run<int>(() =>
            {
                return Channel.TWS_ConferenceCall(tokenGuid, szActiveCall, szActiveDev, szHeldCall, szHeldDev);
            });

        }

        public async Task<int> TWS_ConferenceCallActiveByDefaultDeviceAsync(string tokenGuid)
        {

            return await Task.Run<int>(() =>
            {
                return Channel.TWS_ConferenceCallActiveByDefaultDevice(tokenGuid);
            });
        }

        /// <summary>
        /// The channel's string is returned as is, with no trimming or null check here.
        /// </summary>
        public async Task<string> TWS_NormalizeNumberAsync(string guidToken, string szTo)
        {
            return await Task.Run<string>(() =>
            {
                return Channel.TWS_NormalizeNumber(guidToken, szTo);
            });

        }

        /// <summary>
        /// The user object comes straight from the channel; a null from it reaches the caller
        /// unchanged.
        /// </summary>
        public async Task<CGenericUser> TWS_ResolveForCallAsync(string guidToken, string number)
        {
            return await Task.Run<CGenericUser>(() =>
            {
                return Channel.TWS_ResolveForCall(guidToken, number);
            });

        }

        public async Task<int> TWS_WebResetDeviceMonitorAsync(string guidToken, string number)
        {
            return await Task.Run<int>(() =>
            {
                return Channel.TWS_WebResetDeviceMonitor(guidToken, number);
            });

        }

        /// <summary>
        /// The array is returned as the channel gives it, with no copy or empty-array substitution.
        /// </summary>
        public async Task<CGenericDeviceSet[]> TWS_GetMyDeviceSetListAsync(string guidToken, string szDevice)
        {
            return await Task.Run<CGenericDeviceSet[]>(() =>
            {
                return Channel.TWS_GetMyDeviceSetList(guidToken, szDevice);
            });

        }

        public async Task<int> TWS_ActionSendDTMFActiveCallAsync(string tokenGuid, string szDevice, string szDTMF)
        {
            return await Task.Run<int>(() =>
            {
                return Channel.TWS_ActionSendDTMFActiveCall(tokenGuid, szDevice, szDTMF);
            });

        }

        /// <summary>
        /// Task.Run infers string from the lambda here, which matches the explicit type arguments
        /// used by the other methods.
        /// </summary>
        public async Task<string> TWS_GetBisNumberAsync(string tokenGuid, string szDevice)
        {
            return await Task.Run(() =>
            {
                return Channel.TWS_GetBisNumber(tokenGuid, szDevice);
            });

        }

        /// <summary>
        /// Has no result: the returned Task completes once the channel call returns or faults if it
        /// throws, so awaiting it is the only way to see a failure.
        /// </summary>
        public async Task TWS_SendMessageEventAsync(string tokenGuid, string _userGuid, string type, string application, string message)
        {
            await Task.Run(() =>
            {
                Channel.TWS_SendMessageEvent(tokenGuid, _userGuid, type, application, message);
            });
        }
    }
}
