// Stand-in for the outside AsterNET.ARI library, written from its callers in 017.
using System;
using System.Collections.Generic;

namespace AsterNET.ARI.Models
{
    // The ARI JSON names are lower case ("channel", "args", "dialplan"...); Json.NET matches them
    // to these properties without regard to case.

    public class CallerID
    {
        public string Name { get; set; }
        public string Number { get; set; }
    }

    public class DialplanCEP
    {
        public string Context { get; set; }
        public string Exten { get; set; }
        public long Priority { get; set; }
    }

    public class Channel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string State { get; set; }
        public CallerID Caller { get; set; }
        public CallerID Connected { get; set; }
        public string Accountcode { get; set; }
        public DialplanCEP Dialplan { get; set; }
        public DateTime Creationtime { get; set; }
        public string Language { get; set; }

        public override string ToString()
        {
            return Id;
        }
    }

    public class DeviceState
    {
        public string Name { get; set; }
        public string State { get; set; }
    }

    public class Endpoint
    {
        public string Technology { get; set; }
        public string Resource { get; set; }
        public string State { get; set; }
        public List<string> Channel_ids { get; set; }
    }

    public class Playback
    {
        public string Id { get; set; }
        public string Media_uri { get; set; }
        public string Target_uri { get; set; }
        public string Language { get; set; }
        public string State { get; set; }
    }

    /// <summary>Base of every message of the events WebSocket; Type names the event.</summary>
    public class Event
    {
        public string Type { get; set; }
        public string Application { get; set; }
        public DateTime Timestamp { get; set; }
    }

    public class StasisStartEvent : Event
    {
        public List<string> Args { get; set; }
        public Channel Channel { get; set; }
        public Channel Replace_channel { get; set; }
    }

    public class StasisEndEvent : Event
    {
        public Channel Channel { get; set; }
    }

    public class ChannelCreatedEvent : Event
    {
        public Channel Channel { get; set; }
    }

    public class ChannelStateChangeEvent : Event
    {
        public Channel Channel { get; set; }
    }

    public class ChannelCallerIdEvent : Event
    {
        public int Caller_presentation { get; set; }
        public string Caller_presentation_txt { get; set; }
        public Channel Channel { get; set; }
    }

    public class ChannelConnectedLineEvent : Event
    {
        public Channel Channel { get; set; }
    }

    public class ChannelDialplanEvent : Event
    {
        public Channel Channel { get; set; }
        public string Dialplan_app { get; set; }
        public string Dialplan_app_data { get; set; }
    }

    public class ChannelDtmfReceivedEvent : Event
    {
        public string Digit { get; set; }
        public int Duration_ms { get; set; }
        public Channel Channel { get; set; }
    }

    public class DeviceStateChangedEvent : Event
    {
        public DeviceState Device_state { get; set; }
    }

    public class EndpointStateChangeEvent : Event
    {
        public Endpoint Endpoint { get; set; }
    }

    public class PlaybackFinishedEvent : Event
    {
        public Playback Playback { get; set; }
    }

    public class PlaybackContinuingEvent : Event
    {
        public Playback Playback { get; set; }
    }
}
