// Stand-in for Interop.Plantronics (the Spokes headset runtime's COM interop, not served): only the
// members 002's Plantronics manager uses. A session registers; no device is ever attached.
namespace Interop.Plantronics
{
    public delegate void ICOMSessionManagerEvents_onDeviceStateChangedEventHandler(COMStateDeviceEventArgs deviceEventArgs);
    public delegate void ICOMSessionEvents_onCallStateChangedEventHandler(COMCallEventArgs callEventArgs);
    public delegate void ICOMDeviceListenerEvents_onHeadsetStateChangedEventHandler(COMDeviceListenerEventArgs args);

    /// <summary>
    /// Device arrival and removal, on the session manager.
    /// </summary>
    public interface ICOMSessionManagerEvents_Event
    {
        event ICOMSessionManagerEvents_onDeviceStateChangedEventHandler onDeviceStateChanged;
    }

    /// <summary>
    /// Headset button and state changes, on a device listener.
    /// </summary>
    public interface ICOMDeviceListenerEvents_Event
    {
        event ICOMDeviceListenerEvents_onHeadsetStateChangedEventHandler onHeadsetStateChanged;
    }

    /// <summary>
    /// Entry point of the runtime: an application registers a session by name.
    /// </summary>
    public class COMSessionManager : ICOMSessionManagerEvents_Event
    {
        public event ICOMSessionManagerEvents_onDeviceStateChangedEventHandler onDeviceStateChanged;

        public void Register(string appName, out COMSession session)
        {
            session = new COMSession(appName);
        }

        public void unregister(COMSession session)
        {
        }
    }

    /// <summary>
    /// An application's session: call state events, the call command and the active device.
    /// </summary>
    public class COMSession
    {
        private readonly COMCallCommand _callCommand = new COMCallCommand();

        internal COMSession(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public event ICOMSessionEvents_onCallStateChangedEventHandler onCallStateChanged;

        public COMCallCommand GetCallCommand()
        {
            return _callCommand;
        }

        /// <summary>
        /// The headset in use; null when none is attached (always, here).
        /// </summary>
        public COMDevice GetActiveDevice()
        {
            return null;
        }
    }

    /// <summary>
    /// Tells the headset about the softphone's calls.
    /// </summary>
    public class COMCallCommand
    {
        public void IncomingCall(COMCall call, COMContact contact, CallRingTone tones, CallAudioRoute audioRoute)
        {
        }

        public void OutgoingCall(COMCall call, COMContact contact, CallAudioRoute audioRoute)
        {
        }

        public void AnsweredCall(COMCall call)
        {
        }

        public void HoldCall(COMCall call)
        {
        }

        public void ResumeCall(COMCall call)
        {
        }

        public void TerminateCall(COMCall call)
        {
        }
    }

    public class COMDevice
    {
        public string ProductName { get; set; }

        public COMDeviceListener DeviceListener { get; set; }
    }

    public class COMDeviceListener : ICOMDeviceListenerEvents_Event
    {
        public event ICOMDeviceListenerEvents_onHeadsetStateChangedEventHandler onHeadsetStateChanged;

        public bool mute { get; set; }
    }

    public class COMCall
    {
        public int Id { get; set; }
    }

    public class COMContact
    {
        public string Name { get; set; }
    }

    public class COMCallEventArgs
    {
        public COMCall call { get; set; }
        public CallState CallState { get; set; }
    }

    public class COMStateDeviceEventArgs
    {
    }

    public class COMDeviceListenerEventArgs
    {
        public COMDeviceEventType DeviceEventType { get; set; }
        public DeviceHeadsetStateChange HeadsetStateChange { get; set; }
    }

    public enum CallState
    {
        CallState_Unknown,
        CallState_AcceptCall,
        CallState_TerminateCall,
        CallState_HoldCall,
        CallState_Resumecall,
    }

    public enum COMDeviceEventType
    {
        DeviceEventType_Unknown,
        DeviceEventType_HeadsetStateChanged,
    }

    public enum DeviceHeadsetStateChange
    {
        HeadsetStateChange_Unknown,
        HeadsetStateChange_MuteON,
        HeadsetStateChange_MuteOFF,
    }

    public enum CallRingTone
    {
        RingTone_Unknown,
    }

    public enum CallAudioRoute
    {
        AudioRoute_ToHeadset,
    }
}
