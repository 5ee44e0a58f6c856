/*
 * Connection to a PBX link that is started, restarted and stopped and counts its devices alongside
 * a settable m_maxDevices. It sends PDUs as raw bytes or as objects in several forms: SIP session
 * and invite messages, XML editions, admin, HTTP, and a translate-then-send path. Each of these
 * sends returns a long. Notifications go out through three events: ProviderEvent, m_RestartEvent
 * and m_DisconnectedEvent, the last two carrying a guid string.
 */
using System.Net;
using RaldaNo;

namespace Telvirex.TWS.GenericClass
{
	public delegate void ProviderEventHandler(object sender, ProviderEventArgs e);

    public interface IGenericProvider
	{

    void Shutdown();

    void AddDevice(string device);
    void RemoveDevice(string device);

    IPEndPoint endPoint { get; set; }
    EProviderStatus m_Status { get; set; }
    int m_maxDevices { get; set; }
    /// <summary>
    /// Read-only through this interface, so callers cannot adjust the device count directly.
    /// </summary>
    int m_curDevices { get; }
    string m_Id { get; set; }

    string m_sipDomain { get; set; }

    EPbxType m_pbxType { get; set; }
    int m_PbxVersion { get; set; }
    EProcoleSubType m_ProtocolSubType { get; set; }
    EProtocol m_ProtocolType { get; set; }

    int m_tosValue { get; set; }

    void    Start();
    void    Restart();
    void    Stop();
		/// <summary>
		/// SendPDU has two overloads: this one takes already encoded bytes, the one below takes a
		/// PDU object.
		/// </summary>
		long	  SendPDU(byte[] pduEnc);

  
    event ProviderEventHandler ProviderEvent;
		event RestartEvent   m_RestartEvent;
    event DisconnectedEvent m_DisconnectedEvent;
		bool m_Connected { get; }
		long getNextInvId();
    long SendPDU(object m_pdu);
    long SendPDUFromLCS(object m_pdu);
    long SendAdminPDU(object m_pdu);
    bool IsMyProvider(object providerKey);

    long SendSipInfoPDU(string device, object objPdu);
    long SendSipInvitePDU(string device, object objPdu);
    long SendSipReInvitePDU(string device, object objPdu);
    long OpenSipSession(string device, object objPdu);
    long OpenSipSessionEd4(string device, object objPdu);
    long CloseSipSession(string device, object objPdu);

    long OpenSipSessionToEndPoint(string device, object objPdu, IPEndPoint endPoint);
    long SendSipPDUToEndPoint(string device, object objPdu, IPEndPoint endPoint);

    long SendXmlEd3PDU(object objPdu);
    long SendXmlEd4PDU(object objPdu);
    long SendXmlEd5PDU(object objPdu);

    long SendHTTPPDU(string device, object objPdu,string user, string password);

    long TranslateAndSendPDU(object objPUD);
  }
}
