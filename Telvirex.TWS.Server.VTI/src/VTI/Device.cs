/*
 * Represents one monitored telephony device and builds the connection request that starts its
 * supervision. StartMonitor picks the path by device type: phone devices go through
 * SendServiceCxPhone, which describes a voice endpoint and offers codecs through encodeMediaIP,
 * and other devices go through SendServiceCxCTI. SendServiceCx builds the same request from
 * explicit addresses and ports. Each path fills a new ServiceCxArgument with version number,
 * directory number, password and media data, then sends it on the single reusable m_pdu while
 * holding its lock. Call state is held per device: a Hashtable of TelComArgument keyed by call
 * identifier, plus the active and offering calls. Reset and provider changes are handed to helper
 * objects while the device itself is locked.
 */
using System;
using System.Collections;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.GenericServices;
using PopcV3.MODULEPOPC;
using PopcV3.Remote_Operations_Generic_ROS_PDUs;
using PopcV3.Remote_Operations_Information_Objects;
using Daltatia.Asn1RT.Type;

namespace Telvirex.TWS.Server.VTI
{
    [System.Serializable]
    public partial class Device : CGenericDevice, IDevice
    {
        /// <summary>
        /// Fields marked NonSerialized are skipped when the device is serialized, so they come back
        /// at their default values (0 or null) rather than with the values they held.
        /// </summary>
        [System.NonSerialized]
        public int m_Site;

        [System.NonSerialized]
        public int m_Cluster;

        /// <summary>
        /// Set to true by the constructor; serialized, so a deserialized device keeps its stored
        /// value.
        /// </summary>
        public bool m_preOfferingAutoAnswer;

        public bool m_disconnectAutoclear;

        [System.NonSerialized]
        public PreTelComArgument m_pretelCom;

        /// <summary>
        /// Call arguments keyed by call identifier; getTelcom and getTelcomByCCoId read from it,
        /// and a key with no entry yields null.
        /// </summary>
        [System.NonSerialized]
        private Hashtable p_telComs;

        [System.NonSerialized]
        private TelComArgument p_activeTelCom;

        [System.NonSerialized]
        private TelComArgument p_offeringTelCom;

        [System.NonSerialized]
        public VoiceOrdersArgument m_voiceOrders;

        public string m_szIpVoice;

        public int m_iPortVoice;

        public string m_szCodec;

        public int m_frameRate;

        [System.NonSerialized]
        public ROS m_pdu;

        /// <summary>
        /// Hashtable of intercom users; nothing shown here reads or fills it.
        /// </summary>
        [System.NonSerialized]
        public Hashtable m_intercomUsers;

        /// <summary>
        /// Static, so one value is shared by every device; it starts as null until something
        /// assigns it.
        /// </summary>
        public static bool? m_VTIXMLCallSupervisionOfIntercomOnly = null;

        /// <summary>
        /// Static and shared by all Device instances, so replacing it affects every device at once.
        /// </summary>
        public static CDeviceList DevicesList;

        private static int disabledDoubleClickTime;

        /// <summary>
        /// Removes every occurrence of the first-call marker, then drops the first two characters
        /// and looks up what remains. Example: "AB1234" with no marker gives key "1234". A null
        /// string throws NullReferenceException, and fewer than two characters left after the
        /// marker is removed make Substring throw ArgumentOutOfRangeException.
        /// </summary>
        public TelComArgument getTelcom(string szCall)
        {
            if (szCall.IndexOf(CCoId.BitString_FIRST_CALL) >= 0)
                szCall = szCall.Replace(CCoId.BitString_FIRST_CALL, "");
            string key = szCall.Substring(2, szCall.Length - 2);
            return (TelComArgument)p_telComs[key];
        }

        /// <summary>
        /// Uses the identifier as the key exactly as given, with no prefix stripping; a null
        /// identifier makes the Hashtable throw ArgumentNullException.
        /// </summary>
        public TelComArgument getTelcomByCCoId(string telcomId)
        {
            return (TelComArgument)p_telComs[telcomId];
        }

        /// <summary>
        /// Returns the stored reference, which may be null when no call is active.
        /// </summary>
        public TelComArgument getActiveTelCom()
        {
            return p_activeTelCom;
        }

        public TelComArgument getOfferingTelCom()
        {
            return p_offeringTelCom;
        }

