/*
 * Accepts an X.509 certificate only if its chain is trusted and its issuer distinguished name
 * exactly equals one fixed string, and declares a service type whose whole behaviour comes from
 * its base class BelmeRa.
 */
using System;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.IdentityModel.Tokens;
using System.Security.Cryptography.X509Certificates;
using System.IdentityModel.Selectors;

namespace BelmeRa
{
    public class MyX509CertificateValidator : X509CertificateValidator
    {
        /// <summary>
        /// Compared with string inequality, so the match is ordinal and case-sensitive, and a name
        /// that differs only in case or spacing is rejected.
        /// </summary>
        string allowedIssuerName;

        public MyX509CertificateValidator(string allowedIssuerName)
        {
            // Rejecting null here keeps Validate from ever comparing against a null issuer.
            if (allowedIssuerName == null)
                throw new ArgumentNullException("allowedIssuerName");

            this.allowedIssuerName = allowedIssuerName;
        }

        public override void Validate(X509Certificate2 certificate)
        {
            if (certificate == null)
                throw new ArgumentNullException("certificate");

            // Check the certificate chain, signatures and validity period.
            X509CertificateValidator.ChainTrust.Validate(certificate);

            // Check that the certificate was issued by the allowed issuer.
            if (allowedIssuerName != certificate.IssuerName.Name)
                throw new SecurityTokenValidationException("Certificate was not issued by a trusted issuer");
        }
    }

    public class BelmeRaS : BelmeRa, TWS_Interfaces.IUserService
    {
    }
}
