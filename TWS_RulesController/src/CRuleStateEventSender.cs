/*
 * Collects the rule changes for each application and user pair and sends them as one
 * ChangedRuleStates event once the changes stop arriving. Register creates the pending entry and
 * SetInitialRules stores the baseline rules. CompareState, AddAdminRule and RemoveAdminRule record
 * state changes, added rules and deleted rule Guids into that entry. UnRegister starts a 5-second
 * timer, each later change restarts the delay, and when the timer fires TimerSendEventsCallback
 * completes the states, sends the event if anything changed and drops the entry. Every public
 * operation on an id runs under a Mutex named after that id.
 */
using Telvirex.TWS.GenericClass;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RaldaNo;
using DorsaLix;
using TWS_Logger;

namespace TWS_RulesController
{
    /// <summary>
    /// Keeps pending rule events in memory. The static Instance returns one shared object, but the
    /// public constructor can still create separate instances, each with its own dictionary.
    /// </summary>
    public class CRuleStateEventSender
    {
        /// <summary>
        /// Keyed by the id from CRulesCache.GetID. Only Register and TimerSendEventsCallback add or
        /// remove keys, and both do so while holding a lock on this dictionary. Most other methods
        /// lock the entry object instead.
        /// </summary>
        private Dictionary<string, CGenericRuleEvent> m_dicGenericRuleEvents = null;

        private static CRuleStateEventSender sm_oInstance = null;

        /// <summary>
        /// Created on first access and reused after that.
        /// </summary>
        public static CRuleStateEventSender Instance
        {
            get
            {
                if (sm_oInstance == null)
                {
                    sm_oInstance = new CRuleStateEventSender();
                }

                return sm_oInstance;
            }
        }

        /// <summary>
        /// Starts empty; entries appear only through Register.
        /// </summary>
        public CRuleStateEventSender()
        {
            m_dicGenericRuleEvents = new Dictionary<string, CGenericRuleEvent>();
        }

