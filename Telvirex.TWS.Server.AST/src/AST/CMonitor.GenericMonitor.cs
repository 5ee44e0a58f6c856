using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Telvirex.TWS.GenericClass;
using RaldaNo;
using DorsaLix;
using TWS_Logger;

namespace Telvirex.TWS.Server.AST
{
    /// <summary>
    /// IGenericMonitor members of CMonitor (CGenericMonitors and the toolkit web service call them
    /// on every monitor), over the monitor's own devices and
    /// providers. Asterisk calls go through ARI, so the SIP reset and the two-call transfer have
    /// nothing to do here.
    /// </summary>
    public partial class CMonitor
    {
        /// <summary>
        /// A provider (PBX link) came back: its monitored devices are started again, the monitor
        /// counts as connected and the restart is passed on.
        /// </summary>
        private void OnRestartEvent(string guid)
        {
            ClTrace.WriteLine("AST CMonitor::OnRestartEvent({0})", guid);
            base.RestartMonitoredDevice(guid);
            m_Status = EServerStatus.EConnected;
            if (m_RestartEvent != null)
                m_RestartEvent(guid);
        }

        RaldaNo.EError IGenericMonitor.MakeCall2ForConference(string szDevice, string szTo)
        {
            return base.MakeCall2ForConference(szDevice, szTo, false);
        }

        RaldaNo.EError IGenericMonitor.MakeCall2WithIDForConference(string szDevice, string szTo, string id)
        {
            return base.MakeCall2WithIDForConference(szDevice, szTo, id, false);
        }

        RaldaNo.EError IGenericMonitor.MakeCallVideo(string szDevice, string szTo, EMediaType type, string ipAddress, string id)
        {
            Device device = GetDevice(szDevice);
            return device == null ? EError.FAIL : device.MakeCallVideo(szTo, (int)type, ipAddress, id);
        }

        int IGenericMonitor.Make2CallTransfer(string device, string num1, string num2)
        {
            throw new NotImplementedException();
        }

        RaldaNo.EError IGenericMonitor.ResetSIPMonitor(string szDevice)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Binds the device to the ARI provider again.
        /// </summary>
        RaldaNo.EError IGenericMonitor.RestoreSoftphoneMonitor(string szDevice)
        {
            Device device = GetDevice(szDevice);
            if (device == null)
                return EError.ERROR_DEVICE_NOT_FOUND;
            if (GetMyProvider(device, true) == null)
                return EError.ERROR_PROVIDER_ID_UNVALABLE;
            return EError.NO_ERROR;
        }

        /// <summary>
        /// Keeps the voice address of the device's client (the media itself goes through Asterisk).
        /// </summary>
        RaldaNo.EError IGenericMonitor.WebStartVoipMonitor(string szApp, string szDevice, string szIpVoice, int iPortVoice, string szCodec, int frameRate)
        {
            Device device = GetDevice(szDevice);
            if (device == null)
                return EError.FAIL;
            device.m_szIpVoice = szIpVoice;
            device.m_iPortVoice = iPortVoice;
            return EError.SUCCESS;
        }

        RaldaNo.EError IGenericMonitor.WebStopVoipMonitor(string szApp, string szDevice)
        {
            Device device = GetDevice(szDevice);
            if (device == null)
                return EError.FAIL;
            device.m_szIpVoice = null;
            device.m_iPortVoice = 0;
            return EError.SUCCESS;
        }

        CGenericCCo IGenericMonitor.GetActiveCCo(string szDevice)
        {
            Device device = GetDevice(szDevice);
            return device == null ? null : device.getGenericActiveCco();
        }

        CGenericConnection IGenericMonitor.GetActiveConnection(string szDevice)
        {
            Device device = GetDevice(szDevice);
            return device == null ? null : device.getGenericActiveConnection();
        }

        /// <summary>
        /// The device's CCo array itself; null for an unknown device.
        /// </summary>
        CGenericCCo[] IGenericMonitor.QueryGenericCCosByDevice(string szDevice)
        {
            Device device = GetDevice(szDevice);
            return device == null ? null : device.genericCCos;
        }

