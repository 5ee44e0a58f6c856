/*
 * Connects a second ARI client as Stasis application "voicemail" and hands each channel that
 * enters it to a new CVoiceMailEngine. That engine rings the caller, publishes a message URL for a
 * known contact, answers, and returns the channel to the dialplan. Engines are kept by channel id,
 * and the end and DTMF handlers only print to the console. Nothing arrives until Login connects.
 */
using System;

namespace Telvirex.TWS.Server.AST {
  using ARI = AsterNET.ARI;
  using ARIModels = AsterNET.ARI.Models;
  using Logger = TWS_Logger.CLogger;

  public class CVoicemailProvider {

    private ARI.AriClient client;
    private CASTProvider myProvider;
    public CForwardProvider Instance;
    private string stasis;

    private System.Collections.Concurrent.ConcurrentDictionary<String, CVoiceMailEngine> engines;


    public CVoicemailProvider(CASTProvider _myProvider){

      try {
        this.myProvider = _myProvider;

        Logger.Info((" " + myProvider.host == null ? "" : myProvider.host + " ") + "\r\n Connecting to ARI queues user events!", new Object[] {
        });

        client = new ARI.AriClient(new ARI.StasisEndpoint(myProvider.host, 8088, "ARI_USER", "ARI_PASSWORD", false), "voicemail", false, false);
        client.OnStasisStartEvent +=  new ARI.StasisStartEventHandler(this.c_OnStasisStartEvent);
        client.OnStasisEndEvent += new ARI.StasisEndEventHandler(this.StasisEndEventHandler);
        client.OnChannelDtmfReceivedEvent += new ARI.ChannelDtmfReceivedEventHandler(this.OnChannelDtmfReceived);

        this.engines = new System.Collections.Concurrent.ConcurrentDictionary<string, CVoiceMailEngine>();
      }catch (Exception ex){
        Logger.Error(ex);
        Logger.ErrorLog("", ex, "Exception Generating CQueuesProvider ", true, new String[] {
          this.myProvider.host, ex.Message, ex.Source, ex.StackTrace
          });
      }
    }

    private void OnChannelDtmfReceived(ARI.IAriClient sender, ARIModels.ChannelDtmfReceivedEvent e) {
      Console.WriteLine("OnChannelDtmfReceived {0} channel {1} digit  {2}", e.Application, e.Channel, e.Digit);
    }

    private void StasisEndEventHandler(ARI.IAriClient sender, ARIModels.StasisEndEvent e) {

      Console.WriteLine("StasisEndHandler {0} on channel {1} with {2}", e.Application, e.Channel, e.Type);
    }

    /// <summary>
    /// Unlike the queue provider, no Stasis argument is read and exceptions are not caught here.
    /// Start returns at once because the engine's work runs on a background task.
    /// </summary>
    private void c_OnStasisStartEvent(ARI.IAriClient sender, ARIModels.StasisStartEvent e) {
          Console.WriteLine("OnStasisStartHandler {0} channel {1} GetType  {2} ", e.Application, e.Channel, e.Type);

          CVoiceMailEngine queueEngine = new CVoiceMailEngine(this.myProvider, sender, e);
          this.engines.TryAdd(e.Channel.Id, queueEngine);
          queueEngine.Start();
    }


    /// <summary>
    /// Connects the client; on failure it disconnects and logs without rethrowing.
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

  }
}
