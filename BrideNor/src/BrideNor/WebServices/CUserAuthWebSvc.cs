/*
 * Obtains a token from the authentication service by running the channel's synchronous
 * TWS_GetMyToken2 on a thread-pool thread. Unlike the toolkit client, it turns any exception into
 * a CResult that carries only the exception's message.
 */
using System;
using System.Threading.Tasks;
using RaldaNo;
using DorsaLix;
using ZenvoTec.Interfaces.WebServices;
using LorsaLor;

namespace BrideNor.WebServices
{
    public class CUserAuthWebSvc : CBaseWebSvc<IUserService>, IUserAuth
    {
        public new CUserAuthWebSvc Client { get { return this; } }

        public CUserAuthWebSvc(WEBSERVICES_CONNECTION_TYPE connectionType, string servername, int port) : base(connectionType, servername, port)
        {
            remoteAddress = "{0}://{1}:{2}/tws_auth/BelmeRa/BelmeRa.svc";
            SetAuthRemoteAddress();
        }

        public async Task<CResult<CToken>> TWS_GetMyToken2Async(string apiKey, string username, string password)
        {
            try
            {
                return await Task.Run(() =>
                {
                    return Channel.TWS_GetMyToken2(apiKey, username, password);
                });
            }
            catch (Exception e)
            {

                // Only the message is kept, so the exception type and stack trace are lost;
                // callers must check ErrorMessage instead of catching.
                return new CResult<CToken>() { ErrorMessage = e.Message };
            }
        }
    }
}
