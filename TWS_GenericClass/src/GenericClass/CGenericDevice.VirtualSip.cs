/*
 * Registers the device's number with a SIP proxy as a virtual SIP endpoint and keeps that
 * registration refreshed. It also answers incoming SIP requests minimally, removes the
 * registration on shutdown, and reports call and server events to listeners.
 * PrepareVirtualSipDevice builds and connects sipClient, then calls SetVirtualSipRegister.
 * SendVirtualSipRegister, whose object parameter fits a timer callback, sends each REGISTER and
 * re-arms m_TimerSIPRegistering from m_SIPRegisteringTimeout. UnRegisterVirtualSip stops the
 * timer, sends REGISTER with Expires 0, and drops sipClient, so later refresh calls do nothing.
 * Connection events go as XML datagrams to each entry in m_WebClients; server errors go through
 * sendGenericEvent.
 */
using System;
using System.Text;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Xml;


using RaldaNo;
using DorsaLix;
using TWS_Logger;
using TWS_Context;
using System.Diagnostics;

using Independentsoft.Sip;
using Independentsoft.Sip.Methods;

namespace Telvirex.TWS.GenericClass
{
    public partial class CGenericDevice : IGenericDevice
    {
        //Sip REGISTER message
        public void SendVirtualSipRegister(object state)
        {
            // Stays 0 unless a usable expiry is read from the registrar's reply; 0 and 1 leave the
            // current timeout unchanged.
            int expTime = 0;
            try
            {
                // The lock is held only for the 250 ms sleep, not for the send. Concurrent callers
                // are spaced at least 250 ms apart, but their REGISTER requests can still overlap.
                lock (m_SIPRegisteringLock)
                    Thread.Sleep(250);
                // Null once UnRegisterVirtualSip has run, so a timer tick that fires afterwards
                // sends nothing and leaves the timer as it is.
                if (this.sipClient != null)
                {
                    Register requestRegister = new Register();
                    requestRegister.Uri = "sip:" + this.m_CDevice.SipConfiguration.Proxy;
                    requestRegister.From = new ContactInfo("sip:" + this.m_CDevice.Number + "@" + this.m_CDevice.SipConfiguration.Proxy);
                    requestRegister.Contact = new Contact("sip:" + this.m_CDevice.Number + "@" + this.sipClient.LocalIPEndPoint.ToString());
                    requestRegister.To = new ContactInfo("sip:" + this.m_CDevice.Number + "@" + this.m_CDevice.SipConfiguration.Proxy);
                    // Only for the two SAPCAP PBX types, a User-Agent header is added. It carries
                    // CContext.Version and the value getMacAddress returns for the local address.
                    if (this.m_pbxType == EPbxType.SAPCAP || this.m_pbxType == EPbxType.SAPCAPE)
                        requestRegister.Header.Add(StandardHeader.UserAgent, "TWS_EXE/" + CContext.Version +
                            " (Telvirex.TWS, 00:00:00:" + getMacAddress(this.sipClient.LocalIPEndPoint.Address.ToString()) + "; Client Version 1.0.0.0)");

                    // Asks for the current timeout, which may have been replaced by the
                    // registrar's value on an earlier successful round.
                    requestRegister.Expires = this.m_SIPRegisteringTimeout;

                    RequestResponse requestResponse = this.sipClient.SendRequest(requestRegister);
                    bool useRegTimeout = false;
                    // A 401 or 407 gets one authenticated retry. Other codes of 400 or more are
                    // neither logged nor retried, but the timer is still re-armed below with the
                    // unchanged timeout.
                    if (requestResponse.Response != null && requestResponse.Response.StatusCode >= 400)
                    {
                        if (requestResponse.Response.StatusCode == 401 || requestResponse.Response.StatusCode == 407)
                        {
                            // The challenge is acknowledged, credentials are added to the original
                            // request by Authentication, and that request is resent once.
                            this.sipClient.Ack(requestResponse.Response);
                            CLogger.Info(this.m_CDevice.Number + " Virtual REGISTER ({0} response received) : Resending", 
                                requestResponse.Response.StatusCode.ToString());
                            this.sipClient.Authentication(requestResponse.Request, requestResponse.Response);
                            requestResponse = this.sipClient.SendRequest(requestResponse.Request);
                            // A second challenge is only logged and useRegTimeout stays false, so
                            // the registrar's expiry is not taken from a rejected reply.
                            if (requestResponse.Response.StatusCode == 401 || requestResponse.Response.StatusCode == 407)
                                CLogger.Info(this.m_CDevice.Number + " Virtual REGISTER ({0} response received)", 
                                    requestResponse.Response.StatusCode.ToString());
                            else
                            {
                                CLogger.Info(this.m_CDevice.Number + " Virtual REGISTER ({0} response received)", 
                                    requestResponse.Response.StatusCode.ToString());
                                useRegTimeout = true;
                            }
                        }
                    }
                    else
                    {
                        // Any non-error reply counts as accepted, so its Contact or Expires value
                        // may become the new refresh interval.
                        useRegTimeout = true;
                        CLogger.Info(this.m_CDevice.Number + " Virtual REGISTER ({0} response received)", 
                                    requestResponse.Response.StatusCode.ToString());
                    }

                    // Only when detection is enabled is the registrar's granted expiry adopted.
                    // For example, a reply granting 1800 replaces a requested 3600.
                    if (useRegTimeout && m_detectRegisteringTimeout)
                    {
                        expTime = GetRegisterExpirationTimeoutFromContact(requestResponse.Response.Header);
                        if (expTime > 1)
                            this.m_SIPRegisteringTimeout = expTime;
                    }
                    CLogger.Info("Virtual REGISTER setting expiration timeout to {0}", this.m_SIPRegisteringTimeout);
                    // The timer fires one second before expiry, in milliseconds. For example, a
                    // timeout of 3600 gives a due time and period of 3,599,000 ms, so registration
                    // is renewed before the binding lapses.
                    this.m_TimerSIPRegistering.Change((this.m_SIPRegisteringTimeout - 1) * 1000, (this.m_SIPRegisteringTimeout - 1) * 1000);
                }
            }
            catch (Exception ex)
            {
                // Any exception skips the timer change, so the previous schedule stays in force.
                CLogger.Warn("Virtual REGISTER Failed {0}", ex.Message);
            }
        }

