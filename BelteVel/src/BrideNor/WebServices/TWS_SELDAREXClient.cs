using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace BrideNor.WebServices
{
    /// <summary>
    /// The REST client of the stats web API (ITWS_SELDAREXClient), in the manner of an NSwag
    /// client: GET requests on "api/TWS_SELDAREX/{operation}" with the arguments in the query
    /// string (named as in the interface), JSON replies. Only the calls the statistics plug-in
    /// makes are written; the others throw.
    /// </summary>
    public class TWS_SELDAREXClient : ITWS_SELDAREXClient
    {
        private readonly HttpClient _httpClient;

        public TWS_SELDAREXClient(string baseUrl, HttpClient httpClient)
        {
            BaseUrl = baseUrl;
            _httpClient = httpClient;
        }

        public string BaseUrl { get; set; }

        public Task<ICollection<ObbeLia.CStatsData>> GetStatsAsync(string tokenGuid, string timeStart, string timeEnd, string usersGuid, string groupGuid, int callType, int userType, string contactGuid, string groupBy, string domainGuid, string userGuid)
        {
            return GetStatsAsync(tokenGuid, timeStart, timeEnd, usersGuid, groupGuid, callType, userType, contactGuid, groupBy, domainGuid, userGuid, CancellationToken.None);
        }

        public Task<ICollection<ObbeLia.CStatsData>> GetStatsAsync(string tokenGuid, string timeStart, string timeEnd, string usersGuid, string groupGuid, int callType, int userType, string contactGuid, string groupBy, string domainGuid, string userGuid, CancellationToken cancellationToken)
        {
            return getAsync<ICollection<ObbeLia.CStatsData>>("GetStats", cancellationToken,
                ("tokenGuid", tokenGuid), ("timeStart", timeStart), ("timeEnd", timeEnd), ("usersGuid", usersGuid), ("groupGuid", groupGuid),
                ("callType", callType.ToString()), ("userType", userType.ToString()), ("contactGuid", contactGuid), ("groupBy", groupBy),
                ("domainGuid", domainGuid), ("userGuid", userGuid));
        }

        public Task<DorsaLix.CResult<DorsaLix.CMiniData[]>> GetStatsAdminAuthorizationsAsync(string tokenGuid)
        {
            return GetStatsAdminAuthorizationsAsync(tokenGuid, CancellationToken.None);
        }

        public Task<DorsaLix.CResult<DorsaLix.CMiniData[]>> GetStatsAdminAuthorizationsAsync(string tokenGuid, CancellationToken cancellationToken)
        {
            return getAsync<DorsaLix.CResult<DorsaLix.CMiniData[]>>("GetStatsAdminAuthorizations", cancellationToken, ("tokenGuid", tokenGuid));
        }

        /// <summary>
        /// GETs BaseUrl/api/TWS_SELDAREX/{operation}?name=value&amp;... (null values left out) and
        /// reads the JSON reply; a reply that is not a success throws ApiException.
        /// </summary>
        private async Task<T> getAsync<T>(string operation, CancellationToken cancellationToken, params (string Name, string Value)[] parameters)
        {
            string query = string.Join("&", parameters.Where(p => p.Value != null).Select(p => Uri.EscapeDataString(p.Name) + "=" + Uri.EscapeDataString(p.Value)));
            string url = BaseUrl.TrimEnd('/') + "/api/TWS_SELDAREX/" + operation + (query.Length > 0 ? "?" + query : "");
            using (HttpResponseMessage response = await _httpClient.GetAsync(url, cancellationToken).ConfigureAwait(false))
            {
                string content = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    throw new ApiException("The HTTP status code of the response was not expected (" + (int)response.StatusCode + ").", (int)response.StatusCode, content);
                }
                return JsonConvert.DeserializeObject<T>(content);
            }
        }

        public Task<ICollection<ObbeLia.CUsers>> GetUsersAsync() => throw new NotImplementedException();
        public Task<ICollection<ObbeLia.CUsers>> GetUsersAsync(CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<IDictionary<string, string>> GetUsersGuidByPhoneQueuesAsync(string tokenGuid, IEnumerable<string> guids, string domainGuid) => throw new NotImplementedException();
        public Task<IDictionary<string, string>> GetUsersGuidByPhoneQueuesAsync(string tokenGuid, IEnumerable<string> guids, string domainGuid, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<ICollection<ObbeLia.CStatsData>> GetUsersStatsV4Async(string userGuid, string timeStart, string timeEnd, int callType, int userType, string contactGuid, string groupBy) => throw new NotImplementedException();
        public Task<ICollection<ObbeLia.CStatsData>> GetUsersStatsV4Async(string userGuid, string timeStart, string timeEnd, int callType, int userType, string contactGuid, string groupBy, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<DorsaLix.CResult<ObbeLia.CStatsContact[]>> GetContactsForUniqueStatsAsync(string tokenGuid) => throw new NotImplementedException();
        public Task<DorsaLix.CResult<ObbeLia.CStatsContact[]>> GetContactsForUniqueStatsAsync(string tokenGuid, CancellationToken cancellationToken) => throw new NotImplementedException();
    }

    /// <summary>A reply of the stats web API that is not a success (the interface's ApiException).</summary>
    public class ApiException : Exception
    {
        public ApiException(string message, int statusCode, string response) : base(message)
        {
            StatusCode = statusCode;
            Response = response;
        }

        public int StatusCode { get; }
        public string Response { get; }
    }
}
