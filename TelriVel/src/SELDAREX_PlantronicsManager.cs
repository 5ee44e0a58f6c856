/*
 * Connects a Plantronics COM SDK device to the application's call flow in both directions.
 * Call-control requests from the application become COMCall commands sent through _callCommand and
 * _deviceListener. SDK callbacks for call state and headset mute changes become CHeadsetEvent
 * messages sent through CMessengerManager. Every device state change runs DetachDevice and then
 * AttachDevice. eState records the current call phase. The command methods use _callCommand and
 * _deviceListener without null checks, so both must be assigned before any call event arrives.
 */
using System;
using Interop.Plantronics;
using TWS_Logger;
using ZenvoTec.Interfaces;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Messenger;

namespace TelriVel
{
    public partial class SELDAREX_PlantronicsManager : IHeadsetManager
    {
        #region Variables	        
        #region Setters/Getters
        #endregion Setters/Getters

        #region Public       
        #endregion Public

        #region Private
        COMSessionManager _sessionManager;
        COMSession _session;
        ICOMSessionManagerEvents_Event _sessionManagerEvents;

        /// <summary>
        /// IsMyDevice matches against this field, so while it is null no device name matches.
        /// </summary>
        COMDevice _device;
        ICOMDeviceListenerEvents_Event _deviceListenerEvents;
        COMCallCommand _callCommand;
        COMDeviceListener _deviceListener;

        int _callid;
        /// <summary>
        /// Set to incomming on ringing, outgoing on dialing and oncall on answer or an SDK accept;
        /// it is set to none on terminate and also on SDK hold, resume and hang-up callbacks.
        /// </summary>
        private EState eState;
        #endregion Private

        #endregion Variables

        #region Setters/Getters
        public bool jabraPresent
        {
            get; set;
        }

        public bool plantronicPresent
        {
            get; set;
        }

        /// <summary>
        /// Case-sensitive, unlike the Jabra check; with no device attached nothing matches.
        /// </summary>
        public bool IsMyDevice(string Name)
        {
            // Contains is ordinal here: with ProductName "ABC", the name "USB ABC headset" matches
            // but "usb abc headset" does not.
            if (_device != null && Name.Contains(_device.ProductName))
            {
                return true;
            }

            return false;
        }

        public void SetActiveDevice(string name)
        {
        }

        #endregion Setters/Getters

        #region Plantronics Callbacks
        /// <summary>
        /// Maps SDK call states to application headset events, carrying the SDK call id as cnid;
        /// other states are ignored.
        /// </summary>
        private void _session_onCallStateChanged(Interop.Plantronics.COMCallEventArgs callEventArgs)
        {
            CLogger.Info("Call State Changed: callid=" + callEventArgs.call.Id + " new state=" + callEventArgs.CallState);

            // Each handled state sends one event and updates eState; any other state only writes
            // the log line above.
            switch (callEventArgs.CallState)
            {
                case CallState.CallState_AcceptCall:
                    // cnid is the SDK call id as text, so id 42 is sent as "42" and receivers can
                    // tie the event to their own call.
                    CMessengerManager.HEADSET_EVENT.Send(new CHeadsetEvent
                    {
                        headsetEvent = EHeadsetEvent.ANSWER,
                        cnid = callEventArgs.call.Id.ToString()
                    }, "HeadsetEvent");
                    eState = EState.oncall;
                    break;
                case CallState.CallState_TerminateCall:
                    CMessengerManager.HEADSET_EVENT.Send(new CHeadsetEvent()
                    {
                        headsetEvent = EHeadsetEvent.HANGUP,
                        cnid = callEventArgs.call.Id.ToString()
                    }, "HeadsetEvent");
                    eState = EState.none;
                    break;
                // Resume and hold both leave eState at none, the same as hang-up, so after an
                // SDK-side hold eState no longer reads oncall.
                case CallState.CallState_Resumecall:
                    CMessengerManager.HEADSET_EVENT.Send(new CHeadsetEvent()
                    {
                        headsetEvent = EHeadsetEvent.RESUME,
                        cnid = callEventArgs.call.Id.ToString()
                    }, "HeadsetEvent");
                    eState = EState.none;
                    break;
                case CallState.CallState_HoldCall:
                    CMessengerManager.HEADSET_EVENT.Send(new CHeadsetEvent()
                    {
                        headsetEvent = EHeadsetEvent.HOLD,
                        cnid = callEventArgs.call.Id.ToString()
                    }, "HeadsetEvent");
                    eState = EState.none;
                    break;
                default:
                    break;
            }
        }

