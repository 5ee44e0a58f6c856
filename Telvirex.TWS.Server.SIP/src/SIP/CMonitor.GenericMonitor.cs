using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telvirex.TWS.GenericClass;
using RaldaNo;
using DorsaLix;
using TWS_Logger;

namespace Telvirex.TWS.Server.SIP
{
	/// <summary>
	/// IGenericMonitor members of CMonitor (CGenericMonitors calls them on every monitor): provider
	/// and device states, active call lookups, PDU traces and the SIP-specific resets, over the
	/// monitor's own devices and providers.
	/// </summary>
	public partial class CMonitor
	{
		private string m_sysLogIp;

		/// <summary>
		/// A provider (PBX link) came back: its monitored devices are started again, the monitor
		/// counts as available and the restart is passed on.
		/// </summary>
		private void onRestart(string guid)
		{
			ClTrace.WriteLine("SIP CMonitor::onRestart({0})", guid);
			base.RestartMonitoredDevice(guid);
			m_Status = EServerStatus.ALLPROVIDERSAVAIL;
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

		/// <summary>
		/// Stops then starts again the SIP registration of the device's user.
		/// </summary>
		RaldaNo.EError IGenericMonitor.ResetSIPMonitor(string szDevice)
		{
			Device device = GetDevice(szDevice);
			if (device == null)
				return EError.FAIL;
			return StopUserSIPMonitor(device.m_UserGuid, true);
		}

		RaldaNo.EError IGenericMonitor.RestoreSoftphoneMonitor(string szDevice)
		{
			Device device = GetDevice(szDevice);
			if (device == null)
				return EError.FAIL;
			return AutoStartSIPMonitor(device.m_UserGuid) ? EError.SUCCESS : EError.FAIL;
		}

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

		void IGenericMonitor.PrintPdu(string device, object pdu, string InOut, string providerNumber)
		{
			if (bPduTrace && (string.IsNullOrEmpty(m_pduDeviceToTrace) || m_pduDeviceToTrace == device))
			{
				ClTrace.WriteLine("PDU {0} {1} provider {2}: {3}", InOut, device, providerNumber, Newtonsoft.Json.JsonConvert.SerializeObject(pdu));
			}
		}

		CGenericCCo[] IGenericMonitor.QueryGenericCCosByDevice(string szDevice)
		{
			Device device = GetDevice(szDevice);
			return device?.genericCCos;
		}

		CGenericConnection IGenericMonitor.GetActiveConnection(string szDevice)
		{
			Device device = GetDevice(szDevice);
			return device?.getGenericActiveConnection();
		}

		CGenericCCo IGenericMonitor.GetActiveCCo(string szDevice)
		{
			Device device = GetDevice(szDevice);
			CGenericConnection connection = device?.getGenericActiveConnection();
			return connection == null ? null : device.getCco(connection, false);
		}

		/// <summary>
		/// Writes the numbers of the started virtual SIP devices to the monitor's SIP file.
		/// </summary>
		void IGenericMonitor.SaveMonitoredDevice()
		{
			if (!string.IsNullOrEmpty(m_SerSIPFileName) && virtualSipDevice != null)
			{
				File.WriteAllLines(m_SerSIPFileName, virtualSipDevice.Cast<object>().Select(o => o.ToString()).ToArray());
			}
		}

		void IGenericMonitor.StartSysLog(string Ip)
		{
			m_sysLogIp = Ip;
			ClTrace.WriteLine("CMonitor::StartSysLog {0} {1}", m_domain?.Name, Ip);
		}

		void IGenericMonitor.StopSysLog()
		{
			ClTrace.WriteLine("CMonitor::StopSysLog {0} {1}", m_domain?.Name, m_sysLogIp);
			m_sysLogIp = null;
		}

		void IGenericMonitor.TWS_StartPduTrace(string device)
		{
			m_pduDeviceToTrace = device;
			bPduTrace = true;
		}

		void IGenericMonitor.TWS_StopPduTrace()
		{
			bPduTrace = false;
			m_pduDeviceToTrace = null;
		}

		void IGenericMonitor.TWS_StartRawPduTrace()
		{
			bRawPduTrace = true;
		}

		void IGenericMonitor.TWS_StopRawPduTrace()
		{
			bRawPduTrace = false;
		}

		CProviderInfos[] IGenericMonitor.GetProvidersState()
		{
			List<CProviderInfos> result = new List<CProviderInfos>();
			if (genericProvider != null)
			{
				foreach (CGenericProvider provider in genericProvider.Values)
				{
					result.Add(new CProviderInfos
					{
						Guid = provider.m_Id,
						Domain = m_domain?.Name,
						Host = provider.m_pbxLink?.Ip,
						Port = provider.m_pbxLink?.Port ?? 0,
						Current = provider.m_curDevices,
						Count = provider.m_maxDevices,
						Connected = provider.m_Connected
					});
				}
			}
			return result.ToArray();
		}

		/// <summary>
		/// Devices whose number lies between the two numbers (compared as text); an empty bound
		/// leaves that side open.
		/// </summary>
		CDeviceInfos[] IGenericMonitor.GetDevicesState(string firstNumber, string lastNumber)
		{
			List<CDeviceInfos> result = new List<CDeviceInfos>();
			lock (Devices.SyncRoot)
			{
				foreach (DictionaryEntry elem in Devices)
				{
					Device device = (Device)elem.Value;
					if ((string.IsNullOrEmpty(firstNumber) || string.CompareOrdinal(device.m_Device, firstNumber) >= 0)
						&& (string.IsNullOrEmpty(lastNumber) || string.CompareOrdinal(device.m_Device, lastNumber) <= 0))
					{
						result.Add(new CDeviceInfos
						{
							Device = device.m_Device,
							Type = device.m_DeviceType.ToString(),
							State = device.m_LastError.ToString(),
							Provider = device.m_cpNumber
						});
					}
				}
			}
			return result.ToArray();
		}
	}
}
