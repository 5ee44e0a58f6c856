using System;
using System.Collections.Generic;
using System.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace TWS_GroupCollabController
{
	/// <summary>
	/// Collaboration groups: a CContact of type GROUP (or DUO for a group of two users) whose
	/// GroupCollab holds the owners and the users. Owners are users of the group too, so that
	/// the group is found among the groups of each of them (GetAllGroupCollab looks at Userguids).
	/// </summary>
	public class CGroupCollabController : IGroupCollabController
	{
		public CGroupCollabController()
		{
		}

		public CResult<CContact> Create(string domainGuid, string name, string[] ownerguids, string[] userguids, bool isDuo = false, string guidContactsList = "")
		{
			CResult<CContact> result = new CResult<CContact>();
			try
			{
				DateTime now = DateTime.Now;
				string[] owners = (ownerguids ?? new string[0]).Distinct().ToArray();
				CContact group = new CContact()
				{
					Type = isDuo ? EContactType.DUO : EContactType.GROUP,
					Firstname = name,
					DomainGuid = domainGuid,
					CreatedOn = now,
					UpdatedOn = now,
					GroupCollab = new CGroupCollab()
					{
						Ownerguids = owners,
						Userguids = owners.Union(userguids ?? new string[0]).ToArray(),
						CreatedAt = now,
						LastAction = now
					}
				};
				result = CContext.Database.Save(group);
				result.ThrowIfError();
				// The group is its own person, as any contact.
				group.PersonGuid = group.Guid;
				group.GroupCollab.Guid = group.Guid;
				result = CContext.Database.Save(group);
				result.ThrowIfError();

				if (!string.IsNullOrEmpty(guidContactsList))
					attachContactsList(guidContactsList, group);
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				result.Result = null;
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		public CResult<CContact> CreateDuo(string domainGuid, string user1guid, string user2guid)
		{
			string[] users = new[] { user1guid, user2guid };
			return Create(domainGuid, "", users, users, true);
		}

		/// <summary>
		/// The duo of the two users, in either order; Result is null when they have none.
		/// </summary>
		public CResult<CContact> GetDuo(string domainGuid, string user1guid, string user2guid)
		{
			string[] users = new[] { user1guid, user2guid };
			return CContext.Database.QueriesContacts.GetContactGroupCollab(domainGuid, null, users, users, (int)EContactType.DUO);
		}

		public CResult<CContact> GetGroupCollab(string groupCollabGuid)
		{
			CResult<CContact> result = new CResult<CContact>();
			try
			{
				result.Result = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == groupCollabGuid && c.GroupCollab != null);
				if (result.Result == null)
					result.ErrorMessage = nameof(EError.ObjectNotExist);
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		public CResult<CContact[]> GetAllGroupCollab(string userguid)
		{
			return CContext.Database.QueriesContacts.GetAllGroupCollab(userguid);
		}

		public CResult<CContact> Update(string guid, string name, string[] ownerguids, string[] userguids)
		{
			return change(guid, group =>
			{
				group.Firstname = name;
				group.GroupCollab.Ownerguids = (ownerguids ?? new string[0]).Distinct().ToArray();
				group.GroupCollab.Userguids = group.GroupCollab.Ownerguids.Union(userguids ?? new string[0]).ToArray();
			});
		}

		public CResult<CContact> UpdateName(string guid, string name)
		{
			return change(guid, group => group.Firstname = name);
		}

		public CResult<CContact> AddParticipants(string guid, string[] contactguids)
		{
			return change(guid, group => group.GroupCollab.Userguids = (group.GroupCollab.Userguids ?? new string[0]).Union(contactguids ?? new string[0]).ToArray());
		}

		/// <summary>
		/// A participant who leaves is no longer an owner either.
		/// </summary>
		public CResult<CContact> RemoveParticipants(string guid, string[] contactguids)
		{
			return change(guid, group =>
			{
				group.GroupCollab.Userguids = (group.GroupCollab.Userguids ?? new string[0]).Except(contactguids ?? new string[0]).ToArray();
				group.GroupCollab.Ownerguids = (group.GroupCollab.Ownerguids ?? new string[0]).Except(contactguids ?? new string[0]).ToArray();
			});
		}

		/// <summary>
		/// Deletes the group; a contacts list that stood for it becomes a plain list again.
		/// </summary>
		public CResult Delete(string guid)
		{
			CResult result = new CResult();
			try
			{
				CResult<CContact> group = GetGroupCollab(guid);
				group.ThrowIfError();
				foreach (CContactsList contactsList in CContext.Database.Queryable<CContactsList>().Where(l => l.GroupCollabGuid == guid).ToList())
				{
					contactsList.GroupCollabGuid = null;
					contactsList.GroupCollab = null;
					contactsList.IsGroup = false;
					CContext.Database.Save(contactsList);
				}
				result = CContext.Database.Delete<CContact>(guid);
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		public CResult DeleteUsersFromGroups(string[] userguids)
		{
			return CContext.Database.QueriesContacts.DeleteUsersFromGroups(userguids);
		}

		public CResult DeleteUsersFromDuoGroups(string[] userguids)
		{
			return CContext.Database.QueriesContacts.DeleteUsersFromDuoGroups(userguids);
		}

		public CResult DeleteUsersFromAllGroups(string[] userguids)
		{
			return CContext.Database.QueriesContacts.DeleteUsersFromAllGroups(userguids);
		}

		/// <summary>
		/// A group of the list's owner with the users of the list (members that are users).
		/// </summary>
		public CResult<CContactsList> SetCollaborative(string guidContactsList)
		{
			CResult<CContactsList> result = new CResult<CContactsList>();
			try
			{
				CContactsList contactsList = CContext.Database.Queryable<CContactsList>().FirstOrDefault(l => l.Guid == guidContactsList);
				if (contactsList == null)
					throw new CTwsException(nameof(EError.ObjectNotExist));
				if (!string.IsNullOrEmpty(contactsList.GroupCollabGuid))
				{
					result.Result = contactsList;
					return result;
				}
				CContact owner = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == contactsList.OwnerGuid);
				string[] users = CContext.Database.Queryable<CPersonalContact>()
					.Where(p => p.OwnerGuid == contactsList.OwnerGuid && p.ContactsListsGuids.Contains(guidContactsList))
					.ToList()
					.Where(p => !string.IsNullOrEmpty(p.UserGuid))
					.Select(p => p.UserGuid)
					.ToArray();
				CResult<CContact> group = Create(owner?.DomainGuid, contactsList.Name, new[] { contactsList.OwnerGuid }, users, false, guidContactsList);
				group.ThrowIfError();
				result.Result = CContext.Database.Queryable<CContactsList>().FirstOrDefault(l => l.Guid == guidContactsList);
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		#region Private

		/// <summary>
		/// Loads the group, applies the change, marks the action time and saves it.
		/// </summary>
		private CResult<CContact> change(string guid, Action<CContact> apply)
		{
			CResult<CContact> result = GetGroupCollab(guid);
			try
			{
				if (!result.Ok)
					return result;
				CContact group = result.Result;
				apply(group);
				group.UpdatedOn = DateTime.Now;
				group.GroupCollab.LastAction = group.UpdatedOn;
				result = CContext.Database.Save(group);
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		private void attachContactsList(string guidContactsList, CContact group)
		{
			CContactsList contactsList = CContext.Database.Queryable<CContactsList>().FirstOrDefault(l => l.Guid == guidContactsList);
			if (contactsList == null)
				throw new CTwsException(nameof(EError.ObjectNotExist));
			contactsList.GroupCollabGuid = group.Guid;
			contactsList.IsGroup = true;
			CContext.Database.Save(contactsList).ThrowIfError();
		}

		#endregion
	}
}
