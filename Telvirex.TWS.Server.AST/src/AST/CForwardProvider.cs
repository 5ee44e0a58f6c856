/*
 * Runs an Asterisk ARI client registered as the Stasis application "forward" and decides, for each
 * channel that enters that application, whether and where to forward the call. The constructor
 * builds the client and attaches the event handlers, Login opens the connection, and Stop closes
 * it. On StasisStart the handler trims the channel arguments and reads the device state. It then
 * looks up a forwarding rule for the contact whose Guid is in the third argument.
 * HandleForwardAsync then redirects the channel, sends it to a dialplan label or context, or lets
 * it continue in the dialplan unchanged.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using AsterNET.ARI;
using AsterNET.ARI.Models;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Logger;

namespace Telvirex.TWS.Server.AST
{
    /// <summary>
    /// Each instance owns one AriClient pointed at the host of the CASTProvider passed in; nothing
    /// is sent to Asterisk until Login is called.
    /// </summary>
    public class CForwardProvider
    {

        #region Members
        /// <summary>
        /// Assigned only in the constructor; if construction throws before the assignment this
        /// stays null, which is why Login checks it before disconnecting.
        /// </summary>
        AriClient m_Ari;

        public CForwardProvider Instance;

        /// <summary>
        /// Supplies the host used both for the ARI endpoint and in every error log entry.
        /// </summary>
        CASTProvider m_ASTProvider;
        #endregion

        #region Construtors

        /// <summary>
        /// Handlers are attached before any connection exists, so no StasisStart or StasisEnd event
        /// can arrive unhandled once Login connects.
        /// </summary>
        public CForwardProvider(CASTProvider myProvider)
        {
            try
            {
                m_ASTProvider = myProvider;
                CLogger.Info("Inicialize ARI - " + (m_ASTProvider.host == null ? "" : m_ASTProvider.host));
                // The application name "forward" appears both in the endpoint and in the client;
                // channels reach this class only when the dialplan sends them to a Stasis
                // application of that name.
                m_Ari = new AriClient(new StasisEndpoint(m_ASTProvider.host, 8088, "forward", "<ARI_PASSWORD>", false), "forward", false, false);
                m_Ari.OnStasisStartEvent += new StasisStartEventHandler(m_Ari_OnStasisStartEvent);
                m_Ari.OnStasisEndEvent += new StasisEndEventHandler(M_Ari_OnStasisEndEvent);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                CLogger.ErrorLog("", ex, "AST_ARI_ERROR", true, m_ASTProvider.host, ex.Message, ex.Source, ex.StackTrace);
            }
        }




        /// <summary>
        /// Returns without touching the channel when rules is null. Otherwise it sets OldOk by
        /// pairing the second channel argument with a group of forward types. When OldOk stays
        /// false the channel goes back to the dialplan; when true, the forward number picks
        /// voicemail, an internal redirect or an external route.
        /// </summary>
        private async Task HandleForwardAsync(StasisStartEvent evt, CRule rules, DeviceState state = null)
        {
            if (rules != null)
            {

                bool OldOk = false;
                if (evt.Args[1] == "b" && (rules.ForwardType == EForwardType.Old || rules.ForwardType == EForwardType.OldTriplePC || rules.ForwardType == EForwardType.OldTripleVM))
                {
                    OldOk = true;
                }
                // For this group the device state is also consulted: forwarding applies only if
                // the device is neither RINGING nor INUSE, so state must be passed in for these
                // types.
                if (evt.Args[1]=="b"&&(rules.ForwardType == EForwardType.BusyOldTriplePC || rules.ForwardType == EForwardType.BusyOldTripleVM || rules.ForwardType == EForwardType.BusyOld))
                {
                    if (state.State != "RINGING" && state.State != "INUSE")
                    {
                          OldOk = true;
                    }
                }
                if (evt.Args[1] == "u" && (rules.ForwardType == EForwardType.NAOldTriplePC || rules.ForwardType == EForwardType.NAOldTripleVM || rules.ForwardType == EForwardType.NAOld))
                {
                    OldOk = true;
                }
                CLogger.Info("Need Forward Old ", OldOk, rules.ForwardNumber);
                if (OldOk)
                {

                    // Compared in lower case, so "Voicemail" or "VOICEMAIL" also take this branch.
                    if (rules.ForwardNumber.ToLower() == "voicemail")
                    {
                        var oContact = CContext.Database.Queryable<CContact>().FirstOrDefault(x => x.Guid == evt.Args[2]);
                        string domainGuid = oContact != null ? oContact.DomainGuid : oContact.DomainGuid;
                        // Stores the contact's default device number in the CDR user field before
                        // the channel leaves Stasis, so the record carries it.
                        await m_Ari.Channels.SetChannelVarAsync(evt.Channel.Id, "cdr(user)", oContact.DefaultDevice.Number);

                        // The dialing plan's normalised form of the forward number picks the
                        // label; anything other than "voicemail" after normalisation goes to
                        // "voicemail-no-number".
                        if (CContext.Controllers.DialingPlan.NormalizeNumber(domainGuid, rules.ForwardNumber) .ToLower()=="voicemail")
                        {
                            await m_Ari.Channels.ContinueInDialplanAsync(evt.Channel.Id, label: "voicemail");
                        }
                        else
                        {
                            await m_Ari.Channels.ContinueInDialplanAsync(evt.Channel.Id, label: "voicemail-no-number");
                        }
                        domainGuid = null;
                    }
                    else if (rules.ForwardNumber != "voicemail")
                    {
                        var oContact = CContext.Database.Queryable<CContact>().FirstOrDefault(x => x.Guid == evt.Args[2]);
                        string domainGuid = oContact != null ? oContact.DomainGuid : oContact.DomainGuid;
                        // Numbers the domain's dialing plan treats as internal are redirected
                        // straight to a PJSIP endpoint. The name joins the forward number and the
                        // first argument with no separator, e.g. "201" and "x" give "pjsip/201x".
                        if (!CContext.Controllers.DialingPlan.IsNumberExternal(domainGuid, rules.ForwardNumber))
                        {
                            CLogger.Info("Normal Transfer", evt.Channel.Id, "pjsip/" + rules.ForwardNumber + evt.Args[0]);
                            await m_Ari.Channels.RedirectAsync(evt.Channel.Id, "pjsip/" + rules.ForwardNumber + evt.Args[0]);
                        }
                        else
                        {
                            CDialingPlan oPlan = CContext.Controllers.DialingPlan.GetByDomain(domainGuid);

                            // With exactly three arguments the call continues in context "Local/"
                            // plus the first argument at the forward number as extension. The
                            // local country prefix and the UKNCALL flags are set on the channel
                            // first.
                            if (evt.Args.Count == 3)
                            {
                                await m_Ari.Channels.SetChannelVarAsync(evt.Channel.Id, "LCOUNTRYPREFIX", oPlan.LocalCountryPrefix);
                                await m_Ari.Channels.SetChannelVarAsync(evt.Channel.Id, "UKNCALL", "1");
                                // The caller number is copied only when it has more than four
                                // characters, e.g. "12345" is stored but "1234" is not.
                                if (evt.Channel.Caller.Number.Length > 4)
                                {
                                    await m_Ari.Channels.SetChannelVarAsync(evt.Channel.Id, "UKNCALL_CID", evt.Channel.Caller.Number);
                                }
                                CLogger.Info("Transferir para da facturacao", evt.Channel.Id, "Local/" + evt.Args[0], rules.ForwardNumber);
                                await m_Ari.Channels.ContinueInDialplanAsync(evt.Channel.Id, "Local/" + evt.Args[0], rules.ForwardNumber);
                            }
                            else if (evt.Args[3] == "pbx-services")
                            {

                                await m_Ari.Channels.SetChannelVarAsync(evt.Channel.Id, "LCOUNTRYPREFIX", oPlan.LocalCountryPrefix);
                                await m_Ari.Channels.SetChannelVarAsync(evt.Channel.Id, "UKNCALL", "1");
                                if (evt.Channel.Caller.Number.Length > 4)
                                {
                                    await m_Ari.Channels.SetChannelVarAsync(evt.Channel.Id, "UKNCALL_CID", evt.Channel.Caller.Number);
                                }
                                // Unlike the three-argument path, the channel is answered and a
                                // sound is played before it continues in the dialplan.
                                await m_Ari.Channels.AnswerAsync(evt.Channel.Id);
                                await m_Ari.Channels.PlayAsync(evt.Channel.Id, "sound:pbx-invalid");
                                CLogger.Info("Transferir para da facturacao", evt.Channel.Id, "Local/" + evt.Args[0], rules.ForwardNumber);
                                await m_Ari.Channels.ContinueInDialplanAsync(evt.Channel.Id, "Local/" + evt.Args[0], rules.ForwardNumber);

                            }
                            else
                            {
                                // Strips "@from-internal" from the fourth argument and appends the
                                // rest to the forward number, e.g. "900" with "abc@from-internal"
                                // gives "Local/900abc".
                                string DNo = "Local/" + rules.ForwardNumber + evt.Args[3].Replace("@from-internal", "");
                                CLogger.Info("Forward Tranfer External !!!!", evt.Channel.Id, DNo);
                                await m_Ari.Channels.AnswerAsync(evt.Channel.Id);
                                await m_Ari.Channels.RedirectAsync(evt.Channel.Id, DNo);
                                DNo = null;
                            }
                        }
                    }
                }
                else
                {
                    // No forward type matched this argument, so the call proceeds as if Stasis had
                    // not intercepted it.
                    await m_Ari.Channels.ContinueInDialplanAsync(evt.Channel.Id);
                }
            }
        }

        /// <summary>
        /// Runs as async void, so every failure must be caught here; nothing upstream can observe
        /// it. At least three arguments are required, otherwise the trimming throws and ends in
        /// HandleError.
        /// </summary>
        async void m_Ari_OnStasisStartEvent(object sender, StasisStartEvent e)
        {
            DeviceState state = null;
            try
            {
                e.Args[0] = e.Args[0].Trim();
                e.Args[1] = e.Args[1].Trim();
                e.Args[2] = e.Args[2].Trim();
                CLogger.Info("St event", e.Application, e.Channel.Id, e.Args[0], e.Args[1], e.Args[2]);
                // The device is named from the dialplan extension joined to the first argument,
                // and its state feeds both the rule lookup and the BusyOld checks in
                // HandleForwardAsync.
                state = await m_Ari.DeviceStates.GetAsync("pjsip/" + e.Channel.Dialplan.Exten + e.Args[0]);
                CLogger.Info("State", e.Channel.Dialplan.Exten, e.Args[0]);

                CResult<CRule> oRule = null;
                if (e.Args[1] == "b")
                {
                    // The fourth argument passes whether the device is not ringing; the forward
                    // types listed restrict which rules can match for this argument value.
                    oRule = CContext.Controllers.Rules.FindTheRuleForService(e.Args[2], e.Channel.Caller.Number, "", state.State != "RINGING", new[] { EForwardType.Old, EForwardType.BusyOld }, null);
                }
                else if (e.Args[1] == "u")
                {
                    oRule = CContext.Controllers.Rules.FindTheRuleForService(e.Args[2], e.Channel.Caller.Number, "", state.State != "RINGING", new[] { EForwardType.NAOld }, null);
                }
                if (oRule.Result != null)
                {
                    CLogger.Info("Start HandleForward", oRule.Result.ForwardNumber);
                    await HandleForwardAsync(e, oRule.Result, state);
                }
                else
                {
                    CLogger.Info("Sem Rule");
                    // When no rule is found the channel is released back to the dialplan so the
                    // call is not left waiting in Stasis.
                    await m_Ari.Channels.ContinueInDialplanAsync(e.Channel.Id);
                }
            }
            catch (Exception f)
            {
                HandleError(f, "HandleAppStasisStart");
            }

        }

        /// <summary>
        /// Writes the same failure to both the regular error log and the structured error log,
        /// tagged with the source name and host.
        /// </summary>
        void HandleError(Exception exception, string source)
        {
            CLogger.Error(exception, "" + source + " ::\t", m_ASTProvider.host, exception.Message);
            CLogger.ErrorLog("", exception, "" + source + " ::\t", true, m_ASTProvider.host, exception.Message, exception.Source, exception.StackTrace);
        }



        #endregion

        #region Public Login Methods
        /// <summary>
        /// Connection failures are logged and swallowed after disconnecting, so callers get no
        /// exception and must not assume the client is connected.
        /// </summary>
        public void Login()
        {

            try
            {
                m_Ari.Connect(true, 5);

            }
            catch (Exception ex)
            {
                if (m_Ari != null)
                {
                    m_Ari.Disconnect();
                }
                CLogger.Error(ex);
            }

        }
        /// <summary>
        /// End events are only logged; no state is kept per channel, so there is nothing to clean
        /// up.
        /// </summary>
        private void M_Ari_OnStasisEndEvent(object a, StasisEndEvent e)
        {
            CLogger.Info("StasisEnd", e.Application, e.Channel, e.Type);
        }
        /// <summary>
        /// Disconnect errors are logged rather than thrown, so Stop can be called during shutdown
        /// without its own try block.
        /// </summary>
        public void Stop()
        {
            try
            {
                m_Ari.Disconnect();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        public void Start()
        {
        }
#endregion
    }
}
