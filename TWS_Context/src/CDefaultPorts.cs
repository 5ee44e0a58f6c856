using System;
using System.Collections.Generic;

namespace TWS_Context
{
	/// <summary>
	/// Default ports: every EPortsName member by name, with its value, but for the connectors'
	/// event server port (InternalEvent, CALWeb), which is EventSupPort's.
	/// </summary>
	public static class CDefaultPorts
	{
		static private readonly Dictionary<string, int> _instance = build();

		static public Dictionary<string, int> Instance
		{
			get { return _instance; }
		}

		static private Dictionary<string, int> build()
		{
			var ports = new Dictionary<string, int>();

			foreach (EPortsName name in Enum.GetValues(typeof(EPortsName)))
			{
				ports[name.ToString()] = (int)name;
			}

			// The connectors send their events to the event server's connector listener (036 takes
			// them on EventSupPort only), so by default they name its port.
			ports[EPortsName.InternalEvent.ToString()] = (int)EPortsName.EventSupPort;
			ports[EPortsName.CALWeb.ToString()] = (int)EPortsName.EventSupPort;

			return ports;
		}
	}
}
