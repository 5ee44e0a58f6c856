/*
 * Implements the forwarding and offered-call operations of Device. Forward targets are only stored
 * in the local m_forwardInfo record, while callback, reject, answer and forward-on-accept each
 * send an action for a TelComArgument through SendAction_Factel or SendAction_CallList. The
 * string-keyed and active-call overloads only look up the telCom and delegate to the ref
 * overloads, which hold the null check (ecNullPointer) and the isFactelActionOk permission check
 * (ecBadParameter). SetForward, SetAllForwards and AnswerOfferingCall lock on the device instance,
 * so these three do not interleave on one device. The device-set methods report which
 * configuration sets the device exposes.
 */
using System;
using System.Collections.Generic;
using System.Timers;

using Telvirex.TWS.GenericClass;
using RaldaNo;
using DorsaLix;
using PopcV3;

using CLogger = TWS_Logger;
using InsParam = PopcV3.MODULEPOPC;
using Daltatia.Asn1RT.Type;

namespace Telvirex.TWS.Server.VTI
{
    public partial class Device : CGenericDevice, IDevice
    {
        #region overridable functions (IGenericDevice)

        public override EError TransferCallActive()
        {
            CLogger.ClTrace.WriteLine(LogStrings.de_device_function_generic_transfercallactive, m_Device);


            // The transfer of the active call is carried out by clearing its connection on this
            // device, and the result of ClearConnection is returned as is.
            InsParam.TelComArgument telCom = getActiveTelCom();
            return ClearConnection(ref telCom);
        }

        public override int QueryAgentState()
        {
            // Returns the agent state cached on the device; no request is sent.
            return m_agentState;
        }

        public override EError QueryDevice(short intFeature, ref Int64 Id)
        {
            return EError.ecSuccess;
        }

        public override EError SetForward(short intFeature, short intForwardType, string szForwardNum, ref Int64 Id)
        {
            EError res = EError.ecSuccess;

            CLogger.ClTrace.WriteLine(LogStrings.vti_cgdservice_enter_setforward_values, m_Device, intFeature, intForwardType, szForwardNum);

            // Locking on the instance keeps this write from interleaving with SetAllForwards or
            // AnswerOfferingCall on the same device.
            lock (this)
            {
                try
                {
                    // Forward types come in pairs that write the same field, e.g. 14 or 15 both
                    // set ImmInt and 6 or 7 set BusyInt. A type outside 0 to 17 matches no case,
                    // leaves m_forwardInfo untouched and still returns ecSuccess. Only the local
                    // record changes here; nothing is sent.
                    switch (intForwardType)
                    {
                        case 0:
                        case 1:
                            m_forwardInfo.Imm = szForwardNum;
                            break;
                        case 14:
                        case 15:
                            m_forwardInfo.ImmInt = szForwardNum;
                            break;
                        case 16:
                        case 17:
                            m_forwardInfo.ImmExt = szForwardNum;
                            break;
                        case 2:
                        case 3:
                            m_forwardInfo.Busy = szForwardNum;
                            break;
                        case 6:
                        case 7:
                            m_forwardInfo.BusyInt = szForwardNum;
                            break;
                        case 8:
                        case 9:
                            m_forwardInfo.BusyExt = szForwardNum;
                            break;
                        case 4:
                        case 5:
                            m_forwardInfo.NoAns = szForwardNum;
                            break;
                        case 10:
                        case 11:
                            m_forwardInfo.NoAnsInt = szForwardNum;
                            break;
                        case 12:
                        case 13:
                            m_forwardInfo.NoAnsExt = szForwardNum;
                            break;
                    }
                }

                catch (Exception ex)
                {
                    CLogger.CLogger.Error(ex, true);
                    // A failure while storing is logged and reported as ecVTIfailed instead of
                    // propagating.
                    res = EError.ecVTIfailed;
                }
            }
            return res;
        }

