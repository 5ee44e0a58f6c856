// Stand-in for the outside SocketsEx library, written from its callers (036, 038, 046, 020, 007).
using System.Net;

namespace Telvirex.TWS.Server.SocketsEx
{
    /// <summary>
    /// TCP client: AddConnector for each remote end point, then Start. A failed connect raises
    /// OnException with a closed connection whose BeginDisconnect raises OnDisconnected, so the
    /// service can call BeginReconnect as after any disconnect.
    /// </summary>
    public class SocketClient : BaseSocketConnectionHost
    {
        /// <param name="socketBufferSize">Size of each socket read.</param>
        /// <param name="messageBufferSize">Largest message accepted, framing included.</param>
        /// <param name="idleCheckInterval">Period of the idle check, in ms.</param>
        /// <param name="idleTimeOutValue">Time without receiving after which a connection is dropped, in ms; &lt;= 0: never.</param>
        public SocketClient(BaseSocketService socketService, DelimiterType delimiterType, byte[] delimiter,
            int socketBufferSize, int messageBufferSize, int idleCheckInterval, int idleTimeOutValue)
            : base(HostType.Client, socketService, delimiterType, delimiter, null, socketBufferSize, messageBufferSize, idleCheckInterval, idleTimeOutValue)
        {
        }

        /// <param name="ioConnectionTimeOut">Longest wait for the TCP connect, in ms.</param>
        /// <param name="noDataTimeOut">Kept on the connector; nothing here acts on it.</param>
        /// <param name="ioNetworkTosValue">IP type-of-service value set on the socket; 0: left as is.</param>
        public void AddConnector(string name, IPEndPoint remoteEndPoint, EncryptType encryptType, CompressionType compressionType, ICryptoService cryptoService,
            int ioConnectionTimeOut, int noDataTimeOut, int ioNetworkTosValue = 0)
        {
            this.AddCreator(new SocketConnector(this, name, remoteEndPoint, encryptType, compressionType, cryptoService, ioConnectionTimeOut, noDataTimeOut, ioNetworkTosValue));
        }
    }
}
