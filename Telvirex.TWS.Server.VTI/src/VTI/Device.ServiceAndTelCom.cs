/*
 * Builds and sends ASN.1 remote-operation PDUs to the PBX provider: a ServiceCx invoke that opens
 * service towards another number, and a ServiceLib invoke that releases this device. Both go
 * through the shared m_pdu under a lock on it. Incoming PreTelCom and TelCom arguments are handled
 * under a lock on the device, so one event finishes before the next starts, and TelCom is routed
 * by its type to the device or supervision handlers. The rest of the code builds voice-order XML
 * event strings from stored fields, fills a connection's call-log speaker entries by its state and
 * direction, and decides whether a ringing call should be auto-answered.
 */
using System;
using System.Diagnostics;

using Telvirex.TWS.GenericClass;
using PopcV3.MODULEPOPC;
using PopcV3.Remote_Operations_Information_Objects;
using Daltatia.Asn1RT.Type;
using RaldaNo;
using TWS_Logger;

namespace Telvirex.TWS.Server.VTI
{
	public partial class Device : Telvirex.TWS.GenericClass.CGenericDevice, IDevice
	{
		#region Methods

		/// <summary>
		/// Builds a ServiceCx argument and sends it through m_provider, with a layout that depends
		/// on m_PbxVersion. At or above 1280 it carries the version, secondary as the directory
		/// number, the password, supervision and RTP payload settings, and one media description.
		/// Below that it carries version 0, the password and this device's own number. Any
		/// exception, such as a null secondary or password, is traced and logged here rather than
		/// rethrown.
		/// </summary>
		public void SendServiceCxOtherCTI(string secondary)
		{
			try
			{
				// Read before the branch because both layouts encode it; a null value throws at
				// its Length and ends in the catch below.
				string password = getMyPassword();

				ClTrace.WriteLine("Send ServiceCx | device:{0}",m_Device);
				ClTrace.WriteLine("Vers.Id={0} | target:{1} | agent:{2}" ,m_cpNumber,m_Device,secondary);

				ServiceCxArgument serviceCxArg = new ServiceCxArgument();
				byte[] myDevice,secondaryDevice,passwordBytes;

                if( m_PbxVersion >= 1280) // pbx version >= 5.0sp1
                {
					
                    ((Asn1IntegerType)(serviceCxArg.versionNumber())).SetValue(m_PbxVersion);

                    // Each byte buffer is sized to one byte per character of its source string
                    // before conversion, for example "4321" gives 4 bytes.
                    myDevice = new byte[m_Device.Length];
                    ToolsBox.StringToByte(m_Device,ref myDevice);

                    secondaryDevice = new byte[secondary.Length];
                    ToolsBox.StringToByte(secondary,ref secondaryDevice);
                    ((DirectoryNumber)(serviceCxArg.DirectoryNumber)).InternalNumber =secondaryDevice;

                    passwordBytes = new byte[password.Length] ;
                    ToolsBox.StringToByte(password,ref passwordBytes);
                    ((Asn1OctetStringType)(serviceCxArg.password())).SetValue(passwordBytes);

					// supervision params
                    ((SupervisionParams)((VariousParameters)serviceCxArg.variousParameters()).SupervisionParams).Mode = 0;

					// output rtp payload
                    ((RtpPayload)((VariousParameters)serviceCxArg.variousParameters()).RtpPayloadDTMF).RtpPayloadHandling = 0;

                    // selected Codage Data Fields
                    NewMediaIPData selectedFields = ((NewMediaIPDataSeqOf4)serviceCxArg.newMediaIP()).NewElement();
                    ((NewMediaIPDataSeqOf4)(serviceCxArg.newMediaIP())).Add(selectedFields);
                    
					// The four-byte buffer is reused here for the distant network address of the
					// media description, not for a password: this machine's address on the link.
					passwordBytes = new byte[4];
                    // The cast requires m_provider to be a CGenericProvider; its local endpoint
                    // address is converted into the 4-byte buffer, a size that fits an IPv4
                    // address.
                    ToolsBox.IpToByte(((CGenericProvider)m_provider).localEndPoint.Address.ToString(),ref passwordBytes);
                    ((Asn1OctetStringType)(selectedFields.distantNetwork())).SetValue( passwordBytes );

                    ((Asn1IntegerType)(selectedFields.distantRTPTsapId())).SetValue( 0 );
                    ((Asn1IntegerType)(selectedFields.distantRTCPTsapId())).SetValue( 0 );

					// encoding params
                    //one Codage Type fields
					EncodingParamsData encodingParams = ((EncodingParamsDataSeqOf4)selectedFields.encodingParams()).NewElement();
                    ((EncodingParamsDataSeqOf4)selectedFields.encodingParams()).Add(encodingParams);

                    ((Asn1EnumeratedType)( encodingParams.encodingLawType() )).SetValue( 0 );
                    ((Asn1EnumeratedType)( encodingParams.encodingLawMode() )).SetValue( 0 );
                    ((Asn1EnumeratedType)( encodingParams.encodingLaw() )).SetValue( 1 );
                    ////one Codage SubType fields
                    EncodingSubLawData codageSubType = ((EncodingSubLawDataSeqOf4)encodingParams.encodingSubLaw() ).NewElement();
                    ((EncodingSubLawDataSeqOf4)encodingParams.encodingSubLaw()).Add(codageSubType);

                    ((Asn1EnumeratedType)(codageSubType)).SetValue( 33 );

                    ((Asn1BitStringType)encodingParams.flags()).SetValue( 0 );

                    // Frame rate
                    FrameRateData framerate = ((FrameRateDataSeqOf4)encodingParams.frameRate()).NewElement();
                    ((FrameRateDataSeqOf4)encodingParams.frameRate()).Add(framerate);
                    ((Asn1IntegerType)framerate).SetValue(1);

                    // A second frame-rate element is appended after the first, so the list holds 1
                    // then 2 in that order.
                    FrameRateData framerate2 = ((FrameRateDataSeqOf4)encodingParams.frameRate()).NewElement();
                    ((FrameRateDataSeqOf4)encodingParams.frameRate()).Add(framerate2);
                    ((Asn1IntegerType)framerate2).SetValue(2);

                }
               	else
                {
                    ((Asn1IntegerType)(serviceCxArg.versionNumber())).SetValue(0);

                    // For older PBX versions the argument carries only the version, the password
                    // and this device's number; secondary appears only in the traces.
                    passwordBytes = new byte[password.Length];
                    ToolsBox.StringToByte(password,ref passwordBytes);
                    ((Asn1OctetStringType)(serviceCxArg.password())).SetValue(passwordBytes);

                    myDevice = new byte[m_Device.Length];
                    ToolsBox.StringToByte(m_Device,ref myDevice);
                    ((Asn1OctetStringType)(((DirectoryNumber)(serviceCxArg.directoryNumber())).internalNumber())).SetValue(myDevice);
                }

                // m_pdu is one object reused for every invoke, so setting the opcode and argument
                // and sending must happen as a unit; otherwise another thread could overwrite the
                // argument between SetValue and SendPDU.
                lock (m_pdu)
                {
					((Code)m_pdu.Invoke.opcode()).SetValue(serviceCxValue_object.operationCode);
					((Asn1OpenType)m_pdu.Invoke.argument()).SetValue(serviceCxArg);
					// A result of -1 only adds a second log line; there is no retry and no
					// exception, and the PDU is printed either way.
					long err =m_provider.SendPDU(m_pdu);

					DevicePrintPdu(m_pdu,"Invoke.ServiceCx");
					if (err==-1) //failed
						DevicePrintPdu(m_pdu,"Failed to send Service Cx pdu");
                }
			}
			catch(Exception ex) 
			{
				// The device number is traced with the message before the full exception goes to
				// the logger.
				ClTrace.WriteLine ("{0} : exception in SendServiceCxOtherCTI : {1} ",m_Device, ex.Message);
				CLogger.Error(ex, true);
			}
		}
		