        void IGenericMonitor.PrintPdu(string device, object objPdu, string InOut, string providerNumber)
        {
            if (bPduTrace == false)
                return;
            if (!string.IsNullOrEmpty(m_pduDeviceToTrace) && !m_pduDeviceToTrace.Split(';').Contains(device))
                return;
            ClTrace.WriteLine("domain[{0}] device[{1}] {2} provider[{3}] {4}", m_domain.Name, device, InOut, providerNumber, objPdu);
        }

        void IGenericMonitor.TWS_StartPduTrace(string device)
        {
            bPduTrace = true;
            m_pduDeviceToTrace = string.IsNullOrEmpty(device) ? null : device;
        }

        void IGenericMonitor.TWS_StopPduTrace()
        {
            bPduTrace = false;
        }

        void IGenericMonitor.TWS_StartRawPduTrace()
        {
            bRawPduTrace = true;
        }

        void IGenericMonitor.TWS_StopRawPduTrace()
        {
            bRawPduTrace = false;
        }

        void IGenericMonitor.StartSysLog(string Ip)
        {
            ClTrace.StartSysLog(Ip, "ASTserver");
        }

        void IGenericMonitor.StopSysLog()
        {
            ClTrace.StopSysLog();
        }

        /// <summary>
        /// Monitored devices are not kept across restarts for Asterisk: devices are bound again
        /// from the database when the monitor starts.
        /// </summary>
        void IGenericMonitor.SaveMonitoredDevice()
        {
        }

        /// <summary>
        /// One entry per PBX link: its guid, the Asterisk host, and whether its ARI connection is up.
        /// </summary>
        CProviderInfos[] IGenericMonitor.GetProvidersState()
        {
            List<CProviderInfos> infos = new List<CProviderInfos>();
            if (genericProvider == null)
                return infos.ToArray();
            lock (genericProvider.SyncRoot)
            {
                foreach (CProvider provider in genericProvider.Values)
                {
                    CProviderInfos info = new CProviderInfos();
                    info.Guid = provider.m_Id;
                    info.Domain = m_domain.Name;
                    info.Host = provider.m_astProvider != null ? provider.m_astProvider.host : null;
                    info.Port = provider.m_astProvider != null ? provider.m_astProvider.port : 0;
                    info.Current = provider.m_curDevices;
                    info.Count = provider.m_maxDevices;
                    info.Connected = provider.m_Connected;
                    infos.Add(info);
                }
            }
            return infos.ToArray();
        }

        /// <summary>
        /// Devices whose numbers lie between the two bounds (at most 50 numbers); null when a bound
        /// is not a number. Devices with non-numeric numbers are skipped.
        /// </summary>
        CDeviceInfos[] IGenericMonitor.GetDevicesState(string firstNumber, string lastNumber)
        {
            long istart;
            long iend;
            if (!long.TryParse(firstNumber, out istart) || !long.TryParse(lastNumber, out iend))
                return null;
            if (iend - istart >= 50)
                iend = istart + 50;

            List<CDeviceInfos> infos = new List<CDeviceInfos>();
            lock (Devices.SyncRoot)
            {
                foreach (DictionaryEntry de in Devices)
                {
                    Device dev = de.Value as Device;
                    long number;
                    if (dev == null || !long.TryParse(dev.m_Device, out number) || number < istart || number > iend)
                        continue;
                    CDeviceInfos info = new CDeviceInfos();
                    info.Device = dev.m_Device;
                    info.Provider = dev.m_cpNumber;
                    info.vmNumber = dev.m_vmNumber;
                    info.State = dev.m_LastError.ToString();
                    info.Type = dev.m_DeviceType.ToString();
                    info.Ccos = dev.genericCCos.Length;
                    infos.Add(info);
                }
            }
            return infos.ToArray();
        }
    }
}
