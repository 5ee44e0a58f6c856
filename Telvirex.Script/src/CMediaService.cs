using System.ServiceModel;

using Telvirex.TWS.GenericClass;

namespace Telvirex.Script
{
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
		public static TWS_MediaWebSvc.IMediaWebSvc Media(this TWS_Context.CServices services, string guidDomain)
		{
			string address = "http://localhost:" + TWS_Context.CContext.Ports[TWS_Context.EPortsName.TWS_UnSecured.ToString()] + "/tws/TWS_MediaWebSvc/TWS_MediaWebSvc.svc";
			return new ChannelFactory<TWS_MediaWebSvc.IMediaWebSvc>(new BasicHttpBinding(), new EndpointAddress(address)).CreateChannel();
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
