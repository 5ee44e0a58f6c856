/*
 * Stores one alert's text with an endpoint, a target device, two user names and two flags, all in
 * public fields.
 */
using DorsaLix;
using TWS_Logger;


using System.Net;
using RaldaNo;
using DorsaLix;
using System.Net.Sockets;
using System.Net.NetworkInformation;



namespace Telvirex.TWS.Server.VTI
{
    public class CAlert
    {
        public CAlert(string alert, ref IPEndPoint ep, string deviceTo, string user, string user2)
        {
			this.m_alert = alert;
            this.m_ep = ep;
            this.m_user = user;
            this.m_user2 = user2;
            this.m_deviceTo = deviceTo;
        }
        
        public string m_alert;
        public IPEndPoint m_ep;
        /// <summary>
        /// The constructor does not set this flag or m_bFindUser2, so both start false.
        /// </summary>
        public bool m_bFindUser;
        public bool m_bFindUser2;
        public string m_user;
        public string m_user2;
        public string m_deviceTo;
    }
}
