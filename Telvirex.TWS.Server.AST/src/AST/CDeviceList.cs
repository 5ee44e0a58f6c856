/*
 * Keeps a collection of devices: each createDevice overload builds a Device, stores it through Add
 * and returns it, while GetByDeviceNumber scans the stored entries under a lock. The explicit
 * interface members just forward to the class's own Add and AddSupervisor.
 */
using System;
using Telvirex.TWS.GenericClass;
using RaldaNo;
using DorsaLix;

namespace Telvirex.TWS.Server.AST
{

  [Serializable]
  public class CDeviceList : CGenericDeviceList, IGenericDeviceList
  {
    public CDeviceList()
    {
    }

    public void Add(Device newDev)
    {

      // The cast to object selects the object-typed Add, so the device is stored instead of this
      // method calling itself.
      Add((object)newDev);
    }

    #region Implementation of IGenericDeviceList
    public IGenericDevice createDevice(string szDevice, CDomain domain, EServiceDeviceType deviceType, ref CGenericApplication genericApplication)
    {
      Device newDev = new Device(szDevice, domain, deviceType, ref genericApplication);
      Add(newDev);
      return newDev;
    }

    public IGenericDevice createDevice(CContact user, CDevice device, CDomain domain, ref CGenericApplication genericApplication)
    {
      IDevice newDev = new Device(user, device, domain, ref genericApplication);
      Add(newDev);
      return newDev;
    }

    public IGenericDevice createDevice(CPhoneQueue phoneQueue, CDomain domain, ref CGenericApplication genericApplication)
    {
      IDevice newDev = new Device(phoneQueue, domain, ref genericApplication);
      Add(newDev);
      return newDev;
    }



    public IGenericDevice GetByDeviceNumber(string deviceNumber)
    {
      IGenericDevice retval = null;
      // The loop never breaks, so with duplicate numbers the last match wins; with no match, null
      // is returned.
      lock (this)
      {
        foreach (System.Collections.DictionaryEntry de in this)
        {
          // Each stored value is cast to Device, so every entry must be one.
          if (((Device)de.Value).m_Device == deviceNumber)
            retval = (Device)de.Value;
        }
      }
      return retval;

    }



    void IGenericDeviceList.Add(Object newDev)
    {
      Add(newDev);

    }

    bool IGenericDeviceList.AddSupervisor(string szApp, string szDevice, string szIpClient, int iPort, int iAlertType)
    {
      return AddSupervisor(szApp, szDevice, szIpClient, iPort, iAlertType);
    }

    #endregion


  }
}