		/// <summary>
		/// Sends a ServiceLib invoke with m_Device as both the main and the directory number and
		/// status 3, then removes the device from the provider that sent it. During
		/// ServerDisableSwitchOver that provider is m_oldProvider; otherwise it is m_provider.
		/// </summary>
		public void SendServiceLib()
		{
			try
			{
				ClTrace.WriteLine ("{0} : Send ServiceLib ",m_Device);

				byte[] device; 
				
				ServiceLibArgument serviceLibArg = new ServiceLibArgument();
				device = new byte[m_Device.Length];
				ToolsBox.StringToByte(m_Device,ref device);
				((Asn1OctetStringType)(((DirectoryNumber)(serviceLibArg.mainDirectoryNumber())).internalNumber())).SetValue(device);
				((Asn1OctetStringType)(((DirectoryNumber)(serviceLibArg.directoryNumber())).internalNumber())).SetValue(device);
				((Asn1EnumeratedType)(serviceLibArg.serviceLibStatus())).SetValue(3);
				// During a switch-over the release has to go to the old provider, because the
				// device is still registered there.
				if (m_currentAction == EDeviceAction.ServerDisableSwitchOver)
				{
					lock (m_pdu)
					{
						((Code)m_pdu.Invoke.opcode()).SetValue(serviceLibValue_object.operationCode);
						((Asn1OpenType)m_pdu.Invoke.argument()).SetValue(serviceLibArg);
						long err =m_oldProvider.SendPDU(m_pdu);

						DevicePrintPdu(m_pdu,"Invoke.ServiceLib");
						if (err==-1) //failed
							DevicePrintPdu(m_pdu,"Failed to send Service Lib pdu");
						// Removal runs whether or not SendPDU returned -1, so the device is
						// dropped from the provider even after a failed release.
						m_oldProvider.RemoveDevice(m_Device);
					}
				}
				else
				{
					lock (m_pdu)
					{
						((Code)m_pdu.Invoke.opcode()).SetValue(serviceLibValue_object.operationCode);
						((Asn1OpenType)m_pdu.Invoke.argument()).SetValue(serviceLibArg);
						long err =m_provider.SendPDU(m_pdu);

						DevicePrintPdu(m_pdu,"Invoke.ServiceLib");
						if (err==-1) //failed
							DevicePrintPdu(m_pdu,"Failed to send Service Lib pdu");
						m_provider.RemoveDevice(m_Device);
					}
				}
			}
			catch(Exception ex) 
			{
				CLogger.Error(ex, true);
			}
		}

