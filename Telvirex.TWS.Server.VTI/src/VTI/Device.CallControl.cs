/*
 * Carries out call-control requests for a device, such as conference, consultation, divert,
 * intrude, hold, intercept, make call, reconnect, retrieve and transfer, by building ASN.1 action
 * lists and sending them. The string-based overloads turn a call identifier, or the active or
 * offering call, into a TelComArgument and pass it to ref overloads. These check the actions
 * allowed in com2 and send through the SendAction_* helpers. Many methods first ask
 * isLastActionTimeToShort about an action kind and return Failed if it says yes, and several set
 * m_lastDeviceAction before sending, so that shared field gates later requests. MakeCall and
 * InterceptCallCTI instead change m_pretelCom and send it in the shared m_pdu through m_provider.
 */
using System;
using Telvirex.TWS.GenericClass;
using System.Diagnostics;
using RaldaNo;
using TWS_Context;
using TWS_Interfaces;
using PopcV3.MODULEPOPC;
using PopcV3.Remote_Operations_Generic_ROS_PDUs;
using Daltatia.Asn1RT.Type;

namespace Telvirex.TWS.Server.VTI
{
	public partial class Device : Telvirex.TWS.GenericClass.CGenericDevice, IDevice
	{
		#region IDevice IMPLEMENTATION
		/// <summary>
		/// Both identifiers must have at least two characters, since the first two are cut off
		/// before comparing. If both name the same call, that single call is conferenced through
		/// the ref overload. Otherwise a CConferenceCall built from the two identifiers does the
		/// work and its Start result is returned.
		/// </summary>
		public override RaldaNo.EError ConferenceCall(string szCall, string szHeldCall)
		{
			TWS_Logger.ClTrace.WriteLine("Device::ConferenceCall",
				this.m_Device, szCall);

			// test merge on a simple call
			var CallID = szCall.Substring(2, szCall.Length - 2);



			// Example: "ab123" and "cd123" both reduce to "123", so the single-call path is taken.
			if (szHeldCall.Substring(2, szHeldCall.Length - 2) == CallID)
			{
				var telCom = getTelcom(szCall);
				return this.ConferenceCall(ref telCom);
			}

			// The two-call case is left to CConferenceCall; this method only passes on the result
			// of Start.
			var confermCall = new CConferenceCall(this, szCall, szHeldCall);

			return confermCall.Start();
		}
		/// <summary>
		/// Uses whatever getActiveTelCom returns and leaves null handling to the ref overload.
		/// </summary>
		public override RaldaNo.EError ConferenceCallActive()
		{
			TWS_Logger.ClTrace.WriteLine("Device::ConferenceCallActive",
				this.m_Device);

			var telCom = getActiveTelCom();
			return this.ConferenceCall(ref telCom);
		}
		/// <summary>
		/// Checks run in order: the rate check, then that telCom is not null, then that com2
		/// exists, that its ComNum is set and that its action list offers MakeConsultCall. Each
		/// missing part returns NoPermission, and a null telCom returns BadCondition. Only after
		/// all checks pass is a new action list sent.
		/// </summary>
		public RaldaNo.EError ConsultationCall(ref PopcV3.MODULEPOPC.TelComArgument telCom, String szTo)
		{
			TWS_Logger.ClTrace.WriteLine("Device::ConsultationCall",
				this.m_Device, szTo);
			if (this.isLastActionTimeToShort(RaldaNo.EDeviceAction.DA_ConsultationCall))
				return RaldaNo.EError.Failed;
			if (telCom != null)
			{
				if (!telCom.HasCom2())
				{
					TWS_Logger.ClTrace.WriteLine("Device::ConsultationCall : Miss Com2 in telcom.",
						this.m_Device);
					return RaldaNo.EError.NoPermission;
				}
				// The same message is logged for each of the three permission failures, so the log
				// does not tell them apart.
				if (((PopcV3.MODULEPOPC.Com)telCom.com2()).ComNum == null)
				{
					TWS_Logger.ClTrace.WriteLine("Device::ConsultationCall : Miss Com2 in telcom.",
						this.m_Device);
					return RaldaNo.EError.NoPermission;
				}
				if (!((PopcV3.MODULEPOPC.ActionNumList)((PopcV3.MODULEPOPC.Num)((PopcV3.MODULEPOPC.Com)telCom.com2()).comNum()).actionNumList()).HasAction_MakeConsultCall())
				{
					TWS_Logger.ClTrace.WriteLine("Device::ConsultationCall : Miss Com2 in telcom.",
						this.m_Device);
					return RaldaNo.EError.NoPermission;
				}
				// A new ActionNumList is filled in rather than the one received in com2, so only
				// the consultation action is sent.
				var actionList = new PopcV3.MODULEPOPC.ActionNumList();
				// One byte per character of szTo; a null szTo throws here.
				byte[] toBytes = new byte[szTo.Length];
				ToolsBox.StringToByte(szTo, ref toBytes);
				((Asn1OctetStringType)((PopcV3.MODULEPOPC.NumToolbox)actionList.action_MakeConsultCall()).returnValue()).SetValue(toBytes);
				((Asn1IntegerType)((PopcV3.MODULEPOPC.NumToolbox)actionList.action_MakeConsultCall()).dialNormal()).SetValue(1);
				// Recorded before the send, so the next isLastActionTimeToShort check sees this
				// consultation even if the send fails.
				this.m_lastDeviceAction = RaldaNo.EDeviceAction.DA_ConsultationCall;
				// Every NumList send in this file passes 2, while the Factel, SpecialKeys and
				// CallList sends pass 1.
				return this.SendAction_NumList(ref telCom, 2, actionList);
			}
			return RaldaNo.EError.BadCondition;
		}
		/// <summary>
		/// Resolves the call identifier with getTelcom and delegates; isTransfer plays no part
		/// here.
		/// </summary>
		public override RaldaNo.EError ConsultationCall(String szCall, String szTo, bool isTransfer = false)
		{
			TWS_Logger.ClTrace.WriteLine("Device::ConsultationCall",
				this.m_Device, szTo);
			var Telcom = getTelcom(szCall);

			return this.ConsultationCall(ref Telcom, szTo);
		}
		public override RaldaNo.EError ConsultationCallActive(String szTo)
		{
			TWS_Logger.ClTrace.WriteLine("Device::ConsultationCallActive",
				this.m_Device, szTo);

			var telCom = getActiveTelCom();
			return this.ConsultationCall(ref telCom, szTo);
		}
		/// <summary>
		/// Has no rate check of its own; the callers that need one do it first. It needs a ComNum
		/// in com2 that offers Redirect, else NoPermission; a null telCom gives BadCondition. The
		/// request is sent as a Redirect action carrying szTo with dialNormal set to 1.
		/// </summary>
		public RaldaNo.EError DivertCall(ref PopcV3.MODULEPOPC.TelComArgument telCom, String szTo)
		{
			TWS_Logger.ClTrace.WriteLine("Device::DivertCall",
				this.m_Device, szTo);
			if (telCom != null)
			{
				if (((PopcV3.MODULEPOPC.Com)telCom.com2()).ComNum == null)
				{
					TWS_Logger.ClTrace.WriteLine("Device::DivertCall : Miss ComNum in telcom.com2.",
						this.m_Device);
					return RaldaNo.EError.NoPermission;
				}
				if (!((PopcV3.MODULEPOPC.ActionNumList)((PopcV3.MODULEPOPC.Num)((PopcV3.MODULEPOPC.Com)telCom.com2()).comNum()).actionNumList()).HasAction_Redirect())
				{
					TWS_Logger.ClTrace.WriteLine("Device::DivertCall : Miss ComNum in telcom.com2.",
						this.m_Device);
					return RaldaNo.EError.NoPermission;
				}
				var actionList = new PopcV3.MODULEPOPC.ActionNumList();
				byte[] toBytes = new byte[szTo.Length];
				ToolsBox.StringToByte(szTo, ref toBytes);
				((Asn1OctetStringType)((PopcV3.MODULEPOPC.NumToolbox)actionList.action_Redirect()).returnValue()).SetValue(toBytes);
				((Asn1IntegerType)((PopcV3.MODULEPOPC.NumToolbox)actionList.action_Redirect()).dialNormal()).SetValue(1);
				// Every other case marks this as a plain DA_DivertCall.
				if (this.m_lastDeviceAction != RaldaNo.EDeviceAction.DA_DivertCallFromQueue) //Do not reset forwarding from queues
					this.m_lastDeviceAction = RaldaNo.EDeviceAction.DA_DivertCall;
				return this.SendAction_NumList(ref telCom, 2, actionList);
			}
			return RaldaNo.EError.BadCondition;
		}
		/// <summary>
		/// The target is stored on the connection before the divert is sent, so it stays set even
		/// when the divert is refused.
		/// </summary>
		public override RaldaNo.EError DivertCall(String szCall, String szTo)
		{
			TWS_Logger.ClTrace.WriteLine("Device::DivertCall",
				this.m_Device, szTo);

			var telCom = getTelcom(szCall);
			// The connection is looked up by the same identifier as the call; the forwarded user
			// is only set when an entry is found.
			var connection = (Telvirex.TWS.GenericClass.CGenericConnection)p_genericConnections[szCall];
			if (connection != null)
			{
				// m_needUpdate flags the new forwarded user so it can be picked up as changed.
				connection.genericForwardedUser = new CGenericUser(m_domainGuid, connection.m_connectionDirection, szTo);
				connection.genericForwardedUser.m_needUpdate = true;
			}
			return this.DivertCall(ref telCom, szTo);
		}

