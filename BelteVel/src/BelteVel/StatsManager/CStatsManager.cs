using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using BrideNor.WebServices;
using DorsaLix;
using TWS_Logger;
using TWS_Manager;
using ZenvoTec;

namespace BelteVel.StatsManager
{
    /// <summary>
    /// The statistics plug-in's access to the stats web API, for the signed-in user (token, domain)
    /// on the server's web API port (WEBAPIS with SSL, else WEBAPI).
    /// </summary>
    public class CStatsManager
    {
        /// <summary>Dates go to the service in this form.</summary>
        public const string DateFormat = "yyyy-MM-ddTHH:mm:ss";

        private static readonly Lazy<CStatsManager> _instance = new Lazy<CStatsManager>(() => new CStatsManager());
        private ITWS_SELDAREXClient _client;

        public static CStatsManager Instance => _instance.Value;

        /// <summary>The client of the stats web API; built on first use from the server's ports.</summary>
        public ITWS_SELDAREXClient Client
        {
            get
            {
                if (_client == null)
                {
                    CTwsPorts.PortValue port = CTwsManager.UseSSL ? CTwsManager.Ports.WEBAPIS : CTwsManager.Ports.WEBAPI;
                    _client = new TWS_SELDAREXClient(string.Format("{0}://{1}:{2}/", CTwsManager.UseSSL ? "https" : "http", port.Servername, port.Port), new HttpClient());
                }
                return _client;
            }
            set { _client = value; }
        }

        public Task<ICollection<ObbeLia.CStatsData>> GetStats(string[] usersGuid, DateTime dateFrom, DateTime dateTo, SCallType callType, SUserType userType, SGroupBy groupBy)
        {
            return GetStats(usersGuid, dateFrom, dateTo, callType, userType, null, groupBy);
        }

        /// <summary>
        /// The figures of these users (Guids joined with commas) between the two dates, grouped by
        /// groupBy; contactGuid narrows them to calls with one directory contact. Null when the
        /// call fails (logged).
        /// </summary>
        public async Task<ICollection<ObbeLia.CStatsData>> GetStats(string[] usersGuid, DateTime dateFrom, DateTime dateTo, SCallType callType, SUserType userType, string contactGuid, SGroupBy groupBy)
        {
            try
            {
                CToken token = DaldaLia.ViewModelLocator.CurrentUser.Token;
                return await Client.GetStatsAsync(token.Guid, dateFrom.ToString(DateFormat), dateTo.ToString(DateFormat), string.Join(",", usersGuid), null,
                    callType.Value, userType.Value, contactGuid, groupBy.Value, token.DomainGuid, DaldaLia.ViewModelLocator.CurrentUser.Contact.Guid);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// What the user may see statistics of (users, queues). Throws when the service answers with
        /// an error.
        /// </summary>
        public async Task<CMiniData[]> GetAuthorizations()
        {
            CResult<CMiniData[]> result = await Client.GetStatsAdminAuthorizationsAsync(DaldaLia.ViewModelLocator.CurrentUser.Token.Guid);
            result.ThrowIfError();
            return result.Result ?? new CMiniData[0];
        }
    }
}