		/// <summary>
		/// Writes a short trace line plus an Error event-log entry with the exception source and
		/// stack trace; used by the XML builder and by onTelCom.
		/// </summary>
		public override void writeException(Exception ex, string source)
		{
			ClTrace.WriteLine("Exception in "+ source +" for dev {0} : {1}", m_Device, ex.Message);
			ClTraceEvt.WriteEvt("Exception in "+ source +" for dev {0} : {1}\r\n{2}\r\n{3}", EventLogEntryType.Error,m_Device, ex.Message, ex.Source, ex.StackTrace);
		}
		/// <summary>
		/// Get the XML to override the device values
		/// </summary>
		/// <param name="App"></param>
		/// <returns></returns>
		public override string getXMLVoiceOrderEvent(string App)
		{
			// If an exception is raised partway through, the catch leaves xmlConf as built so far,
			// so a caller can receive a truncated document.
			string xmlConf =null;
			try
			{
				xmlConf = "<DeviceEvent>";
				xmlConf += "<RequestEvent>";
				xmlConf += "<Application>" + App + "</Application>";
				xmlConf +="<RAInfo>Undefined_Teleaction_Code</RAInfo>";
				xmlConf +="<CTIInfo>VO</CTIInfo>";
				xmlConf +="<Device type=\"Device\">" +m_Device+ "</Device>";
				xmlConf +="<Target type=\"Device\">" +m_Device+ "</Target>";
				xmlConf +="<Action type=\"VOCommand\">"+m_voCommand.ToString()+"</Action>";
				xmlConf +="<AudioConfiguration>";
				xmlConf +="<DistantNetwork>" + m_distantNetwork + "</DistantNetwork>";
				xmlConf +="<DistantRTPTsapId>" + m_distantRTPTsapId.ToString() +"</DistantRTPTsapId>";
				xmlConf +="<DistantRTCPTsapId>" +m_distantRTCPTsapId.ToString()+"</DistantRTCPTsapId>";
				xmlConf +="<DistantCodageType>" +m_distantcodageType.ToString()+"</DistantCodageType>";
				xmlConf +="<DistantCodageSubType>" + m_distantcodageSubType.ToString() + "</DistantCodageSubType>";
				xmlConf +="<DistantFramesNumber>" +m_distantframesNumber.ToString()+"</DistantFramesNumber>";
				xmlConf +="</AudioConfiguration>";
				xmlConf +="</RequestEvent>";
				xmlConf +="</DeviceEvent>";
			}
			catch (Exception ex)
			{
				writeException(ex,"getXMLVoiceOrderEvent");
			}
			return xmlConf;
		}

		/// <summary>
		/// Get the XML to send the DTMF event
		/// </summary>
		/// <param name="App"></param>
		/// <returns></returns>
		public override string getXMLVoiceOrderDTMFEvent(string App)
		{
			// Has no try block; a null m_voDTMFEvent concatenates as empty text, which gives an
			// empty Action element rather than an exception.
			return "<DeviceEvent>" +
				"<RequestEvent>" +
				"<Application>" + App + "</Application>" +
				"<RAInfo>Undefined_Teleaction_Code</RAInfo>" +
				"<CTIInfo>VO</CTIInfo>" +
				"<Device type=\"Device\">" +m_Device+ "</Device>" +
				"<Target type=\"Device\">" +m_Device+ "</Target>" +
				"<Action type=\"VODTMF\">"+m_voDTMFEvent+"</Action>" +
				"</RequestEvent>" +
				"</DeviceEvent>";
		}

