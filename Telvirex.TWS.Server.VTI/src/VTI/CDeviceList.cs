/*
 * Keeps the server's collection of Device objects. Each createDevice overload builds a Device from
 * a name, a phone queue, or a contact plus device, and adds it through the base list. It then
 * points the static Device.DevicesList at this list. The explicit IGenericDeviceList members pass
 * Add and AddSupervisor unchanged to CGenericDeviceList.
 */
using System;
using Telvirex.TWS.GenericClass;
using RaldaNo;
using DorsaLix;

namespace Telvirex.TWS.Server.VTI
{
    /// <summary>
    /// Gestion de la liste des devices.
    /// </summary>
    [Serializable]
    public class CDeviceList : CGenericDeviceList, IGenericDeviceList
    {

        #region service interface

        /// <summary>
        /// Typed overload that adds a Device built elsewhere; unlike createDevice it leaves
        /// Device.DevicesList as it is.
        /// </summary>
        public void Add(Device newDev)
        {
            base.Add(newDev);
        }

        /// <summary>
        /// createDevice
        /// </summary>
        /// <param name="szDevice"></param>
        /// <returns></returns>
        public IGenericDevice createDevice(string szDevice, CDomain domain, EServiceDeviceType deviceType, ref CGenericApplication genericApplication)
        {
            IGenericDevice theDevice = new Device(szDevice, domain, deviceType, ref genericApplication);
            base.Add(theDevice);
            // Assigned after the add, so the static reference shared by every Device ends on the
            // list that last created a device, and that list already holds the new one.
            Device.DevicesList = this;
            return theDevice;
        }

        /// <summary>
        /// createDevice ACD
        /// </summary>
        /// <returns></returns>
        public IGenericDevice createDevice(CPhoneQueue phoneQueue, CDomain domain, ref CGenericApplication genericApplication)
        {
            IGenericDevice theDevice = new Device(phoneQueue, domain, ref genericApplication);
            base.Add(theDevice);
            Device.DevicesList = this;
            return theDevice;
        }
        /// <summary>
        /// createDevice user
        /// </summary>
        /// <returns></returns>
        public IGenericDevice createDevice(CContact user, CDevice device, CDomain domain, ref CGenericApplication genericApplication)
        {
            IGenericDevice theDevice = new Device(user, device, domain, ref genericApplication);
            base.Add(theDevice);
            Device.DevicesList = this;
            return theDevice;
        }
        #endregion service interface

        void IGenericDeviceList.Add(object newDev)
        {
            base.Add(newDev);
        }

        bool IGenericDeviceList.AddSupervisor(string szApp, string szDevice, string szIpClient, int iPort,int iAlertType)
        {
            return base.AddSupervisor(szApp, szDevice, szIpClient, iPort, iAlertType);
        }
    }
}