        /// <summary>
        /// Creates a fresh voice-orders argument and the shared request PDU for every new device;
        /// both are NonSerialized.
        /// </summary>
        public Device()
        {
            // CContext holds no device list: Device.DevicesList is set by the CDeviceList that
            // creates the device.
            m_voiceOrders = new VoiceOrdersArgument();
            m_preOfferingAutoAnswer = true;
            m_disconnectAutoclear = false;
            m_pdu = new ROS();

            // Configuration is read once per device at construction, with an empty number and
            // false as the defaults; later parameter changes do not reach existing devices.
            m_fakeNumberSDA = TWS_Context.CContext.Controllers.Parameters.GetValue<string>(CUseOfparameters.KEY_VTI_FAKENUMBERSDA, "");
            m_sendOnlyOneCCo = TWS_Context.CContext.Controllers.Parameters.GetValue<bool>(CUseOfparameters.KEY_VTI_SENDONLYONECCO, false);

        }

        /// <summary>
        /// Clears both auto-answer sources before connecting so that settings from an earlier
        /// supervision do not carry over. allwaysSend only matters on the CTI path; the phone path
        /// sends regardless of provider status.
        /// </summary>
        public override void StartMonitor(bool allwaysSend)
        {
            TWS_Logger.ClTrace.WriteLine("DEBUT CDevice.StartMonitor m_Device=<{0}>", m_Device);

            m_autoAnswerFrom = null;
            m_autoAnswerFromCaller = null;
            if (this.m_DeviceType == RaldaNo.EServiceDeviceType.PHONE)
                SendServiceCxPhone();
            else
                SendServiceCxCTI(allwaysSend);
        }

        /// <summary>
        /// Supervision ends by sending the release service through SendServiceLib.
        /// </summary>
        public override void StopMonitor()
        {
            TWS_Logger.ClTrace.WriteLine("DEBUT CDevice.StopMonitor m_Device=<{0}>", m_Device);
            SendServiceLib();
        }

        /// <summary>
        /// Locking the device keeps this from running at the same time as ResetMonitor or other
        /// code that locks the same instance. Exceptions are logged and not rethrown, so the caller
        /// never sees a failure.
        /// </summary>
        public override void ChangeProviderMonitor()
        {
            lock (this)
            {
                try
                {
                    TWS_Logger.ClTrace.WriteLine("DEBUT CDevice.ChangeProviderMonitor", m_Device);
                    var r = new CResetProvider(this);
                    r.StopMonitor();
                }
                catch (System.Exception e)
                {
                    writeException(e, "CDevice.ChangeProviderMonitor");
                }
            }
        }

        /// <summary>
        /// Same pattern as ChangeProviderMonitor, but the stop is driven by a CResetMonitor helper.
        /// </summary>
        public override void ResetMonitor()
        {
            lock (this)
            {
                try
                {
                    TWS_Logger.ClTrace.WriteLine("DEBUT CDevice.ResetMonitor", m_Device);
                    var r = new CResetMonitor(this);
                    r.StopMonitor();
                }
                catch (System.Exception e)
                {
                    writeException(e, "CDevice.ChangeProviderMonitor");
                }
            }
        }

