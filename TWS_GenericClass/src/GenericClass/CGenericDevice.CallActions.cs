/*
 * Sets which call-control actions are offered on each connection of a call object by turning on
 * flags in that connection's CCallAction. The choice depends on the call type, the call state, and
 * each connection's current state, last state and direction. updateCallActionVTI applies one rule
 * set to a single call object and does not look at m_pbxType or at other calls.
 * updateCallActionCSTA chooses a routine by m_pbxType and passes it the whole array of call
 * objects, so a flag on one call can depend on the others through the allow* helpers. Every
 * routine creates a missing CCallAction and resets it before setting any flag, and the consult
 * routines copy the old flags first so an earlier UnHold offer can carry over.
 */
using RaldaNo;
using TWS_Context;
using TWS_Interfaces;
namespace Telvirex.TWS.GenericClass
{
    public partial class CGenericDevice : IGenericDevice
    {
        /// <summary>
        /// Sets the action flags for one call object using only that object's own state. A null
        /// call object is left unchanged, and so is a call type outside the four handled here. For
        /// a normal call only connection 0 is touched, so any later entries keep whatever flags
        /// they already had.
        /// </summary>
        private void updateCallActionVTI(CGenericCCo genericcco)
        {
            if (genericcco != null)
            {

                // A normal call has its actions decided by connection 0 alone. The array is
                // checked for null and for being empty, and entry 0 is checked for null, before it
                // is used.
                if (genericcco.m_ccoType == RaldaNo.ECCoType.C_NORMAL)
                {
                    if (genericcco.m_Connections != null && genericcco.m_Connections.Length > 0)
                    {
                        if (genericcco.m_Connections[0] != null)
                        {
                            // The action object is created if missing and reset before the switch,
                            // so each update starts from the reset object and the switch only adds
                            // flags to it.
                            if (genericcco.m_Connections[0].m_callAction == null) genericcco.m_Connections[0].m_callAction = new CCallAction();
                            genericcco.m_Connections[0].m_callAction.reset();
                            switch (genericcco.m_Connections[0].m_currentState)
                            {
                                // An initiated connection gets no flag beyond the reset, so it
                                // offers no action here.
                                case RaldaNo.EConnectionState.CO_STATE_INITIATED:
                                    {
                                        break;
                                    }
                                case RaldaNo.EConnectionState.CO_STATE_DELIVERED:
                                    {
                                        // An OUTBOUND delivered connection gets Answer. Any other
                                        // direction gets Release instead, so a delivered
                                        // connection never carries both flags.
                                        if (genericcco.m_Connections[0].m_connectionDirection == RaldaNo.EConnectionDirection.OUTBOUND)
                                        {
                                            genericcco.m_Connections[0].m_callAction.Answer = true;
                                        }
                                        else
                                        {
                                            genericcco.m_Connections[0].m_callAction.Release = true;
                                        }

                                        break;
                                    }
                                case RaldaNo.EConnectionState.CO_STATE_ESTABLISHED:
                                    {
                                        // An established connection may be held or released.
                                        // Transfer and Conference are never offered on a normal
                                        // call in this routine.
                                        genericcco.m_Connections[0].m_callAction.Hold = true;
                                        genericcco.m_Connections[0].m_callAction.Release = true;
                                        break;
                                    }
                                case RaldaNo.EConnectionState.CO_STATE_HELD:
                                    {
                                        // UnHold is offered only when the whole call object is
                                        // C_STATE_HELD. A held connection in a call object in any
                                        // other state gets Release and Hold instead.
                                        if (genericcco.m_ccoState == RaldaNo.ECCoState.C_STATE_HELD)
                                        {
                                            genericcco.m_Connections[0].m_callAction.UnHold = true;
                                        }
                                        else
                                        {
                                            genericcco.m_Connections[0].m_callAction.Release = true;
                                            genericcco.m_Connections[0].m_callAction.Hold = true;
                                        }
                                        break;
                                    }
                                // A failed connection can only be released. Any state without a
                                // case here, such as CO_STATE_IDLE, keeps only the reset flags.
                                case RaldaNo.EConnectionState.CO_STATE_FAIL:
                                    {
                                        genericcco.m_Connections[0].m_callAction.Release = true;
                                        break;
                                    }
                            }
                        }
                    }
                }
                else if (genericcco.m_ccoType == RaldaNo.ECCoType.C_CONSULT_INTERNAL)
                {
                    // An internal consult resets every non-null connection and sets no flag, so
                    // none of its legs offers an action.
                    foreach (CGenericConnection connection in genericcco.m_Connections)
                    {
                        if (connection != null)
                        {
                            if (connection.m_callAction == null) connection.m_callAction = new CCallAction();
                            connection.m_callAction.reset();
                        }
                    }
                }
                else if (genericcco.m_ccoType == RaldaNo.ECCoType.C_CONSULT_EXTERNAL)
                {
                    if (genericcco.m_Connections != null && genericcco.m_Connections.Length > 0)
                    {
                        // Both legs must be non-null before anything is set. Index 1 is read here
                        // even though only a length above zero is checked, so this branch relies
                        // on the consult having two connections.
                        if ((genericcco.m_Connections[0] != null) && (genericcco.m_Connections[1] != null))
                        {
                            if (genericcco.m_Connections[0].m_callAction == null) genericcco.m_Connections[0].m_callAction = new CCallAction();
                            if (genericcco.m_Connections[1].m_callAction == null) genericcco.m_Connections[1].m_callAction = new CCallAction();
                            genericcco.m_Connections[0].m_callAction.reset();
                            genericcco.m_Connections[1].m_callAction.reset();
                            // A held consult call offers UnHold on exactly one leg. That is
                            // connection 0 if its last state was established, and connection 1
                            // otherwise.
                            if (genericcco.m_ccoState == RaldaNo.ECCoState.C_STATE_HELD)
                            {
                                if (genericcco.m_Connections[0].m_lastState == RaldaNo.EConnectionState.CO_STATE_ESTABLISHED)
                                {
                                        genericcco.m_Connections[0].m_callAction.UnHold = true;
                                }
                                else
                                {
                                    genericcco.m_Connections[1].m_callAction.UnHold = true;
                                }
                            }
                            else
                            {
                                // When the consult call is not held, connection 0's current state
                                // picks the branch. If connection 0 is held, it may be recovered
                                // and connection 1's state sets connection 1's flags.
                                if (genericcco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.CO_STATE_HELD)
                                {
                                    genericcco.m_Connections[0].m_callAction.Recover = true;

                                    // Example: connection 0 held with connection 1 established
                                    // gives connection 0 Recover, and connection 1 gets Release,
                                    // Transfer, Hold, Swaphold and Conference. A failed connection
                                    // 1 gets only Release.
                                    if (genericcco.m_Connections[1].m_currentState == RaldaNo.EConnectionState.CO_STATE_DELIVERED)
                                    {
                                        genericcco.m_Connections[1].m_callAction.Release = true;
                                        genericcco.m_Connections[1].m_callAction.Transfer = true;
                                    }
                                    else if (genericcco.m_Connections[1].m_currentState == RaldaNo.EConnectionState.CO_STATE_ESTABLISHED)
                                    {
                                        genericcco.m_Connections[1].m_callAction.Release = true;
                                        genericcco.m_Connections[1].m_callAction.Transfer = true;
                                        genericcco.m_Connections[1].m_callAction.Hold = true;
                                        genericcco.m_Connections[1].m_callAction.Swaphold = true;
                                        genericcco.m_Connections[1].m_callAction.Conference = true;
                                    }
                                    else if (genericcco.m_Connections[1].m_currentState == RaldaNo.EConnectionState.CO_STATE_FAIL)
                                    {
                                        genericcco.m_Connections[1].m_callAction.Release = true;
                                    }
                                }
                                else // Consult available
                                {
                                    // Here connection 0 is not held, so Recover goes to connection
                                    // 1 and connection 0's state picks its own flags. A delivered
                                    // connection 0 gets Release, Transfer and Recover, while an
                                    // established one gets the same five flags as the mirrored
                                    // branch above.
                                    genericcco.m_Connections[1].m_callAction.Recover = true;

                                    if (genericcco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.CO_STATE_DELIVERED)
                                    {
                                        genericcco.m_Connections[0].m_callAction.Release = true;
                                        genericcco.m_Connections[0].m_callAction.Transfer = true;
                                        genericcco.m_Connections[0].m_callAction.Recover = true;
                                    }
                                    else if (genericcco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.CO_STATE_ESTABLISHED)
                                    {
                                        genericcco.m_Connections[0].m_callAction.Release = true;
                                        genericcco.m_Connections[0].m_callAction.Transfer = true;
                                        genericcco.m_Connections[0].m_callAction.Hold = true;
                                        genericcco.m_Connections[0].m_callAction.Swaphold = true;
                                        genericcco.m_Connections[0].m_callAction.Conference = true;
                                    }
                                    else if (genericcco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.CO_STATE_FAIL)
                                    {
                                        genericcco.m_Connections[0].m_callAction.Release = true;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (genericcco.m_ccoType == RaldaNo.ECCoType.C_CONFERENCE)
                {
                    // A conference first resets every non-null member and sets flags in a second
                    // pass. This way a flag set on one member cannot be lost to another member's
                    // reset.
                    foreach (CGenericConnection connection in genericcco.m_Connections)
                    {
                        if (connection != null)
                        {
                            if (connection.m_callAction == null) connection.m_callAction = new CCallAction();
                            connection.m_callAction.reset();
                        }
                    }

                    foreach (CGenericConnection connection in genericcco.m_Connections)
                    {
                        if (connection != null)
                        {
                            switch (connection.m_currentState)
                            {
                                // Established members may be held, released or recovered, and held
                                // members may only be unheld. Members in any other state get no
                                // flag.
                                case RaldaNo.EConnectionState.CO_STATE_ESTABLISHED:
                                    {
                                        connection.m_callAction.Hold = true;
                                        connection.m_callAction.Release = true;
                                        connection.m_callAction.Recover = true;
                                        break;
                                    }
                                case RaldaNo.EConnectionState.CO_STATE_HELD:
                                    {
                                        connection.m_callAction.UnHold = true;
                                        break;
                                    }
                            }
                        }
                    }
                }


            }
        }

        /// <summary>
        /// Runs the flag routine that matches m_pbxType for the call at index i. Each branch
        /// returns at once, so exactly one routine runs per call, and any engine type not matched
        /// goes to updateCallActionCSTAOther. The first branch passes only the call object and the
        /// array length; the others pass the array and the index so their rules can look at the
        /// other calls.
        /// </summary>
        private void updateCallActionCSTA(CGenericCCo[] genericccos, int i)
        {
            // genericccos and i must be valid on entry, since the element is read before any
            // branch runs.
            CGenericCCo genericcco = genericccos[i];
            if (m_pbxType == RaldaNo.EPbxType.ENGINE_YLK)
            {
                updateCallActionYlk(genericcco, genericccos.Length);
                return;
            }
            else if (m_pbxType == RaldaNo.EPbxType.ENGINE_MX_ONE)
            {
                updateCallActionMxOne(genericccos, i);
                return;
            }
            else if (m_pbxType == RaldaNo.EPbxType.ENGINE_CSTA_SNOM)
            {
                updateCallActionCSTASNom(genericcco, genericccos, i);
                return;
            }
            else if (m_pbxType == RaldaNo.EPbxType.ENGINE_CSTA_SA800)
            {
                updateCallActionCSTASA800(genericcco, genericccos, i);
                return;
            }
            else if (m_pbxType == RaldaNo.EPbxType.ENGINE_CSTA_SA400)
            {
                updateCallActionCSTASA400(genericcco, genericccos, i);
                return;
            }
            else if (m_pbxType == RaldaNo.EPbxType.ENGINE_CSTA_OXE)
            {
                updateCallActionCSTAOXE(genericcco, genericccos, i);
                return;
            }
            else if (m_pbxType == RaldaNo.EPbxType.ENGINE_SIEMENS_OSV)
            {
                updateCallActionCSTASIEMENS_OSV(genericcco, genericccos, i);
                return;
            }
            else if (m_pbxType == RaldaNo.EPbxType.ENGINE_CSTA_PANASONIC)
            {
                updateCallActionCSTAPanasonic(genericcco, genericccos, i);
                return;
            }
            else
            {
                updateCallActionCSTAOther(genericcco, genericccos, i);
                return;
            }

        }
        /// <summary>
        /// Flag routine for a single engine type. Unlike updateCallActionCSTAOther, it does not
        /// check for a null call object or null connections, so the caller must pass one whose
        /// connections exist, two of them for an external consult. On a normal call, Transfer,
        /// Conference and UnHold also depend on the other calls in genericccos.
        /// </summary>
        private void updateCallActionCSTAOXE(CGenericCCo genericcco, CGenericCCo[] genericccos, int i)
        {
            if (genericcco.m_ccoType == RaldaNo.ECCoType.C_NORMAL)
            {
                // A normal call is decided by connection 0 alone, after its action object is
                // created if missing and reset.
                if (genericcco.m_Connections[0].m_callAction == null) genericcco.m_Connections[0].m_callAction = new CCallAction();
                genericcco.m_Connections[0].m_callAction.reset();
                switch (genericcco.m_Connections[0].m_currentState)
                {
                    case RaldaNo.EConnectionState.CO_STATE_INITIATED:
                        {
                            break;
                        }
                    case RaldaNo.EConnectionState.CO_STATE_DELIVERED:
                        {
                            if (genericcco.m_Connections[0].m_connectionDirection == RaldaNo.EConnectionDirection.OUTBOUND)
                            {

                                genericcco.m_Connections[0].m_callAction.Answer = true;

                            }
                            else
                            {
                                genericcco.m_Connections[0].m_callAction.Release = true;
                                // A delivered connection that is not OUTBOUND gets Release. It
                                // also gets Transfer, but only if some other normal call in the
                                // array has its connection 0 held.
                                if (allowTransferForDelivered(genericccos, i))
                                {
                                    genericcco.m_Connections[0].m_callAction.Transfer = true;
                                }
                            }
                            break;
                        }
                    case RaldaNo.EConnectionState.CO_STATE_ESTABLISHED:
                        {
                            // Hold is left off while the connection's current reason is
                            // SR_STATE_HOLDREQ. Release is offered either way.
                            if (genericcco.m_Connections[0].m_currentReason != RaldaNo.EStateReason.SR_STATE_HOLDREQ)
                            {
                                genericcco.m_Connections[0].m_callAction.Hold = true;
                            }

                            genericcco.m_Connections[0].m_callAction.Release = true;

                            // Transfer and Conference are set together, only when another normal
                            // call is held or is delivered INBOUND. Example: with calls [this
                            // established, other normal held] and i = 0, this connection gets
                            // Hold, Release, Transfer and Conference.
                            if (allowTransferForEstablished(genericccos, i))
                            {
                                genericcco.m_Connections[0].m_callAction.Transfer = true;
                                genericcco.m_Connections[0].m_callAction.Conference = true;
                            }
                            break;
                        }
                    case RaldaNo.EConnectionState.CO_STATE_HELD:
                        {
                            if (genericcco.m_ccoState == RaldaNo.ECCoState.C_STATE_HELD)
                            {

                                // UnHold on a held call object is withheld while any other call in
                                // the array is a conference in C_STATE_ONCALL.
                                if (allowActionsForConference(genericccos, i))
                                {
                                    genericcco.m_Connections[0].m_callAction.UnHold = true;
                                }
                            }
                            else
                            {
                                genericcco.m_Connections[0].m_callAction.Release = true;
                                genericcco.m_Connections[0].m_callAction.Hold = true;
                            }
                            break;
                        }
                    // In this routine, idle and failed connections both get only Release.
                    case RaldaNo.EConnectionState.CO_STATE_IDLE:
                        {
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            break;
                        }
                    case RaldaNo.EConnectionState.CO_STATE_FAIL:
                        {
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            break;
                        }
                }
            } else if (genericcco.m_ccoType == RaldaNo.ECCoType.C_CONSULT_INTERNAL)
            {
                
                    // An internal consult has every connection reset and none given a flag. The
                    // entries must be non-null, because this loop does not check them.
                    foreach (CGenericConnection connection in genericcco.m_Connections)
                    {
                        if (connection.m_callAction == null) connection.m_callAction = new CCallAction();
                        connection.m_callAction.reset();
                    }
            }
            else if (genericcco.m_ccoType == RaldaNo.ECCoType.C_CONSULT_EXTERNAL)
            {
                if (genericcco.m_Connections[0].m_callAction == null) genericcco.m_Connections[0].m_callAction = new CCallAction();
                if (genericcco.m_Connections[1].m_callAction == null) genericcco.m_Connections[1].m_callAction = new CCallAction();

 
                // The flags are copied before the reset so the held cases below can keep an UnHold
                // that was set on the previous update. They use the copy when a leg's last state
                // was not established.
                CCallAction callAction0 = CopyCallAction(genericcco.m_Connections[0].m_callAction);
                CCallAction callAction1 = CopyCallAction(genericcco.m_Connections[1].m_callAction);

                genericcco.m_Connections[0].m_callAction.reset();
                genericcco.m_Connections[1].m_callAction.reset();

                //First Consult Connection
                switch (genericcco.m_Connections[0].m_currentState)
                {
                    // Each leg's switch sets flags on its own action and sometimes on the other
                    // leg's. So the second switch can add to flags that the first one set on the
                    // same object.
                    case RaldaNo.EConnectionState.CO_STATE_DELIVERED:
                        {
                            if (genericcco.m_Connections[0].m_connectionDirection == RaldaNo.EConnectionDirection.OUTBOUND)
                            {
                                genericcco.m_Connections[0].m_callAction.Answer = true;
                                break;
                            }
                            else
                            {
                                if (genericcco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.CO_STATE_HELD)
                                {
                                    genericcco.m_Connections[1].m_callAction.Transfer = true;
                                }
                                genericcco.m_Connections[0].m_callAction.Release = true;
                                break;
                            }
                        }
                    // If connection 0 is established while connection 1 is held, connection 1 may
                    // be recovered and connection 0 may be released, transferred or conferenced.
                    // With connection 1 in any other state, connection 0 gets only Hold and
                    // Release.
                    case RaldaNo.EConnectionState.CO_STATE_ESTABLISHED:
                        {
                            if (genericcco.m_Connections[1].m_currentState == RaldaNo.EConnectionState.CO_STATE_HELD)
                            {
                                genericcco.m_Connections[1].m_callAction.Recover = true;
                                genericcco.m_Connections[0].m_callAction.Release = true;
                                genericcco.m_Connections[0].m_callAction.Transfer = true;
                                genericcco.m_Connections[0].m_callAction.Conference = true;
                            }
                            else
                            {
                                genericcco.m_Connections[0].m_callAction.Hold = true;
                                genericcco.m_Connections[0].m_callAction.Release = true;
                            }

                            break;
                        }
                    case RaldaNo.EConnectionState.CO_STATE_HELD:
                        {
                            // A held connection 0 in a held consult gets UnHold in either of two
                            // cases: its last state was established, or the copied pre-reset flags
                            // already held UnHold. Otherwise it gets nothing here.
                            if (genericcco.m_ccoState == RaldaNo.ECCoState.C_STATE_HELD)
                            {
                                if (genericcco.m_Connections[0].m_lastState == RaldaNo.EConnectionState.CO_STATE_ESTABLISHED)
                                {
                                    genericcco.m_Connections[0].m_callAction.UnHold = true;
                                  
                                }
                                else
                                {
                                    if (callAction0.UnHold)
                                    {
                                        genericcco.m_Connections[0].m_callAction.UnHold = true;
                                    }
                                }

                            }
                            else
                            {
                                // If the consult call itself is not held, a held connection 0
                                // together with an established connection 1 gives connection 1
                                // Swaphold.
                                if (genericcco.m_Connections[1].m_currentState == RaldaNo.EConnectionState.CO_STATE_ESTABLISHED)
                                {
                                    genericcco.m_Connections[1].m_callAction.Swaphold = true;
                                }
                            }
                            break;
                        }
                    // A failed connection 0 can only be released. Any state without a case here,
                    // such as CO_STATE_INITIATED, leaves it with the reset flags.
                    case RaldaNo.EConnectionState.CO_STATE_FAIL:
                        {
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            break;
                        }
                }

                //Second Consult Connection
                switch (genericcco.m_Connections[1].m_currentState)
                {
                    case RaldaNo.EConnectionState.CO_STATE_DELIVERED:
                        {
                            // A delivered connection 1 that is OUTBOUND gets Answer. Otherwise it
                            // gets Release, and Transfer too when connection 0 is held.
                            if (genericcco.m_Connections[1].m_connectionDirection == RaldaNo.EConnectionDirection.OUTBOUND)
                            {
                                genericcco.m_Connections[1].m_callAction.Answer = true;
                            }
                            else
                            {
                                if (genericcco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.CO_STATE_HELD)
                                {
                                    genericcco.m_Connections[1].m_callAction.Transfer = true;
                                }
                                genericcco.m_Connections[1].m_callAction.Release = true;
                            }
                            break;
                        }
                    case RaldaNo.EConnectionState.CO_STATE_ESTABLISHED:
                        {
                            // If connection 1 is established while connection 0 is held,
                            // connection 0 gets Recover and connection 1 gets Release, Transfer
                            // and Conference. Otherwise connection 1 gets only Release and no
                            // Hold, unlike connection 0 in the first switch.
                            if (genericcco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.CO_STATE_HELD)
                            {
                                genericcco.m_Connections[0].m_callAction.Recover = true;
                                genericcco.m_Connections[1].m_callAction.Release = true;
                                genericcco.m_Connections[1].m_callAction.Transfer = true;
                                genericcco.m_Connections[1].m_callAction.Conference = true;
                            }
                            else
                            {
                                genericcco.m_Connections[1].m_callAction.Release = true;
                            }

                            break;
                        }
                    case RaldaNo.EConnectionState.CO_STATE_HELD:
                        {
                            // Same UnHold rule as for connection 0, but using connection 1's last
                            // state and its own copied flags.
                            if (genericcco.m_ccoState == RaldaNo.ECCoState.C_STATE_HELD)
                            {
                                if (genericcco.m_Connections[1].m_lastState == RaldaNo.EConnectionState.CO_STATE_ESTABLISHED)
                                {
                                    genericcco.m_Connections[1].m_callAction.UnHold = true;
                                }
                                else
                                {
                                    if (callAction1.UnHold)
                                    {
                                        genericcco.m_Connections[1].m_callAction.UnHold = true;
                                    }
                                }

                            }
                            else
                            {
                                // A held connection 1 in a consult call that is not held gives an
                                // established connection 0 Swaphold.
                                if (genericcco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.CO_STATE_ESTABLISHED)
                                {
                                    genericcco.m_Connections[0].m_callAction.Swaphold = true;
                                }
                            }
                            break;
                        }
                    case RaldaNo.EConnectionState.CO_STATE_FAIL:
                        {
                            genericcco.m_Connections[1].m_callAction.Release = true;
                            break;
                        }
                }


            }else if (genericcco.m_ccoType == RaldaNo.ECCoType.C_CONFERENCE)
            {
                // The conference members get a reset pass and then a flag pass. Idle and
                // established members get Release, held members get UnHold, and no member gets
                // Hold or Recover in this routine. The entries must be non-null, because neither
                // loop checks them.
                foreach (CGenericConnection connection in genericcco.m_Connections)
                {

                    if (connection.m_callAction == null) connection.m_callAction = new CCallAction();
                    connection.m_callAction.reset();
                }

                foreach (CGenericConnection connection in genericcco.m_Connections)
                {
                    switch (connection.m_currentState)
                    {                                               

                        case RaldaNo.EConnectionState.CO_STATE_IDLE:
                            {
                                connection.m_callAction.Release = true;
                                break;
                            }
                        case RaldaNo.EConnectionState.CO_STATE_HELD:
                            {
                                connection.m_callAction.UnHold = true;                               
                                break;
                            }
                        case RaldaNo.EConnectionState.CO_STATE_ESTABLISHED:
                            {
                                connection.m_callAction.Release = true;
                                break;
                            }
                    }
                }
            }
        }
        /// <summary>
        /// Returns a new CCallAction with the fifteen flags listed here copied from ca, so a later
        /// reset of ca leaves the copy unchanged. ca must be non-null. Any member not assigned here
        /// keeps the value that new CCallAction() gives it.
        /// </summary>
        private CCallAction CopyCallAction(CCallAction ca)
        {
            CCallAction copy = new CCallAction();
            copy.Answer = ca.Answer;
            copy.AnswerWithVideo = ca.AnswerWithVideo;
            copy.Callback = ca.Callback;
            copy.Conference = ca.Conference;
            copy.DivertCall = ca.DivertCall;
            copy.DropConference = ca.DropConference;
            copy.Hold = ca.Hold;
            copy.HoldConference = ca.HoldConference;
            copy.Recover = ca.Recover;
            copy.Release = ca.Release;
            copy.SingleStepTransfer = ca.SingleStepTransfer;
            copy.Swaphold = ca.Swaphold;
            copy.Transfer = ca.Transfer;
            copy.UnHold = ca.UnHold;
            copy.UnholdConference = ca.UnholdConference;
            return copy;
        }

        /// <summary>
        /// Default flag routine for every engine type that updateCallActionCSTA does not send
        /// elsewhere. It also compares m_pbxType against a few engine types to drop Hold or Recover
        /// in some cases. The call object, its connection array and, in the consult case, each leg
        /// are checked for null before use, and normal calls consult the other calls through the
        /// allow* helpers.
        /// </summary>
        private void updateCallActionCSTAOther(CGenericCCo genericcco, CGenericCCo[] genericccos, int i)
        {
            if (genericcco != null)
            {

                if (genericcco.m_ccoType == RaldaNo.ECCoType.C_NORMAL)
                {
                    if (genericcco.m_Connections != null && genericcco.m_Connections.Length > 0)
                    {
                        if (genericcco.m_Connections[0] != null)
                        {
                            if (genericcco.m_Connections[0].m_callAction == null) genericcco.m_Connections[0].m_callAction = new CCallAction();
                            genericcco.m_Connections[0].m_callAction.reset();
                            switch (genericcco.m_Connections[0].m_currentState)
                            {
                                case RaldaNo.EConnectionState.CO_STATE_INITIATED:
                                    {
                                        break;
                                    }
                                case RaldaNo.EConnectionState.CO_STATE_DELIVERED:
                                    {
                                        if (genericcco.m_Connections[0].m_connectionDirection == RaldaNo.EConnectionDirection.OUTBOUND)
                                        {
                                            // An OUTBOUND delivered call gets Answer only when no
                                            // other call is a conference in C_STATE_ONCALL.
                                            // Otherwise it gets no flag at all.
                                            if (allowActionsForConference(genericccos, i))
                                            {
                                                genericcco.m_Connections[0].m_callAction.Answer = true;
                                            }
                                        }
                                        else
                                        {
                                            // Any other direction gets Release, and Transfer as
                                            // well when another normal call has its connection 0
                                            // held.
                                            genericcco.m_Connections[0].m_callAction.Release = true;
                                            if (allowTransferForDelivered(genericccos, i))
                                            {
                                                genericcco.m_Connections[0].m_callAction.Transfer = true;
                                            }

                                        }

                                        break;
                                    }
                                case RaldaNo.EConnectionState.CO_STATE_ESTABLISHED:
                                    {

                                        // Same rule as the other routine: Hold is set unless the
                                        // reason is SR_STATE_HOLDREQ, and Release is always set.
                                        // Transfer and Conference are added only when another
                                        // normal call is held or delivered INBOUND.
                                        if (genericcco.m_Connections[0].m_currentReason != RaldaNo.EStateReason.SR_STATE_HOLDREQ)
                                        {
                                            genericcco.m_Connections[0].m_callAction.Hold = true;
                                        }

                                        genericcco.m_Connections[0].m_callAction.Release = true;

                                        if (allowTransferForEstablished(genericccos, i))
                                        {
                                            genericcco.m_Connections[0].m_callAction.Transfer = true;
                                            genericcco.m_Connections[0].m_callAction.Conference = true;
                                        }

                                        break;
                                    }
                                case RaldaNo.EConnectionState.CO_STATE_HELD:
                                    {
                                        // UnHold on a held call object is again blocked while
                                        // another call is a conference in C_STATE_ONCALL. A held
                                        // connection in a call object that is not held gets
                                        // Release and Hold.
                                        if (genericcco.m_ccoState == RaldaNo.ECCoState.C_STATE_HELD)
                                        {
                                            if (allowActionsForConference(genericccos, i))
                                            {
                                                genericcco.m_Connections[0].m_callAction.UnHold = true;
                                            }
                                        }
                                        else
                                        {
                                            genericcco.m_Connections[0].m_callAction.Release = true;
                                            genericcco.m_Connections[0].m_callAction.Hold = true;
                                        }
                                        break;
                                    }
                                // Failed and idle connections get only Release.
                                case RaldaNo.EConnectionState.CO_STATE_FAIL:
                                    {
                                        genericcco.m_Connections[0].m_callAction.Release = true;
                                        break;
                                    }
                                case RaldaNo.EConnectionState.CO_STATE_IDLE:
                                    {
                                        genericcco.m_Connections[0].m_callAction.Release = true;
                                        break;
                                    }
                            }
                        }
                    }
                }
                else if (genericcco.m_ccoType == RaldaNo.ECCoType.C_CONSULT_INTERNAL)
                {

                    // An internal consult resets each connection and sets no flag. The array is
                    // checked, but its entries are not.
                    if (genericcco.m_Connections != null && genericcco.m_Connections.Length > 0)
                    {
                        foreach (CGenericConnection connection in genericcco.m_Connections)
                        {
                            if (connection.m_callAction == null) connection.m_callAction = new CCallAction();
                            connection.m_callAction.reset();

                        }
                    }
                }
                else if (genericcco.m_ccoType == RaldaNo.ECCoType.C_CONSULT_EXTERNAL)
                {
                    if (genericcco.m_Connections != null && genericcco.m_Connections.Length > 0)
                    {
                        // The copies stay null for a null leg, and each one is taken before its
                        // reset so the held cases below can see whether UnHold was offered last
                        // time. Index 1 is read after only a length above zero is checked.
                        CCallAction callAction0 = null;
                        CCallAction callAction1 = null;
                        if ((genericcco.m_Connections[0] != null) && (genericcco.m_Connections[0].m_callAction == null)) genericcco.m_Connections[0].m_callAction = new CCallAction();
                        if ((genericcco.m_Connections[1] != null) && (genericcco.m_Connections[1].m_callAction == null)) genericcco.m_Connections[1].m_callAction = new CCallAction();


                        if (genericcco.m_Connections[0] != null)
                        {
                            callAction0 = CopyCallAction(genericcco.m_Connections[0].m_callAction);
                            genericcco.m_Connections[0].m_callAction.reset();
                        }

                        if (genericcco.m_Connections[1] != null)
                        {
                            callAction1 = CopyCallAction(genericcco.m_Connections[1].m_callAction);
                            genericcco.m_Connections[1].m_callAction.reset();
                        }




                        //First Consult Connection
                        if (genericcco.m_Connections[0] != null)
                        {
                            switch (genericcco.m_Connections[0].m_currentState)
                            {
                                case RaldaNo.EConnectionState.CO_STATE_INITIATED:
                                    {
                                        break;
                                    }
                                case RaldaNo.EConnectionState.CO_STATE_DELIVERED:
                                    {
                                        if (genericcco.m_Connections[0].m_connectionDirection == RaldaNo.EConnectionDirection.OUTBOUND)
                                        {
                                            genericcco.m_Connections[0].m_callAction.Answer = true;
                                            break;
                                        }
                                        else
                                        {
                                            genericcco.m_Connections[0].m_callAction.Release = true;
                                            break;
                                        }
                                    }
                                case RaldaNo.EConnectionState.CO_STATE_ESTABLISHED:
                                    {
                                        // If connection 0 is established while connection 1 is
                                        // held, connection 0 always gets Release, Transfer and
                                        // Conference. It also gets Hold unless m_pbxType is one of
                                        // the two engine types named in the condition; in all
                                        // other cases it gets only Hold and Release.
                                        if (genericcco.m_Connections[1] != null && genericcco.m_Connections[1].m_currentState == RaldaNo.EConnectionState.CO_STATE_HELD)
                                        {
                                            if (m_pbxType != RaldaNo.EPbxType.ENGINE_SA800 && m_pbxType != RaldaNo.EPbxType.ESP_SA) genericcco.m_Connections[0].m_callAction.Hold = true;

                                            genericcco.m_Connections[0].m_callAction.Release = true;
                                            genericcco.m_Connections[0].m_callAction.Transfer = true;
                                            genericcco.m_Connections[0].m_callAction.Conference = true;
                                        }
                                        else
                                        {
                                            genericcco.m_Connections[0].m_callAction.Hold = true;
                                            genericcco.m_Connections[0].m_callAction.Release = true;
                                        }

                                        break;
                                    }
                                case RaldaNo.EConnectionState.CO_STATE_HELD:
                                    {
                                        // With connection 0 held, connection 1's state decides the
                                        // flags. Delivered gives connection 0 Recover, and
                                        // connection 1 gets Transfer when its first user entry is
                                        // non-null. Established gives only Recover on connection
                                        // 0, and held leads to the UnHold rules below.
                                        if (genericcco.m_Connections[1] != null && genericcco.m_Connections[1].m_currentState == RaldaNo.EConnectionState.CO_STATE_DELIVERED)
                                        {
                                            genericcco.m_Connections[0].m_callAction.Recover = true;
                                            if (genericcco.m_Connections[1].m_Users[0] != null)
                                                genericcco.m_Connections[1].m_callAction.Transfer = true;

                                        }
                                        else if (genericcco.m_Connections[1] != null && genericcco.m_Connections[1].m_currentState == RaldaNo.EConnectionState.CO_STATE_ESTABLISHED)
                                        {
                                            genericcco.m_Connections[0].m_callAction.Recover = true;
                                        }
                                        else if (genericcco.m_Connections[1] != null && genericcco.m_Connections[1].m_currentState == RaldaNo.EConnectionState.CO_STATE_HELD)
                                        {
                                            // Both legs held: if connection 0's last state was
                                            // established, only connection 0 gets UnHold from this
                                            // block. Otherwise each leg gets UnHold if its last
                                            // state was established or its copied flags held
                                            // UnHold. Example: connection 0 last delivered with a
                                            // copied UnHold, and connection 1 last established,
                                            // gives both legs UnHold.
                                            if (genericcco.m_Connections[0].m_lastState == RaldaNo.EConnectionState.CO_STATE_ESTABLISHED)
                                            {
                                                genericcco.m_Connections[0].m_callAction.UnHold = true;
                                            }
                                            else
                                            {
                                                if (callAction0.UnHold)
                                                {
                                                    genericcco.m_Connections[0].m_callAction.UnHold = true;
                                                }
                                                if (genericcco.m_Connections[1].m_lastState == RaldaNo.EConnectionState.CO_STATE_ESTABLISHED)
                                                {
                                                    genericcco.m_Connections[1].m_callAction.UnHold = true;
                                                }
                                                else
                                                {
                                                    if (callAction1.UnHold)
                                                    {
                                                        genericcco.m_Connections[1].m_callAction.UnHold = true;
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    }
                                // A failed connection 0 gets only Release. An initiated one keeps
                                // the reset flags.
                                case RaldaNo.EConnectionState.CO_STATE_FAIL:
                                    {
                                        genericcco.m_Connections[0].m_callAction.Release = true;
                                        break;
                                    }
                            }
                        }

                        //Second Consult Connection
                        if (genericcco.m_Connections[1] != null)
                        {
                            switch (genericcco.m_Connections[1].m_currentState)
                            {
                                case RaldaNo.EConnectionState.CO_STATE_INITIATED:
                                    {
                                        break;
                                    }
                                case RaldaNo.EConnectionState.CO_STATE_DELIVERED:
                                    {
                                        if (genericcco.m_Connections[1].m_connectionDirection == RaldaNo.EConnectionDirection.OUTBOUND)
                                        {
                                            genericcco.m_Connections[1].m_callAction.Answer = true;
                                            break;
                                        }
                                        else
                                        {
                                            genericcco.m_Connections[1].m_callAction.Release = true;
                                            break;
                                        }
                                    }
                                case RaldaNo.EConnectionState.CO_STATE_ESTABLISHED:
                                    {
                                        // Mirror of the first leg: connection 1 established with
                                        // connection 0 held gets Release, Transfer and Conference,
                                        // plus Hold unless the engine is one of the two named.
                                        // Otherwise it gets Hold and Release.
                                        if (genericcco.m_Connections[0] != null && genericcco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.CO_STATE_HELD)
                                        {
                                            if (m_pbxType != RaldaNo.EPbxType.ENGINE_SA800 && m_pbxType != RaldaNo.EPbxType.ESP_SA) genericcco.m_Connections[1].m_callAction.Hold = true;
                                            genericcco.m_Connections[1].m_callAction.Release = true;
                                            genericcco.m_Connections[1].m_callAction.Transfer = true;
                                            genericcco.m_Connections[1].m_callAction.Conference = true;
                                        }
                                        else
                                        {
                                            genericcco.m_Connections[1].m_callAction.Hold = true;
                                            genericcco.m_Connections[1].m_callAction.Release = true;
                                        }

                                        break;
                                    }
                                case RaldaNo.EConnectionState.CO_STATE_HELD:
                                    {
                                        // A held connection 1 gets UnHold when connection 0 is
                                        // established. It also gets UnHold when connection 0 is
                                        // also held and connection 1's last state was established.
                                        // A null connection 0 leaves it with no flag from this
                                        // case.
                                        if (genericcco.m_Connections[0] != null)
                                        {
                                            if (genericcco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.CO_STATE_ESTABLISHED)
                                            {
                                                genericcco.m_Connections[1].m_callAction.UnHold = true;
                                                break;
                                            }
                                            else if (genericcco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.CO_STATE_HELD)
                                            {
                                                if (genericcco.m_Connections[1].m_lastState == RaldaNo.EConnectionState.CO_STATE_ESTABLISHED)
                                                {
                                                    genericcco.m_Connections[1].m_callAction.UnHold = true;
                                                }
                                            }

                                        }

                                        break;
                                    }
                                // A failed connection 1 gets only Release. Delivered OUTBOUND
                                // gives Answer and any other direction gives Release.
                                case RaldaNo.EConnectionState.CO_STATE_FAIL:
                                    {
                                        genericcco.m_Connections[1].m_callAction.Release = true;
                                        break;
                                    }
                            }

                        }
                    }
                }

                else if (genericcco.m_ccoType == RaldaNo.ECCoType.C_CONFERENCE)
                {

                    // Conference flags are set in three passes over the members: first reset, then
                    // flags for established and idle members, then UnHold for held members. The
                    // entries must be non-null, because none of the loops checks them.
                    if (genericcco.m_Connections != null && genericcco.m_Connections.Length > 0)
                    {

                        foreach (CGenericConnection connection in genericcco.m_Connections)
                        {

                            if (connection.m_callAction == null) connection.m_callAction = new CCallAction();
                            connection.m_callAction.reset();
                        }

                        foreach (CGenericConnection connection in genericcco.m_Connections)
                        {
                            switch (connection.m_currentState)
                            {

                                case RaldaNo.EConnectionState.CO_STATE_ESTABLISHED:
                                    {
                                        // Established members always get Release. Hold is dropped
                                        // for the two engine types in the first condition, and
                                        // Recover for those two plus one more in the second.
                                        if (m_pbxType != RaldaNo.EPbxType.ENGINE_SA800 && m_pbxType != RaldaNo.EPbxType.ENGINE_SA400) connection.m_callAction.Hold = true;
                                        connection.m_callAction.Release = true;
                                        if (m_pbxType != RaldaNo.EPbxType.ENGINE_CSTA_SNOM && m_pbxType != RaldaNo.EPbxType.ENGINE_SA800 && m_pbxType != RaldaNo.EPbxType.ENGINE_SA400)
                                            connection.m_callAction.Recover = true;
                                        break;
                                    }
                                // Idle members get only Release.
                                case RaldaNo.EConnectionState.CO_STATE_IDLE:
                                    {
                                        connection.m_callAction.Release = true;
                                        break;
                                    }
                            }
                        }

                        foreach (CGenericConnection connection in genericcco.m_Connections)
                        {
                            switch (connection.m_currentState)
                            {

                                // Held members get only UnHold. Members in states not listed in
                                // either pass keep only the reset flags.
                                case RaldaNo.EConnectionState.CO_STATE_HELD:
                                    {
                                        connection.m_callAction.UnHold = true;
                                        break;
                                    }
                            }
                        }
                    }
                }
            }
        }
       
            /// <summary>
            /// Returns true when at least one call other than index n is a normal call whose
            /// connection 0 is held, or is delivered with INBOUND direction. The loop does not stop
            /// at the first match. With no other normal call, including an array of length one, the
            /// result is false. Every other normal call must have a non-null connection 0, because
            /// it is read without a check. Example: [this, normal delivered INBOUND] with n = 0
            /// gives true, while [this, normal established] gives false.
            /// </summary>
            private bool allowTransferForEstablished(CGenericCCo[] genericccos, int n)
        {
            bool allowed = false;
            for (int i = 0; i < genericccos.Length; i++)
            {
                if (i != n && genericccos[i].m_ccoType == RaldaNo.ECCoType.C_NORMAL)
                {
                    if (genericccos[i].m_Connections[0].m_currentState == RaldaNo.EConnectionState.CO_STATE_HELD
                        || (genericccos[i].m_Connections[0].m_currentState == RaldaNo.EConnectionState.CO_STATE_DELIVERED
                        && genericccos[i].m_Connections[0].m_connectionDirection == RaldaNo.EConnectionDirection.INBOUND))
                    {
                        allowed = true;
                    }
                }
            }
            return allowed;
        }
        /// <summary>
        /// Narrower than allowTransferForEstablished: only another normal call whose connection 0
        /// is held counts. So a call elsewhere that is delivered INBOUND still gives false. Calls
        /// of other types are skipped, and an array with no other normal call returns false.
        /// </summary>
        private bool allowTransferForDelivered(CGenericCCo[] genericccos, int n)
        {
            bool allowed = false;
            for (int i = 0; i < genericccos.Length; i++)
            {
                if (i != n && genericccos[i].m_ccoType == RaldaNo.ECCoType.C_NORMAL)
                {
                    if (genericccos[i].m_Connections[0].m_currentState == RaldaNo.EConnectionState.CO_STATE_HELD)
                    {
                        allowed = true;
                    }
                }
            }
            return allowed;
        }
        /// <summary>
        /// Starts at true and returns false if any call other than index n is a C_CONFERENCE in
        /// C_STATE_ONCALL. Example: [this held, conference on call] with n = 0 gives false, and it
        /// gives true if that conference is in any other state. An array that holds only call n
        /// returns true.
        /// </summary>
        private bool allowActionsForConference(CGenericCCo[] genericccos, int n)
        {
            bool allowed = true;
            for (int i = 0; i < genericccos.Length; i++)
            {
                if (i != n && genericccos[i].m_ccoType == RaldaNo.ECCoType.C_CONFERENCE && genericccos[i].m_ccoState == RaldaNo.ECCoState.C_STATE_ONCALL)
                {
                    allowed = false;
                }
            }
            return allowed;
        }
    }
}
