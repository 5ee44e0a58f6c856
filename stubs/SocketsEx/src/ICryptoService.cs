// Stand-in for the outside SocketsEx library, written from its callers (036, 038, 046, 020, 007).
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Telvirex.TWS.Server.SocketsEx
{
    /// <summary>
    /// Supplies what an encrypted listener or connector needs. A listener with
    /// EncryptType.CryptServiceNoCompression calls OnSSLServerAuthenticate for each accepted
    /// connection. No caller selects client-side or symmetric encryption, so the other two
    /// methods are never called here.
    /// </summary>
    public interface ICryptoService
    {
        void OnSSLClientAuthenticate(BaseSocketConnectionHost host, BaseSocketConnectionCreator creator, out string ServerName, ref X509Certificate2Collection certs, ref bool checkRevocation);

        void OnSSLServerAuthenticate(BaseSocketConnectionHost host, BaseSocketConnectionCreator creator, out X509Certificate2 certificate, out bool clientAuthenticate, ref bool checkRevocation);

        void OnSymmetricAuthenticate(BaseSocketConnectionHost host, BaseSocketConnectionCreator creator, out RSACryptoServiceProvider serverKey, out byte[] signMessage);
    }
}