        /// <summary>
        /// A PBX version above 1280 gets the newer request with a fixed media description: one
        /// G.711 A-law 64k encoding at 20 ms transmit and receive. Otherwise version 0 is sent and
        /// EncType and FramesNumber fill the older mediaIP element. A version of exactly 1280 takes
        /// the older branch here, while SendServiceCxCTI treats it as new.
        /// </summary>
        public void SendServiceCx(string szIpDev, string szIpRTP, int RTPPORT, int RTCPPORT, int FramesNumber, int EncType)
        {
            try
            {
                string szPassword = getMyPassword();

                TWS_Logger.ClTrace.WriteLine("DEBUT CDevice.SendServiceCx m_Device=<{0}> aIpDev=<{1}> aIpRTP=<{2}> RTPPORT=<{3}> RTCPPORT=<{4}> FramesNumber=<{5}> EncType=<{6}>", m_Device, szIpDev, szIpRTP, RTPPORT, RTCPPORT, FramesNumber, EncType);
                byte[] tm;
                ServiceCxArgument vvoServiceCxArgument = new ServiceCxArgument();
                if (m_PbxVersion > 1280)
                {
                    vvoServiceCxArgument.versionNumber().SetValue(m_PbxVersion);
                    tm = new byte[m_Device.Length];
                    ToolsBox.StringToByte(m_Device, ref tm);
                    vvoServiceCxArgument.directoryNumber().internalNumber().SetValue(tm);
                    // The password is copied into a fixed 4-byte buffer here, whatever its length.
                    tm = new byte[4]; //Entier sur 4 octets
                    ToolsBox.StringToByte(szPassword, ref tm);
                    vvoServiceCxArgument.password().SetValue(tm);
                    vvoServiceCxArgument.variousParameters().SupervisionParams.Mode = (Int32)(RaldaNo.EActiveDeact.ACTIVE);

                    vvoServiceCxArgument.variousParameters().RtpPayloadDTMF.RtpPayloadHandling = (Int32)(RaldaNo.EActiveDeact.ACTIVE);

                    // Parametres RTP
                    NewMediaIPData vvoMediaIP = vvoServiceCxArgument.newMediaIP().NewElement();
                    vvoServiceCxArgument.newMediaIP().Add(vvoMediaIP);

                    // network address
                    tm = new byte[4];
                    ToolsBox.IpToByte(szIpRTP, ref tm);
                    vvoMediaIP.distantNetwork().SetValue(tm);
                    // RTP port
                    vvoMediaIP.distantRTPTsapId().SetValue(RTPPORT);
                    //RTCP port
                    vvoMediaIP.distantRTCPTsapId().SetValue(RTCPPORT);
                    // encodage
                    EncodingParamsData aEncoding = vvoMediaIP.encodingParams().NewElement();
                    vvoMediaIP.encodingParams().Add(aEncoding);

                    aEncoding.encodingLawType().SetValue((Int32)EEncodingLawType.ELEMENTARY);
                    aEncoding.encodingLaw().SetValue(1);
                    aEncoding.encodingLawMode().SetValue((Int32)EEncodingLawsMode.G711_NO_SILENCE_SUPPRESSION);
                    EncodingSubLawData aSubLaws = aEncoding.encodingSubLaw().NewElement();
                    aEncoding.encodingSubLaw().Add(aSubLaws);
                    aSubLaws.SetValue((Int32)EEncodingLaws.G711_ALAW_64K);
                    aEncoding.flags().SetValue(0);

                    FrameRateData aFrameRate = aEncoding.frameRate().NewElement();
                    aEncoding.frameRate().Add(aFrameRate);
                    aFrameRate.SetValue((long)EFrameRateData.TX_20);
                    FrameRateData aFrameRate2 = aEncoding.frameRate().NewElement();
                    aEncoding.frameRate().Add(aFrameRate2);
                    aFrameRate2.SetValue((long)EFrameRateData.RX_20);
                }
                else
                {
                    vvoServiceCxArgument.versionNumber().SetValue(0);
                    tm = new byte[4];
                    ToolsBox.StringToByte(szPassword, ref tm);
                    vvoServiceCxArgument.password().SetValue(tm);
                    tm = new byte[m_Device.Length];
                    ToolsBox.StringToByte(m_Device, ref tm);
                    vvoServiceCxArgument.directoryNumber().internalNumber().SetValue(tm);

                    // Parametres RTP
                    MediaIPData vvoMediaIP = vvoServiceCxArgument.mediaIP().NewElement();
                    vvoMediaIP.codageType().SetValue(EncType);
                    vvoMediaIP.framesNumber().SetValue(FramesNumber);
                    //Adresse reseau
                    tm = new byte[4];
                    ToolsBox.IpToByte(szIpRTP, ref tm);
                    vvoMediaIP.distantNetwork().SetValue(tm);
                    //Port RTP
                    vvoMediaIP.distantRTPTsapId().SetValue(RTPPORT);
                    //Port RTCP
                    vvoMediaIP.distantRTCPTsapId().SetValue(RTCPPORT);
                    // encodage
                    vvoServiceCxArgument.mediaIP().Add(vvoMediaIP);
                }
                // m_pdu is one object shared by every send on this device, so the opcode, argument
                // and send must happen under its lock. Without it another thread could replace the
                // argument between setting it and sending.
                lock (this.m_pdu)
                {
                    m_pdu.Invoke.opcode().SetValue(serviceCxValue_object.operationCode);
                    m_pdu.Invoke.argument().SetValue(vvoServiceCxArgument);

                    // The result of the admin send is not checked here; failures surface only as
                    // exceptions, which are logged below.
                    m_provider.SendAdminPDU(m_pdu);
                }
            }
            catch (System.Exception e)
            {
                TWS_Logger.CLogger.Error(e);
            }
        }