        /// <summary>
        /// Makes sure a pending entry exists for the application and user pair. The key is derived
        /// with CRulesCache.GetID, so the other methods must be called with that derived id and not
        /// with the raw Guids.
        /// </summary>
        public void Register(string appGuid, string guidUser)
        {
            string sId = CRulesCache.GetID(appGuid, guidUser);

            // The named mutex serializes all operations on the same id. It is released in finally,
            // so an exception inside does not leave it held.
            using (Mutex m = CMutex.CreateOpenMutex(CConstants.m_sMutex + sId))
            {
                m.WaitOne();

                try
                {
                    lock (m_dicGenericRuleEvents)
                    {
                    // A new entry starts with only UserGuid set. Its lists and its timer stay null
                    // until later calls create them.
                    if (m_dicGenericRuleEvents.ContainsKey(sId) == false)
                    {
                        CGenericRuleEvent oGenericRuleEvent = new CGenericRuleEvent();

                        oGenericRuleEvent.UserGuid = guidUser;

                        m_dicGenericRuleEvents.Add(sId, oGenericRuleEvent);
                    }
                    else if (m_dicGenericRuleEvents[sId].TimerSendEvents != null)
                    {
                        // Registering again while a send is already scheduled only pushes that
                        // send 5 seconds later. The timer keeps running, so the entry is still
                        // sent and removed afterwards.
                        m_dicGenericRuleEvents[sId].TimerSendEvents.Change(5000, 5000);
                    }
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
                finally
                {
                    CLogger.Debug(CConstants.m_sMutexReleased + sId);
                    m.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Schedules the send instead of sending at once. The timer waits 5000 ms before its first
        /// callback, so late changes can join the same event.
        /// </summary>
        public void UnRegister(string id)
        {
            using (Mutex m = CMutex.CreateOpenMutex(CConstants.m_sMutex + id))
            {
                m.WaitOne();

                try
                {
                    // Only the first UnRegister for an entry creates the timer. Later calls find
                    // the timer already set and do nothing, and an id that was never registered is
                    // ignored.
                    if (m_dicGenericRuleEvents.ContainsKey(id) == true && m_dicGenericRuleEvents[id] != null &&
                        m_dicGenericRuleEvents[id].TimerSendEvents == null)
                    {
                        // The id is passed as the timer state so the callback knows which entry to
                        // flush. The 5000 ms period has little effect, because the first callback
                        // disposes the timer and removes the entry.
                        m_dicGenericRuleEvents[id].TimerSendEvents = new Timer(TimerSendEventsCallback, id, 5000, 5000);
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
                finally
                {
                    CLogger.Debug(CConstants.m_sMutexReleased + id);
                    m.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Builds one ChangedRuleStates event that carries the whole pending entry. It sends the
        /// event through a new CGenericSocketClient set up for the SetRuleStates server type. The
        /// user Guid fills both the second and the third argument of CGenericEvent.
        /// </summary>
        private void SendEventRuleStatesChanged(string sGuidUser, CGenericRuleEvent oGenericRuleEvent)
        {
            CGenericSocketClient oSocket = new CGenericSocketClient(EToken.SCR_TOKEN, null,
                                                                    false, true, ESocketServerType.SetRuleStates,
                                                                    null, 0);

            CGenericEvent oEvent = new CGenericEvent(EEventType.ChangedRuleStates, sGuidUser, sGuidUser,
                                                     string.Empty, oGenericRuleEvent);

            oSocket.SendGenericEvent(oEvent);

            CLogger.Info("Rules status changed events sent (UserGuid: {0})", sGuidUser);
        }

        /// <summary>
        /// System.Threading.Timer runs this on a thread-pool thread. It takes the same named mutex
        /// as the public methods, so it cannot interleave with a change to the same entry.
        /// </summary>
        private void TimerSendEventsCallback(object cookie)
        {
            string sId = string.Empty;

            if (cookie != null)
            {
                sId = (string)cookie;
            }

            using (Mutex m = CMutex.CreateOpenMutex(CConstants.m_sMutex + sId))
            {
                m.WaitOne();

                try
                {
                    if (m_dicGenericRuleEvents.ContainsKey(sId) == true && m_dicGenericRuleEvents[sId] != null)
                    {
                        lock (m_dicGenericRuleEvents[sId])
                        {
                            CGenericRuleEvent oGenericRuleEvent = m_dicGenericRuleEvents[sId];

                            // A send happens only if at least one rule was added, deleted or
                            // changed state. An entry holding only baseline rules is removed
                            // without sending anything.
                            if ((oGenericRuleEvent.RulesToAdd != null && oGenericRuleEvent.RulesToAdd.Count > 0) ||
                               (oGenericRuleEvent.RuleGuidsToDelete != null && oGenericRuleEvent.RuleGuidsToDelete.Count > 0) ||
                               (oGenericRuleEvent.RuleStates != null && oGenericRuleEvent.RuleStates.Count > 0))
                            {
                                // Created here so the baseline states below have a list to join,
                                // even when only adds or deletes were recorded.
                                if (oGenericRuleEvent.RuleStates == null)
                                {
                                    oGenericRuleEvent.RuleStates = new List<SRuleState>();
                                }

                                // Completes the event with the state of each baseline rule not
                                // already covered. Example: take a baseline of A Active, B
                                // Undefined, C Inactive and D Active, with RuleStates {A} and
                                // RuleGuidsToDelete {C}. Only D is added, because A is already
                                // reported, C is being deleted and B has no defined state.
                                foreach (CRule nRule in m_dicGenericRuleEvents[sId].InitialRules ?? new List<CRule>())
                                {
                                    bool bAdd = true;

                                    // RuleStates was made non-null above, so this check comes down
                                    // to whether the rule already has a state entry. Each later
                                    // check runs only while bAdd is still true.
                                    bAdd &= (oGenericRuleEvent.RuleStates == null ||
                                             oGenericRuleEvent.RuleStates.Count <= 0 ||
                                             oGenericRuleEvent.RuleStates.Any(r => r.RuleGuid == nRule.Guid) == false);

                                    if (bAdd == true)
                                    {
                                        bAdd &= (oGenericRuleEvent.RulesToAdd == null ||
                                                 oGenericRuleEvent.RulesToAdd.Count <= 0 ||
                                                 oGenericRuleEvent.RulesToAdd.Any(r => r.Guid == nRule.Guid) == false);

                                        if (bAdd == true)
                                        {
                                            bAdd &= (oGenericRuleEvent.RuleGuidsToDelete == null ||
                                                     oGenericRuleEvent.RuleGuidsToDelete.Count <= 0 ||
                                                     oGenericRuleEvent.RuleGuidsToDelete.Any(r => r == nRule.Guid) == false);

                                            if (bAdd == true)
                                            {
                                                // A baseline rule whose activation state is
                                                // Undefined is never reported.
                                                bAdd &= nRule.ActivationState != ERuleActivationState.Undefined;

                                                if (bAdd == true)
                                                {
                                                    oGenericRuleEvent.RuleStates.Add(new SRuleState(nRule.Guid, nRule.Name,
                                                                                                    nRule.ForwardNumber,
                                                                                                    nRule.ActivationState));
                                                }
                                            }
                                        }
                                    }
                                }

                                // The event carries the whole entry. RulesToAdd and
                                // RuleGuidsToDelete go out unchanged, alongside the completed
                                // RuleStates.
                                SendEventRuleStatesChanged(oGenericRuleEvent.UserGuid, oGenericRuleEvent);
                            }
                        }

                        // Runs whether or not anything was sent. The timer is stopped and the
                        // entry removed, so a later Register starts again with an empty entry.
                        lock (m_dicGenericRuleEvents)
                        {
                        if (m_dicGenericRuleEvents[sId].TimerSendEvents != null)
                        {
                            // Change to Infinite stops further callbacks before Dispose releases
                            // the timer.
                            m_dicGenericRuleEvents[sId].TimerSendEvents.Change(Timeout.Infinite, Timeout.Infinite);
                            m_dicGenericRuleEvents[sId].TimerSendEvents.Dispose();
                        }

                        m_dicGenericRuleEvents.Remove(sId);
                        }
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
                finally
                {
                    CLogger.Debug(CConstants.m_sMutexReleased + sId);
                    m.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Sets the baseline rule list once per entry, built from the result of CTools.CopyObject
        /// for each rule. A second call, a null list or an unknown id leaves the existing baseline
        /// as it is and only writes a log line.
        /// </summary>
        public void SetInitialRules(string id, List<CRule> initialRules)
        {
            using (Mutex m = CMutex.CreateOpenMutex(CConstants.m_sMutex + id))
            {
                m.WaitOne();

                try
                {
                    if (initialRules != null && m_dicGenericRuleEvents.ContainsKey(id) == true &&
                        m_dicGenericRuleEvents[id] != null && m_dicGenericRuleEvents[id].InitialRules == null &&
                        initialRules != null)
                    {
                        lock (m_dicGenericRuleEvents[id])
                        {
                            CLogger.Info("********************************* Population of rules initialState...");
                            m_dicGenericRuleEvents[id].InitialRules = new List<CRule>();
                            initialRules.ForEach(r =>
                            {
                                m_dicGenericRuleEvents[id].InitialRules.Add(
                                CTools.CopyObject<CRule, CRule>(r));

                                CLogger.Info("InitialRules - Guid: {0} - Name: {1} - Forward: {2} - State: {3}",
                                             r.Guid, r.Name, r.ForwardNumber, r.ActivationState);
                            });
                        }
                    }
                    else
                    {
                        CLogger.Info("########### The initial state of rules remains intact! (id: " + id + " - exist: " +
                                     (initialRules != null && m_dicGenericRuleEvents.ContainsKey(id) == true &&
                                     m_dicGenericRuleEvents[id] != null && m_dicGenericRuleEvents[id].InitialRules == null &&
                                     initialRules != null).ToString());
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
                finally
                {
                    CLogger.Debug(CConstants.m_sMutexReleased + id);
                    m.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Records a rule whose activation state differs from the last known state for that Guid.
        /// Example: with a baseline of G Active, a call with G Inactive adds (G, Inactive) to
        /// RuleStates and makes the passed rule the new baseline. A later call with G Active finds
        /// Inactive, sees a difference, and updates the same state entry to Active instead of
        /// adding a second one.
        /// </summary>
        public void CompareState(string id, CRule rule)
        {
            using (Mutex m = CMutex.CreateOpenMutex(CConstants.m_sMutex + id))
            {
                m.WaitOne();

                try
                {
                    // Nothing is recorded until SetInitialRules has run, and a rule missing from
                    // the baseline is ignored.
                    if (m_dicGenericRuleEvents.ContainsKey(id) == true && m_dicGenericRuleEvents[id] != null &&
                        m_dicGenericRuleEvents[id].InitialRules != null)
                    {
                        lock (m_dicGenericRuleEvents[id])
                        {
                            CRule oCurrentRule = m_dicGenericRuleEvents[id].InitialRules.FirstOrDefault(r =>
                                r.Guid == rule.Guid);

                            if (oCurrentRule != null)
                            {
                                CLogger.Info(id + " - Forward rule " + oCurrentRule.Guid + " actual state: " +
                                             oCurrentRule.ActivationState.ToString() + " comparing state: " +
                                             rule.ActivationState.ToString());
                            }

                            if (oCurrentRule != null && oCurrentRule.ActivationState != rule.ActivationState)
                            {
                                if (m_dicGenericRuleEvents[id].RuleStates == null)
                                {
                                    m_dicGenericRuleEvents[id].RuleStates = new List<SRuleState>();
                                }

                                // At most one state is kept per rule Guid. The first change adds
                                // it and later changes update it.
                                if (m_dicGenericRuleEvents[id].RuleStates.Any(rs => rs.RuleGuid == rule.Guid) == false)
                                {
                                    m_dicGenericRuleEvents[id].RuleStates.Add(new SRuleState(rule.Guid,
                                                                                             rule.Name,
                                                                                             rule.ForwardNumber,
                                                                                             rule.ActivationState));

                                    CLogger.Info(id + " - Added Rule State - Guid: {0} - Name: {1} - Forward: {2} - State: {3}",
                                                 rule.Guid, rule.Name, rule.ForwardNumber, rule.ActivationState);
                                }
                                else
                                {
                                    // The entry is removed, changed and added back. If SRuleState
                                    // is a value type, FirstOrDefault returns a copy, and
                                    // re-adding it is what makes the change reach the list.
                                    SRuleState oRuleState = m_dicGenericRuleEvents[id].RuleStates.FirstOrDefault(rs =>
                                        rs.RuleGuid == rule.Guid);

                                    m_dicGenericRuleEvents[id].RuleStates.Remove(oRuleState);

                                    oRuleState.Name = rule.Name;
                                    oRuleState.ForwardNunber = rule.ForwardNumber;
                                    oRuleState.ActivationState = rule.ActivationState;

                                    m_dicGenericRuleEvents[id].RuleStates.Add(oRuleState);

                                    CLogger.Info(id + " - Updated Rule State - Guid: {0} - Name: {1} - Forward: {2} - State: {3}",
                                                 rule.Guid, rule.Name, rule.ForwardNumber, rule.ActivationState);
                                }

                                // If UnRegister has already scheduled the send, each recorded
                                // change restarts the 5-second wait.
                                if (m_dicGenericRuleEvents[id].TimerSendEvents != null)
                                {
                                    m_dicGenericRuleEvents[id].TimerSendEvents.Change(5000, 5000);
                                }

                                // Replacing the baseline with the passed rule makes the next call
                                // compare against this latest state. Repeated calls with an
                                // unchanged state then record nothing new.
                                m_dicGenericRuleEvents[id].InitialRules.Remove(oCurrentRule);
                                m_dicGenericRuleEvents[id].InitialRules.Add(rule);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
                finally
                {
                    CLogger.Debug(CConstants.m_sMutexReleased + id);
                    m.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Records that a rule was added for the entry. Only Personal rules are queued in
        /// RulesToAdd. A rule whose Guid is pending deletion instead cancels that deletion, so
        /// RemoveAdminRule followed by AddAdminRule for the same Guid leaves the Guid in neither
        /// list.
        /// </summary>
        public void AddAdminRule(string id, CRule rule)
        {
            using (Mutex m = CMutex.CreateOpenMutex(CConstants.m_sMutex + id))
            {
                m.WaitOne();

                try
                {
                    if (m_dicGenericRuleEvents.ContainsKey(id) == true && m_dicGenericRuleEvents[id] != null)
                    {
                        lock (m_dicGenericRuleEvents[id])
                        {
                            if (m_dicGenericRuleEvents[id].RulesToAdd == null)
                            {
                                m_dicGenericRuleEvents[id].RulesToAdd = new List<CRule>();
                            }

                            // An earlier queued object for the same Personal rule is dropped, so
                            // the newer object is queued in its place below.
                            if (rule.RuleType == ERuleType.Personal &&
                                m_dicGenericRuleEvents[id].RulesToAdd.Any(r => r.Guid == rule.Guid) == true)
                            {
                                m_dicGenericRuleEvents[id].RulesToAdd.RemoveAt(m_dicGenericRuleEvents[id].RulesToAdd.FindIndex(r =>
                                    r.Guid == rule.Guid));
                            }

                            // Adding a rule whose deletion is pending cancels the deletion and
                            // queues nothing, for any rule type.
                            if (m_dicGenericRuleEvents[id].RuleGuidsToDelete != null && m_dicGenericRuleEvents[id].RuleGuidsToDelete.Contains(rule.Guid) == true)
                            {
                                m_dicGenericRuleEvents[id].RuleGuidsToDelete.Remove(rule.Guid);
                            }
                            else if (rule.RuleType == ERuleType.Personal &&
                                     m_dicGenericRuleEvents[id].RulesToAdd.Any(r => r.Guid == rule.Guid) == false)
                            {
                                m_dicGenericRuleEvents[id].RulesToAdd.Add(rule);
                            }

                            // Like the other change methods, this restarts the 5-second delay of a
                            // scheduled send.
                            if (m_dicGenericRuleEvents[id].TimerSendEvents != null)
                            {
                                m_dicGenericRuleEvents[id].TimerSendEvents.Change(5000, 5000);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
                finally
                {
                    CLogger.Debug(CConstants.m_sMutexReleased + id);
                    m.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Records that a rule was removed. If a Personal rule with this Guid is waiting in
        /// RulesToAdd, the add is cancelled and nothing is queued for deletion. Otherwise the Guid
        /// ends up in RuleGuidsToDelete exactly once. Example: AddAdminRule of Personal rule P
        /// followed by RemoveAdminRule of P leaves P in neither list.
        /// </summary>
        public void RemoveAdminRule(string id, CRule rule)
        {
            using (Mutex m = CMutex.CreateOpenMutex(CConstants.m_sMutex + id))
            {
                m.WaitOne();

                try
                {
                    if (m_dicGenericRuleEvents.ContainsKey(id) == true && m_dicGenericRuleEvents[id] != null)
                    {
                        lock (m_dicGenericRuleEvents[id])
                        {
                            if (m_dicGenericRuleEvents[id].RuleGuidsToDelete == null)
                            {
                                m_dicGenericRuleEvents[id].RuleGuidsToDelete = new List<string>();
                            }

                            // The Guid is taken out first and put back below only when no queued
                            // Personal add absorbs the removal. This keeps at most one copy of it
                            // in the list.
                            if (m_dicGenericRuleEvents[id].RuleGuidsToDelete.Contains(rule.Guid) == true)
                            {
                                m_dicGenericRuleEvents[id].RuleGuidsToDelete.Remove(rule.Guid);
                            }

                            // The Any check stops RemoveAt from being handed the -1 that FindIndex
                            // returns when no match exists.
                            if (rule.RuleType == ERuleType.Personal &&
                                m_dicGenericRuleEvents[id].RulesToAdd != null &&
                                m_dicGenericRuleEvents[id].RulesToAdd.Any(r => r.Guid == rule.Guid))
                            {
                                m_dicGenericRuleEvents[id].RulesToAdd.RemoveAt(m_dicGenericRuleEvents[id].RulesToAdd.FindIndex(r =>
                                    r.Guid == rule.Guid));
                            }
                            else if (m_dicGenericRuleEvents[id].RuleGuidsToDelete.Contains(rule.Guid) == false)
                            {
                                m_dicGenericRuleEvents[id].RuleGuidsToDelete.Add(rule.Guid);
                            }

                            // Pushes any scheduled send 5 seconds past this change.
                            if (m_dicGenericRuleEvents[id].TimerSendEvents != null)
                            {
                                m_dicGenericRuleEvents[id].TimerSendEvents.Change(5000, 5000);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
                finally
                {
                    CLogger.Debug(CConstants.m_sMutexReleased + id);
                    m.ReleaseMutex();
                }
            }
        }
    }
}
