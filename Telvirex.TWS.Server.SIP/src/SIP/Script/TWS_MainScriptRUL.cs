/*
 * Decides what happens to a call waiting in a SIP phone queue by finding the forwarding rule that
 * applies to the queue's owner, then forwarding, playing a message or clearing the call.
 * StartScript sets the queue, copies the call's identifiers into fields through
 * ScriptGetParameters, reads tunable parameters and loops over rule lookups. Before acting on a
 * rule it follows the forward chain to refuse circular forwards. Timed rules poll the device's
 * calls in fixed slices until a timeout, and agent rules check presence. All call control goes
 * through PJSIPService messages built in the private helpers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Collections;

using RaldaNo;
using DorsaLix;
using TWS_Logger;

namespace Telvirex.TWS.Server.SIP.Script
{
    /// <summary>
    /// Holds the state of one script run in instance fields, so one instance serves one call at a
    /// time; StartScript must run first because the other methods read fields it fills.
    /// </summary>
    public class TWS_MainScriptRUL
    {
        #region Attributes

        /// <summary>
        /// Name of the machine running the script, captured once at construction.
        /// </summary>
        private string m_NodeName;

        /// <summary>
        /// Call identifiers filled by ScriptGetParameters from the first queued call object and
        /// used in every log prefix and call-control message.
        /// </summary>
        public string _device;
        public string _id;
        public string _state;
        public string _cnDir;
        public string _cnId;
        public string _callLogId;
        public string _callerNber;
        /// <summary>
        /// Neither GUID field is assigned by the code shown here, so both stay null.
        /// </summary>
        public string _callerNberGuid;
        public string _contactNberWhoDivert;
        public string _contactNberWhoDivertGuid;
        /// <summary>
        /// Owner of the phone queue; rule lookups and parameter reads are scoped to it.
        /// </summary>
        public string _userGuid;

        /// <summary>
        /// Set at the start of StartScript; ScriptGetParameters, IsAgentAvailable, GetDriver and
        /// NormalizeNumber all read it.
        /// </summary>
        private CPhoneQueue _phoneQueue;
        /// <summary>
        /// External or internal, from the dialing plan; passed to every rule lookup so rules can
        /// match on caller origin.
        /// </summary>
        private ENumMapNumberType CallerNumberType;
        private string DomainGuid;
        /// <summary>
        /// Time reference for rule matching, refreshed on each pass of the StartScript loop and
        /// reused by DectectCircularForward so both lookups judge the same instant.
        /// </summary>
        private DateTime currentChDateTime;
        private string ApplicationID;
        private bool detect_rep_enable;
        private bool isRenvoiEnable;
        private bool isRenvoiValidate;
        private string detection_rep_sens;
        /// <summary>
        /// Defaults to 2 and is overwritten from the CptForwardChanged parameter.
        /// </summary>
        private int changements_count;
        /// <summary>
        /// Maximum number of forward hops DectectCircularForward follows before it gives up looking
        /// for a loop.
        /// </summary>
        private int detect_rep_number;
        /// <summary>
        /// Read in seconds, converted to milliseconds in StartScript, then shortened by the time
        /// spent playing a welcome media file.
        /// </summary>
        private int forward_timeout;
        /// <summary>
        /// Transfer type parameter; when it is empty, SetOrClearMediaWelcome refuses a voicemail
        /// forward that has no mailbox contact.
        /// </summary>
        private string forward_appel_trnsf_result_serie;
        private EVoiceMailType voiceMailType;
        private EProtocol port_protocole1;
        private EMediaProtocol port_mediaProtocol0;
        /// <summary>
        /// Polled by RemoveSoundFile; no code shown here sets it.
        /// </summary>
        private bool isPlaying;
        private string mediaFilePath1;
        private string mediaFilePath2;
        private string mediaFilePath3;
        private string defaultMediaFilePath;

        /// <summary>
        /// Static, so every instance shares one dictionary; the constructor creates it only when it
        /// is still null.
        /// </summary>
        private static Dictionary<string, List<string>> s_forwardLists;

        #endregion Attributes
        #region Public Methods

        /// <summary>
        /// Sets defaults that StartScript later replaces with parameter values; a parameter read
        /// receives the current field as its fallback, so these defaults apply when no value is
        /// configured.
        /// </summary>
        public TWS_MainScriptRUL()
        {
            m_NodeName = Environment.MachineName;

            detection_rep_sens = "2";

            changements_count = 2;
            detect_rep_number = 2;

            forward_timeout = 15;

            forward_appel_trnsf_result_serie = "";

            if (s_forwardLists == null)
                s_forwardLists = new Dictionary<string, List<string>>();
        }

        /// <summary>
        /// Reads only cco[0], so the caller must pass a non-empty array; the direction is always
        /// recorded as incoming whatever the call object says.
        /// </summary>
        public void ScriptGetParameters(Telvirex.TWS.GenericClass.CGenericQueuedCCo[] cco)
        {
            _id = cco[0].m_ccoId;
            _state = cco[0].m_ccoState.ToString();
            _device = cco[0].m_QueueConnections.m_deviceNumber;
            _cnDir = EConnectionDirection.DIR_INCOMING.ToString();
            _cnId = cco[0].m_QueueConnections.m_connectionId;
             
            // The caller number stays null when the connection has no user, and later rule lookups
            // and trims then work on null.
            if (cco[0].m_QueueConnections.m_Users != null)
                _callerNber = cco[0].m_QueueConnections.m_Users.m_UserDisplay;

            // The diverting contact is taken only when both the user and the last redirected user
            // exist; otherwise the field keeps any earlier value.
            if (cco[0].m_QueueConnections.m_Users != null && cco[0].m_QueueConnections.genericLastRedirectedUser != null )
                _contactNberWhoDivert = cco[0].m_QueueConnections.genericLastRedirectedUser.m_UserDisplay;

            // Depends on _phoneQueue having been set already, which is why StartScript assigns it
            // before calling this method.
            _userGuid = _phoneQueue?.Guid;
            DomainGuid = _phoneQueue?.DomainGuid;

            CLogger.Debug("_id:{0}", _id);
            CLogger.Debug("_device:{0}", _device);
            CLogger.Debug("_state:{0}", _state);
            CLogger.Debug("_cnDir:{0}", _cnDir);
            CLogger.Debug("_callerNber:{0}", _callerNber);
            CLogger.Debug("_contactNberWhoDivert:{0}", _contactNberWhoDivert);
            CLogger.Debug("_userGuid:{0}", _userGuid);
            CLogger.Debug("DomainGuid:{0}", DomainGuid);
        }

        /// <summary>
        /// Runs the rule loop for one queued call, blocking the calling thread while it waits on
        /// timeouts or media playback. Each pass finds a rule, rejects it if it would forward back
        /// in a circle, optionally plays its media, then acts according to the forward type. The
        /// loop repeats only for automatic agent rules that found no free agent, each time
        /// excluding the rejected rule so the next lookup returns another one. startTime is a tick
        /// count used only to log elapsed time; exceptions are logged and end the script.
        /// </summary>
        public void StartScript(CPhoneQueue phoneQueue, long startTime, Telvirex.TWS.GenericClass.CGenericQueuedCCo[] ccoParam)
        {
            bool found_rule = false;
            Nullable<bool> agentFound = null;
            bool b_circularCalling = false;
            DorsaLix.CRule ruleTriggered = null;
            Telvirex.TWS.GenericClass.CGenericCCo[] ccoList;
            // Guids of rules already rejected in this run; passed to each lookup so a rule that
            // found no agent is not chosen again.
            List<string> x_notToTriggedForwardGuids = new List<string>();

            CLogger.Debug("");

            try
            {
                _phoneQueue = phoneQueue;

                ScriptGetParameters(ccoParam);

                ApplicationID = CTwsApplicationsGuids.Parse(CTwsApplicationsGuids.RUL);

                // Without a queue there is no owner to find rules for, so the script stops before
                // reading any parameters.
                if (_phoneQueue == null)
                {
                    CLogger.Info("Queue:" + _device + "|" + _callerNber + "| No phone queue, user: " + _userGuid);
                    return;
                }

                var startDateTime = DateTime.Now;

                detect_rep_enable = TWS_Context.CContext.Controllers.Parameters.GetValue<bool>("Parameters.C2C.Detection.Repetition.Sens", detect_rep_enable, _userGuid, ApplicationID);
                detection_rep_sens = TWS_Context.CContext.Controllers.Parameters.GetValue("Parameters.C2C.Detection.Repetition.Sens", detection_rep_sens, _userGuid, ApplicationID);

                changements_count = TWS_Context.CContext.Controllers.Parameters.GetValue<int>("Parameters.RUL.CptForwardChanged", changements_count, _userGuid, ApplicationID);

                detect_rep_number = TWS_Context.CContext.Controllers.Parameters.GetValue<int>("Parameters.C2C.Detection.Repetition.Number", detect_rep_number, _userGuid, ApplicationID);
                forward_timeout = TWS_Context.CContext.Controllers.Parameters.GetValue<int>("Parameters.RUL.FwdTimeDelayAna", forward_timeout, _userGuid, ApplicationID);
                // Converts seconds to milliseconds for the polling below; the default 15 becomes
                // 15000.
                forward_timeout = forward_timeout * 1000;

                forward_appel_trnsf_result_serie = TWS_Context.CContext.Controllers.Parameters.GetValue("Parameters.RUL.TransfertType", forward_appel_trnsf_result_serie, _userGuid, ApplicationID);

                TimeSpan duration = DateTime.Now - startDateTime;
                CLogger.Info("Queue:" + _device + "|" + _callerNber + "- End GetInitData, Passd Time (in second) : " + duration.TotalSeconds.ToString() + "-");

                // Classifies the caller once per run; every rule lookup, including those in the
                // circular check, reuses this type.
                if (TWS_Context.CContext.Controllers.DialingPlan.IsNumberExternal(DomainGuid, _callerNber))
                    CallerNumberType = ENumMapNumberType.NMT_EXTERNAL;
                else
                    CallerNumberType = ENumMapNumberType.NMT_INTERNAL;

                do
                {
                    // Reset on each pass so the loop condition only sees an agent result from the
                    // current rule.
                    agentFound = null;
                    currentChDateTime = DateTime.Now;
                    // ruleTriggered is assigned only when a result object comes back, so a null
                    // result leaves the previous pass's rule in place.
                    DorsaLix.CResult<DorsaLix.CRule> res_rules = TWS_Context.CContext.Controllers.Rules.FindTheRuleForRULScript(_userGuid, currentChDateTime, _callerNber, _contactNberWhoDivert, CallerNumberType, x_notToTriggedForwardGuids.ToArray());
                    if (res_rules != null)
                        ruleTriggered = res_rules.Result;

                    var totTime = DateTime.Now.Ticks;
                    CLogger.Debug("Queue:" + _device + "|" + _callerNber + "- End Searching rules, Passd Time (in second) : {0}", new TimeSpan(totTime - startTime).TotalMilliseconds);

                    if (ruleTriggered != null)
                        CLogger.Debug("Queue:" + _device + "|" + _callerNber + "- Regle appliqué: {0} ^^ {1}^^{2}", ruleTriggered.Name, _callerNber, ruleTriggered.ForwardNumber);

                    if (ruleTriggered != null)
                    {

                        CLogger.Info("Queue:" + _device + "|" + _callerNber + "| Appel signalé de {1} à destination de {2} ^^{3}", _device, _callerNber, _contactNberWhoDivert, detect_rep_number);

                        var circularStart = DateTime.Now;

                        // Circular check: if following forwards from this device leads back to it,
                        // the call is left where it is and the script ends without forwarding.
                        b_circularCalling = DectectCircularForward(_device, _callerNber, _contactNberWhoDivert);
                        TimeSpan circularDuration = DateTime.Now - circularStart;

                        CLogger.Debug("Queue:" + _device + "|" + _callerNber + "|Check circular End Detection {0}^^circular:{1} - Passd Time (in second) : " + circularDuration.TotalSeconds.ToString() + "-", _device, b_circularCalling);

                        if (b_circularCalling)
                        {
                            CLogger.Info("Queue:" + _device + "|" + _callerNber + "|Appel Renvoi Circulaire, Pas de renvoi sur poste {0}", _device);
                            CLogger.Debug("Queue:" + _device + "|" + _callerNber + "| -------- END Script -------");
                            CLogger.Debug("Queue:" + _device + "|" + _callerNber + "|");
                            CLogger.Debug("Queue:" + _device + "|" + _callerNber + "| -------- END Script -------");
                            return;
                        }
                        else
                        {
                            CLogger.Info("Queue:" + _device + "|" + _callerNber + "| Renvoi '{1}'. Dévoiement en cours: {0}", _device, ruleTriggered.ForwardType.ToString());
                            // dStart and dEnd bracket the welcome media step; for timed forwards
                            // that elapsed time is taken out of the remaining timeout.
                            var dStart = DateTime.Now;

                            // Media is played only when the rule names a media file; a rule whose
                            // number is the voicemail keyword makes the playback wait for the
                            // message to finish and then clear the call.
                            if (!string.IsNullOrWhiteSpace(ruleTriggered.ForwardMediaFileGuid))
                            {
                                var toVoiceMail = ruleTriggered.ForwardNumber.ToLower() == ETWSGlobalName.VOICEMAIL.ToString().ToLower();
                                SetOrClearMediaWelcome(ruleTriggered, toVoiceMail);
                            }

                            var dEnd = DateTime.Now;
                            switch (ruleTriggered.ForwardType)
                            {
                                // Unconditional forwards act at once without polling the call.
                                case EForwardType.FWD_IMPLICIT:
                                case EForwardType.FWD_IMMEDIATE:
                                case EForwardType.FWD_INTERNALE:
                                    found_rule = true;
                                    break;
                                // Busy, absent and other forwards wait for the timeout, then
                                // forward only if the caller is still waiting on the queue.
                                case EForwardType.FWD_BUSY:
                                case EForwardType.FWD_ABS:
                                case EForwardType.FWD_ELSE:
                                    bool b_isDisc = false;
                                    int diffTime = Convert.ToInt32((dEnd - dStart).TotalMilliseconds);

                                    // Deducts media time only when it exceeded one second and is
                                    // shorter than the timeout; media longer than the timeout
                                    // leaves nothing to wait. With 15000 ms: 4000 ms of media
                                    // gives 11000, 500 ms leaves 15000, 20000 ms gives 0.
                                    forward_timeout = diffTime > 1000 && forward_timeout > diffTime ? forward_timeout - diffTime : diffTime > forward_timeout ? 0 : forward_timeout;

                                    // Splits the wait into 3-second slices so the call state can
                                    // be checked between them. For 11000 ms: 11000 / 3000 is 3 and
                                    // the remainder 2000 adds a slice, giving 3000, 3000, 3000,
                                    // 2000; for 15000 ms it is five slices of 3000.
                                    int tick = Convert.ToInt32(forward_timeout / 3000);
                                    CLogger.Debug("Queue:" + _device + "|" + _callerNber + "| forward_timeout:{0}^^diffTime:{1}", forward_timeout, diffTime);

                                    if (forward_timeout % 3000 != 0)
                                        tick = tick + 1;

                                    // A timeout of 0 yields an empty array, so no slice runs,
                                    // found_rule stays false and nothing is forwarded.
                                    int[] tickArray = new int[tick];
                                    if (tick > 0)
                                    {
                                        for (int i = 0; i < tick - 1; i++)
                                        {
                                            tickArray[i] = 3000;
                                        }
                                        if (forward_timeout % 3000 != 0)
                                            tickArray[tick - 1] = forward_timeout % 3000;
                                        else if (forward_timeout != 0)
                                            tickArray[tick - 1] = 3000;
                                        else
                                            tickArray[tick - 1] = 0;
                                    }

                                    for (int i = 0; tickArray != null && i < tickArray.Length; i++)
                                    {
                                        CLogger.Debug("Queue:" + _device + "|" + _callerNber + "| sleep {0}", tickArray[i]);
                                        System.Threading.Thread.Sleep(tickArray[i]);

                                        CLogger.Debug("Queue:" + _device + "|" + _callerNber + "| GetListCCo {0} ccoId:{1}", _device, _id);

                                        // A null or empty list means the device has no call, which
                                        // skips to the disconnect branch below and stops waiting.
                                        ccoList = GetDeviceCCos(_device);

                                        if (ccoList != null && ccoList.Length != 0)
                                        {
                                            for (int x = 0; x < ccoList.Length; x++)
                                            {
                                                CLogger.Debug("Queue:" + _device + "|" + _callerNber + "| CCO:{0}", ccoList[x].m_ccoState);
                                                // True only on the last slice, when the whole
                                                // timeout has elapsed; earlier slices only look for
                                                // a disconnect.
                                                if ((i + 1) * 3000 >= forward_timeout)
                                                {
                                                    if (ccoList[x].m_ccoState == ECCoState.CCO_STATE_EXPERTISE || ccoList[x].m_ccoState == ECCoState.CCO_STATE_ORIGINAL)
                                                    {
                                                        if (ccoList[x].m_Connections != null && ccoList[x].m_Connections.Length != 0)
                                                        {
                                                            foreach (Telvirex.TWS.GenericClass.CGenericConnection cnn in ccoList[x].m_Connections)
                                                            {
                                                                // Our call is still waiting when a connection with
                                                                // the same id has a first user whose public number
                                                                // matches the caller number. Both sides have '*'
                                                                // trimmed before spaces, so "*123 " becomes "123",
                                                                // while " *123" keeps its star because the leading
                                                                // space blocks the first trim.
                                                                if (cnn.m_connectionId == _cnId && cnn.m_Users != null && cnn.m_Users.Length != 0
                                                                    && cnn.m_Users[0].m_publicUserNumber.Trim(new char[] { '*' }).Trim(new char[] { ' ' }) == _callerNber.Trim(new char[] { '*' }).Trim(new char[] { ' ' }))
                                                                {
                                                                    CLogger.Info("Queue:" + _device + "|" + _callerNber + "| Appel toujours en attente");
                                                                    found_rule = true;
                                                                    break;
                                                                }
                                                            }

                                                            // Leaves the loop over call objects as soon as the
                                                            // waiting call is confirmed.
                                                            if (found_rule == true)
                                                                break;
                                                        }
                                                    }
                                                }

                                                // A call object in the temp state counts as the call
                                                // having been cut, which stops the wait without
                                                // forwarding.
                                                if (ccoList[x].m_ccoState == ECCoState.CCO_STATE_TEMP)
                                                {
                                                    b_isDisc = true;
                                                    CLogger.Info("Queue:" + _device + "|" + _callerNber + "| Appel Coupé");
                                                    break;
                                                }

                                                // Any state outside queued, alerting, dialing,
                                                // initiated, ringing, connected or held on our
                                                // connection id means the call has ended; this break
                                                // leaves only the connection loop, so the remaining
                                                // call objects are still examined.
                                                if (ccoList[x].m_Connections != null && ccoList[x].m_Connections.Length != 0)
                                                {
                                                    foreach (Telvirex.TWS.GenericClass.CGenericConnection cnn in ccoList[x].m_Connections)
                                                    {
                                                        if (cnn.m_connectionId == _cnId
                                                            && cnn.m_currentState != EConnectionState.CNX_STATE_QUEUED
                                                            && cnn.m_currentState != EConnectionState.CNX_STATE_ALERTING
                                                            && cnn.m_currentState != EConnectionState.CNX_STATE_DIALING
                                                            && cnn.m_currentState != EConnectionState.CNX_STATE_INITIATED
                                                            && cnn.m_currentState != EConnectionState.CNX_STATE_RINGING
                                                            && cnn.m_currentState != EConnectionState.CNX_STATE_CONNECTED
                                                            && cnn.m_currentState != EConnectionState.CNX_STATE_HELD)
                                                        {
                                                            b_isDisc = true;
                                                            CLogger.Info("Queue:" + _device + "|" + _callerNber + "| Appel déconnecté");
                                                            break;
                                                        }
                                                    }
                                                }

                                                CLogger.Info("Queue:" + _device + "|" + _callerNber + "| CCO analysé");
                                            }
                                            // Keeps polling through the next slice unless the call
                                            // was confirmed or found ended; either outcome ends
                                            // the wait.
                                            if (!(found_rule || b_isDisc))
                                                continue;
                                            break;
                                        }

                                        // Reached only when the device returned no call objects,
                                        // because every other path through the slice ends in
                                        // continue or break.
                                        b_isDisc = true;
                                        CLogger.Info("Queue:" + _device + "|" + _callerNber + "| Aucun appel en cours");
                                        break;
                                    }
                                    break;
                                case EForwardType.FWD_AUTO_SS4:
                                case EForwardType.FWD_AUTO_SS4_2:
                                case EForwardType.FWD_AUTO_SS4_3:
                                    CLogger.Debug("Queue:" + _device + "|" + _callerNber + "| GetListCCo {0} ccoId:{1}", _device, _id);

                                    // The result has three states: null when no queue, no
                                    // authorized agents or an error, false when none are free,
                                    // true when one is.
                                    agentFound = IsAgentAvailable(_device);

                                    // Excluding the rule here lets the next pass pick another
                                    // rule; the loop only repeats for an explicit false, so a null
                                    // result still excludes the rule but ends the script.
                                    if (!agentFound.HasValue || !agentFound.Value)
                                    {
                                        x_notToTriggedForwardGuids.Add(ruleTriggered.Guid);
                                    }
                                    else
                                    {
                                        found_rule = true;
                                    }

                                    CLogger.Info("Queue:" + _device + "|" + _callerNber + "| Appel Automatique  ^^" + agentFound.ToString());
                                    break;
                            }

                            if (found_rule)
                            {
                                // A voicemail rule without media has its call cleared; every other
                                // confirmed rule, including voicemail rules with media, is
                                // diverted to the rule's forward number.
                                if (ruleTriggered.ForwardNumber.ToLower() == ETWSGlobalName.VOICEMAIL.ToString().ToLower() && string.IsNullOrWhiteSpace(ruleTriggered.ForwardMediaFileGuid))
                                    ClearCall(_cnId, _device);
                                else
                                    ForwardPhoneNumber(_cnId, _device, ruleTriggered.ForwardNumber);
                            }
                        }
                    }
                    else
                    {
                        CLogger.Debug("Queue:" + _device + "|" + _callerNber + "| No Rule Triggered");
                    }
                } while (!found_rule && (agentFound.HasValue && !agentFound.Value));
            }
            catch (Exception exIntern)
            {
                TWS_Logger.ClTraceEvt.WriteEvt("Queue:" + _device + "|" + _callerNber + "|", EventLogEntryType.Error, exIntern.Message, exIntern.Source, exIntern.StackTrace, _device);

                CLogger.Debug("Queue:" + _device + "|" + _callerNber + "|", exIntern.Message, exIntern.Source, exIntern.StackTrace, _device);
            }

            CLogger.Debug("Queue:" + _device + "|" + _callerNber + "| -------- END Script -------");
            CLogger.Debug("Queue:" + _device + "|" + _callerNber + "|");
            CLogger.Debug("Queue:" + _device + "|" + _callerNber + "| -------- END Script -------");
            CLogger.Debug("");

            return;
        }

        /// <summary>
        /// Follows the forward chain from originalDev for up to detect_rep_number hops and returns
        /// true when a hop's forward target equals originalDev. Each hop resolves the current
        /// number to an owner GUID, first as a contact in DomainGuid and then as a phone queue
        /// whose device has that number. It then finds that owner's rule for the same caller and
        /// diverting numbers and moves on to the rule's official forward number. Example with
        /// detect_rep_number 2: A forwards to B and B forwards to A, so hop one yields B and hop
        /// two yields A, returning true; A to B to C to A needs three hops and returns false.
        /// </summary>
        public bool DectectCircularForward(string originalDev, string callingDev, string callingDev2)
        {
            string callerGuid = null;
            DorsaLix.CRule RuleTriggered = null;
            string caller = callingDev;
            string callerPub = callingDev2;
            string deviceGuid = originalDev;

            // Reads currentChDateTime and CallerNumberType, so it is meant to be called from
            // StartScript after those are set.
            for (int i = 0; i < detect_rep_number; i++)
            {
                DorsaLix.CContact[] call_user = TWS_Context.CContext.Controllers.Contacts.GetByPhoneNumber(deviceGuid, DomainGuid);
                if (call_user != null && call_user.Length > 0)
                {
                    callerGuid = call_user[0].Guid;
                }

                // Falls back to a phone queue owning the device when no contact has the number; an
                // empty result ends the search.
                if (string.IsNullOrWhiteSpace(callerGuid))
                    callerGuid = TWS_Context.CContext.Database.Queryable<DorsaLix.CPhoneQueue>().Where(p => (p.Device != null) && (p.Device.Number == deviceGuid)).FirstOrDefault()?.Guid ?? "";

                if (string.IsNullOrWhiteSpace(callerGuid))
                    break;

                // Unlike the StartScript lookup, no excluded rule GUIDs are passed here.
                DorsaLix.CResult<DorsaLix.CRule> res_rules = TWS_Context.CContext.Controllers.Rules.FindTheRuleForRULScript(callerGuid, currentChDateTime, caller, callerPub, CallerNumberType);

                if (res_rules != null && res_rules.Ok)
                    RuleTriggered = res_rules.Result;
                else if (res_rules != null)
                    CLogger.Warn("Queue:" + _device + "|" + _callerNber + "|" + "Exception while do detecttion circular Subscriber: " + res_rules.ErrorMessage);

                // A hop without a rule ends the chain, so no loop is reported.
                if (RuleTriggered == null)
                    break;

                string obj = TWS_Context.CContext.Controllers.Rules.GetOfficialForwardNumber(callerGuid, RuleTriggered.ForwardPersonGuid, RuleTriggered.ForwardPerson, RuleTriggered.ForwardNumber, RuleTriggered.ForwardPhoneType, RuleTriggered.ForwardToVoiceMail);

                // The comparison is an exact string match, so a target written in a different
                // number format is not treated as circular.
                if (obj == originalDev)
                {
                    return true;
                }

                deviceGuid = obj;

                RuleTriggered = null;
            }
            return false;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Checks the contacts authorized on the queue's function GUID and returns true as soon as
        /// one has an Available presence whose busy status equals the connected state name. It
        /// returns false when contacts were searched and none matched, including an empty contact
        /// list. It returns null when there is no queue, no authorized GUID or an exception.
        /// </summary>
        private Nullable<bool> IsAgentAvailable(string p_device)
        {
            Nullable<bool> foundCalls = null;
            try
            {
                if (_phoneQueue != null)
                {
                    var authorizedGuids = (TWS_Context.CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(_phoneQueue.Guid, EGuidType.Function));
                    if (authorizedGuids != null && authorizedGuids.Length > 0)
                    {
                        foundCalls = false;
                        bool freeFound = false;
                        var res_confX = TWS_Context.CContext.Database.Queryable<DorsaLix.CContact>().Where(p => authorizedGuids.Contains(p.Guid)).ToList();
                        foreach (var uiCall in res_confX)
                        {
                            if (uiCall.Presences != null && uiCall.Presences.Any(p => p.Type == EPresenceType.Available))
                            {
                                // Only the first Available presence of each contact is examined.
                                freeFound = uiCall.Presences.FirstOrDefault(p => p.Type == EPresenceType.Available).StatusBusy == EConnectionState.CNX_STATE_CONNECTED.ToString();
                            }
                            else
                                freeFound = false;
                            if (freeFound)
                                break;
                        }
                        foundCalls = freeFound;
                    }
                }
            }
            catch (Exception exintern)
            {
                CLogger.Error(exintern);
            }
            return foundCalls;
        }

        /// <summary>
        /// Plays the rule's media file on the call and, for a voicemail target, waits for it to
        /// finish before clearing the call; returns 1 on success, -1 on an exception and -251 when
        /// a voicemail forward is refused. StartScript ignores the returned value. For a
        /// non-voicemail target the file is played in a loop, so it keeps playing while StartScript
        /// waits on the forward timeout.
        /// </summary>
        private int SetOrClearMediaWelcome(DorsaLix.CRule x_ruleTriggered, bool p_voiceMail)
        {
            DorsaLix.CContact Recorder = null;
            String MailBoxGuid = string.Empty;
            try
            {
                // Refused only for a rule that forwards to voicemail while the number is not the
                // voicemail keyword, when the owner is not among the mailbox contacts authorized
                // for the MAL application and no transfer type is configured.
                if (!p_voiceMail && x_ruleTriggered.ForwardToVoiceMail)
                {
                    List<String> mailboxes = new List<string>(TWS_Context.CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(CTwsApplicationsGuids.MAL, EGuidType.Contact));
                    if (mailboxes != null && mailboxes.Count > 0)
                        MailBoxGuid = mailboxes.Find(p => p == _userGuid);

                    if (MailBoxGuid != null && MailBoxGuid != string.Empty)
                    {
                        Recorder = TWS_Context.CContext.Database.Queryable<DorsaLix.CContact>().FirstOrDefault(p => p.Guid == MailBoxGuid);
                    }
                    if (Recorder == null && string.IsNullOrEmpty(forward_appel_trnsf_result_serie))
                    {
                        return -251;
                    }
                }

                string m_fileName = string.Empty;
                string sender_num = string.Empty;
                // When the file is missing on disk, the media record is reloaded by GUID, and the
                // old record is kept if the reload returns nothing.
                if (!string.IsNullOrEmpty(x_ruleTriggered.ForwardMediaFileGuid) && x_ruleTriggered.ForwardMediaFile != null)
                {
                    if (!System.IO.File.Exists(x_ruleTriggered.ForwardMediaFile.Path))
                        x_ruleTriggered.ForwardMediaFile = TWS_Context.CContext.Controllers.MediaFiles.GetMediaInfo(x_ruleTriggered.ForwardMediaFileGuid)?.Result ?? x_ruleTriggered.ForwardMediaFile;
                    m_fileName = x_ruleTriggered.ForwardMediaFile.Path;
                }

                // A file ending in .ul, in any case, is played as its .wav counterpart, which is
                // reused if present and otherwise produced by ConvertFile.
                if (m_fileName.ToLower().EndsWith(".ul"))
                {
                    string m_fileName_wav = m_fileName.Replace(".ul", ".wav");

                    if (!System.IO.File.Exists(m_fileName_wav))
                    {
                        m_fileName = TWS_Context.CContext.Controllers.MediaFiles.ConvertFile(m_fileName, EMediaFileType.MFT_WAV);
                    }
                    else
                    {
                        m_fileName = m_fileName_wav;
                    }
                }


                // sender_num resolves to the rule's official forward number, or to the owner's
                // outgoing number when it is the sender placeholder; here it is only logged.
                sender_num = TWS_Context.CContext.Controllers.Rules.GetOfficialForwardNumber(_userGuid, x_ruleTriggered.ForwardPersonGuid, x_ruleTriggered.ForwardPerson, x_ruleTriggered.ForwardNumber, x_ruleTriggered.ForwardPhoneType, x_ruleTriggered.ForwardToVoiceMail);

                if (sender_num == ETWSGlobalName.SENDER_NUMBER.ToString())
                {
                    sender_num = TWS_Context.CContext.Controllers.User.GetActualOutNumber(_userGuid);
                }

                CLogger.Debug("Queue:" + _device + "|" + _callerNber + "| PlayFile {0} ---- sender_num {1}", m_fileName, sender_num);

                CLogger.Debug("Queue:" + _device + "|" + _callerNber + "- add Media File: {0}", m_fileName);


                var playedFile = PlayFile(_cnId, _device, m_fileName, !p_voiceMail);


                if (playedFile < 0)
                {
                    System.Threading.Thread.Sleep(1000);
                    CLogger.Debug("Queue:" + _device + "|" + _callerNber + "| PlayFile Err:{0}", Enum.GetName(typeof(EError), playedFile));
                }

                if (p_voiceMail)
                {
                    // Treats Duration as milliseconds and waits in 1-second slices. For 2500 ms:
                    // 2500 / 1000 is 2 and the remainder 500 adds a slice, giving 1000, 1000, 500;
                    // a zero duration gives an empty array and the call is cleared at once.
                    int tick = Convert.ToInt32(x_ruleTriggered.ForwardMediaFile.Duration);
                    int nbSleep = Convert.ToInt32(tick / 1000);
                    bool endSleep = false;

                    CLogger.Debug("Queue:" + _device + "|" + _callerNber + "| Message Duration: {0}", tick);

                    if (tick % 1000 != 0)
                        nbSleep = nbSleep + 1;

                    int[] tickArray = new int[nbSleep];
                    if (nbSleep > 0)
                    {
                        for (int i = 0; i < nbSleep - 1; i++)
                        {
                            tickArray[i] = 1000;
                        }
                        if (tick % 1000 != 0)
                            tickArray[nbSleep - 1] = tick % 1000;
                        else if (tick != 0)
                            tickArray[nbSleep - 1] = 1000;
                        else
                            tickArray[nbSleep - 1] = 0;
                    }

                    for (int i = 0; tickArray != null && i < tickArray.Length; i++)
                    {
                        CLogger.Debug("Queue:" + _device + "|" + _callerNber + "| sleep {0}", tickArray[i]);
                        System.Threading.Thread.Sleep(tickArray[i]);

                        var playState = IsDeviceStillPlaying(_device);

                        CLogger.Debug("Queue:" + _device + "|" + _callerNber + "| PlayState {0} ccoId:{1}^^state:{2}", _device, _id, playState);

                        // The stop condition can only hold once the slices cover the full
                        // duration, so the wait lasts at least the message length; an idle device
                        // at that point ends it.
                        if (((i + 1) * 1000) >= tick && playState == EDeviceWorkType.DeviceIdle)
                            endSleep = true;

                        if (endSleep)
                            break;
                    }
                    // The voicemail path always ends by clearing the call after the message.
                    ClearCall(_cnId, _device);

                }

                return 1;
            }
            catch (Exception _except)
            {
                CLogger.Debug("Queue:" + _device + "|" + _callerNber + "|" + "ERREUR HP(*)", _except.Message, _except.Source, _except.StackTrace);
                return -1;
            }
        }

        /// <summary>
        /// Busy-waits without sleeping until isPlaying becomes true, then waits 10 seconds and
        /// deletes each of the three media files that is non-empty, differs from the default file
        /// and exists. A null path passes the empty check, but File.Exists returns false for null,
        /// so it is skipped. Errors are logged and not rethrown.
        /// </summary>
        private void RemoveSoundFile()
        {
            try
            {
                do
                {
                } while (!isPlaying);

                System.Threading.Thread.Sleep(10000);

                if (mediaFilePath1 != String.Empty && mediaFilePath1 != defaultMediaFilePath && System.IO.File.Exists(mediaFilePath1))
                {
                    System.IO.File.Delete(mediaFilePath1);
                }
                if (mediaFilePath2 != String.Empty && mediaFilePath2 != defaultMediaFilePath && System.IO.File.Exists(mediaFilePath2))
                {
                    System.IO.File.Delete(mediaFilePath2);
                }
                if (mediaFilePath3 != String.Empty && mediaFilePath3 != defaultMediaFilePath && System.IO.File.Exists(mediaFilePath3))
                {
                    System.IO.File.Delete(mediaFilePath3);
                }
            }
            catch (Exception ex)
            {
                CLogger.Debug("Queue:" + _device + "|" + _callerNber + "|" + "ERREUR HP(*)", EventLogEntryType.Error, ex.Message, ex.Source, ex.StackTrace);
            }
        }

        /// <summary>
        /// Copies the device's signalling and media protocols into fields; it dereferences Device,
        /// so the queue must have one.
        /// </summary>
        private void GetDriver()
        {
            if (_phoneQueue != null)
            {
                port_protocole1 = _phoneQueue.Device.Protocole;
                port_mediaProtocol0 = _phoneQueue.Device.MediaProtocole;
            }
        }

        /// <summary>
        /// Normalizes a number with the queue domain's outbound voice dialing plan; it needs
        /// _phoneQueue to be set.
        /// </summary>
        private string NormalizeNumber(string arg)
        {
            return TWS_Context.CContext.Controllers.DialingPlan.NormalizeNumber(_phoneQueue.DomainGuid, arg,  EDialingPlanRuleType.DP_TYPE_VOICE, EDialingPlanRuleDirection.DP_RULE_OUTBOUND, true);
        }

        /// <summary>
        /// Sends a play request for pFileName on the call and device; an empty file name sends
        /// nothing. The result is 0 on every path, so a failure shows only as an exception thrown
        /// to the caller.
        /// </summary>
        private int PlayFile(string cid, string accountId, string pFileName, bool loop = true)
        {
            int result = 0;
            string deviceId = accountId;
            if (!string.IsNullOrEmpty(pFileName))
            {
                PlugIn.PlayFileSendStart msg = new PlugIn.PlayFileSendStart () {
                    AccountId = deviceId,
                    cid = cid,
                    FileName = pFileName,
                    Loop = loop
                };

                CLogger.Debug(string.Format("AccountId:{0}^^Call-ID:{1}^^FName:{2}^^loop:{3}", deviceId, cid, pFileName, loop));

                PJSIPService.Instance.OnPlayFile(null, msg);
            }

            CLogger.Debug("PlayFile Finished^^DevGuid:" + deviceId + "^^Call-ID:" + cid);
            return result;
        }

        /// <summary>
        /// Diverts the queued call to forwardAgent through PJSIPService after a half-second delay;
        /// returns 0, or -1 when the request throws.
        /// </summary>
        private int ForwardPhoneNumber(string cid, string accountId, string forwardAgent)
        {
            int result = 0;

            try
            {
                PlugIn.DivertCall msg = new PlugIn.DivertCall()
                {
                    AccountId = accountId,
                    Cid = cid,
                    szTo = forwardAgent
                };

                System.Threading.Tasks.Task.Delay(500).Wait();

                PJSIPService.Instance.DivertCallFromQueue(null, msg);

                CLogger.Debug("Queue:" + _device + "|" + _callerNber + "|" + "ForwardPhoneNumber Finished", cid, accountId, forwardAgent, result);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result = -1;
            }

            return result;
        }

        /// <summary>
        /// Asks PJSIPService to clear the call on the given device; returns 0, or -1 when the
        /// request throws.
        /// </summary>
        private int ClearCall(string cid, string accountId)
        {
            int result = 0;
            try
            {
                PlugIn.ClearCall msg = new PlugIn.ClearCall()
                {
                    AccountId = accountId,
                    Cid = cid,
                };

                PJSIPService.Instance.OnClearCall(null, msg);
                CLogger.Debug("Queue:" + _device + "|" + _callerNber + "|" + "OnClearCall", cid, accountId, result);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result = -1;
            }

            return result;
        }

        /// <summary>
        /// Returns the device's current call objects, or null when the query throws; StartScript
        /// treats null the same as an empty list, as no call in progress.
        /// </summary>
        private Telvirex.TWS.GenericClass.CGenericCCo[] GetDeviceCCos(string accountId)
        {
            Telvirex.TWS.GenericClass.CGenericCCo[] ccos = null;
            try
            {
                PlugIn.GetCCo msg = new PlugIn.GetCCo()
                {
                    AccountId = accountId
                };

                ccos = PJSIPService.Instance.OnQueryCCo(null, msg);
            }
            catch (Exception exintern)
            {
                CLogger.Error(exintern);
            }

            return ccos;
        }

        /// <summary>
        /// Returns the device's play state, defaulting to DeviceIdle when the query throws, so an
        /// error counts as playback finished once the voicemail wait reaches its end.
        /// </summary>
        private EDeviceWorkType IsDeviceStillPlaying(string accountId)
        {
            EDeviceWorkType rtn = EDeviceWorkType.DeviceIdle;
            try
            {
                PlugIn.GetPlayState msg = new PlugIn.GetPlayState()
                {
                    AccountId = accountId
                };

                rtn = PJSIPService.Instance.OnQueryPlayState(null, msg);
            }
            catch (Exception exintern)
            {
                CLogger.Error(exintern);
            }

            return rtn;
        }

        /// <summary>
        /// Returns 0 whatever p_value is.
        /// </summary>
        private int DefaultResult(bool p_value)
        {
            return 0;
        }

        #endregion Private Methods
    }
}
