/*
 * Runs a SIP call-control service that takes JSON commands over a socket and carries them out on
 * pjsip accounts. Start opens the socket listener, creates and initialises the pjsip endpoint,
 * registers the calling thread, and starts a background thread running a WPF Dispatcher. It then
 * creates a UDP transport, selects the null audio device and starts the library. Each received
 * message is routed by its Command field to a handler, which finds the MyAccount stored under the
 * message's AccountId and queues the account operation on that dispatcher. Every handler depends
 * on the dispatcher, account map and endpoint that Start creates, so Start must run first.
 */
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server.SocketsEx;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using RaldaNo;
using TWS_Context;
using TWS_Logger;
using PlugIn;
using pjsip;
using Newtonsoft.Json;

namespace Telvirex.TWS.Server.SIP
{
    /// <summary>
    /// Serviço que faz o gerenciamento das chamadas baseadas no protocolo SIP.
    /// </summary>
    public class PJSIPService
    {
        /// <summary>
        /// Server Socket que controla o acesso de interface WEB ao sistema.
        /// </summary>
        private SocketServer server;

        /// <summary>
        /// Responsável por gerenciar eventos do servidor WEB
        /// </summary>
        private SocketServiceEvent serviceevent;

        /// <summary>
        /// Indica o tamanho do buffer de recebimento.
        /// </summary>
        private int BufferSize = 16384;

        /// <summary>
        /// Referência para o Endpoints da pjsip.
        /// </summary>
        public static pjsip.Endpoint ep;

        /// <summary>
        /// Set by Start to the thread that called it; Start also names that thread and registers it
        /// with pjsip.
        /// </summary>
        public static System.Threading.Thread mainThread;

        /// <summary>
        /// Captured inside the action thread just before Dispatcher.Run. Every account operation in
        /// this class is posted through it, so those pjsip calls run one at a time on a single
        /// registered thread. It stays null until that thread has started.
        /// </summary>
        public static Dispatcher dispatcher;

        /// <summary>
        /// Referência par azthread de ações privativas do PJSIP.
        /// </summary>
        public static System.Threading.Thread actionThread;

        /// <summary>
        /// Lock used only by SendGenericEvent, so events from different threads reach the provider
        /// one at a time.
        /// </summary>
        private static Object syncObject = new object();

        /// <summary>
        /// Accounts keyed by AccountId, created fresh in Start. An id that is already present is
        /// never replaced, so the first account added under an id is the one later commands reach.
        /// </summary>
        private ConcurrentDictionary<string, MyAccount> accounts;

        /// <summary>
        /// Recreated on every call to Start.
        /// </summary>
        public CQueueManager QueueManager;

        /// <summary>
        /// Assigned in Start. While it is null, SendGenericEvent drops events.
        /// </summary>
        private CGenericEventProvider genericEventProvider;

        #region Criação do Singleton da classe
        private static PJSIPService instance;

        /// <summary>
        /// Lazily created singleton: the first read of Instance constructs the service, and later
        /// reads return that same object.
        /// </summary>
        public static PJSIPService Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PJSIPService();
                }