        /// <summary>
        /// Appends three encoding choices to the media element in this order: optimum law with
        /// automatic sub-law, optimum law with G.729, then G.711 with PCMA. The first two accept 20
        /// and 30 ms frames and the last also accepts 40 ms. Each call adds entries, so calling it
        /// twice on one element lists the choices twice.
        /// </summary>
        public void encodeMediaIP(ref NewMediaIPData MediaIP, string codec)
        {

            EncodingParamsData aEncoding = MediaIP.encodingParams().NewElement();
            MediaIP.encodingParams().Add(aEncoding);
            aEncoding.encodingLawType().SetValue((Int32)EEncodingLawType.ELEMENTARY);
            aEncoding.encodingLawMode().SetValue((Int32)EEncodingLawsMode.G711_NO_SILENCE_SUPPRESSION);
            aEncoding.encodingLaw().SetValue((Int32)EEncodingLaws.OPTIMUM);
            EncodingSubLawData aSubLaws = aEncoding.encodingSubLaw().NewElement();
            aEncoding.encodingSubLaw().Add(aSubLaws);
            aSubLaws.SetValue((Int32)EEncodingLaws.AUTO);
            aEncoding.flags().SetValue(0);

            FrameRateData aFrameRate = aEncoding.frameRate().NewElement();
            aEncoding.frameRate().Add(aFrameRate);
            aFrameRate.SetValue(20);
            FrameRateData aFrameRate2 = aEncoding.frameRate().NewElement();
            aEncoding.frameRate().Add(aFrameRate2);
            aFrameRate2.SetValue(30);

            // aEncoding is reused for a new list entry; the earlier entry is already in the list,
            // so reassigning the local variable does not change it.
            aEncoding = MediaIP.encodingParams().NewElement();
            MediaIP.encodingParams().Add(aEncoding);
            aEncoding.encodingLawType().SetValue((Int32)EEncodingLawType.ELEMENTARY);
            aEncoding.encodingLawMode().SetValue((Int32)EEncodingLawsMode.G711_NO_SILENCE_SUPPRESSION);
            aEncoding.encodingLaw().SetValue((Int32)EEncodingLaws.OPTIMUM);
            aSubLaws = aEncoding.encodingSubLaw().NewElement();
            aEncoding.encodingSubLaw().Add(aSubLaws);
            aSubLaws.SetValue((Int32)EEncodingLaws.G729);
            aEncoding.flags().SetValue(0);

            aFrameRate = aEncoding.frameRate().NewElement();
            aEncoding.frameRate().Add(aFrameRate);
            aFrameRate.SetValue(20);
            aFrameRate2 = aEncoding.frameRate().NewElement();
            aEncoding.frameRate().Add(aFrameRate2);
            aFrameRate2.SetValue(30);

            aEncoding = MediaIP.encodingParams().NewElement();
            MediaIP.encodingParams().Add(aEncoding);
            aEncoding.encodingLawType().SetValue((Int32)EEncodingLawType.ELEMENTARY);
            aEncoding.encodingLawMode().SetValue((Int32)EEncodingLawsMode.G711_NO_SILENCE_SUPPRESSION);
            aEncoding.encodingLaw().SetValue((Int32)EEncodingLaws.G711);
            aSubLaws = aEncoding.encodingSubLaw().NewElement();
            aEncoding.encodingSubLaw().Add(aSubLaws);
            aSubLaws.SetValue((Int32)EEncodingLaws.PCMA);
            aEncoding.flags().SetValue(0);

            aFrameRate = aEncoding.frameRate().NewElement();
            aEncoding.frameRate().Add(aFrameRate);
            aFrameRate.SetValue(20);
            aFrameRate2 = aEncoding.frameRate().NewElement();
            aEncoding.frameRate().Add(aFrameRate2);
            aFrameRate2.SetValue(30);

            FrameRateData aFrameRate3 = aEncoding.frameRate().NewElement();
            aEncoding.frameRate().Add(aFrameRate3);
            aFrameRate3.SetValue(40);
        }

