using Telvirex.TWS.Server.SocketsEx;
using Telvirex.TWS.Server.TWS_EventServer;
using System;
using System.Text;
using System.Threading;
using RaldaNo;
using TWS_Logger;

namespace Telvirex.TWS.Server.TWS_EventServer
{
    /// <summary>
    /// Custom delegate for EventClient
    /// </summary>
    /// <param name="socketConnection">Connection socket</param>
    /// <param name="eventArgs">Event data exchange to be handled.</param>
    public delegate void OnEventClientHandler(ISocketConnection socketConnection, CEventMessage eventArgs);
}

namespace ClientEventService
{
    /// <summary>
    /// Connection and handler class between server and all client that connects to the system
    /// </summary>
    internal class EventClientService : BaseSocketService
    {
        #region Private properties         
        // Server handler delegate received
        private OnEventClientHandler mOnEventClientHandlerDelegate;
        // Type of server type dedicated
        private ESocketServerType miESocketServerTypeDedicated;
        // TWS Socket connection  
        private ISocketConnection mISocketConnection;
        // Request for forcing connection
        private byte[] mbyRequestForcingConnection;
        // Request for keeping connection alive
        private byte[] mbyRequestKeepAlive;
        // Timer to poll service socket channel
        private Timer mTimerPool;
        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public EventClientService()
        {
            // With no handler, status events are dropped silently.
            this.mOnEventClientHandlerDelegate = null;
        }

        /// <summary>
        /// Constructor. Setup params 
        /// </summary>
        /// <param name="onEventServerHandler">Function handler</param>
        public EventClientService(OnEventClientHandler onEventServerHandler)
        {
            this.mOnEventClientHandlerDelegate = (OnEventClientHandler)onEventServerHandler;
        }

        /// <summary>
        /// Constructor. Setup params 
        /// </summary>
        /// <param name="onEventServerHandler">Function handler</param>
        /// <param name="eventServerType">Type of event server service</param>
        public EventClientService(OnEventClientHandler onEventServerHandler, ESocketServerType eventServerType)
        {
            this.mOnEventClientHandlerDelegate = (OnEventClientHandler)onEventServerHandler;
            this.miESocketServerTypeDedicated = eventServerType;
        }

        /// <summary>
        /// Constructor. Setup params 
        /// </summary>
        /// <param name="onEventServerHandler">Function handler</param>
        /// <param name="eventServerType">Type of event server service</param>
        /// <param name="requestForcingConnection">Request for forcing connection</param>
        /// <param name="requestKeepAlive">Request for keeping connection alive</param>
        public EventClientService(OnEventClientHandler onEventServerHandler, ESocketServerType eventServerType, 
            Byte[] requestForcingConnection, Byte[] requestKeepAlive)
        {
            this.mOnEventClientHandlerDelegate = (OnEventClientHandler)onEventServerHandler;
            this.miESocketServerTypeDedicated = eventServerType;
            this.mbyRequestForcingConnection = requestForcingConnection;
            this.mbyRequestKeepAlive = requestKeepAlive;
            if (this.mbyRequestKeepAlive != null)
            {
                TimerCallback callback = new TimerCallback(OnTimedEvent);
                // Created stopped; it is started only after a connection is made.
                this.mTimerPool = new Timer(callback);
            }
        }

        /// <summary>
        /// Event called to force poll for service
        /// </summary>
        /// <param name="state"></param>
        private void OnTimedEvent(Object state)
        {
            // Sends nothing before the first connection; after a drop it may still point at the
            // old connection.
            if ((this.mbyRequestKeepAlive != null) && (mISocketConnection != null))
            {
                mISocketConnection.BeginSend(mbyRequestKeepAlive);
            }
        }

        /// <summary>
        /// Function handler
        /// </summary>
        /// <param name="conn">Socket connection parameters</param>
        /// <param name="eData">TWS data exchange</param>
        private void OnEventClientHandlerStatus(ISocketConnection conn, CEventMessage eData)
        {
            if (this.mOnEventClientHandlerDelegate != null)
                mOnEventClientHandlerDelegate(conn, eData);
        }

