/*
 * Declares the WCF service contract for a telephony toolkit, covering call control, forwarding,
 * monitoring, number resolution, per-call data, API keys and event polling. Members marked
 * [OperationContract] are exposed through the service endpoint, most of them as HTTP GET with
 * arguments taken from the query string. Members without that attribute remain on the interface
 * for in-process callers and cannot be reached through the endpoint. Most exposed operations take
 * a tokenGuid first, and many actions come in families that name the call by call id plus device,
 * by device alone, or by the token alone. Resolve is also offered as an asynchronous Begin/End
 * pair, and two delegate types matching the resolve and event-polling signatures follow the
 * interface.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using Telvirex.TWS.GenericClass;
using RaldaNo;
using DorsaLix;
using TWS_Sockets;

namespace SytaTec
{
    /// <summary>
    /// Interface ToolkitWebSvc
    /// </summary>
    [ServiceContract]
    public interface IToolkitWebSvc
    {
        /// <summary>
        /// Validate Token for services
        /// </summary>
        /// <param name="tokenGuid"></param>
        CResult InitContext( string tokenGuid, bool withMonitor = true, SytaTec.EWhereToExecute where = SytaTec.EWhereToExecute.None );

        /// <summary>
        /// Initialize UserContext For TelSup
        /// </summary>
        /// <param name="userGuid"></param>
        void InitContextByUserGuid( string userGuid );

        /// <summary>
        /// Initialize UserContext For TelSup
        /// </summary>
        /// <param name="deviceNumber"></param> //  deviceGuidToRetrieveUserForTelSup
        /// <param name="deviceType"></param> //  Type of the GUID
        CResult InitDeviceContext( string deviceNumber, EGuidType deviceType );

        /// <summary>
        /// Initialize UserContext For TelSup
        /// </summary>
        /// <param name="domainGuid"></param>
        /// <param name="deviceNumber"></param> //  deviceNumberToRetrieveUserForTelSup
        /// <param name="where"></param> //  to specify where this method will be executed, on the caller club or only locally or only on the callee club
        CResult InitDeviceContext( string domainGuid, string deviceNumber, SytaTec.EWhereToExecute where = SytaTec.EWhereToExecute.None, /*To avoid refetching user*/  CContact userFound = null );

        /// <summary>
        /// Not an operation contract, so picking a monitor by EProtocol and domain is open only to
        /// in-process callers; getGenericMonitorByString takes the protocol as text instead of an
        /// EProtocol value.
        /// </summary>
        IGenericMonitor getGenericMonitor( EProtocol protocol, string domainGuid ); //CTwsSofManager

        IGenericMonitor getGenericMonitorByString( string protocol, string domainGuid ); //CTwsSofManager 
        
        #region Event

        /// <summary>
        /// Has [OperationContract] but no WebGet or WebInvoke, so on a webHttp endpoint WCF maps it
        /// to POST by default. It takes no token and is a separate operation from
        /// TWS_WaitForGenericEvent, which takes a token and is not exposed.
        /// </summary>
        [OperationContract]
        CGenericEvent TWs_WaitForGenricEvent();

        #endregion
        #region other

        /// <summary>
        /// Takes no arguments and returns a full CGenericConnection, which the endpoint serializes
        /// into the response body.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        CGenericConnection TWS_GetCGenericConnectionTest();

        /// <summary>
        /// Takes an int, the same type most action operations return, and turns it into a message
        /// string.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        string TWS_GetErrorMsg( int error );

        /// <summary>
        /// In-process form with no token; TWS_IsMyDevice adds the tokenGuid so remote callers can
        /// ask the same question.
        /// </summary>
        bool IsMyDevice( string Device );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        bool TWS_IsMyDevice( string tokenGuid, string Device );

        /// <summary>
        /// Looks up by user guid and is in-process only; the exposed TWS_GetDevicevmNumber works
        /// from a token and a device instead.
        /// </summary>
        string getMyvmNumber( string userGuid );

        #endregion
        #region TWS_Resolve

        /// <summary>
        /// Synchronous resolve; it has the same parameters as BeginResolve and the same signature
        /// as ResolveProcedureAsyncStub.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        CContact TWS_Resolve( string tokenGuid, string number );

        /// <summary>
        /// Same inputs as TWS_Resolve but returns a CGenericUser instead of a CContact.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        CGenericUser TWS_ResolveForCall(string tokenGuid, string number);

        /// <summary>
        /// Takes two numbers, the supervised one and the one being searched, plus the token.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        CContact TWS_ResolveForSupervistion( string tokenGuid, string supervisedNumber, string searchNumber );

        /// <summary>
        /// With AsyncPattern = true, WCF exposes this Begin/End pair as a single operation named
        /// Resolve. The dispatcher calls BeginResolve, waits for the callback, then calls
        /// EndResolve with the returned IAsyncResult. The contract and web attributes must sit on
        /// the Begin method only.
        /// </summary>
        [OperationContract( AsyncPattern = true ), WebInvoke( Method = "GET" )]
        IAsyncResult BeginResolve( string tokenGuid, string number, AsyncCallback callback, object asyncState );

        /// <summary>
        /// Must receive the IAsyncResult that BeginResolve returned; it yields the CContact, the
        /// same type TWS_Resolve returns synchronously. It carries no [OperationContract] because
        /// the pair counts as one operation.
        /// </summary>
        CContact EndResolve( IAsyncResult result );

        #endregion
        #region TWS_NormalizeNumber

        /// <summary>
        /// Exposed wrapper that takes a token; NormalizeNumber below does the same with no token
        /// and is in-process only.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        string TWS_NormalizeNumber( string tokenGuid, string szTo );

        /// <summary>
        /// Not exposed, and has no token or domain argument.
        /// </summary>
        string NormalizeNumber( string szTo );

        #endregion
        #region SMS

        /// <summary>
        /// Exposed SMS normalization keyed by token, while the in-process form below takes a domain
        /// guid instead.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        string TWS_NormalizeSMSNumber( string tokenGuid, string szTo );

        /// <summary>
        /// In-process only; the domain is passed directly as guidDomain rather than derived from a
        /// token.
        /// </summary>
        string NormalizeSMSNumber( string guidDomain, string szTo );

        #endregion
        
        #region TWS_ResolveNumber

        /// <summary>
        /// Exposed resolve keyed by the caller's token.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        string TWS_ResolveNumber( string tokenGuid, string szTo );

        /// <summary>
        /// Adds an explicit userGuid next to the token, so the number is resolved for that user.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        string TWS_ResolveNumberByUserGuid( string tokenGuid, string userGuid, string szTo );
        /// <summary>
        /// The two TWS_ResolveNumber overloads can share a name because only the token form is an
        /// operation contract; WCF rejects two operations with the same name unless one is given a
        /// distinct Name.
        /// </summary>
        string TWS_ResolveNumber( string szTo );
        #endregion
       
        #region Monitoring

        /// <summary>
        /// The monitoring operations take a domain guid and a protocol string, not a token. A void
        /// GET operation returns an empty response body.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        void TWS_StartSysLog( string domainGuid, string protocol, string Ip );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        void TWS_StopSysLog( string domainGuid, string protocol );

        /// <summary>
        /// Like TWS_StartSysLog, but the extra argument is a device rather than an IP.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        void TWS_StartPduTrace( string domainGuid, string protocol, string device );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        void TWS_StopPduTrace( string domainGuid, string protocol );

        /// <summary>
        /// Takes no arguments at all, so no domain or protocol narrows the trace.
        /// </summary>
        [OperationContract,WebInvoke( Method = "GET" )]
        void TWS_StartRawPduTrace();

        [OperationContract, WebInvoke(Method = "GET" )]
        void TWS_StopRawPduTrace();
        #endregion

        /// <summary>
        /// Token-based wait that is not exposed; the exposed event wait takes no arguments.
        /// </summary>
        string TWS_WaitForGenericEvent(string tokenGuid);
        #region new query

        /// <summary>
        /// Only TWS_QueryCCosByDevice in this group is an operation contract. The connection
        /// queries and the default-device and active variants are reachable only in process.
        /// </summary>
        CGenericConnection TWS_QueryConnection( string tokenGuid, string szDevice, string szCall );

        /// <summary>
        /// Takes only a device, with no token and no domain argument.
        /// </summary>
        CGenericConnection TWS_QueryConnectionActiveFromAllDomain( string szDevice );

        /// <summary>
        /// Returns every connection for the device as an array, where TWS_QueryConnection returns
        /// one connection picked by call id.
        /// </summary>
        CGenericConnection[] TWS_QueryConnectionsByDevice( string togenGuid, string szDevice );
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        CGenericCCo[] TWS_QueryCCosByDevice( string tokenGuid, string szDevice );

        /// <summary>
        /// Takes only the token, so whatever device it queries must come from state tied to that
        /// token.
        /// </summary>
        CGenericCCo[] TWS_QueryCCosByDefaultDevice( string tokenGuid );

        CGenericConnection TWS_GetActiveConnection( string tokenGuid, string szDevice );

        CGenericCCo TWS_GetActiveCCo( string tokenGuid, string szDevice );
        #endregion

        #region new action
        /// <summary>
        /// Of the next-action methods, only TWS_GetDevicevmNumber and TWS_SetNextActionCall are
        /// exposed; the Active and Exec variants are in-process only.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        string TWS_GetDevicevmNumber( string tokenGuid, string szDevice );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        bool TWS_SetNextActionCall( string tokenGuid, string szCall, string szDevice, string szAction );

        /// <summary>
        /// Identifies the call by device alone, where TWS_SetNextActionCall also needs a call id.
        /// </summary>
        bool TWS_SetNextActionCallActive( string tokenGuid, string szDevice, string szAction );

        /// <summary>
        /// Exec variants take a destination szTo where the Set variants take an action string.
        /// </summary>
        bool TWS_ExecNextActionCall( string tokenGuid, string szCall, string szDevice, string szTo );

        bool TWS_ExecNextActionCallActive( string tokenGuid, string szDevice, string szTo );
        #endregion

        //Test
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        bool TWS_SendUdpMessage( string tokenGuid, string szDevice, string szSender, string szMessage, string szApp );
        #region Monitor

        /// <summary>
        /// Start and stop take an application name next to the device and return an int result.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_WebStartMonitor( string tokenGuid, string szApp, string szDevice );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_WebStopMonitor( string tokenGuid, string szApp, string szDevice );

        /// <summary>
        /// Stops monitoring with no application argument and returns bool, unlike
        /// TWS_WebStopMonitor.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        bool TWS_StopMonitor( string tokenGuid, string szDevice );

        /// <summary>
        /// Resets by device alone, with no application argument.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_WebResetDeviceMonitor( string tokenGuid, string szDevice );
        #endregion

        #region Virtual Sip

        /// <summary>
        /// Same inputs as the monitor start and stop operations: token, application and device.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_WebRegisterVirtualSip( string tokenGuid, string szApp, string szDevice );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_WebUnRegisterVirtualSip( string tokenGuid, string szApp, string szDevice );
        #endregion

        #region Action
        /// <summary>
        /// Names the call by device alone and sends the digit string in szDTMF.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_ActionSendDTMFActiveCall( string tokenGuid, string szDevice, string szDTMF );

        /// <summary>
        /// Needs both the call id and the device of the offered call.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_AcceptOfferingCall( string tokenGuid, string szCall, string szDevice );

        /// <summary>
        /// Takes two call and device pairs, one for the active call and one for the held call.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_AlternateCall( string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev );

        /// <summary>
        /// Device-only form: the active and held calls are not passed in, so they must be found
        /// from the device.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_AlternateCallActive( string tokenGuid, string szDevice );

        /// <summary>
        /// Token-only form; no call or device argument is passed.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_AlternateCallActiveByDefaultDevice( string tokenGuid );

        /// <summary>
        /// Returns the number as a string, while TWS_Bis performs the action and returns an int.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        string TWS_GetBisNumber( string tokenGuid, string szDevice );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_Bis( string tokenGuid, string szDevice );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_BisByDefaultDevice( string tokenGuid );

        /// <summary>
        /// Explicit form naming the call; the queued variants below take only the device or only
        /// the token.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_AnswerCall( string tokenGuid, string szCall, string szDevice );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_AnswerCallQueued( string tokenGuid, string szDevice );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_AnswerCallQueuedByDefaultDevice( string tokenGuid );
        // Pick Up
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_AutoAnswerCallFrom( string tokenGuid, string szDevice, string szFrom );

        // Pick Up
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_AutoAnswerCallFromByDefaultDevice( string tokenGuid, string szFrom );

        /// <summary>
        /// Explicit form with call id and device; the Active variant takes the device alone.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_CallbackConnection( string tokenGuid, string szCall, string szDevice );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_CallbackConnectionActive( string tokenGuid, string szDevice );

        /// <summary>
        /// Clears one connection named by call id and device.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_ClearConnection( string tokenGuid, string szCall, string szDevice );

        /// <summary>
        /// Adds a second device argument alongside the call and device used by TWS_ClearConnection.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET" )]
        int TWS_ConferenceClearConnection(string tokenGuid, string szCall, string szDevice, string szotherDevice);

        /// <summary>
        /// Device-only form of clearing a connection.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_ClearConnectionActive( string tokenGuid, string szDevice );

        /// <summary>
        /// Token-only form; TWS_ClearConnectionActiveByDefaultDevice has the same signature and is
        /// exposed as a separate operation.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_ClearActiveCallByDefaultDevice( string tokenGuid );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_ClearConnectionActiveByDefaultDevice(string tokenGuid);

        /// <summary>
        /// Uses the same active and held call and device pairs as TWS_AlternateCall.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_ConferenceCall( string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_ConferenceCallActive( string tokenGuid, string szDevice );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_ConferenceCallActiveByDefaultDevice( string tokenGuid );

        /// <summary>
        /// Needs the current call, its device and the destination szTo for the consultation.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_ConsultationCall( string tokenGuid, string szCall, string szDevice, string szTo );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_ConsultationCallActive( string tokenGuid, string szDevice, string szTo );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_ConsultationCallActiveByDefaultDevice( string tokenGuid, string szTo );

        /// <summary>
        /// Divert family: the explicit forms take call id, device and destination, while the Active
        /// and Queued forms drop the call id.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_DivertCall( string tokenGuid, string szCall, string szDevice, string szTo );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_DivertCallFromQueue( string tokenGuid, string szCall, string szDevice, string szTo );

        /// <summary>
        /// Same as TWS_DivertCallFromQueue plus an extra szCaller argument.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_DivertCallFromQueue2( string tokenGuid, string szCall, string szDevice, string szTo, string szCaller );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_DivertCallActive( string tokenGuid, string szDevice, string szTo );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_DivertCallQueued( string tokenGuid, string szDevice, string szTo );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_DivertCallQueuedByDefaultDevice( string tokenGuid, string szTo );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_DivertQueueCall( string tokenGuid, string szCall, string szDevice, string szTo );

        /// <summary>
        /// Explicit hold naming call id and device; the Active and ByDefaultDevice forms drop those
        /// arguments in turn.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_HoldCall( string tokenGuid, string szCall, string szDevice );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_HoldCallActive( string tokenGuid, string szDevice );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_HoldCallActiveByDefaultDevice( string tokenGuid );
        // Pick Up
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_InterceptCall( string tokenGuid, string szDevice, string szTo );
        // Pick Up
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_InterceptCallByDefaultDevice( string tokenGuid, string szTo );
        /// <summary>
        /// Device-based call to szTo; the ByDefaultDevice form drops the device argument.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_MakeCall( string tokenGuid, string szDevice, string szTo );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_MakeCallByDefaultDevice( string tokenGuid, string szTo );

        /// <summary>
        /// Takes two numbers and no device, so the device must come from the token's context.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_MakeCallbackByDefaultDevice( string tokenGuid, string szNum1, string szNum2 );
        // Sur le poste du user faire un Queue query
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_QueryDevice( string tokenGuid, string userGuid, short f );

        /// <summary>
        /// Forward information is available by user guid or by device, in two separate operations.
        /// </summary>
        [OperationContract, WebInvoke( Method = "GET" )]
        CForwardInfo TWS_QueryDeviceForwardInfo( string tokenGuid, string userGuid );
        [OperationContract, WebInvoke( Method = "GET" )]
        CForwardInfo TWS_QueryDeviceForwardInfoByDevice( string tokenGuid, string szDevice );

        /// <summary>
        /// intType is a short in these four forward setters; its values are not defined in this
        /// contract.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_SetForwardOn( string tokenGuid, string userGuid, string szTo, short intType );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_SetForwardOnByDevice( string tokenGuid, string szDevice, string szTo, short intType );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_SetForwardOff( string tokenGuid, string userGuid, short intType );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_SetForwardOffByDevice( string tokenGuid, string szDevice, short intType );

        /// <summary>
        /// The only POST operation here, which lets the two CForwardInfo arguments travel in the
        /// request body; the default query-string converter handles only simple types such as
        /// strings, numbers and enums.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "POST" )] 
        CForwardInfo TWS_SetAllForwards( string tokenGuid, string userGuid, CForwardInfo fwdToDelete, CForwardInfo fwdToSet );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_ForwardUpdate( string tokenGuid, string userGuid );

        /// <summary>
        /// bState comes from the query string and must parse as a bool, true or false.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_SetMessageLight( string tokenGuid, string userGuid, bool bState );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_SnapshotDevice( string tokenGuid, string szDevice );

        /// <summary>
        /// Takes the current call and its device plus the held call and its device.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_ReconnectCall( string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDevice );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_ReconnectCallActive( string tokenGuid, string szDevice );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_ReconnectCallActiveByDefaultDevice( string tokenGuid );

        /// <summary>
        /// Explicit retrieve naming a call; the Held and ByDefaultDevice forms leave the held call
        /// to be found by device or token.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_RetrieveCall( string tokenGuid, string szCall, string szDevice );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_RetrieveCallHeld( string tokenGuid, string szDevice );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_RetrieveCallHeldByDefaultDevice( string tokenGuid );

        /// <summary>
        /// Single-step transfer of a named call to szTo; the Active forms drop the call id and then
        /// the device.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_SingleStepTrans( string tokenGuid, string szCall, string szDevice, string szTo );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_SingleStepTransActive( string tokenGuid, string szDevice, string szTo );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_SingleStepTransActiveByDefaultDevice( string tokenGuid, string szTo );

        /// <summary>
        /// Uses the same current and held call and device pairs as conference and alternate.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_TransferCall( string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDev );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_TransferCallTransActive( string tokenGuid, string szDevice );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_TransferCallActiveByDefaultDevice( string tokenGuid );

        /// <summary>
        /// Parks a named call toward szTo; only a token-only variant exists besides this one.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_ParkCall( string tokenGuid, string szCall, string szDevice, string szTo );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_ParkCallActiveByDefaultDevice( string tokenGuid, string szTo );

        /// <summary>
        /// Takes a prefix and an argument string with no device argument.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_SendFacility( string tokenGuid, string szPrefix, string szArg );

        /// <summary>
        /// state is a plain int whose values are not defined in this contract.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_SetAgentState( string tokenGuid, string agentId, int state );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_AgentLogin( string tokenGuid, string szDevice, string agentDevice, string agentID, string agentGroup, string password );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_AgentLogout( string tokenGuid, string szDevice, string agentID, string password );

        /// <summary>
        /// Returns the agent state as an int for a device; the ByDefaultDevice form takes the token
        /// only.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_QueryAgentState( string tokenGuid, string szDevice );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_QueryAgentStateByDefaultDevice( string tokenGuid );

        /// <summary>
        /// Lists device sets for a device; either TWS_SetMyActiveDeviceSet by id or
        /// TWS_SetMyActiveDeviceSetByName then selects one.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        CGenericDeviceSet[] TWS_GetMyDeviceSetList( string tokenGuid, string szDevice );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_SetMyActiveDeviceSet( string tokenGuid, string szDevice, string szId );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_SetMyActiveDeviceSetByName( string tokenGuid, string szDevice, string szName );

        /// <summary>
        /// In-process only, and takes the forward type as a string, unlike the short intType of the
        /// exposed forward setters.
        /// </summary>
        int TWS_SetForwardByFacility( string tokenGuid, string szTo, string szType );
        #endregion

        #region Message waiting

        #endregion
        #region data b2bua

        /// <summary>
        /// Call-data operations take no token; entries are keyed by a caller-chosen string, and add
        /// is passed through as a flag with the data.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_SetCallData( string key, string data, bool add );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        string TWS_GetCallData( string key );

        /// <summary>
        /// Moves data from oldkey to newkey, so later TWS_GetCallData calls must use the new key.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_ChangeKeyCallData( string oldkey, string newkey );

        #endregion
        #region vmProfil

        /// <summary>
        /// In-process only; takes a profile and a sequence string but no token or device.
        /// </summary>
        int TWS_vmExecByDefaulDevice( string vmProfile, string szSequence );

        string TWS_vmGetMyProfil( string vmNumber );

        #endregion


        #region moni

        /// <summary>
        /// The EProtocol argument arrives through the query string, which WCF converts to enum
        /// values by name.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        CProviderInfos[] TWS_GetProvidersState( string domainGuid, EProtocol protocol );

        /// <summary>
        /// The number range bounds are passed as strings, not integers.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        CDeviceInfos[] TWS_GetDevicesState( string domainGuid, EProtocol protocol, string firstNumber, string lastNumber );

        #endregion
        #region snd udp message event with session info server


        /// <summary>
        /// Exposed void operation that passes the user guid, class, application and an XML payload
        /// along with the token.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        void TWS_SendMessageEvent(
            string tokenGuid,
            string _userGuid,
            string _class,
            string _application,
            string _xmlEvent
            );
        #endregion

        #region Open make call

        /// <summary>
        /// Token-only form of the open make call; TWS_OpenMakeCall adds an explicit device.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_OpenMakeCallByDefaultDevice( string tokenGuid, string szTo );

        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_OpenMakeCall(string tokenGuid, string szDevice, string szTo);

        /// <summary>
        /// Takes domain and group names and two call arguments, with no token.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_Make2CallTransferInGroup(string DomainName, string GroupName, string FirstCall, string SecondCall);

        #endregion

        #region TWS GENERICSERVICE

        #region events service

        /// <summary>
        /// returns a new event identifier for a TelSup client to request an anonymous authenticated connection to the toksrv Event service
        /// TelSup client subsequently call TWS_DisconnectFromEvenService with this specific eventServiceGuidDescriptor
        /// </summary>
        /// <param name="tokenGuid"></param>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        string TWS_ConnectToEventService( string tokenGuid );

        /// <summary>
        /// closes TelSup client dedicated connection to the Event service
        /// </summary>
        /// <param name="eventId"></param>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        int TWS_DisconnectFromEventService( string eventId );

        /// <summary>
        /// polls an internal TelSup client dedicated queue for incoming events
        /// </summary>
        /// <param name="eventId"></param>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        CTLKGenericEvent TWS_GetEvent( string eventId );

        #region Presence Services
        /// <summary>
        /// get user presence status for a given username or email pattern
        /// </summary>
        /// <param name="username_or_email"></param>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        CMiniPresence TWS_GetUserPresence(string username_or_email);

        #endregion

        #region API Key Services

        /// <summary>
        /// Get API KEY List
        /// </summary>
        /// <param name="guidCompany"></param>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        CResult<CApiKey[]> TWS_GetApiKeys( string guidCompany );

        /// <summary>
        /// Create an api key
        /// </summary>
        /// <param name="servername"></param>
        /// <param name="guidCompany"></param>
        /// <param name="ownerguid"></param>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        CApiKey TWS_CreateApiKey( string servername, string guidCompany, string ownerguid );

        /// <summary>
        /// Delet an api key
        /// </summary>
        /// <param name="apiKeyGuid"></param>
        [OperationContract]
        [WebInvoke( Method = "GET" )]
        CResult TWS_DeleteApiKey( string apiKeyGuid );
        #endregion
        #endregion
        #endregion
    }


    /// <summary>
    /// Has the same parameters and return type as TWS_Resolve and BeginResolve's leading arguments,
    /// so it can wrap a synchronous resolve.
    /// </summary>
    public delegate CContact ResolveProcedureAsyncStub( string tokenGuid, string number );
    /// <summary>
    /// Matches TWS_GetEvent: it takes an event identifier string and returns a CTLKGenericEvent.
    /// </summary>
    public delegate CTLKGenericEvent GetEventProcedureAsyncStub( string idEventGuid );
}
