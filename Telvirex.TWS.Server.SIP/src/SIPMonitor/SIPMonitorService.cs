/*
 * Keeps one lazily created SIPMonitorService that stores the event provider passed to Start.
 * Defines SocketServiceEvent, a socket service whose callbacks log connection details and drive
 * the receive loop. OnConnected starts the first read on each connection. Each OnReceived decodes
 * the buffer as UTF-8, hands the text and its connection to an optional handler, then starts the
 * next read, so reads on a connection follow one another. Every callback catches and logs its own
 * exceptions instead of letting them propagate.
 */
using System;
using System.Threading;
using TWS_Logger;
using RaldaNo;
using System.Windows;
using System.Text;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server.SocketsEx;
using pjsip;
using System.Windows.Threading;

namespace Telvirex.TWS.Server.SIPMonitor
{
    public class SIPMonitorService
    {
        private SocketServer socketServer;
        private SocketServiceEvent socketServiceEvent;
        private int socketServerBufferSize;
        public static Endpoint ep;
        public static Thread mainThread;
        public static Dispatcher dispatcher;
        public static Thread actionThread;

        private static object _objSync = new object();

        private static SIPMonitorService _instance;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static SIPMonitorService Instance
        {
            get
            {
              
                // The instance is built on the first read of Instance, and later reads return that
                // same object.
                if (_instance == null)
                {
                    _instance = new SIPMonitorService();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Starts the specified generic event provider.
        /// </summary>
        /// <param name="genericEventProvider">The generic event provider.</param>
        public void Start(CGenericEventProvider genericEventProvider)
        {
            CLogger.Info("SIPMonitorService.Start");

            try
            {
                // The provider is only stored here: Stop leaves it in place, and calling Start
                // again replaces it.
                this.genericEventProvider = genericEventProvider;
            }
            catch (Exception e)
            {
                CLogger.Error(e, true);
            }
        }
        private CGenericEventProvider genericEventProvider;
        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Stop()
        {
            CLogger.Info("SIPMonitorService.Stop");
        }
        public SIPMonitorService()
        {  
            // The buffer size becomes 16 * 1024 = 16384; the other instance fields keep their
            // default values.
            this.socketServerBufferSize = 16 * 1024;
        }

    }

    public class SocketServiceEvent : BaseSocketService
    {

        private OnEventServerHandler eventDelegate;

        private ESocketServerType socketServerType;
        /// <summary>
        /// Initializes a new instance of the <see cref="SocketServiceEvent"/> class.
        /// </summary>
        public SocketServiceEvent()
        {
            // With no handler, OnReceived still decodes, logs and restarts reading, but hands the
            // text to nothing.
            this.eventDelegate = null;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SocketServiceEvent"/> class.
        /// </summary>
        /// <param name="eventDelegate">The event delegate.</param>
        /// <param name="st">Type of the socket server.</param>
        public SocketServiceEvent(OnEventServerHandler eventDelegate, ESocketServerType st)
        {
            this.eventDelegate = eventDelegate;
            this.socketServerType = st;
        }

        public override void OnConnected(ConnectionEventArgs e)
        {
            try
            {
                StringBuilder msgCon = new StringBuilder();
                // A null event or connection skips both the log line and the first BeginReceive.
                if (e != null)
                {
                    if (e.Connection != null)
                    {
                        // Builds one tab-separated line: connection id, host type, creator name,
                        // encryption type, compression type and remote endpoint.
                        msgCon.Append("ConnectionId: " + e.Connection.ConnectionId.ToString() + "\t");
                        msgCon.Append(e.Connection.Host.HostType.ToString() + "\t");
                        msgCon.Append(e.Connection.Creator.Name + "\t");
                        msgCon.Append(e.Connection.Creator.EncryptType.ToString() + "\t");
                        msgCon.Append(e.Connection.Creator.CompressionType.ToString() + "\t");
                        msgCon.Append(e.Connection.RemoteEndPoint.ToString());
                        // Starts the first read, and OnReceived restarts reading after each
                        // message, so without this call no data would arrive. It runs before the
                        // debug log, so a failure while logging still leaves reading started.
                        e.Connection.BeginReceive();

                        CLogger.Debug("SocketServiceEvent.OnConnected", msgCon.ToString());
                    }
                }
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
                // Base handling runs first, so none of the logging below can keep it from running.
                base.OnDisconnected(e);

                StringBuilder msgCon = new StringBuilder();
                if (e != null)
                {
                    if (e.Connection != null)
                    {
                        msgCon.Append("ConnectionId: " + e.Connection.ConnectionId.ToString() + "\t");
                        msgCon.Append(e.Connection.Host.HostType.ToString() + "\t");
                        msgCon.Append(e.Connection.Creator.Name + "\t");
                        msgCon.Append(e.Connection.Creator.EncryptType.ToString() + "\t");
                        msgCon.Append(e.Connection.Creator.CompressionType.ToString() + "\t");
                        msgCon.Append(e.Connection.RemoteEndPoint.ToString());

                        CLogger.Debug("SocketServiceEvent.OnDisconnected", msgCon.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }
        /// <summary>
        /// Called when [exception].
        /// </summary>
        /// <param name="e">ExceptionEventArgs.</param>
        public override void OnException(ExceptionEventArgs e)
        {
            try
            {
                // An exception from the base handler is logged here instead of escaping the
                // callback.
                base.OnException(e);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }
        /// <summary>
        /// Called when [received].
        /// </summary>
        /// <param name="e">MessageEventArgs.</param>
        public override void OnReceived(MessageEventArgs e)
        {
            string str = null;
            try
            {
                // If e or its connection is null, no further read is started on that connection.
                if (e != null && e.Connection != null)
                {
                    if (e.Buffer != null && e.Buffer.Length > 0)
                    {
                        // Decodes the whole buffer; invalid UTF-8 sequences become replacement
                        // characters instead of throwing.
                        str = Encoding.UTF8.GetString(e.Buffer);
                        if (this.eventDelegate != null)
                        {
                            // The handler runs on the receive path, and the next receive starts
                            // only after it returns. An exception thrown by the handler is logged
                            // and the next receive still starts.
                            try
                            {
                                this.eventDelegate(e.Connection, str);
                            }
                            catch (Exception handlerEx)
                            {
                                CLogger.Error(handlerEx, true);
                            }
                        }
                        CLogger.Debug("SocketServiceEvent.OnReceived", str);
                    }
                    // This also runs for a null or empty buffer, so reading continues even when no
                    // text was handed on.
                    e.Connection.BeginReceive();
                }
            }
            catch (Exception ex)
            {
                // str is still null here if the failure came before decoding finished.
                CLogger.Debug("SocketServiceEvent.OnReceived", str);
                CLogger.Error(ex, true);
            }
        }


    }

}