        /// <summary>
        /// Inherited called when connection establish
        /// </summary>
        /// <param name="e">TWS event arguments</param>
        public override void OnConnected(ConnectionEventArgs e)
        {
            try
            {
                if ((e != null) && (e.Connection != null))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("----------------------------------------" + System.Environment.NewLine);
                    // The connection and disconnection text goes to the handler as a plain-string
                    // message, so it is never deserialized into an event object.
                    sb.Append(" CONNECTED (Connection id: " + e.Connection.ConnectionId.ToString() + ")" + System.Environment.NewLine);
                    sb.Append(e.Connection.Host.HostType.ToString() + System.Environment.NewLine);
                    sb.Append(e.Connection.Creator.Name + System.Environment.NewLine);
                    sb.Append(e.Connection.Creator.EncryptType.ToString() + System.Environment.NewLine);
                    sb.Append(e.Connection.Creator.CompressionType.ToString() + System.Environment.NewLine);
                    sb.Append(e.Connection.RemoteEndPoint.ToString());
                    sb.Append("----------------------------------------" + System.Environment.NewLine);

                    CEventMessage cEventData = new CEventMessage(sb.ToString(), this.miESocketServerTypeDedicated, ESocketEventActionType.CONN_CONNECTED, e.Connection);
                    // Call handler method
                    OnEventClientHandlerStatus(e.Connection, cEventData);

                    // Stored after the handler runs so the keep-alive timer targets the newest
                    // connection.
                    this.mISocketConnection = e.Connection;
                    if (mbyRequestForcingConnection != null)
                    {
                        // The forcing request is sent before receiving starts, on every connect
                        // including reconnects.
                        e.Connection.BeginSend(mbyRequestForcingConnection);
                    }

                    if (this.mbyRequestKeepAlive != null)
                    {
                        // Keep-alive is sent every 30000 ms (30 s), with the first send 30 s after
                        // connecting.
                        this.mTimerPool.Change(30000, 30000);
                    }

                    // Start receiving data
                    e.Connection.BeginReceive();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        /// <summary>
        /// Inherited called when message is received
        /// </summary>
        /// <param name="e">TWS message event parameters</param>
        public override void OnReceived(MessageEventArgs e)
        {
            try
            {
                // If data received
                if ((e != null) && (e.Connection != null))
                {
                    // Handle message data received if there is any
                    if ((e.Buffer != null) && (e.Buffer.Length > 0))
                    {
                        // Create data event message generator
                        CEventMessage cEventData = new CEventMessage(e.Buffer, this.miESocketServerTypeDedicated, ESocketEventActionType.CONN_DATA_RECEIVED, e.Connection);

                        try
                        {
                            OnEventClientHandlerStatus(e.Connection, cEventData);
                        }
                        catch (Exception ex)
                        {
                            CLogger.Error(ex, true);
                        }
                    }
                    // Start receiving data
                    e.Connection.BeginReceive();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        /// <summary>
        /// Inherited called when client disconnected
        /// </summary> 
        /// <param name="e">TWS event argument status</param>
        public override void OnDisconnected(ConnectionEventArgs e)
        {
            try
            {
                // If connection established
                if ((e != null) && (e.Connection != null))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("----------------------------------------" + System.Environment.NewLine);
                    sb.Append(" DISCONNECTED (Connection id: " + e.Connection.ConnectionId.ToString() + ")" + System.Environment.NewLine + "     " + e.Connection.RemoteEndPoint.ToString());
                    sb.Append("----------------------------------------" + System.Environment.NewLine);

                    CEventMessage cEventData = new CEventMessage(sb.ToString(), this.miESocketServerTypeDedicated, ESocketEventActionType.CONN_DISCONNECTED, e.Connection);
                    OnEventClientHandlerStatus(e.Connection, cEventData);

                    if (this.mbyRequestKeepAlive != null)
                    {
                        // A period of -1 stops the timer until the next connect restarts it.
                        this.mTimerPool.Change(-1, -1);
                    }

                    if (e.Connection != null)
                    {
                        // Reconnects automatically after every disconnect, so this service stays
                        // connected until it is torn down elsewhere.
                        e.Connection.AsClientConnection().BeginReconnect();
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        /// <summary>
        /// Inherited called when exception occurs
        /// </summary>
        /// <param name="e">TSW event argument status</param>
        public override void OnException(ExceptionEventArgs e)
        {
            try
            {                
                StringBuilder sb = new StringBuilder();
                // If TWS event has exception/error
                if (e != null)
                {
                    sb.Append("----------------------------------------" + System.Environment.NewLine);
                    if (e.Connection != null)
                    {
                        sb.Append(" EXCEPTION (Connection id: " + e.Connection.ConnectionId.ToString() + " || " + e.Connection.RemoteEndPoint.ToString() + ")" + System.Environment.NewLine);
                    }
                    if (e.Exception != null)
                    {
                        sb.Append(" Exception: " + e.Exception.Message + System.Environment.NewLine);
                        sb.Append("----------------------------------------" + System.Environment.NewLine);
                    }
                    else
                    {
                        sb.Append(" General EXCEPTION" + System.Environment.NewLine);
                        sb.Append("----------------------------------------" + System.Environment.NewLine);
                    }
                    // Logged here as well as passed to the handler, so the error text is kept even
                    // without a handler.
                    CLogger.Info("OnException: " + sb.ToString());

                    // Handle event exception received in TWS_EventCommunication
                    CEventMessage cEventData = new CEventMessage(sb.ToString(), this.miESocketServerTypeDedicated, ESocketEventActionType.CONN_ERROR_RECEIVED, e.Connection);
                    OnEventClientHandlerStatus(e.Connection, cEventData);

                    // Close connection
                    if ((e.Connection != null) && (!(e.Exception is MessageLengthException)) && (!(e.Exception is BadDelimiterException)))
                    {
                        CLogger.Error(e.Exception, "DROPPING connection conn-id {0}", e.Connection.ConnectionId.ToString());
                        e.Connection.BeginDisconnect();
                    }
                }
                else
                {
                    CLogger.Info("OnException:  THERE IS NO EXCEPTION FOUND", new string[] { });
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }
    }
}
