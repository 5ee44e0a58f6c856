using System;
using System.Linq;
using Telvirex.TWS.Server.SocketsEx;
using RaldaNo;
using TWS_Context;

namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
    /// <summary>
    /// CHelper is a class that contain staic method that can be used by all classes
    /// <para>This class is a not static class can you can create as much object as you want</para>
    /// </summary>
    public class CHelper
    {
        /// <summary>
        /// Get the User's Guid from a Token
        /// <para>All API first will validate if the token is valid and then will get the user's Guid from the token.</para>
        /// </summary>
        /// <param name="token">Guid Token</param>
        /// <returns>Return the user's Guid or String Empty if the token is invalid or a problem has occurred during the validation process</returns>
        public static string GetUserGuidByTokenId(string token)
        {
            // These locals only satisfy the out parameters of the overload below; their values are
            // discarded.
            string domainGuid = string.Empty;
            string defaultDevice = string.Empty;
            return GetUserGuidByTokenId(token, out domainGuid, out defaultDevice);
        }

        /// <summary>
        /// Get the User's Guid from a Token
        /// <para>All API first will validate if the token is valid and then will get the user's Guid from the token.</para>
        /// </summary>
        /// <returns>Return the user's Guid or String Empty if the token is invalid or a problem has occurred during the validation process</returns>
        public static string GetUserGuidByTokenId(string token, out string domainGuid, out string defaultDevice)
        {
            // Both outs are cleared first so every early return and the catch path leave them
            // empty rather than unassigned.
            domainGuid = string.Empty;
            defaultDevice = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(token))
                {
                    // The MSR token is not looked up; it is returned as is and stands in for the
                    // user Guid, with domainGuid and defaultDevice left empty.
                    if (token == RaldaNo.EToken.MSR_TOKEN)
                    {
                        return RaldaNo.EToken.MSR_TOKEN;
                    }
                    else
                    {
						// Any exception from the lookup is logged and turned into an empty result,
						// so callers must treat an empty string as failure.
						var contact = CContext.Controllers.Tokens.GetUserByToken(token, true);
						if (contact != null)
						{
							domainGuid = contact.DomainGuid;
                            // A contact with no default device yields an empty string, never null.
                            defaultDevice = contact.DefaultDevice?.Number ?? "";
							return contact.Guid;
						}
                    }
                }
            }
            catch (Exception e)
            {
                TWS_Logger.CLogger.Error(e, true);
            }
            return string.Empty;
        }

        /// <summary>
        /// Return an unique identifier for the socket connection.
        /// </summary>
        /// <returns>Unique identifier for the ISocketConnection.</returns>
        public static string GetId(ISocketConnection conn)
        {
            // With a null connection the id is empty, so every null connection maps to the same
            // key.
            string id = "";
            if (conn != null)
            {
                // The id is the connection id and the local port joined by a colon, e.g. id 17 on
                // port 9004 gives "17:9004".
                id = string.Join(":", new object[] { conn.ConnectionId, conn.LocalEndPoint.Port });
            }
            return id;
        }

        /// <summary>
        /// This method returns a computer number that corresponds to a type of CTI module.
        /// </summary>
        /// <param name="type" cref="EClientConnectionType">Type of CTI module</param>
        public static EApplication GetApplicationFromType(EClientConnectionType type)
        {
            EApplication app = EApplication.Undefined;
            // Connection types not listed here fall back to EApplication.Undefined.
            switch (type)
            {
                case EClientConnectionType.EventClient_V3:
                case EClientConnectionType.EventClientWeb_V3:
                    app = EApplication.EventClient;
                    break;
                case EClientConnectionType.SupervisionClient_V3:
                case EClientConnectionType.SupervisionClientWeb_V3:
                    app = EApplication.Supervision;
                    break;
                case EClientConnectionType.FlashClient_V4:
                    app = EApplication.FlashClient;
                    break;
            }
            return app;
        }

        /// <summary>
        /// This method returns an enumeration that corresponds to a CTI module.
        /// </summary>
        /// <param name="app" cref="EApplication">CTI module</param>
        public static EClientConnectionType GetClientConnectionTypeFromApp(EApplication app)
        {
            EClientConnectionType type = EClientConnectionType.Undefined;
            // This is not an exact inverse of GetApplicationFromType: EventClient and Supervision
            // always map back to the Web_V3 variant, never to the plain V3 type.
            switch (app)
            {
                case EApplication.EventClient:
                    type = EClientConnectionType.EventClientWeb_V3;
                    break;
                case EApplication.Supervision:
                    type = EClientConnectionType.SupervisionClientWeb_V3;
                    break;
                case EApplication.FlashClient:
                    type = EClientConnectionType.FlashClient_V4;
                    break;
            }
            return type;
        }
    }
}
