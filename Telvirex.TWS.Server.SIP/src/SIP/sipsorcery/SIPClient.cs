using System;
using SIPSorcery.SIP;
using Telvirex.TWS.GenericClass;
using CSTAp3XMLEd3.PDUS;
using CSTAp3XMLEd3.Ed3;

namespace Telvirex.TWS.Server.SIP.sipsorcery
{
    /// <summary>
    /// One call slot of a virtual SIP device (Device keeps three per SIP user): takes an incoming
    /// INVITE, diverts it, follows its end, and tells the device through the CSTA events the device
    /// already handles (delivered, connection cleared).
    /// </summary>
    public class SIPClient
    {
        private readonly SIPTransport _transport;
        private readonly string _host;
        private readonly Device _device;
        private UASInviteTransaction _uas;
        private SIPRequest _request;

        public CGenericConnection genericConnection;
        public bool IsCallAccepted;

        public SIPClient(SIPTransport transport, string host, CGenericDevice device)
        {
            _transport = transport;
            _host = host;
            _device = device as Device;
        }

        /// <summary>
        /// Takes an incoming INVITE: answers 180 Ringing and reports the call as delivered to the
        /// device.
        /// </summary>
        public void Accept(SIPRequest sipRequest)
        {
            IsCallAccepted = true;
            _request = sipRequest;
            _uas = new UASInviteTransaction(_transport, sipRequest, null, false);
            _uas.UASInviteTransactionCancelled += CallCancelled;
            _uas.SendProvisionalResponse(SIPResponse.GetResponse(sipRequest, SIPResponseStatusCodesEnum.Ringing, null));

            string callId = sipRequest.Header.CallId;
            EventPDU pdu = new EventPDU();
            pdu.DeliveredEvent.MonitorCrossRefID = _device?.m_Device;
            pdu.DeliveredEvent.Connection.Choice.Sequence.CallID = callId;
            pdu.DeliveredEvent.Connection.Choice.Sequence.DeviceID.Number = _device?.m_Device;
            pdu.DeliveredEvent.AlertingDevice.Choice.DeviceIdentifier.Number = _device?.m_Device;
            pdu.DeliveredEvent.CallingDevice.Choice.DeviceIdentifier.Number = sipRequest.Header.From?.FromURI?.User ?? string.Empty;
            pdu.DeliveredEvent.CalledDevice.Choice.DeviceIdentifier.Number = sipRequest.Header.To?.ToURI?.User ?? string.Empty;
            pdu.DeliveredEvent.LastRedirectionDevice.Choice.NotKnown.Empty = null;
            pdu.DeliveredEvent.LocalConnectionInfo = 1;
            pdu.DeliveredEvent.Cause = 77;

            if (_device != null)
            {
                _device.onCSTAp3Ed3XmlEventReportArgument(pdu);
                genericConnection = _device.getConnection(callId, false);
            }
        }

        /// <summary>
        /// The call ended (BYE from the far end, transfer done, divert or shutdown): the device is
        /// told the connection is cleared and the slot is free again.
        /// </summary>
        public void CallFinished(SIPDialogue dialogue)
        {
            clear(_request?.Header.From?.FromURI?.User);
        }

        /// <summary>
        /// The far end cancelled the ringing call (its CANCEL got 200, the INVITE 487): cleared as
        /// on BYE.
        /// </summary>
        private void CallCancelled(SIPTransaction transaction)
        {
            if (transaction == _uas)
                CallFinished(null);
        }

        private void clear(string releasingDevice)
        {
            if (_request != null && _device != null)
            {
                EventPDU pdu = new EventPDU();
                pdu.ConnectionClearedEvent.MonitorCrossRefID = _device.m_Device;
                pdu.ConnectionClearedEvent.DroppedConnection.Choice.Sequence.CallID = _request.Header.CallId;
                pdu.ConnectionClearedEvent.DroppedConnection.Choice.Sequence.DeviceID.Number = _device.m_Device;
                pdu.ConnectionClearedEvent.ReleasingDevice.Choice.DeviceIdentifier.Number = releasingDevice ?? string.Empty;
                pdu.ConnectionClearedEvent.LocalConnectionInfo = 5;
                pdu.ConnectionClearedEvent.Cause = 78;
                _device.onCSTAp3Ed3XmlEventReportArgument(pdu);
            }

            IsCallAccepted = false;
            genericConnection = null;
            _request = null;
            _uas = null;
        }

        /// <summary>
        /// NOTIFY of a transfer (REFER): a final 200 in the sipfrag body ends this leg.
        /// </summary>
        public void OnTransferNotify(string body)
        {
            if (!string.IsNullOrEmpty(body) && body.IndexOf("SIP/2.0 200", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                clear(_device?.m_Device);
            }
        }

        /// <summary>
        /// Diverts the ringing call: 302 Moved Temporarily to szTo on the device's host.
        /// </summary>
        public void DivertCall(string szTo)
        {
            if (_uas == null || _request == null)
                return;

            SIPResponse redirect = SIPResponse.GetResponse(_request, SIPResponseStatusCodesEnum.MovedTemporarily, null);
            redirect.Header.Contact = "<" + new SIPURI(szTo, _host, null).ToString() + ">";
            _uas.SendFinalResponse(redirect);
            clear(_device?.m_Device);
        }

        /// <summary>
        /// Calls a facility (feature code) of the PBX from the registered user, as a phone dialling
        /// it would: an INVITE to facility@host from uri.
        /// </summary>
        public void CallFacility(SIPURI uri, string facility)
        {
            SIPRequest invite = new SIPRequest(SIPMethodsEnum.INVITE, new SIPURI(facility, _host, null));
            invite.Header.From = new SIPFromHeader { FromURI = uri, FromTag = Guid.NewGuid().ToString("N") };
            invite.Header.To = new SIPToHeader { ToURI = invite.URI };
            invite.Header.CallId = Guid.NewGuid().ToString("N");
            invite.Header.CSeq = 1;
            _transport.SendRequestAsync(invite);
        }

        /// <summary>
        /// Ends a ringing call with 480 and frees the slot.
        /// </summary>
        public void Shutdown()
        {
            if (IsCallAccepted && _uas != null && _uas.TransactionFinalResponse == null)
            {
                _uas.SendFinalResponse(SIPResponse.GetResponse(_request, SIPResponseStatusCodesEnum.TemporarilyUnavailable, null));
            }
            if (IsCallAccepted)
            {
                clear(_device?.m_Device);
            }
        }
    }
}
