using System;
using Telvirex.TWS.GenericClass;
using RaldaNo;
using DorsaLix;

namespace Telvirex.TWS.Server.SIP
{
    /// <summary>
    /// The SIP monitor's device list: makes SIP Devices and keeps them by number, as the Asterisk
    /// connector's (017 CDeviceList).
    /// </summary>
    [Serializable]
    public class CDeviceList : CGenericDeviceList, IGenericDeviceList
    {
        public CDeviceList()
        {
        }

        public void Add(Device newDev)
        {
            Add((object)newDev);
        }

        public IGenericDevice createDevice(string szDevice, CDomain domain, EServiceDeviceType deviceType, ref CGenericApplication genericApplication)
        {
            Device newDev = new Device(szDevice, domain, deviceType, ref genericApplication);
            Add(newDev);
            return newDev;
        }

        public IGenericDevice createDevice(CContact user, CDevice device, CDomain domain, ref CGenericApplication genericApplication)
        {
            Device newDev = new Device(user, device, domain, ref genericApplication);
            Add(newDev);
            return newDev;
        }

        public IGenericDevice createDevice(CPhoneQueue phoneQueue, CDomain domain, ref CGenericApplication genericApplication)
        {
            Device newDev = new Device(phoneQueue, domain, ref genericApplication);
            Add(newDev);
            return newDev;
        }

        void IGenericDeviceList.Add(object newDev)
        {
            Add(newDev);
        }

        bool IGenericDeviceList.AddSupervisor(string szApp, string szDevice, string szIpClient, int iPort, int iAlertType)
        {
            return AddSupervisor(szApp, szDevice, szIpClient, iPort, iAlertType);
        }
    }
}
