using ARI = AsterNET.ARI;
using ARIModels = AsterNET.ARI.Models;
using System;
using System.Linq;
using System.Threading.Tasks;
using RaldaNo;

namespace Telvirex.TWS.Server.AST {
  /// <summary>
  /// Handles one voicemail call: rings, attaches the caller's online message when a contact
  /// matches, then hands the channel back to the dialplan.
  /// </summary>
  public class CVoiceMailEngine {
    ARI.IAriClient client;
    ARIModels.StasisStartEvent evento;
    CASTProvider myProvider;



    public CVoiceMailEngine(CASTProvider myProvider, ARI.IAriClient client, ARIModels.StasisStartEvent e) {

      this.client = client;
      this.evento = e;
      this.myProvider = myProvider;
    }

    public void Start() {
      // Runs off the event thread so lookups and channel calls do not block other ARI events;
      // exceptions in this task are logged and the channel is still returned to the dialplan.
      Task.Run(async () => {
        try {
        await client.Channels.RingAsync(evento.Channel.Id);

        //let's get the address of the message
        var company = TWS_Context.CContext.Controllers.Admin.GetCompanies().Where(o => o.Name == Constants.DefaultCompany.NAME).FirstOrDefault();
        var domain = TWS_Context.CContext.Controllers.Admin.GetDomainsByCompany(company.Guid).Where(o => o.Name == Constants.DefaultDomain.NAME).FirstOrDefault();
        // Looks up contacts by caller number within the default company's default domain.
        var contacts = TWS_Context.CContext.Controllers.Contacts.GetByPhoneNumber(this.evento.Channel.Caller.Number, domain.Guid, true, null);
        if (contacts != null && contacts.Length > 0) {
          var contact = contacts[0];
          var message = TWS_Context.CContext.Controllers.MediaFiles.GetUserOnlineMedia(contact.Guid);
          // The message URL is set before answering so the dialplan can read it once the call
          // resumes.
          await client.Channels.SetChannelVarAsync(evento.Channel.Id, Constants.CDRVARIABLES.MESSAGE_URL, message.Result.URL);
          await client.Channels.AnswerAsync(evento.Channel.Id);
        }

        } catch (Exception ex) {
          TWS_Logger.CLogger.Error(ex, true);
        }

        // Null context, extension and priority resume the dialplan at the next step, whether or
        // not a contact was found.
        try {
          await client.Channels.ContinueInDialplanAsync(this.evento.Channel.Id, null, null, null, null);
        } catch (Exception ex) {
          TWS_Logger.CLogger.Error(ex, true);
        }
      });
    }

  }
}
