/*
 * Bridges socket connection events to a SIP layer and defines the provider types that sit on top
 * of it. SocketServiceEvent starts receiving when a connection opens and tells the shared
 * PJSIPService. It reports disconnects and socket exceptions to that service in the same way. On
 * each read it decodes the bytes as UTF-8, passes the text to an optional delegate, and re-arms
 * receiving. CSIPProvider keeps a string-keyed dictionary of CProvider instances. CProvider takes
 * its settings from a CPbxLink, keeps an invoke-id counter, and logs in through its CSIPProvider
 * before its base class.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Telvirex.TWS.Server.SocketsEx;
using RaldaNo;
using TWS_Logger;
using DorsaLix;
using TWS_Context;
using System.Windows;
using Telvirex.TWS.GenericClass;
using System.Runtime.CompilerServices;
using System.Runtime.Caching;
using Telvirex.TWS.GenericServices;
using static System.Net.Mime.MediaTypeNames;
using System.Runtime.Remoting.Messaging;
using System.Reflection.Emit;
using System.Security.Policy;
using pjsip;

namespace Telvirex.TWS.Server.SIP
{
    public class SocketServiceEvent : BaseSocketService
    {
        /// <summary>
        /// When null, received text is only logged and no handler sees it.
        /// </summary>
        OnEventServerHandler m_serverDelegate = null;
        ESocketServerType m_socketType;
        /// <summary>
        /// Only the two-argument constructor assigns this; the parameterless one leaves it and the
        /// delegate null.
        /// </summary>
        PJSIPService sipService;
        public SocketServiceEvent()
        {
            m_serverDelegate = null;
        }
        public SocketServiceEvent(OnEventServerHandler eventDelegate, ESocketServerType st)
        {
            m_serverDelegate = eventDelegate;
            m_socketType = st;
            sipService = PJSIPService.Instance;
        }
        #region BaseSocketService Members

        public override void OnConnected(ConnectionEventArgs e)
        {
            try
            {
                if ((object)e == null || (object)e.Connection == null)
                    return;
                // Builds a log tag such as
                // "Sec_<id>_<hostType>_<name>_<encrypt>_<compression>_<remoteEndPoint>". It is
                // used only for the debug line below.
                StringBuilder sb = new StringBuilder();
                sb.Append("Sec_" + e.Connection.ConnectionId.ToString() + "_");
                sb.Append(e.Connection.Host.HostType.ToString() + "_");
                sb.Append(e.Connection.Creator.Name + "_");
                sb.Append(e.Connection.Creator.EncryptType.ToString() + "_");
                sb.Append(e.Connection.Creator.CompressionType.ToString() + "_");
                sb.Append(e.Connection.RemoteEndPoint.ToString());
                // Receiving is started before the SIP service learns of the connection.
                e.Connection.BeginReceive();
                sipService.Connected(e.Connection);
                CLogger.Debug("New socket SIP: {0}", sb.ToString());
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        public override void OnDisconnected(ConnectionEventArgs e)
        {
            try
            {
                // The base handler runs before the null check, so it is called even when e or its
                // connection is null.
                base.OnDisconnected(e);
                if ((object)e == null || (object)e.Connection == null)
                    return;
                StringBuilder sb = new StringBuilder();
                sb.Append("Sec_" + e.Connection.ConnectionId.ToString() + "_");
                sb.Append(e.Connection.Host.HostType.ToString() + "_");
                sb.Append(e.Connection.Creator.Name + "_");
                sb.Append(e.Connection.Creator.EncryptType.ToString() + "_");
                sb.Append(e.Connection.Creator.CompressionType.ToString() + "_");
                sb.Append(e.Connection.RemoteEndPoint.ToString());
                // The service is notified without the connection, so it is not told which socket
                // closed.
                sipService.OnDisconnected();
                CLogger.Debug("Client {0} closed", sb.ToString());
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        public override void OnException(ExceptionEventArgs e)
        {
            try
            {
                base.OnException(e);
                // A socket exception is reported to the SIP service exactly like a disconnect.
                sipService.OnDisconnected();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        public override void OnReceived(MessageEventArgs e)
        {

            string szBuffer = null;
            try
            {
                if ((object)e == null || (object)e.Connection == null)
                    return;
                if (e.Buffer != null && e.Buffer.Length > 0)
                {
                    // Each buffer is decoded on its own, so a multi-byte UTF-8 character split
                    // across two reads decodes as replacement characters.
                    szBuffer = Encoding.UTF8.GetString(e.Buffer);
                    if (m_serverDelegate != null)
                    {
                        try
                        {
                            m_serverDelegate(e.Connection, szBuffer);
                        }
                        catch (Exception ex)
                        {
                            CLogger.Error(ex, true);
                        }
                    }
                    CLogger.Debug("Received: {0}", szBuffer ?? "");

                }
                // Receiving is re-armed even when the buffer is null or empty, so an empty read
                // does not stop further reads. An exception thrown by the delegate is logged and
                // does not skip this line.
                e.Connection.BeginReceive();
            }
            catch (Exception ex)
            {


                // szBuffer is still null here if the failure came before decoding.
                CLogger.Debug("Received: {0}", szBuffer);
                CLogger.Error(ex, true);
            }
        }
        #endregion

    }

    public class CSIPProvider
    {
        public string host;
        public int port;
        public ConcurrentDictionary < string, CProvider> providers;
        /// <summary>
        /// Neither id nor pbxLink is stored, so host and port keep their default values.
        /// </summary>
        public CSIPProvider(String id, CPbxLink pbxLink)
        {
            providers = new ConcurrentDictionary<string, CProvider>();
        }

        public void Login()
        {

           
        }

        public void Stop()
        {
            
        }
        /// <summary>
        /// Declared async but contains no await, so it completes synchronously with NoError and
        /// ignores its arguments.
        /// </summary>
        public async Task<EError> SipQueueDivertCall(String connectionId, String device, String szTo )
        {
            return EError.NoError;
        }
    }


    public class CProvider : CGenericProvider, IProvider
    {

        protected long m_InvokeID;
        private Object m_providerKey2;
        public int auditTimer;
        public int lastTimer;
        /// <summary>
        /// The constructor does not set this field, so it must be assigned before Login is called.
        /// </summary>
        public CSIPProvider m_sipProvider;
        /// <summary>
        /// Static, so every CProvider shares one endpoint.
        /// </summary>
        public static pjsip.Endpoint ep;
        public Object m_providerKey
        {
            get => m_providerKey2;
            set => m_providerKey2 = value;
        }

        public CProvider(String id, CPbxLink pbxLink, CDomain domain) : base(id, pbxLink, domain)
        {
            try
            {
              

                // Seeds the counter with a random value from 1 to 9999, so ids from separate
                // instances are unlikely to start at the same number.
                Random rand = new Random();
                m_InvokeID = rand.Next(1, 10000);
                this.m_pbxType = pbxLink.PbxType;
                this.m_sipDomain = pbxLink.PbxDomain;
                this.m_ProtocolType = pbxLink.Protocol;
                auditTimer = pbxLink.Audit;
                
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                // Any exception is logged and swallowed, which can leave the provider partly
                // initialised.
                CLogger.ErrorLog("", ex, "ITSPProvider::ctor", true, this.m_szId, ex.Message, ex.Source, ex.StackTrace);
            }
        }

        void HandleDispatcherResult(Exception ex, String f)
        {
            CLogger.Error( ex, "Exception Error invoking " + f, this.m_szId, ex.Message);
            CLogger.ErrorLog("", ex, "Exception Error invoking " + f, true, this.m_szId, ex.Message, ex.Source, ex.StackTrace);
        }

        #region CPbxDeviceBase Members

        /// <summary>
        /// Accepts every key, so this provider claims any request it is asked about.
        /// </summary>
        public override Boolean IsMyProvider(object m_providerKey)
        {
            return true;
        }

        public override long getNextInvId()
        {
            // Advances the counter and returns the new value.
            return Interlocked.Increment(ref m_InvokeID);
        }

        /// <summary>
        /// Extracts the digits of an id. For "SIP_ab12c3", Split gives "ab12c3" and the digits
        /// "123" yield 123. Only the part after the first underscore is used, so "5_" gives an
        /// empty part and returns -1, as do null and empty input. A part with no digits makes
        /// Convert.ToInt64("") throw FormatException. Very long digit runs throw OverflowException.
        /// </summary>
        long calculateNumberInvoke(string strID, Boolean increment = false)
        {
            long id_int = -1;
            if (!String.IsNullOrEmpty(strID))
            {
                string id = strID;
                if (strID.IndexOf('_') >= 0)
                {
                    id = strID.Split('_')[1];
                }
                if (!String.IsNullOrEmpty(id))
                {
                    id_int = Convert.ToInt64(new string(id.Where(char.IsDigit).ToArray()));
                }
            }
            // When increment is true, the counter moves forward but the parsed id is still what
            // gets returned.
            if (increment)
                m_InvokeID++;

            return id_int;
        }


        #region ICPbxDevice Members

        /// <summary>
        /// Ignores the PDU and always returns -1.
        /// </summary>
        public override long SendPDU(object objPdu)
        {

            long result = -1;
            return result;
        }


       

        #endregion

        /// <summary>
        /// The SIP provider logs in first. If it throws, for example because m_sipProvider is null,
        /// the error is logged and base.Login is skipped.
        /// </summary>
        public override void Login()
        {
            try
            {
                m_sipProvider.Login();
                base.Login();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public override void DelayedLogin()
        {


        }

        /// <summary>
        /// Only the base provider is stopped; m_sipProvider.Stop is not called from here.
        /// </summary>
        public override void Stop()
        {
            try
            {
               base.Stop();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public override void Start()
        {
           

            base.Start();
        }
        #endregion

        /// <summary>
        /// Returns NoError without using its arguments.
        /// </summary>
        public EError SIPQueueDivertCall(String connectionId, String device, String szTo)
        {
            return EError.NoError;
           
        }

        
    }

}
