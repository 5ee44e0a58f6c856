// Stand-in for the outside SocketsEx library, written from its callers (036, 038, 046, 020, 007).
using System.Net;

namespace Telvirex.TWS.Server.SocketsEx
{
    /// <summary>
    /// TCP server: AddListener for each end point, then Start.
    /// </summary>
    public class SocketServer : BaseSocketConnectionHost
    {
        /// <param name="socketBufferSize">Size of each socket read.</param>
        /// <param name="messageBufferSize">Largest message accepted, framing included.</param>
        /// <param name="idleCheckInterval">Period of the idle check, in ms.</param>
        /// <param name="idleTimeOutValue">Time without receiving after which a connection is dropped, in ms; &lt;= 0: never.</param>
        public SocketServer(BaseSocketService socketService, DelimiterType delimiterType, byte[] delimiter,
            int socketBufferSize, int messageBufferSize, int idleCheckInterval, int idleTimeOutValue)
            : base(HostType.Server, socketService, delimiterType, delimiter, null, socketBufferSize, messageBufferSize, idleCheckInterval, idleTimeOutValue)
        {
        }

        /// <param name="auditBuffer">Message sent by the idle check to a connection that has received nothing for a whole check interval.</param>
        public SocketServer(BaseSocketService socketService, DelimiterType delimiterType, byte[] delimiter, byte[] auditBuffer,
            int socketBufferSize, int messageBufferSize, int idleCheckInterval, int idleTimeOutValue)
            : base(HostType.Server, socketService, delimiterType, delimiter, auditBuffer, socketBufferSize, messageBufferSize, idleCheckInterval, idleTimeOutValue)
        {
        }

        public void AddListener(string name, IPEndPoint localEndPoint)
        {
            this.AddListener(name, localEndPoint, EncryptType.No, CompressionType.No, null);
        }

        public void AddListener(string name, IPEndPoint localEndPoint, EncryptType encryptType, CompressionType compressionType, ICryptoService cryptoService)
        {
            this.AddCreator(new SocketListener(this, name, localEndPoint, encryptType, compressionType, cryptoService));
        }
    }
}
