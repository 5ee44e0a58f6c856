/*
 * Processes each incoming telephony event (telCom) for the device. It filters the event against
 * the last device action and records it in per-CCo tables. It then rebuilds the one or two
 * connections the event carries, along with the CCo that groups them, and pushes connection, CCo,
 * queue, sound and presence events to clients. Three hashtables are shared state, created lazily
 * and pruned when a connection ends or a CCo goes idle: p_telComs and p_genericCCos are keyed by
 * CCo id, and p_genericConnections by "c1"/"c2" plus CCo id. The event type picks how connections
 * are rebuilt; after the switch, CCo and connection states decide the sends, the cleanup and a
 * final asynchronous auto answer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Telvirex.TWS.GenericClass;
using PopcV3.MODULEPOPC;
using TWS_Logger;
using RaldaNo;
using System.Linq;
using System.Threading.Tasks;

namespace Telvirex.TWS.Server.VTI
{
    public partial class Device : CGenericDevice, IDevice
    {
        /// <summary>
        /// Appelé à chaque réception d'un ENS
        /// Il permet de mettre à jour les connections gérées par le serveur VTI
        /// Un événement CallAction sera envoyé au client en fonction des cas rencontrés
        /// Un événement SupervisionConnection sera envoyé aux clients d'un device superivseur
        /// </summary>
        public void onDeviceTelCom(TelComArgument telCom, EServiceDeviceType deviceType)
        {

            // Entry trace with event type and last device action. The matching end trace at the
            // bottom runs after normal completion or a caught exception, but not after any of the
            // early returns inside the try block.
            TWS_Logger.ClTrace.WriteLine("{0} <<< Recu ENS [{1}] [Action device : {2}][0x57D]", m_Device, telCom.telComType().IntValue, m_lastDeviceAction.ToString());
            try
            {
                CGenericCCo genericCco = null;
                CGenericCCo genericFactelCco = null;
                CGenericConnection genericCnx = null;
                CGenericConnection genericCnx2 = null;

                // After a dial or mute, the first event whose status is neither progress nor
                // connected is dropped and the last action is reset to none. Only that one event
                // is skipped; the next such event is processed normally because the action is no
                // longer dial or mute.
                if ((telCom.telComStatus().IntValue != ((int)ETelComStatus.t5_Progress) && telCom.telComStatus().IntValue != ((int)ETelComStatus.t0_Connected)) &&
                    (m_lastDeviceAction == EDeviceAction.da_dial || m_lastDeviceAction == EDeviceAction.da_mute) )
                {
                    // we do not allow ENS to change connection status while dialing occurs
                    m_lastDeviceAction = EDeviceAction.da_none;
                    return;
                }

                // With telephony presence disabled, an event whose first com is a call with status
                // 5 is ignored entirely, before anything is stored or sent.
                if (CGenericDevice.TelephonyPresenceEnabled == false && telCom.Com1.IsComCall() && ((Call)telCom.Com1.ComCall).Status == 5)
                {
                    return;
                }
                // The three tables are created on first use so the lookups and adds below never
                // hit a null table.
                if (p_telComs == null)
                {
                    p_telComs = new Hashtable();
                }
                if (p_genericConnections == null)
                {
                    p_genericConnections = new Hashtable();
                }
                if (p_genericCCos == null)
                {
                    p_genericCCos = new Hashtable();
                }

                // The printable CCo reference is the key for both the telCom and CCo tables; a
                // later event for the same CCo replaces the stored one, so p_telComs always holds
                // the latest event per CCo.
                string genericCcoId = telCom.refCCO().PrintableValue;
                if (p_telComs.ContainsKey(genericCcoId) == false)
                {
                    p_telComs.Add(genericCcoId, telCom);
                } else
                {
                    p_telComs[genericCcoId] = telCom;
                }

                // Pre-offering events are passed to onPreOfferingTelCom only when pre-offering
                // auto answer is on; processing of the same event continues afterwards.
                if (telCom.telComStatus().IntValue == ((int)ETelComStatus.t8_PreOffering) && m_preOfferingAutoAnswer)
                {
                    onPreOfferingTelCom(telCom);
                }

                // Get Own the ppd key
                string ownNbr;
                // The device's own internal number is decoded into ownNbr here and later given to
                // setCalledSpeaker for both connections.
                byte[] ownPackedProprietaryData = telCom.directoryNumber().internalNumber().ByteArrayValue;

                ToolsBox.ByteToString(out ownNbr, ref ownPackedProprietaryData);
                // A moving or missrouting status makes this event the active one; the active
                // connection is looked up with "c1" followed by the integer form of the CCo
                // reference.
                if (telCom.telComStatus().IntValue == ((int)ETelComStatus.t2_Moving) || (telCom.telComStatus().IntValue == (int)ETelComStatus.t3_Missrouting))
                {
                    p_activeTelCom = telCom;
                    p_activeCCoId = genericCcoId.ToString();
                    p_genericActiveConnection = getGenericConnection(EConnectionNumber.c1.ToString() + p_activeTelCom.refCCO().IntValue.ToString());
                }
                // Only the offering event is remembered here; it is not cleared in this method.
                if (telCom.telComStatus().IntValue == ((int)ETelComStatus.t1_Offering))
                {
                    p_offeringTelCom = telCom;
                }

                if (p_genericCCos.ContainsKey(genericCcoId) == false)
                {
                    genericCco = new CGenericCCo();
                    // A new CCo gets a bridge id equal to milliseconds since midnight, in the
                    // range 0 to 86,399,999; for example 10:05:03.250 gives 36,000,000 + 300,000 +
                    // 3,000 + 250 = 36,303,250.
                    genericCco.m_conferenceBridgeId = DateTime.Now.Hour * 3600 * 1000 + DateTime.Now.Minute * 60 * 1000 + DateTime.Now.Second * 1000 + DateTime.Now.Millisecond;
                    p_genericCCos.Add(genericCcoId.ToString(), genericCco);
                }
                else
                {
                    genericCco = (CGenericCCo)p_genericCCos[genericCcoId];
                }
                // The CCo type is captured before updateCCo runs, because the consult and
                // conference branches below must act on the type as it was before this event.
                ECCoType prevCcoType = genericCco.m_ccoType;

                // mise a jour du CCo 
                updateCCo(ref telCom, ref genericCco);

                // Connection keys are the enum name plus the CCo id; for CCo id "42" they are
                // "c142" and "c242".
                string con1CCO = null;
                string con2CCO = null;
                switch (telCom.telComType().IntValue)
                {

                    // Call event: connection 1 is rebuilt only when the first com is a call, and
                    // connection 2 only when a second com exists and is a call.
                    case (int)ETelComType.t1_telCallEventReceived:
                        {
                            // on essaye de construire la connexion 1 seulement si il y a un Com1 sinon on est en preoffering
                            // Ce cas se produit si le 1er device est un IP discover
                            if (telCom.Com1.IsComCall())
                            {
                                con1CCO = EConnectionNumber.c1.ToString() + genericCcoId;
                                genericCnx = updateConnection(con1CCO,
                                    telCom.com1(),
                                    null);
                            }

                            // on essaye de construire la connexion 2 va etre faite dans le cas d'une CCo supervisé
                            if (prevCcoType == ECCoType.consult)
                            {
                                // In a consult CCo, connection 2 is fetched as stored rather than
                                // rebuilt from this event. The states, reasons and CCo fields are
                                // saved so the simplified snapshot below can be sent and then
                                // undone; moving the send after the restore would publish the real
                                // state instead.
                                con2CCO = EConnectionNumber.c2.ToString() + genericCcoId;

                                genericCnx2 = getConnection(con2CCO);

                                RaldaNo.EConnectionState prevGenericCnxState = genericCnx.m_currentState;
                                RaldaNo.EConnectionState prevGenericCnx2State = genericCnx2.m_currentState;

                                RaldaNo.EStateReason prevGenericCnxReason = genericCnx.m_currentReason;
                                RaldaNo.EStateReason prevGenericCnx2Reason = genericCnx2.m_currentReason;

                                RaldaNo.ECCoState prevCCoState = genericCco.m_ccoState;
                                RaldaNo.ECCoType prevCCOType = genericCco.m_ccoType;

                                // Avant l'envoi vers le TWS on simplifie la CCo pour le client non superviseur c'est comme si les connections étaient finies
                                genericCnx.m_currentState = EConnectionState.er_IdleCall;
                                genericCnx2.m_currentState = EConnectionState.er_IdleCall;

                                genericCnx.m_currentReason = EStateReason.zs_CONSULTATION_FINISHED;
                                genericCnx2.m_currentReason = EStateReason.zs_CONSULTATION_FINISHED;

                                // The CCo's connection view is recomputed from the overwritten
                                // idle states so the snapshot sent next is consistent.
                                updateCCoConnections(ref genericCco);

                                genericCco.m_ccoState = ECCoState.zc_Idle;
                                genericCco.m_ccoType = ECCoType.consult;

                                // m_sendOnlyOneCCo chooses between sending the whole CCo
                                // collection and only this CCo; the same choice repeats at every
                                // send point in this method.
                                if (m_sendOnlyOneCCo == false)
                                {
                                    sendGenericEvent(genericCCos);
                                } else
                                {
                                    sendOneGenericEvent(genericCco);
                                }

                                // on restore le vrais état des connections pour les clients supervisés
                                genericCnx.m_currentState = prevGenericCnxState;
                                genericCnx.m_currentReason = prevGenericCnxReason;
                                genericCnx2.m_currentState = prevGenericCnx2State;
                                genericCnx2.m_currentReason = prevGenericCnx2Reason;

                                // Unlike the state and reason, the event reason of connection 1 is
                                // not restored; it stays on telcom progress after the snapshot.
                                genericCnx.m_eventReason = EEventReason.c_On_telcom_progress;

                                // on restore le vrai état de la CCo pour les clients supervisé
                                genericCco.m_ccoState = prevCCoState;
                                genericCco.m_ccoType = prevCCOType;


                            }

                            // reconstruction de la deuxieme connection v
                            if (telCom.HasCom2() && telCom.Com2.IsComCall())
                            {
                                con2CCO = EConnectionNumber.c2.ToString() + genericCcoId;
                                // This rebuild replaces any connection 2 fetched in the consult
                                // branch above, so later steps use the state coming from this
                                // event.
                                genericCnx2 = updateConnection(con2CCO, telCom.com2(), null, false);
                            }


                            // The call action for the client is always built on connection 1 for
                            // call events.
                            updateConnectionCallAction(genericCnx, telCom);

                            // A not-delivered reason ends processing here, skipping the CCo
                            // refresh, all client sends, the table cleanup and the auto answer.
                            if (genericCnx.m_currentReason == EStateReason.zs_CALL_NOT_DELIVERED) // No more query on this status
                            {
                                return;
                            }

                            if (genericCnx.m_currentReason == EStateReason.zs_HELD_REMOTE)
                            {
                                // A held-remote reason is replaced by the reason mapped from the
                                // remote user's status; when that maps to idle call, the
                                // connection is forced to outgoing.
                                genericCnx.m_currentReason = getStateReason(((RemoteUser)((Call)telCom.com1().comCall()).remoteUser()).status());
                                if (genericCnx.m_currentReason == EStateReason.zs_IDLE_CALL)
                                {
                                    genericCnx.m_connectionDirection = EConnectionDirection.d_Out;   // this case when calling the call is still created by the by DCD
                                }                                
                            }

                            break;
                        }

                    // Call-data event: both connections are rebuilt from their coms when those are
                    // calls, unlike the t0 case, which only refreshes connections already stored.
                    case (int)ETelComType.t2_telCallDataEventReceived:
                        {
                            // on cherche a avoir la connection 1
                            if (telCom.Com1.IsComCall() == true)
                            {
                                con1CCO = EConnectionNumber.c1.ToString() + genericCcoId;
                                genericCnx = updateConnection(con1CCO, telCom.com1(), null);
                            }
                            
                            //  Seconde connection
                            if (telCom.Com2.IsComCall() == true)
                            {
                                con2CCO = EConnectionNumber.c2.ToString() + genericCcoId;
                                genericCnx2 = updateConnection(con2CCO, telCom.com2(), null);
                            }
                                                      
                            // On gere la CCO normale en consult
                            // A cause du mute
                            if (prevCcoType == ECCoType.consult)
                            {
                                // On gère de façon particulière la consultation si seule la cnx1 est connectée                                    
                                if (genericCnx.m_currentState == EConnectionState.er_Conversation && genericCnx2.m_currentState == EConnectionState.er_Conversation)
                                {
                                     
                                    // When both connections are in conversation, the CCo keeps its
                                    // consult type and no snapshot is sent.
                                    genericCco.m_ccoType = ECCoType.consult;                                    
                                } else
                                {

                                    // Otherwise the same save, simplify, send and restore sequence
                                    // as for call events is applied. Here the call actions are
                                    // also replaced by empty ones before sending and are not
                                    // restored, so the snapshot carries no call action and the
                                    // action is rebuilt below.
                                    RaldaNo.EConnectionState prevGenericCnxState = genericCnx.m_currentState;
                                    RaldaNo.EConnectionState prevGenericCnx2State = genericCnx2.m_currentState;

                                    RaldaNo.EStateReason prevGenericCnxReason = genericCnx.m_currentReason;
                                    RaldaNo.EStateReason prevGenericCnx2Reason = genericCnx2.m_currentReason;

                                    RaldaNo.ECCoState prevCCoState = genericCco.m_ccoState;
                                    RaldaNo.ECCoType prevCCOType = genericCco.m_ccoType;

                                    // Avant l'envoi vers le TWS on simplifie la CCo pour le client non superviseur c'est comme si les connections étaient finies
                                    genericCnx.m_currentState = EConnectionState.er_IdleCall;
                                    genericCnx2.m_currentState = EConnectionState.er_IdleCall;

                                    genericCnx.m_currentReason = EStateReason.zs_CONSULTATION_FINISHED;
                                    genericCnx2.m_currentReason = EStateReason.zs_CONSULTATION_FINISHED;

                                    updateCCoConnections(ref genericCco);

                                    genericCco.m_ccoState = ECCoState.zc_Idle;
                                    genericCco.m_ccoType = ECCoType.consult;

                                    // on simplifie l'état sortant a sortie des events on les recrée normalement comme ça l'enregistrement
                                    genericCnx.m_callAction = new CCallAction();
                                    genericCnx2.m_callAction = new CCallAction();

                                    if (m_sendOnlyOneCCo == false)
                                    {
                                        sendGenericEvent(genericCCos);
                                    }
                                    else
                                    {
                                        sendOneGenericEvent(genericCco);
                                    }

                                    // on restore le vrais état des connections pour les clients supervisés
                                    genericCnx.m_currentState = prevGenericCnxState;
                                    genericCnx2.m_currentState = prevGenericCnx2State;

                                    genericCnx.m_currentReason = prevGenericCnxReason;
                                    genericCnx2.m_currentReason = prevGenericCnx2Reason;

                                    // on restore le vrai état de la CCo pour les clients supervisé
                                    genericCco.m_ccoState = prevCCoState;
                                    genericCco.m_ccoType = prevCCOType;
                                }
                            }

                            // Dans le cas d'un 3pcc
                            // On met le callAction du remote dans le Local
                            // C'est la premiere connection qui detient les event à envoyer au client
                            if (genericCnx2 == null || genericCnx.m_lastState == EConnectionState.er_MustBeAnswered)
                            {
                                // Only one connection carries the call action per event:
                                // connection 1 when there is no second connection or its last
                                // state was must-be-answered, otherwise connection 2, with the
                                // other one reset to an empty action.
                                updateConnectionCallAction(genericCnx, telCom);
                                if (genericCnx2 != null) genericCnx2.m_callAction = new CCallAction(); // clean
                            }
                            else
                            {
                                updateConnectionCallAction(genericCnx2, telCom);
                                genericCnx.m_callAction = new CCallAction(); // clean
                            }
                            

                            break;
                        }

                    // Release event: connection 1 is rebuilt whenever Com1 is present, without
                    // checking that it is a call.
                    case (int)ETelComType.t3_telCallDataRelease:
                        {   
                            if (telCom.Com1 != null)
                            {
                                con1CCO = EConnectionNumber.c1.ToString() + genericCcoId;                                
                                genericCnx = updateConnection(con1CCO, telCom.com1(), null);
                            }

                            // Connection 2 is rebuilt whenever a second com exists, even if it is
                            // not a call.
                            if (telCom.HasCom2()) // v pour le cas où on a une connection isolée type clearConnection & loseOnErrorPolicy="iso"
                            {
                                con2CCO = EConnectionNumber.c2.ToString() + genericCcoId;
                                genericCnx2 = updateConnection(con2CCO, telCom.com2(), null);
                            }

                            if(prevCcoType == ECCoType.conference)
                            {

                                // For a conference CCo, both connections and the CCo are shown as
                                // idle with empty call actions, optionally saved through the name
                                // service, and sent. This happens before the releasing state below
                                // overwrites them.
                                genericCnx.m_currentState = EConnectionState.er_IdleCall;
                                if (genericCnx2 != null) genericCnx2.m_currentState = EConnectionState.er_IdleCall;

                                // on simplifie l'état sortant a sortie des events on les recrée normalement comme ça l'enregistrement
                                genericCnx.m_callAction = new CCallAction();
                                if (genericCnx2 != null) genericCnx2.m_callAction = new CCallAction();

                                updateCCoConnections(ref genericCco);

                                genericCco.m_ccoState = ECCoState.zc_Idle;

                                if(isNameServiceEnable)
                                {
                                    CGenericConnection.save(genericCnx, false, EApplication.Tws, null);
                                    if (genericCnx2 != null) CGenericConnection.save(genericCnx2, false, EApplication.Tws, null);
                                }

                                if (m_sendOnlyOneCCo == false)
                                {
                                    sendGenericEvent(genericCCos);
                                }
                                else
                                {
                                    sendOneGenericEvent(genericCco);
                                }
                            }

                            // For every release event, whatever the branch above did, the CCo ends
                            // as releasing and both connections as must-be-answered before the
                            // common refresh.
                            genericCco.m_ccoState = ECCoState.zc_Releasing;
                            genericCco.m_ccoType = ECCoType.consult;  // On modifie le ccoTyp pour la mise à jour des connections mais il sera surchargé après

                            genericCnx.m_currentState = EConnectionState.er_MustBeAnswered;
                            if (genericCnx2 != null) genericCnx2.m_currentState = EConnectionState.er_MustBeAnswered;

                            
                            // The release call action is built on connection 1 only.
                            updateConnectionCallAction(genericCnx, telCom);



                            break;
                        }

                    // Supervision events only touch connection 1: a supervision view is built and
                    // sent to web clients, then the method returns, skipping the CCo refresh and
                    // every later step. Without Com1 the event falls through to the common
                    // processing with no connection rebuilt.
                    case (int)ETelComType.t128_telSupervisionEvent:
                    case (int)ETelComType.t129_telSupervisionDataEvent:
                        {
                            if (telCom.Com1 != null)
                            {
                                con1CCO = EConnectionNumber.c1.ToString() + genericCcoId;
                                CGenericConnectionSupervision supevisionConnectionEvent = updateSupervisionConnection(con1CCO, telCom);
                                WebClientSendSupervisionEvent(ref supevisionConnectionEvent);
                                return;
                            }

                            break;
                        }

                    // Plain call-data event: connections are refreshed only if their key is
                    // already in the table, so this event type never creates a connection.
                    case (int)ETelComType.t0_telCallDataEvent:
                        {
                            if (telCom.Com1 != null)
                            {
                                con1CCO = EConnectionNumber.c1.ToString() + genericCcoId;
                                if (p_genericConnections.ContainsKey(con1CCO))
                                {
                                    genericCnx = updateConnection(con1CCO, telCom.com1(), null);
                                }
                            }
                            if (telCom.HasCom2() && telCom.Com2.IsComCall())
                            {
                                con2CCO = EConnectionNumber.c2.ToString() + genericCcoId;
                                if (p_genericConnections.ContainsKey(con2CCO))
                                {
                                    genericCnx2 = updateConnection(con2CCO, telCom.com2(), null);
                                }
                            }
                            updateConnectionCallAction(genericCnx, telCom);

                            break;
                        }

                    // Other event types rebuild no connection; the common processing still runs
                    // with only the CCo updated by updateCCo.
                    default:
                        break;

                }

                // The CCo's connection list is refreshed from whatever the branch left in the
                // connection objects, before its state is tested.
                updateCCoConnections(ref genericCco);

                // A released CCo is sent at once and processing stops. No per-connection events,
                // call-log updates, table cleanup or auto answer happen for this event.
                if (genericCco.m_ccoState == ECCoState.zc_Released)
                {
                    genericCnx.updateGenericUser();
                    // don't send CCO event to VSG, Vsg will be sent when connections are idle
                    if (m_sendOnlyOneCCo == false)
                    {
                        sendGenericEvent(genericCCos);
                    }
                    else
                    {
                        sendOneGenericEvent(genericCco);
                    }
                    return;
                }

                // store informations about auto answering: needed check them before updating the callAction
                bool autoAnswer = shouldAutoAnswer(genericCco);

                // Connection 1 takes the queue guid when one is set. setCurrentState recomputes
                // its state, and unless the result is not-wanted, speakers, users and the called
                // speaker (from ownNbr) are set before the event is sent. Stats logging runs in
                // every case.
                if (genericCnx != null)
                {
                    if (queueGuid != null)
                    {
                        genericCnx.m_queueGuid = queueGuid;
                    }

                    genericCnx.setCurrentState();

                    if (genericCnx.m_currentState != EConnectionState.er_NotWanted)
                    {

                        updateConversationSpeakers(genericCnx);

                        genericCnx.updateGenericUser();
                        genericCnx.setCalledSpeaker(m_domainGuid, genericCnx.m_connectionDirection, ownNbr);

                        if (this != null)
                        {
                            WebClientSendConnectionEvent(genericCnx);
                        }
                    }

                    // VSU (SPEAKERS)                                                
                    setSpeakerCallLogForStats(ref genericCnx);
                }

                if (genericCnx2 != null)
                {
                    if (queueGuid != null)
                    {
                        genericCnx2.m_queueGuid = queueGuid;
                    }

                    genericCnx2.setCurrentState();

                    // Connection 2 is sent only when it is wanted and has no queue guid. Since a
                    // non-null queueGuid was just copied into it, no connection 2 event reaches
                    // web clients while the device has a queue guid.
                    if (genericCnx2.m_currentState != EConnectionState.er_NotWanted && genericCnx2.m_queueGuid == null)
                    {

                        updateConversationSpeakers(genericCnx2);

                        genericCnx2.updateGenericUser();
                        genericCnx2.setCalledSpeaker(m_domainGuid, genericCnx2.m_connectionDirection, ownNbr);

                        if (this != null)
                        {
                            WebClientSendConnectionEvent(genericCnx2);
                        }
                    }

                    // VSU (SPEAKERS)                               
                    setSpeakerCallLogForStats(ref genericCnx2);
                }

                // When the action check passes and the second remote user has a non-zero status, a
                // separate CCo with id "FA_" plus the CCo id is built. It holds one connection,
                // keyed "c1FA_" plus the CCo id, that is forced to connected with speaker 0 set to
                // the second remote user's number. It is stored in the CCo table, replacing any
                // earlier one.
                if (isFactelActionOk(ref telCom, 41)) //pinfob41_PinForDialogKey
                {
                    if (((RemoteUser)((Call)telCom.Com1.ComCall).RemoteUser2).Status != 0)
                    {
                        genericFactelCco = new CGenericCCo();
                        genericFactelCco.m_ccoId = "FA_" + genericCco.m_ccoId;
                        genericFactelCco.m_ccoState = ECCoState.zc_Normal;
                        genericFactelCco.m_ccoType = ECCoType.factel;

                        CGenericConnection genericFactelCnx = new CGenericConnection();
                        string factelCnx = EConnectionNumber.c1.ToString() + genericFactelCco.m_ccoId;
                        genericFactelCnx = updateConnection(factelCnx, telCom.com1(), null);
                        genericFactelCnx.m_currentState = EConnectionState.er_Connected;
                        genericFactelCnx.setSpeaker(0, m_domainGuid, genericFactelCnx.m_connectionDirection, getRemoteUserNumber(((Call)telCom.com1().comCall()).remoteUser2()));

                        updateConversationSpeakers(genericFactelCnx);

                        genericFactelCnx.updateGenericUser();

                        // The incoming direction is set after the speaker and user were computed,
                        // so those steps used the direction that updateConnection produced.
                        genericFactelCnx.m_connectionDirection = EConnectionDirection.d_In;

                        genericFactelCco.m_Connections = new CGenericConnection[] { genericFactelCnx };
                        // An existing FA_ entry with this id is replaced.
                        p_genericCCos[genericFactelCco.m_ccoId] = genericFactelCco;
                    }
                }
                else if (p_genericCCos.ContainsKey("FA_" + genericCco.m_ccoId))
                {
                    // When the check no longer passes, an existing FA_ CCo is turned idle and its
                    // single connection's call log is closed; the entry is removed from the table
                    // near the end of this method.
                    genericFactelCco = (CGenericCCo)p_genericCCos["FA_" + genericCco.m_ccoId];

                    genericFactelCco.m_ccoState = ECCoState.zc_Idle;
                    genericFactelCco.m_ccoType = ECCoType.none;

                    CGenericConnection genericFactelCnx = genericFactelCco.m_Connections[0];
                    genericFactelCnx.m_currentState = EConnectionState.er_IdleCall;

                    updateConverssationCallLog(genericFactelCnx);
                }

                // Main send of the updated CCo state, after both connections' own events have been
                // sent.
                if (m_sendOnlyOneCCo == false)
                {
                    sendGenericEvent(genericCCos);
                } else
                {
                    sendOneGenericEvent(genericCco);
                }

                // Device event subscribers always receive the whole CCo collection, regardless of
                // m_sendOnlyOneCCo.
                if (OnDeviceEvent != null)
                {
                    OnDeviceEvent(genericCCos);
                }

                // HMI devices also get a sound event carrying the current ring tone after every
                // processed event.
                if (m_DeviceType == EServiceDeviceType.Hmi)
                {
                    CGenericSoundEvent soundEvt = new CGenericSoundEvent(m_currentRingTone);
                    sendGenericEvent(soundEvt);
                }
                // envoie d'un event si on a un serveur queue
                if (queueGuid != null)
                {
                    // The extra trace is written only for the device named "WaitingCalls"; the
                    // queue event itself is sent with connection 1 for any device with a queue
                    // guid.
                    if (m_Device == "WaitingCalls")
                    {
                        TWS_Logger.ClTrace.WriteLine("{0} <<< Sent GenericQueueEvent  [TelecomEventType:{1}]", m_Device, telCom.telComType().IntValue);
                    }
                    sendGenericQueueEvent(genericCnx);
                }
                //pas d'appel

                if (genericCnx != null)
                {
                    // An idle connection 1 closes its call log and stops being the active or a
                    // delivered connection. It leaves the connection table only when its reason is
                    // not none, so an idle connection with no reason stays stored.
                    if (genericCnx.m_currentState == EConnectionState.er_IdleCall)
                    {
                        updateConverssationCallLog(genericCnx);

                        if (p_genericActiveConnection != null && p_genericActiveConnection.m_connectionId == genericCnx.m_connectionId)
                        {
                            p_genericActiveConnection = null;
                        }

                        if (m_Delivered.Contains(genericCnx))
                        {
                            m_Delivered.Remove(genericCnx);
                        }
                        if (genericCnx.m_currentReason != EStateReason.zs_NONE)
                        {
                            p_genericConnections.Remove(genericCnx.m_connectionId);
                        }

                        // Auto-answer sources are cleared whenever connection 1 ends, so they do
                        // not carry over to the next call.
                        m_autoAnswerFrom = null;
                        m_autoAnswerFromCaller = null;

                       
                    }
                    else if (genericCnx.m_currentState == EConnectionState.er_WarningClear)
                    {
                        // A warning-clear state triggers ClearConnection only when auto-clear on
                        // disconnect is enabled; the auto-answer sources are cleared either way.
                        if (m_disconnectAutoclear == true)
                        {
                            ClearConnection(genericCnx.m_connectionId);
                        }
                        m_autoAnswerFrom = null;
                        m_autoAnswerFromCaller = null;
                    }
                    else if (genericCnx.m_currentState == EConnectionState.er_Connected &&
                        genericCnx.m_connectionDirection == EConnectionDirection.d_Out && // outgoing call
                        genericCnx.genericForwardedUser == null &&
                        genericCnx.genericLastRedirectedUser == null &&
                        genericCnx.m_Users != null && genericCnx.m_Users.Length == 1)
                    {
                        // The last called number is recorded only for a connected outgoing call
                        // with exactly one user and no forwarded or redirected user.
                        m_lastCalledNumber = genericCnx.m_Users[0].m_rawUserNumber;
                    }
                }

                if (genericCnx2 != null)
                {
                    if (genericCnx2.m_currentState == EConnectionState.er_IdleCall)
                    {
                        // Connection 2 gets the same end-of-call cleanup as connection 1, but does
                        // not reset the auto-answer sources.
                        updateConverssationCallLog(genericCnx2);

                        if (p_genericActiveConnection != null && p_genericActiveConnection.m_connectionId == genericCnx2.m_connectionId)
                        {
                            p_genericActiveConnection = null;
                        }

                        if (m_Delivered.Contains(genericCnx2))
                        {
                            m_Delivered.Remove(genericCnx2);
                        }

                        if (genericCnx2.m_currentReason != EStateReason.zs_NONE)
                        {
                            p_genericConnections.Remove(genericCnx2.m_connectionId);
                        }

                    }
                    else if (genericCnx2.m_currentState == EConnectionState.er_Connected &&
                        genericCnx2.m_connectionDirection == EConnectionDirection.d_Out && // outgoing call
                        genericCnx2.genericForwardedUser == null &&
                        genericCnx2.genericLastRedirectedUser == null &&
                        genericCnx2.m_Users != null && genericCnx2.m_Users.Length == 1)
                    {
                        m_lastCalledNumber = genericCnx2.m_Users[0].m_rawUserNumber;
                    }

                    // When connection 1 is idle but connection 2 is not, connection 2 takes over
                    // connection 1's id and table slot. For CCo "42", the entry "c242" is removed
                    // and the same object is stored again under "c142".
                    if (genericCnx != null && genericCnx.m_currentState == EConnectionState.er_IdleCall && genericCnx2.m_currentState != EConnectionState.er_IdleCall)
                    {
                        p_genericConnections.Remove(genericCnx2.m_connectionId);
                        genericCnx2.m_connectionId = genericCnx.m_connectionId;
                        p_genericConnections[genericCnx2.m_connectionId] = genericCnx2;
                    }


                }


                if (genericCnx != null)
                {
                    // Presence events carry connection 1 and the CCo state, and are sent only when
                    // telephony presence is enabled.
                    if (CGenericDevice.TelephonyPresenceEnabled)
                    {
                        TWS_Logger.ClTrace.WriteLine("{0} <<< Sending Presence event [connection state : {1}][CCO state : {2}]", m_Device, genericCnx.m_currentState, genericCco.m_ccoState);
                        sendGenericSupervisionEvent(genericCnx, genericCco.m_ccoState);
                    }
                }

                // The FA_ CCo set idle above is dropped here, after the CCo send has already
                // included its idle state.
                if (genericFactelCco != null && genericFactelCco.m_ccoState == ECCoState.zc_Idle)
                {
                    p_genericCCos.Remove("FA_" + genericCco.m_ccoId);
                }

                if (genericCco.m_ccoState == ECCoState.zc_Idle)
                {
                    // An idle CCo is removed from both the CCo and telCom tables by its own id,
                    // after clients have received its final state.
                    p_genericCCos.Remove(genericCco.m_ccoId);

                    p_telComs.Remove(genericCco.m_ccoId);

                }

                //envoi de null pour ramasse miette
                if(p_genericConnections.Count == 0)
                {
                    // Once the connection table is empty, including when this event's removals
                    // emptied it, a null connection is passed to WebClientSendConnectionEvent.
                    CGenericConnection cnx = null;
                    WebClientSendConnectionEvent(cnx);
                }

                if(autoAnswer)
                {
                    // Auto answer runs on a newly started task so this handler does not wait for
                    // it; it is started last, once tables and client events are already up to
                    // date.
                    Task task1 = new Task(() => execAutoAnswer());
                    task1.Start();
                }

            } catch (Exception exc)
            {
                // Exceptions are logged and swallowed, so the caller never sees them and later
                // events are still processed.
                writeException(exc, "Error occurs during onDeviceDCD");
            }

            // End trace with the remaining CCo and connection counts, reached only when no early
            // return happened.
            TWS_Logger.ClTrace.WriteLine("{0} <<< End processing requested ENS [ccoCount : {1}][connection : {2}]", m_Device, p_genericCCos.Count, p_genericConnections.Count);
           
        }




    }
}