        public void PrepareVirtualSipDevice(object obj)
        {
            try
            {
                if (this.sipClient != null)
                {
                    // Handlers are detached from an existing client before it is replaced, so its
                    // events no longer reach this device.
                    this.sipClient.ReceiveRequest -= new ReceiveRequestEventHandler(this.OnReceiveRequest);
                    this.sipClient.ReceiveResponse -= new ReceiveResponseEventHandler(this.OnReceiveResponse);
                }
                // The stored password is passed through CHelps.Uncrypt before it is handed to the
                // SIP client for authentication.
                string pass = CHelps.Uncrypt(this.m_CDevice.SipConfiguration.Password);
                if (this.m_CDevice.SipConfiguration.Proxy.IndexOf(":") > 0)
                {
                    string[] proxy = this.m_CDevice.SipConfiguration.Proxy.Split(":".ToCharArray());
                    this.sipClient = new SipClient(proxy[0], Convert.ToInt32(proxy[1]), Independentsoft.Sip.ProtocolType.Udp, this.m_CDevice.Number, pass);
                }
                else
                {
                    this.sipClient = new SipClient(this.m_CDevice.SipConfiguration.Proxy, this.m_CDevice.SipConfiguration.ProxyPort, Independentsoft.Sip.ProtocolType.Udp, this.m_CDevice.Number, pass);
                }
                this.sipClient.ReceiveRequest += new ReceiveRequestEventHandler(this.OnReceiveRequest);
                this.sipClient.ReceiveResponse += new ReceiveResponseEventHandler(this.OnReceiveResponse);
                Telvirex.TWS.Server.CGenericProvider prov = (Telvirex.TWS.Server.CGenericProvider)this.m_provider;
                // The local address comes from the provider's endpoint. Port 0 lets the operating
                // system choose a free UDP port, which then appears in the Contact header.
                this.sipClient.LocalIPEndPoint = new IPEndPoint(IPAddress.Parse(prov.localEndPoint.Address.ToString()), 0);
                this.sipClient.Connect();
                // Registration is started only after Connect succeeds. An exception in any earlier
                // step skips it and is only logged.
                this.SetVirtualSipRegister();
            }
            catch (Exception ex)
            {
                CLogger.Warn("PrepareVirtualSip Error {0}", ex.Message);
            }
        }

