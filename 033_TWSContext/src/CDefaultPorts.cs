using System;
using System.Collections.Generic;

namespace TWS_Context
{
	/// <summary>
	/// Default ports: every EPortsName member by name, with its value.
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

			return ports;
		}
	}
}