		/// <summary>
		/// Only records the incoming argument in a fresh PreTelComArgument held in m_pretelCom,
		/// replacing any previous one; no other processing happens here.
		/// </summary>
		public void onPretelCom(PreTelComArgument pretelCom)
		{
			ClTrace.WriteLine ("{0} : onPretelCom received at : {1}",m_Device,DateTime.Now.ToString());
			// if the treatment of another event is not finished we have to wait (mutual exclusion)
			lock (this)
			{
				ClTrace.WriteLine("{0}: TelComType = {1} (Launch) at : {2}",m_Device,((Asn1EnumeratedType)pretelCom.telComType()).IntValue,DateTime.Now.ToString());
				m_pretelCom = new PreTelComArgument();
				m_pretelCom.SetValue(pretelCom);
			}
		}

		public void onTelCom(TelComArgument telCom, EServiceDeviceType deviceType)
		{
			ClTrace.WriteLine ("{0} : onTelCom received (TelComType: {1}) at : {2}"
				,m_Device, ((Asn1EnumeratedType)telCom.telComType()).IntValue, DateTime.Now.ToString());

			// Runs before the lock, so a pending error state is reported as cleared by a PbxOk
			// event even while another event still holds the device.
			if (m_LastError != EServerError.PbxOk)
				WebClientSendServerErrorEvent(EServerError.PbxOk);
			// if the treatment of another event is not finished we have to wait (mutual exclusion)
			lock (this)
			{
				ClTrace.WriteLine("{0}: TelComType = {1} (Launch) at : {2}",m_Device, ((Asn1EnumeratedType)telCom.telComType()).IntValue, DateTime.Now.ToString());
				try
				{
					// Types 0 to 3 go to onDeviceTelCom with the caller's deviceType, and 128 and
					// 129 go to onSupervisionTelCom. Any other value matches no case and produces
					// only the entry and exit traces.
					switch (((Asn1EnumeratedType)telCom.telComType()).IntValue)
					{
						case 0:
						case 1:
						case 2:
						case 3:
						{
							onDeviceTelCom(telCom,deviceType);
						}
						break;
						case 128:
						case 129:
						{
							onSupervisionTelCom(telCom);
						}
						break;
					}
				}
				catch(Exception ex) 
				{
					// Handler exceptions are caught inside the lock, so the exit trace below is
					// still written and the lock is released normally.
					writeException(ex,"onTelCom");
				}

				ClTrace.WriteLine("{0} : TelComType = {1} (Out) at : {2}", m_Device, ((Asn1EnumeratedType)telCom.telComType()).IntValue, DateTime.Now.ToString());
			}
		}

		public void updateConnectionCallAction(CGenericConnection connection, TelComArgument telCom)
		{
		}

