// Stand-in for the Jabra SDK (not served): only the members 002's Jabra manager uses. No device is
// found, so the device service raises no event.
using System;

namespace JabraSDK
{
    /// <summary>
    /// Creates the SDK services once the application's client id is set.
    /// </summary>
    public class ServiceFactory
    {
        private string _clientId;

        public void SetClientId(string clientId)
        {
            _clientId = clientId;
        }

        public IDeviceService CreateDeviceService()
        {
            if (_clientId == null) throw new InvalidOperationException("SetClientId must be called first");
            return new DeviceService();
        }

        public IIntegrationService CreateIntegrationService()
        {
            if (_clientId == null) throw new InvalidOperationException("SetClientId must be called first");
            return new IntegrationService();
        }

        private class DeviceService : IDeviceService
        {
            public event EventHandler FirstScanDone;
            public event EventHandler<DeviceAddedEventArgs> DeviceAdded;
            public event EventHandler<DeviceRemovedEventArgs> DeviceRemoved;
            public event EventHandler<RawButtonInputEventArgs> RawButtonInput;
            public event EventHandler<TranslatedButtonInputEventArgs> TranslatedButtonInput;
            public event EventHandler<DeviceLoggingEventArgs> DeviceLoggingInput;
        }

        private class IntegrationService : IIntegrationService
        {
        }
    }

    /// <summary>
    /// Attached Jabra devices and their button input.
    /// </summary>
    public interface IDeviceService
    {
        event EventHandler FirstScanDone;
        event EventHandler<DeviceAddedEventArgs> DeviceAdded;
        event EventHandler<DeviceRemovedEventArgs> DeviceRemoved;
        event EventHandler<RawButtonInputEventArgs> RawButtonInput;
        event EventHandler<TranslatedButtonInputEventArgs> TranslatedButtonInput;
        event EventHandler<DeviceLoggingEventArgs> DeviceLoggingInput;
    }

    /// <summary>
    /// The softphone integration service; the manager only keeps it.
    /// </summary>
    public interface IIntegrationService
    {
    }

    /// <summary>
    /// One attached Jabra device.
    /// </summary>
    public interface IDevice
    {
        string Name { get; }
        int VendorId { get; }
        string ElectronicSerialNumber { get; }
        bool IsHookStateSupported { get; }
        bool IsInBandRingerSupported { get; }
        bool IsAudioLinkSupported { get; }
        bool IsMicrophoneMuteSupported { get; }
        bool IsRinging { get; }
        void SetHookState(bool offHook);
        void SetRinger(bool ring);
        void SetAudioLinkState(bool on);
        void SetMicrophoneMuted(bool muted);
    }

    /// <summary>
    /// Translated buttons of a device; the manager matches their names case-insensitively.
    /// </summary>
    public enum ButtonId
    {
        Undefined,
        OffHook,
        Mute,
        PseudoOffHook,
    }

    public class DeviceAddedEventArgs : EventArgs
    {
        public DeviceAddedEventArgs(IDevice device) { Device = device; }
        public IDevice Device { get; }
    }

    public class DeviceRemovedEventArgs : EventArgs
    {
        public DeviceRemovedEventArgs(IDevice device) { Device = device; }
        public IDevice Device { get; }
    }

    public class RawButtonInputEventArgs : EventArgs
    {
        public int DeviceId { get; set; }
        public int UsagePage { get; set; }
        public int Usage { get; set; }
        public bool Value { get; set; }
    }

    public class TranslatedButtonInputEventArgs : EventArgs
    {
        public int DeviceId { get; set; }
        public ButtonId ButtonId { get; set; }
        public bool? Value { get; set; }
    }

    public class DeviceLoggingEventArgs : EventArgs
    {
        public string Data { get; set; }
    }
}
