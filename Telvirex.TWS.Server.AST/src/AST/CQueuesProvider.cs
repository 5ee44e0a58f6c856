/*
 * Bridges Asterisk REST Interface events for the Stasis application named "http" to per-call queue
 * engines. Each StasisStart creates a CCallQueueEngine keyed by channel id, records the channel's
 * first Stasis argument and starts the engine. StasisEnd ends that engine and removes it. The
 * engines map is the shared state: the playback handler replays a prompt only while a channel's
 * engine is registered, and ASTARIQueueDivertCall sends a registered channel to a dialplan context
 * built from its recorded argument. Nothing arrives until Login connects, and several handlers
 * only print to the console.
 */
using System;
using System.Threading.Tasks;

namespace Telvirex.TWS.Server.AST {
  using ARI = AsterNET.ARI;
  using ARIModels = AsterNET.ARI.Models;
  using Logger = TWS_Logger.CLogger;
  using RaldaNo = RaldaNo;

  public class CQueuesProvider {

    /// <summary>
    /// Stays null if construction threw; Login then fails inside its try and only logs.
    /// </summary>
    private ARI.AriClient client;
    private CASTProvider myProvider;
    public CForwardProvider Instance;
    /// <summary>
    /// Holds the first Stasis argument of the most recent call; a divert uses the one kept for its
    /// own channel in stasisByChannel.
    /// </summary>
    private string stasis;

    /// <summary>
    /// Live queue engines keyed by ARI channel id. An entry's presence is what keeps the playback
    /// loop and divert working for that channel.
    /// </summary>
    private System.Collections.Concurrent.ConcurrentDictionary<String, CCallQueueEngine> engines;
    /// <summary>
    /// Per-channel copy of the first Stasis argument, used as the dialplan context suffix on divert
    /// and removed on StasisEnd.
    /// </summary>
    private System.Collections.Concurrent.ConcurrentDictionary<String, String> stasisByChannel = new System.Collections.Concurrent.ConcurrentDictionary<String, String>();


    public CQueuesProvider(CASTProvider _myProvider){

      try {
        this.myProvider = _myProvider;

        Logger.Info((" " + myProvider.host == null ? "" : myProvider.host + " ") + "\r\n Connecting to ARI queues user events!", new Object[] {
        });

        // Targets ARI on port 8088 as Stasis application "http". The handlers below are wired
        // before any connection exists, so none fires until Login.
        client = new ARI.AriClient(new ARI.StasisEndpoint(myProvider.host, 8088, "ARI_USER", "ARI_PASSWORD", false), "http", false, false);
        client.OnStasisStartEvent +=  new ARI.StasisStartEventHandler(this.c_OnStasisStartEvent);
        client.OnStasisEndEvent += new ARI.StasisEndEventHandler(this.StasisEndEventHandler);
        client.OnChannelStateChangeEvent += new ARI.ChannelStateChangeEventHandler(this.OnChannelStateChangeHandler);
        client.OnPlaybackFinishedEvent += new ARI.PlaybackFinishedEventHandler(this.OnPlaybackFinishedHandler);
        client.OnChannelCallerIdEvent += new ARI.ChannelCallerIdEventHandler(this.OnChannelCallerIdHandler);
        client.OnChannelConnectedLineEvent += new ARI.ChannelConnectedLineEventHandler(this.OnChannelConnectedLineHandler);
        client.OnChannelDialplanEvent += new ARI.ChannelDialplanEventHandler(this.OnChannelDialplanHandler);
        client.OnDeviceStateChangedEvent += new ARI.DeviceStateChangedEventHandler(this.OnDeviceStateChangedHandler);
        client.OnEndpointStateChangeEvent += new ARI.EndpointStateChangeEventHandler(this.OnEndpointStateChangeHandler);
        client.OnChannelCreatedEvent += new ARI.ChannelCreatedEventHandler(this.OnChannelCreatedHandler);
        client.OnPlaybackContinuingEvent += new ARI.PlaybackContinuingEventHandler(this.OnPlaybackContinuingHandler);
        this.engines = new System.Collections.Concurrent.ConcurrentDictionary<string, CCallQueueEngine>();
      }catch (Exception ex){
        Logger.Error(ex);
        Logger.ErrorLog("", ex, "Exception Generating CQueuesProvider ", true, new String[] {
          this.myProvider.host, ex.Message, ex.Source, ex.StackTrace
          });
      }
    }
    private void OnPlaybackContinuingHandler(ARI.IAriClient a, ARIModels.PlaybackContinuingEvent e) { }

    private void OnChannelCreatedHandler(ARI.IAriClient sender, ARIModels.ChannelCreatedEvent e) {
      Console.WriteLine("1--------------------------- OnChannelCreatedHandler");
     
    }

    private void OnEndpointStateChangeHandler(ARI.IAriClient sender, ARIModels.EndpointStateChangeEvent e) {
      Console.WriteLine("2--------------------------- OnEndpointStateChangeHandler");
      
    }

    private void OnDeviceStateChangedHandler(ARI.IAriClient sender, ARIModels.DeviceStateChangedEvent e) {
      Console.WriteLine("3--------------------------- OnDeviceStateChangedHandler");
      
    }

    private void OnChannelDialplanHandler(ARI.IAriClient sender, ARIModels.ChannelDialplanEvent e) {
      Console.WriteLine("4--------------------------- OnChannelDialplanHandler");
      
    }
    private void OnChannelConnectedLineHandler(ARI.IAriClient sender, ARIModels.ChannelConnectedLineEvent e) {
      Console.WriteLine("5--------------------------- OnChannelConnectedLineHandler");
      
    }

    private void OnChannelCallerIdHandler(ARI.IAriClient sender, ARIModels.ChannelCallerIdEvent e) {
      Console.WriteLine("6--------------------------- OnChannelCallerIdHandler");
      
    }

