/*
 * Registers a phone queue's SIP account through PJSIPService and then handles that account's call
 * events. StartQueue must run first, because it stores the queue that both event handlers read.
 * Each registration step creates a new TaskCompletionSource, and OnCommandEvent completes it when
 * the module's command response arrives, so one step waits for its response before the next
 * begins. For an inbound call that reaches the connected state, the connection is tagged with the
 * queue's identity, a ringing event is published, a routing rule is looked up, a greeting is
 * played and the call is answered after a delay. For a terminated call, a released event is
 * published and the call log is filled in and saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server.SIP.Script;
using PlugIn;
using TWS_Context;
using DorsaLix;
using TWS_Logger;
using static PlugIn.Register;

namespace Telvirex.TWS.Server.SIP
{
    public class CQueueManager
    {
        public OnEventDelegate onEventDelegate;
        public OnCommandEventDelegate onCommandEvent;
        /// <summary>
        /// Holds the command step now waiting for a response. StartQueue replaces it before each
        /// step, and OnCommandEvent completes the current one.
        /// </summary>
        private TaskCompletionSource<ModuleCommandResp> responseQueue;
        private CPhoneQueue _phoneQueue;
        public CQueueManager()
        {
        }
        /// <summary>
        /// Because this is async void, callers cannot await it, and its exceptions do not reach the
        /// caller. The account is registered first, and the queue's number is registered only when
        /// that first step answers with a success message.
        /// </summary>
        public async void StartQueue(CPhoneQueue _phoneQueue)
        {
            this._phoneQueue = _phoneQueue;
            //Enregisterment de la box
            InitAccount account = new InitAccount();
            account.AccountId = this._phoneQueue.Device.SipConfiguration.Username;
            account.userGuid = this._phoneQueue.Guid;
            account.UserName = this._phoneQueue.Device.SipConfiguration.Username;
            account.Proxy = this._phoneQueue.Device.SipConfiguration.Proxy;
            // The stored device password is decrypted before it is handed to the SIP layer.
            account.Password = CHelps.Uncrypt(this._phoneQueue.Device.Pass);

            CLogger.Debug("StartQueue account.UserName = {0}", account.UserName);
            if (string.IsNullOrEmpty(account.Password))
            {
                account.Password = "";
            }
            // cela permet de ne pas avoir plusieurs task qui sont en attente de la finalisation de l'enregistrement
            if (responseQueue?.Task != null)
            {
                await responseQueue.Task;
            }
            //cela permet d'attendre que l'enregistrement soit terminé au niveau du CModuleBase avant d'envoyé l'enregsitrement au device de la PEA
            responseQueue = new TaskCompletionSource<ModuleCommandResp>();
            // The two handlers below are passed in as callbacks. Connection events then arrive at
            // OnConnectionEvent, and command responses arrive at OnCommandEvent, which releases
            // the await on the next line.
            PJSIPService.Instance.OnInitAccountForQueue(account, OnConnectionEvent, OnCommandEvent);
            var response = await responseQueue.Task;
            // cela permet d'éviter d'envoyer l'enregistrement à trop de client si le device n'a pas été enregsitré côté CModuleBase.
            if (response.Message == "CMD_RESULT_SUCCEEDED")
            {
                if (responseQueue?.Task != null)
                {
                    await responseQueue.Task;
                }
                //enregsitrement de la PEA disponiblité pour recevoir les communications
                responseQueue = new TaskCompletionSource<ModuleCommandResp>();
                Register register = new Register();
                // This step is keyed by the device number, not the SIP username used for the
                // account above.
                register.AccountId = this._phoneQueue.Device.Number;
                PJSIPService.Instance.OnRegister(null, register);
                // The response is awaited but not checked.
                await responseQueue.Task;
            }
        }

        /// <summary>
        /// Returns at once. The answer is sent from a background task two seconds later, which
        /// gives the greeting started just before time to begin. The final one-second delay only
        /// delays the end of that task, since nothing follows it.
        /// </summary>
        private void RunCallAfterDelay(CGenericConnection gc)
        {
            Task.Run(async () =>
            {
                AnswerCall answerCall = new AnswerCall();
                answerCall.AccountId = gc.m_deviceNumber;
                answerCall.Cid = gc.m_connectionId;
                await Task.Delay(2000);
                PJSIPService.Instance.OnAnswerCall(null, answerCall);
                CLogger.Debug("StartQueue _phoneQueue.Guid = {0} _phoneQueue.Device.Number = {1} PJSIP CallId = {2}", this._phoneQueue.Guid, this._phoneQueue.Device.Number, gc.m_connectionId);
                await Task.Delay(1000);
            });
        }
        /// <summary>
        /// Handles inbound calls in the connected state and calls in the terminated state; all
        /// other states are ignored. The connected work runs on a background task, so this callback
        /// returns before the rule lookup and playback happen. greetingFilePath is captured by that
        /// task and is written inside it.
        /// </summary>
        public void OnConnectionEvent(CGenericConnection gc)
        {
            string greetingFilePath = "";
            if (gc.m_connectionDirection == RaldaNo.EConnectionDirection.cdINBOUND && gc.m_currentState is RaldaNo.EConnectionState.csCONNECTED)
            {
                Task.Run(() => {
                    // The queue's Guid is used as both the user and the queue owner. The
                    // document's ACL grants access to that Guid alone.
                    gc.m_userGuid = this._phoneQueue.Guid;
                    gc.m_queueGuid = this._phoneQueue.Guid;
                    gc.m_domainGuid = this._phoneQueue.Device.DomainGuid;
                    gc.m_doc.OwnerGuid = this._phoneQueue.Guid;
                    gc.m_doc.ActionType = RaldaNo.EActionType.atSERVER;
                    gc.m_doc.Acls = new System.Collections.Generic.List<string>();
                    gc.m_doc.Acls.Add(gc.m_userGuid);
                    // The first user entry is read here without the null check that the terminated
                    // branch applies.
                    gc.setSpeaker(0, this._phoneQueue.Device.DomainGuid, gc.m_connectionDirection, gc.m_Users[0].m_publicUserNumber);

                    CGenericConnection.updateQueueSpeakerInfo(gc);
                    // Listeners receive a one-element array that reports this connection as
                    // ringing and inbound. The same array is later passed to the rule script.
                    CGenericQueuedCCo[] genericQueuedCCos = new CGenericQueuedCCo[1];
                    genericQueuedCCos[0] = new CGenericQueuedCCo();
                    genericQueuedCCos[0].m_ccoId = gc.m_connectionId;
                    genericQueuedCCos[0].m_ccoState = RaldaNo.ECCoState.ccsRINGING;
                    genericQueuedCCos[0].m_ccoType = RaldaNo.ECCoType.ctINBOUND;
                    genericQueuedCCos[0].m_QueueConnections = new CGenericQueueConnection(ref gc);

                    CGenericEvent CGenericEvent = new CGenericEvent(this._phoneQueue.Guid, this._phoneQueue.Guid, this._phoneQueue.Device.Number, genericQueuedCCos);
                    CLogger.Debug($"OnPhoneQueueEvent Event {this._phoneQueue.Guid} Number {this._phoneQueue.Device.Number} : PhoneQueueConnectionId = {gc.m_connectionId} {genericQueuedCCos[0].m_ccoState}", Array.Empty<object>());
                    PJSIPService.Instance.SendGenericEvent(CGenericEvent);

                    DorsaLix.CRule foundRule = null;
                    DateTime currentDate = DateTime.Now;
                    // The lookup takes the queue Guid, the current time, the caller's number and
                    // the last redirected number. When there is no redirected user, the empty
                    // string is passed.
                    var ruleResults = TWS_Context.CContext.Controllers.Rules.FindTheRuleForRULScript(gc.m_userGuid, currentDate, gc.m_Users[0].m_publicUserNumber, gc.genericLastRedirectedUser?.m_publicUserNumber ?? "", RaldaNo.ENumMapNumberType.NMNT_PHONENUMBER);
                    CLogger.Debug("OnPhoneQueueEvent foundRule: {0}, Event {1} Number {2} : PhoneQueueConnectionId = {3} {4} MediaFileGuid {5}", ruleResults.Result != null, this._phoneQueue.Guid, this._phoneQueue.Device.Number, gc.m_connectionId, genericQueuedCCos[0].m_ccoState, ruleResults.Result?.ForwardMediaFileGuid);
                    PlayFileSendStart playFileSend;
                    // When the rule has no media file of its own, the device greeting file is
                    // played on a loop. When the rule does name a media file, only the park check
                    // below applies.
                    if (string.IsNullOrEmpty(ruleResults.Result?.ForwardMediaFileGuid))
                    {
                        greetingFilePath = FilePathFromDevice(gc.m_deviceNumber);
                        if (!string.IsNullOrEmpty(greetingFilePath))
                        {
                            playFileSend = new PlugIn.PlayFileSendStart();
                            playFileSend.AccountId = gc.m_deviceNumber;
                            playFileSend.cid = gc.m_connectionId;
                            playFileSend.FileName = greetingFilePath;
                            playFileSend.Loop = true;
                            CLogger.Debug("PlayFileSendStart -deviceNumber {0}, connectionId {1}, greetingFilePath {2}, Loop {3}", gc.m_deviceNumber, gc.m_connectionId, greetingFilePath, true);
                            PJSIPService.Instance.OnPlayFile(null, playFileSend);
                            // A parked rule is answered right after playback starts. If the rule
                            // is also found below, the answer is scheduled a second time there.
                            if (ruleResults != null)
                            {
                                if (ruleResults.Result?.ForwardTypeShort == RaldaNo.EForwardTypeShort.FT_PARK)
                                {
                                    this.RunCallAfterDelay(gc);
                                }
                            }
                        }
                    }
                    else
                    {
                        // For example, a parked rule with a media file reaches RunCallAfterDelay
                        // both here and after the script below.
                        if (ruleResults != null)
                        {
                            if (ruleResults.Result?.ForwardTypeShort == RaldaNo.EForwardTypeShort.FT_PARK)
                            {
                                this.RunCallAfterDelay(gc);
                            }
                        }
                    }
                    // The rule script runs only when a rule was found. Script failures are caught
                    // and logged, so the answer step that follows still runs.
                    if (ruleResults?.Result != null)
                    {
                        foundRule = ruleResults.Result;
                        var ticksStart = DateTime.Now.Ticks;
                        TWS_MainScriptRUL mScript = new TWS_MainScriptRUL();
                        try
                        {
                            DateTime dtStart = System.DateTime.Now;
                            mScript.StartScript(this._phoneQueue, ticksStart, genericQueuedCCos);
                            var FinScrip = System.DateTime.Now - dtStart;
                            ClTrace.WriteLine("Fin exec script execScript: " + FinScrip.TotalSeconds.ToString() + " s");
                        }
                        catch (Exception ex)
                        {
                            ClTrace.WriteLine("execScript - Erreur dans execScript {0}", ex.Message);
                        }
                        // The call is answered if either the rule or the device supplied audio.
                        // With no audio at all, it is left unanswered.
                        if (!string.IsNullOrEmpty(foundRule.ForwardMediaFileGuid) || !string.IsNullOrEmpty(greetingFilePath))
                        {
                            this.RunCallAfterDelay(gc);
                        }
                    }
                    else
                    {
                        // With no rule, the call is answered only when a greeting file was found
                        // and played.
                        CLogger.Debug("PlayFileSendStart pas de document trouvé {0} numéro {1}, connectionId {2}", this._phoneQueue.Guid, this._phoneQueue.Device.Number, gc.m_connectionId);
                        if (!string.IsNullOrEmpty(greetingFilePath))
                        {
                            if (ruleResults?.Result?.ForwardTypeShort != RaldaNo.EForwardTypeShort.FT_PARK)
                            {
                                this.RunCallAfterDelay(gc);
                            }
                        }
                    }
                });
            }
            else if (gc.m_currentState is RaldaNo.EConnectionState.csTERMINATED)
            {
                CGenericQueuedCCo[] genericQueuedCCos = new CGenericQueuedCCo[1];
                genericQueuedCCos[0] = new CGenericQueuedCCo();
                genericQueuedCCos[0].m_ccoId = gc.m_connectionId;
                // The released event reports the connection as outbound, whereas the connected
                // event reports it as inbound.
                genericQueuedCCos[0].m_ccoState = RaldaNo.ECCoState.ccsRELEASED;
                genericQueuedCCos[0].m_ccoType = RaldaNo.ECCoType.ctOUTBOUND;
                genericQueuedCCos[0].m_QueueConnections = new CGenericQueueConnection(ref gc);

                CGenericEvent CGenericEvent = new CGenericEvent(this._phoneQueue.Guid, this._phoneQueue.Guid, this._phoneQueue.Device.Number, genericQueuedCCos);
                PJSIPService.Instance.SendGenericEvent(CGenericEvent);

                // The end time is copied from m_timeStart1 before the speaker info is updated and
                // the connection is saved.
                gc.m_timeEnd = gc.m_timeStart1;

                CGenericConnection.updateQueueSpeakerInfo(gc);

                if (gc.genericForwardedUser != null)
                {
                    gc.setAnsweringSpeakerCallLog(gc.m_domainGuid, gc.m_connectionDirection, gc.genericForwardedUser.m_publicUserNumber);
                }
                if (gc.genericLastRedirectedUser != null)
                {
                    gc.setLastRedirectedSpeakerCallLog(gc.m_domainGuid, gc.m_connectionDirection, gc.genericLastRedirectedUser.m_publicUserNumber);
                }
                if (gc.m_connectionDirection == RaldaNo.EConnectionDirection.cdINBOUND)
                {
                    // Unlike the connected branch, this one checks the user array and its first
                    // entry before reading the caller's number.
                    if (gc.m_Users != null && gc.m_Users.Length > 0 && gc.m_Users[0] != null)
                    {
                        gc.setCallingSpeakerCallLog(gc.m_domainGuid, gc.m_connectionDirection, gc.m_Users[0].m_publicUserNumber);
                    }
                }

                gc.setAltertingSpeakerCallLog(gc.m_domainGuid, gc.m_connectionDirection, gc.m_deviceNumber);

                CGenericConnection.save(gc, false, RaldaNo.EApplication.App_TelephonyServer);
            }
        }

        /// <summary>
        /// Resolves the greeting file in three steps. First it reads a parameter keyed by the
        /// device number, taken relative to CContext.DataPath. Next it tries a second parameter
        /// lookup, also taken relative to DataPath. Last it tries a file named after the device
        /// number plus "Device". Each step is used only if the file exists. The method returns an
        /// empty string when nothing is found, and callers treat that as having no greeting.
        /// </summary>
        private string FilePathFromDevice(string deviceNumber) {
            var deviceGuid = deviceNumber + "Device";
            string filePath = CContext.Controllers.Parameters.GetValue<string>("" + deviceNumber, "", "", "");
            if(!string.IsNullOrWhiteSpace(filePath))
            {
                filePath = CContext.DataPath + "/" + filePath;
            }
            if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
            {
                filePath = CContext.Controllers.Parameters.GetValue<string>("", "", "", "");
                if(!string.IsNullOrWhiteSpace(filePath))
                {
                    filePath = CContext.DataPath + "/" + filePath;
                }
                if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
                {
                    // For device 1001, this checks "1001Device" in the working directory and then
                    // DataPath + "/1001Device".
                    filePath = File.Exists(deviceGuid) ? deviceGuid : (File.Exists((CContext.DataPath + "/") + deviceGuid) ? (CContext.DataPath + "/" + deviceGuid) : "");
                }
            }
            return filePath;
        }

        /// <summary>
        /// TrySetResult ignores a response that arrives after the current step has already
        /// completed. Before StartQueue, responseQueue is null, so a response is dropped.
        /// </summary>
        public void OnCommandEvent(ModuleCommandResp cmd)
        {
            responseQueue?.TrySetResult(cmd);
        }
    }
}
