/*
 * Keyed collection of IGenericDevice objects that can also build them: the createDevice overloads
 * start from a device name, a phone queue, or a user with a device, each within a domain. The ref
 * application argument lets an implementation replace the caller's reference. Lookups go by index,
 * by cross id, or by invId, and the invId lookup can be narrowed by provider id.
 */
using System;
using System.Collections;
using RaldaNo;
using TWS_Context;
using DorsaLix;

namespace Telvirex.TWS.GenericClass
{
  public interface IGenericDeviceList : IDictionary, ICollection,IEnumerable,ICloneable
  {

    IGenericDevice createDevice(string szDevice, CDomain domain, EServiceDeviceType deviceType, ref CGenericApplication genericApplication);
    IGenericDevice createDevice(CPhoneQueue phoneQueue, CDomain domain, ref CGenericApplication genericApplication);
    IGenericDevice createDevice(CContact user, CDevice device, CDomain domain, ref CGenericApplication genericApplication);

    void Add(object newDev);
    void Remove(object Key);

    bool AddSupervisor(string szApp, string szDevice, string szIpClient, int iPort, int iAlertType);

    object GetByIndex(int index);
    IGenericDevice GetByCrossId(string providerid, string szCrossId);
    IGenericDevice GetByInvId(long invId);
    IGenericDevice GetByInvIdProviderId(long invId, string providerId);
  }
}