        #region Device Managment
        /// <summary>
        /// Any device state change rebuilds the connection by detaching first and then attaching,
        /// so no stale listener stays subscribed.
        /// </summary>
        private void _sessionManagerEvents_onDeviceStateChanged(COMStateDeviceEventArgs deviceEventArgs)
        {
            // The event arguments are never read, so every kind of device state change causes a
            // full detach and reattach.
            DetachDevice();
            AttachDevice();
        }

        /// <summary>
        /// Only mute on and off changes are passed on; other headset changes are just logged.
        /// </summary>
        private void _deviceListenerEvents_onHeadsetStateChanged(COMDeviceListenerEventArgs args)
        {
            TWS_Logger.CLogger.Info(args.DeviceEventType.ToString() + " - ");

            // Other listener event types only produce the type log line and the closing log call
            // below.
            if (args.DeviceEventType == COMDeviceEventType.DeviceEventType_HeadsetStateChanged)
            {
                TWS_Logger.CLogger.Info("SELDAREX_PlantronicsManager()->onHeadsetStateChanged: {0}", args.HeadsetStateChange.ToString());

                switch (args.HeadsetStateChange)
                {
                    case DeviceHeadsetStateChange.HeadsetStateChange_MuteON:
                        CMessengerManager.HEADSET_EVENT.Send(new CHeadsetEvent
                        {
                            headsetEvent = EHeadsetEvent.MUTE
                        }, "HeadsetEvent");
                        break;
                    case DeviceHeadsetStateChange.HeadsetStateChange_MuteOFF:
                        CMessengerManager.HEADSET_EVENT.Send(new CHeadsetEvent()
                        {
                            headsetEvent = EHeadsetEvent.UNMUTE
                        }, "HeadsetEvent");
                        break;
                }
            }

            // Runs for every listener event, including ones that are only logged.
            TWS_Logger.CLogger.Info();
        }

        #endregion Device Managment

        #region Public Methods

        #region Move Towards Existing API for BLM

        /// <summary>
        /// Uses _deviceListener directly, so it throws if no device is attached.
        /// </summary>
        public void OnMuteCall()
        {
            _deviceListener.mute = true;
        }

        public void OnUnmuteCall()
        {
            // Uses _deviceListener without a null check, just as OnMuteCall does.
            _deviceListener.mute = false;
        }

        /// <summary>
        /// Audio is routed to the headset from the start of ringing; the ring tone is left to the
        /// device.
        /// </summary>
        public void OnIcommingCall(int callid)
        {
            // Each command builds a new COMCall with only Id set, so the device tracks a call by
            // the caller's id alone. The same id has to be passed through incoming, answer, hold,
            // resume and terminate for them to refer to one call.
            COMCall call = new COMCall();
            call.Id = callid;
            // No contact is passed and the ring tone is left unspecified.
            _callCommand.IncomingCall(call, null, CallRingTone.RingTone_Unknown, audioRoute: CallAudioRoute.AudioRoute_ToHeadset);
            this.eState = EState.incomming;
        }

        /// <summary>
        /// _callid is incremented but the id sent to the device is the callid argument.
        /// </summary>
        public void OnOutgoingCall(int callid)
        {
            _callid++;

            COMCall call = new COMCall();
            call.Id = callid;
            // As with incoming calls, audio is routed to the headset as soon as the call is
            // placed.
            _callCommand.OutgoingCall(call, null, audioRoute: CallAudioRoute.AudioRoute_ToHeadset);
            this.eState = EState.outgoing;
        }

        public void OnAnswerCall(int callid)
        {
            COMCall call = new COMCall();
            call.Id = callid;
            // Only the SDK answer command is sent; the ringing and audio route were set up by the
            // earlier incoming call with the same id.
            _callCommand.AnsweredCall(call);
            eState = EState.oncall;
            this.eState = EState.oncall;
        }

        /// <summary>
        /// Hold and resume pass the call id only; eState is not changed by these calls.
        /// </summary>
        public void OnHoldCall(int callid)
        {
            COMCall call = new COMCall();
            call.Id = callid;
            // The SDK may answer with a HoldCall state change, which sends HOLD back through the
            // call-state callback.
            _callCommand.HoldCall(call);
        }

        public void OnResumeCall(int callid)
        {
            COMCall call = new COMCall();
            call.Id = callid;
            _callCommand.ResumeCall(call);
        }

        public void OnTerminateCall(int callid)
        {
            COMCall call = new COMCall();
            call.Id = callid;
            // eState is reset here without waiting for the SDK's TerminateCall callback, which
            // sets none again and sends HANGUP.
            _callCommand.TerminateCall(call);
            eState = EState.none;
        }
        #endregion Public Methods

        #endregion Move Towards Existing API for BLM
        #endregion Plantronics Callbacks
    }
}
