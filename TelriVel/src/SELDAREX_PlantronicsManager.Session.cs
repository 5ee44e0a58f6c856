using System;
using Interop.Plantronics;
using TWS_Logger;

namespace TelriVel
{
    /// <summary>
    /// The session half of SELDAREX_PlantronicsManager: registers with the Plantronics runtime and
    /// attaches to its active headset (the other half uses these fields and calls Init,
    /// AttachDevice and DetachDevice).
    /// </summary>
    public partial class SELDAREX_PlantronicsManager
    {
        /// <summary>
        /// Registers a session and attaches the active headset. True when the runtime answered;
        /// false on any failure, which is logged.
        /// </summary>
        public bool Init()
        {
            try
            {
                _sessionManager = new COMSessionManager();
                _sessionManager.Register("TWS", out _session);

                _sessionManagerEvents = _sessionManager;
                _sessionManagerEvents.onDeviceStateChanged += _sessionManagerEvents_onDeviceStateChanged;

                _session.onCallStateChanged += _session_onCallStateChanged;
                _callCommand = _session.GetCallCommand();

                AttachDevice();

                return true;
            }
            catch (Exception ex)
            {
                CLogger.Info("SELDAREX_PlantronicsManager()->Init()->Exception: {0}", ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Takes the session's active headset and listens to its state changes; with no headset,
        /// _device stays null.
        /// </summary>
        private void AttachDevice()
        {
            _device = _session?.GetActiveDevice();

            if (_device != null)
            {
                _deviceListener = _device.DeviceListener;
                _deviceListenerEvents = _deviceListener;

                if (_deviceListenerEvents != null)
                {
                    _deviceListenerEvents.onHeadsetStateChanged += _deviceListenerEvents_onHeadsetStateChanged;
                }
            }
        }

        /// <summary>
        /// Stops listening to the headset and forgets it.
        /// </summary>
        private void DetachDevice()
        {
            if (_deviceListenerEvents != null)
            {
                _deviceListenerEvents.onHeadsetStateChanged -= _deviceListenerEvents_onHeadsetStateChanged;
            }

            _deviceListenerEvents = null;
            _deviceListener = null;
            _device = null;
        }
    }
}
