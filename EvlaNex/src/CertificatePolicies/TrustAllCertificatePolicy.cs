/*
 * Accepts a server certificate only when the reported certificate problem code is zero, so any
 * nonzero problem rejects the connection.
 */
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace CertificatePolicies
{
    internal class TrustAllCertificatePolicy : ICertificatePolicy
    {

        public bool CheckValidationResult(ServicePoint srvPoint,
            X509Certificate certificate, WebRequest request, int certificateProblem) {

            return certificateProblem == 0;
        }
    }
}
