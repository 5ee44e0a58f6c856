using System;
using System.Collections.Generic;
using System.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace TWS_ContactsListsController
{
	/// <summary>
	/// A user's contacts lists (CContactsList, owned by the user) and their members: a person is
	/// in a list when the owner's CPersonalContact for that person names the list in
	/// ContactsListsGuids (the same record holds the owner's display name and default phone for
	/// the person). A list with a PublicIdentifier is public to the users of its owner's domain.
	/// </summary>
	public class CContactsListsController : IContactsListsController
	{
		public CContactsListsController()
		{
		}

		#region Lists

		public ICollection<CContactsList> Get(string guidToken, bool getGroupCollab = false)
		{
			return GetByUser(CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true), getGroupCollab);
		}

		/// <summary>
		/// The user's lists in their order. With getGroupCollab, the lists standing for the groups
		/// the user is in, from other owners too, come with their group contact.
		/// </summary>
		public ICollection<CContactsList> GetByUser(string guiduser, bool getGroupCollab = false)
		{
			try
			{
				List<CContactsList> contactsLists = CContext.Database.Queryable<CContactsList>().Where(l => l.OwnerGuid == guiduser).ToList();
				if (getGroupCollab)
				{
					CResult<CContact[]> groups = CContext.Database.QueriesContacts.GetAllGroupCollab(guiduser);
					groups.ThrowIfError();
					string[] groupsGuids = groups.Result.Select(g => g.Guid).ToArray();
					contactsLists.AddRange(CContext.Database.Queryable<CContactsList>()
						.Where(l => groupsGuids.Contains(l.GroupCollabGuid) && l.OwnerGuid != guiduser)
						.ToList());
					foreach (CContactsList contactsList in contactsLists.Where(l => !string.IsNullOrEmpty(l.GroupCollabGuid)))
						contactsList.GroupCollab = groups.Result.FirstOrDefault(g => g.Guid == contactsList.GroupCollabGuid);
				}
				return contactsLists.OrderBy(l => l.Position).ToList();
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				return null;
			}
		}

		public CContactsList Save(string guidToken, CContactsList contactsList)
		{
			return Save(CContext.Controllers.Tokens.GetUserByToken(guidToken, true), contactsList);
		}

		/// <summary>
		/// A new list (no guid) goes last. A list of another owner is not saved (null).
		/// </summary>
		public CContactsList Save(CContact user, CContactsList contactsList)
		{
			try
			{
				if (user == null || contactsList == null)
					return null;
				if (string.IsNullOrEmpty(contactsList.Guid))
				{
					List<CContactsList> contactsLists = CContext.Database.Queryable<CContactsList>().Where(l => l.OwnerGuid == user.Guid).ToList();
					contactsList.Position = contactsLists.Count == 0 ? 0 : contactsLists.Max(l => l.Position) + 1;
				}
				else
				{
					CContactsList stored = CContext.Database.Queryable<CContactsList>().FirstOrDefault(l => l.Guid == contactsList.Guid);
					if (stored != null && stored.OwnerGuid != user.Guid)
						return null;
				}
				contactsList.OwnerGuid = user.Guid;
				contactsList.OwnerFirstname = user.Firstname;
				contactsList.OwnerLastname = user.Lastname;
				CResult<CContactsList> result = CContext.Database.Save(contactsList);
				return result.Ok ? result.Result : null;
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				return null;
			}
		}

		/// <summary>
		/// Deletes the user's own lists among the given ones, and takes them out of the user's
		/// personal contacts.
		/// </summary>
		public CResult Delete(string guidToken, string[] guidsContactsLists)
		{
			CResult result = new CResult();
			try
			{
				string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
				string[] owned = CContext.Database.Queryable<CContactsList>()
					.Where(l => l.OwnerGuid == guidUser && guidsContactsLists.Contains(l.Guid))
					.Select(l => l.Guid)
					.ToArray();
				foreach (CPersonalContact personalContact in personalContacts(guidUser).Where(p => p.ContactsListsGuids.Intersect(owned).Any()))
				{
					personalContact.ContactsListsGuids = personalContact.ContactsListsGuids.Except(owned).ToList();
					CContext.Database.Save(personalContact);
				}
				result = CContext.Database.Delete<CContactsList>(owned);
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// Each of the user's lists takes its index in the given order.
		/// </summary>
		public CResult SetPositions(string guidToken, string[] guidsContactsLists)
		{
			CResult result = new CResult();
			try
			{
				string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
				List<CContactsList> contactsLists = CContext.Database.Queryable<CContactsList>().Where(l => l.OwnerGuid == guidUser).ToList();
				for (int position = 0; position < guidsContactsLists.Length; position++)
				{
					CContactsList contactsList = contactsLists.FirstOrDefault(l => l.Guid == guidsContactsLists[position]);
					if (contactsList == null)
						continue;
					contactsList.Position = position;
					CContext.Database.Save(contactsList).ThrowIfError();
					result.AffectedDocuments++;
				}
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// The public lists of the user's domain (of any owner there).
		/// </summary>
		public ICollection<CContactsList> GetPublic(string guidToken)
		{
			try
			{
				CContact user = CContext.Controllers.Tokens.GetUserByToken(guidToken, true);
				List<CContactsList> contactsLists = CContext.Database.Queryable<CContactsList>().Where(l => l.PublicIdentifier != null && l.PublicIdentifier != "").ToList();
				string[] ownersGuids = contactsLists.Select(l => l.OwnerGuid).Distinct().ToArray();
				string[] domainOwners = CContext.Database.Queryable<CContact>()
					.Where(c => ownersGuids.Contains(c.Guid) && c.DomainGuid == user.DomainGuid)
					.Select(c => c.Guid)
					.ToArray();
				return contactsLists.Where(l => domainOwners.Contains(l.OwnerGuid)).OrderBy(l => l.Position).ToList();
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				return null;
			}
		}

		#endregion

		#region Members

		/// <summary>
		/// The people of all the user's lists, each once.
		/// </summary>
		public ICollection<CContact> GetPeople(string guidToken)
		{
			try
			{
				string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
				CPersonalContact[] members = personalContacts(guidUser).Where(p => p.ContactsListsGuids.Count > 0).ToArray();
				return people(guidUser, members);
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				return null;
			}
		}

		public ICollection<CContact> GetPeopleByContactsList(string guidToken, string guidContactsList)
		{
			return GetPeopleByContactsListByUser(CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true), guidContactsList);
		}

		/// <summary>
		/// The members of a list, as the user sees them. The members are those the list's owner put
		/// in it (the user's own list, or a public one).
		/// </summary>
		public ICollection<CContact> GetPeopleByContactsListByUser(string guidUser, string guidContactsList)
		{
			try
			{
				CContactsList contactsList = CContext.Database.Queryable<CContactsList>().FirstOrDefault(l => l.Guid == guidContactsList);
				if (contactsList == null)
					return new List<CContact>();
				// Another user's private list shows nobody.
				if (contactsList.OwnerGuid != guidUser && string.IsNullOrEmpty(contactsList.PublicIdentifier))
					return new List<CContact>();
				CPersonalContact[] members = personalContacts(contactsList.OwnerGuid).Where(p => p.ContactsListsGuids.Contains(guidContactsList)).ToArray();
				// Only the owner's own personal data (display name...) goes with the people.
				return people(guidUser, contactsList.OwnerGuid == guidUser ? members : new CPersonalContact[0], members.Select(p => p.PersonGuid).ToArray());
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				return null;
			}
		}

		public CContact AddPerson(string guidToken, string guidContactsList, string guidPerson)
		{
			return AddPerson(CContext.Controllers.Tokens.GetUserByToken(guidToken, true), guidContactsList, guidPerson);
		}

		/// <summary>
		/// Puts the person in one of the user's lists, making the user's personal contact for the
		/// person when there is none yet. Returns the person, or null when the list is not the
		/// user's or the person is unknown.
		/// </summary>
		public CContact AddPerson(CContact user, string guidContactsList, string guidPerson)
		{
			try
			{
				if (user == null)
					return null;
				CContactsList contactsList = CContext.Database.Queryable<CContactsList>().FirstOrDefault(l => l.Guid == guidContactsList && l.OwnerGuid == user.Guid);
				if (contactsList == null)
					return null;
				CContact person = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.PersonGuid == guidPerson);
				if (person == null)
					return null;

				CPersonalContact personalContact = findPersonalContact(user.Guid, guidPerson) ?? new CPersonalContact()
				{
					OwnerGuid = user.Guid,
					OwnerDomainGuid = user.DomainGuid,
					PersonGuid = guidPerson,
					UserGuid = person.IsUser ? person.Guid : null,
					Firstname = person.Firstname,
					Lastname = person.Lastname,
					Company = person.Company
				};
				if (personalContact.ContactsListsGuids == null)
					personalContact.ContactsListsGuids = new List<string>();
				if (!personalContact.ContactsListsGuids.Contains(guidContactsList))
					personalContact.ContactsListsGuids.Add(guidContactsList);
				CContext.Database.Save(personalContact).ThrowIfError();

				person.PersonalInfos = new CPersonalInfos()
				{
					DisplayName = personalContact.DisplayName,
					DefaultPhone = personalContact.DefaultPhone,
					ContactsListsGuids = personalContact.ContactsListsGuids.ToList()
				};
				return person;
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				return null;
			}
		}

		/// <summary>
		/// 1 when the person was in the list, else 0.
		/// </summary>
		public int RemovePerson(string guidToken, string guidContactsList, string guidPerson)
		{
			try
			{
				string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
				CPersonalContact personalContact = findPersonalContact(guidUser, guidPerson);
				if (personalContact == null || personalContact.ContactsListsGuids == null || !personalContact.ContactsListsGuids.Remove(guidContactsList))
					return 0;
				CContext.Database.Save(personalContact).ThrowIfError();
				return 1;
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				return 0;
			}
		}

		public int SavePersonDefaultPhone(string guidToken, string guidPerson, string defaultPhone)
		{
			return savePersonal(guidToken, guidPerson, p => p.DefaultPhone = defaultPhone);
		}

		public int SavePersonDisplayName(string guidToken, string guidPerson, string displayName)
		{
			return savePersonal(guidToken, guidPerson, p => p.DisplayName = displayName);
		}

		/// <summary>
		/// True when some owner put the person in one of the given lists.
		/// </summary>
		public bool IsPersonInContactsLists(string guidPerson, string[] guidsContactsLists)
		{
			try
			{
				return CContext.Database.Queryable<CPersonalContact>()
					.Where(p => p.PersonGuid == guidPerson)
					.ToList()
					.Any(p => p.ContactsListsGuids != null && p.ContactsListsGuids.Intersect(guidsContactsLists).Any());
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				return false;
			}
		}

		#endregion

		#region Private

		private List<CPersonalContact> personalContacts(string guidOwner)
		{
			List<CPersonalContact> contacts = CContext.Database.Queryable<CPersonalContact>().Where(p => p.OwnerGuid == guidOwner).ToList();
			contacts.ForEach(p => p.ContactsListsGuids = p.ContactsListsGuids ?? new List<string>());
			return contacts;
		}

		private CPersonalContact findPersonalContact(string guidOwner, string guidPerson)
		{
			return CContext.Database.Queryable<CPersonalContact>().FirstOrDefault(p => p.OwnerGuid == guidOwner && p.PersonGuid == guidPerson);
		}

		/// <summary>
		/// Only a person already in one of the user's lists is changed: 1 when saved, else 0.
		/// </summary>
		private int savePersonal(string guidToken, string guidPerson, Action<CPersonalContact> apply)
		{
			try
			{
				string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
				CPersonalContact personalContact = findPersonalContact(guidUser, guidPerson);
				if (personalContact == null || personalContact.ContactsListsGuids == null || personalContact.ContactsListsGuids.Count == 0)
					return 0;
				apply(personalContact);
				return CContext.Database.Save(personalContact).Ok ? 1 : 0;
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				return 0;
			}
		}

		/// <summary>
		/// The people seen by the user (through the contacts controller: authorizations, merging),
		/// with the given personal data applied.
		/// </summary>
		private ICollection<CContact> people(string guidUser, CPersonalContact[] members, string[] guidsPeople = null)
		{
			guidsPeople = guidsPeople ?? members.Select(p => p.PersonGuid).ToArray();
			if (guidsPeople.Length == 0)
				return new List<CContact>();
			return CContext.Controllers.Contacts.GetPeople(guidUser, guidsPeople.Distinct().ToArray(), members)?.ToList();
		}

		#endregion
	}
}
