/*
 * Declares two reader contracts, one returning contacts and one returning presence info keyed by
 * contact; each pairs Connect, OpenDatabase and Disconnect with its read methods.
 */
using System.Collections.Generic;
using DorsaLix;

namespace EvlaNex
{
	public interface IContactsReader
	{
		string SourceContactsOwnerGuid { get; set; }

		List<object> SourceContacts { get; set; }

		/// <summary>
		/// Write-only, so implementations receive the directory but callers cannot read it back.
		/// </summary>
		CDirectory Directory { set; }

		void Connect();

		void OpenDatabase();

		/// <summary>
		/// The nullable return leaves room for implementations that supply no count.
		/// </summary>
		int? CountContacts();

		IEnumerable<CContact> GetContacts();

		void Disconnect();

		CDirectory TemplatePrivate { get; }

		CDirectory Template { get; }

		string GetPictureURL(byte[] data, string guidContact);
	}
}

namespace EvlaNex
{
	public interface IPresencesReader
	{
		CCollaborationServer CollaborationServer { set; }

		void Connect();

		void OpenDatabase();

		Dictionary<CContact, CPresenceInfo> GetPresences();

		void Disconnect();
	}
}