        public void UnRegisterVirtualSip()
        {
            if (this.sipClient != null)
            {
                // The refresh timer is stopped first, so a timer tick cannot register again while
                // the binding is being removed.
                UnsetVirtualSipRegister();
                //(re)Register with 0 expire
                if (this.sipClient != null)
                {
                    Register requestRegister = new Register();
                    requestRegister.Uri = "sip:" + this.m_CDevice.SipConfiguration.Proxy;
                    requestRegister.From = new ContactInfo("sip:" + this.m_CDevice.Number + "@" + this.m_CDevice.SipConfiguration.Proxy);
                    requestRegister.Contact = new Contact("sip:" + this.m_CDevice.Number + "@" + this.sipClient.LocalIPEndPoint.ToString());
                    requestRegister.To = new ContactInfo("sip:" + this.m_CDevice.Number + "@" + this.m_CDevice.SipConfiguration.Proxy);
                    if (this.m_pbxType == EPbxType.SAPCAP || this.m_pbxType == EPbxType.SAPCAPE)
                        requestRegister.Header.Add(StandardHeader.UserAgent, "TWS_EXE/" + CContext.Version +
                            " (Telvirex.TWS, 00:00:00:"+ getMacAddress(this.sipClient.LocalIPEndPoint.Address.ToString()) +"; Client Version 1.0.0.0)");


                    // Expires 0 asks the registrar to remove this contact's binding.
                    requestRegister.Expires = 0;

                    RequestResponse requestResponse = this.sipClient.SendRequest(requestRegister);
                    if (requestResponse.Response != null && requestResponse.Response.StatusCode >= 400)
                    {
                        if (requestResponse.Response.StatusCode == 401 || requestResponse.Response.StatusCode == 407)
                        {
                            this.sipClient.Ack(requestResponse.Response);
                            this.sipClient.Authentication(requestResponse.Request, requestResponse.Response);
                            // The reply to the authenticated retry is not examined; the client is
                            // disconnected below whatever it returns.
                            this.sipClient.SendRequest(requestResponse.Request);
                        }
                        ClTrace.WriteLine(this.m_CDevice.Number+" REGISTER (expire = 0 - {0} response received)", requestResponse.Response.StatusCode.ToString());
                    }
                    else
                    {
                        // A missing reply is logged as "no" rather than failing.
                        ClTrace.WriteLine(this.m_CDevice.Number+" REGISTER (expire = 0 - {0} response received)", requestResponse.Response != null ? requestResponse.Response.StatusCode.ToString() : "no");
                    }
                }
                this.sipClient.Disconnect();
                // Clearing the field makes SendVirtualSipRegister and a second call to this method
                // do nothing.
                this.sipClient = null;
            }

        }