        /// <summary>
        /// Returns the identifier from SendAdminPDU: -1 when the provider discards the PDU, and 0
        /// when an exception is thrown before the send, such as a null codec failing in ToUpper.
        /// </summary>
        public Int64 SendServiceCxPhone()
        {
            Int64 PDUId = 0;

            try
            {
                string password = getMyPassword();

                // The password is masked in the trace and the real value is never written.
                TWS_Logger.ClTrace.WriteLine("DEBUT CDevice.SendServiceCxPhone m_Device=<{0}>, m_Password=<{1}>", m_Device, "****");
                String ipVoice = this.m_szIpVoice;
                Int32 portVoice = this.m_iPortVoice;
                String codec = this.m_szCodec;
                Int32 frame = this.m_frameRate;
                TWS_Logger.ClTrace.WriteLine("DEBUT CDevice.SendServiceCxPhone m_Device=<{0}>, ipVoice=<{1}>, port=<{2}>, codec=<{3}>", m_Device, ipVoice, portVoice, this.m_szCodec);
                byte[] tm;
                ServiceCxArgument vvoServiceCxArgument = new ServiceCxArgument();
                // Unlike the other two builders, the PBX version is sent as is, with no version
                // branch.
                vvoServiceCxArgument.versionNumber().SetValue((long)this.m_PbxVersion);
                tm = new byte[m_Device.Length];
                ToolsBox.StringToByte(m_Device, ref tm);
                vvoServiceCxArgument.directoryNumber().internalNumber().SetValue(tm);
                tm = new byte[4]; //Entier sur 4 octets
                ToolsBox.StringToByte(password, ref tm);
                vvoServiceCxArgument.password().SetValue(tm);
                // Supervision and DTMF payload handling are requested as RECOMMANDED here, while
                // the other two builders ask for ACTIVE.
                vvoServiceCxArgument.variousParameters().SupervisionParams.Mode = (Int32)(RaldaNo.EActiveDeact.RECOMMANDED);

                vvoServiceCxArgument.variousParameters().RtpPayloadDTMF.RtpPayloadHandling = (Int32)(RaldaNo.EActiveDeact.RECOMMANDED);

                // Parametres RTP        
                NewMediaIPData vvoMediaIP = vvoServiceCxArgument.newMediaIP().NewElement();
                vvoServiceCxArgument.newMediaIP().Add(vvoMediaIP);

                // network address
                tm = new byte[4];
                ToolsBox.IpToByte(ipVoice, ref tm);
                vvoMediaIP.distantNetwork().SetValue(tm);

                // RTP port
                vvoMediaIP.distantRTPTsapId().SetValue(portVoice);

                //RTCP port
                vvoMediaIP.distantRTCPTsapId().SetValue(portVoice + 1);

                // The media element already holds the address and ports; encodeMediaIP only adds
                // the codec list.
                encodeMediaIP(ref vvoMediaIP, codec.ToUpper());
                lock (this.m_pdu)
                {
                    m_pdu.Invoke.opcode().SetValue(serviceCxValue_object.operationCode);
                    m_pdu.Invoke.argument().SetValue(vvoServiceCxArgument);
                    PDUId = m_provider.SendAdminPDU(m_pdu);
                    DevicePrintPdu(m_pdu, "Send SendServiceCxPhone");
                    // A discarded PDU is traced a second time with a separate label, so it can be
                    // told apart from a successful send in the logs.
                    if (PDUId == -1)
                    {
                        DevicePrintPdu(m_pdu, "Discard SendServiceCxPhone");
                    }

                }
            }
            catch (System.Exception e)
            {
                TWS_Logger.CLogger.Error(e);
            }

            return PDUId;
        }

