// Stand-in for the Microsoft Graph client library 4.x, continued: the calendar members that 030
// (EvlaNex.CPresenceReaderExchange2010) calls: a user's calendar view read as a delta query
// (GET /users/{id}/calendarView/delta), its events, and DateTimeTimeZone.ToDateTime.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Microsoft.Graph
{
    public partial class UserRequestBuilder
    {
        public UserCalendarViewCollectionRequestBuilder CalendarView
        {
            get { return new UserCalendarViewCollectionRequestBuilder(_requestUrl + "/calendarView", _client); }
        }
    }

    public class UserCalendarViewCollectionRequestBuilder : CollectionRequestBuilder<Event>
    {
        public UserCalendarViewCollectionRequestBuilder(string requestUrl, GraphServiceClient client) : base(requestUrl, client) { }

        public EventDeltaRequestBuilder Delta()
        {
            return new EventDeltaRequestBuilder(RequestUrl + "/delta", Client);
        }
    }

    public class EventDeltaRequestBuilder
    {
        private readonly string _requestUrl;
        private readonly GraphServiceClient _client;

        public EventDeltaRequestBuilder(string requestUrl, GraphServiceClient client)
        {
            _requestUrl = requestUrl;
            _client = client;
        }

        public EventDeltaRequest Request(IEnumerable<Option> options = null)
        {
            return new EventDeltaRequest(_requestUrl, _client, options);
        }
    }

    public class EventDeltaRequest
    {
        private readonly string _requestUrl;
        private readonly GraphServiceClient _client;
        private readonly List<QueryOption> _queryOptions;

        public EventDeltaRequest(string requestUrl, GraphServiceClient client, IEnumerable<Option> options)
        {
            _requestUrl = requestUrl;
            _client = client;
            _queryOptions = (options ?? Enumerable.Empty<Option>()).OfType<QueryOption>().ToList();
        }

        /// <summary>
        /// One page of changed events; its AdditionalData holds "@odata.nextLink" or, on the last
        /// page, "@odata.deltaLink".
        /// </summary>
        public async Task<IEventDeltaCollectionPage> GetAsync()
        {
            string url = _requestUrl;
            if (_queryOptions.Count > 0)
                url += (url.Contains("?") ? "&" : "?") + string.Join("&", _queryOptions.Select(o => Uri.EscapeDataString(o.Name) + "=" + Uri.EscapeDataString(o.Value)));
            JObject content = await _client.GetAsync(url).ConfigureAwait(false);
            EventDeltaCollectionPage page = new EventDeltaCollectionPage();
            JArray value = content["value"] as JArray;
            if (value != null)
                foreach (JToken item in value)
                    page.Add(item.ToObject<Event>());
            foreach (JProperty property in content.Properties().Where(p => p.Name.StartsWith("@odata.")))
                page.AdditionalData[property.Name] = property.Value.ToString();
            string nextLink = (string)content["@odata.nextLink"];
            if (!string.IsNullOrEmpty(nextLink))
                page.NextPageRequest = new EventDeltaRequest(nextLink, _client, null);
            return page;
        }
    }

    public interface IEventDeltaCollectionPage : IEnumerable<Event>
    {
        IList<Event> CurrentPage { get; }
        EventDeltaRequest NextPageRequest { get; }
        IDictionary<string, object> AdditionalData { get; }
    }

    public class EventDeltaCollectionPage : IEventDeltaCollectionPage
    {
        public IList<Event> CurrentPage { get; } = new List<Event>();
        public EventDeltaRequest NextPageRequest { get; set; }
        public IDictionary<string, object> AdditionalData { get; } = new Dictionary<string, object>();

        public void Add(Event item) { CurrentPage.Add(item); }
        public IEnumerator<Event> GetEnumerator() { return CurrentPage.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public enum Sensitivity { Normal, Personal, Private, Confidential }
    public enum FreeBusyStatus { Unknown = -1, Free = 0, Tentative, Busy, Oof, WorkingElsewhere }

    public class DateTimeTimeZone
    {
        [JsonProperty("dateTime")]
        public string DateTime { get; set; }

        [JsonProperty("timeZone")]
        public string TimeZone { get; set; }
    }

    public class Event : Entity
    {
        [JsonProperty("subject")]
        public string Subject { get; set; }

        [JsonProperty("isCancelled")]
        public bool? IsCancelled { get; set; }

        [JsonProperty("sensitivity"), JsonConverter(typeof(StringEnumConverter), true)]
        public Sensitivity? Sensitivity { get; set; }

        [JsonProperty("showAs"), JsonConverter(typeof(StringEnumConverter), true)]
        public FreeBusyStatus? ShowAs { get; set; }

        [JsonProperty("start")]
        public DateTimeTimeZone Start { get; set; }

        [JsonProperty("end")]
        public DateTimeTimeZone End { get; set; }
    }

    /// <summary>
    /// A name/value pair.
    /// </summary>
    public class KeyValuePair
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}

namespace Microsoft.Graph.Extensions
{
    public static class DateTimeTimeZoneExtensions
    {
        /// <summary>
        /// The date and time in its time zone (UTC and Windows or IANA zone ids).
        /// </summary>
        public static DateTime ToDateTime(this DateTimeTimeZone dateTimeTimeZone)
        {
            DateTime dateTime = DateTime.Parse(dateTimeTimeZone.DateTime, CultureInfo.InvariantCulture, DateTimeStyles.None);
            string zone = dateTimeTimeZone.TimeZone;
            if (string.IsNullOrEmpty(zone) || zone == "UTC" || zone == "Etc/UTC")
                return DateTime.SpecifyKind(dateTime, DateTimeKind.Utc);
            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified), TimeZoneInfo.FindSystemTimeZoneById(zone));
        }
    }
}