		/// <summary>
		/// Sets call-log speakers from the connection's state and direction; states other than
		/// Alerting and Answered change nothing. Example: an incoming Answered call whose first
		/// user has number 2001 and no redirection gets answering 2001, called 2001 and calling
		/// m_Device. An outgoing Alerting call without redirection gets alerting m_Device, called
		/// m_Device and calling the first user's number.
		/// </summary>
		public void setSpeakerCallLogForStats(ref CGenericConnection connection)
		{

			// The incoming branches check that m_Users is non-null, non-empty and has a first
			// element, because index 0 is read only after those checks; if any check fails, that
			// entry is skipped.
			if (connection.m_currentState == EConnectionState.Alerting)
			{
				if (connection.m_connectionDirection == EConnectionDirection.Outgoing)
				{
					connection.setAltertingSpeakerCallLog(m_domainGuid,
						connection.m_connectionDirection, m_Device);
				}
				else if ((connection.m_connectionDirection == EConnectionDirection.Incoming) &&
					(connection.m_Users != null) &&
					(0 != connection.m_Users.Length) &&
					(connection.m_Users[0] != null))
				{
					connection.setAltertingSpeakerCallLog(m_domainGuid,
						connection.m_connectionDirection, connection.m_Users[0].m_publicUserNumber);
				}
			}
			if (connection.m_currentState == EConnectionState.Answered)
			{
				if (connection.m_connectionDirection == EConnectionDirection.Outgoing)
				{
					connection.setAnsweringSpeakerCallLog(m_domainGuid,
						connection.m_connectionDirection, m_Device);
				}
				else if ((connection.m_connectionDirection == EConnectionDirection.Incoming) &&
					(connection.m_Users != null) &&
					(0 != connection.m_Users.Length) &&
					(connection.m_Users[0] != null))
				{
					connection.setAnsweringSpeakerCallLog(m_domainGuid,
						connection.m_connectionDirection, connection.m_Users[0].m_publicUserNumber);
				}
			}
			// Runs after the state-specific entry above for both states, adding the called,
			// calling and last-redirected speakers.
			if ((connection.m_currentState == EConnectionState.Alerting) ||
				(connection.m_currentState == EConnectionState.Answered))
			{
				if (connection.m_connectionDirection == EConnectionDirection.Outgoing)
				{
					// A redirection takes precedence: the last redirected user's number is
					// recorded as both the last-redirected and the called speaker.
					if (connection.genericLastRedirectedUser != null)
					{
						connection.setLastRedirectedSpeakerCallLog(m_domainGuid,
							connection.m_connectionDirection, connection.genericLastRedirectedUser.m_publicUserNumber);
						connection.setCalledSpeakerCallLog(m_domainGuid,
							connection.m_connectionDirection, connection.genericLastRedirectedUser.m_publicUserNumber);
					}
					else
					{
						connection.setCalledSpeakerCallLog(m_domainGuid,
							connection.m_connectionDirection, m_Device);
					}

					if ((connection.m_Users != null) &&
						(0 != connection.m_Users.Length) &&
						(connection.m_Users[0] != null))
					{
						connection.setCallingSpeakerCallLog(m_domainGuid,
							connection.m_connectionDirection, connection.m_Users[0].m_publicUserNumber);
					}
				}
				else if (connection.m_connectionDirection == EConnectionDirection.Incoming)
				{
					if (connection.genericLastRedirectedUser != null)
					{
						connection.setLastRedirectedSpeakerCallLog(m_domainGuid,
							connection.m_connectionDirection, connection.genericLastRedirectedUser.m_publicUserNumber);
						connection.setCalledSpeakerCallLog(m_domainGuid,
							connection.m_connectionDirection, connection.genericLastRedirectedUser.m_publicUserNumber);
					}
					else if ((connection.m_Users != null) &&
						(0 != connection.m_Users.Length) &&
						(connection.m_Users[0] != null))
					{
						connection.setCalledSpeakerCallLog(m_domainGuid,
							connection.m_connectionDirection, connection.m_Users[0].m_publicUserNumber);
					}

					// For incoming calls the calling speaker is always this device, whether or not
					// the call was redirected.
					connection.setCallingSpeakerCallLog(m_domainGuid,
						connection.m_connectionDirection, m_Device);
				}
			}
		}

		#region Redirection
        /// <summary>
        /// Returns true only when m_autoAnswerFrom is set, the call is Ringing and the first
        /// connection's party matches. When the call was redirected, the last redirected user's
        /// internal number must equal m_autoAnswerFrom. Otherwise, the first user's internal number
        /// must equal m_autoAnswerFrom, or its public number must equal m_autoAnswerFromCaller.
        /// </summary>
        public bool shouldAutoAnswer(CGenericCCo cco)
        {
            bool changeOK = false;

            if ((m_autoAnswerFrom != null) 
				&& (cco.m_ccoState == ECCoState.Ringing)
                )
            {
                // Assumes the call has at least one connection, and the non-redirected path
                // assumes m_Users has at least one element; neither is checked before indexing.
                if (cco.m_Connections[0].genericLastRedirectedUser != null)
                {
                    if (cco.m_Connections[0].genericLastRedirectedUser.m_internalPublicUserNumber == m_autoAnswerFrom)
                    {
                        changeOK = true;
                    }
                }
                else
               {
                    if (cco.m_Connections[0].m_Users[0] != null)
                    {
                        if (cco.m_Connections[0].m_Users[0].m_internalPublicUserNumber == m_autoAnswerFrom)
                        {
                            changeOK = true;
                        }
                        else if (cco.m_Connections[0].m_Users[0].m_publicUserNumber == m_autoAnswerFromCaller)
                        {
                            changeOK = true;
                        }
                    }
                }
            }
            // Any false result clears both criteria, so the setting works once: after a miss it
            // must be set again. Example: with only m_autoAnswerFromCaller set, the outer test
            // fails, the result is false and that value is cleared too.
            if (!changeOK)
            {
                m_autoAnswerFrom = null;
                m_autoAnswerFromCaller = null;
            }

            return changeOK;
        }
        #endregion Redirection

		#endregion Methods
	}
}