    /// <summary>
    /// Repeats a prompt on a channel until its call ends. The lookup succeeds only when the
    /// playback id equals a registered channel id, which the replay below keeps true by using one
    /// id for both channel and playback. After a 1000 ms pause the engine is looked up again, so a
    /// call that ended during the wait is not replayed. Each finished replay raises this event
    /// again, which closes the loop, and any failure ends the repetition.
    /// </summary>
    private async void OnPlaybackFinishedHandler(ARI.IAriClient sender, ARIModels.PlaybackFinishedEvent e) {
      CCallQueueEngine engine;
      
      this.engines.TryGetValue(e.Playback.Id, out engine);
      if (engine != null) {
        try {
          await Task.Delay(1000);
          this.engines.TryGetValue(e.Playback.Id, out engine);
          if (engine != null) await this.client.Channels.PlayWithIdAsync(e.Playback.Id, e.Playback.Id, RaldaNo.Constants.ARIPlaybackFiles.THEYARECALLING, null, null, null);
        } catch (Exception) {
        }
      }
    }

    private void OnChannelStateChangeHandler(ARI.IAriClient sender, ARIModels.ChannelStateChangeEvent e){
      Console.WriteLine("7--------------------------- OnChannelStateChangeHandler {0} channel {1} state {2}", e.Application, e.Channel.Id, e.Channel.State);
          
    }

    /// <summary>
    /// Args[0] must exist: a Stasis entry without arguments throws here, is printed, and gets no
    /// engine. The trimmed argument is stored per channel and also in the shared stasis field,
    /// which divert falls back to. TryAdd leaves an engine already registered under the same
    /// channel id in place.
    /// </summary>
    private void c_OnStasisStartEvent(ARI.IAriClient sender, ARIModels.StasisStartEvent e) {
        try {
          this.stasis = e.Args[0].Trim();
          this.stasisByChannel[e.Channel.Id] = this.stasis;
          Console.WriteLine("OnStasisStartHandler {0} channel {1} stasis  {2} ", e.Application, e.Channel.Id, this.stasis);

          CCallQueueEngine queueEngine = new CCallQueueEngine(this.myProvider, sender, e);
          this.engines.TryAdd(e.Channel.Id, queueEngine);
          queueEngine.Start();
        } catch(Exception ex) {
          Console.WriteLine(ex.ToString());   
        }
    }
    /// <summary>
    /// Removing the engine stops both the playback loop and divert for this channel. The recorded
    /// suffix is dropped as well, so stasisByChannel does not keep an entry per finished call.
    /// </summary>
    private void StasisEndEventHandler(Object obj, ARIModels.StasisEndEvent e) {

      Console.WriteLine("StasisEndHandler {0} on channel {1} with {2}", e.Application, e.Channel, e.Type);
      CCallQueueEngine engine;
      this.engines.TryGetValue(e.Channel.Id, out engine);

      if (engine != null) engine.End();
      this.engines.TryRemove(e.Channel.Id, out engine);
      string endedSuffix;
      this.stasisByChannel.TryRemove(e.Channel.Id, out endedSuffix);
    }

    /// <summary>
    /// Sends one failure to both logger sinks, tagged with the method name and the ARI host.
    /// </summary>
    private void LogAstError(Exception ex, String method) {
      Logger.Error(ex, "AST error - CQueuesProvider " + method + " ", new String[] {
        this.myProvider.host, ex.Message
      });
      Logger.ErrorLog("", ex, "AST error - CQueuesProvider " + method + " ", true, new String[] {
        this.myProvider.host, ex.Message, ex.Source, ex.StackTrace
      });
    }

    /// <summary>
    /// On failure the client is disconnected and the error logged; no exception reaches the caller.
    /// </summary>
    public void Login() {
      try {
          this.client.Connect(true, 5);
        }
      catch (Exception ex) {
        
        if (this.client != null) this.client.Disconnect();
        Logger.Error(ex);
      }
    }

    public void Stop() {
      try {
      this.client.Disconnect();
    }
      catch (Exception ex) {
      Logger.Error(ex);
    }
  }


    public void Start() {
    }

    /// <summary>
    /// Returns SUCCEEDED without touching the channel when no engine is registered for
    /// connectionId. Otherwise the channel leaves Stasis into context "from-internal-mk-" plus its
    /// recorded argument, at extension szTo: argument "7" and szTo "204" give context
    /// "from-internal-mk-7", extension "204". A channel with no recorded argument uses the most
    /// recent one seen, and an ARI failure returns EXCEPT.
    /// </summary>
    public async Task<RaldaNo.EError> ASTARIQueueDivertCall(string connectionId, string device, string szTo) {
      RaldaNo.EError result = RaldaNo.EError.SUCCEEDED;
      try {
        TWS_Logger.ClTrace.WriteLine("Divert call {0} to {1}.", new Object[] {
          connectionId, szTo
          });

        CCallQueueEngine engine;
        this.engines.TryGetValue(connectionId, out engine);
        bool verifDivert = true;
        if (engine != null) {
          try {
            string suffix;
            if (!this.stasisByChannel.TryGetValue(connectionId, out suffix)) suffix = stasis;
            await client.Channels.ContinueInDialplanAsync(connectionId, "from-internal-mk-"+suffix, szTo, null, null);
          } catch (Exception divertEx) {
            verifDivert = false;
            LogAstError(divertEx, "ASTARIQueueDivertCall");
          }

        }
        if (!verifDivert) result = RaldaNo.EError.EXCEPT;
      }

      catch (Exception ex) {
        Logger.Error(ex, true);
        result = RaldaNo.EError.EXCEPT;
      }
      return result;
    }
  }
}
