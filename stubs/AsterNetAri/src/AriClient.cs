// Stand-in for the outside AsterNET.ARI library, written from its callers in 017.
using System;
using AsterNET.ARI.Actions;
using AsterNET.ARI.Middleware;
using AsterNET.ARI.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AsterNET.ARI
{
    public delegate void StasisStartEventHandler(IAriClient sender, StasisStartEvent e);
    public delegate void StasisEndEventHandler(IAriClient sender, StasisEndEvent e);
    public delegate void ChannelCreatedEventHandler(IAriClient sender, ChannelCreatedEvent e);
    public delegate void ChannelStateChangeEventHandler(IAriClient sender, ChannelStateChangeEvent e);
    public delegate void ChannelCallerIdEventHandler(IAriClient sender, ChannelCallerIdEvent e);
    public delegate void ChannelConnectedLineEventHandler(IAriClient sender, ChannelConnectedLineEvent e);
    public delegate void ChannelDialplanEventHandler(IAriClient sender, ChannelDialplanEvent e);
    public delegate void ChannelDtmfReceivedEventHandler(IAriClient sender, ChannelDtmfReceivedEvent e);
    public delegate void DeviceStateChangedEventHandler(IAriClient sender, DeviceStateChangedEvent e);
    public delegate void EndpointStateChangeEventHandler(IAriClient sender, EndpointStateChangeEvent e);
    public delegate void PlaybackFinishedEventHandler(IAriClient sender, PlaybackFinishedEvent e);
    public delegate void PlaybackContinuingEventHandler(IAriClient sender, PlaybackContinuingEvent e);

    public interface IAriClient
    {
        IChannelsActions Channels { get; set; }
        IDeviceStatesActions DeviceStates { get; set; }
    }

    /// <summary>
    /// One Stasis application on one Asterisk: events come from the ARI events WebSocket
    /// (ws://host:port/ari/events?app=APPLICATION&amp;api_key=user:password), each raised on the
    /// event of its "type"; actions are ARI REST calls.
    /// </summary>
    public class AriClient : IAriClient
    {
        public event StasisStartEventHandler OnStasisStartEvent;
        public event StasisEndEventHandler OnStasisEndEvent;
        public event ChannelCreatedEventHandler OnChannelCreatedEvent;
        public event ChannelStateChangeEventHandler OnChannelStateChangeEvent;
        public event ChannelCallerIdEventHandler OnChannelCallerIdEvent;
        public event ChannelConnectedLineEventHandler OnChannelConnectedLineEvent;
        public event ChannelDialplanEventHandler OnChannelDialplanEvent;
        public event ChannelDtmfReceivedEventHandler OnChannelDtmfReceivedEvent;
        public event DeviceStateChangedEventHandler OnDeviceStateChangedEvent;
        public event EndpointStateChangeEventHandler OnEndpointStateChangeEvent;
        public event PlaybackFinishedEventHandler OnPlaybackFinishedEvent;
        public event PlaybackContinuingEventHandler OnPlaybackContinuingEvent;

        private readonly WebSocketEventProducer _eventProducer;
        private readonly RestActionConsumer _actionConsumer;

        public IChannelsActions Channels { get; set; }
        public IDeviceStatesActions DeviceStates { get; set; }

        public AriClient(StasisEndpoint endPoint, string application, bool subscribeAllEvents = false, bool ssl = false)
        {
            _actionConsumer = new RestActionConsumer(endPoint);
            _eventProducer = new WebSocketEventProducer(endPoint, application, subscribeAllEvents, ssl);
            _eventProducer.OnMessageReceived += _eventProducer_OnMessageReceived;
            Channels = new ChannelsActions(_actionConsumer);
            DeviceStates = new DeviceStatesActions(_actionConsumer);
        }

        public bool Connected
        {
            get { return _eventProducer.Connected; }
        }

        /// <summary>
        /// Opens the events WebSocket and returns once it is open; throws when it can't be opened.
        /// With autoReconnect, a connection that drops later is opened again every
        /// autoReconnectDelay seconds until Disconnect.
        /// </summary>
        public void Connect(bool autoReconnect = true, int autoReconnectDelay = 5)
        {
            _eventProducer.Connect(autoReconnect, autoReconnectDelay);
        }

        public void Disconnect()
        {
            _eventProducer.Disconnect();
        }

        private void _eventProducer_OnMessageReceived(object sender, string message)
        {
            JObject jsonMsg = JObject.Parse(message);
            string eventName = (string)jsonMsg["type"];
            // Each event is raised on a pool thread, so a slow handler holds up no other event.
            System.Threading.ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    FireEvent(eventName, message);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("An event listener went kaboom! " + ex.Message);
                }
            });
        }

        private static T Parse<T>(string message)
        {
            return JsonConvert.DeserializeObject<T>(message);
        }

        protected void FireEvent(string eventName, string message)
        {
            switch (eventName)
            {
                case "StasisStart":
                    OnStasisStartEvent?.Invoke(this, Parse<StasisStartEvent>(message));
                    break;
                case "StasisEnd":
                    OnStasisEndEvent?.Invoke(this, Parse<StasisEndEvent>(message));
                    break;
                case "ChannelCreated":
                    OnChannelCreatedEvent?.Invoke(this, Parse<ChannelCreatedEvent>(message));
                    break;
                case "ChannelStateChange":
                    OnChannelStateChangeEvent?.Invoke(this, Parse<ChannelStateChangeEvent>(message));
                    break;
                case "ChannelCallerId":
                    OnChannelCallerIdEvent?.Invoke(this, Parse<ChannelCallerIdEvent>(message));
                    break;
                case "ChannelConnectedLine":
                    OnChannelConnectedLineEvent?.Invoke(this, Parse<ChannelConnectedLineEvent>(message));
                    break;
                case "ChannelDialplan":
                    OnChannelDialplanEvent?.Invoke(this, Parse<ChannelDialplanEvent>(message));
                    break;
                case "ChannelDtmfReceived":
                    OnChannelDtmfReceivedEvent?.Invoke(this, Parse<ChannelDtmfReceivedEvent>(message));
                    break;
                case "DeviceStateChanged":
                    OnDeviceStateChangedEvent?.Invoke(this, Parse<DeviceStateChangedEvent>(message));
                    break;
                case "EndpointStateChange":
                    OnEndpointStateChangeEvent?.Invoke(this, Parse<EndpointStateChangeEvent>(message));
                    break;
                case "PlaybackFinished":
                    OnPlaybackFinishedEvent?.Invoke(this, Parse<PlaybackFinishedEvent>(message));
                    break;
                case "PlaybackContinuing":
                    OnPlaybackContinuingEvent?.Invoke(this, Parse<PlaybackContinuingEvent>(message));
                    break;
            }
        }
    }

    /// <summary>An ARI REST call answered with an error status.</summary>
    public class AriException : Exception
    {
        public AriException(string message, int errorCode) : base(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; private set; }
    }
}