        /// <summary>
        /// Reads the expiry that the registrar granted, first from the Contact header and then from
        /// the Expires header. It returns 0 when neither yields a value above 1 and the Expires
        /// header is missing, or when parsing throws.
        /// </summary>
        int GetRegisterExpirationTimeoutFromContact(Header hd)
        {
            int exp = 0;
            try
            {
                string cont = hd[StandardHeader.Contact];
                if(cont!=null && cont.IndexOf(";expires=") >= 0 )
                {
                    string expAttr = String.Empty;
                    // Only the first ";expires=" in the header is used, even when several contacts
                    // are listed.
                    int i = cont.IndexOf(";expires=");

                    // When no comma follows the expires parameter it belongs to the last (or only)
                    // contact, so the value after it up to the end is taken; otherwise the value
                    // between it and the next "," is taken, in both cases up to any following ";".
                    if (cont.LastIndexOf(",") <= i)
                        expAttr = cont.Substring(i + ";expires=".Length).Split(';')[0].Trim();
                    else
                        expAttr = cont.Substring(i + ";expires=".Length, cont.IndexOf(",", i) - i - ";expires=".Length).Split(';')[0].Trim();

                    // Non-numeric text throws FormatException, which the catch turns into 0.
                    exp = Convert.ToInt32(expAttr);
                }
                // Falls back to the Expires header when Contact gave 0 or 1. Convert.ToInt32
                // returns 0 for a null string, so an absent header yields 0.
                if (exp <= 1)
                    exp = Convert.ToInt32(hd[StandardHeader.Expires]);
                CLogger.Info("Updating register timeout for agent {0} to {1}", this.m_CDevice.Number, exp);
            }
            catch (Exception e)
            {
                exp = 0;
                CLogger.Warn(e.Message);
            }
            return exp;
        }

        /// <summary>
        /// Keeps the virtual endpoint passive. An INVITE gets 100 Trying and 180 Ringing but no
        /// final answer from here. ACK is ignored; CANCEL, BYE, NOTIFY and INFO are accepted. Any
        /// other method gets no response from this handler.
        /// </summary>
        protected virtual void OnReceiveRequest(object sender, RequestEventArgs e)
        {
            switch (e.Request.Method)
            {
                case SipMethod.Invite:
                    {
                        this.sipClient.SendResponseTrying(e.Request);
                        this.sipClient.SendResponseRinging(e.Request);
                        break;
                    }
                case SipMethod.Ack:
                    {
                        break;
                    }
                case SipMethod.Cancel:
                    {
                        this.sipClient.AcceptRequest(e.Request);
                        break;
                    }
                case SipMethod.Bye:
                    {
                        this.sipClient.AcceptRequest(e.Request);
                        break;
                    }
                case SipMethod.Notify:
                    {
                        this.sipClient.AcceptRequest(e.Request);
                        break;
                    }
                case SipMethod.Info:
                    {
                        this.sipClient.AcceptRequest(e.Request);
                        break;
                    }
            }
        }

        /// <summary>
        /// Responses are ignored here; derived classes may override this to handle them.
        /// </summary>
        protected virtual void OnReceiveResponse(object sender, ResponseEventArgs e)
        {

        }

        /// <summary>
        /// Logs the exception message tagged with m_countId and the device. It also writes an Error
        /// event-log entry with the message, source and stack trace.
        /// </summary>
        public virtual void writeException(System.Exception ex, String source)
        {
            CLogger.Info("IS1srvC" + m_countId.ToString() + ": {0} " + source + " error:" + "\r\n {1}", this.m_Device,ex.Message);
            ClTraceEvt.WriteEvt("IS1 " + source + " error:" + "\r\n {0}", EventLogEntryType.Error, this.m_Device, ex.Message, ex.Source, ex.StackTrace);
        }

