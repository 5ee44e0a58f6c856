// Stand-in for the outside AsterNET.ARI library, written from its callers in 017.
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using AsterNET.ARI.Middleware;
using AsterNET.ARI.Models;

namespace AsterNET.ARI.Actions
{
    public interface IChannelsActions
    {
        Task AnswerAsync(string channelId);
        Task RingAsync(string channelId);
        Task StopMohAsync(string channelId);
        Task SetChannelVarAsync(string channelId, string variable, string value = null);
        Task ContinueInDialplanAsync(string channelId, string context = null, string extension = null, int? priority = null, string label = null);
        Task RedirectAsync(string channelId, string endpoint);
        Task<Playback> PlayAsync(string channelId, string media, string lang = null, int? offsetms = null, int? skipms = null, string playbackId = null);
        Task<Playback> PlayWithIdAsync(string channelId, string playbackId, string media, string lang = null, int? offsetms = null, int? skipms = null);
    }

    public interface IDeviceStatesActions
    {
        Task<DeviceState> GetAsync(string deviceName);
    }

    /// <summary>The /channels resource of ARI.</summary>
    public class ChannelsActions : IChannelsActions
    {
        private readonly RestActionConsumer _consumer;

        public ChannelsActions(RestActionConsumer consumer)
        {
            _consumer = consumer;
        }

        private static string Path(string channelId, string rest)
        {
            return "/channels/" + WebUtility.UrlEncode(channelId) + rest;
        }

        public Task AnswerAsync(string channelId)
        {
            return _consumer.SendAsync("POST", Path(channelId, "/answer"), null);
        }

        public Task RingAsync(string channelId)
        {
            return _consumer.SendAsync("POST", Path(channelId, "/ring"), null);
        }

        public Task StopMohAsync(string channelId)
        {
            return _consumer.SendAsync("DELETE", Path(channelId, "/moh"), null);
        }

        public Task SetChannelVarAsync(string channelId, string variable, string value = null)
        {
            return _consumer.SendAsync("POST", Path(channelId, "/variable"), new Dictionary<string, object> { { "variable", variable }, { "value", value } });
        }

        public Task ContinueInDialplanAsync(string channelId, string context = null, string extension = null, int? priority = null, string label = null)
        {
            return _consumer.SendAsync("POST", Path(channelId, "/continue"), new Dictionary<string, object> { { "context", context }, { "extension", extension }, { "priority", priority }, { "label", label } });
        }

        public Task RedirectAsync(string channelId, string endpoint)
        {
            return _consumer.SendAsync("POST", Path(channelId, "/redirect"), new Dictionary<string, object> { { "endpoint", endpoint } });
        }

        public Task<Playback> PlayAsync(string channelId, string media, string lang = null, int? offsetms = null, int? skipms = null, string playbackId = null)
        {
            return _consumer.SendAsync<Playback>("POST", Path(channelId, "/play"), new Dictionary<string, object> { { "media", media }, { "lang", lang }, { "offsetms", offsetms }, { "skipms", skipms }, { "playbackId", playbackId } });
        }

        public Task<Playback> PlayWithIdAsync(string channelId, string playbackId, string media, string lang = null, int? offsetms = null, int? skipms = null)
        {
            return _consumer.SendAsync<Playback>("POST", Path(channelId, "/play/" + WebUtility.UrlEncode(playbackId)), new Dictionary<string, object> { { "media", media }, { "lang", lang }, { "offsetms", offsetms }, { "skipms", skipms } });
        }
    }

    /// <summary>The /deviceStates resource of ARI.</summary>
    public class DeviceStatesActions : IDeviceStatesActions
    {
        private readonly RestActionConsumer _consumer;

        public DeviceStatesActions(RestActionConsumer consumer)
        {
            _consumer = consumer;
        }

        public Task<DeviceState> GetAsync(string deviceName)
        {
            return _consumer.SendAsync<DeviceState>("GET", "/deviceStates/" + WebUtility.UrlEncode(deviceName), null);
        }
    }
}