                return instance;
            }
        }
        #endregion

        #region Métodos de Serviço da Classe
        /// <summary>
        /// Método que inicializa o plugIn de SIP.
        /// </summary>
        /// <param name="genericEventProvider"></param>
        public void Start(CGenericEventProvider genericEventProvider)
        {
            CLogger.Info("1. Início da Configuração de Plugin");

            try
            {
                // Start replaces the provider, queue manager and account map. Running it again
                // therefore drops every account previously held in this map.
                this.genericEventProvider = genericEventProvider;
                QueueManager = new CQueueManager();
                accounts = new ConcurrentDictionary<string, MyAccount>();

                // Each framed message from any connection is passed to
                // Event_OnPackageServerReceive.
                serviceevent = new SocketServiceEvent(Event_OnPackageServerReceive, ESocketServerType.GENERICSERVERTYPE);

                // The server splits incoming data on CDelimiter.STATICDELIMITER and uses
                // BufferSize (16384) as its receive buffer. The handler therefore receives one
                // whole message per call.
                this.server = new SocketServer(serviceevent, DelimiterType.SPECIFICDELIMITER, CDelimiter.STATICDELIMITER, BufferSize, 65536, 1200000, -1);

                /// URL de recepção da API.
                this.server.AddListener("SIP_ENDPOINT", new IPEndPoint(IPAddress.Any, CContext.Ports[Enum.GetName(typeof(EPortsName), EPortsName.PORT_SIP)]));

                this.server.Start();

                // SIP
                ep = new pjsip.Endpoint();
                // libCreate must come before libInit, and libInit must come before any transport
                // or thread registration below.
                ep.libCreate();
                pjsip.EpConfig epConfig = new pjsip.EpConfig();
                // Sets the media clock to 8000 Hz before libInit applies the configuration.
                epConfig.medConfig.clockRate = 8000;
                ep.libInit(epConfig);

                // The calling thread is named and registered with pjsip, because pjsip rejects
                // calls from threads it does not know. The check avoids registering the same
                // thread twice.
                mainThread = Thread.CurrentThread;
                Thread.CurrentThread.Name = "mainSipServices";
                if (!ep.libIsThreadRegistered())
                {
                    ep.libRegisterThread("mainSipServices");
                }

                // This thread exists only to run pjsip work queued through dispatcher.
                actionThread = new Thread(() =>
                {
                    // Installs a dispatcher synchronisation context, so async code started on this
                    // thread resumes on it after an await.
                    SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(Dispatcher.CurrentDispatcher));

                    // Guarda o dispacher. utilizado para evitar que threads tentem acesso ao pjsip.
                    dispatcher = Dispatcher.CurrentDispatcher;

                    // Registered with pjsip because every queued account operation calls into the
                    // library from this thread.
                    ep.libRegisterThread("actionSipServices");

                    // Blocks here, running queued delegates until the dispatcher is shut down.
                    Dispatcher.Run();
                });

                // As a background thread it does not keep the process alive when the foreground
                // threads exit.
                actionThread.SetApartmentState(ApartmentState.STA);
                actionThread.IsBackground = true;
                actionThread.Start();
                // The thread stays inside Dispatcher.Run, so this Join normally returns only after
                // the full 2000 ms. That pause is the only ordering between the thread assigning
                // dispatcher and the rest of Start continuing.
                actionThread.Join(2000);


                #region Transports
                {
                    pjsip.TransportConfig tcfg = new pjsip.TransportConfig();
                    // A missing SIPServerPort setting yields null, which Convert.ToUInt32 turns
                    // into 0. A non-numeric value throws, which skips libStart and lands in the
                    // catch.
                    string port = System.Configuration.ConfigurationSettings.AppSettings["SIPServerPort"];
                    tcfg.port = System.Convert.ToUInt32(port);
                    ep.transportCreate(
                        pjsip.pjsip_transport_type_e.PJSIP_TRANSPORT_UDP,
                        tcfg);
                }
                #endregion

                {
                    // No sound hardware is opened; audio is handled by pjsip media objects without
                    // a real device.
                    ep.audDevManager().setNullDev();
                }

                // libStart comes last, after the transport and audio device are configured.
                ep.libStart();
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so Start returns normally even when only
                // some steps have completed.
                CLogger.Error(ex, true);
            }
        }

        /// <summary>
        /// Registers the calling thread with pjsip and then destroys the library, ending every
        /// account and transport pjsip holds.
        /// </summary>
        public void Stop()
        {
            CLogger.Info("2. Parada de Plugin");
            try
            {
                // Stop can be called from any thread, and libDestroy requires the caller to be a
                // registered pjsip thread.
                ep.libRegisterThread("stopPJSIP");
                if (ep != null)
                {
                    ep.libDestroy();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }
        #endregion

        #region Eventos do Objeto.
        /// <summary>
        /// Envia uma mensagem de inicialização de dados.
        /// </summary>
        /// <param name="conn"></param>
        public void Connected(ISocketConnection conn)
        {
            // Sends a handshake JSON object with Module "SERVICE", Command "IDThread" and Result
            // "SUCESS", followed by the "#FIM#" marker. The receive handler treats an incoming
            // "IDThread" as a no-op.
            try
            {
                // Envia o identificador de Socket.
                ModuleCommandResp init = new ModuleCommandResp();
                init.Module = "SERVICE";
                init.Command = "IDThread";
                init.Result = "SUCESS";

                String dataString = JsonConvert.SerializeObject(init);
                Byte[] data = System.Text.Encoding.UTF8.GetBytes(dataString + "#FIM#");

                // Sends only once Start has created the service event object.
                if (this.serviceevent != null)
                {
                    conn.BeginSend(data);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        /// <summary>
        /// Takes no connection argument, so it removes every account flagged as a media-service
        /// account, whichever socket dropped. Monitor and queue accounts are left in place.
        /// </summary>
        public void OnDisconnected()
        {
            CLogger.Info("8. Entrou dentro do método [OnDisconnected](OnDisconnected)");

            try
            {
                // ConcurrentDictionary allows entries to be removed while its values are being
                // enumerated, so this loop does not throw.
                foreach (MyAccount account in accounts.Values)
                {
                    if (account.isMediaServiceAccount)
                    {
                        MyAccount removed;
                        // The key is taken from the account's own init data, which is the same
                        // AccountId it was added under.
                        accounts.TryRemove(account.myInitAccount.AccountId, out removed);

                        // shutdown runs before Dispose, both on the action thread, because they
                        // touch pjsip objects.
                        dispatcher.BeginInvoke(new Action(() =>
                        {
                            account.shutdown();
                            account.Dispose();
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }
        #endregion

        #region Métodos privados do objeto.
        /// <summary>
        /// Método que faz um tratamento de mensagem recebida de Socket.
        /// </summary>
        /// <param name="socket"></param>
        /// <param name="message"></param>
        private void Event_OnPackageServerReceive(ISocketConnection socket, string message)
        {
            try
            {
                // Recupera o comando que requisitou execução.
                string command = (JsonConvert.DeserializeObject<ModuleCommand>(message) as ModuleCommand).Command;

                switch (command)
                {
                    // This is the reply to the handshake that Connected sends, so nothing needs
                    // doing.
                    case "IDThread":
                        break;
                    case "INITREQ_EXPMID":
                        InitAccount result = JsonConvert.DeserializeObject<InitAccount>(message);
                        OnInitAccountForMediaService(socket, result);
                        break;
                    case "REGISTER_EXPMID":
                        Register register = JsonConvert.DeserializeObject<Register>(message);
                        OnRegister(socket, register);
                        break;
                    case "ANSWERCALLREQ_EXPMID":
                        AnswerCall answerCall = JsonConvert.DeserializeObject<AnswerCall>(message);
                        OnAnswerCall(socket, answerCall);
                        break;
                    case "CLEARCALLREQ_EXPMID":
                        ClearCall clearCall = JsonConvert.DeserializeObject<ClearCall>(message);
                        OnClearCall(socket, clearCall);
                        break;
                    case "MAKECALLREQ_EXPMID":
                        MakeCall makeCall = JsonConvert.DeserializeObject<MakeCall>(message);
                        OnMakeCall(socket, makeCall);
                        break;
                    // This socket command goes to OnDivertCall, not to DivertCallFromQueue.
                    case "DIVERTCALLREQ_EXPMID":
                        DivertCall divertCall = JsonConvert.DeserializeObject<DivertCall>(message);
                        OnDivertCall(socket, divertCall);
                        break;
                    case "SINGLESTEPTRANS_EXPMID":
                        SingleStepTrans singleStepTrans = JsonConvert.DeserializeObject<SingleStepTrans>(message);
                        OnSingleStepTrans(socket, singleStepTrans);
                        break;
                    case "PLAYFILESENDSTART_EXPMID":
                        PlayFileSendStart playFile = JsonConvert.DeserializeObject<PlayFileSendStart>(message);
                        OnPlayFile(socket, playFile);
                        break;
                    case "RECORDSTART_EXPMID":
                        RecordStart recordStart = JsonConvert.DeserializeObject<RecordStart>(message);
                        OnRecordStart(socket, recordStart);
                        break;
                    case "RECORDSTOP_EXPMID":
                        RecordStop recordStop = JsonConvert.DeserializeObject<RecordStop>(message);
                        OnRecordStop(socket, recordStop);
                        break;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }


        /// <summary>
        /// Builds an account bound to the requesting socket, so its events go back over that
        /// connection rather than through the generic event provider. If the id already exists, the
        /// map keeps the old entry, yet the new object still has InitAccount queued.
        /// </summary>
        public void OnInitAccountForMediaService(ISocketConnection socket, InitAccount obj)
        {
            try
            {
                MyAccount myAccount = new MyAccount(ep, socket, obj);
                myAccount.useGenericEventProvider = false;

                if (!accounts.ContainsKey(obj.AccountId))
                {
                    accounts.TryAdd(obj.AccountId, myAccount);
                }

                // OnDisconnected reads this flag to decide which accounts to tear down.
                myAccount.isMediaServiceAccount = true;

                dispatcher.BeginInvoke(new Action(() =>
                {
                    myAccount.InitAccount();
                }));
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        /// <summary>
        /// Monitor accounts have no socket; their events are routed through the generic event
        /// provider instead.
        /// </summary>
        public void OnInitAccountForMonitorService(InitAccount obj)
        {
            try
            {
                MyAccount myAccount = new MyAccount(ep, obj);
                myAccount.useGenericEventProvider = true;

                if (!accounts.ContainsKey(obj.AccountId))
                {
                    accounts.TryAdd(obj.AccountId, myAccount);
                }

                myAccount.isMediaServiceAccount = false;

                dispatcher.BeginInvoke(new Action(() =>
                {
                    myAccount.InitAccount();
                }));
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        /// <summary>
        /// Queue accounts report through the two supplied callbacks and are built without the
        /// endpoint reference. Their flags exclude them from both the disconnect teardown and the
        /// generic provider.
        /// </summary>
        public void OnInitAccountForQueue(InitAccount obj, OnConnectionEventDelegate onConnectionEvent, OnCommandEventDelegate onCommandEvent)
        {
            try
            {
                MyAccount myAccount = new MyAccount(obj, onConnectionEvent, onCommandEvent);
                myAccount.isMediaServiceAccount = false;
                myAccount.useGenericEventProvider = false;

                if (!accounts.ContainsKey(obj.AccountId))
                {
                    accounts.TryAdd(obj.AccountId, myAccount);
                }

                dispatcher.BeginInvoke(new Action(() =>
                {
                    myAccount.InitAccount();
                }));
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        /// <summary>
        /// Returns at once. A thread-pool task waits 10 seconds and then queues call.Dispose on the
        /// action thread, so any pjsip callbacks still running for the call finish before it is
        /// released.
        /// </summary>
        public void DisposeCall(MyCall call)
        {
            Task.Run(async () =>
            {
                await Task.Delay(10000);

                CLogger.Info("DisposeCall apos EXC");
                // Awaiting the DispatcherOperation makes the task complete only after Dispose has
                // run on the dispatcher.
                await dispatcher.BeginInvoke(new Action(() =>
                {
                    call.Dispose();
                }));
            });
        }

        /// <summary>
        /// All the On* command handlers below follow this pattern. A command for an unknown
        /// AccountId is dropped with no reply. A known account has the operation queued, and the
        /// handler returns before it runs, so exceptions thrown inside the queued action are not
        /// caught here.
        /// </summary>
        public void OnRegister(ISocketConnection socket, Register obj)
        {
            try
            {
                // If the account is removed between ContainsKey and the indexer, the indexer
                // throws KeyNotFoundException, which the catch logs.
                if (accounts.ContainsKey(obj.AccountId))
                {
                    MyAccount account = accounts[obj.AccountId];
                    dispatcher.BeginInvoke(new Action(() =>
                    {
                        account.Register();
                    }));
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        public void OnAnswerCall(ISocketConnection socket, AnswerCall obj)
        {
            try
            {
                if (accounts.ContainsKey(obj.AccountId))
                {
                    MyAccount account = accounts[obj.AccountId];
                    dispatcher.BeginInvoke(new Action(() =>
                    {
                        account.AnswerCall(obj);
                    }));
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        public void OnClearCall(ISocketConnection socket, ClearCall obj)
        {
            try
            {
                if (accounts.ContainsKey(obj.AccountId))
                {
                    MyAccount account = accounts[obj.AccountId];
                    dispatcher.BeginInvoke(new Action(() =>
                    {
                        account.ClearCall(obj);
                    }));
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        public void OnDivertCall(ISocketConnection socket, DivertCall obj)
        {
            try
            {
                if (accounts.ContainsKey(obj.AccountId))
                {
                    MyAccount account = accounts[obj.AccountId];
                    dispatcher.BeginInvoke(new Action(() =>
                    {
                        account.DivertCall(obj);
                    }));
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        /// <summary>
        /// Runs on the caller's thread, not the dispatcher, and takes a snapshot copy of the
        /// account's genericCCos values. It returns null for an unknown account or when the account
        /// has no such map.
        /// </summary>
        public CGenericCCo[] OnQueryCCo(ISocketConnection socket, GetCCo obj)
        {
            CGenericCCo[] result = null;

            try
            {
                if (accounts.ContainsKey(obj.AccountId))
                {
                    var account = accounts[obj.AccountId];

                    result = account?.genericCCos?.Values?.ToArray() ?? null;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }

            return result;
        }

        /// <summary>
        /// Reads the state synchronously on the caller's thread. It falls back to DEVICEFREE when
        /// the account is unknown or the query throws.
        /// </summary>
        public EDeviceWorkType OnQueryPlayState(object p, GetPlayState obj)
        {
            var result = EDeviceWorkType.DEVICEFREE;

            try
            {
                if (accounts.ContainsKey(obj.AccountId))
                {
                    var account = accounts[obj.AccountId];

                    result = account.GetPlayState(obj);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }

            return result;
        }

        /// <summary>
        /// When the call is already connected, the answer is queued, the calling thread blocks for
        /// 250 ms, and then the queue divert is queued. Otherwise the divert is queued straight
        /// away.
        /// </summary>
        public void DivertCallFromQueue(ISocketConnection socket, DivertCall obj)
        {
            try
            {
                if (accounts.ContainsKey(obj.AccountId))
                {
                    MyAccount account = accounts[obj.AccountId];

                    // Checa se já não está em chamada.
                    if (account.getCall(obj.Cid).connectionState == EConnectionState.CONNECTED)
                    {
                        dispatcher.BeginInvoke(new Action(() =>
                        {
                            AnswerCall answer = new AnswerCall();
                            answer.AccountId = account.myInitAccount.AccountId;
                            answer.Cid = obj.Cid;
                            account.AnswerCall(answer);
                        }));

                        // The dispatcher runs these two delegates in the order they were queued.
                        // The wait only ensures the divert is queued at least 250 ms after the
                        // answer. If the dispatcher is busy, both can still run back to back.
                        Task.Run(() => Task.Delay(250)).Wait();

                        dispatcher.BeginInvoke(new Action(() =>
                        {
                            account.DivertCallFromQueue(obj);
                        }));
                    }
                    else
                    {
                        dispatcher.BeginInvoke(new Action(() =>
                        {
                            account.DivertCallFromQueue(obj);
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        public void OnSingleStepTrans(ISocketConnection socket, SingleStepTrans obj)
        {
            try
            {
                if (accounts.ContainsKey(obj.AccountId))
                {
                    MyAccount account = accounts[obj.AccountId];
                    dispatcher.BeginInvoke(new Action(() =>
                    {
                        account.SingleStepTrans(obj);
                    }));
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        public void OnMakeCall(ISocketConnection socket, MakeCall obj)
        {
            try
            {
                if (accounts.ContainsKey(obj.AccountId))
                {
                    MyAccount account = accounts[obj.AccountId];
                    dispatcher.BeginInvoke(new Action(() =>
                    {
                        account.MakeCall(obj);
                    }));
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        public void OnPlayFile(ISocketConnection socket, PlayFileSendStart obj)
        {
            try
            {
                if (accounts.ContainsKey(obj.AccountId))
                {
                    MyAccount account = accounts[obj.AccountId];
                    dispatcher.BeginInvoke(new Action(() =>
                    {
                        account.PlayFile(obj);
                    }));
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }



        public void OnRecordStart(ISocketConnection socket, RecordStart obj)
        {
            try
            {
                if (accounts.ContainsKey(obj.AccountId))
                {
                    MyAccount account = accounts[obj.AccountId];
                    dispatcher.BeginInvoke(new Action(() =>
                    {
                        account.RecordStart(obj);
                    }));
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        public void OnRecordStop(ISocketConnection socket, RecordStop obj)
        {
            try
            {
                if (accounts.ContainsKey(obj.AccountId))
                {
                    MyAccount account = accounts[obj.AccountId];
                    dispatcher.BeginInvoke(new Action(() =>
                    {
                        account.RecordStop(obj);
                    }));
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        /// <summary>
        /// The lock keeps concurrent callers from reaching the provider at the same time. Events
        /// sent before Start assigns a provider are dropped.
        /// </summary>
        public void SendGenericEvent(CGenericEvent ge)
        {
            lock (syncObject)
            {
                if (genericEventProvider != null)
                {
                    genericEventProvider.sendGenericEvent(ge, false);
                }
            }
        }
        #endregion
    }
}