        /// <summary>
        /// Builds the event XML by string concatenation. An EXTERNAL connection is reported as
        /// Outbound and any other direction as Inbound. With no connection, an idle event for this
        /// device's own number is produced instead.
        /// </summary>
        public string getXMLConnectionEvent(int alertType, ref CGenericConnection connection, String application)
        {
            String xml = null;
            if (connection != null)
            {
                String dir;
                if (connection.m_connectionDirection == EConnectionDirection.EXTERNAL)
                    dir = CnDir.Outbound.ToString();
                else dir = CnDir.Inbound.ToString();

                xml = "<ROOT>";
                xml = xml + "<ALERT Type=\"" + application + "\" ";
                xml = xml + "Domain=\"" + this.m_domainName + "\" ";
                xml += "Session=\"\" />";
                xml = xml + "<CALL Direction=\"" + dir + "\">";
                xml = xml + "<CNDIR>" + connection.m_connectionDirection.ToString() + "</CNDIR>";
                xml = xml + "<CNID>" + connection.m_connectionId + "</CNID>";
                xml = xml + "<DEVID>" + connection.m_deviceNumber + "</DEVID>";
                // CLDPTY repeats the connection's device number, the same value as DEVID.
                xml = xml + "<CLDPTY>" + connection.m_deviceNumber + "</CLDPTY>";
                xml = xml + "<CNST>" + connection.m_currentState.ToString() + "</CNST>";
                xml = xml + "<REASON>" + connection.m_currentReason.ToString() + "</REASON>";
                // Display data comes from the connection's first speaker, index 0.
                xml = xml + "<USRDSP>" + connection.getGenericSpeaker(0).m_UserDisplay + "</USRDSP>";
                xml = xml + "<USRINFO>" + connection.getGenericSpeaker(0).m_UserInfoDisplay + "</USRINFO>";
                xml += "</ROOT>";

            }
            else
            {//agent none call event
                xml = "<ROOT>";
                xml = xml + "<ALERT Type=\"" + application + "\" ";
                xml = xml + "Domain=\"" + this.m_domainName + "\" ";
                xml += "Session=\"\" />";
                xml = xml + "<DEVID>" + this.m_Device + "</DEVID>";
                xml = xml + "<CLDPTY>" + this.m_Device + "</CLDPTY>";
                xml = xml + "<CNST>" + EConnectionState.CONN_IDLE.ToString() + "</CNST>";
                xml += "</ROOT>";
            }
            return xml;
        }

