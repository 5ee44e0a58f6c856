/*
 * Describes one registered web client: an application name, optional device, alert type, the
 * endpoint used to reach it, and an optional voice endpoint. Each constructor maps the application
 * name to an EClientType, builds the lookup key "app|ip|port", and parses the IP into an
 * IPEndPoint; IPAddress.Parse throws FormatException on an unparsable address. The static Key
 * builds the same key format, so CGenericWebClientList can find or delete entries without an
 * instance.
 */
using System;
using System.Net;

using RaldaNo;

namespace Telvirex.TWS.GenericClass
{
	/// <summary>
	/// Summary description for CGenericWebClient.
	/// </summary>
	/// 
	[Serializable]
	public class CGenericWebClient
	{
		public string m_App;
		public string m_Device;
		public EClientType m_ClientType;
		/// <summary>
		/// Set to true by every parameterized constructor; CGenericWebClientList.Add clears it when
		/// the key is already present.
		/// </summary>
		public bool m_New;
		public string m_IPKey;
		public int m_Port;

		public int m_AlertType;
		public IPEndPoint m_EP;
		public IPAddress m_IP;

		public IPEndPoint m_EPVoice;
		public IPAddress m_IPVoice;

		public CGenericWebClient()
		{
		}

		public CGenericWebClient (string szApp, string szIP, int iPort, int iAlertType)
		{
			m_App = szApp;
			m_New = true;

			// Matching is exact and case-sensitive, so "presence" does not map to Presence; an
			// unknown name leaves m_ClientType at the enum's zero value.
			if (m_App == "VMWEB")
				m_ClientType = EClientType.Voicemail;
			else if (m_App == "CLWEB")
				m_ClientType = EClientType.CallLog;
			else if (m_App == "CONTACT")
				m_ClientType = EClientType.Contact;
			else if (m_App == "CORPORATE")
				m_ClientType = EClientType.Corporate;
			else if (m_App == "Presence")
				m_ClientType = EClientType.Presence;
			else if (m_App == "FAX")
				m_ClientType = EClientType.Fax;
			else if (m_App == "AXL")
				m_ClientType = EClientType.CISCO_AXL;
			else if (m_App == "TMGATEWAY")
				m_ClientType = EClientType.TMGateway;
			else if (m_App == "Meeting")
				m_ClientType = EClientType.Meeting;
			else if (m_App == "VMUSAGE")
				m_ClientType = EClientType.VMUsage;

			// For example, app "FAX", IP text x and port 8080 give "FAX|x|8080", the same string
			// Key returns for those inputs.
			m_IPKey = m_App + "|" + szIP + "|" + iPort;
			m_IP = IPAddress.Parse (szIP);
			m_Port = iPort;
			m_AlertType = iAlertType;
			m_EP = new IPEndPoint (m_IP, m_Port);
		}

		/// <summary>
		/// Same as the four-argument form but also records the device name; the device is not part
		/// of the key, so two devices at one endpoint share one key.
		/// </summary>
		public CGenericWebClient (string szApp, string szDevice, string szIP, int iPort, int iAlertType)
		{
			m_App = szApp;
			m_Device = szDevice;
			m_New = true;

			if (m_App == "VMWEB")
				m_ClientType = EClientType.Voicemail;
			else if (m_App == "CLWEB")
				m_ClientType = EClientType.CallLog;
			else if (m_App == "CONTACT")
				m_ClientType = EClientType.Contact;
			else if (m_App == "CORPORATE")
				m_ClientType = EClientType.Corporate;
			else if (m_App == "Presence")
				m_ClientType = EClientType.Presence;
			else if (m_App == "FAX")
				m_ClientType = EClientType.Fax;
			else if (m_App == "AXL")
				m_ClientType = EClientType.CISCO_AXL;
			else if (m_App == "TMGATEWAY")
				m_ClientType = EClientType.TMGateway;
			else if (m_App == "Meeting")
				m_ClientType = EClientType.Meeting;
			else if (m_App == "VMUSAGE")
				m_ClientType = EClientType.VMUsage;

			m_IPKey = m_App + "|" + szIP + "|" + iPort;
			m_IP = IPAddress.Parse (szIP);
			m_Port = iPort;
			m_AlertType = iAlertType;
			m_EP = new IPEndPoint (m_IP, m_Port);
		}

		public CGenericWebClient (string szApp, string szDevice, string szIP, int iPort, int iAlertType, string szIpVoice, int iPortVoice)
		{
			m_App = szApp;
			m_Device = szDevice;
			m_New = true;

			if (m_App == "VMWEB")
				m_ClientType = EClientType.Voicemail;
			else if (m_App == "CLWEB")
				m_ClientType = EClientType.CallLog;
			else if (m_App == "CONTACT")
				m_ClientType = EClientType.Contact;
			else if (m_App == "CORPORATE")
				m_ClientType = EClientType.Corporate;
			else if (m_App == "Presence")
				m_ClientType = EClientType.Presence;
			else if (m_App == "FAX")
				m_ClientType = EClientType.Fax;
			else if (m_App == "AXL")
				m_ClientType = EClientType.CISCO_AXL;
			else if (m_App == "TMGATEWAY")
				m_ClientType = EClientType.TMGateway;
			else if (m_App == "Meeting")
				m_ClientType = EClientType.Meeting;
			else if (m_App == "VMUSAGE")
				m_ClientType = EClientType.VMUsage;

			m_IPKey = m_App + "|" + szIP + "|" + iPort;
			m_Port = iPort;
			m_AlertType = iAlertType;
			m_IP = IPAddress.Parse (szIP);
			m_EP = new IPEndPoint (m_IP, m_Port);
			// A null or empty voice IP falls back to the main IP, while the voice port is used as
			// given.
			m_IPVoice = IPAddress.Parse (string.IsNullOrEmpty (szIpVoice) ? szIP : szIpVoice);
			m_EPVoice = new IPEndPoint (m_IPVoice, iPortVoice);
		}

		public static String Key (string szApp, string szIP, int iPort)
		{
			return szApp + "|" + szIP + "|" + iPort.ToString ();
		}
	}
}
