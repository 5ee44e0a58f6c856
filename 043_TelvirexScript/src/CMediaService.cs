using System.ServiceModel;

using Telvirex.TWS.GenericClass;

namespace Telvirex.Script
{
	/// <summary>
	/// Client side of the media web service of the web-services host (050's TWS_MediaWebSvc): the media channel sessions the script plays
	/// announcements on and passes calls on from. Only the operations the script calls, with the
	/// types its calls show; results are the EError codes (0 or more is success).
	/// </summary>
	[ServiceContract(Name = "IMediaWebSvc")]
	public interface IMediaService
	{
		[OperationContract]
		string TWS_GetFreeChannelSessionId(string domainGuid, string applicationName);

		[OperationContract]
		string TWS_GetDeviceNumberToCall(string sessionId);

		[OperationContract]
		string[] TWS_GetMediaDeviceNumberListByDomain(string domainGuid);

		[OperationContract]
		int TWS_AcceptCallFrom(string sessionId, string callerNumber, string device);

		[OperationContract]
		int TWS_AnswerCallQueuedAndWaitForEstablished(string sessionId);

		[OperationContract]
		CGenericCCo TWS_QueryCCo(string sessionId);

		[OperationContract]
		RaldaNo.ECCoState TWS_GetDeviceState(string sessionId);

		[OperationContract]
		int TWS_StartPlay(string sessionId, string path);

		[OperationContract]
		CGenericMediaDeviceEvent[] TWS_WaitForACallEvent(string sessionId, RaldaNo.EConnectionState state, int timeout);

		[OperationContract]
		CGenericMediaDeviceEvent[] TWS_WaitForCallEvent(string sessionId, int timeout);

		[OperationContract]
		CGenericMediaDeviceEvent[] TWS_WaitForCallEventInternal(string sessionId, int timeout);

		[OperationContract]
		CGenericMediaDeviceEvent[] TWS_WaitForVoiceEvent(string sessionId, RaldaNo.EGenericVoiceEvent voiceEvent, int timeout);

		[OperationContract]
		CGenericMediaDeviceEvent[] TWS_WaitForVoiceEventInternal(string sessionId, RaldaNo.EGenericVoiceEvent voiceEvent, int timeout);

		[OperationContract]
		int TWS_ConsultationCallActiveAndWaitForDelivered(string sessionId, string number, int timeout);

		[OperationContract]
		int TWS_ConsultationCallActiveAndWaitForEstablished(string sessionId, string number, int timeout);

		[OperationContract]
		int TWS_ReconnectCallActiveAndWaitForEstablished(string sessionId, int timeout);

		[OperationContract]
		int TWS_TransferCallActive(string sessionId);

		[OperationContract]
		int TWS_ClearConnectionActive(string sessionId);
	}

	/// <summary>
	/// The toolkit operations (046's IToolkitWebSvc) the script calls that the context's
	/// IToolkitService lacks; TWS_QueryCCosByDevice names a Telvirex.TWS.GenericClass type, which
	/// TWS_Context, standing below GenericClass, cannot.
	/// </summary>
	[ServiceContract(Name = "IToolkitWebSvc")]
	public interface IToolkitScriptService
	{
		[OperationContract]
		CGenericCCo[] TWS_QueryCCosByDevice(string tokenGuid, string szDevice);

		[OperationContract]
		int TWS_DivertCall(string tokenGuid, string szCall, string szDevice, string szTo);

		[OperationContract]
		int TWS_DivertCallQueued(string tokenGuid, string szDevice, string szTo);

		[OperationContract]
		int TWS_SetMessageLight(string tokenGuid, string userGuid, bool bState);
	}

	/// <summary>
	/// The media service of a domain and the script's toolkit operations, beside TWS_Context.CServices.
	/// </summary>
	public static class CServicesExtensions
	{
		/// <summary>
		/// The media web service that serves the domain: the one of the web-services host of this
		/// server, on its unsecured port, like CServices.Toolkit.
		/// </summary>
		public static IMediaService Media(this TWS_Context.CServices services, string guidDomain)
		{
			string address = "http://localhost:" + TWS_Context.CContext.Ports[TWS_Context.EPortsName.TWS_UnSecured.ToString()] + "/tws/TWS_MediaWebSvc/TWS_MediaWebSvc.svc";
			return new ChannelFactory<IMediaService>(new BasicHttpBinding(), new EndpointAddress(address)).CreateChannel();
		}

		public static CGenericCCo[] TWS_QueryCCosByDevice(this TWS_Context.IToolkitService toolkit, string tokenGuid, string szDevice)
		{
			return ScriptClient(toolkit).TWS_QueryCCosByDevice(tokenGuid, szDevice);
		}

		public static int TWS_DivertCall(this TWS_Context.IToolkitService toolkit, string tokenGuid, string szCall, string szDevice, string szTo)
		{
			return ScriptClient(toolkit).TWS_DivertCall(tokenGuid, szCall, szDevice, szTo);
		}

		public static int TWS_DivertCallQueued(this TWS_Context.IToolkitService toolkit, string tokenGuid, string szDevice, string szTo)
		{
			return ScriptClient(toolkit).TWS_DivertCallQueued(tokenGuid, szDevice, szTo);
		}

		public static int TWS_SetMessageLight(this TWS_Context.IToolkitService toolkit, string tokenGuid, string userGuid, bool bState)
		{
			return ScriptClient(toolkit).TWS_SetMessageLight(tokenGuid, userGuid, bState);
		}

		/// <summary>
		/// A client of the same toolkit service (same address) with the script's operations.
		/// </summary>
		private static IToolkitScriptService ScriptClient(TWS_Context.IToolkitService toolkit)
		{
			return new ChannelFactory<IToolkitScriptService>(new BasicHttpBinding(), ((IClientChannel)toolkit).RemoteAddress).CreateChannel();
		}
	}
}