        /// <summary>
        /// Sends one UDP datagram per registered web client, each built with that client's
        /// application name as the alert type.
        /// </summary>
        public void WebClientSendConnectionEvent(CGenericConnection connection)
        {
            UdpClient senderSoc = new UdpClient();
            try
            {
                foreach (System.Collections.DictionaryEntry de in this.m_WebClients)
                {
                    CGenericWebClient wc = (CGenericWebClient)de.Value;
                    if (!wc.m_IP.Address.Equals(0L))
                    {

                        String xml = getXMLConnectionEvent(wc.m_AlertType, ref connection, wc.m_App);
                        if (xml != null)
                        {
                            // The XML is encoded in Windows code page 1252 before sending.
                            byte[] sendBytes = System.Text.Encoding.GetEncoding(1252).GetBytes(xml);
                            CLogger.Info("IS1srvC" + this.m_countId.ToString() + ": {0} Sending on {1} port {2}", this.m_Device, wc.m_IP, wc.m_Port);
                            try
                            {
                                // The inner catch lets the remaining clients still be served when
                                // one send fails. The datagram goes to m_EP, while the log line
                                // above shows m_IP and m_Port.
                                senderSoc.Send(sendBytes, sendBytes.Length, wc.m_EP);
                            }
                            catch (Exception ex)
                            {
                                this.writeException(ex, "WebClientSendConnectionEvent");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside a single send, such as building the XML or enumerating
                // m_WebClients.
                this.writeException(ex, "WebClientSendConnectionEvent");
            }
        }

        /// <summary>
        /// Each known error produces the same shape of XML with its own description. An error value
        /// without a case returns an empty string.
        /// </summary>
        public string getXMLServerErrorEvent(EServerError Error, ref CGenericWebClient wc)
        {
            string Xml = "";
            switch (Error)
            {
                case EServerError.SE_CONNECTION_FAILED:
                    {
                        Xml = "<ROOT>";
                        Xml = Xml + "<ALERT Type=\"" + wc.m_App + "\" ";
                        Xml += "Session=\"\" /><EVENT State=\"ACTIVE\" />";
                        Xml = Xml + "<CLDPTY>" + wc.m_Device + "</CLDPTY>";
                        Xml = Xml + "<CNID>" + EServerError.SE_CONNECTION_FAILED.ToString() + "</CNID>";
                        Xml += "<DESCRIPTION>connection failed</DESCRIPTION>";
                        Xml += "</ROOT>";
                        break;
                    }
                case EServerError.SE_SUPERVIZIO_INACTIVE:
                    {
                        Xml = "<ROOT>";
                        Xml = Xml + "<ALERT Type=\"" + wc.m_App + "\" ";
                        Xml += "Session=\"\" /><EVENT State=\"ACTIVE\" />";
                        Xml = Xml + "<CLDPTY>" + wc.m_Device + "</CLDPTY>";
                        Xml = Xml + "<CNID>" + EServerError.SE_CONNECTION_FAILED.ToString() + "</CNID>";
                        Xml += "<DESCRIPTION>supervision inactive</DESCRIPTION>";
                        Xml += "</ROOT>";
                        break;
                    }
                case EServerError.SE_OK:
                    {
                        Xml = "<ROOT>";
                        Xml = Xml + "<ALERT Type=\"" + wc.m_App + "\" ";
                        Xml += "Session=\"\" /><EVENT State=\"ACTIVE\" />";
                        Xml = Xml + "<CLDPTY>" + wc.m_Device + "</CLDPTY>";
                        Xml = Xml + "<CNID>" + EServerError.SE_CONNECTION_FAILED.ToString() + "</CNID>";
                        Xml += "<DESCRIPTION>device ok</DESCRIPTION>";
                        Xml += "</ROOT>";
                        break;
                    }
                case EServerError.SE_DEVICE_NOT_REGISTERED:
                    {
                        Xml = "<ROOT>";
                        Xml = Xml + "<ALERT Type=\"" + wc.m_App + "\" ";
                        Xml += "Session=\"\" /><EVENT State=\"ACTIVE\" />";
                        Xml = Xml + "<CLDPTY>" + wc.m_Device + "</CLDPTY>";
                        Xml = Xml + "<CNID>" + EServerError.SE_CONNECTION_FAILED.ToString() + "</CNID>";
                        Xml += "<DESCRIPTION>device not registered</DESCRIPTION>";
                        Xml += "</ROOT>";
                        break;
                    }
                case EServerError.SE_SERVER_UNAVAILABLE:
                    {
                        Xml = "<ROOT>";
                        Xml = Xml + "<ALERT Type=\"" + wc.m_App + "\" ";
                        Xml += "Session=\"\" /><EVENT State=\"ACTIVE\" />";
                        Xml = Xml + "<CLDPTY>" + wc.m_Device + "</CLDPTY>";
                        Xml = Xml + "<CNID>" + EServerError.SE_SERVER_UNAVAILABLE.ToString() + "</CNID>";
                        Xml += "<DESCRIPTION>server unavailable</DESCRIPTION>";
                        Xml += "</ROOT>";
                        break;
                    }
                case EServerError.SE_DEVICE_FAILED:
                    {
                        Xml = "<ROOT>";
                        Xml = Xml + "<ALERT Type=\"" + wc.m_App + "\" ";
                        Xml += "Session=\"\" /><EVENT State=\"ACTIVE\" />";
                        Xml = Xml + "<CLDPTY>" + wc.m_Device + "</CLDPTY>";
                        Xml = Xml + "<CNID>" + EServerError.SE_DEVICE_FAILED.ToString() + "</CNID>";
                        Xml += "<DESCRIPTION>server unavailable</DESCRIPTION>";
                        Xml += "</ROOT>";
                        break;
                    }
            }
            return Xml;
        }

        public void WebClientSendServerErrorEvent(EServerError Error)
        {
            UdpClient senderSoc = new UdpClient();
            try
            {
                // Only SE_DEVICE_FAILED is logged; every error still updates m_LastError.
                if (Error == EServerError.SE_DEVICE_FAILED)
                    CLogger.Info("IS1srvC" + this.m_countId.ToString() + ": {0} Server Error {1}", this.m_Device, Error);
                this.m_LastError = Error;
                // The event carries only the error's name and is dispatched through
                // sendGenericEvent rather than the UDP path used for connection events.
                CGenericServerEvent se = new CGenericServerEvent(Error.ToString());
                sendGenericEvent(se);
            }
            catch (Exception ex)
            {
                this.writeException(ex, "WebClientSendServerErrorEvent");
            }
        }
    }
}
