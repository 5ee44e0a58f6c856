namespace TWS_Context
{
	/// <summary>
	/// Names of the server ports, as keys of CContext.Ports. Each member's value is the default
	/// port (read as (int)EPortsName.X by 036; InternalEvent and CALWeb default to EventSupPort's
	/// port instead, see CDefaultPorts), so the values must stay distinct: ToString() of a member
	/// gives its key.
	/// </summary>
	public enum EPortsName
	{
		// Web services host (050): V4 services, and the V5/admin services.
		TWS_UnSecured = 8000,
		TWS_Secured = 8001,
		TWS_Tcp = 4502,
		TWS_Admin_UnSecured = 9001,
		TWS_Admin_Secured = 9011,

		// Event server (036). EventServer V3.x client port: the format 041's client uses on 9002.
		EventPort = 9002,
		EventAllPort = 9003,
		// EventServer V5 JSON API: "requests coming from port 9004 and 9014".
		JSONListenerPort = 9004,
		JSONListenerPortSSL = 9014,
		// Remote All-in-One port, the default 036 connects to (EvtServeur.List_TcpListenerAllRmt.Port).
		EventAllRmtPort = 9005,
		EventSupPort = 9007,
		JSONWebsock = 9008,
		JSONWebsockSSL = 9018,
		// Port of the event server that the connectors (007) send to; by default EventSupPort's
		// (CDefaultPorts), the one 036 takes connector events on.
		InternalEvent = 9009,
		// Port the toolkit web service (046) sends its events to; by default EventSupPort's, as
		// InternalEvent.
		CALWeb = 9010,

		// Chat hub (047): the SignalR host its clients (014, 041) reach at http://HOST:9006/signalr.
		SignalR = 9006,

		// SIP listener of the PJSIP connector (020).
		PORT_SIP = 5060,
		// WebRTC server, probed by the cleaning service (029).
		http = 8443,

		// Socket client of 038.
		TradingPort = 9020,
		MarketDataPort = 9021,
		ProfitLossPort = 9022
	}
}
