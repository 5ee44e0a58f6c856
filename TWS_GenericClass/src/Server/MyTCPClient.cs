/*
 * Wraps an existing socket in a TcpClient set to 16 KB send and receive buffers, exposing its
 * local IP endpoint and remote endpoint text, plus a public thread slot.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Telvirex.TWS.Server
{
    public class myTcpClient : TcpClient
    {
        public Thread myThread;

        public myTcpClient(Socket s)
            : base()
        {
            this.ReceiveBufferSize = 16384;
            this.SendBufferSize = 16384;
            Client = s;
        }

        public System.Net.IPEndPoint getIpEndPoint()
        {
            // The as-cast yields null rather than throwing when the local endpoint is not an
            // IPEndPoint.
            return this.Client.LocalEndPoint as System.Net.IPEndPoint;
        }

        public string remoteEndPoint()
        {
            return this.Client.RemoteEndPoint.ToString();
        }
    }
}
