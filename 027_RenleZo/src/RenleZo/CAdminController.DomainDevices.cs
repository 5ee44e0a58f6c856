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
		/// <summary>
		/// Collects the devices of every phone queue, intercom, bot and callback group in one
		/// domain, tagged with their group kind and sorted by Number. Returns null, not an empty
		/// array, when any step throws.
		/// </summary>
		public CDevice[] GetDevicesByDomain(string guidDomain)
		{
			CDevice[] aleph;
			try
			{
				var devices = new List<CDevice>();
				CDevice[] aleph_1 = CContext.Database.Queryable<CPhoneQueue>().Where(o_o => o_o.DomainGuid == guidDomain).Select(o_o => o_o.Device).ToArray();
				var aleph_2 = CContext.Database.Queryable<CIntercomGroup>().Where(o_o => o_o.DomainGuid == guidDomain);
				// ToList runs the query before SelectMany, so the flattening of each group's
				// device collection happens in memory.
				CDevice[] aleph_3 = System.Linq.Enumerable.ToArray(aleph_2.Select(o_o => o_o.Devices).ToList().SelectMany(x_x => x_x));
				var aleph_4 = CContext.Database.Queryable<CBotsGroup>().Where(o_o => o_o.DomainGuid == guidDomain);
				CDevice[] aleph_5 = System.Linq.Enumerable.ToArray(aleph_4.Select(o_o => o_o.Devices).ToList().SelectMany(x_x => x_x));
				var aleph_6 = CContext.Database.Queryable<CCallbackGroup>().Where(o_o => o_o.DomainGuid == guidDomain);
				CDevice[] aleph_7 = System.Linq.Enumerable.ToArray(aleph_6.Select(o_o => o_o.Devices).ToList().SelectMany(x_x => x_x));
				// The arrays are reused rather than copied, so setting Parent here also tags the
				// objects later added to the list.
				var bleth = aleph_1;
				for (var hexadecimal = 0; hexadecimal < bleth.Length; hexadecimal++)
				{
					bleth[hexadecimal].Parent = EGuidType.PhoneQueue;
				}
				bleth = aleph_3;
				for (var hexadecimal = 0; hexadecimal < bleth.Length; hexadecimal++)
				{
					bleth[hexadecimal].Parent = EGuidType.IntercomGroup;
				}
				bleth = aleph_5;
				for (var hexadecimal = 0; hexadecimal < bleth.Length; hexadecimal++)
				{
					bleth[hexadecimal].Parent = EGuidType.BotsGroup;
				}
				bleth = aleph_7;
				for (var hexadecimal = 0; hexadecimal < bleth.Length; hexadecimal++)
				{
					bleth[hexadecimal].Parent = EGuidType.CallbackGroup;
				}
				devices.AddRange(aleph_1);
				devices.AddRange(aleph_3);
				devices.AddRange(aleph_5);
				devices.AddRange(aleph_7);
				// OrderBy is stable: devices sharing a Number keep their group order, queues
				// first, callback groups last.
				aleph = devices.OrderBy(i_i => i_i.Number).ToArray();
			}
			catch (Exception exception)
			{
				CLogger.Error(exception);
				aleph = null;
			}
			return aleph;
		}
	}
}
