/*
 * Saves a device by writing it back into the owner that holds it, chosen by the device's parent
 * type: a user contact, phone queue, intercom group, bots group or callback group. The owner is
 * found by device Guid, its old copy is swapped for the given one, and the owner goes through its
 * own save method. Failures come back as an error message in the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.ServiceProcess;
using System.Xml.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace RenleZo
{
    public partial class CAdminController : IAdminController
    {
        public CResult<CDevice> SaveDevice(CDevice device)
        {
            var Result = new CResult<CDevice>();
            try
            {
                // A blank Guid only gets a fresh lowercase Guid; no owner is searched or saved on
                // this branch, and the device is returned as is.
                if (string.IsNullOrWhiteSpace(device.Guid))
                    device.Guid = Guid.NewGuid().ToString().ToLower();
                else
                    switch (device.Parent)
                    {
                        case EGuidType.tContact:
                            // Only contacts flagged as users are searched; if none holds the Guid,
                            // the null owner makes the next line throw, which the catch reports.
                            var parentContact = (from c in CContext.Database.Queryable<CContact>()
                                                 where c.IsUser && c.Devices.Any(m => m.Guid == device.Guid)
                                                 select c).FirstOrDefault();

                            // ToList copies the matches first, so removing them does not alter the
                            // collection being enumerated; every copy with that Guid is dropped
                            // before one is added.
                            foreach (var oldDevice in parentContact.Devices.Where(c => c.Guid == device.Guid).ToList())
                                parentContact.Devices.Remove(oldDevice);
                            parentContact.Devices.Add(device);
                            CContext.Controllers.Contacts.Save(parentContact, true);
                            break;
                        case EGuidType.tPhoneQueue:
                            var Ph = (from p in CContext.Database.Queryable<CPhoneQueue>()
                                      where p.Device.Guid == device.Guid
                                      select p).FirstOrDefault();
                            // A phone queue has a single device, so it is replaced outright rather
                            // than removed from a list.
                            Ph.Device = device;
                            SavePhoneQueue(Ph);
                            break;
                        case EGuidType.tIntercomGroup:
                            var intercomGroup = (from ig in CContext.Database.Queryable<CIntercomGroup>()
                                            where ig.Devices.Any(m => m.Guid == device.Guid)
                                            select ig).FirstOrDefault();
                            intercomGroup.Devices.RemoveAll(i=>i.Guid == device.Guid);
                            intercomGroup.Devices.Add(device);
                            SaveIntercomGroup(intercomGroup);
                            break;
                        case EGuidType.tBotsGroup:
                            var bot = (from bg in CContext.Database.Queryable<CBotsGroup>()
                                       where bg.Devices.Any(m => m.Guid == device.Guid)
                                       select bg).FirstOrDefault();
                            bot.Devices.RemoveAll(b=>b.Guid == device.Guid);
                            bot.Devices.Add(device);
                            SaveBotsGroup(bot);
                            break;
                        case EGuidType.tCallbackGroup:
                            var cbo = (from cbg in CContext.Database.Queryable<CCallbackGroup>()
                                       where cbg.Devices.Any(m => m.Guid == device.Guid)
                                       select cbg).FirstOrDefault();
                            cbo.Devices.RemoveAll(c => c.Guid == device.Guid);
                            cbo.Devices.Add(device);
                            SaveCallbackGroup(cbo);
                            break;
                    }
                Result.Result = device;
            }
            catch (Exception ex) {
                // The caller gets only the message, while the full exception is logged;
                // Result.Result is never assigned on this path.
                Result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return Result;
        }
    }
}