		/// <summary>
		/// Rate-checked against the queue divert kind, then handled like DivertCall(string,
		/// string). The difference is an optional dial prefix.
		/// </summary>
		public override RaldaNo.EError DivertCallFromQueue(String szCall, String szTo)
		{
			TWS_Logger.ClTrace.WriteLine("Device::DivertCall", this.m_Device, szTo);
			if (this.isLastActionTimeToShort(RaldaNo.EDeviceAction.DA_DivertCallFromQueue))
				return RaldaNo.EError.Failed;

			var telCom = getTelcom(szCall);
			var connection = (CGenericConnection)p_genericConnections[szCall];
			if (connection != null)
			{
				connection.genericForwardedUser = new CGenericUser(m_domainGuid, connection.m_connectionDirection, szTo);
				connection.genericForwardedUser.m_needUpdate = true;
			}

			// When a bypass code is set it is put in front of the dialed number only. For example,
			// code "*9" and szTo "1234" dial "*91234", while the forwarded user keeps "1234".
			if (!string.IsNullOrEmpty(m_BypassForwardCodeForQueues))
			{
				TWS_Logger.ClTrace.WriteLine("Device::DivertCall", this.m_Device, m_BypassForwardCodeForQueues + szTo);
				return this.DivertCall(ref telCom, m_BypassForwardCodeForQueues + szTo);
			}

			return this.DivertCall(ref telCom, szTo);
		}
		
