using System;
using RaldaNo;
using DorsaLix;
using Telvirex.TWS.GenericClass;

namespace Telvirex.TWS.Toolkit
{
    /// <summary>
    /// The SIP monitor the toolkit web service creates itself, one per domain, for the SDK calls of
    /// softphones that no PBX supervises (SytaTec.GetSipMonitorForCall adds it to the SIP
    /// monitors of the domain). It is a generic monitor of type TWS_SIP whose devices are created
    /// on demand as softphones, as StartSIPMonitorForMSR does for its MSR devices, and whose only
    /// provider is the toolkit itself (named after the domain). The device and call requests are
    /// the generic monitor's; the members below are those the toolkit calls on it. Members of
    /// IGenericMonitor that nothing calls on this monitor throw NotImplementedException.
    /// </summary>
    public class CSipTLKMonitor : CGenericMonitor, IGenericMonitor
    {
        public CSipTLKMonitor() : base(EMonitorType.TWS_SIP)
        {
        }

        /// <summary>
        /// Starts monitoring the softphone device szDevice of the user, creating its generic
        /// device on first use; a device already known is only refreshed.
        /// </summary>
        public EError StartSIPMonitor(string szDevice, string szAlertType, string szUserName, string szIpClient, string szPort, string szUserGuid, string szDeviceGuid)
        {
            bool bStart = false;
            IGenericDevice device = CreateLCSDevice(szDevice, ref bStart);
            if (device == null)
            {
                return EError.ECTINoSuchDevice;
            }
            TWS_Logger.ClTrace.WriteLine("CSipTLKMonitor::StartSIPMonitor {0} user {1} ({2}) device {3}", szDevice, szUserName, szUserGuid, szDeviceGuid);
            if (bStart)
            {
                return ((IGenericMonitor)this).StartMonitorOnly(device);
            }
            return EError.ENoError;
        }

        /// <summary>
        /// The softphones of this monitor have no PBX link: the toolkit of the domain is their
        /// provider.
        /// </summary>
        public string GetMyProvider(IGenericDevice pDev, bool bInit)
        {
            return m_domain != null ? m_domain.Guid : null;
        }

        public CGenericCCo GetActiveCCo(string szDevice)
        {
            IGenericDevice device = GetDevice(szDevice);
            return device != null ? ((CGenericDevice)device).getGenericActiveCco() : null;
        }

        public CGenericConnection GetActiveConnection(string szDevice)
        {
            IGenericDevice device = GetDevice(szDevice);
            return device != null ? ((CGenericDevice)device).getGenericActiveConnection() : null;
        }

        public CGenericCCo[] QueryGenericCCosByDevice(string szDevice)
        {
            IGenericDevice device = GetDevice(szDevice);
            return device != null ? ((CGenericDevice)device).genericCCos : null;
        }

        /// <summary>
        /// Calls num1 from the device, then num2 in consultation, and joins them by transferring
        /// the device's active call. ERROR when the device is not monitored here.
        /// </summary>
        public int Make2CallTransfer(string device, string num1, string num2)
        {
            if (GetDevice(device) == null)
            {
                return (int)EError.ERROR;
            }
            EError result = MakeCall(device, num1);
            if (result == EError.ENoError)
            {
                result = ConsultationCallActive(device, num2);
            }
            if (result == EError.ENoError)
            {
                result = TransferCallActive(device);
            }
            return (int)result;
        }

        public void SaveMonitoredDevice() { }

        public EError MakeCall2ForConference(string szDevice, string szTo) { throw new NotImplementedException(); }
        public EError MakeCallVideo(string szDevice, string szTo, EMediaType type, string ipAddress, string id) { throw new NotImplementedException(); }
        public EError MakeCall2WithIDForConference(string szDevice, string szTo, string id) { throw new NotImplementedException(); }
        public EError ResetSIPMonitor(string szDevice) { throw new NotImplementedException(); }
        public EError RestoreSoftphoneMonitor(string szDevice) { throw new NotImplementedException(); }
        public EError WebStartVoipMonitor(string szApp, string szDevice, string szIpVoice, int iPortVoice, string szCodec, int frameRate) { throw new NotImplementedException(); }
        public EError WebStopVoipMonitor(string szApp, string szDevice) { throw new NotImplementedException(); }
        public void PrintPdu(string device, object pdu, string InOut, string providerNumber) { throw new NotImplementedException(); }
        public void StartSysLog(string Ip) { throw new NotImplementedException(); }
        public void StopSysLog() { throw new NotImplementedException(); }
        public void TWS_StartPduTrace(string device) { throw new NotImplementedException(); }
        public void TWS_StartRawPduTrace() { throw new NotImplementedException(); }
        public void TWS_StopRawPduTrace() { throw new NotImplementedException(); }
        public void TWS_StopPduTrace() { throw new NotImplementedException(); }
        public CProviderInfos[] GetProvidersState() { throw new NotImplementedException(); }
        public CDeviceInfos[] GetDevicesState(string firstNumber, string lastNumber) { throw new NotImplementedException(); }
    }
}
