using System.ServiceModel;

namespace TWS_Context
{
	/// <summary>
	/// Client side of the toolkit web service (046 SytaTec, contract IToolkitWebSvc), holding the
	/// operations that the server parts call on it.
	/// </summary>
	[ServiceContract(Name = "IToolkitWebSvc")]
	public interface IToolkitService
	{
		[OperationContract]
		string TWS_NormalizeNumber(string tokenGuid, string szTo);

		// Forwards, as the event server (036) sets and checks them.
		[OperationContract]
		DorsaLix.CForwardInfo TWS_QueryDeviceForwardInfo(string tokenGuid, string userGuid);

		[OperationContract]
		DorsaLix.CForwardInfo TWS_QueryDeviceForwardInfoByDevice(string tokenGuid, string szDevice);

		[OperationContract]
		int TWS_SetForwardOnByDevice(string tokenGuid, string szDevice, string szTo, short intType);

		[OperationContract]
		int TWS_SetForwardOffByDevice(string tokenGuid, string szDevice, short intType);

		// Virtual SIP device of a web client (036's SIP call filter).
		[OperationContract]
		int TWS_WebRegisterVirtualSip(string tokenGuid, string szApp, string szDevice);

		[OperationContract]
		int TWS_WebUnRegisterVirtualSip(string tokenGuid, string szApp, string szDevice);

		[OperationContract]
		DorsaLix.CForwardInfo TWS_SetAllForwards(string tokenGuid, string userGuid, DorsaLix.CForwardInfo fwdToDelete, DorsaLix.CForwardInfo fwdToSet);
	}

	/// <summary>
	/// Clients of the web services that the web-services host (050) runs on this server.
	/// </summary>
	public class CServices
	{
		/// <summary>
		/// The toolkit web service that serves the domain: the one of the web-services host of
		/// this server, on its unsecured port (CContext.Ports, TWS_UnSecured).
		/// </summary>
		public IToolkitService Toolkit(string guidDomain)
		{
			string address = "http://localhost:" + CContext.Ports[EPortsName.TWS_UnSecured.ToString()] + "/tws/SytaTec/SytaTec.svc";
			return new ChannelFactory<IToolkitService>(new BasicHttpBinding(), new EndpointAddress(address)).CreateChannel();
		}
	}
}

namespace TWS_ContextSvc
{
	/// <summary>
	/// The server parts' access to the web services (CServices).
	/// </summary>
	public static class CContextSvc
	{
		private static readonly TWS_Context.CServices _services = new TWS_Context.CServices();

		public static TWS_Context.CServices Services
		{
			get { return _services; }
		}
	}
}
