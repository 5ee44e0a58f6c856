/*
 * Works out which call-control operations (answer, release, hold, unhold, recover, swaphold,
 * transfer, conference) each connection of a call object currently offers, by setting boolean
 * flags on that connection's CCallAction. Four variants share one shape: they branch on the call
 * object's m_ccoType (call, multiple, consult, conference), then on each connection's
 * m_currentState, and sometimes on the other connection's state or on m_pbxType. Every branch
 * first makes sure each connection it touches has a CCallAction and resets it, so flags from an
 * earlier pass never survive a state change. Only the call branch looks beyond the single object:
 * it passes the whole genericccos array and index i to allowTransferForDelivered and
 * allowTransferForEstablished. Only the last variant catches exceptions, and it logs them instead
 * of letting them propagate.
 */
using System;
using System.Text;
using System.Data;
using System.Diagnostics;
using Telvirex.TWS.GenericClass;
using RaldaNo;
using DorsaLix;
using TWS_Interfaces;
using TWS_Context;

namespace Telvirex.TWS.GenericClass
{
    public partial class CGenericDevice : IGenericDevice
    {
        #region update_callactions

        /// <summary>
        /// Recomputes the flags on genericcco's connections. genericccos and i are used only in the
        /// call branch, where the two allowTransfer helpers judge this object against the others.
        /// If m_ccoType matches none of the four handled types, no connection is touched and any
        /// earlier flags stay as they were.
        /// </summary>
        private void updateCallActionCSTASNom(CGenericCCo genericcco, CGenericCCo[] genericccos, int i)
        {
            // A plain call reads and writes only m_Connections[0], so it needs a non-null
            // connection at index 0.
            if (genericcco.m_ccoType == RaldaNo.ECCoType.call)
            {
                if (genericcco.m_Connections[0].m_callAction == null)
                    genericcco.m_Connections[0].m_callAction = new CCallAction();
                // The reset clears every flag before the switch sets the ones that apply now.
                // Without it, a call that went from alerting (Answer) to established would still
                // offer Answer. Idle and any unlisted state leave all flags false.
                genericcco.m_Connections[0].m_callAction.reset();
                switch (genericcco.m_Connections[0].m_currentState)
                {
                    case RaldaNo.EConnectionState.idle:
                        break;
                    case RaldaNo.EConnectionState.alerting:
                        // An inbound ringing connection offers only Answer. An outbound one that
                        // is still ringing offers Release, and also Transfer when
                        // allowTransferForDelivered approves it from the other call objects.
                        if (genericcco.m_Connections[0].m_connectionDirection == RaldaNo.EConnectionDirection.inbound)
                            genericcco.m_Connections[0].m_callAction.Answer = true;
                        else
                        {
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            if (allowTransferForDelivered(genericccos, i))
                                genericcco.m_Connections[0].m_callAction.Transfer = true;
                        }
                        break;
                    case RaldaNo.EConnectionState.established:
                        // An established call always offers Hold and Release. Transfer and
                        // Conference are added together, and only when allowTransferForEstablished
                        // returns true for this object's position i.
                        genericcco.m_Connections[0].m_callAction.Hold = true;
                        genericcco.m_Connections[0].m_callAction.Release = true;
                        if (allowTransferForEstablished(genericccos, i))
                        {
                            genericcco.m_Connections[0].m_callAction.Transfer = true;
                            genericcco.m_Connections[0].m_callAction.Conference = true;
                        }
                        break;
                    case RaldaNo.EConnectionState.held:
                        // A held connection offers UnHold alone when the call object as a whole is
                        // still in the established state. In any other call-object state it offers
                        // Release and Hold instead.
                        if (genericcco.m_ccoState == RaldaNo.ECCoState.established)
                            genericcco.m_Connections[0].m_callAction.UnHold = true;
                        else
                        {
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            genericcco.m_Connections[0].m_callAction.Hold = true;
                        }
                        break;
                    case RaldaNo.EConnectionState.disconnected:
                        genericcco.m_Connections[0].m_callAction.Release = true;
                        break;
                    default:
                        break;
                }

            }
            else if (genericcco.m_ccoType == RaldaNo.ECCoType.multiple)
            {
                // For a multiple call object every connection gets a cleared action and no flag is
                // set, so nothing is offered on any of them.
                foreach (CGenericConnection connections in genericcco.m_Connections)
                {
                    if (connections.m_callAction == null)
                        connections.m_callAction = new CCallAction();
                    connections.m_callAction.reset();
                }
            }
            else if (genericcco.m_ccoType == RaldaNo.ECCoType.consult)
            {
                // Consult needs connections at indexes 0 and 1. Both actions are created and reset
                // before either switch runs, because each switch reads the other connection's
                // state but writes only its own connection's flags.
                if (genericcco.m_Connections[0].m_callAction == null)
                    genericcco.m_Connections[0].m_callAction = new CCallAction();
                if (genericcco.m_Connections[1].m_callAction == null)
                    genericcco.m_Connections[1].m_callAction = new CCallAction();
                genericcco.m_Connections[0].m_callAction.reset();
                genericcco.m_Connections[1].m_callAction.reset();
                switch (genericcco.m_Connections[0].m_currentState)
                {
                    case RaldaNo.EConnectionState.idle:
                        break;
                    case RaldaNo.EConnectionState.alerting:
                        if (genericcco.m_Connections[0].m_connectionDirection == RaldaNo.EConnectionDirection.inbound)
                            genericcco.m_Connections[0].m_callAction.Answer = true;
                        else
                            genericcco.m_Connections[0].m_callAction.Release = true;
                        break;
                    case RaldaNo.EConnectionState.established:
                        // Connection 0 is active while connection 1 waits on hold, so Transfer and
                        // Conference are offered between the two. Worked example: with m_pbxType
                        // asterisk, connection 0 gets Release, Transfer and Conference but no
                        // Hold; with any type other than nt or asterisk it also gets Hold.
                        if (genericcco.m_Connections[1].m_currentState == RaldaNo.EConnectionState.held)
                        {
                            if (m_pbxType != RaldaNo.EPbxType.nt && m_pbxType != RaldaNo.EPbxType.asterisk)
                                genericcco.m_Connections[0].m_callAction.Hold = true;
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            genericcco.m_Connections[0].m_callAction.Transfer = true;
                            genericcco.m_Connections[0].m_callAction.Conference = true;
                        }
                        else
                        {
                            // When the other leg is not held, the active leg offers only Hold and
                            // Release, with no Transfer or Conference.
                            genericcco.m_Connections[0].m_callAction.Hold = true;
                            genericcco.m_Connections[0].m_callAction.Release = true;
                        }
                        break;
                    case RaldaNo.EConnectionState.held:
                        // Connection 0 is held while connection 1 still rings, so connection 0
                        // offers Recover. Transfer is added only when connection 1's first user
                        // entry is non-null, which needs m_Users to have at least one element.
                        if (genericcco.m_Connections[1].m_currentState == RaldaNo.EConnectionState.alerting)
                        {
                            genericcco.m_Connections[0].m_callAction.Recover = true;
                            if (genericcco.m_Connections[1].m_Users[0] != null)
                                genericcco.m_Connections[0].m_callAction.Transfer = true;
                        }
                        else if (genericcco.m_Connections[1].m_currentState == RaldaNo.EConnectionState.established)
                            genericcco.m_Connections[0].m_callAction.UnHold = true;
                        else if (genericcco.m_Connections[1].m_currentState == RaldaNo.EConnectionState.held && genericcco.m_Connections[0].m_lastState == RaldaNo.EConnectionState.established)
                            genericcco.m_Connections[0].m_callAction.UnHold = true;
                        break;
                    case RaldaNo.EConnectionState.disconnected:
                        genericcco.m_Connections[0].m_callAction.Release = true;
                        break;
                    default:
                        break;

                }

                // Mirrors the connection 0 switch for connection 1. There is no alerting-peer
                // branch in the held case, so a held connection 1 whose peer rings gets no flag.
                switch (genericcco.m_Connections[1].m_currentState)
                {
                    case RaldaNo.EConnectionState.idle:
                        break;
                    case RaldaNo.EConnectionState.alerting:
                        if (genericcco.m_Connections[1].m_connectionDirection == RaldaNo.EConnectionDirection.inbound)
                            genericcco.m_Connections[1].m_callAction.Answer = true;
                        else
                            genericcco.m_Connections[1].m_callAction.Release = true;
                        break;
                    case RaldaNo.EConnectionState.established:
                        // The same pbx gating as for connection 0 applies: nt and asterisk lose
                        // Hold but keep Release, Transfer and Conference when the peer is held.
                        if (genericcco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.held)
                        {
                            if (m_pbxType != RaldaNo.EPbxType.nt && m_pbxType != RaldaNo.EPbxType.asterisk)
                                genericcco.m_Connections[1].m_callAction.Hold = true;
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
                    case RaldaNo.EConnectionState.held:
                        // Connection 1 gets UnHold when the peer is established, or when both are
                        // held and connection 1 was last established.
                        if (genericcco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.established)
                            genericcco.m_Connections[1].m_callAction.UnHold = true;
                        else if (genericcco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.held && genericcco.m_Connections[1].m_lastState == RaldaNo.EConnectionState.established)
                            genericcco.m_Connections[1].m_callAction.UnHold = true;
                        break;
                    case RaldaNo.EConnectionState.disconnected:
                        genericcco.m_Connections[1].m_callAction.Release = true;
                        break;
                    default:
                        break;

                }
            }
            else if (genericcco.m_ccoType == RaldaNo.ECCoType.conference)
            {
                // The first loop gives every conference member a cleared action. The second loop
                // then sets flags by state, so members in states other than established or held
                // end with all flags false.
                foreach (CGenericConnection connections in genericcco.m_Connections)
                {
                    if (connections.m_callAction == null)
                        connections.m_callAction = new CCallAction();
                    connections.m_callAction.reset();
                }
                foreach (CGenericConnection connections in genericcco.m_Connections)
                {
                    switch (connections.m_currentState)
                    {
                        case RaldaNo.EConnectionState.established:
                            // Pbx type gates two flags on an established member. With nt there is
                            // neither Hold nor Recover. With triway there is Hold but no Recover.
                            // With any other type there are both. Release is always set.
                            if (m_pbxType != RaldaNo.EPbxType.nt)
                                connections.m_callAction.Hold = true;
                            connections.m_callAction.Release = true;
                            if (m_pbxType != RaldaNo.EPbxType.triway && m_pbxType != RaldaNo.EPbxType.nt)
                                connections.m_callAction.Recover = true;
                            break;
                        case RaldaNo.EConnectionState.held:
                            // A held conference member offers only UnHold, whatever the pbx type.
                            connections.m_callAction.UnHold = true;
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Same call and multiple handling as updateCallActionCSTASNom. It differs in the consult
        /// and conference branches: swaphold instead of unhold, Recover instead of Hold on an
        /// active leg, and no m_pbxType checks anywhere.
        /// </summary>
        private void updateCallActionCSTASA400(CGenericCCo genericcco, CGenericCCo[] genericccos, int i)
        {
            if (genericcco.m_ccoType == RaldaNo.ECCoType.call)
            {
                if (genericcco.m_Connections[0].m_callAction == null)
                    genericcco.m_Connections[0].m_callAction = new CCallAction();
                // Cleared for the same reason as in the other variants, so stale flags from the
                // previous state cannot remain.
                genericcco.m_Connections[0].m_callAction.reset();
                switch (genericcco.m_Connections[0].m_currentState)
                {
                    case RaldaNo.EConnectionState.idle:
                        break;
                    case RaldaNo.EConnectionState.alerting:
                        if (genericcco.m_Connections[0].m_connectionDirection == RaldaNo.EConnectionDirection.inbound)
                            genericcco.m_Connections[0].m_callAction.Answer = true;
                        else
                        {
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            if (allowTransferForDelivered(genericccos, i))
                                genericcco.m_Connections[0].m_callAction.Transfer = true;
                        }
                        break;
                    case RaldaNo.EConnectionState.established:
                        genericcco.m_Connections[0].m_callAction.Hold = true;
                        genericcco.m_Connections[0].m_callAction.Release = true;
                        if (allowTransferForEstablished(genericccos, i))
                        {
                            genericcco.m_Connections[0].m_callAction.Transfer = true;
                            genericcco.m_Connections[0].m_callAction.Conference = true;
                        }
                        break;
                    case RaldaNo.EConnectionState.held:
                        if (genericcco.m_ccoState == RaldaNo.ECCoState.established)
                            genericcco.m_Connections[0].m_callAction.UnHold = true;
                        else
                        {
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            genericcco.m_Connections[0].m_callAction.Hold = true;
                        }
                        break;
                    case RaldaNo.EConnectionState.disconnected:
                        genericcco.m_Connections[0].m_callAction.Release = true;
                        break;
                    default:
                        break;
                }

            }
            else if (genericcco.m_ccoType == RaldaNo.ECCoType.multiple)
            {
                foreach (CGenericConnection connections in genericcco.m_Connections)
                {
                    if (connections.m_callAction == null)
                        connections.m_callAction = new CCallAction();
                    connections.m_callAction.reset();
                }
            }
            else if (genericcco.m_ccoType == RaldaNo.ECCoType.consult)
            {
                // Consult again requires two connections, and both are prepared before the
                // switches because each switch reads its peer's state.
                if (genericcco.m_Connections[0].m_callAction == null)
                    genericcco.m_Connections[0].m_callAction = new CCallAction();
                if (genericcco.m_Connections[1].m_callAction == null)
                    genericcco.m_Connections[1].m_callAction = new CCallAction();
                genericcco.m_Connections[0].m_callAction.reset();
                genericcco.m_Connections[1].m_callAction.reset();
                switch (genericcco.m_Connections[0].m_currentState)
                {
                    case RaldaNo.EConnectionState.idle:
                        break;
                    case RaldaNo.EConnectionState.alerting:
                        if (genericcco.m_Connections[0].m_connectionDirection == RaldaNo.EConnectionDirection.inbound)
                            genericcco.m_Connections[0].m_callAction.Answer = true;
                        else
                            genericcco.m_Connections[0].m_callAction.Release = true;
                        break;
                    case RaldaNo.EConnectionState.established:
                        if (genericcco.m_Connections[1].m_currentState == RaldaNo.EConnectionState.held)
                        {
                            // Connection 0 active with connection 1 held: it offers Recover,
                            // Release, Transfer and Conference, and no Hold, regardless of pbx
                            // type.
                            genericcco.m_Connections[0].m_callAction.Recover = true;
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            genericcco.m_Connections[0].m_callAction.Transfer = true;
                            genericcco.m_Connections[0].m_callAction.Conference = true;
                        }
                        else
                        {
                            // Connection 0 active with connection 1 not held gets Hold and Release
                            // only.
                            genericcco.m_Connections[0].m_callAction.Hold = true;
                            genericcco.m_Connections[0].m_callAction.Release = true;
                        }
                        break;
                    case RaldaNo.EConnectionState.held:
                        // A held connection 0 offers only Swaphold, and only while connection 1 is
                        // established. Held against a ringing or held peer gives no flag. Worked
                        // example: connection 0 held and connection 1 established gives connection
                        // 0 Swaphold, and connection 1 Release, Transfer and Conference from the
                        // second switch.
                        if (genericcco.m_Connections[1].m_currentState == RaldaNo.EConnectionState.established)
                            genericcco.m_Connections[0].m_callAction.Swaphold = true;
                        break;
                    case RaldaNo.EConnectionState.disconnected:
                        genericcco.m_Connections[0].m_callAction.Release = true;
                        break;
                    default:
                        break;

                }

                switch (genericcco.m_Connections[1].m_currentState)
                {
                    case RaldaNo.EConnectionState.idle:
                        break;
                    case RaldaNo.EConnectionState.alerting:
                        if (genericcco.m_Connections[1].m_connectionDirection == RaldaNo.EConnectionDirection.inbound)
                            genericcco.m_Connections[1].m_callAction.Answer = true;
                        else
                            genericcco.m_Connections[1].m_callAction.Release = true;
                        break;
                    case RaldaNo.EConnectionState.established:
                        // Connection 1 active with connection 0 held offers Release, Transfer and
                        // Conference, but not Recover, unlike the connection 0 case.
                        if (genericcco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.held)
                        {
                            genericcco.m_Connections[1].m_callAction.Release = true;
                            genericcco.m_Connections[1].m_callAction.Transfer = true;
                            genericcco.m_Connections[1].m_callAction.Conference = true;

                        }
                        else
                        {
                            // When connection 0 is not held, an active connection 1 offers Recover
                            // and Release, while an active connection 0 in the same situation gets
                            // Hold and Release.
                            genericcco.m_Connections[1].m_callAction.Recover = true;
                            genericcco.m_Connections[1].m_callAction.Release = true;
                        }
                        break;
                    case RaldaNo.EConnectionState.held:
                        // Swaphold goes on connection 1 only when connection 0 is established,
                        // matching the rule for connection 0.
                        if (genericcco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.established)
                            genericcco.m_Connections[1].m_callAction.Swaphold = true;
                        break;
                    case RaldaNo.EConnectionState.disconnected:
                        genericcco.m_Connections[1].m_callAction.Release = true;
                        break;
                    default:
                        break;

                }
            }
            else if (genericcco.m_ccoType == RaldaNo.ECCoType.conference)
            {
                foreach (CGenericConnection connections in genericcco.m_Connections)
                {
                    if (connections.m_callAction == null)
                        connections.m_callAction = new CCallAction();
                    connections.m_callAction.reset();
                }
                // Conference members here only offer Release when established and UnHold when
                // held, with no Hold, Recover or pbx-type gating.
                foreach (CGenericConnection connections in genericcco.m_Connections)
                {
                    switch (connections.m_currentState)
                    {
                        case RaldaNo.EConnectionState.established:
                            connections.m_callAction.Release = true;
                            break;
                        case RaldaNo.EConnectionState.held:
                            connections.m_callAction.UnHold = true;
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Call and multiple branches match the other variants. The consult branch follows
        /// updateCallActionCSTASNom, including the nt and asterisk Hold exception and the lastState
        /// tie-break. The conference branch follows updateCallActionCSTASA400.
        /// </summary>
        private void updateCallActionCSTASA800(CGenericCCo genericcco, CGenericCCo[] genericccos, int i)
        {
            if (genericcco.m_ccoType == RaldaNo.ECCoType.call)
            {
                if (genericcco.m_Connections[0].m_callAction == null)
                    genericcco.m_Connections[0].m_callAction = new CCallAction();
                // Reset before the switch so that only flags for the current state are set.
                genericcco.m_Connections[0].m_callAction.reset();
                switch (genericcco.m_Connections[0].m_currentState)
                {
                    case RaldaNo.EConnectionState.idle:
                        break;
                    case RaldaNo.EConnectionState.alerting:
                        if (genericcco.m_Connections[0].m_connectionDirection == RaldaNo.EConnectionDirection.inbound)
                            genericcco.m_Connections[0].m_callAction.Answer = true;
                        else
                        {
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            if (allowTransferForDelivered(genericccos, i))
                                genericcco.m_Connections[0].m_callAction.Transfer = true;
                        }
                        break;
                    case RaldaNo.EConnectionState.established:
                        genericcco.m_Connections[0].m_callAction.Hold = true;
                        genericcco.m_Connections[0].m_callAction.Release = true;
                        if (allowTransferForEstablished(genericccos, i))
                        {
                            genericcco.m_Connections[0].m_callAction.Transfer = true;
                            genericcco.m_Connections[0].m_callAction.Conference = true;
                        }
                        break;
                    case RaldaNo.EConnectionState.held:
                        if (genericcco.m_ccoState == RaldaNo.ECCoState.established)
                            genericcco.m_Connections[0].m_callAction.UnHold = true;
                        else
                        {
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            genericcco.m_Connections[0].m_callAction.Hold = true;
                        }
                        break;
                    case RaldaNo.EConnectionState.disconnected:
                        genericcco.m_Connections[0].m_callAction.Release = true;
                        break;
                    default:
                        break;
                }

            }
            else if (genericcco.m_ccoType == RaldaNo.ECCoType.multiple)
            {
                foreach (CGenericConnection connections in genericcco.m_Connections)
                {
                    if (connections.m_callAction == null)
                        connections.m_callAction = new CCallAction();
                    connections.m_callAction.reset();
                }
            }
            else if (genericcco.m_ccoType == RaldaNo.ECCoType.consult)
            {
                // Consult requires connections at indexes 0 and 1, both prepared before either
                // switch.
                if (genericcco.m_Connections[0].m_callAction == null)
                    genericcco.m_Connections[0].m_callAction = new CCallAction();
                if (genericcco.m_Connections[1].m_callAction == null)
                    genericcco.m_Connections[1].m_callAction = new CCallAction();
                genericcco.m_Connections[0].m_callAction.reset();
                genericcco.m_Connections[1].m_callAction.reset();
                switch (genericcco.m_Connections[0].m_currentState)
                {
                    case RaldaNo.EConnectionState.idle:
                        break;
                    case RaldaNo.EConnectionState.alerting:
                        if (genericcco.m_Connections[0].m_connectionDirection == RaldaNo.EConnectionDirection.inbound)
                            genericcco.m_Connections[0].m_callAction.Answer = true;
                        else
                            genericcco.m_Connections[0].m_callAction.Release = true;
                        break;
                    case RaldaNo.EConnectionState.established:
                        if (genericcco.m_Connections[1].m_currentState == RaldaNo.EConnectionState.held)
                        {
                            // An active leg against a held peer loses Hold only when m_pbxType is
                            // nt or asterisk. Release, Transfer and Conference are always offered.
                            if (m_pbxType != RaldaNo.EPbxType.nt && m_pbxType != RaldaNo.EPbxType.asterisk)
                                genericcco.m_Connections[0].m_callAction.Hold = true;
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
                    case RaldaNo.EConnectionState.held:
                        if (genericcco.m_Connections[1].m_currentState == RaldaNo.EConnectionState.alerting)
                        {
                            genericcco.m_Connections[0].m_callAction.Recover = true;
                            // Transfer while connection 1 rings depends on connection 1 having a
                            // non-null first user, so m_Users must hold at least one entry.
                            if (genericcco.m_Connections[1].m_Users[0] != null)
                                genericcco.m_Connections[0].m_callAction.Transfer = true;
                        }
                        else if (genericcco.m_Connections[1].m_currentState == RaldaNo.EConnectionState.established)
                            genericcco.m_Connections[0].m_callAction.UnHold = true;
                        else if (genericcco.m_Connections[1].m_currentState == RaldaNo.EConnectionState.held && genericcco.m_Connections[0].m_lastState == RaldaNo.EConnectionState.established)
                            genericcco.m_Connections[0].m_callAction.UnHold = true;
                        break;
                    case RaldaNo.EConnectionState.disconnected:
                        genericcco.m_Connections[0].m_callAction.Release = true;
                        break;
                    default:
                        break;

                }

                switch (genericcco.m_Connections[1].m_currentState)
                {
                    case RaldaNo.EConnectionState.idle:
                        break;
                    case RaldaNo.EConnectionState.alerting:
                        if (genericcco.m_Connections[1].m_connectionDirection == RaldaNo.EConnectionDirection.inbound)
                            genericcco.m_Connections[1].m_callAction.Answer = true;
                        else
                            genericcco.m_Connections[1].m_callAction.Release = true;
                        break;
                    case RaldaNo.EConnectionState.established:
                        if (genericcco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.held)
                        {
                            // The same nt and asterisk exception applies to connection 1 when
                            // connection 0 is held.
                            if (m_pbxType != RaldaNo.EPbxType.nt && m_pbxType != RaldaNo.EPbxType.asterisk)
                                genericcco.m_Connections[1].m_callAction.Hold = true;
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
                    case RaldaNo.EConnectionState.held:
                        // Connection 1 gets UnHold when the peer is established, or when both are
                        // held and connection 1 was last established.
                        if (genericcco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.established)
                            genericcco.m_Connections[1].m_callAction.UnHold = true;
                        else if (genericcco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.held && genericcco.m_Connections[1].m_lastState == RaldaNo.EConnectionState.established)
                            genericcco.m_Connections[1].m_callAction.UnHold = true;
                        break;
                    case RaldaNo.EConnectionState.disconnected:
                        genericcco.m_Connections[1].m_callAction.Release = true;
                        break;
                    default:
                        break;

                }
            }
            else if (genericcco.m_ccoType == RaldaNo.ECCoType.conference)
            {
                foreach (CGenericConnection connections in genericcco.m_Connections)
                {
                    if (connections.m_callAction == null)
                        connections.m_callAction = new CCallAction();
                    connections.m_callAction.reset();
                }
                // Conference: established members offer Release, held members UnHold, and other
                // states get nothing.
                foreach (CGenericConnection connections in genericcco.m_Connections)
                {
                    switch (connections.m_currentState)
                    {
                        case RaldaNo.EConnectionState.established:
                            connections.m_callAction.Release = true;
                            break;
                        case RaldaNo.EConnectionState.held:
                            connections.m_callAction.UnHold = true;
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Follows the same type dispatch inside a try block, and adds handling for the offering
        /// state. The consult rules differ: an active leg offers Release, Transfer, Swaphold and
        /// Recover regardless of its peer, and a held leg offers nothing. Any exception is logged
        /// and swallowed, so the flags already written stay as they are.
        /// </summary>
        private void updateCallActionCSTASIEMENS_OSV(CGenericCCo genericcco, CGenericCCo[] genericccos, int i)
        {
            try
            {
                if (genericcco.m_ccoType == RaldaNo.ECCoType.call)
                {
                    if (genericcco.m_Connections[0].m_callAction == null)
                        genericcco.m_Connections[0].m_callAction = new CCallAction();
                    // Cleared first so that each state below starts from no flags.
                    genericcco.m_Connections[0].m_callAction.reset();
                    switch (genericcco.m_Connections[0].m_currentState)
                    {
                        case RaldaNo.EConnectionState.idle:
                            break;
                        case RaldaNo.EConnectionState.alerting:
                            // Inbound alerting offers Answer. Outbound alerting offers Release.
                            if (genericcco.m_Connections[0].m_connectionDirection == RaldaNo.EConnectionDirection.inbound)
                                genericcco.m_Connections[0].m_callAction.Answer = true;
                            else
                            {
                                genericcco.m_Connections[0].m_callAction.Release = true;
                                allowTransferForDelivered(genericccos, i);
                            }
                            break;
                        case RaldaNo.EConnectionState.established:
                            genericcco.m_Connections[0].m_callAction.Hold = true;
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            // Established always offers Hold and Release. Transfer and Conference
                            // are added only when allowTransferForEstablished approves for index
                            // i.
                            if (allowTransferForEstablished(genericccos, i))
                            {
                                genericcco.m_Connections[0].m_callAction.Transfer = true;
                                genericcco.m_Connections[0].m_callAction.Conference = true;
                            }
                            break;
                        case RaldaNo.EConnectionState.held:
                            // Held offers UnHold while the call object is established, otherwise
                            // Release and Hold.
                            if (genericcco.m_ccoState == RaldaNo.ECCoState.established)
                                genericcco.m_Connections[0].m_callAction.UnHold = true;
                            else
                            {
                                genericcco.m_Connections[0].m_callAction.Release = true;
                                genericcco.m_Connections[0].m_callAction.Hold = true;
                            }
                            break;
                        case RaldaNo.EConnectionState.disconnected:
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            break;
                        // Offering is handled only in this variant. It offers Release, while the
                        // other variants send offering to the default case and leave every flag
                        // false.
                        case RaldaNo.EConnectionState.offering:
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            break;
                        default:
                            break;
                    }

                }
                else if (genericcco.m_ccoType == RaldaNo.ECCoType.multiple)
                {
                    // A multiple call object only gets cleared actions, so none of its connections
                    // offers anything.
                    foreach (CGenericConnection connections in genericcco.m_Connections)
                    {
                        if (connections.m_callAction == null)
                            connections.m_callAction = new CCallAction();
                        connections.m_callAction.reset();
                    }
                }
                else if (genericcco.m_ccoType == RaldaNo.ECCoType.consult)
                {
                    // If connection 1 does not exist, the access below throws after connection 0's
                    // action has been created but before it is reset, so connection 0 keeps its
                    // previous flags once the catch logs the error.
                    if (genericcco.m_Connections[0].m_callAction == null)
                        genericcco.m_Connections[0].m_callAction = new CCallAction();
                    if (genericcco.m_Connections[1].m_callAction == null)
                        genericcco.m_Connections[1].m_callAction = new CCallAction();
                    genericcco.m_Connections[0].m_callAction.reset();
                    genericcco.m_Connections[1].m_callAction.reset();
                    switch (genericcco.m_Connections[0].m_currentState)
                    {
                        case RaldaNo.EConnectionState.idle:
                            break;
                        case RaldaNo.EConnectionState.alerting:
                            // An outbound ringing consult leg offers Release, Transfer and
                            // Recover. An inbound one offers only Answer.
                            if (genericcco.m_Connections[0].m_connectionDirection == RaldaNo.EConnectionDirection.inbound)
                                genericcco.m_Connections[0].m_callAction.Answer = true;
                            else
                            {
                                genericcco.m_Connections[0].m_callAction.Release = true;
                                genericcco.m_Connections[0].m_callAction.Transfer = true;
                                genericcco.m_Connections[0].m_callAction.Recover = true;
                            }
                            break;
                        case RaldaNo.EConnectionState.established:
                            // An active consult leg offers Release, Transfer, Swaphold and Recover
                            // whatever its peer is doing. Conference is added only when the peer
                            // is held. Worked example: connection 0 established and connection 1
                            // held gives connection 0 all five flags, and connection 1 none,
                            // because held sets nothing here.
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            genericcco.m_Connections[0].m_callAction.Transfer = true;
                            genericcco.m_Connections[0].m_callAction.Swaphold = true;
                            genericcco.m_Connections[0].m_callAction.Recover = true;
                            if (genericcco.m_Connections[1].m_currentState == RaldaNo.EConnectionState.held)
                                genericcco.m_Connections[0].m_callAction.Conference = true;
                            break;
                        // A held consult leg offers no operation. Actions on the pair are driven
                        // from the active leg's flags.
                        case RaldaNo.EConnectionState.held:
                            break;
                        case RaldaNo.EConnectionState.disconnected:
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            break;
                        default:
                            break;

                    }

                    // Same rules for connection 1, with Conference depending on connection 0 being
                    // held.
                    switch (genericcco.m_Connections[1].m_currentState)
                    {
                        case RaldaNo.EConnectionState.idle:
                            break;
                        case RaldaNo.EConnectionState.alerting:
                            if (genericcco.m_Connections[1].m_connectionDirection == RaldaNo.EConnectionDirection.inbound)
                                genericcco.m_Connections[1].m_callAction.Answer = true;
                            else
                            {
                                genericcco.m_Connections[1].m_callAction.Release = true;
                                genericcco.m_Connections[1].m_callAction.Transfer = true;
                                genericcco.m_Connections[1].m_callAction.Recover = true;
                            }
                            break;
                        case RaldaNo.EConnectionState.established:
                            // Connection 1 active offers Release, Transfer, Swaphold and Recover,
                            // plus Conference only when connection 0 is held.
                            genericcco.m_Connections[1].m_callAction.Release = true;
                            genericcco.m_Connections[1].m_callAction.Transfer = true;
                            genericcco.m_Connections[1].m_callAction.Swaphold = true;
                            genericcco.m_Connections[1].m_callAction.Recover = true;
                            if (genericcco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.held)
                                genericcco.m_Connections[1].m_callAction.Conference = true;
                            break;
                        case RaldaNo.EConnectionState.held:
                            break;
                        case RaldaNo.EConnectionState.disconnected:
                            genericcco.m_Connections[1].m_callAction.Release = true;
                            break;
                        default:
                            break;

                    }
                }
                else if (genericcco.m_ccoType == RaldaNo.ECCoType.conference)
                {
                    // As in the other variants, every member is cleared before flags are set, so
                    // members in unlisted states end with none.
                    foreach (CGenericConnection connections in genericcco.m_Connections)
                    {
                        if (connections.m_callAction == null)
                            connections.m_callAction = new CCallAction();
                        connections.m_callAction.reset();
                    }
                    foreach (CGenericConnection connections in genericcco.m_Connections)
                    {
                        switch (connections.m_currentState)
                        {
                            case RaldaNo.EConnectionState.established:
                                connections.m_callAction.Release = true;
                                break;
                            case RaldaNo.EConnectionState.held:
                                connections.m_callAction.UnHold = true;
                                break;
                            // An offering conference member offers Release, the same as an
                            // established one.
                            case RaldaNo.EConnectionState.offering:
                                connections.m_callAction.Release = true;
                                break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Logs the device, the exception's message, source and stack trace to the trace
                // log and as an error event, using the same resource format string for both.
                // Nothing is rethrown, so callers cannot tell that the update stopped partway.
                TWS_Logger.ClTrace.WriteLine(TWS_Logger.CLanguageInformation.Resources.GetString("ERR_X0_X1_X2_X3"), m_Device, e.Message, e.Source, e.StackTrace);
                TWS_Logger.ClTraceEvt.WriteEvt(TWS_Logger.CLanguageInformation.Resources.GetString("ERR_X0_X1_X2_X3"), EventLogEntryType.Error, m_Device, e.Message, e.Source, e.StackTrace);
            }
        }
        #endregion
    }
}
