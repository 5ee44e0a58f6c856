/*
 * Carries out call actions for one VTI device and reads media parameters out of the voice orders
 * it last received. The call actions are DTMF sending, alternate, answer, clear and conference.
 * Each action either finds a TelComArgument by call id or takes the active one, then funnels into
 * a ref overload. That overload applies the double-click guard and checks that the call's
 * advertised action list contains the needed code before sending anything. DTMF goes out directly
 * on the shared m_pdu under a lock; the other actions go through SendAction_CallList or
 * SendAction_SpecialKeys. The m_distant* getters branch on m_PbxVersion between the newer
 * NewMediaIP layout and the older MediaIP layout of m_voiceOrders.
 */
using Telvirex.TWS.GenericClass;
using RaldaNo;
using TWS_Logger;
using PopcV3.MODULEPOPC;
using PopcV3.Remote_Operations_Generic_ROS_PDUs;
using PopcV3.Remote_Operations_Information_Objects;
using System;
using System.Diagnostics;
using static TWS_Logger.CLogTrace;
using static PopcV3.MODULEPOPC.MODULEPOPC;
using static PopcV3.Remote_Operations_Generic_ROS_PDUs.Remote_Operations_Generic_ROS_PDUs;
using static PopcV3.Remote_Operations_Information_Objects.Remote_Operations_Information_Objects;


namespace Telvirex.TWS.Server.VTI
{
    public partial class Device : CGenericDevice
    {
        /// <summary>
        /// Returns true when the action code appears anywhere in the call's FacTel action list, and
        /// false when the list is absent or empty. For example, action 2 against a list {1, 2, 3}
        /// matches at index 1; the loop still runs to the end, and the result stays true.
        /// </summary>
        public bool isFactelActionOk(ref TelComArgument pCom, int action)
        {
            bool retour = false;

            if (pCom.com1().comCall().actionCallList().HasAction_FacTel())
            {
                for (int i = 0; i < pCom.com1().comCall().actionCallList().action_FacTel().Count; i++)
                {
                    if (action == pCom.com1().comCall().actionCallList().action_FacTel().Get(i).IntValue)
                    {
                        retour = true;
                    }
                }
            }
            return retour;
        }

