/*
 * Resolves a device and its owning user from the database, fills this device object's cached
 * fields (password, protocol, endpoint, user identity, intercom groups, queue), and answers small
 * lookups such as password, voicemail number and connection by id. The Guid overload of
 * getMyProperties searches contacts, then phone queues, then intercom groups, and throws when none
 * match. The other overload takes the user and device directly. Both call getMyApplications when
 * they finish without an exception. The file also keeps connection ids consistent on removal and
 * runs a periodic virtual SIP register timer.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

using DorsaLix;
using TWS_Context;
using TWS_Logger;
using RaldaNo;

namespace Telvirex.TWS.GenericClass
{
    public partial class CGenericDevice : IGenericDevice
    {
        /// <summary>
        /// Only the contact stage loads user data, device type and the endpoint. The queue and
        /// group stages set only device fields, and the group stage leaves queueGuid untouched.
        /// </summary>
        public void getMyProperties(string deviceGuid)
        {
            CLogger.Info("Device n°" + this.m_countId + " : getMyProperties with deviceGuid = {0}", deviceGuid);

            // The contact query is materialised with ToList before flattening, so SelectMany and
            // FirstOrDefault run in memory over every device of the matching contacts. The
            // device taken is the one in that flattened list whose Guid equals deviceGuid.
            CDevice td = CContext.Database.Queryable<CContact>().Where(contact => contact.Devices.Any(device => device.Guid == deviceGuid))
                .Select(contact => contact.Devices).ToList()
                .SelectMany(devices => devices)
                .FirstOrDefault(device => device.Guid == deviceGuid);
            if (td != null)
            {
                m_CDevice = td;

                // The user is looked up by the phone number in m_Device and the domain, not taken
                // from the contact that owns td. The first match is used.
                var ut = CContext.Controllers.Contacts.GetByPhoneNumber(m_Device, m_domainGuid, true, null);
                CContact t = null;
                if (ut != null && ut.Length > 0)
                {
                    t = ut.FirstOrDefault();
                }
                m_DevicePassword = CHelps.Uncrypt(td.Pass, null);
                m_DeviceGuid = td.Guid;
                m_ProtocolType = td.Protocole;
                m_ccoNumber = td.Cco;
                // m_DeviceType changes only for MOBILE devices; any other type keeps the earlier
                // value.
                if ((RaldaNo.EDeviceType)td.Type == RaldaNo.EDeviceType.MOBILE)
                    m_DeviceType = EServiceDeviceType.MOBILE;
                if (!String.IsNullOrWhiteSpace(td.Ip))
                {
                    // IPAddress.Parse throws on non-blank text that is not an address. The
                    // endpoint uses 5060, the standard SIP port.
                    System.Net.IPAddress deviceIpAddress = System.Net.IPAddress.Parse(td.Ip);
                    m_CtiIpEndPoint = new IPEndPoint(deviceIpAddress, 5060);
                }

                // The device fields above are already assigned, so a missing user throws with the
                // device state partly filled.
                if (t == null)
                {
                    throw new Exception("can not found user");
                }

                m_user = t;
                m_UserGuid = t.Guid.ToString();
                m_UserName = t.UserInfos.Username;
                m_UserEnabled = t.UserInfos.Enabled;
                // new test monitored
                if (t.Customs != null)
                {
                    // m_monitorSet becomes 1 only when the first custom value is "true" in any
                    // letter case; otherwise it keeps its earlier value.
                    if (t.Customs.Count > 0 && t.Customs[0] != null)
                    {
                        if (!String.IsNullOrWhiteSpace(t.Customs[0].Value) && t.Customs[0].Value.ToLower() == "true")
                        {
                            m_monitorSet = 1;
                        }
                    }
                }
                // Guids of the intercom groups this user is authorized for.
                m_intercomGroups = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(t.Guid, RaldaNo.EGuidType.INTERCOM_GROUP);

                var cal_gui = CTwsApplicationsGuids.CAL;
                // m_VMTWSFIRST is true when the user is authorized for the MAL application.
                // getMyvmNumber uses it to prefer the user's mailbox parameter.
                this.m_VMTWSFIRST = CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(CTwsApplicationsGuids.MAL, this.m_UserGuid);
            }
            else// if all devices do not contain the device, or no contact contain the devices
            {
                // queueGuid is taken from the first queue whose device has this Guid. The next
                // query reads the same queue again to get its Device.
                CPhoneQueue rq = CContext.Database.Queryable<CPhoneQueue>().Where(phonequeue => phonequeue.Device.Guid == deviceGuid).FirstOrDefault();
                if (rq != null)
                {
                    this.queueGuid = rq.Guid;
                }
                // If found, only device fields are set; user fields and m_DeviceType keep their
                // earlier values.
                td = CContext.Database.Queryable<CPhoneQueue>().Where(phonequeue => phonequeue.Device.Guid == deviceGuid)
                       .Select(device => device.Device).FirstOrDefault();
                if (td != null)
                {
                    m_CDevice = td;
                    m_DevicePassword = CHelps.Uncrypt(m_CDevice.Pass, null);
                    m_DeviceGuid = m_CDevice.Guid;
                    m_ProtocolType = m_CDevice.Protocole;
                    m_ccoNumber = m_CDevice.Cco;
                    
                }
                else
                {
                    // As with contacts, the device with this Guid is taken from the flattened
                    // group list.
                    CDevice targetDevice = CContext.Database.Queryable<CIntercomGroup>().Where(intercomgroup => intercomgroup.Devices.Any(device => device.Guid == deviceGuid))
                           .Select(intercomgroup => intercomgroup.Devices).ToList()
                           .SelectMany(devices => devices)
                           .FirstOrDefault(device => device.Guid == deviceGuid);
                    if (targetDevice != null)
                    {
                        m_CDevice = targetDevice;
                        m_DevicePassword = CHelps.Uncrypt(m_CDevice.Pass, null);
                        m_DeviceGuid = m_CDevice.Guid;
                        m_ProtocolType = m_CDevice.Protocole;
                        m_ccoNumber = m_CDevice.Cco;            
                    }
                    else
                    {
                        // Reached when no contact, phone queue or intercom group holds a device
                        // with this Guid.
                        throw new Exception("device guid not correspond to any known device");
                    }
                }
            }
            // Reached only when no exception was thrown above.
            getMyApplications();
        }
        /// <summary>
        /// When device is null nothing is assigned, but getMyApplications still runs. When device
        /// is set, user is dereferenced and must not be null.
        /// </summary>
        public void getMyProperties(CContact user, CDevice device)
        {
            CLogger.Info("Device n°" + this.m_countId + " : getMyProperties with deviceNumber = {0}", device?.Number);
            if (device != null)
            {
                m_CDevice = device;
                m_DevicePassword = CHelps.Uncrypt(device.Pass, null);
                m_DeviceGuid = device.Guid;
                m_ProtocolType = device.Protocole;
                m_ccoNumber = device.Cco;
                if ((RaldaNo.EDeviceType)device.Type == RaldaNo.EDeviceType.MOBILE)
                    m_DeviceType = EServiceDeviceType.MOBILE;
                if (!String.IsNullOrWhiteSpace(device.Ip))
                {
                    System.Net.IPAddress deviceIpAddress = System.Net.IPAddress.Parse(device.Ip);
                    m_CtiIpEndPoint = new IPEndPoint(deviceIpAddress, 5060);
                }


                m_user = user;
                m_UserGuid = user.Guid.ToString();
                m_UserName = user.UserInfos.Username;
                m_UserEnabled = user.UserInfos.Enabled;
                m_intercomGroups = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(user.Guid, RaldaNo.EGuidType.INTERCOM_GROUP);

                // Here the queue is matched by domain and device number, not by device Guid as in
                // the other overload.
                CPhoneQueue pq = CContext.Database.Queryable<CPhoneQueue>().Where(q => q.DomainGuid == this.m_domainGuid && q.Device.Number == device.Number).FirstOrDefault();
                if (pq != null)
                {
                    this.queueGuid = pq.Guid;
                }

                var cal_Guid = CTwsApplicationsGuids.CAL;
                this.m_VMTWSFIRST = CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(CTwsApplicationsGuids.MAL, this.m_UserGuid);
            }
            getMyApplications();
        }
        /// <summary>
        /// Asks the application's monitor for the provider number and stores it in m_cpNumber.
        /// </summary>
        public EError getMyProvider()
        {
            // The log shows "SERVER" while no user has been loaded.
            CLogger.Info("Device n°" + this.m_countId + " : {0} getMyProvider()", (m_user != null ? m_user.UserInfos.Username : "SERVER"), m_countId);
            // A null provider number is reported as providerNotFound; any other result as ok.
            m_cpNumber = m_genericApplication.m_genericMonitor.GetMyProvider(this, true);

            // A null provider number is reported as providerNotFound; any other result as ok.
            if (m_cpNumber == null)
            {
                return EError.providerNotFound;
            }
            return EError.ok;
        }
        public string getMyPassword()
        {
            // The device is read again by number and domain, so a changed stored password is
            // picked up. An empty stored password gives "no".
            var phd = CContext.Controllers.Admin.GetDeviceByNumber(m_Device, m_domainGuid);
            if (phd != null)
            {
                if (!String.IsNullOrEmpty(phd.Pass))
                {
                    m_DevicePassword = CHelps.Uncrypt(phd.Pass, null);
                }
                else
                {
                    this.m_DevicePassword = "no";
                }
            }
            // If the device is not found, the cached password is kept, and "no" replaces a null
            // one.
            if (this.m_DevicePassword == null)
            {
                this.m_DevicePassword = "no";
            }
            return m_DevicePassword;
        }
        public string getMyVoiceMail()
        {
            // Null stands for both a null and an empty m_vmNumber.
            if (this.m_vmNumber != null && this.m_vmNumber != "")
            {
                return m_vmNumber;
            }
            return null;
        }
        /// <summary>
        /// Refreshes m_VMTWSFIRST and reads the user's MAILBOX parameter before choosing. Example:
        /// authorized user, parameter "123", m_vmNumber "456" gives "123"; unauthorized gives
        /// "456". Either branch falls back to the other value when its first choice is empty, and
        /// "no" is the final fallback.
        /// </summary>
        public string getMyvmNumber()
        {
            string currentVmNumber = String.Empty;
            string userVmNumber = String.Empty;

            this.m_VMTWSFIRST = CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(CTwsApplicationsGuids.MAL, this.m_UserGuid);
            userVmNumber = CContext.Controllers.Parameters.GetValue<string>(EParameterKeys.MAILBOX, String.Empty, this.m_UserGuid, null);

            // For SIP this makes m_vmNumber non-empty. So an unauthorized SIP user with parameter
            // "123" and no m_vmNumber gets "no", not "123".
            if (m_ProtocolType == EProtocol.SIP && string.IsNullOrEmpty(m_vmNumber))
            {
                m_vmNumber = "no";
            }
            if (this.m_VMTWSFIRST == true)
            {
                currentVmNumber = String.IsNullOrEmpty(userVmNumber) ? this.m_vmNumber : userVmNumber;
            }
            else
            {
                currentVmNumber = String.IsNullOrEmpty(this.m_vmNumber) ? userVmNumber : this.m_vmNumber;
            }

            if (String.IsNullOrEmpty(currentVmNumber))
            {
                currentVmNumber = "no";
            }
            return currentVmNumber;
        }
        /// <summary>
        /// Logs and returns the input unchanged.
        /// </summary>
        public string getForwardNumber(string forwardNumber)
        {
            string arjId = forwardNumber;
            CLogger.Info("Device n°" + this.m_countId + " : getForwardNumber", new object[0]);
            return arjId;
        }
        /// <summary>
        /// Only logs. ForwardUpdate calls it and then reports ok.
        /// </summary>
        public void getMyForwardRules()
        {
            CLogger.Info("Device n°" + this.m_countId + " : getMyForwardRules", new object[0]);
        }
        /// <summary>
        /// Returns null for an unknown id. The stored value is cast to CGenericConnection.
        /// </summary>
        public CGenericConnection getConnnectionById(string connexionId)
        {
            if (p_genericConnections.ContainsKey(connexionId))
            {
                return (CGenericConnection)p_genericConnections[connexionId];
            }
            return null;
        }

        /// <summary>
        /// Clears every place this device tracks the connection id: the CCO reference, the active
        /// connection, and the delivered and held lists. IndexOf and RemoveAt remove only the first
        /// occurrence, so a duplicate id stays in a list.
        /// </summary>
        public void RemoveConnection(string szConnId)
        {
            if (this.m_CCORef == szConnId)
                this.m_CCORef = null;

            if (this.m_ConnActive == szConnId)
                this.m_ConnActive = null;

            int d = this.m_Delivered.IndexOf(szConnId);
            if (d > -1)
                this.m_Delivered.RemoveAt(d);

            d = this.m_Held.IndexOf(szConnId);
            if (d > -1)
                this.m_Held.RemoveAt(d);
        }
        public EError ForwardUpdate()
        {
            this.getMyForwardRules();
            return EError.ok;
        }

        /// <summary>
        /// Scans up adapters for an IPv4 unicast address whose text equals nic_addr and returns
        /// that adapter's MAC. With no match it returns the dashed all-zero default.
        /// PhysicalAddress.ToString gives hex without dashes, so a found result has a different
        /// format.
        /// </summary>
        private string getMacAddress(String nic_addr)
        {
            String mac_address = "00-00-00-00-00-00";
            bool found = false;
            NetworkInterface[] adapters =
                      NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface adapter in adapters)
            {
                if (adapter.OperationalStatus == OperationalStatus.Up)
                {
                    foreach (UnicastIPAddressInformation unicastIPAddressInformation in adapter.GetIPProperties().UnicastAddresses)
                    {
                        if (unicastIPAddressInformation.Address.AddressFamily
                          == System.Net.Sockets.AddressFamily.InterNetwork)
                        {

                            if (unicastIPAddressInformation.Address.ToString() == nic_addr)
                            {
                                mac_address = adapter.GetPhysicalAddress().ToString();
                                found = true;
                                // Exits the address loop; the found flag then stops the adapter
                                // loop.
                                break;
                            }
                        }
                    }
                    if (found)
                        break;
                }
            }
            return mac_address;
        }
        /// <summary>
        /// Creates the timer only once. It fires at once and then every (TimeoutSIPRegister - 1)
        /// seconds, e.g. 60 gives 59000 ms. A timeout of 1 gives period 0, so the callback runs
        /// only once.
        /// </summary>
        public void SetVirtualSipRegister()
        {
            if (m_TimerSIPRegistering == null)
            {
                m_SIPRegisteringTimeout = TimeoutSIPRegister;
                m_TimerSIPRegistering = new System.Threading.Timer(SendVirtualSipRegister, null, 0, (m_SIPRegisteringTimeout - 1) * 1000);
            }
        }
        /// <summary>
        /// Change(-1, -1) stops further callbacks before disposal. Setting the field to null lets
        /// SetVirtualSipRegister start a new timer. The log line dereferences m_CDevice.
        /// </summary>
        public void UnsetVirtualSipRegister()
        {
            if (m_TimerSIPRegistering != null)
            {
                CLogger.Info("CGenericApplication.UnsetVirtualSipRegister deviceNumber={0}", this.m_CDevice.Number);
                m_TimerSIPRegistering.Change(-1, -1);
                m_TimerSIPRegistering.Dispose();
                m_TimerSIPRegistering = null;
            }
        }

    }
}
