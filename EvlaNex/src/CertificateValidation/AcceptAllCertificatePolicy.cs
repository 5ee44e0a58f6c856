/*
 * Implements the ICertificatePolicy callback so that a server certificate is accepted only when
 * the reported problem code is zero.
 */
namespace CertificateValidation {
    using System.Net;
    using System.Security.Cryptography.X509Certificates;
    internal class AcceptAllCertificatePolicy : ICertificatePolicy {
        public bool CheckValidationResult(ServicePoint servicePoint, X509Certificate certificate, WebRequest request, int certificateProblem) {
            return certificateProblem == 0;
        }
    }
}