		/// <summary>
		/// Diverts the offering call from getOfferingTelCom, not the active one.
		/// </summary>
		public override RaldaNo.EError DivertCallActive(String szTo)
		{
			TWS_Logger.ClTrace.WriteLine("VTI::Device::DivertCallActive",
				this.m_Device, szTo);

			var telCom = getOfferingTelCom();
			return this.DivertCall(ref telCom, szTo);
		}
		/// <summary>
		/// Finds the connection delivered from a queue and diverts it by its identifier. Returns
		/// BadCondition if there is none, and Failed if the last divert was too recent.
		/// </summary>
		public override RaldaNo.EError DivertCallQueued(String szTo)
		{
			TWS_Logger.ClTrace.WriteLine("VTI::Device::DivertCallQueued",
				this.m_Device);
			if (this.isLastActionTimeToShort(RaldaNo.EDeviceAction.DA_DivertCall))
				return RaldaNo.EError.Failed;

			var conn = this.getQueueDeliveredConnection();
			if (conn != null)
				return DivertCall(conn.m_connectionId, szTo);
			else
				return RaldaNo.EError.BadCondition;
		}
		/// <summary>
		/// Allowed only when factel action 11 passes isFactelActionOk; it then sends that same code
		/// with SendAction_Factel. A null telCom returns BadCondition.
		/// </summary>
		public RaldaNo.EError IntrudeConnection(ref PopcV3.MODULEPOPC.TelComArgument telCom)
		{
			TWS_Logger.ClTrace.WriteLine("VTI::Device::IntrudeConnection",
				this.m_Device);
			if (telCom != null)
			{
				if (!this.isFactelActionOk(ref telCom, 11))
				{
					TWS_Logger.ClTrace.WriteLine("VTI::Device::DivertCall : No permission to push possible in telcom.com2.comnum.factel.",
						this.m_Device);
					return RaldaNo.EError.NoPermission;
				}

				return this.SendAction_Factel(ref telCom, 1, 11);
			}
			return RaldaNo.EError.BadCondition;
		}
		public override RaldaNo.EError IntrudeConnectionActive()
		{
			TWS_Logger.ClTrace.WriteLine("VTI::Device::IntrudeConnectionActive",
				this.m_Device);

			var telCom = getActiveTelCom();
			return this.IntrudeConnection(ref telCom);
		}
		/// <summary>
		/// Resolves the identifier with getTelcom and delegates to the ref overload.
		/// </summary>
		public override RaldaNo.EError IntrudeConnection(String szCall)
		{
			TWS_Logger.ClTrace.WriteLine("VTI::Device::DivertCall",
				this.m_Device, szCall);

			var telCom = getTelcom(szCall);
			return this.IntrudeConnection(ref telCom);
		}
		/// <summary>
		/// Needs special key 110 to be permitted and then sends that key. Unlike most ref overloads
		/// here, a null telCom returns NoPermission rather than BadCondition.
		/// </summary>
		public RaldaNo.EError HoldCall(ref PopcV3.MODULEPOPC.TelComArgument telCom)
		{
			TWS_Logger.ClTrace.WriteLine("VTI::Device::HoldCall",
				this.m_Device);
			if (this.isLastActionTimeToShort(RaldaNo.EDeviceAction.DA_HoldCall))
				return RaldaNo.EError.Failed;
			if (telCom != null)
			{
				if (!this.isSpecialKeysActionOk(ref telCom, 110))
				{
					TWS_Logger.ClTrace.WriteLine("VTI::Device::HoldCall : No permission to hold possible in telcom.com2.comnum.specialKeys.",
						this.m_Device);
					return RaldaNo.EError.NoPermission;
				}
				// Set only after the permission check passes, so a refused hold does not restart
				// the rate window.
				this.m_lastDeviceAction = RaldaNo.EDeviceAction.DA_HoldCall;
				return this.SendAction_SpecialKeys(ref telCom, 1, 110);
			}
			return RaldaNo.EError.NoPermission;
		}
		public override RaldaNo.EError HoldCall(String szCall)
		{
			TWS_Logger.ClTrace.WriteLine("VTI::Device::HoldCall",
				this.m_Device, szCall);

			var telCom = getTelcom(szCall);
			return this.HoldCall(ref telCom);
		}
		public override RaldaNo.EError HoldCallActive()
		{
			TWS_Logger.ClTrace.WriteLine("VTI::Device::HoldCallActive",
				this.m_Device);

			var telCom = getActiveTelCom();
			return this.HoldCall(ref telCom);
		}
		/// <summary>
		/// Always uses the CTI path; InterceptCallSip is not reached from here.
		/// </summary>
		public override RaldaNo.EError InterceptCall(String szTo)
		{
			return this.InterceptCallCTI (szTo);
		}
		/// <summary>
		/// szTo names another device. If the monitor knows it, its connection delivered from a
		/// queue is diverted to this device's number. Otherwise the CTI intercept is tried. Every
		/// path except a successful DivertCall lookup returns UserNotAnswered, including the CTI
		/// fallback, whose result is dropped.
		/// </summary>
		public RaldaNo.EError InterceptCallSip(String szTo)
		{
		    Device LogicalDevice = (Device)m_genericApplication.m_genericMonitor.getDeviceByNumber(szTo);
			if (LogicalDevice != null)
		    {
		        CGenericConnection LogicalClockingConnection = LogicalDevice.getQueueDeliveredConnection();
		        if (LogicalClockingConnection != null)
		            return LogicalDevice.DivertCall(LogicalClockingConnection.m_connectionId, this.m_Device);
		    }
		    else
		    {
		        InterceptCallCTI(szTo);
		    }
		    return RaldaNo.EError.UserNotAnswered;
		}
		/// <summary>
		/// Works on this device's pending call in m_pretelCom, under a lock on this. It appends CCO
		/// action 27, replaces com1's action list with a Pickup action carrying szTo, then sends
		/// the changed telcom as a pretelCom operation. With no pending call it returns
		/// NoPermission. Any exception is logged and returns Failed. Success is returned once the
		/// send is attempted, whatever SendPDU reports.
		/// </summary>
		public RaldaNo.EError InterceptCallCTI(String szTo)
		{
			TWS_Logger.ClTrace.WriteLine("Device::InterceptCall",
				this.m_Device, szTo);
			lock (this)
			{
				try
				{
					var preTelCom = this.m_pretelCom;
					// Checked inside the lock, so two concurrent intercepts cannot both pass the
					// rate check before one records its action.
					if (this.isLastActionTimeToShort(RaldaNo.EDeviceAction.DA_CallInterceptor))
						return RaldaNo.EError.Failed;
					if (preTelCom != null)
					{
						var toBytes = new byte[szTo.Length];
						ToolsBox.StringToByte(szTo, ref toBytes);
						// NewElement only makes the element; it joins the sequence when Add is
						// called.
						var actionCCO = ((PopcV3.MODULEPOPC.ActionChoiceSeqOf2)preTelCom.actionCCO()).NewElement();
						((Asn1EnumeratedType)actionCCO).SetValue(27);
						((PopcV3.MODULEPOPC.ActionChoiceSeqOf2)preTelCom.actionCCO()).Add((PopcV3.MODULEPOPC.ActionChoiceSeqOf2._element_)(object)actionCCO);
						((Asn1Type)((PopcV3.MODULEPOPC.Num)((PopcV3.MODULEPOPC.Com)preTelCom.com1()).comNum()).actionNumList()).ResetType();
						var actionList = new PopcV3.MODULEPOPC.ActionNumList();
						((Asn1IntegerType)((PopcV3.MODULEPOPC.NumToolbox)actionList.action_Pickup()).dialNormal()).SetValue(1);
						((Asn1OctetStringType)((PopcV3.MODULEPOPC.NumToolbox)actionList.action_Pickup()).returnValue()).SetValue(toBytes);
						((PopcV3.MODULEPOPC.ActionNumList)((PopcV3.MODULEPOPC.Num)((PopcV3.MODULEPOPC.Com)preTelCom.com1()).comNum()).actionNumList()).SetValue(actionList);
						this.m_lastDeviceAction = RaldaNo.EDeviceAction.DA_CallInterceptor;
						// m_pdu is a single shared PDU, also used by MakeCall. The lock keeps
						// setting the opcode, setting the argument and sending together, so
						// another thread cannot overwrite them halfway.
						lock (this.m_pdu)
						{
							((PopcV3.Remote_Operations_Information_Objects.Code)this.m_pdu.Invoke.opcode()).SetValue((Asn1Type)PopcV3.MODULEPOPC.pretelComValue_object.operationCode);
							((Asn1OpenType)this.m_pdu.Invoke.argument()).SetValue((Asn1Type)preTelCom);
							long sendResult = this.m_provider.SendPDU(m_pdu);
							this.DevicePrintPdu(this.m_pdu, "PR");
							// A result of -1 only adds a second "PF" print of the PDU; it does not
							// change the returned code.
							if (sendResult == -1)
								this.DevicePrintPdu(this.m_pdu, "PF");
						}
					}
					else
					{
						TWS_Logger.ClTraceEvt.WriteEvt ("Device::InterceptCall Device hasn't call!",
							                    EventLogEntryType.Warning, this.m_Device);
						TWS_Logger.ClTrace.WriteLine ("Device::InterceptCall : Device has no call, there is no Intercept.",
							this.m_Device, szTo);
						return RaldaNo.EError.NoPermission;
					}
				}
				catch (System.Exception e)
				{
					TWS_Logger.CLogger.Error(e, true);
					return RaldaNo.EError.Failed;
				}
			}
			return RaldaNo.EError.Success;
		}

