/*
 * Builds Microsoft Graph access from a CDirectory record in two ways: an app-only
 * GraphServiceClient that signs each request with a client-credentials token, and a user token
 * obtained by username and password. GraphClient relies on ClientApplication for its confidential
 * app, while GetTokenAsync builds its own public client.
 */
using Microsoft.Graph;
using Microsoft.Identity.Client;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using TWS_Context;
using DorsaLix;

namespace TelveLia
{
    public static class CGraphClient
    {
        /// <summary>
        /// Client d'appli
        /// </summary>
        /// <param name="directory">Repertoire</param>
        /// <returns>Client Graph</returns>
        public static GraphServiceClient GraphClient(CDirectory directory)
        {
            string[] scopes = new string[] { GraphApi.Ressources };
            IConfidentialClientApplication _clientApplication = ClientApplication(directory);
            // The lambda runs for each outgoing Graph request, so tokens are fetched at request
            // time rather than when the client is built.
            DelegateAuthenticationProvider Auth = new DelegateAuthenticationProvider(
            async _requestMessage => {
                var _authClient = await _clientApplication.AcquireTokenForClient(scopes).ExecuteAsync();
                _requestMessage.Headers.Authorization = new AuthenticationHeaderValue(CSettings.TOKEN_TYPE, _authClient.AccessToken);
            });
            return (new GraphServiceClient(Auth));
        }

        /// <summary>
        /// Recuperer le token
        /// </summary>
        /// <param name="directory">Repertoire</param>
        /// <returns>Le Token</returns>
        public static async Task<AuthenticationResult> GetTokenAsync(CDirectory directory)
        {
            AuthenticationResult graphToken;
            var app = PublicClientApplicationBuilder.Create(directory.ConnectionString)
                .WithAuthority(GraphApi.Authority)
                .Build();
            // The single scope is directory.Table with GraphApi.Default appended.
            List<string> scopes = new List<string>
            {
                directory.Table + GraphApi.Default
            };
            // The stored password goes through CHelps.Uncrypt first, and MSAL failures propagate
            // to the caller because nothing is caught here.
            graphToken = await app.AcquireTokenByUsernamePassword(scopes.ToArray(), directory.Username, CHelps.Uncrypt(directory.Password)).ExecuteAsync();
            return (graphToken);
        }

        /// <summary>
        /// Client d'appli
        /// </summary>
        /// <param name="directory">Repertoire</param>
        /// <returns>Application cliente confidentielle</returns>
        public static IConfidentialClientApplication ClientApplication(CDirectory directory)
        {
            // The client id comes from ConnectionString, the secret from Host and the tenant from
            // Domain.
            String id = directory.ConnectionString;
            String secret = directory.Host;
            String tenant = directory.Domain;
            return(ConfidentialClientApplicationBuilder.Create(id).WithTenantId(tenant).WithClientSecret(secret).Build());
        }
    }
}
