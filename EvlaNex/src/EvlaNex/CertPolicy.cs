/*
 * A certificate policy that accepts a certificate only when certificateProblem is zero; the
 * contacts reader's Connect installs it process-wide.
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace EvlaNex
{
    class CertPolicy : ICertificatePolicy
    {
        public bool CheckValidationResult(ServicePoint srvPoint, X509Certificate certificate, WebRequest request, int certificateProblem)
        {
            return certificateProblem == 0;
        }
    }
}