		/// <summary>
		/// Returns IlligalArqument when no voicemail number is set; otherwise places an ordinary
		/// MakeCall to it.
		/// </summary>
		public override RaldaNo.EError MakeCallTovmNumber()
		{
			return (this.m_vmNumber != null) ? this.MakeCall(this.m_vmNumber) : RaldaNo.EError.IlligalArqument;
		}

		public override RaldaNo.EError MakeCallWithID(String szTo, String id)
		{
			return RaldaNo.EError.NotImplemented;
		}
		public override RaldaNo.EError MakeCall2WithIDForConference(String szTo, string id, bool enableMerge)
		{
			return RaldaNo.EError.NotImplemented;
		}

		/// <summary>
		/// Dials from the pending call in m_pretelCom. The rate check runs before the lock, unlike
		/// InterceptCallCTI. The destination is written into com1's existing MakeCall action only
		/// when com1 has an action list; otherwise m_pretelCom is sent unchanged. With no pending
		/// call it returns NoPermission, and an exception returns Failed.
		/// </summary>
		public override RaldaNo.EError MakeCall(String szTo)
		{
			TWS_Logger.ClTrace.WriteLine("VTI::Device::MakeCall(from device):", this.m_Device, szTo);
			if (this.isLastActionTimeToShort(RaldaNo.EDeviceAction.DA_MakeCall))
				return RaldaNo.EError.Failed;
			RaldaNo.EError returnValue = RaldaNo.EError.Success;
			lock (this)
			{
				try
				{
					var preTelCom = this.m_pretelCom;
					if (preTelCom != null)
					{
						var toBytes = new byte[szTo.Length];
						ToolsBox.StringToByte(szTo, ref toBytes);
						// No new action list is built here; the existing one is changed in place,
						// so whatever else m_pretelCom holds is sent as well.
						if (((PopcV3.MODULEPOPC.Num)((PopcV3.MODULEPOPC.Com)preTelCom.com1()).comNum()).ActionNumList != null)
						{
							((Asn1OctetStringType)((PopcV3.MODULEPOPC.NumToolbox)((PopcV3.MODULEPOPC.ActionNumList)((PopcV3.MODULEPOPC.Num)((PopcV3.MODULEPOPC.Com)preTelCom.com1()).comNum()).actionNumList()).action_MakeCall()).returnValue()).SetValue(toBytes);
						}
						lock (this.m_pdu)
						{
							((PopcV3.Remote_Operations_Information_Objects.Code)this.m_pdu.Invoke.opcode()).SetValue((Asn1Type)PopcV3.MODULEPOPC.pretelComValue_object.operationCode);
							((Asn1OpenType)this.m_pdu.Invoke.argument()).SetValue((Asn1Type)preTelCom);
							long sendResult = this.m_provider.SendPDU(m_pdu);
							this.DevicePrintPdu(this.m_pdu, "PR");
							if (sendResult == -1)
								this.DevicePrintPdu(this.m_pdu, "PF");
						}
					}
					else
					{
						TWS_Logger.ClTraceEvt.WriteEvt ("Device hasn't call! : MakeCall",
							                    EventLogEntryType.Warning, this.m_Device);
						TWS_Logger.ClTrace.WriteLine ("VTI::Device::MakeCall(from device): has no call to :",
							this.m_Device, szTo);
						returnValue = RaldaNo.EError.NoPermission;
					}
				}
				catch (System.Exception e)
				{
					TWS_Logger.CLogger.Error(e, true);
					returnValue = RaldaNo.EError.Failed;
				}
			}
			return returnValue;
		}
		public override RaldaNo.EError MakeCall2ForConference(String szTo, bool enableMerge)
		{
			return RaldaNo.EError.NotImplemented;
		}
		/// <summary>
		/// Allowed only when factel action 0 passes isFactelActionOk. It then sends an
		/// ActionCallList whose FacTel sequence holds the single value 0. m_lastDeviceAction is not
		/// updated here.
		/// </summary>
		public RaldaNo.EError ReconnectCall(ref PopcV3.MODULEPOPC.TelComArgument telCom)
		{
			TWS_Logger.ClTrace.WriteLine("VTI::Device::ReconnectCall",
				this.m_Device);
			if (this.isLastActionTimeToShort(RaldaNo.EDeviceAction.DA_ReconnectCall))
				return RaldaNo.EError.Failed;
			if (telCom != null)
			{
				if (!isFactelActionOk(ref telCom, 0))
				{
					TWS_Logger.ClTrace.WriteLine("VTI::Device::ReconnectCall : No permission to reconnect in telcom.com2.comnum.factel.",
						this.m_Device);
					return RaldaNo.EError.NoPermission;
				}
				var actionList = new PopcV3.MODULEPOPC.ActionCallList();
				var facTelAction = ((PopcV3.MODULEPOPC.ActionChoiceSeqOf32)actionList.action_FacTel()).NewElement();
				((Asn1EnumeratedType)facTelAction).SetValue(0);
				((PopcV3.MODULEPOPC.ActionChoiceSeqOf32)actionList.action_FacTel()).Add((PopcV3.MODULEPOPC.ActionChoiceSeqOf32._element_)(object)facTelAction);
				return this.SendAction_CallList(ref telCom, 1, actionList);
			}
			return RaldaNo.EError.BadCondition;
		}
		public override RaldaNo.EError ReconnectCall(String szCall)
		{
			TWS_Logger.ClTrace.WriteLine("VTI::Device::ReconnectCall",
				this.m_Device, szCall);

			var telCom = getTelcom(szCall);
			return this.ReconnectCall(ref telCom);
		}
		public override RaldaNo.EError ReconnectCallActive()
		{
			TWS_Logger.ClTrace.WriteLine("VTI::Device::ReconnectCallActive",
				this.m_Device);

			var telCom = getActiveTelCom();
			return this.ReconnectCall(ref telCom);
		}
		/// <summary>
		/// Sends special key 110, the same key HoldCall uses, but without the permission check and
		/// without updating m_lastDeviceAction; only the rate check against DA_RetrieveCall
		/// applies.
		/// </summary>
		public RaldaNo.EError RetrieveCall(ref PopcV3.MODULEPOPC.TelComArgument telCom)
		{
			TWS_Logger.ClTrace.WriteLine("VTI::Device::RetrieveCall",
				this.m_Device);
			if (this.isLastActionTimeToShort(RaldaNo.EDeviceAction.DA_RetrieveCall))
				return RaldaNo.EError.Failed;
			if (telCom != null)
				return this.SendAction_SpecialKeys(ref telCom, 1, 110);
			return RaldaNo.EError.BadCondition;
		}
		public override RaldaNo.EError RetrieveCall(String szCall)
		{
			TWS_Logger.ClTrace.WriteLine("Device::RetrieveCall",
				this.m_Device, szCall);

			var telCom = getTelcom(szCall);
			return this.RetrieveCall(ref telCom);
		}
		/// <summary>
		/// Retrieves the connection returned by getLastHeldConnection by its identifier, or returns
		/// BadCondition when there is none.
		/// </summary>
		public override RaldaNo.EError RetrieveCallHeld()
		{
			TWS_Logger.ClTrace.WriteLine("Device::RetrieveCallHeld",
				this.m_Device);

			var connection = this.getLastHeldConnection();
			if (connection != null)
			{
				TWS_Logger.ClTrace.WriteLine("Device::RetrieveCallHeld found call to retrieve",
					this.m_Device, connection.m_connectionId);
				return this.RetrieveCall(connection.m_connectionId);
			}
			return RaldaNo.EError.BadCondition;
		}
		/// <summary>
		/// Agent devices with both m_fakeSingleStepTrans and m_preOfferingAutoAnswer set hand the
		/// transfer to CSingleStepTransfer and always report Success. Otherwise the target is
		/// recorded as the forwarded user and the transfer is sent through the ref overload.
		/// </summary>
		public override RaldaNo.EError SingleStepTransfer(String szCall, String szTo)
		{
            
			TWS_Logger.ClTrace.WriteLine("Device::SingleStepTransfer",
				this.m_Device, szTo);
            if(this.m_DeviceType == EServiceDeviceType.D_AGENT && this.m_fakeSingleStepTrans && m_preOfferingAutoAnswer)
            {
                CSingleStepTransfer stepTransfer = new CSingleStepTransfer(this,szTo);
                stepTransfer.MakeSingleStepTransfer();
                return RaldaNo.EError.Success;
            }
			// A failure while recording the forwarded user is only logged as a warning; the
			// transfer is still sent.
			try
			{
				var connection = (CGenericConnection)p_genericConnections[szCall];
				if (connection != null)
				{
					connection.genericForwardedUser = new CGenericUser(m_domainGuid, connection.m_connectionDirection, szTo);
					connection.genericForwardedUser.m_needUpdate = true;
				}
			}
			catch (System.Exception e)
			{
				TWS_Logger.CLogger.Warn("SingleStepTransfer Exception: {0}!",
					e.Message);
			}
			var telCom = getTelcom(szCall);
			return this.SingleStepTransfer(ref telCom, szTo);
		}
		/// <summary>
		/// Needs com2 to hold a ComNum that offers BlindTransfer, else NoPermission. It then sends
		/// a BlindTransfer action carrying szTo with dialNormal set to 1. A null telCom returns
		/// BadCondition.
		/// </summary>
		public RaldaNo.EError SingleStepTransfer(ref PopcV3.MODULEPOPC.TelComArgument telCom, String szTo)
		{
			TWS_Logger.ClTrace.WriteLine("Device::SingleStepTransfer",
				this.m_Device, szTo);
			if (this.isLastActionTimeToShort(RaldaNo.EDeviceAction.DA_SingleStepTransfer))
				return RaldaNo.EError.Failed;
			if (telCom != null)
			{
				if (!((PopcV3.MODULEPOPC.Com)telCom.com2()).IsComNum())
				{
					TWS_Logger.ClTrace.WriteLine("Device::SingleStepTransfer : Miss ComNum in telcom.com2.",
						this.m_Device);
					return RaldaNo.EError.NoPermission;
				}
				if (!((PopcV3.MODULEPOPC.ActionNumList)((PopcV3.MODULEPOPC.Num)((PopcV3.MODULEPOPC.Com)telCom.com2()).comNum()).actionNumList()).HasAction_BlindTransfer())
				{
					TWS_Logger.ClTrace.WriteLine("Device::SingleStepTransfer : Miss ComNum in telcom.com2.",
						this.m_Device);
					return RaldaNo.EError.NoPermission;
				}
				var actionList = new PopcV3.MODULEPOPC.ActionNumList();
				byte[] toBytes = new byte[szTo.Length];
				ToolsBox.StringToByte(szTo, ref toBytes);
				((Asn1OctetStringType)((PopcV3.MODULEPOPC.NumToolbox)actionList.action_BlindTransfer()).returnValue()).SetValue(toBytes);
				((Asn1IntegerType)((PopcV3.MODULEPOPC.NumToolbox)actionList.action_BlindTransfer()).dialNormal()).SetValue(1);
				return this.SendAction_NumList(ref telCom, 2, actionList);
			}
			return RaldaNo.EError.BadCondition;
		}
		public override RaldaNo.EError SingleStepTransferActive(String szTo)
		{
			TWS_Logger.ClTrace.WriteLine("Device::SingleStepTransfer",
				this.m_Device, szTo);

            if(this.m_DeviceType == EServiceDeviceType.D_AGENT && this.m_fakeSingleStepTrans && m_preOfferingAutoAnswer)
            {
                CSingleStepTransfer stepTransfer = new CSingleStepTransfer(this,szTo);
                stepTransfer.MakeSingleStepTransfer();
                return RaldaNo.EError.Success;
            }	

			var telCom = getActiveTelCom();
			return this.SingleStepTransfer(ref telCom, szTo);
		}
		/// <summary>
		/// Done by giving the held connection the current connection's first user as its forwarded
		/// user, then clearing the current call. Nothing is sent for the held call itself.
		/// </summary>
		public override RaldaNo.EError TransferCall(String szCall, String szHeldCall)
		{
			TWS_Logger.ClTrace.WriteLine("Device::TransferCall",
				this.m_Device);
			var telCom = getTelcom(szCall); //get current call (the one held not by this device)
			try
			{
				var connC = (CGenericConnection)p_genericConnections[szCall];
				var connH = (CGenericConnection)p_genericConnections[szHeldCall];
				if (connH != null && connC != null)
				{
					// Indexing m_Users throws if the list is empty; the catch below logs that and
					// the clear still goes ahead.
					connH.genericForwardedUser = connC.m_Users [0];
					connH.genericForwardedUser.m_needUpdate = true;
				}
			}
			catch (System.Exception e)
			{
				TWS_Logger.CLogger.Warn("SingleStepTransfer Exception: {0}!",
					e.Message);
			}
			// The result of ClearConnection on the current call is what the caller gets back.
			return this.ClearConnection(ref telCom);
		}
		#endregion

	}
}
