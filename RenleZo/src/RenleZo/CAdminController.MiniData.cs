/*
 * Builds admin lookup data: a domain's hidden-item names, read from a pipe-delimited parameter,
 * and guid/label pairs for entities of a chosen type. GetMiniData picks the entity table from the
 * EGuidType, filters rows by the given guids in the query, loads them, then maps each row to a
 * CMiniData. The generic helpers build the same pairs by reflection over Guid and Name or Label
 * properties. The public methods log exceptions instead of throwing.
 */
namespace RenleZo
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Linq.Expressions;
	using RaldaNo;
	using DorsaLix;
	using TWS_Interfaces;
	using TWS_Logger;
	using TWS_Context;

	public partial class CAdminController : IAdminController
	{
		public string[] GetHiddenItems(string guidDomain)
		{
			try
			{
				string[] items = new string[] { };
				string value = CContext.Controllers.Parameters.GetValue("HiddenItems", "", guidDomain, null);
				if (!string.IsNullOrEmpty(value))
				{
					// No trimming is done and empty segments stay, so "a||b" yields three entries
					// with an empty middle one.
					items = value.Split('|');
				}
				return items;
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				// A failed read gives the same empty array as a missing parameter.
				return new string[] { };
			}
		}
		public CMiniData[] GetMiniData(EGuidType type, ICollection<string> guids)
		{
			// Stays null when the type matches no case or a query throws, while empty or null
			// guids return an empty array.
			CMiniData[] miniData = null;
			try
			{
				if (guids != null && guids.Count != 0)
				{
					switch (type)
					{
						case EGuidType.Contact:
							// ToList runs the query first, so GetFullName runs on loaded contacts
							// in memory. Guids with no matching row are left out, and the output
							// order follows the database, not the input.
							miniData = CContext.Database.Queryable<CContact>().Where(m => guids.Contains(m.Guid)).ToList().Select(m => new CMiniData
							{
								Guid = m.Guid,
								Label = m.GetFullName()
							})
								.ToArray();
							break;

						case EGuidType.Group:
							miniData = CContext.Database.Queryable<CGroup>().Where(m => guids.Contains(m.Guid)).ToList().Select(m => new CMiniData
							{
								Guid = m.Guid,
								Label = m.Name
							})
								.ToArray();
							break;

						case EGuidType.PhoneQueue:
							miniData = CContext.Database.Queryable<CPhoneQueue>().Where(m => guids.Contains(m.Guid)).ToList().Select(m => new CMiniData
							{
								Guid = m.Guid,
								Label = m.Name
							})
								.ToArray();
							break;

						case EGuidType.Domain:
							miniData = CContext.Database.Queryable<CDomain>().Where(m => guids.Contains(m.Guid)).ToList().Select(m => new CMiniData
							{
								Guid = m.Guid,
								Label = m.Name
							})
								.ToArray();
							break;

						case EGuidType.Directory:
							miniData = CContext.Database.Queryable<CDirectory>().Where(m => guids.Contains(m.Guid)).ToList().Select(m => new CMiniData
							{
								Guid = m.Guid,
								Label = m.Name
							})
								.ToArray();
							break;

						case EGuidType.Application:
							miniData = CContext.Database.Queryable<CApplication>().Where(m => guids.Contains(m.Guid)).ToList().Select(m => new CMiniData
							{
								Guid = m.Guid,
								Label = m.Name
							})
								.ToArray();
							break;

						case EGuidType.Intercom:
							miniData = CContext.Database.Queryable<CIntercomGroup>().Where(m => guids.Contains(m.Guid)).ToList().Select(m => new CMiniData
							{
								Guid = m.Guid,
								Label = m.Name
							})
								.ToArray();
							break;

						case EGuidType.Company:
							miniData = CContext.Database.Queryable<CCompany>().Where(m => guids.Contains(m.Guid)).ToList().Select(m => new CMiniData
							{
								Guid = m.Guid,
								Label = m.Name
							})
								.ToArray();
							break;
					}
				}
				else
				{
					return new CMiniData[] { };
				}
			}
			catch (Exception e)
			{
				CLogger.Error(e);
			}
			return miniData;
		}
		private CMiniData ToMiniData<T>(T item)
		{
			CMiniData result = new CMiniData();
			// A type with no Guid property leaves Guid null; a value that is not a string also
			// becomes null through the as cast.
			var guidProp = typeof(T).GetProperty("Guid");
			if (guidProp != null)
			{
				result.Guid = guidProp.GetValue(item) as string;
			}
			// Name is used before Label when a type has both.
			var labelProp = typeof(T).GetProperty("Name") ?? typeof(T).GetProperty("Label");
			if (labelProp != null)
			{
				result.Label = labelProp.GetValue(item) as string;
			}
			return result;
		}
		private CMiniData[] QueryMiniData<T>(Expression<Func<T, bool>> where) where T : class
		{
			// AsEnumerable moves the projection into memory, so the reflection mapping is not
			// passed to the query provider.
			return CContext.Database.Queryable<T>().Where(where).AsEnumerable().Select(ToMiniData<T>).ToArray();
		}
	}
}
