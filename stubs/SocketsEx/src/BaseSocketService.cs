// Stand-in for the outside SocketsEx library, written from its callers (036, 038, 046, 020, 007).
namespace Telvirex.TWS.Server.SocketsEx
{
    /// <summary>
    /// Receives the events of a host's connections. The methods do nothing by default (callers
    /// call base.OnDisconnected and base.OnException).
    /// </summary>
    public abstract class BaseSocketService
    {
        public virtual void OnConnected(ConnectionEventArgs e)
        {
        }

        public virtual void OnReceived(MessageEventArgs e)
        {
        }

        public virtual void OnSent(MessageEventArgs e)
        {
        }

        public virtual void OnDisconnected(ConnectionEventArgs e)
        {
        }

        public virtual void OnException(ExceptionEventArgs e)
        {
        }
    }
}