        /// <summary>
        /// Does the same membership test as isFactelActionOk, but against the call's SpecialKeys
        /// action list instead of the FacTel list.
        /// </summary>
        public bool isSpecialKeysActionOk(ref TelComArgument pCom, int action)
        {
            bool retour = false;

            if (pCom.com1().comCall().actionCallList().HasAction_SpecialKeys())
            {
                for (int i = 0; i < pCom.com1().comCall().actionCallList().action_SpecialKeys().Count; i++)
                {
                    if (action == pCom.com1().comCall().actionCallList().action_SpecialKeys().Get(i).IntValue)
                    {
                        retour = true;
                    }
                }
            }
            return retour;
        }
        /// <summary>
        /// Writes one byte per character into sByte at the same index, so sByte must hold at least
        /// szString.Length bytes. Digits map to 0 to 9, A to D map to 0x0A to 0x0D, '#' maps to
        /// 0x0E and '*' maps to 0x0F. The listed punctuation and every other character, lowercase
        /// letters included, leave their slot unchanged. For example, "12#" becomes {1, 2, 0x0E}.
        /// </summary>
        public void StringToDTMF(String szString, ref Byte[] sByte)
        {
            for (int i = 0; i < szString.Length; i++)
            {
                char c = szString[i];

                switch (c)
                {
                    case '$':
                        break;
                    case '%':
                        break;
                    case '&':
                        break;
                    case '\'':
                        break;
                    case '(':
                        break;
                    case ')':
                        break;
                    case '+':
                        break;
                    case ',':
                        break;
                    case '-':
                        break;
                    case '.':
                        break;
                    case '/':
                        break;
                    case '0':
                        // Byte.Parse of the single digit character gives its numeric value, so '7'
                        // becomes 7 and not the character code.
                        sByte[i] = Byte.Parse(szString[i].ToString());
                        break;
                    case '1':
                        sByte[i] = Byte.Parse(szString[i].ToString());
                        break;
                    case '2':
                        sByte[i] = Byte.Parse(szString[i].ToString());
                        break;
                    case '3':
                        sByte[i] = Byte.Parse(szString[i].ToString());
                        break;
                    case '4':
                        sByte[i] = Byte.Parse(szString[i].ToString());
                        break;
                    case '5':
                        sByte[i] = Byte.Parse(szString[i].ToString());
                        break;
                    case '6':
                        sByte[i] = Byte.Parse(szString[i].ToString());
                        break;
                    case '7':
                        sByte[i] = Byte.Parse(szString[i].ToString());
                        break;
                    case '8':
                        sByte[i] = Byte.Parse(szString[i].ToString());
                        break;
                    case '9':
                        sByte[i] = Byte.Parse(szString[i].ToString());
                        break;
                    case 'A':
                        sByte[i] = 0x0A;
                        break;
                    case 'B':
                        sByte[i] = 0x0B;
                        break;
                    case 'C':
                        sByte[i] = 0x0C;
                        break;
                    case 'D':
                        sByte[i] = 0x0D;
                        break;
                    case '#':
                        sByte[i] = 0x0E;
                        break;
                    case '*':
                        sByte[i] = 0x0F;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns Success for a null telCom and whatever SendPDU reports; a result of -1 is only
        /// logged. A null szDTMF throws at ToCharArray.
        /// </summary>
        public RaldaNo.EError ActionSendDTMF(ref TelComArgument telCom, string szDTMF)
        {
            TWS_Logger.ClTrace.WriteLine("Device {0} ActionSendDTMF {1}", m_Device, szDTMF);
            if (telCom != null)
            {
                ActionCallList actionCallList;
                // Only the chars that StringToDTMF converts are kept, and each of them gets one
                // byte slot. So "1,2" is sent as 1, 2.
                String szTones = new String(Array.FindAll(szDTMF.ToCharArray(), ch => "0123456789ABCD#*".IndexOf(ch) >= 0));
                Byte[] Dtmf = new Byte[szTones.Length];
                StringToDTMF(szTones, ref Dtmf);

                // Keeps a copy of the call's action list, because the same telCom object is then
                // rewritten to carry only the SendDTMF choice as the PDU argument.
                actionCallList = new ActionCallList();
                actionCallList.SetValue(telCom.Com1.ComCall.ActionCallList);
                telCom.Com1.ComCall.ActionCallList.ResetType();
                telCom.Com1.ComCall.ActionCallList.action_SendDTMF().SetValue(Dtmf);
              
                    // m_pdu is one object shared by the device, so setting the opcode and
                    // argument, sending, and restoring must not interleave with another thread
                    // using it.
                    lock (m_pdu)
                    {
                    m_pdu.Invoke.opcode().SetValue(telComValue_object.operationCode);
                    m_pdu.Invoke.argument().SetValue(telCom);

                    long rc = m_provider.SendPDU(m_pdu);
                    DevicePrintPdu(m_pdu, "Envoi de l'action au VTI");
                    if (rc == -1)
                    {
                        DevicePrintPdu(m_pdu, "Pdu send action rc = -1");
                    }
                    // Puts the saved action list back so that later isFactelActionOk or
                    // isSpecialKeysActionOk checks on this call still see the advertised actions.
                    // This runs inside the lock, after the send, whatever rc was.
                    telCom.Com1.ComCall.ActionCallList.SetValue(actionCallList);
                }
            }
            return EError.Success;
        }

        /// <summary>
        /// Looks up the call by id. It returns ConnectionUnknown when no TelComArgument is found;
        /// otherwise it returns the result of the ref overload.
        /// </summary>
        public RaldaNo.EError ActionSendDTMF(string szCall, string szDTMF)
        {
            TWS_Logger.ClTrace.WriteLine("Appel de VTIAPI ActionSendDTMFActive Call= {0} Device= {1} DTMF = {2}", szCall, m_Device, szDTMF);
            TelComArgument telCom = getTelcom(szCall);
            if (telCom != null)
            {
                return ActionSendDTMF(ref telCom, szDTMF);
            }

            return EError.ConnectionUnknown;
        }
        /// <summary>
        /// Same as the call-id overload, but it targets whichever call getActiveTelCom returns.
        /// </summary>
        public override RaldaNo.EError ActionSendDTMFCallActive(string szDTMF)
        {
            TWS_Logger.ClTrace.WriteLine("Appel de ActionSendDTMFCallActive Device= {0}", m_Device);
            TelComArgument telCom = getActiveTelCom();
            if (telCom != null)
            {
                return ActionSendDTMF(ref telCom, szDTMF);
            }

            return EError.ConnectionUnknown;
        }

        /// <summary>
        /// Reads the parameter once on first access, with a default of false, and caches it in a
        /// static nullable field shared by all devices. Later changes to the parameter are not
        /// picked up by this getter.
        /// </summary>
        public static bool VTIXMLCallSupervisionOfIntercomOnly
        {
            get
            {
                if (m_VTIXMLCallSupervisionOfIntercomOnly == null)
                {
                    m_VTIXMLCallSupervisionOfIntercomOnly = TWS_Context.CContext.Controllers.Parameters.GetValue<Boolean>(MiscellaneousSettings.VTIXMLCallSupervisionOfIntercomOnly, false);
                }

                return m_VTIXMLCallSupervisionOfIntercomOnly.Value;
            }
        }

        /// <summary>
        /// Reads the vOCommand of the current m_voiceOrders on every access; the value is not
        /// cached.
        /// </summary>
        public int m_voCommand
        {
            get
            {
                return m_voiceOrders.operationType().vOCommand().IntValue;
            }
        }
        /// <summary>
        /// Turns the VODTMFtoPlay octet string back into text, using the reverse of StringToDTMF's
        /// mapping. Bytes above 0x0F are skipped, so {1, 0x0E, 0x20} gives "1#". It returns an
        /// empty string when the operation type carries another choice.
        /// </summary>
        public string m_voDTMFToPlay
        {
            get
            {
                OperationType operationType = m_voiceOrders.operationType();

                if (operationType.IsVODTMFtoPlay())
                {
                    byte[] octetstring = (byte[])operationType.VODTMFtoPlay;
                    String dtmfs = String.Empty;

                    for (int i = 0; i < octetstring.Length; i++)
                    {

                        switch (octetstring[i])
                        {
                            case 0x00: case 0x01: case 0x02: case 0x03: case 0x04: case 0x05: case 0x06: case 0x07: case 0x08: case 0x09:
                                {
                                    dtmfs += octetstring[i].ToString();
                                    break;
                                }
                            case 0x0A:
                                {
                                    dtmfs += "A";
                                    break;
                                }
                            case 0x0B:
                                {
                                    dtmfs += "B";
                                    break;
                                }
                            case 0x0C:
                                {
                                    dtmfs += "C";
                                    break;
                                }
                            case 0x0D:
                                {
                                    dtmfs += "D";
                                    break;
                                }
                            case 0x0E:
                                {
                                    dtmfs += "#";
                                    break;
                                }
                            case 0x0F:
                                {
                                    dtmfs += "*";
                                    break;
                                }
                        }
                    }

                    return dtmfs;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Decodes the VOEventDTMF octet string with the same table as m_voDTMFToPlay, and returns
        /// an empty string when the operation type is not a DTMF event.
        /// </summary>
        public string m_voDTMFEvent
        {
            get
            {
                OperationType operationType = m_voiceOrders.operationType();

                if (operationType.IsVOEventDTMF())
                {
                    byte[] octetstring = (byte[])operationType.VOEventDTMF;
                    String dtmfs = String.Empty;

                    for (int i = 0; i < octetstring.Length; i++)
                    {

                        switch (octetstring[i])
                        {
                            case 0x00: case 0x01: case 0x02: case 0x03: case 0x04: case 0x05: case 0x06: case 0x07: case 0x08: case 0x09:
                                {
                                    dtmfs += octetstring[i].ToString();
                                    break;
                                }
                            case 0x0A:
                                {
                                    dtmfs += "A";
                                    break;
                                }
                            case 0x0B:
                                {
                                    dtmfs += "B";
                                    break;
                                }
                            case 0x0C:
                                {
                                    dtmfs += "C";
                                    break;
                                }
                            case 0x0D:
                                {
                                    dtmfs += "D";
                                    break;
                                }
                            case 0x0E:
                                {
                                    dtmfs += "#";
                                    break;
                                }
                            case 0x0F:
                                {
                                    dtmfs += "*";
                                    break;
                                }
                        }
                    }

                    return dtmfs;

                }
                return string.Empty;
            }
        }
        /// <summary>
        /// On the newer frame version this returns the first frameRate of the first encodingParams
        /// entry, or 0 if the media link is missing, is not NewMediaIP, or has no emission media.
        /// On the older version it reads framesNumber from MediaIP without checking that it is
        /// present.
        /// </summary>
        public int m_distantframesNumber
        {
            get
            {
                if (m_PbxVersion >= (int)PbxVersionTrame.PbxVersionHighTrame)
                {
                    // The presence checks guard only the newer layout. The Get(0) calls that
                    // follow still assume at least one encodingParams entry and one frameRate.
                    if (m_voiceOrders.HasMediaLinkType() && m_voiceOrders.mediaLinkType().IsNewMediaIP() && ((MediaLinkType)m_voiceOrders.mediaLinkType()).newMediaIP().EmissionMedia != null)
                    {
                        return  ((NewMediaIP)m_voiceOrders.mediaLinkType().newMediaIP()).emissionMedia().encodingParams().Get(0).frameRate().Get(0).IntValue;
                    }
                }
                else
                {
                    return m_voiceOrders.mediaLinkType().mediaIP().emissionMedia().framesNumber().IntValue;

                }
                return 0;
            }
        }
        /// <summary>
        /// Mirrors m_distantframesNumber. It uses encodingLaw of the first encodingParams entry in
        /// the newer layout and codageType in the older one.
        /// </summary>
        public int m_distantcodageType
        {
            get
            {
                if (m_PbxVersion >= (int)PbxVersionTrame.PbxVersionHighTrame)
                {
                    if (m_voiceOrders.HasMediaLinkType() && m_voiceOrders.mediaLinkType().IsNewMediaIP() && ((MediaLinkType)m_voiceOrders.mediaLinkType()).newMediaIP().EmissionMedia != null)
                    {
                        return ((NewMediaIP)m_voiceOrders.mediaLinkType().newMediaIP()).emissionMedia().encodingParams().Get(0).encodingLaw().IntValue;
                    }
                }
                else
                {
                    return m_voiceOrders.mediaLinkType().mediaIP().emissionMedia().codageType().IntValue;

                }
                return 0;
            }
        }

        /// <summary>
        /// Only the newer layout has a sub-law, the first encodingSubLaw entry. Both the older
        /// version and a missing NewMediaIP give 0.
        /// </summary>
        public int m_distantcodageSubType
        {
            get
            {
                if (m_PbxVersion >= (int)PbxVersionTrame.PbxVersionHighTrame)
                {
                    if (m_voiceOrders.HasMediaLinkType() && m_voiceOrders.mediaLinkType().IsNewMediaIP() && ((MediaLinkType)m_voiceOrders.mediaLinkType()).newMediaIP().EmissionMedia != null)
                    {
                        return ((NewMediaIP)m_voiceOrders.mediaLinkType().newMediaIP()).emissionMedia().encodingParams().Get(0).encodingSubLaw().Get(0).IntValue;
                    }
                }
                else
                {
                    return 0;

                }
                return 0;
            }
        }

        /// <summary>
        /// Formats the remote emission address bytes with ToolsBox.IpToString. Unlike the numeric
        /// getters, both layouts check presence here, and any exception is logged to the trace and
        /// the event log and turns into an empty string.
        /// </summary>
        public string m_distantNetwork
        {
            get
            {
                try
                {
                    Byte[] ipByte;

                    if (m_PbxVersion >= (int)PbxVersionTrame.PbxVersionHighTrame)
                    {
                        if (m_voiceOrders.HasMediaLinkType() && m_voiceOrders.mediaLinkType().IsNewMediaIP() && ((MediaLinkType)m_voiceOrders.mediaLinkType()).newMediaIP().EmissionMedia != null)
                        {
                            ipByte = ((NewMediaIP)m_voiceOrders.mediaLinkType().newMediaIP()).emissionMedia().distantNetwork().ByteArrayValue;
                            return ToolsBox.IpToString(ref ipByte);
                        }
                    }
                    else
                    {
                        if (m_voiceOrders.HasMediaLinkType() && m_voiceOrders.mediaLinkType().IsMediaIP() && ((MediaLinkType)m_voiceOrders.mediaLinkType()).mediaIP().EmissionMedia != null)
                        {
                            ipByte = m_voiceOrders.mediaLinkType().mediaIP().emissionMedia().distantNetwork().ByteArrayValue;
                            return ToolsBox.IpToString(ref ipByte);
                        }

                    }
                }
                catch (Exception e)
                {
                    TWS_Logger.ClTrace.WriteLine("Device {0} Exception {1}", m_Device, e.Message);
                    TWS_Logger.ClTraceEvt.WriteEvt(EEventDescription.VTIServer, EventLogEntryType.Error, m_Device, e.Message, e.Source, e.StackTrace);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the remote RTP TSAP id from whichever layout matches the frame version, and
        /// returns 0 when that layout or its emission media is absent.
        /// </summary>
        public int m_distantRTPTsapId
        {
            get
            {
                if (m_PbxVersion >= (int)PbxVersionTrame.PbxVersionHighTrame)
                {
                    if (m_voiceOrders.HasMediaLinkType() && m_voiceOrders.mediaLinkType().IsNewMediaIP() && ((MediaLinkType)m_voiceOrders.mediaLinkType()).newMediaIP().EmissionMedia != null)
                    {
                        return ((NewMediaIP)m_voiceOrders.mediaLinkType().newMediaIP()).emissionMedia().distantRTPTsapId().IntValue;
                    }
                }
                else
                {
                    if (m_voiceOrders.HasMediaLinkType() && m_voiceOrders.mediaLinkType().IsMediaIP() && ((MediaLinkType)m_voiceOrders.mediaLinkType()).mediaIP().EmissionMedia != null)
                    {
                        return m_voiceOrders.mediaLinkType().mediaIP().emissionMedia().distantRTPTsapId().IntValue;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// The newer branch tests NewMediaIP for null instead of calling IsNewMediaIP. The older
        /// branch reads MediaIP with no presence check, unlike m_distantRTPTsapId.
        /// </summary>
        public int m_distantRTCPTsapId
        {
            get
            {
                if (m_PbxVersion >= (int)PbxVersionTrame.PbxVersionHighTrame)
                {
                    if (m_voiceOrders.HasMediaLinkType() && m_voiceOrders.mediaLinkType().NewMediaIP != null && m_voiceOrders.mediaLinkType().newMediaIP().EmissionMedia != null)
                    {
                        return ((NewMediaIP)m_voiceOrders.mediaLinkType().newMediaIP()).emissionMedia().distantRTCPTsapId().IntValue;
                    }
                }
                else
                {
                    return m_voiceOrders.mediaLinkType().mediaIP().emissionMedia().distantRTCPTsapId().IntValue;

                }
                return 0;
            }
        }
        /// <summary>
        /// Reports the emission payload type only on the newer frame version when RtpPayloadTypes
        /// is present, and 0 otherwise.
        /// </summary>
        public int m_rtpPayloadType
        {
            get
            {
                if (m_PbxVersion >= (int)PbxVersionTrame.PbxVersionHighTrame && m_voiceOrders.HasRtpPayloadTypes())
                {
                    return (int)m_voiceOrders.RtpPayloadTypes.EmiRtpPayloadType;
                }

                return 0;
            }
        }

        /// <summary>
        /// Stores the values as given, without validation. Nothing in this method sends them.
        /// </summary>
        public void SetMediaConfig(string szIpVoice, int iPortVoice, string szCodec, int frameRate)
        {
            m_szIpVoice = szIpVoice;
            m_iPortVoice = iPortVoice;
            m_szCodec = szCodec;
            m_frameRate = frameRate;
        }

        /// <summary>
        /// Returns true to reject a repeat of the same action within DisabledDoubleClickTime
        /// seconds (default 1). For example, Answer at 0 s and Answer again at 0.4 s gives true,
        /// while Clear at 0.4 s gives false and becomes the recorded action. A rejected repeat does
        /// not refresh the timestamp, so the window counts from the last accepted action.
        /// </summary>
        public bool isLastActionTimeToShort(RaldaNo.EDeviceAction deviceAction)
        {
            lock (this) // on s'assure que cette méthode ne sera pas appelé en simultanée par un autre Thread
            {
                // -1 marks the setting as not yet loaded. If the parameter itself returns -1, the
                // check stays off, and the setting is re-read and the timestamp reset on every
                // call.
                if (disabledDoubleClickTime == -1)
                {
                    disabledDoubleClickTime = TWS_Context.CContext.Controllers.Parameters.GetValue<Int32>(MiscellaneousSettings.DisabledDoubleClickTime, 1, null);
                    m_lastActionDate = System.DateTime.Now;
                }

                if (disabledDoubleClickTime > -1)
                {
                    TWS_Logger.CLogger.Debug("DDT : Device {0} Ticks {1} dbt {2}", m_Device, (System.DateTime.Now - m_lastActionDate).Ticks, new TimeSpan(0, 0, disabledDoubleClickTime).Ticks);
                    TWS_Logger.CLogger.Debug("DDT : Device {0} Ticks {1} dbt {2}", m_Device, deviceAction, m_lastDeviceAction);

                    // A setting of 0 can never satisfy the elapsed-time test, so 0 also disables
                    // the guard.
                    if (((System.DateTime.Now - m_lastActionDate).Ticks < new TimeSpan(0, 0, disabledDoubleClickTime).Ticks) && (deviceAction == m_lastDeviceAction))
                    {
                        TWS_Logger.CLogger.Debug("DDT : Device {0} Retour isLastActionTimeToShort {1}", m_Device, true);
                        return true;
                    }
                }
            }

            // This runs outside the lock, so the update of the date and action is not covered by
            // it.
            m_lastActionDate = System.DateTime.Now;
            m_lastDeviceAction = deviceAction;

            return false;
        }

        /// <summary>
        /// The double-click guard runs before the null check. An attempt with a null telCom is
        /// therefore still recorded, and a valid retry inside the window returns DoubleClickTime.
        /// </summary>
        public RaldaNo.EError AlternateCall(ref TelComArgument telCom)
        {
            TWS_Logger.ClTrace.WriteLine("Appel de VTIAPI AlternateCall Device = {0}", m_Device);

            if (isLastActionTimeToShort(RaldaNo.EDeviceAction.Alternate))
            {
                return EError.DoubleClickTime;
            }

            if (telCom != null)
            {
                // Sends only if FacTel code 2 is advertised for the call. The request itself is a
                // fresh list holding just that one code.
                if (!isFactelActionOk(ref telCom, 2))
                {
                    TWS_Logger.ClTrace.WriteLine("VTIAPI AlternateCall Action non supporté Device = {0}", m_Device);
                    return EError.ActionNotSupported;
                }

                ActionCallList actionCallList = new ActionCallList();
                ActionChoice action = actionCallList.action_FacTel().NewElement();

                action.SetValue(2L);

                actionCallList.action_FacTel().Add(action);

                return SendAction_CallList(ref telCom, 2, actionCallList);
            }

            // This path returns UnknownConnection, a different member from the ConnectionUnknown
            // returned by the other call actions here.
            return EError.UnknownConnection;
        }
        /// <summary>
        /// Resolves only szActiveCall to a TelComArgument; a failed lookup reaches the ref overload
        /// as null.
        /// </summary>
        public override RaldaNo.EError AlternateCall(string szActiveCall, string szHeldCall)
        {
            TWS_Logger.ClTrace.WriteLine("Appel de VTIAPI AlternateCall Device = {1}, Active Call = {0}", szActiveCall, m_Device);

            TelComArgument telCom = getTelcom(szActiveCall);
            return AlternateCall(ref telCom);
        }
        public override RaldaNo.EError AlternateCallActive()
        {
            TWS_Logger.ClTrace.WriteLine("Appel de VTIAPI AlternateCallActive Device = {0}", m_Device);

            TelComArgument telCom = getActiveTelCom();
            return AlternateCall(ref telCom);
        }

        /// <summary>
        /// Prefers SpecialKeys code 38. If that is not advertised, it falls back to code 41 when it
        /// appears in the FacTel list, and in both cases sends through SendAction_SpecialKeys.
        /// </summary>
        public RaldaNo.EError AnswerCall(ref TelComArgument telCom)
        {
            TWS_Logger.ClTrace.WriteLine("Appel de VTIAPI AnswerCall Device = {0}", m_Device);

            if (isLastActionTimeToShort(RaldaNo.EDeviceAction.Answer))
            {
                return EError.DoubleClickTime;
            }

            if (telCom != null)
            {
                if (isSpecialKeysActionOk(ref telCom, 38))
                {
                    return SendAction_SpecialKeys(ref telCom, 1, 38L);
                }
                if (isFactelActionOk(ref telCom, 41))
                {
                    return SendAction_SpecialKeys(ref telCom, 1, 41L);
                }
                TWS_Logger.ClTrace.WriteLine("VTIAPI AnswerCall Action non supporté Device = {0}", m_Device);
                return EError.ActionNotSupported;
            }

            return EError.ConnectionUnknown;
        }
        public override RaldaNo.EError AnswerCall(string szCall)
        {
            TWS_Logger.ClTrace.WriteLine("Appel de VTIAPI AnswerCall Call= {1} Device = {0}", m_Device, szCall);

            // A null id returns before the ref overload, so it does not touch the double-click
            // timestamp.
            if (szCall == null)
            {
                return EError.ConnectionUnknown;
            }

            TelComArgument telCom = getTelcom(szCall);
            return AnswerCall(ref telCom);
        }
        /// <summary>
        /// Answers the connection that getQueueDeliveredConnection reports, by its connection id,
        /// so the answer goes through the string overload and its double-click guard.
        /// </summary>
        public override RaldaNo.EError AnswerCallQueued()
        {
            CGenericConnection deliveredConnection = getQueueDeliveredConnection();

            if (deliveredConnection != null)
            {
                TWS_Logger.ClTrace.WriteLine("Appel de VTIAPI AnswerCallQueued Device = {0} Connection = {1}", m_Device, deliveredConnection.m_connectionId);
                return AnswerCall(deliveredConnection.m_connectionId);
            }

            return EError.ConnectionUnknown;
        }

        /// <summary>
        /// Only records the number to auto-answer from and always reports Success.
        /// m_autoAnswerFromCaller keeps any value set earlier by AutoAnswerCallFrom2.
        /// </summary>
        public override RaldaNo.EError AutoAnswerCallFrom(string szFrom)
        {
            TWS_Logger.ClTrace.WriteLine("Device {0} - Appel de AutoAnswerCallFrom depuis {1}", m_Device, szFrom);

            m_autoAnswerFrom = szFrom;

            return EError.Success;
        }

        /// <summary>
        /// Sets both auto-answer filters together and always reports Success.
        /// </summary>
        public override RaldaNo.EError AutoAnswerCallFrom2(string szFrom, string szCaller)
        {
            TWS_Logger.ClTrace.WriteLine("Device {0} - Appel de AutoAnswerCallFrom avec option depuis {1}", m_Device, szFrom);

            m_autoAnswerFrom = szFrom;
            m_autoAnswerFromCaller = szCaller;

            return EError.Success;
        }

        /// <summary>
        /// Requires SpecialKeys code 100 for the call, and sends that code through
        /// SendAction_SpecialKeys.
        /// </summary>
        public RaldaNo.EError ClearConnection(ref TelComArgument telCom)
        {
            TWS_Logger.ClTrace.WriteLine("Appel de VTIAPI ClearConnection Device = {0}", m_Device);

            if (isLastActionTimeToShort(RaldaNo.EDeviceAction.Clear))
            {
                return EError.DoubleClickTime;
            }

            if (telCom != null)
            {
                if (!isSpecialKeysActionOk(ref telCom, 100))
                {
                    TWS_Logger.ClTrace.WriteLine("VTIAPI ClearConnection Action non supporté Device = {0}", m_Device);
                    return EError.ActionNotSupported;
                }
                else
                {
                    return SendAction_SpecialKeys(ref telCom, 1, 100L);
                }
            }

            return EError.ConnectionUnknown;
        }
        public override RaldaNo.EError ClearConnectionActive()
        {
            TWS_Logger.ClTrace.WriteLine("Appel de VTIAPI ClearConnectionActive Device = {0}", m_Device);

            TelComArgument telCom = getActiveTelCom();
            return ClearConnection(ref telCom);
        }
        public override RaldaNo.EError ClearConnection(string szCall)
        {
            TWS_Logger.ClTrace.WriteLine("Appel de VTIAPI ClearConnection Call = {0} Device = {1}", szCall, m_Device);

            TelComArgument telCom = getTelcom(szCall);
            return ClearConnection(ref telCom);
        }

        /// <summary>
        /// Built like AlternateCall, but it checks and sends FacTel code 3; the second argument to
        /// SendAction_CallList is 2 in both methods.
        /// </summary>
        public RaldaNo.EError ConferenceCall(ref TelComArgument telCom)
        {
            TWS_Logger.ClTrace.WriteLine("Appel de VTIAPI ConferenceCall Device= {0}", m_Device);

            if (isLastActionTimeToShort(RaldaNo.EDeviceAction.Conference))
            {
                return EError.DoubleClickTime;
            }

            if (telCom != null)
            {
                if (!isFactelActionOk(ref telCom, 3))
                {
                    TWS_Logger.ClTrace.WriteLine("VTIAPI ConferenceCall Action non supporté Device = {0}", m_Device);
                    return EError.ActionNotSupported;
                }

                ActionCallList actionCallList = new ActionCallList();
                ActionChoice action = actionCallList.action_FacTel().NewElement();

                action.SetValue(3L);

                actionCallList.action_FacTel().Add(action);

                return SendAction_CallList(ref telCom, 2, actionCallList);
            }

            return EError.ConnectionUnknown;
        }
    }
}
