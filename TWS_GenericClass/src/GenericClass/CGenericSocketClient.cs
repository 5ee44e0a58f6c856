/*
 * Opens a client connection to a trading, market data or profit-and-loss socket server and sends
 * generic events or raw bytes through it. The constructor picks the endpoint (an explicit one, or
 * the configured address plus a port chosen by server type), the framing delimiter and the
 * compression. It then builds a CGenericEventProvider, hands it to a SocketClient, adds one
 * connector and starts it. The address and ports are read lazily from CContext and cached in
 * fields.
 */
using Telvirex.TWS.Server.SocketsEx;
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using RaldaNo;
using TWS_Context;
using TWS_Logger;

namespace Telvirex.TWS.GenericClass
{
    //------------------------------------------------------------------------
    public class CGenericSocketClient : IDisposable
    //------------------------------------------------------------------------
    {
        /// <summary>
        /// Shared by the socket client and the send methods; IsConnected and EventProvider expose
        /// it.
        /// </summary>
        CGenericEventProvider _pgenericEventProvider;
        SocketClient _sc;
        /// <summary>
        /// Default buffer size passed to SocketClient; the constructor replaces it with the
        /// GenericSocketClient.BufferSize parameter when one is set.
        /// </summary>
        int _bufferSize = 16384;

        //---------------
        string _IPAddress;
        string IPAddress
        //---------------
        {
            get
            {   // try to get IPAddress from parameters
                // A blank cached value triggers a fresh lookup, so a parameter that yields blank
                // is re-read on every access; CContext.LocalIPAddress is passed as the fallback
                // value.
                if (string.IsNullOrWhiteSpace(_IPAddress))
                {
                    _IPAddress = CContext.Controllers.Parameters.GetValue("TradingIPAddress", CContext.LocalIPAddress);
                }
                return _IPAddress;
            }
        }
        
        //---------------
        int _TradingPort = -1;
        int TradingPort
        //---------------
        {
            get
            {
                // -1 marks the port as not yet read; the first access fetches it from
                // CContext.Ports by enum name and caches it.
                if (_TradingPort == -1)
                {
                    _TradingPort = CContext.Ports[EPortsName.TradingPort.ToString()];
                }
                return _TradingPort;
            }
        }
        //---------------
        int _MarketDataPort = -1;
        int MarketDataPort
        //---------------
        {
            get
            {
                // Same lazy -1 caching as TradingPort.
                if (_MarketDataPort == -1)
                {
                    _MarketDataPort = CContext.Ports[EPortsName.MarketDataPort.ToString()];
                }
                return _MarketDataPort;
            }
        }
        //---------------
        int _ProfitLossPort = -1;
        int ProfitLossPort
        //---------------
        {
            get
            {
                // Same lazy -1 caching as TradingPort.
                if (_ProfitLossPort == -1)
                {
                    _ProfitLossPort = CContext.Ports[EPortsName.ProfitLossPort.ToString()];
                }
                return _ProfitLossPort;
            }
        }
        //--------------------------------------
        public bool IsConnected => _pgenericEventProvider != null && _pgenericEventProvider.IsConnected;
        public CGenericEventProvider EventProvider { get { return _pgenericEventProvider; } }
        //--------------------------------------

        //--------------------------------------
        public static void SendGenericEventAndClose(CGenericEvent gevt, string nameToken = "")
        //--------------------------------------
        {
            // Uses a Trading connection with no event callback and no polling; a blank nameToken
            // is replaced with a name derived from the call stack in the constructor.
            CGenericSocketClient gsc = new CGenericSocketClient(nameToken, null, false, true, ESocketServerType.Trading);
            gsc.SendGenericEvent(gevt);
            // Waits one second after sending before stopping and disposing the socket client.
            Thread.Sleep(1000);
            gsc._sc.Stop();
            gsc._sc.Dispose();
        }

        //--------------------------------------
        ~CGenericSocketClient()
        //--------------------------------------
        {
            if (_sc != null)
            {
                _sc.Stop();
                _sc.Dispose();
            }
        }
        //--------------------------------------
        public void Dispose()
        //--------------------------------------
        {
            if (_sc != null)
            {
                _sc.Stop();
                _sc.Dispose();
                // Clearing the field makes a second Dispose call a no-op.
                _sc = null;
            }
            // Stops the finalizer from stopping the socket client a second time.
            GC.SuppressFinalize(this);
        }
        //--------------------------------------
        public CGenericSocketClient(string nameToken = "", OnEventDelegate eventDelegate = null, bool doPolling = false, bool sendOnConnected = true, ESocketServerType socketServerType = ESocketServerType.Trading, IPEndPoint remoteEndPoint = null, int tosValue = 0)
        //--------------------------------------
        {
            // The trading port is the default for every server type other than MarketData and
            // ProfitLoss, and it is read even when remoteEndPoint is given.
            int port = TradingPort;

            IPEndPoint ep;
            DelimiterType dt = DelimiterType.Static;
            byte[] pbDelimiter = CDelimiter.STATICDELIMITER;

            // if remote EndPoint is given, we use it in all cases
            if (remoteEndPoint == null)
            {
                if (socketServerType == ESocketServerType.MarketData)
                    port = MarketDataPort;
                else if (socketServerType == ESocketServerType.ProfitLoss)
                    port = ProfitLossPort;
                ep = new IPEndPoint(System.Net.IPAddress.Parse(IPAddress), port);
            }
            else
            {
                ep = remoteEndPoint;
            }

            // ProfitLoss_Proxy uses the OneZero delimiter; ProfitLoss uses either no delimiter or
            // the static one, depending on DO_NOT_USE_DELIMITER (default true); all other types
            // keep the static delimiter.
            if (socketServerType == ESocketServerType.ProfitLoss_Proxy)
            {
                dt = DelimiterType.OneZero;
                pbDelimiter = CDelimiter.ONEZERODELIMITER;
            }
            else if (socketServerType == ESocketServerType.ProfitLoss)
            {
                bool dontUseDL = CContext.Controllers.Parameters.GetValue("DO_NOT_USE_DELIMITER", true, "", "DIDCIO MUST BE FALSE IF PROTOTYPE CLIENTSIDE IS USED [187]");
                dt = dontUseDL ? DelimiterType.No : DelimiterType.Static;
                // With no delimiter, an empty array is passed rather than null, and the provider
                // is told through its last constructor argument.
                pbDelimiter = dontUseDL ? new byte[0] : CDelimiter.STATICDELIMITER;
            }
            
            // The name is derived from the call stack only when none is given and sendOnConnected
            // is set; the & operator evaluates both operands, which have no side effects here.
            if (string.IsNullOrWhiteSpace(nameToken) & sendOnConnected)
            {
                nameToken = GetIndirectCallMethod();
            }
            _bufferSize = CContext.Controllers.Parameters.GetValue<int>("GenericSocketClient.BufferSize", _bufferSize);
            _pgenericEventProvider = new CGenericEventProvider(nameToken, eventDelegate, doPolling, (dt == DelimiterType.No));
            // The provider has to exist first because the socket client receives it.
            _sc = new SocketClient(_pgenericEventProvider, dt, pbDelimiter, _bufferSize, 65536, 1200000, -1);
            // GZip compression is used only for Proxy_Compressed.
            CompressionType ct = (socketServerType == ESocketServerType.Proxy_Compressed) ? CompressionType.GZip : CompressionType.No; ;
            _sc.AddConnector(nameToken, ep, EncryptType.No, ct, null, ioConnectionTimeOut: 65000, noDataTimeOut: 30000, ioNetworkTosValue: tosValue);
            // The client is started only after its single connector has been added.
            _sc.Start();
        }
        //--------------------------------------
        public void SendData(byte[] bytes)
        //--------------------------------------
        {
            // A null byte array or a missing provider makes the call a silent no-op;
            // SendGenericEvent uses the same guard.
            if (bytes != null && _pgenericEventProvider != null)
            {
                _pgenericEventProvider.sendData(bytes, true);
            }
        }
        //--------------------------------------
        public void SendGenericEvent(CGenericEvent gevt)
        //--------------------------------------
        {
            if (gevt != null && _pgenericEventProvider != null)
            {
                _pgenericEventProvider.sendGenericEvent(gevt, true);
            }
        }
        //--------------------------------------
        public void SendGenericEvent(EEventType eventType, string userGuid, string objectGuid, string objectName, object objectEvent)
        //--------------------------------------
        {
            CGenericEvent gevt = new CGenericEvent(eventType, userGuid, objectGuid, objectName, objectEvent);
            SendGenericEvent(gevt);
        }
        //--------------------------------------
        public void SendGenericEvent(string eventType, string userGuid, string objectGuid, string objectName, string objectEvent)
        //--------------------------------------
        {
            CGenericEvent gevt = new CGenericEvent(eventType, userGuid, objectGuid, objectName, objectEvent);
            SendGenericEvent(gevt);
        }
        //------------
        string GetIndirectCallMethod()
        //------------
        {
            try
            {
                string[] excludeList = new string[] { (this.GetType().Name) };
                StackFrame sf = null;
                // Frame 0 is this method and frame 1 is the constructor, so the search starts at
                // the constructor's caller. It then skips any further frames declared in this
                // class, such as SendGenericEventAndClose.
                int idx = 2;
                do
                {
                    sf = new StackFrame(idx);
                    idx += 1;
                } while (excludeList.Contains(sf.GetMethod().DeclaringType.Name));
                MethodBase method = sf.GetMethod();
                // For example, a caller in class OrderEntry running in the domain Trader.exe
                // yields "Trader.exe.OrderEntry"; only the type name is used, not the method name.
                return AppDomain.CurrentDomain.FriendlyName + "." + method.DeclaringType.Name;
            }
            catch(Exception ex)
            {
                // Any exception during the stack walk is logged and yields an empty name.
                CLogger.Info(ex.Message);
            }
            return string.Empty;
        }
    }
}
