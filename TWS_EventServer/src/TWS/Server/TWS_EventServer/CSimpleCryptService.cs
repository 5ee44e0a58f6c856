/*
 * Supplies the server certificate used for SSL server authentication of socket connections. The
 * constructor loads an X509Certificate2 from a path and password obtained through configuration,
 * but prefers a file with the fixed certificate name in the working directory when that file
 * exists. If neither file exists, it logs a warning and holds no certificate. The
 * server-authentication callback hands out that certificate without requesting client certificates
 * or checking revocation, and the client and symmetric callbacks return nulls.
 */
using System.Net.Mail;
using System.Security.Principal;
using Telvirex.TWS.Server.SocketsEx;
using System.Security.Cryptography.X509Certificates;
using TWS_Context;
using RaldaNo;
using TWS_Logger;
using System.Security.Authentication;
using System.IO;
using System.Security.Cryptography;

namespace Telvirex.TWS.Server.TWS_EventServer
{
    public class CSimpleCryptService : ICryptoService
    {
        X509Certificate2 x509Certificate2 = null;
        public CSimpleCryptService()
        {
            var strPathAndQuery = CContext.ConfigPath;
            var path = strPathAndQuery + CDelimiter.BACKSLASH + CConstants.CERTIFICATE_FILE_NAME;
            var certAuthPass = CConstants.CERTIFICATE_PASS_WORD;
            // Both the default path and the default password are passed through
            // Parameters.GetValue under this class's type name, and the results replace them.
            path = CContext.Controllers.Parameters.GetValue(this.GetType().Name, path);
            certAuthPass = CContext.Controllers.Parameters.GetValue(this.GetType().Name, certAuthPass);

            if (!File.Exists(path) && !File.Exists(CConstants.CERTIFICATE_FILE_NAME))
            {
                // The warning always names the fixed file name and adds the configured path only
                // when the two differ.
                var opens = CMessageTexts.CERTIFICATE_NO_FOUNDED + CConstants.CERTIFICATE_FILE_NAME;
                if (CConstants.CERTIFICATE_FILE_NAME != path)
                {
                    opens += CDelimiter.POINT_SPACE + path;
                }

                CLogger.Warn(opens);
                return;
            }
            else
            {
                // A file with the bare constant name, resolved against the current directory, wins
                // over the configured path.
                if (File.Exists(CConstants.CERTIFICATE_FILE_NAME))
                {
                    path = CConstants.CERTIFICATE_FILE_NAME;
                }

                // The constructor throws if the file is not a readable certificate or the password
                // does not open it.
                this.x509Certificate2 = new X509Certificate2(path, certAuthPass);
            }
        }

        void ICryptoService.OnSSLClientAuthenticate(BaseSocketConnectionHost host, BaseSocketConnectionCreator creator, out string ServerName, ref X509Certificate2Collection certs, ref bool checkRevocation)
        {
            ServerName = null;
        }

        void ICryptoService.OnSSLServerAuthenticate(BaseSocketConnectionHost host, BaseSocketConnectionCreator creator, out X509Certificate2 certificate, out bool clientAuthenticate, ref bool checkRevocation)
        {
            // This is null when the constructor found no certificate file.
            certificate = this.x509Certificate2;
            checkRevocation = false;
            clientAuthenticate = false;
        }

        void ICryptoService.OnSymmetricAuthenticate(BaseSocketConnectionHost host, BaseSocketConnectionCreator creator, out RSACryptoServiceProvider serverKey, out byte[] signMessage)
        {
            serverKey = null;
            signMessage = null;
        }
    }
}
