// Stand-in for the Microsoft Graph client library 4.x (Microsoft.Graph + Microsoft.Graph.Core),
// which can't be had here: only the members that 039 (TelveLia.CGraphClient), 030 (presence: Calendar.cs) and 032
// (ElveRa.CContactsReaderExchange2022) call. Requests go to the Graph REST API (v1.0) as the
// library sends them: GET on the collection, the authentication provider sets the Authorization
// header, pages follow "@odata.nextLink".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Microsoft.Graph
{
    public interface IAuthenticationProvider
    {
        Task AuthenticateRequestAsync(HttpRequestMessage request);
    }

    public delegate Task AuthenticateRequestAsyncDelegate(HttpRequestMessage request);

    /// <summary>
    /// Authenticates each request with the given delegate.
    /// </summary>
    public class DelegateAuthenticationProvider : IAuthenticationProvider
    {
        public AuthenticateRequestAsyncDelegate AuthenticateRequestAsyncDelegate { get; set; }

        public DelegateAuthenticationProvider(AuthenticateRequestAsyncDelegate authenticateRequestAsyncDelegate)
        {
            AuthenticateRequestAsyncDelegate = authenticateRequestAsyncDelegate;
        }

        public Task AuthenticateRequestAsync(HttpRequestMessage request)
        {
            return AuthenticateRequestAsyncDelegate == null ? Task.FromResult(0) : AuthenticateRequestAsyncDelegate(request);
        }
    }

    public class GraphServiceClient
    {
        private static readonly HttpClient _http = new HttpClient();

        public string BaseUrl { get; set; }

        public IAuthenticationProvider AuthenticationProvider { get; set; }

        public GraphServiceClient(IAuthenticationProvider authenticationProvider)
            : this("https://graph.microsoft.com/v1.0", authenticationProvider)
        {
        }

        public GraphServiceClient(string baseUrl, IAuthenticationProvider authenticationProvider)
        {
            BaseUrl = baseUrl.TrimEnd('/');
            AuthenticationProvider = authenticationProvider;
        }

        public GraphServiceUsersCollectionRequestBuilder Users
        {
            get { return new GraphServiceUsersCollectionRequestBuilder(BaseUrl + "/users", this); }
        }

        /// <summary>
        /// GET of the URL, authenticated; a failure status becomes a ServiceException.
        /// </summary>
        internal async Task<JObject> GetAsync(string url)
        {
            using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url))
            {
                if (AuthenticationProvider != null)
                    await AuthenticationProvider.AuthenticateRequestAsync(request).ConfigureAwait(false);
                using (HttpResponseMessage response = await _http.SendAsync(request).ConfigureAwait(false))
                {
                    string content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                        throw new ServiceException((int)response.StatusCode + " " + response.ReasonPhrase + ": " + content);
                    return JObject.Parse(content);
                }
            }
        }
    }

    public class ServiceException : Exception
    {
        public ServiceException(string message) : base(message) { }
    }

    public class Option
    {
        public string Name { get; set; }
        public string Value { get; set; }

        protected Option(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    public class QueryOption : Option
    {
        public QueryOption(string name, string value) : base(name, value) { }
    }

    #region Request builders and requests

    public class CollectionRequestBuilder<T>
    {
        protected readonly string RequestUrl;
        protected readonly GraphServiceClient Client;

        public CollectionRequestBuilder(string requestUrl, GraphServiceClient client)
        {
            RequestUrl = requestUrl;
            Client = client;
        }

        public CollectionRequest<T> Request()
        {
            return Request(null);
        }

        public CollectionRequest<T> Request(IEnumerable<Option> options)
        {
            return new CollectionRequest<T>(RequestUrl, Client, options);
        }
    }

    public class CollectionRequest<T>
    {
        private readonly string _requestUrl;
        private readonly GraphServiceClient _client;
        private readonly List<QueryOption> _queryOptions;

        public CollectionRequest(string requestUrl, GraphServiceClient client, IEnumerable<Option> options)
        {
            _requestUrl = requestUrl;
            _client = client;
            _queryOptions = (options ?? Enumerable.Empty<Option>()).OfType<QueryOption>().ToList();
        }

        public CollectionRequest<T> Top(int value)
        {
            _queryOptions.Add(new QueryOption("$top", value.ToString()));
            return this;
        }

        public CollectionRequest<T> Filter(string value)
        {
            _queryOptions.Add(new QueryOption("$filter", value));
            return this;
        }

        /// <summary>
        /// One page: its items, and the request of the next page when there is one.
        /// </summary>
        public async Task<CollectionPage<T>> GetAsync()
        {
            string url = _requestUrl;
            if (_queryOptions.Count > 0)
                url += (url.Contains("?") ? "&" : "?") + string.Join("&", _queryOptions.Select(o => Uri.EscapeDataString(o.Name) + "=" + Uri.EscapeDataString(o.Value)));
            JObject content = await _client.GetAsync(url).ConfigureAwait(false);
            CollectionPage<T> page = new CollectionPage<T>();
            JArray value = content["value"] as JArray;
            if (value != null)
                foreach (JToken item in value)
                    page.Add(item.ToObject<T>());
            string nextLink = (string)content["@odata.nextLink"];
            if (!string.IsNullOrEmpty(nextLink))
                page.NextPageRequest = new CollectionRequest<T>(nextLink, _client, null);
            return page;
        }
    }

    public class CollectionPage<T> : IEnumerable<T>
    {
        public IList<T> CurrentPage { get; } = new List<T>();

        public CollectionRequest<T> NextPageRequest { get; set; }

        public void Add(T item)
        {
            CurrentPage.Add(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return CurrentPage.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class GraphServiceUsersCollectionRequestBuilder : CollectionRequestBuilder<User>
    {
        public GraphServiceUsersCollectionRequestBuilder(string requestUrl, GraphServiceClient client) : base(requestUrl, client) { }

        public UserRequestBuilder this[string id]
        {
            get { return new UserRequestBuilder(RequestUrl + "/" + Uri.EscapeDataString(id), Client); }
        }
    }

    public partial class UserRequestBuilder
    {
        private readonly string _requestUrl;
        private readonly GraphServiceClient _client;

        public UserRequestBuilder(string requestUrl, GraphServiceClient client)
        {
            _requestUrl = requestUrl;
            _client = client;
        }

        public CollectionRequestBuilder<Contact> Contacts
        {
            get { return new CollectionRequestBuilder<Contact>(_requestUrl + "/contacts", _client); }
        }

        public UserContactFoldersCollectionRequestBuilder ContactFolders
        {
            get { return new UserContactFoldersCollectionRequestBuilder(_requestUrl + "/contactFolders", _client); }
        }
    }

    public class UserContactFoldersCollectionRequestBuilder : CollectionRequestBuilder<ContactFolder>
    {
        public UserContactFoldersCollectionRequestBuilder(string requestUrl, GraphServiceClient client) : base(requestUrl, client) { }

        public ContactFolderRequestBuilder this[string id]
        {
            get { return new ContactFolderRequestBuilder(RequestUrl + "/" + Uri.EscapeDataString(id), Client); }
        }
    }

    public class ContactFolderRequestBuilder
    {
        private readonly string _requestUrl;
        private readonly GraphServiceClient _client;

        public ContactFolderRequestBuilder(string requestUrl, GraphServiceClient client)
        {
            _requestUrl = requestUrl;
            _client = client;
        }

        public CollectionRequestBuilder<Contact> Contacts
        {
            get { return new CollectionRequestBuilder<Contact>(_requestUrl + "/contacts", _client); }
        }
    }

    #endregion

    #region Entities

    /// <summary>
    /// The properties the callers read are typed; every other property of the Graph object is
    /// kept as it came, and serialized back with its Graph name.
    /// </summary>
    public class Entity
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonExtensionData]
        public IDictionary<string, object> AdditionalData { get; set; }
    }

    public class User : Entity
    {
        [JsonProperty("mail")]
        public string Mail { get; set; }
    }

    public class ContactFolder : Entity
    {
        [JsonProperty("displayName")]
        public string DisplayName { get; set; }
    }

    public class Contact : Entity
    {
        [JsonProperty("displayName")]
        public string DisplayName { get; set; }
    }

    #endregion
}
