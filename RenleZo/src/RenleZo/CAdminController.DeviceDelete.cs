/*
 * Detaches a set of devices, named by GUID, from every stored record that references them. Each
 * record kind is loaded, its device list is filtered to drop the given GUIDs, and it is saved;
 * phone queues bound to a listed device are deleted. An exception skips the remaining steps, is
 * logged, and its message is returned in the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;
using TWS_Context;
namespace RenleZo
{
	public partial class CAdminController : IAdminController
	{
		public CResult DeleteDevices(string[] guidsDevices)
		{
			CResult result = new CResult();
			try
			{
				// Only contacts marked IsUser are matched, so other contacts keep their
				// references. With GUIDs {A}, a user's devices [A, B] become [B].
				List<CContact> l_contacts = CContext.Database.Queryable<CContact>().Where(contact => contact.IsUser && contact.Devices.Any(guid => guidsDevices.Contains(guid.Guid))).ToList();
				// A new collection is built from the kept devices rather than removing them in
				// place.
				l_contacts.ForEach(contact => contact.Devices = new System.Collections.ObjectModel.ObservableCollection<CDevice>(contact.Devices.Where(device => !guidsDevices.Contains(device.Guid))));
				l_contacts.ForEach(con => con.Save());
				List<CPhoneQueue> l_phoneQueue = CContext.Database.Queryable<CPhoneQueue>().Where(cons => guidsDevices.Contains(cons.Device.Guid)).ToList();
				// A queue is matched by its own Device, not its Devices list.
				l_phoneQueue.ForEach(queue => queue.Delete());
				l_phoneQueue.ForEach(queue => queue.Devices = queue.Devices.Where(device => !guidsDevices.Contains(device.Guid)).ToList());
				// Intercom, bot and callback groups follow the same match, filter and save
				// pattern.
				List<CIntercomGroup> l_Connections = CContext.Database.Queryable<CIntercomGroup>().Where(cons => cons.Devices.Any(device => guidsDevices.Contains(device.Guid))).ToList();
				l_Connections.ForEach(connection => connection.Devices = connection.Devices.Where(device => !guidsDevices.Contains(device.Guid)).ToList());
				l_Connections.ForEach(connection => connection.Save());
				List<CBotsGroup> l_bots = CContext.Database.Queryable<CBotsGroup>().Where(cons => cons.Devices.Any(device => guidsDevices.Contains(device.Guid))).ToList();
				l_bots.ForEach(bots => bots.Devices = bots.Devices.Where(device => !guidsDevices.Contains(device.Guid)).ToList());
				l_bots.ForEach(bots => bots.Save());
				List<CCallbackGroup> l_callbacks = CContext.Database.Queryable<CCallbackGroup>().Where(callbacks => callbacks.Devices.Any(device => guidsDevices.Contains(device.Guid))).ToList();
				l_callbacks.ForEach(callback => callback.Devices = callback.Devices.Where(device => !guidsDevices.Contains(device.Guid)).ToList());
				l_callbacks.ForEach(callback => callback.Save());
			}
			catch (Exception ex)
			{
				// Only the message is returned to the caller; the full exception goes to the log.
				result.ErrorMessage = ex.Message;
				CLogger.Error(ex);
			}
			return result;
		}
	}
}
