/*
 * Finds a device by its number within one domain, searching the owner type that the caller names:
 * user contacts, a phone queue, or bot, intercom or callback groups. The two-argument overload
 * searches user contacts, and the combined type chains several searches by calling the main method
 * recursively. A missing match, an unhandled owner type and an exception all give null, so callers
 * cannot tell them apart.
 */
using System;
using System.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace RenleZo
{
    /// <summary>
    /// Класс контроллера Админа системы
    /// </summary>
    public partial class CAdminController : IAdminController
    {
        /// <summary>
        /// Получить устройство по его номеру
        /// </summary>
        /// <param name="deviceNumber">Номер</param>
        /// <returns>Устройство</returns>
        public CDevice GetDeviceByNumber(string deviceNumber, string guidDomain)
        {
            // Without an owner type, only contacts flagged as users are searched.
            return GetDeviceByNumber(deviceNumber, guidDomain, EGuidType.Client);
        }

        /// <summary>
        /// Получить устройство по его номеру
        /// </summary>
        /// <param name="deviceNumber">Номер</param>
        /// <returns>Устройство</returns>
        public CDevice GetDeviceByNumber(string deviceNumber, string guidDomain, EGuidType deviceParent)
        {
            try
            {
                CDevice device = null;
                // Each branch filters on both the device number and guidDomain, so the same number
                // in another domain is not found.
                switch (deviceParent)
                {
                    case EGuidType.Client:
                        // The query returns each matching owner's whole device collection, so
                        // after ToList the collections are flattened and the number is matched
                        // again in memory. For example, a user with devices 101 and 102, asked for
                        // 102, passes the Any filter, and FirstOrDefault then picks 102 from the
                        // flattened list.
                        device = (from item in CContext.Database.Queryable<CContact>()
                                  where item.IsUser && item.Devices.Any(i => i.Number == deviceNumber) && item.DomainGuid == guidDomain
                                  select item.Devices).ToList().SelectMany(devices => devices).FirstOrDefault(i => i.Number == deviceNumber);
                        break;
                    case EGuidType.PhoneQueue:
                        // A phone queue has a single Device, so there is nothing to flatten.
                        device = (from item in CContext.Database.Queryable<CPhoneQueue>()
                                  where item.Device.Number == deviceNumber && item.DomainGuid == guidDomain
                                  select item.Device).FirstOrDefault();
                        break;
                    case EGuidType.BotsGroup:
                        device = (from item in CContext.Database.Queryable<CBotsGroup>()
                                  where item.Devices.Any(i => i.Number == deviceNumber) && item.DomainGuid == guidDomain
                                  select item.Devices).ToList().SelectMany(devices => devices).FirstOrDefault(i => i.Number == deviceNumber);
                        break;
                    case EGuidType.IntercomGroup:
                        device = (from item in CContext.Database.Queryable<CIntercomGroup>()
                                  where item.Devices.Any(i => i.Number == deviceNumber) && item.DomainGuid == guidDomain
                                  select item.Devices).ToList().SelectMany(devices => devices).FirstOrDefault(i => i.Number == deviceNumber);
                        break;
                    case EGuidType.CallbackGroup:
                        device = (from item in CContext.Database.Queryable<CCallbackGroup>()
                                  where item.Devices.Any(i => i.Number == deviceNumber) && item.DomainGuid == guidDomain
                                  select item.Devices).ToList().SelectMany(devices => devices).FirstOrDefault(i => i.Number == deviceNumber);
                        break;
                    case EGuidType.ALL_USERS:
                        // Searches queue, then intercom group, then user contacts, and keeps the
                        // first non-null result; bot and callback groups are not searched here.
                        device = GetDeviceByNumber(deviceNumber, guidDomain, EGuidType.PhoneQueue);
                        if (device == null)
                            device = GetDeviceByNumber(deviceNumber, guidDomain, EGuidType.IntercomGroup);
                        if (device == null)
                            device = GetDeviceByNumber(deviceNumber, guidDomain, EGuidType.Client);
                        break;
                    // Any other owner type falls through and returns null.
                    default:
                        break;
                }
                return device;
            }
            catch (Exception e)
            {
                // Errors are logged and turned into null, which looks the same as "not found".
                CLogger.Error(e);
                return null;
            }
        }
    }
}
