/*
 * Turns a Stasis channel that entered a queue into CSTA events for the domain provider that owns
 * the queue. The constructor reads the phone id and queue Guid from the Stasis arguments and loads
 * the matching CPhoneQueue. Start raises a delivered event, while End stops music on hold and
 * raises a connection-cleared event. Both build their event on a background task that is not
 * awaited and route it through the CASTProvider's providers map, keyed by the queue's DomainGuid.
 */
using System;
using TWS_Logger;
using AsterNET.ARI;
using System.Threading.Tasks;
using AsterNET.ARI.Models;
using CSTAp3XMLEd3.Ed3;
using CSTAp3XMLEd3.PDUS;
using System.Linq;
using RaldaNo;
using Telvirex.TWS.GenericClass;
using DorsaLix;
using TWS_Context;

namespace Telvirex.TWS.Server.AST
{
    /*
        Está clase es utilizada para la tarea de alertar a las colas del sistema de que se recibió una llamada.

        Para poder llegar al proveedor de eventos se admite la carga del CASTprovider a través del constructor.
    */
    public class CCallQueueEngine
    {
        private IAriClient _client;
        /// <summary>
        /// The Stasis start event is kept for the whole call, so End reports the same channel id
        /// and extension that Start did, letting the receiver pair the two events.
        /// </summary>
        private StasisStartEvent _e;
        private CGenericQueueConnection _queue;
        private CASTProvider _myProvider;

        private string uniqueId;
        private string myPhoneId;

        private CPhoneQueue myPhoneQueue;

        public CCallQueueEngine(CASTProvider myProvider, IAriClient client, StasisStartEvent e)
        {
            _client = client;
            _e = e;
            _myProvider = myProvider;
            // Expects at least two Stasis arguments: index 1 is the queue Guid matched against
            // CPhoneQueue.Guid and index 0 is the phone id, both trimmed of surrounding
            // whitespace.
            uniqueId = e.Args[1].Trim();
            myPhoneId = e.Args[0].Trim();
            // Yields null when no queue has that Guid; Start and End both read its DomainGuid, so
            // they depend on a match here.
            myPhoneQueue = CContext.Database.Queryable<CPhoneQueue>().Where(_ => _.Guid == this.uniqueId).FirstOrDefault();
        }

        public void Start()
        {
            // Runs on the thread pool and returns at once, so the caller is not delayed and any
            // exception stays inside the task.
            Task.Run(async () =>
            {
                EventPDU myEventPDU = new EventPDU();

                // The dialed extension fills the cross reference, connection, alerting and called
                // devices, while the caller's number becomes the calling device.
                myEventPDU.DeliveredEvent.MonitorCrossRefID = _e.Channel.Dialplan.Exten;

                myEventPDU.DeliveredEvent.Connection.Choice.Sequence.CallID = _e.Channel.Id;
                myEventPDU.DeliveredEvent.Connection.Choice.DeviceID.TypeOfNumber = 1;
                myEventPDU.DeliveredEvent.Connection.Choice.DeviceID.Number = _e.Channel.Dialplan.Exten;

                myEventPDU.DeliveredEvent.AlertingDevice.Choice.DeviceIdentifier.TypeOfNumber = 1;
                myEventPDU.DeliveredEvent.AlertingDevice.Choice.DeviceIdentifier.Number = _e.Channel.Dialplan.Exten;

                myEventPDU.DeliveredEvent.CallingDevice.Choice.DeviceIdentifier.TypeOfNumber = 1;
                myEventPDU.DeliveredEvent.CallingDevice.Choice.DeviceIdentifier.Number = _e.Channel.Caller.Number;

                myEventPDU.DeliveredEvent.CalledDevice.Choice.DeviceIdentifier.TypeOfNumber = 1;
                myEventPDU.DeliveredEvent.CalledDevice.Choice.DeviceIdentifier.Number = _e.Channel.Dialplan.Exten;

                myEventPDU.DeliveredEvent.LastRedirectionDevice.Choice.NotKnown.Empty = null;

                myEventPDU.DeliveredEvent.LocalConnectionInfo = 1;
                myEventPDU.DeliveredEvent.Cause = 77;

                ProviderEventArgs pdu = new ProviderEventArgs(null, EPbxType.PBX_ASTERISKARI, this._myProvider.host, _e.Channel.Dialplan.Exten, 0, myEventPDU);
                CProvider myProvider;
                // When no provider is registered for the queue's domain, the event is dropped
                // without notice.
                _myProvider.providers.TryGetValue(myPhoneQueue.DomainGuid, out myProvider);

                if (myProvider != null)
                {
                    myProvider.OnEvent(pdu);
                }
            });
        }

        public void End()
        {
            Task.Run(async () =>
            {
                try
                {
                    // Any failure to stop music on hold is ignored, so the cleared event is still
                    // sent.
                    await _client.Channels.StopMohAsync(_e.Channel.Id);
                }
                catch
                {
                }

                EventPDU myEventPDU = new EventPDU();

                myEventPDU.ConnectionClearedEvent.MonitorCrossRefID = _e.Channel.Dialplan.Exten;

                myEventPDU.ConnectionClearedEvent.DroppedConnection.Choice.Sequence.CallID = _e.Channel.Id;
                myEventPDU.ConnectionClearedEvent.DroppedConnection.Choice.DeviceID.TypeOfNumber = 1;
                myEventPDU.ConnectionClearedEvent.DroppedConnection.Choice.DeviceID.Number = _e.Channel.Dialplan.Exten;

                myEventPDU.ConnectionClearedEvent.ReleasingDevice.Choice.DeviceIdentifier.TypeOfNumber = 1;
                myEventPDU.ConnectionClearedEvent.ReleasingDevice.Choice.DeviceIdentifier.Number = _e.Channel.Dialplan.Exten;

                myEventPDU.ConnectionClearedEvent.LocalConnectionInfo = 5;

                myEventPDU.ConnectionClearedEvent.Cause = 78;

                ProviderEventArgs pdu = new ProviderEventArgs(null, EPbxType.PBX_ASTERISKARI, this._myProvider.host, _e.Channel.Dialplan.Exten, 0, myEventPDU);
                CProvider myProvider;
                _myProvider.providers.TryGetValue(myPhoneQueue.DomainGuid, out myProvider);

                if (myProvider != null)
                {
                    myProvider.OnEvent(pdu);
                }
            });
        }
    }
}