        /// <summary>
        /// Sent through SendPDU instead of SendAdminPDU. The request carries no real media
        /// endpoint, because CTI supervision sets up signalling only.
        /// </summary>
        public void SendServiceCxCTI(bool allwaysSend)
        {
            try
            {
                string password = getMyPassword();

                TWS_Logger.ClTrace.WriteLine("DEBUT CDevice.SendServiceCxPhone m_Device=<{0}>, m_Password=<{1}>", m_Device, "****");

                // Unless the caller forces it, nothing is sent while the provider is not connected
                // (ASSOCIATED). StartMonitor passes its own flag through.
                if (m_provider.m_Status != RaldaNo.EProviderStatus.ASSOCIATED && !allwaysSend)
                    return;

                TWS_Logger.ClTrace.WriteLine("CDevice.SendServiceCxCTI {0}@{1}.", m_cpNumber, m_Device);
                byte[] tm;
                ServiceCxArgument vvoServiceCxArgument = new ServiceCxArgument();
                // Version 1280 and above get the newer request format, and the password buffer
                // here is sized to the password's length instead of being fixed at 4 bytes.
                if (this.m_PbxVersion >= 1280)
                {
                    vvoServiceCxArgument.versionNumber().SetValue((long)this.m_PbxVersion);
                    tm = new byte[m_Device.Length];
                    ToolsBox.StringToByte(m_Device, ref tm);
                    vvoServiceCxArgument.directoryNumber().internalNumber().SetValue(tm);
                    tm = new byte[password.Length];
                    ToolsBox.StringToByte(password, ref tm);
                    vvoServiceCxArgument.password().SetValue(tm);

                    vvoServiceCxArgument.variousParameters().SupervisionParams.Mode = (Int32)RaldaNo.EActiveDeact.ACTIVE;

                    vvoServiceCxArgument.variousParameters().RtpPayloadDTMF.RtpPayloadHandling = (Int32)RaldaNo.EActiveDeact.ACTIVE;
                    // Parametres RTP        
                    NewMediaIPData vvoMediaIP = vvoServiceCxArgument.newMediaIP().NewElement();
                    vvoServiceCxArgument.newMediaIP().Add(vvoMediaIP);

                    // network address
                    tm = new byte[4];
                    // A zero address and zero ports fill the required media fields without
                    // pointing to any voice endpoint.
                    ToolsBox.IpToByte("0.0.0.0", ref tm);
                    vvoMediaIP.distantNetwork().SetValue(tm);

                    // RTP port
                    vvoMediaIP.distantRTPTsapId().SetValue(0);

                    //RTCP port
                    vvoMediaIP.distantRTCPTsapId().SetValue(0);


                    EncodingParamsData aEncoding = vvoMediaIP.encodingParams().NewElement();
                    vvoMediaIP.encodingParams().Add(aEncoding);

                    aEncoding.encodingLawType().SetValue((Int32)EEncodingLawType.ELEMENTARY);
                    // The same fixed encoding that SendServiceCx uses: G.711 A-law 64k, 20 ms in
                    // each direction.
                    aEncoding.encodingLaw().SetValue(1);
                    aEncoding.encodingLawMode().SetValue((Int32)EEncodingLawsMode.G711_NO_SILENCE_SUPPRESSION);
                    EncodingSubLawData aSubLaws = aEncoding.encodingSubLaw().NewElement();
                    aEncoding.encodingSubLaw().Add(aSubLaws);
                    aSubLaws.SetValue((Int32)EEncodingLaws.G711_ALAW_64K);
                    aEncoding.flags().SetValue(0);

                    FrameRateData aFrameRate = aEncoding.frameRate().NewElement();
                    aEncoding.frameRate().Add(aFrameRate);
                    aFrameRate.SetValue((long)EFrameRateData.TX_20);
                    FrameRateData aFrameRate2 = aEncoding.frameRate().NewElement();
                    aEncoding.frameRate().Add(aFrameRate2);
                    aFrameRate2.SetValue((long)EFrameRateData.RX_20);

                }
                else
                {
                    // Older PBX versions get version 0 and no media description at all, only the
                    // password and directory number.
                    vvoServiceCxArgument.versionNumber().SetValue(0);
                    tm = new byte[password.Length];
                    ToolsBox.StringToByte(password, ref tm);
                    vvoServiceCxArgument.password().SetValue(tm);
                    tm = new byte[m_Device.Length];
                    ToolsBox.StringToByte(m_Device, ref tm);
                    vvoServiceCxArgument.directoryNumber().internalNumber().SetValue(tm);
                }

                // The same m_pdu lock as the other senders, so CTI and admin requests on one
                // device cannot interleave.
                lock (this.m_pdu)
                {
                    m_pdu.Invoke.opcode().SetValue(serviceCxValue_object.operationCode);
                    m_pdu.Invoke.argument().SetValue(vvoServiceCxArgument);
                    Int64 PDUId;
                    PDUId = m_provider.SendPDU(m_pdu);
                    DevicePrintPdu(m_pdu, "Send SendServiceCxPhone");
                    if (PDUId == -1)
                    {
                        DevicePrintPdu(m_pdu, "Discard SendServiceCxPhone");

                    }
                }
            }
            catch (System.Exception e)
            {
                // The device and the error message are traced before the full exception is logged,
                // so the failure can be matched to its device.
                TWS_Logger.ClTrace.WriteLine("DEBUT CDevice.SendServiceCxCTI m_Device=<{0}>, error:{1}", m_Device, e.Message);
                TWS_Logger.CLogger.Error(e);
            }
        }
    }
}
