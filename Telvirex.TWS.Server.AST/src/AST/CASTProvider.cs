/*
 * Holds one ARI connection to an Asterisk server and builds the forward, queue and voicemail
 * sub-providers around it, passing itself so they can reach the client and the shared providers
 * map. The host comes from the PBX link and the port is fixed at 8088. Login connects the client
 * and then logs the three sub-providers in, and Stop disconnects. Stasis start and end events are
 * only written to the console here.
 */
using System;
using TWS_Interfaces;
using CSTAp3XMLEd3.Ed3;
using RaldaNo;
using System.Threading.Tasks;
using AsterNET.ARI;
using AsterNET.ARI.Models;
using System.Collections.Concurrent;
using DorsaLix;
using TWS_Logger;

namespace Telvirex.TWS.Server.AST
{
    /*
        Esta clase representa el proveedor de eventos y acciones por cada central Asterisk
        donde nos conectaremos.
        
        En esta clase se inicializa la conexión con una central en concreto mediante la clase AriClient.
        
        En cada proveedor se abren los proveedores CForwardProvider, CQueuesProvider y CVoicemailProvider,
        dedicados a atender diferentes funciones.
    */
    public class CASTProvider
    {
        public string host;
        public int port;

        private AriClient _client;
        private CForwardProvider _forward;
        private CQueuesProvider _queues;
        private CVoicemailProvider _voicemail;


        /// <summary>
        /// Per-domain CProvider instances, keyed by domain Guid; CCallQueueEngine looks a queue's
        /// DomainGuid up here, so events for a domain with no entry are not delivered.
        /// </summary>
        public ConcurrentDictionary<string,CProvider> providers;

        public CASTProvider(string id, CPbxLink pbxLink)
        {
             host = pbxLink.PbxDomain;
            port = 8088;

            _client = new AriClient(new StasisEndpoint(host, port, "<ari-user>", "<ari-password>", false), Resource.qxKTNjOajh479, false, false) ;

            _client.OnStasisStartEvent += c_OnStasisStartEvent;
            _client.OnStasisEndEvent += _client_OnStasisEndEvent;
            providers = new ConcurrentDictionary<string, CProvider>();
            _forward = new CForwardProvider(this);
            _queues = new CQueuesProvider(this);
            _voicemail = new CVoicemailProvider(this);
        }

        private void c_OnStasisStartEvent(object sender, StasisStartEvent e)
        {
            // Reads e.Args[0], so it relies on every Stasis start carrying at least one argument.
            Console.WriteLine(Resource.qbqKb258ffED, e.Application, e.Channel.Id, e.Args[0]);
        }

        private void _client_OnStasisEndEvent(object a, StasisEndEvent e)
        {
            Console.WriteLine(Resource.uqaL1Nc5ahiy, e.Application, e.Channel, e.Type);
        }

        public void Login()
        {
            try
            {
                // When the client is already connected the whole sequence is skipped, so repeated
                // Login calls do not log the sub-providers in twice.
                if (_client.Connected == false)
                {
                    _client.Connect(true, 5);

                    // The sub-providers log in only after Connect returns; if any step throws, the
                    // catch drops the connection and logs the error without rethrowing, so callers
                    // see no failure.
                    _forward.Login();
                    _queues.Login();
                    _voicemail.Login();
                }
            }
            catch (Exception e)
            {
                if (_client != null && _client.Connected)
                {
                    _client.Disconnect();
                }
                CLogger.Error(e);
            }
        }

        public void Stop()
        {
            try
            {
                _client.Disconnect();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        public async Task<EError> ASTARIQueueDivertCall(string connectionId, string device, string szTo)
        {
            EError result = EError.Ok;
            try
            {
                // Exceptions from the queue provider become EError.CustomError, so callers get a
                // code instead of an exception.
                result = await _queues.ASTARIQueueDivertCall(connectionId, device, szTo);
            }
            catch (Exception e)
            {
                CLogger.Error(e, true);
                result = EError.CustomError;
            }
            return result;
        }
    }
}
