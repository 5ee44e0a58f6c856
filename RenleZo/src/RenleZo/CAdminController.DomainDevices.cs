/*
 * Gathers the devices of a domain's phone queues, intercom groups, bots groups and callback
 * groups, marks each with the kind of group it came from, and returns them in one array sorted by
 * number. Any exception is logged and null is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace RenleZo
{
	public partial class CAdminController : TWS_Interfaces.IAdminController
	{
		public CDevice[] GetDevicesByDomain(string guidDomain)
		{
			CDevice[] sortedDevices;
			try
			{
				var devices = new List<CDevice>();
				// Each queue row has one device, while each group row below has a collection of
				// devices.
				CDevice[] queueDevices = CContext.Database.Queryable<CPhoneQueue>().Where(row => row.DomainGuid == guidDomain).Select(row => row.Device).ToArray();
				var intercomGroups = CContext.Database.Queryable<CIntercomGroup>().Where(row => row.DomainGuid == guidDomain);
				// ToList loads the groups' device collections before SelectMany flattens them in
				// memory.
				CDevice[] intercomDevices = System.Linq.Enumerable.ToArray(intercomGroups.Select(row => row.Devices).ToList().SelectMany(rowDevices => rowDevices));
				var botsGroups = CContext.Database.Queryable<CBotsGroup>().Where(row => row.DomainGuid == guidDomain);
				CDevice[] botsDevices = System.Linq.Enumerable.ToArray(botsGroups.Select(row => row.Devices).ToList().SelectMany(rowDevices => rowDevices));
				var callbackGroups = CContext.Database.Queryable<CCallbackGroup>().Where(row => row.DomainGuid == guidDomain);
				CDevice[] callbackDevices = System.Linq.Enumerable.ToArray(callbackGroups.Select(row => row.Devices).ToList().SelectMany(rowDevices => rowDevices));
				// groupDevices is only an alias: setting Parent changes the device objects that
				// are later added to the list.
				var groupDevices = queueDevices;
				for (var i = 0; i < groupDevices.Length; i++)
				{
					groupDevices[i].Parent = EGuidType.PhoneQueue;
				}
				groupDevices = intercomDevices;
				for (var i = 0; i < groupDevices.Length; i++)
				{
					groupDevices[i].Parent = EGuidType.IntercomGroup;
				}
				groupDevices = botsDevices;
				for (var i = 0; i < groupDevices.Length; i++)
				{
					groupDevices[i].Parent = EGuidType.BotsGroup;
				}
				groupDevices = callbackDevices;
				for (var i = 0; i < groupDevices.Length; i++)
				{
					groupDevices[i].Parent = EGuidType.CallbackGroup;
				}
				// Nothing removes duplicates, so a device listed in two groups appears twice.
				devices.AddRange(queueDevices);
				devices.AddRange(intercomDevices);
				devices.AddRange(botsDevices);
				devices.AddRange(callbackDevices);
				// OrderBy is stable, so devices with equal numbers keep the order queue, intercom,
				// bots, callback.
				sortedDevices = devices.OrderBy(device => device.Number).ToArray();
			}
			catch (Exception exception)
			{
				CLogger.Error(exception);
				// Callers get null on failure, not an empty array.
				sortedDevices = null;
			}
			return sortedDevices;
		}
	}
}