        public override CForwardInfo SetAllForwards(CForwardInfo fwdToDelete, CForwardInfo fwdToSet)
        {
            CLogger.ClTrace.WriteLine(LogStrings.de_device_function_specific_values, m_Device);

            lock (this)
            {
                try
                {
                    #region Effacement
                    // For each of the nine forward fields, the field is cleared when fwdToDelete
                    // carries any non-empty value there; that value is not compared with the
                    // current one. The field is then overwritten when fwdToSet carries one.
                    // Because the set runs second, it wins: delete Busy='100' and set Busy='200'
                    // leaves Busy='200'. A null argument skips all of its checks, and fields empty
                    // in both arguments keep their current value.
                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.Imm))
                    {
                        m_forwardInfo.Imm = string.Empty;
                    }
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.Imm))
                    {
                        m_forwardInfo.Imm = fwdToSet.Imm;
                    }

                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.ImmInt))
                    {
                        m_forwardInfo.ImmInt = string.Empty;
                    }
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.ImmInt))
                    {
                        m_forwardInfo.ImmInt = fwdToSet.ImmInt;
                    }

                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.ImmExt))
                    {
                        m_forwardInfo.ImmExt = string.Empty;
                    }
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.ImmExt))
                    {
                        m_forwardInfo.ImmExt = fwdToSet.ImmExt;
                    }

                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.NoAns))
                    {
                        m_forwardInfo.NoAns = string.Empty;
                    }
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.NoAns))
                    {
                        m_forwardInfo.NoAns = fwdToSet.NoAns;
                    }

                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.NoAnsInt))
                    {
                        m_forwardInfo.NoAnsInt = string.Empty;
                    }
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.NoAnsInt))
                    {
                        m_forwardInfo.NoAnsInt = fwdToSet.NoAnsInt;
                    }

                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.NoAnsExt))
                    {
                        m_forwardInfo.NoAnsExt = string.Empty;
                    }
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.NoAnsExt))
                    {
                        m_forwardInfo.NoAnsExt = fwdToSet.NoAnsExt;
                    }

                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.Busy))
                    {
                        m_forwardInfo.Busy = string.Empty;
                    }
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.Busy))
                    {
                        m_forwardInfo.Busy = fwdToSet.Busy;
                    }

                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.BusyInt))
                    {
                        m_forwardInfo.BusyInt = string.Empty;
                    }
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.BusyInt))
                    {
                        m_forwardInfo.BusyInt = fwdToSet.BusyInt;
                    }

                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.BusyExt))
                    {
                        m_forwardInfo.BusyExt = string.Empty;
                    }
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.BusyExt))
                    {
                        m_forwardInfo.BusyExt = fwdToSet.BusyExt;
                    }
                    #endregion               
                }
                catch (Exception ex)
                {
                    // An exception ends the remaining fields midway: fields already processed keep
                    // their new values, and the record is still returned without an error code.
                    CLogger.CLogger.Error(ex, true);
                }
            }
            // Returns the device's forward record as it stands after the updates, on success or
            // failure alike.
            return m_forwardInfo;
        }

        #endregion

        public EError CallbackConnection(ref InsParam.TelComArgument telCom)
        {
            CLogger.ClTrace.WriteLine(LogStrings.de_device_function_generic_callbackconnection, m_Device);

            // A null telCom yields ecNullPointer. Otherwise the same action code 12 is first
            // checked with isFactelActionOk on this telCom and then passed to SendAction_Factel,
            // so a refused action never reaches the send.
            if (telCom != null)
            {                
                if (!isFactelActionOk(ref telCom, 12))
                {
                    CLogger.ClTrace.WriteLine(LogStrings.de_device_function_generic_callbackconnection_status, m_Device);
                    return EError.ecBadParameter;
                }
                return SendAction_Factel(ref telCom, 1, 12);
            }
            return EError.ecNullPointer;
        }

        public override EError CallbackConnectionActive()
        {
            CLogger.ClTrace.WriteLine(LogStrings.de_device_function_generic_callbackconnection_active, m_Device);
            // Resolves the device's active telCom and reuses the ref overload, which handles a
            // null result and the permission check.
            InsParam.TelComArgument telCom = getActiveTelCom();
            return CallbackConnection(ref telCom);
        }

        public override EError CallbackConnection(string szCall)
        {
            CLogger.ClTrace.WriteLine(LogStrings.de_device_function_generic_callbackconnection_generic, szCall, m_Device);
            // Here the call is looked up with getTelcom by szCall, whereas the reject and accept
            // string overloads use getTelcomByCCoId and test the id for null first.
            InsParam.TelComArgument telCom = getTelcom(szCall);
            return CallbackConnection(ref telCom);
        }

        public EError RejectOfferingCall(ref InsParam.TelComArgument telCom)
        {
            CLogger.ClTrace.WriteLine(LogStrings.de_device_function_generic_rejectofferingcall);

            // Unlike AnswerOfferingCall, this path takes no lock. The action list holds one FacTel
            // element set to 40, the code just checked, and is sent with SendAction_CallList using
            // 2 rather than through SendAction_Factel.
            if (telCom != null)
            {
                if (!isFactelActionOk(ref telCom, 40))
                {
                    CLogger.ClTrace.WriteLine(LogStrings.de_device_function_generic_rejectofferingcall_status, m_Device);
                    return EError.ecBadParameter;
                }
                InsParam.ActionCallList actions = new InsParam.ActionCallList();
                // The element is created from the list's own FacTel sequence, given the action
                // value and then appended; the casts through object bridge the ActionChoice and
                // _element_ types of the ASN.1 classes.
                InsParam.ActionChoice action = ((InsParam.ActionChoiceSeqOf32)actions.action_FacTel()).NewElement();
                ((Asn1EnumeratedType)action).SetValue(40);
                ((InsParam.ActionChoiceSeqOf32)actions.action_FacTel()).Add((InsParam.ActionChoiceSeqOf32._element_)(object)action);
                return SendAction_CallList(ref telCom, 2, actions);
            }
            return EError.ecNullPointer;

        }


        public override EError RejectOfferingCall(string telcomId)
        {
            CLogger.ClTrace.WriteLine(LogStrings.de_device_function_generic_rejectofferingcall_withparamter, telcomId, m_Device);

            // A null id is rejected before the lookup; whatever getTelcomByCCoId returns goes to
            // the ref overload, which reports ecNullPointer if it is null.
            if (telcomId == null)
            {
                return EError.ecNullPointer;
            }
            InsParam.TelComArgument telCom = getTelcomByCCoId(telcomId);
            return RejectOfferingCall(ref telCom);
        }

        public EError AnswerOfferingCall(ref InsParam.TelComArgument telCom)
        {
            CLogger.ClTrace.WriteLine(LogStrings.de_device_function_generic_answerofferingcall, m_Device);
            if (telCom != null)
            {
                // The lock covers both the permission check and the send, so SetForward or
                // SetAllForwards cannot run between them on this device.
                lock (this)
                {
                    if (!isFactelActionOk(ref telCom, 39))
                    {
                        CLogger.ClTrace.WriteLine(LogStrings.de_device_function_generic_answerofferingcall_status, m_Device);
                        return EError.ecBadParameter;
                    }
                    InsParam.ActionCallList actions = new InsParam.ActionCallList();
                    InsParam.ActionChoice action = ((InsParam.ActionChoiceSeqOf32)actions.action_FacTel()).NewElement();
                    ((Asn1EnumeratedType)action).SetValue(39);
                    ((InsParam.ActionChoiceSeqOf32)actions.action_FacTel()).Add((InsParam.ActionChoiceSeqOf32._element_)(object)action);
                    return SendAction_CallList(ref telCom, 2, actions);
                }
            }
            return EError.ecNullPointer;
        }

        public EError AcceptOfferingCallWithForwardInfo(ref InsParam.TelComArgument telCom, string szForwardNumber, int delay)
        {
            CLogger.ClTrace.WriteLine(LogStrings.de_device_function_generic_acceptcallwithforwardinfo, m_Device);

            if (telCom != null)
            {
                // Four checks must all pass before anything is written, and each returns
                // ecBadParameter with its own trace: action 39 allowed, a second com part present,
                // that part being a number, and that number's action list holding a forward
                // action. The same com2/comNum/actionNumList chain is walked again below, so these
                // checks guard it.
                if (!isFactelActionOk(ref telCom, 39))
                {
                    CLogger.ClTrace.WriteLine(LogStrings.de_device_function_generic_answerofferingcall_status, m_Device);
                    return EError.ecBadParameter;
                }
                if (!telCom.HasCom2())
                {
                    CLogger.ClTrace.WriteLine(LogStrings.de_device_function_generic_answerofferingcall_status_general, m_Device);
                    return EError.ecBadParameter;
                }
                if (!((InsParam.Com)telCom.com2()).IsComNum())
                {
                    CLogger.ClTrace.WriteLine(LogStrings.de_device_function_generic_answerofferingcall_status_unavailablecom, m_Device);
                    return EError.ecBadParameter;
                }
                if (!((InsParam.ActionNumList)((InsParam.Num)((InsParam.Com)telCom.com2()).comNum()).actionNumList()).HasAction_Forward())
                {
                    CLogger.ClTrace.WriteLine(LogStrings.de_device_function_generic_answerofferingcall_status_unavailablefwd, m_Device);
                    return EError.ecBadParameter;
                }

                // szForwardNumber must not be null; the buffer is sized to the string's length
                // before ToolsBox.StringToByte fills it.
                byte[] telNumber = new byte[szForwardNumber.Length];
                ToolsBox.StringToByte(szForwardNumber, ref telNumber);
                // forwardData receives the delay first, then is copied into the delayedForward of
                // forwardParams, which in turn becomes the forward entry's parameters; in this
                // overload the forward mode is fixed at 9.
                InsParam.ForwardInfo._forwardParams forwardParams = new InsParam.ForwardInfo._forwardParams();
                InsParam.ForwardParams._delayedForward forwardData = new InsParam.ForwardParams._delayedForward();
                // seqForward is taken from the forward action of the incoming telCom's number; the
                // lines below fill its number, mode and parameters before telCom is passed to
                // SendAction_CallList.
                InsParam.ActionNumList._action_Forward seqForward = ((InsParam.ActionNumList)((InsParam.Num)((InsParam.Com)telCom.com2()).comNum()).actionNumList()).action_Forward();

                ((Asn1OctetStringType)((InsParam.DirectoryNumber)((InsParam.ForwardInfo)seqForward).forwardNumber()).internalNumber()).SetValue(telNumber);
                ((Asn1EnumeratedType)((InsParam.ForwardInfo)seqForward).forwardMode()).SetValue(9);
                ((Asn1IntegerType)forwardData).SetValue(delay);
                ((InsParam.TempoSec)((InsParam.ForwardParams)forwardParams).delayedForward()).SetValue((Asn1IntegerType)forwardData);
                ((InsParam.ForwardParams)((InsParam.ForwardInfo)seqForward).forwardParams()).SetValue((InsParam.ForwardParams)forwardParams);

                // The list sent carries the single FacTel code 27, which differs from the 39
                // checked above; it goes out through SendAction_CallList with 2, like the reject
                // and answer paths.
                InsParam.ActionCallList actions = new InsParam.ActionCallList();
                InsParam.ActionChoice action = ((InsParam.ActionChoiceSeqOf32)actions.action_FacTel()).NewElement();
                ((Asn1EnumeratedType)action).SetValue(27);
                ((InsParam.ActionChoiceSeqOf32)actions.action_FacTel()).Add((InsParam.ActionChoiceSeqOf32._element_)(object)action);
                return SendAction_CallList(ref telCom, 2, actions);
            }
            return EError.ecNullPointer;
        }

        /// <summary>
        /// Same checks, forward filling and send as the overload above, except that forwardMode
        /// comes from the caller instead of the fixed 9; the string overload below uses the
        /// fixed-mode one.
        /// </summary>
        public EError AcceptOfferingCallWithForwardInfo(ref InsParam.TelComArgument telCom, string szForwardNumber, int delay, int forwardMode)
        {
            CLogger.ClTrace.WriteLine(LogStrings.de_device_function_generic_acceptcallwithforwardinfo, m_Device);

            if (telCom != null)
            {
                if (!isFactelActionOk(ref telCom, 39))
                {
                    CLogger.ClTrace.WriteLine(LogStrings.de_device_function_generic_answerofferingcall_status, m_Device);
                    return EError.ecBadParameter;
                }
                if (!telCom.HasCom2())
                {
                    CLogger.ClTrace.WriteLine(LogStrings.de_device_function_generic_answerofferingcall_status_general, m_Device);
                    return EError.ecBadParameter;
                }
                if (!((InsParam.Com)telCom.com2()).IsComNum())
                {
                    CLogger.ClTrace.WriteLine(LogStrings.de_device_function_generic_answerofferingcall_status_unavailablecom, m_Device);
                    return EError.ecBadParameter;
                }
                if (!((InsParam.ActionNumList)((InsParam.Num)((InsParam.Com)telCom.com2()).comNum()).actionNumList()).HasAction_Forward())
                {
                    CLogger.ClTrace.WriteLine(LogStrings.de_device_function_generic_answerofferingcall_status_unavailablefwd, m_Device);
                    return EError.ecBadParameter;
                }

                byte[] telNumber = new byte[szForwardNumber.Length];
                ToolsBox.StringToByte(szForwardNumber, ref telNumber);
                InsParam.ForwardInfo._forwardParams forwardParams = new InsParam.ForwardInfo._forwardParams();
                InsParam.ForwardParams._delayedForward forwardData = new InsParam.ForwardParams._delayedForward();
                InsParam.ActionNumList._action_Forward seqForward = ((InsParam.ActionNumList)((InsParam.Num)((InsParam.Com)telCom.com2()).comNum()).actionNumList()).action_Forward();

                ((Asn1OctetStringType)((InsParam.DirectoryNumber)((InsParam.ForwardInfo)seqForward).forwardNumber()).internalNumber()).SetValue(telNumber);
                ((Asn1EnumeratedType)((InsParam.ForwardInfo)seqForward).forwardMode()).SetValue(forwardMode);
                ((Asn1IntegerType)forwardData).SetValue(delay);
                ((InsParam.TempoSec)((InsParam.ForwardParams)forwardParams).delayedForward()).SetValue((Asn1IntegerType)forwardData);
                ((InsParam.ForwardParams)((InsParam.ForwardInfo)seqForward).forwardParams()).SetValue((InsParam.ForwardParams)forwardParams);

                InsParam.ActionCallList actions = new InsParam.ActionCallList();
                InsParam.ActionChoice action = ((InsParam.ActionChoiceSeqOf32)actions.action_FacTel()).NewElement();
                ((Asn1EnumeratedType)action).SetValue(27);
                ((InsParam.ActionChoiceSeqOf32)actions.action_FacTel()).Add((InsParam.ActionChoiceSeqOf32._element_)(object)action);
                return SendAction_CallList(ref telCom, 2, actions);
            }
            return EError.ecNullPointer;
        }

        public override EError AcceptOfferingCall(string telcomId)
        {
            CLogger.ClTrace.WriteLine(LogStrings.de_device_function_generic_acceptcall_withparameter, telcomId, m_Device);
            if (telcomId == null)
            {
                return EError.ecNullPointer;
            }
            InsParam.TelComArgument telCom = getTelcomByCCoId(telcomId);
            // Accepting an offered call by id is the plain answer path: the telCom found by
            // getTelcomByCCoId goes to AnswerOfferingCall with code 39 and no forward data.
            return AnswerOfferingCall(ref telCom);
        }

        public override EError AcceptOfferingCallWithForwardInfo(string telcomId, string szForwardNumber, int delay)
        {
            CLogger.ClTrace.WriteLine(LogStrings.de_device_function_generic_acceptcallwithforwardinfo_withparameter, telcomId, m_Device, szForwardNumber);

            if (telcomId == null)
            {
                return EError.ecNullPointer;
            }
            InsParam.TelComArgument telCom = getTelcomByCCoId(telcomId);
            // Resolves the call by CCoId and uses the fixed-mode overload, so forward mode 9 is
            // applied; szForwardNumber is only read after that overload's four checks pass.
            return AcceptOfferingCallWithForwardInfo(ref telCom, szForwardNumber, delay);
        }

        public override CGenericDeviceSet[] getMyDeviceSetList()
        {
            List<CGenericDeviceSet> lstLLT = new List<CGenericDeviceSet>();

            // A one-number device exposes two sets, CCS and CTS; any other device gets only the
            // CCS set. For example, m_Device '3000' gives '3000_CCS-Device' and '3000_CTS-Device'.
            // All sets share the device's pbx and protocol types and pass true and empty strings
            // for the remaining arguments.
            if (m_CDevice.IsOneNumber)
            {
                lstLLT.Add(new CGenericDeviceSet(string.Format("{0}_CCS-Device", m_Device), PRO_CCS2_Configuration, m_pbxType, m_ProtocolType, string.Empty, true, string.Empty));
                lstLLT.Add(new CGenericDeviceSet(string.Format("{0}_CTS-Device", m_Device), CTS_Configuration, m_pbxType, m_ProtocolType, string.Empty, true, string.Empty));
            }
            else
            {
                lstLLT.Add(new CGenericDeviceSet(string.Format("{0}_CCS-Device", m_Device), PRO_CCS2_Configuration, m_pbxType, m_ProtocolType, string.Empty, true, string.Empty));
            }
            return lstLLT.ToArray();
        }


        public override EError setMyActiveDeviceSet(string szId)
        {
            // Not usefull.
            return EError.ecSuccess;
        }

        /// <summary>
        /// Like setMyActiveDeviceSet, the name is ignored and ecSuccess is returned, so no set from
        /// getMyDeviceSetList is selected here.
        /// </summary>
        public override EError setMyActiveDeviceSetByName(string szName)
        {
            // Not usefull.
            return EError.ecSuccess;
        }
    }
}
