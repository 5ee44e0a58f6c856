/*
 * Translates call-status data from the PBX protocol into the server's generic connection model,
 * and sends call actions back to the PBX. updateConnectionInfo reads a Com's call status and
 * remote-user identities into a CGenericConnection, and keeps the device's m_Delivered and m_Held
 * lists in step with the resulting state. updateSupervisionConnection builds a fresh connection
 * for a monitored number and runs it through the same path with isSupervision set. The get*
 * helpers map protocol integers and directory numbers to enums and strings. The SendAction_*
 * methods write an action list into a TelComArgument, place it in the shared m_pdu under a lock on
 * that object, send it through m_provider and log it with DevicePrintPdu.
 */
using PopcV3;
using MODULEPOPC = PopcV3.MODULEPOPC;
using Remote_Operations_Generic_ROS_PDUs = PopcV3.Remote_Operations_Generic_ROS_PDUs;
using Telvirex.TWS.GenericClass;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using System;
using System.Collections.Generic;

namespace Telvirex.TWS.Server.VTI
{
    public partial class Device: CGenericDevice, IDevice
    {
        /// <summary>
        /// Copies the state of call leg com, and optionally a second leg com2, into connection. The
        /// order of steps matters. The call status sets the state, the remote user status sets the
        /// reason, and list membership is then reconciled. A busy reason then overrides the state.
        /// Finally speaker 0, the redirected or forwarded party, and speaker 1 are filled with
        /// numbers and PBX names. isSupervision only stops a delivered connection from being added
        /// to m_Delivered; it has no effect on m_Held.
        /// </summary>
        private void updateConnectionInfo(MODULEPOPC.Com com, MODULEPOPC.Com com2, ref CGenericConnection connection, bool isSupervision)
        {
            // Serializes this update against any other code that locks the same connection object,
            // so state, reason and speaker fields are written as one unit.
            lock (connection)
            {
                TWS_Logger.CLogger.Debug(oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(6370), (com != null), (com2 != null));
                // The previous state is saved before any branch can change it. When com is not a
                // call, nothing else changes and both fields end up equal.
                connection.m_lastState = connection.m_currentState;
                if (com.IsComCall())
                {
                    // Maps the call's own status. 0 and 4 close it, 1 is an incoming delivery, 2
                    // defers to the remote user's status through getUserStatus, 3 holds it and 5
                    // marks it picked up. Any other value leaves m_currentState as it was.
                    switch (((MODULEPOPC.Call)com.comCall()).status()
                        .IntValue)
                    {
                        case 0:
                        case 4:
                            connection.m_currentState = EConnectionState.cnxClosed;
                            break;
                        case 1:
                            connection.m_currentState = EConnectionState.cnxDelivered;
                            connection.m_connectionDirection = EConnectionDirection.In;
                            // Supervision connections are kept out of m_Delivered; the Contains
                            // check stops this method from adding the same connection twice.
                            if (!(isSupervision || m_Delivered.Contains(connection)))
                            {
                                m_Delivered.Add(connection);
                            }
                            break;
                        case 2:
                            // Example: a remote user status of 4 gives cnxEstablished, 5 gives
                            // connBusy, and an unmapped value such as 16 gives cnxNull.
                            connection.m_currentState = this.getUserStatus(((MODULEPOPC.RemoteUser)((MODULEPOPC.Call)com.comCall()).remoteUser())
                                .status());
                            break;
                        case 3:
                            connection.m_currentState = EConnectionState.cnxHeld;
                            // Unlike the delivered case, a held connection joins m_Held even when
                            // isSupervision is true.
                            if (!m_Held.Contains(connection))
                            {
                                m_Held.Add(connection);
                            }
                            break;
                        case 5:
                            connection.m_currentState = EConnectionState.cnxPickedUp;
                            break;
                        default:
                            break;
                    }

                    // The reason is read from the remote user status for every call status, not
                    // only status 2, so it can still override the state at the busy check below.
                    connection.m_currentReason = this.getStateReason(((MODULEPOPC.RemoteUser)((MODULEPOPC.Call)com.comCall()).remoteUser())
                        .status());
                    // Leaving the delivered or held state removes the connection from the matching
                    // list. These checks run before the busy override. A status-1 call whose
                    // remote status is 5 is therefore added to m_Delivered, then gets the state
                    // connBusy while still listed.
                    if (connection.m_currentState != EConnectionState.cnxDelivered && m_Delivered.Contains(connection))
                    {
                        m_Delivered.Remove(connection);
                    }

                    if (connection.m_currentState != EConnectionState.cnxHeld && m_Held.Contains(connection))
                    {
                        m_Held.Remove(connection);
                    }

                    // Example: call status 0 with remote status 5 first sets cnxClosed, then this
                    // busy reason replaces it with connBusy. With call status 2, getUserStatus has
                    // already returned connBusy for status 5.
                    if (connection.m_currentReason == EStateReason.busy)
                    {
                        connection.m_currentState = EConnectionState.connBusy;
                    }

                    if (((MODULEPOPC.Call)com.comCall()).RemoteUser != null)
                    {
                        // If the first stored user's raw number differs from the call's current
                        // remote number, the reason becomes diverted. This runs after the busy
                        // check, so it changes only the reason, never the state.
                        if (connection.m_Users != null && connection.m_Users[0] != null &&
                            connection.m_Users[0].m_rawUserNumber != this.getRemoteUserNumber(((MODULEPOPC.Call)com.comCall()).remoteUser()))
                        {
                            connection.m_currentReason = EStateReason.diverted;
                        }

                        // After a hijack action the method stops here, before any speaker,
                        // redirected party or second leg is written. The state, reason and list
                        // changes above are kept.
                        if (m_lastDeviceAction == EDeviceAction.hijack)
                        {
                            return;
                        }

                        // Speaker 0 takes the remote user's number. getRemoteUserNumber returns an
                        // empty string when the identity has neither an internal nor an external
                        // number.
                        CGenericUser firstSpeaker = connection.setSpeaker(0, m_domainGuid, connection.m_connectionDirection, this.getRemoteUserNumber(((MODULEPOPC.Call)com.comCall()).remoteUser()));
                        // An Unlisted flag of 1 marks the speaker as red-listed. Nothing in this
                        // method sets m_IsRedList back to false.
                        if (((MODULEPOPC.Identity)((MODULEPOPC.RemoteUser)((MODULEPOPC.Call)com.ComCall).RemoteUser).Identity).HasUnlisted() && ((MODULEPOPC.Identity)((MODULEPOPC.RemoteUser)((MODULEPOPC.Call)com.ComCall).RemoteUser).Identity).Unlisted == 1)
                        {
                            firstSpeaker.m_IsRedList = true;
                        }
                        // Builds the PBX display name. Without a usable given name it is the
                        // surname alone. With a non-blank given name it is that name's first
                        // letter, the separator returned by Xp9X0qJCFS(6406), then the surname;
                        // for example, surname SMITH and given name Jo give J, the separator, then
                        // SMITH. A blank surname with a given name yields the full given name.
                        if (((MODULEPOPC.Identity)((MODULEPOPC.RemoteUser)((MODULEPOPC.Call)com.ComCall).RemoteUser).Identity).HasSNameAscii())
                        {
                            firstSpeaker.m_PbxName = System.Text.Encoding.ASCII.GetString(((MODULEPOPC.Identity)((MODULEPOPC.RemoteUser)((MODULEPOPC.Call)com.ComCall).RemoteUser).Identity).SNameAscii);
                            if (((MODULEPOPC.Identity)((MODULEPOPC.RemoteUser)((MODULEPOPC.Call)com.ComCall).RemoteUser).Identity).HasGNameAscii())
                            {
                                
                                string givenName = System.Text.Encoding.ASCII.GetString(((MODULEPOPC.Identity)((MODULEPOPC.RemoteUser)((MODULEPOPC.Call)com.ComCall).RemoteUser).Identity).GNameAscii);
                                if (!string.IsNullOrWhiteSpace(givenName))
                                {
                                    // Substring(0,1) is safe here because givenName was just
                                    // checked to be non-blank, so it has at least one character.
                                    firstSpeaker.m_PbxName = string.IsNullOrWhiteSpace(firstSpeaker.m_PbxName) ? (givenName) : (givenName.Substring(0,1) + oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(6406) + firstSpeaker.m_PbxName);
                                }
                            }
                        }
                        else if(firstSpeaker != null)
                        {
                            // With no surname in the identity, the speaker's name is set to empty
                            // rather than left unchanged.
                            firstSpeaker.m_PbxName = string.Empty;
                        }

                        // Applies when both fake-number settings are present and speaker 0 of an
                        // incoming call has a public number containing m_fakeNumberSDA. Speaker 0
                        // is then set again from m_fakeNumberIn, after the dialing plan normalizes
                        // it. This step comes after the name and red-list steps above, and its
                        // setSpeaker return value is not kept.
                        if (!string.IsNullOrEmpty(m_fakeNumberSDA) && !string.IsNullOrWhiteSpace(m_fakeNumberIn) && connection.m_Users != null && connection.m_Users[0] != null &&
                            connection.m_Users[0].m_publicUserNumber.Contains(m_fakeNumberSDA) && connection.m_connectionDirection == EConnectionDirection.In)
                        {
                            connection.setSpeaker(0, this.m_domainGuid, connection.m_connectionDirection, TWS_Context.CContext.Controllers.DialingPlan.NormalizeNumberFromCallerToPbx(this.m_domainGuid, this.m_fakeNumberIn));
                        }
                    }

                    TWS_Logger.CLogger.Debug(oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(6412), ((MODULEPOPC.Call)com.comCall()).HasRemoteUser2());
                    // The second remote user is processed only when it is present and its type
                    // from getRemoteUserType is 2.
                    if (((MODULEPOPC.Call)com.comCall()).HasRemoteUser2())
                    {
                        int remoteUser2Type = this.getRemoteUserType(((MODULEPOPC.Call)com.comCall()).remoteUser2());
                        // Only remote user type 2 is handled; the remoteUser2Type != 9 test adds
                        // nothing because remoteUser2Type == 2 already excludes 9.
                        if (remoteUser2Type != 9 && remoteUser2Type == 2)
                        {
                            CGenericUser redirectedUser = null;
                            // A blank second-user number leaves redirectedUser null, which skips
                            // the red-list and name steps below.
                            if (!string.IsNullOrWhiteSpace(this.getRemoteUserNumber(((MODULEPOPC.Call)com.comCall()).remoteUser2())))
                            {
                                // Incoming calls record this party as the last redirected speaker;
                                // any other direction records it as the forwarded speaker.
                                if (connection.m_connectionDirection == EConnectionDirection.In)
                                {
                                    redirectedUser = connection.setLastRedirectedSpeaker(m_domainGuid, connection.m_connectionDirection, this.getRemoteUserNumber(((MODULEPOPC.Call)com.comCall()).remoteUser2()));
                                }
                                else
                                {
                                    redirectedUser = connection.setForwardedSpeaker(m_domainGuid, connection.m_connectionDirection, this.getRemoteUserNumber(((MODULEPOPC.Call)com.comCall()).remoteUser2()));
                                }
                            }
                            // Applies the same red-list and naming rules as for speaker 0, this
                            // time to the redirected or forwarded user taken from RemoteUser2.
                            if (redirectedUser != null && ((MODULEPOPC.Identity)((MODULEPOPC.RemoteUser)((MODULEPOPC.Call)com.ComCall).RemoteUser2).Identity).HasUnlisted() && ((MODULEPOPC.Identity)((MODULEPOPC.RemoteUser)((MODULEPOPC.Call)com.ComCall).RemoteUser2).Identity).Unlisted == 1)
                            {
                                redirectedUser.m_IsRedList = true;
                            }
                            if (redirectedUser != null && ((MODULEPOPC.Identity)((MODULEPOPC.RemoteUser)((MODULEPOPC.Call)com.ComCall).RemoteUser2).Identity).HasSNameAscii())
                            {
                                redirectedUser.m_PbxName = System.Text.Encoding.ASCII.GetString(((MODULEPOPC.Identity)((MODULEPOPC.RemoteUser)((MODULEPOPC.Call)com.ComCall).RemoteUser2).Identity).SNameAscii);
                                if (((MODULEPOPC.Identity)((MODULEPOPC.RemoteUser)((MODULEPOPC.Call)com.ComCall).RemoteUser2).Identity).HasGNameAscii())
                                {
                                    string givenName = System.Text.Encoding.ASCII.GetString(((MODULEPOPC.Identity)((MODULEPOPC.RemoteUser)((MODULEPOPC.Call)com.ComCall).RemoteUser2).Identity).GNameAscii);
                                    if (!string.IsNullOrWhiteSpace(givenName))
                                    {
                                        redirectedUser.m_PbxName = string.IsNullOrWhiteSpace(redirectedUser.m_PbxName) ? (givenName) : (givenName.Substring(0, 1) + oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(6406) + redirectedUser.m_PbxName);
                                    }
                                }
                            }
                            else if (redirectedUser != null)
                            {
                                redirectedUser.m_PbxName = string.Empty;
                            }
                        }
                    }

                    TWS_Logger.CLogger.Debug(oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(6452), (com2 != null) && com2.IsComCall());
                    // Speaker 1 comes only from a second leg that is a call with a remote user.
                    // updateSupervisionConnection passes null for com2, so supervision connections
                    // never get a speaker 1.
                    if (com2 != null && com2.IsComCall() && ((MODULEPOPC.Call)com2.comCall()).RemoteUser != null)
                    {
                        CGenericUser secondSpeaker = connection.setSpeaker(1, this.m_domainGuid, connection.m_connectionDirection, this.getRemoteUserNumber(((MODULEPOPC.Call)com2.comCall()).remoteUser()));
                        if (((MODULEPOPC.Identity)((MODULEPOPC.RemoteUser)((MODULEPOPC.Call)com2.ComCall).RemoteUser).Identity).HasUnlisted() && ((MODULEPOPC.Identity)((MODULEPOPC.RemoteUser)((MODULEPOPC.Call)com2.ComCall).RemoteUser).Identity).Unlisted == 1)
                        {
                            secondSpeaker.m_IsRedList = true;
                        }
                        if (((MODULEPOPC.Identity)((MODULEPOPC.RemoteUser)((MODULEPOPC.Call)com2.ComCall).RemoteUser).Identity).HasSNameAscii())
                        {
                            secondSpeaker.m_PbxName = System.Text.Encoding.ASCII.GetString(((MODULEPOPC.Identity)((MODULEPOPC.RemoteUser)((MODULEPOPC.Call)com2.ComCall).RemoteUser).Identity).SNameAscii);
                            if (((MODULEPOPC.Identity)((MODULEPOPC.RemoteUser)((MODULEPOPC.Call)com2.ComCall).RemoteUser).Identity).HasGNameAscii())
                            {
                                string givenName = System.Text.Encoding.ASCII.GetString(((MODULEPOPC.Identity)((MODULEPOPC.RemoteUser)((MODULEPOPC.Call)com2.ComCall).RemoteUser).Identity).GNameAscii);
                                if (!string.IsNullOrWhiteSpace(givenName))
                                {
                                    secondSpeaker.m_PbxName = string.IsNullOrWhiteSpace(secondSpeaker.m_PbxName) ? (givenName) : (givenName.Substring(0, 1) + oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(6406) + secondSpeaker.m_PbxName);
                                    return;
                                }
                            }
                        }
                        else if (secondSpeaker != null)
                        {
                            secondSpeaker.m_PbxName = string.Empty;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether the user behind deviceNumber is supervised. A Device found in
        /// DevicesList settles it alone: it counts as supervised when it has a user guid and its
        /// last error is supervised, and a false result there does not fall through. Only when no
        /// Device is listed, or the entry is null, are contacts consulted.
        /// </summary>
        private bool IsDeviceUserSupervised(string deviceNumber)
        {
            bool? supervised = default(bool?);
            if (DevicesList != null && DevicesList.Count > 0 && DevicesList.ContainsKey(deviceNumber))
            {
                // Entries are cast to Device, so DevicesList must hold Device instances keyed by
                // device number.
                Device device = (Device)DevicesList[deviceNumber];
                if (device != null)
                {
                    supervised = !string.IsNullOrEmpty(device.m_UserGuid) && device.m_LastError == EServerError.supervised;
                }
            }
            // A null value means DevicesList gave no answer. The first device of the first
            // matching contact then counts as supervised when its protocol is anything other than
            // Sip.
            if (!supervised.HasValue)
            {               
                CContact[] contactByNumber = TWS_Context.CContext.Controllers.Contacts.GetByPhoneNumber(deviceNumber, m_domainGuid, true, null);
                supervised = contactByNumber != null && contactByNumber.Length != 0 && contactByNumber[0] != null && contactByNumber[0].Devices != null && contactByNumber[0].Devices[0] != null && contactByNumber[0].Devices[0].Protocole != EProtocol.Sip;
            }
            return supervised.Value;
        }
        /// <summary>
        /// Returns a supervision wrapper for the number in telCom's directory number. It returns
        /// null when that number is empty, or when telephony presence is enabled and
        /// IsDeviceUserSupervised reports the number as supervised. Example: with presence
        /// disabled, a non-empty number always yields a new connection; with presence enabled and a
        /// supervised Device for that number, the result is null.
        /// </summary>
        private CGenericConnectionSupervision updateSupervisionConnection(string connectionId, MODULEPOPC.TelComArgument telCom)
        {
            CGenericConnection connection = null;
            CGenericConnectionSupervision supervisionConnection = null;
            string deviceNumber;
            // Only the internal number is read; ToolsBox.ByteToString turns its bytes into the
            // device number string.
            byte[] numberBytes = ((MODULEPOPC.DirectoryNumber)telCom.directoryNumber()).internalNumber().ByteArrayValue;
            Telvirex.TWS.GenericClass.ToolsBox.ByteToString(out deviceNumber, ref numberBytes);
            if (!string.IsNullOrEmpty(deviceNumber) && (!CGenericDevice.TelephonyPresenceEnabled || !this.IsDeviceUserSupervised(deviceNumber)))
            {
                // Each call builds a new connection stamped with this device's domain and user,
                // then fills it from com1 with isSupervision true. It is therefore kept out of
                // m_Delivered, though a held status still adds it to m_Held.
                connection = new CGenericConnection(this.m_domainGuid, this.m_UserGuid, connectionId);
                connection.m_connectionId = connectionId;
                connection.m_deviceNumber = deviceNumber;
                connection.m_domainGuid = this.m_domainGuid;
                connection.m_domainName = this.m_domainName;
                this.updateConnectionInfo(telCom.com1(), null, ref connection, true);
                // The wrapper is built only after updateConnectionInfo has filled the connection.
                supervisionConnection = new CGenericConnectionSupervision(ref connection);
            }
            return supervisionConnection;
        }
        /// <summary>
        /// Maps a remote user status integer to a reason. Values 15 to 17, negative values and
        /// values above 22 reach the default and return remindDoNotBypass, the same result as 22.
        /// </summary>
        private EStateReason getStateReason(MODULEPOPC.RemoteUserStatus ru)
        {
            switch (ru.IntValue)
            {
                case 0:
                    return EStateReason.unknown;
                case 1:
                    return EStateReason.selfConnection;
                case 2:
                    return EStateReason.normal;
                case 3:
                    return EStateReason.incompatible;
                case 4:
                    return EStateReason.unallocated;
                case 5:
                    return EStateReason.busy;
                case 6:
                    return EStateReason.absent;
                case 7:
                    return EStateReason.agentLogOn;
                case 8:
                    return EStateReason.agentLogOff;
                case 9:
                    return EStateReason.bypassDone;
                case 10:
                    return EStateReason.posted;
                case 11:
                    return EStateReason.waiting;
                case 12:
                    return EStateReason.forwarded;
                case 13:
                    return EStateReason.interceptDialedNumber;
                case 14:
                    return EStateReason.queued;
                case 18:
                    return EStateReason.originalDestinationOutOfService;
                case 19:
                    return EStateReason.recoverRecalled;
                case 20:
                    return EStateReason.recoverTransfer;
                case 21:
                    return EStateReason.redirected;
                case 22:
                    return EStateReason.remindDoNotBypass;
                default:
                    return EStateReason.remindDoNotBypass;
            }
        }
        /// <summary>
        /// Maps a remote user status to a connection state; updateConnectionInfo uses it for call
        /// status 2. 0 to 2 give delivered, 4 established, 19 held and 21 closed. 3, 5, 7, 8, 10,
        /// 11, 14 and 18 give busy; 6, 9 and every other value give null.
        /// </summary>
        private EConnectionState getUserStatus(MODULEPOPC.RemoteUserStatus ru)
        {
            switch (ru.IntValue)
            {
                case 0:
                case 1:
                case 2:
                    return EConnectionState.cnxDelivered;
                case 3:
                    return EConnectionState.connBusy;
                case 4:
                    return EConnectionState.cnxEstablished;
                case 5:
                    return EConnectionState.connBusy;
                case 6:
                    return EConnectionState.cnxNull;
                case 7:
                case 8:
                case 10:
                case 11:
                case 14:
                case 18:
                    return EConnectionState.connBusy;
                case 9:
                    return EConnectionState.cnxNull;
                case 19:
                    return EConnectionState.cnxHeld;
                case 21:
                    return EConnectionState.cnxClosed;
                default:
                    return EConnectionState.cnxNull;
            }
        }
        /// <summary>
        /// Returns the internal number when the directory number is internal, otherwise the
        /// external number's digits. A null remote user, identity or directory number, or a number
        /// of neither kind, gives an empty string, which callers treat as no number.
        /// </summary>
        private string getRemoteUserNumber(MODULEPOPC.RemoteUser ru)
        {
            if (ru != null && ru.identity() != null && ((MODULEPOPC.Identity)ru.identity()).directoryNumber() != null)
            {
                if (((MODULEPOPC.DirectoryNumber)((MODULEPOPC.Identity)ru.identity()).directoryNumber()).IsInternalNumber())
                {
                    return Telvirex.TWS.GenericClass.ToolsBox.ByteToString(((MODULEPOPC.DirectoryNumber)((MODULEPOPC.Identity)ru.identity()).directoryNumber()).internalNumber().ByteArrayValue);
                }
                if (((MODULEPOPC.DirectoryNumber)((MODULEPOPC.Identity)ru.identity()).directoryNumber()).IsExternalNumber())
                {
                    return Telvirex.TWS.GenericClass.ToolsBox.ByteToString(((MODULEPOPC.ExternalNumber)((MODULEPOPC.DirectoryNumber)((MODULEPOPC.Identity)ru.identity()).directoryNumber()).externalNumber()).digits().ByteArrayValue);
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Returns the raw type field, and updateConnectionInfo acts only on type 2. Type_ is read
        /// directly, so ru must not be null.
        /// </summary>
        private int getRemoteUserType(MODULEPOPC.RemoteUser ru)
        {
            return ru.Type_;
        }
        /// <summary>
        /// Logs a PDU through the application monitor, tagged with InOut. While the current action
        /// is close, the entry carries m_oldProvider's id; otherwise it carries m_provider's id.
        /// </summary>
        private void DevicePrintPdu(Remote_Operations_Generic_ROS_PDUs.ROS pdu, string InOut)
        {
            if (m_currentAction == EDeviceAction.close)
            {
                p_genericApplication.m_genericMonitor.PrintPdu(m_Device, pdu, InOut, m_oldProvider.m_Id);
            }
            else
            {
                p_genericApplication.m_genericMonitor.PrintPdu(m_Device, pdu, InOut, m_provider.m_Id);
            }
        }

        /// <summary>
        /// Sends a single special-key action on call leg 1 or 2. A fresh ActionCallList holding one
        /// element with value Action replaces the chosen leg's action list. CallID 1 needs Com1 and
        /// CallID 2 needs HasCom2; any other CallID sends pCom unchanged. A null pCom returns
        /// errBadObject, and any exception returns errInternal.
        /// </summary>
        public EError SendAction_SpecialKeys(ref MODULEPOPC.TelComArgument pCom, int CallID, long Action)
        {
            // The device lock serializes action sends on this device. The nested lock on m_pdu
            // guards the PDU object that the send methods reuse.
            lock (this)
            {
                EError result = EError.OK;

                try
                {
                    if (pCom != null)
                    {
                        MODULEPOPC.TelComArgument telComArgument = pCom;
                        MODULEPOPC.ActionCallList actionCallList = new MODULEPOPC.ActionCallList();
                        if (CallID == 1 && pCom.Com1 != null)
                        {
                            ((MODULEPOPC.Call)telComArgument.com1().comCall()).actionCallList().ResetType();
                            MODULEPOPC.ActionChoice actionChoice = ((MODULEPOPC.ActionChoiceSeqOf3)actionCallList.action_SpecialKeys()).NewElement();
                            // Building a new ActionCallList on every call means only this one
                            // Action value is installed on the leg.
                            actionChoice.SetValue(Action);
                            ((MODULEPOPC.ActionChoiceSeqOf3)actionCallList.action_SpecialKeys()).Add(actionChoice);
                            ((MODULEPOPC.ActionCallList)((MODULEPOPC.Call)telComArgument.com1().comCall()).actionCallList()).SetValue(actionCallList);
                        }
                        if (CallID == 2 && pCom.HasCom2())
                        {
                            ((MODULEPOPC.Call)telComArgument.com2().comCall()).actionCallList().ResetType();
                            MODULEPOPC.ActionChoice actionChoice = ((MODULEPOPC.ActionChoiceSeqOf3)actionCallList.action_SpecialKeys()).NewElement();
                            actionChoice.SetValue(Action);
                            ((MODULEPOPC.ActionChoiceSeqOf3)actionCallList.action_SpecialKeys()).Add(actionChoice);
                            ((MODULEPOPC.ActionCallList)((MODULEPOPC.Call)telComArgument.com2().comCall()).actionCallList()).SetValue(actionCallList);
                        }
                        // The shared m_pdu is rewritten in place: the telCom opcode and this
                        // argument replace whatever the previous send left there.
                        lock (this.m_pdu)
                        {
                            this.m_pdu.Invoke.opcode().SetValue(MODULEPOPC.telComValue_object.operationCode);
                            this.m_pdu.Invoke.argument().SetValue(telComArgument);
                            // A result of -1 from SendPDU produces a second log entry with a
                            // different label, but result stays OK. Only a null pCom or an
                            // exception changes the returned code.
                            long sendResult = this.m_provider.SendPDU(this.m_pdu);
                            this.DevicePrintPdu(this.m_pdu, oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(2762));
                            if (sendResult == -1L)
                            {
                                this.DevicePrintPdu(this.m_pdu, oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(2772));
                            }
                        }
                    }
                    else
                    {
                        result = EError.errBadObject;
                    }
                }
                catch (Exception e)
                {
                    this.writeException(e, oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(6492));
                    // The exception is logged through writeException and turned into errInternal,
                    // so the caller gets an EError instead of an exception.
                    result = EError.errInternal;
                }
                
                return result;
            }
        }


        /// <summary>
        /// Follows the same flow as SendAction_SpecialKeys, but the single Action value goes into
        /// the FacTel choice list (ActionChoiceSeqOf32). Here result is declared outside the device
        /// lock and returned after the lock is released.
        /// </summary>
        public EError SendAction_Factel(ref MODULEPOPC.TelComArgument pCom, int CallID, long Action)
        {
            EError result = EError.OK;
            lock (this)
            {

                try
                {
                    if (pCom != null)
                    {
                        MODULEPOPC.TelComArgument telComArgument = pCom;
                        MODULEPOPC.ActionCallList actionCallList = new MODULEPOPC.ActionCallList();
                        if (CallID == 1 && pCom.Com1 != null)
                        {
                            ((MODULEPOPC.Call)telComArgument.com1().comCall()).actionCallList().ResetType();
                            MODULEPOPC.ActionChoice actionChoice = ((MODULEPOPC.ActionChoiceSeqOf32)actionCallList.action_FacTel()).NewElement();
                            actionChoice.SetValue(Action);
                            ((MODULEPOPC.ActionChoiceSeqOf32)actionCallList.action_FacTel()).Add(actionChoice);
                            ((MODULEPOPC.ActionCallList)((MODULEPOPC.Call)telComArgument.com1().comCall()).actionCallList()).SetValue(actionCallList);
                        }
                        if (CallID == 2 && pCom.HasCom2())
                        {
                            ((MODULEPOPC.Call)telComArgument.com2().comCall()).actionCallList().ResetType();
                            MODULEPOPC.ActionChoice actionChoice = ((MODULEPOPC.ActionChoiceSeqOf32)actionCallList.action_FacTel()).NewElement();
                            actionChoice.SetValue(Action);
                            ((MODULEPOPC.ActionChoiceSeqOf32)actionCallList.action_FacTel()).Add(actionChoice);
                            ((MODULEPOPC.ActionCallList)((MODULEPOPC.Call)telComArgument.com2().comCall()).actionCallList()).SetValue(actionCallList);
                        }
                        lock (this.m_pdu)
                        {
                            this.m_pdu.Invoke.opcode().SetValue(MODULEPOPC.telComValue_object.operationCode);
                            this.m_pdu.Invoke.argument().SetValue(telComArgument);
                            long sendResult = this.m_provider.SendPDU(this.m_pdu);
                            this.DevicePrintPdu(this.m_pdu, oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(2762));
                            if (sendResult == -1L)
                            {
                                this.DevicePrintPdu(this.m_pdu, oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(2772));
                            }
                        }
                    }
                    else
                    {
                        result = EError.errBadObject;
                    }

                }
                catch (Exception e)
                {
                    this.writeException(e, oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(6492));
                    result = EError.errInternal;                   
                }
            }

            return result;
        }

        /// <summary>
        /// Installs a caller-built ActionCallList on call leg 1 and sends it. CallID is not read,
        /// so leg 1 is always the target. A null pCom gives errBadParameter here, where the other
        /// senders return errBadObject.
        /// </summary>
        public EError SendAction_CallList(ref MODULEPOPC.TelComArgument pCom, int CallID, MODULEPOPC.ActionCallList Action)
        {
            EError result = EError.OK;

            lock (this)
            {

                try
                {
                    if (pCom != null)
                    {
                        MODULEPOPC.TelComArgument telComArgument = pCom;
                            ((MODULEPOPC.Call)telComArgument.com1().comCall()).actionCallList().ResetType();
                            ((MODULEPOPC.ActionCallList)((MODULEPOPC.Call)telComArgument.com1().comCall()).actionCallList()).SetValue(Action);
                        lock (this.m_pdu)
                        {
                            this.m_pdu.Invoke.opcode().SetValue(MODULEPOPC.telComValue_object.operationCode);
                            this.m_pdu.Invoke.argument().SetValue(telComArgument);
                            long sendResult = this.m_provider.SendPDU(this.m_pdu);
                            this.DevicePrintPdu(this.m_pdu, oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(2762));
                            if (sendResult == -1L)
                            {
                                this.DevicePrintPdu(this.m_pdu, oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(2772));
                            }
                        }
                    }
                    else
                    {
                        result = EError.errBadParameter;
                    }
                }
                catch (Exception e)
                {
                    this.writeException(e, oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(6544));
                    result = EError.errInternal;
                }
            }
            return result;
        }

        /// <summary>
        /// Only for CallID 2: sets leg 1's action list to a single FacTel action with value 27 and
        /// leg 2's number action list to Action, then sends both in one PDU. Any other CallID sends
        /// pCom unchanged.
        /// </summary>
        public EError SendAction_NumList(ref MODULEPOPC.TelComArgument pCom, int CallID, MODULEPOPC.ActionNumList Action)
        {
            EError result = EError.OK;

            lock (this)
            {

                try
                {
                    if (pCom != null)
                    {
                        MODULEPOPC.TelComArgument telComArgument = pCom;
                        // Leg 2 is read through comNum here, not comCall, so pCom's com2 must
                        // carry a Num for this branch.
                        if (CallID == 2)
                        {
                            ((MODULEPOPC.Call)telComArgument.com1().comCall()).actionCallList().ResetType();
                            MODULEPOPC.ActionCallList actionCallList = new MODULEPOPC.ActionCallList();
                            MODULEPOPC.ActionChoice actionChoice = ((MODULEPOPC.ActionChoiceSeqOf32)actionCallList.action_FacTel()).NewElement();
                            actionChoice.SetValue(27L);
                            ((MODULEPOPC.ActionChoiceSeqOf32)actionCallList.action_FacTel()).Add(actionChoice);
                            ((MODULEPOPC.ActionCallList)((MODULEPOPC.Call)telComArgument.com1().comCall()).actionCallList()).SetValue(actionCallList);
                            ((MODULEPOPC.Num)telComArgument.com2().comNum()).actionNumList().ResetType();
                            ((MODULEPOPC.ActionNumList)((MODULEPOPC.Num)telComArgument.com2().comNum()).actionNumList()).SetValue(Action);
                        }
                        lock (this.m_pdu)
                        {
                            this.m_pdu.Invoke.opcode().SetValue(MODULEPOPC.telComValue_object.operationCode);
                            this.m_pdu.Invoke.argument().SetValue(telComArgument);
                            long sendResult = this.m_provider.SendPDU(this.m_pdu);
                            this.DevicePrintPdu(this.m_pdu, oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(2762));
                            if (sendResult == -1L)
                            {
                                this.DevicePrintPdu(this.m_pdu, oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(2772));
                            }
                        }
                    }
                    else
                    {
                        result = EError.errBadObject;
                    }
                }
                catch (Exception e)
                {
                    // Failures are logged through writeException and reported as errInternal, as
                    // in SendAction_SpecialKeys.
                    this.writeException(e, oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(6492));
                    result = EError.errInternal;
                }
                return result;
            }
            
        }
    }
}
