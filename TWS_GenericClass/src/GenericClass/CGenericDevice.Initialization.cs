/*
 * Builds a generic device from a device number, a domain and a shared application object, and
 * loads its settings. The constructor sets default call state, calls getMyProperties(user, device)
 * and getMyProvider, then reads auto-answer, wait, queue and dynamic-ID parameters and numbers the
 * instance from a running counter. The parameterless getMyProperties resolves the device record by
 * trying a user lookup, then station, then intercom. It copies credentials, protocol and user
 * identity into fields, and it throws for device types it does not handle or for a user device
 * with no user contact. It ends by calling getMyApplications, which sets the name-service flags.
 */
using RaldaNo;
using TWS_Context;
using DorsaLix;
using System;
using System.Collections;
using System.Linq;
using System.Net;

namespace Telvirex.TWS.GenericClass
{
    public partial class CGenericDevice : IGenericDevice
    {
        /// <summary>
        /// genericApplication is passed by ref but only its current value is stored in
        /// m_genericApplication.
        /// </summary>
        public CGenericDevice(CContact user, CDevice device, CDomain domain, ref CGenericApplication genericApplication)
        {
            TWS_Logger.ClTrace.WriteLine("CGenericDevice.CGenericDevice::Instantiate un Device with given CDevice:{0} & domain {1}", device.Number, domain.Name);

            m_Device = device.Number;
            m_DeviceType = EServiceDeviceType.Generic;

            m_WebClients = new CGenericWebClientList();

            //
            // Initialize others fields
            //
            m_Delivered = new ArrayList();
            m_Held = new ArrayList();
            m_Intercoms = new Hashtable();

            m_LastError = EServerError.Success;
            m_cpNumber = null;
            m_needToReconnect = false;
            m_forwardInfo = new CForwardInfo();
            OnDeviceEvent = null;
            m_lastActionDate = DateTime.Now;
            m_lastDeviceAction = EDeviceAction.UNDEFINED;
            isNameServiceAsync = true;
            m_domainGuid = device.DomainGuid;
            m_genericApplication = genericApplication;
            m_autoAnswserPickupCall = false;
            m_autoClearedOnDisconnect = false;
            m_vmNumberOfMessage = 0;

            getMyProperties(user, device);
            getMyProvider();

            
            // These reads come after getMyProperties and getMyProvider, so they use whatever
            // m_UserGuid and m_domainGuid hold at that point. The auto-answer pickup flag is read
            // with the user GUID as scope; the other values are read with the domain GUID.
            m_WatchDogCall = CContext.Controllers.Parameters.GetValue<bool>("autoAnswserPickupCall", false, m_UserGuid, "Call_Identity");
            m_waitBeforeAutoAnswer = CContext.Controllers.Parameters.GetValue<int>("WaitBeforeAutoAnswer", 100, m_domainGuid, "Call_Identity");
            m_diverCallQueueAsPickup = CContext.Controllers.Parameters.GetValue<bool>("diverCallQueueAsPickup", false, m_domainGuid, "Call_Identity");
            m_BypassForwardCodeForQueues = CContext.Controllers.Parameters.GetValue<string>("BypassForwardCodeForQueues", string.Empty, m_domainGuid, "Call_Identity");
            m_changeDynamicID = CContext.Controllers.Parameters.GetValue<bool>("changeDynamicID", false, m_domainGuid, "Call_Identity");

            // The compound assignment yields the incremented value, so both fields end equal. For
            // example, a counter at 4 becomes 5 and this device gets id 5, which tags its log
            // lines.
            m_countId = m_countDeviceInitialized += 1;

            TWS_Logger.CLogger.Info("CGenericDevice_" + m_countId.ToString() + "::DEVICE_INSTANTIATED", device.Number, domain.Name);
        }

        /// <summary>
        /// Enables the name service from the global "Call_Identity" parameter. It is forced on when
        /// a user GUID and an application are both present and the user is authorized to client
        /// applications. The async flag is re-read only in that case; otherwise it keeps its
        /// earlier value, which the constructor sets to true.
        /// </summary>
        public void getMyApplications()
        {
            isNameServiceEnable = CContext.Controllers.Parameters.GetValue<bool>("Call_Identity", false, null, null);
            if (!String.IsNullOrEmpty(m_UserGuid) && m_genericApplication != null)
            {
                if (CContext.Controllers.Authorizations.IsUserAuthorizedToClientApplications(m_UserGuid, true))
                {
                    isNameServiceEnable = true;
                }
                isNameServiceAsync = CContext.Controllers.Parameters.GetValue<bool>("Identity.NameService", true);
            }
        }

