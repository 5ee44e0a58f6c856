/*
 * Lazily yields the contacts of one directory from the context database, giving each one its
 * non-empty email values as internal keys.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using DorsaLix;
using TWS_Logger;
using TWS_Context;
using RaldaNo;

namespace EvlaNex
{
	public class CContactsReaderSeldarex : CContactsReaderBase, IContactsReader
	{
		public void Connect()
		{
		}

		public void OpenDatabase()
		{
		}

		public IEnumerable<CContact> GetContacts()
		{
			// Keeps only contacts in _directory whose type is personal, not set, mailing list or
			// shared.
			var result = CContext.Database.Queryable<CContact>()
										   .Where(e => e.DirectoryInfos.DirectoryGuid == 			
														_directory.Guid && (e.Type == EContactType.PersonalContact || e.Type == EContactType.NotSet || e.Type == EContactType.Mailingslist || e.Type == EContactType.SharedContact)) ;
			foreach(var item in result)
			{
				if(item.DirectoryInfos == null)
				{
					item.DirectoryInfos = new CDirectoryInfos();
				}
				var emails = new List<string>();
				if(item.Emails != null)
				{
					emails = item.Emails.Where(e => !string.IsNullOrEmpty(e.Value))
										.Select(e => e.Value)
										.ToList();
				}
				// For example, the emails "a@x" and "" give the keys ["a@x"]. If there is no
				// non-empty email, the keys are null rather than an empty list.
				item.DirectoryInfos.InternalKeys = emails.Count > 0 ? emails : null;
				yield return item;
			}
		}

		public void Disconnect()
		{
		}

		public CDirectory Template => new CDirectory();
	}
}