        public void getMyProperties()
        {

            TWS_Logger.CLogger.Info("CGenericDevice_" + m_countId.ToString() + "::ENTERING", new object[0]);

            // Only these seven device types proceed. Any other type reaches the throw at the end.
            if ((m_DeviceType == EServiceDeviceType.Generic || m_DeviceType == EServiceDeviceType.Terminal
                || m_DeviceType == EServiceDeviceType.QueueDevice || m_DeviceType == EServiceDeviceType.Others
                || m_DeviceType == EServiceDeviceType.CTITerminal || m_DeviceType == EServiceDeviceType.VM || m_DeviceType == EServiceDeviceType.SkillGroup))
            {
                // The user-type lookup comes first. A null result sends the device to the station
                // and intercom fallbacks below.
                CDevice cdevice = CContext.Controllers.Admin.GetDeviceByNumber(m_Device, m_domainGuid, EGuidType.User);
                m_CDevice = cdevice;
                if (cdevice != null)
                {

                    CContact cuser = null;
                    // Selects user contacts in the same domain that own a device with this number.
                    // If several match, only the first is used.
                    var contactsForThisDevice = (from c in CContext.Database.Queryable<CContact>() where c.Devices.Any(d => d.Number == m_Device) && c.IsUser && c.DomainGuid == m_domainGuid select c).ToArray();
                    if (contactsForThisDevice != null && contactsForThisDevice.Length > 0)
                    {
                        cuser = contactsForThisDevice.FirstOrDefault();

                        m_waitBeforeAutoAnswer = CContext.Controllers.Parameters.GetValue<int>("WaitBeforeAutoAnswer", 100, m_domainGuid, "Call_Identity");
                        m_changeDynamicID = CContext.Controllers.Parameters.GetValue<bool>("changeDynamicID", false, m_domainGuid, "Call_Identity");

                    }

                    m_DevicePassword = CHelps.Uncrypt(cdevice.Pass);
                    m_DeviceGuid = cdevice.Guid;
                    m_ProtocolType = cdevice.Protocole;
                    m_ccoNumber = cdevice.Cco;

                    // A CtiLink record turns the device into a CTI terminal unless it is already a
                    // skill group.
                    if (m_DeviceType != EServiceDeviceType.SkillGroup && (EDeviceType)cdevice.Type == EDeviceType.CtiLink)
                        m_DeviceType = EServiceDeviceType.CTITerminal;

                    if (!string.IsNullOrWhiteSpace(cdevice.Ip))
                    {
                        // IPAddress.Parse throws on a malformed address, and that exception aborts
                        // the whole property load. The endpoint always uses port 5060, whatever
                        // the record holds.
                        IPAddress ip = IPAddress.Parse(cdevice.Ip);
                        m_CtiIpEndPoint = new IPEndPoint(ip, 5060);

                    }
                    // Password, GUID, protocol, CCO and endpoint are already stored when this
                    // throws. The user fields below stay unset, and getMyApplications is not
                    // reached.
                    if (cuser == null)
                    {
                        throw new Exception("CGenericDevice.GetProperties: device not assigned to oneuser");
                    }

                    m_user = cuser;
                    m_UserGuid = cuser.Guid.ToString();
                    m_UserName = cuser.UserInfos.Username;
                    m_UserEnabled = cuser.UserInfos.Enabled;

                    // The monitor flag is set only when the first custom entry exists and its
                    // value is "true" in any letter case.
                    if (cuser.Customs != null && cuser.Customs.Count > 0 && cuser.Customs[0] != null && !string.IsNullOrWhiteSpace(cuser.Customs[0].Value) && cuser.Customs[0].Value.ToLower() == "true")
                        m_monitorSet = 1;

                    m_intercomGroups = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(cuser.Guid, EGuidType.Intercom);
                    m_VMTWSFIRST = CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(CTwsApplicationsGuids.MAL, m_UserGuid);


                }
                else
                {

                    // Station is tried next, then intercom. If neither matches, m_CDevice ends
                    // null and the credential fields keep their prior values.
                    cdevice = CContext.Controllers.Admin.GetDeviceByNumber(m_Device, m_domainGuid, EGuidType.Station);
                    m_CDevice = cdevice;
                    if (cdevice != null)
                    {
                        m_DevicePassword = CHelps.Uncrypt(cdevice.Pass);
                        m_DeviceGuid = cdevice.Guid;
                        m_ProtocolType = cdevice.Protocole;
                        m_ccoNumber = cdevice.Cco;
                    }
                    else
                    {
                        cdevice = CContext.Controllers.Admin.GetDeviceByNumber(m_Device, m_domainGuid, EGuidType.Intercom);
                        m_CDevice = cdevice;
                        if (cdevice != null)
                        {
                            m_DevicePassword = CHelps.Uncrypt(cdevice.Pass);
                            m_DeviceGuid = cdevice.Guid;
                            m_ProtocolType = cdevice.Protocole;
                            m_ccoNumber = cdevice.Cco;
                        }
                    }

                    // This branch reads "autoAnswserCall" with the domain scope. The constructor
                    // reads the pickup variant with the user scope instead.
                    m_WatchDogCall = CContext.Controllers.Parameters.GetValue<bool>("autoAnswserCall", false, m_domainGuid, "Call_Identity");
                    m_waitBeforeAutoAnswer = CContext.Controllers.Parameters.GetValue<int>("WaitBeforeAutoAnswer", 100, m_domainGuid, "Call_Identity");
                    m_BypassForwardCodeForQueues = CContext.Controllers.Parameters.GetValue<string>("BypassForwardCodeForQueues", string.Empty, m_domainGuid, "Call_Identity");
                    m_changeDynamicID = CContext.Controllers.Parameters.GetValue<bool>("changeDynamicID", false, m_domainGuid, "Call_Identity");

                    // The keys embed the device number; device 201 gives "CCO_NUMBER_OBJ_201". The
                    // max-calls value defaults to 15 when unset.
                    var ccoNumberKey = $"CCO_NUMBER_OBJ_{m_Device}";
                    var ccoNumberValue = CContext.Controllers.Parameters.GetValue<string>(ccoNumberKey, "", m_domainGuid, "Call_Identity");
                    var ccoMaxCallsKey = $"CCO_MAXCALLS_OBJ_{m_Device}";
                    var ccoMaxCallsValue = CContext.Controllers.Parameters.GetValue<int>(ccoMaxCallsKey, 15, m_domainGuid, "Call_Identity");

                }
            }
            else
            {
                throw new Exception("CGenericDevice.GetProperties: only generic device is currently supported");
            }

            // Runs only when no exception was thrown above, so the user GUID it checks has already
            // been set by this method or earlier.
            getMyApplications();
        }
    }
}
