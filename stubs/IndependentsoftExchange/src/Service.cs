// Stand-in for the outside Independentsoft Exchange Web Services library, written from its callers
// (030 Exchange 2010 contacts and presence readers): the types and members they use. No Exchange
// server can be had here, so every request to the server throws a WebException, which the callers
// log and treat as a failed connection.
using System;
using System.Collections.Generic;
using System.Net;

namespace Independentsoft.Exchange
{
    /// <summary>
    /// Connection to an Exchange Web Services endpoint.
    /// </summary>
    public class Service
    {
        public Service(string url, NetworkCredential credential)
        {
            Url = url;
            Credential = credential;
        }

        public string Url { get; }
        public NetworkCredential Credential { get; }

        private WebException NoServer()
        {
            return new WebException("Exchange Web Services stand-in: no Exchange server at " + Url, WebExceptionStatus.ConnectFailure);
        }

        public Folder GetFolder(StandardFolder folder) { throw NoServer(); }
        public FindFolderResponse FindFolder(FolderId parentId) { throw NoServer(); }
        public FindFolderResponse FindFolder(FolderId parentId, Restriction restriction, FolderQueryTraversal traversal) { throw NoServer(); }
        public FindItemResponse FindItem(FolderId folderId, IList<PropertyPath> properties, View view) { throw NoServer(); }
        public IList<ItemInfoResponse> GetItems(IList<ItemId> itemIds, IList<PropertyPath> properties) { throw NoServer(); }
        public IList<Attachment> GetAttachments(string[] attachmentIds) { throw NoServer(); }
        public ConvertIdResponse ConvertId(SourceId sourceId, IdFormat destinationFormat) { throw NoServer(); }
    }

    public enum StandardFolder { Root, PublicFoldersRoot, Calendar, Contacts, Inbox }
    public enum FolderQueryTraversal { Shallow, Deep, SoftDeleted }
    public enum IndexBasePoint { Beginning, End }
    public enum IdFormat { EwsLegacyId, EwsId, EntryId, HexEntryId, StoreId, OwaId }
    public enum BusyStatus { Free, Tentative, Busy, Oof, WorkingElsewhere, NoData }

    public static class FolderClass
    {
        public const string ContactFolder = "IPF.Contact";
        public const string CalendarFolder = "IPF.Appointment";
    }

    public static class ItemClass
    {
        public const string Contact = "IPM.Contact";
        public const string Appointment = "IPM.Appointment";
    }

    public class Mailbox
    {
        public Mailbox(string emailAddress) { EmailAddress = emailAddress; }
        public string EmailAddress { get; set; }
    }

    public class FolderId
    {
        public FolderId() { }
        public FolderId(string id) { Id = id; }
        public string Id { get; set; }
    }

    public class StandardFolderId : FolderId
    {
        public StandardFolderId(StandardFolder folder, Mailbox mailbox) : base(folder.ToString())
        {
            Folder = folder;
            Mailbox = mailbox;
        }
        public StandardFolder Folder { get; }
        public Mailbox Mailbox { get; }
    }

    public class Folder
    {
        public FolderId FolderId { get; set; }
        public string DisplayName { get; set; }
        public string FolderClass { get; set; }
    }

    public class FindFolderResponse
    {
        public IList<Folder> Folders { get; } = new List<Folder>();
    }

    public class PropertyPath
    {
        public PropertyPath(string name) { Name = name; }
        public string Name { get; }
    }

    public static class FolderPropertyPath
    {
        public static readonly PropertyPath FolderClass = new PropertyPath("folder:FolderClass");
    }

    public static class ItemPropertyPath
    {
        public static readonly PropertyPath ItemId = new PropertyPath("item:ItemId");
        public static readonly PropertyPath ItemClass = new PropertyPath("item:ItemClass");
        public static readonly PropertyPath Subject = new PropertyPath("item:Subject");
        public static readonly PropertyPath IsHidden = new PropertyPath("item:IsHidden");
        public static readonly PropertyPath Sensitivity = new PropertyPath("item:Sensitivity");
    }

    public static class AppointmentPropertyPath
    {
        public static readonly PropertyPath StartTime = new PropertyPath("calendar:Start");
        public static readonly PropertyPath EndTime = new PropertyPath("calendar:End");
        public static readonly PropertyPath BusyStatus = new PropertyPath("calendar:LegacyFreeBusyStatus");
        public static readonly PropertyPath IsPrivate = new PropertyPath("calendar:IsPrivate");
        public static readonly PropertyPath Priority = new PropertyPath("item:Importance");
    }

    public static class ContactPropertyPath
    {
        public static readonly IList<PropertyPath> AllPropertyPaths = new List<PropertyPath>();
    }

    public abstract class Restriction { }

    public class IsEqualTo : Restriction
    {
        public IsEqualTo(PropertyPath path, object value) { Path = path; Value = value; }
        public PropertyPath Path { get; }
        public object Value { get; }
    }

    public class IsLessThanOrEqualTo : IsEqualTo
    {
        public IsLessThanOrEqualTo(PropertyPath path, object value) : base(path, value) { }
    }

    public class IsGreaterThanOrEqualTo : IsEqualTo
    {
        public IsGreaterThanOrEqualTo(PropertyPath path, object value) : base(path, value) { }
    }

    public class And : Restriction
    {
        public And(params Restriction[] restrictions) { Restrictions = restrictions; }
        public Restriction[] Restrictions { get; }
    }

    public abstract class View { }

    public class IndexedPageView : View
    {
        public IndexedPageView(int offset, IndexBasePoint basePoint, int maxEntriesReturned)
        {
            Offset = offset;
            BasePoint = basePoint;
            MaxEntriesReturned = maxEntriesReturned;
        }
        public int Offset { get; }
        public IndexBasePoint BasePoint { get; }
        public int MaxEntriesReturned { get; }
    }

    public class CalendarView : View
    {
        public CalendarView(DateTime startDate, DateTime endDate) { StartDate = startDate; EndDate = endDate; }
        public DateTime StartDate { get; }
        public DateTime EndDate { get; }
    }

    public class ItemId
    {
        public string Id { get; set; }
        public string ChangeKey { get; set; }
    }

    public class AttachmentInfo
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    public class AttachmentId
    {
        public string Id { get; set; }
    }

    public class Attachment
    {
        public AttachmentId AttachmentId { get; set; }
        public string Name { get; set; }
    }

    public class FileAttachment : Attachment
    {
        public byte[] Content { get; set; }
    }

    public class Item
    {
        public ItemId ItemId { get; set; }
        public string ItemClass { get; set; }
        public string Subject { get; set; }
        public bool IsHidden { get; set; }
        public IList<AttachmentInfo> Attachments { get; set; } = new List<AttachmentInfo>();
    }

    public class Contact : Item
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyName { get; set; }
        public string CompanyMainPhone { get; set; }
        public string BusinessPhone { get; set; }
        public string Business2Phone { get; set; }
        public string MobilePhone { get; set; }
        public string HomePhone { get; set; }
        public string Email1EmailAddress { get; set; }
        public string Email2EmailAddress { get; set; }
        public string BusinessAddressStreet { get; set; }
        public string HomeAddressStreet { get; set; }
    }

    public class Appointment : Item
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public bool IsPrivate { get; set; }
        public BusyStatus BusyStatus { get; set; }
    }

    public class FindItemResponse
    {
        public IList<Item> Items { get; } = new List<Item>();
    }

    public class ItemInfoResponse
    {
        public IList<Item> Items { get; } = new List<Item>();
    }

    public abstract class SourceId
    {
        public IdFormat Format { get; set; }
    }

    public class AlternateId : SourceId
    {
        public AlternateId() { }
        public AlternateId(IdFormat format, string id, string mailbox) { Format = format; Id = id; Mailbox = mailbox; }
        public string Id { get; set; }
        public string Mailbox { get; set; }
        /// <summary>Item id of a converted public-folder item.</summary>
        public string ItemId { get; set; }
    }

    public class AlternatePublicFolderItemId : SourceId
    {
        public AlternatePublicFolderItemId(IdFormat format, string folderId, string itemId) { Format = format; FolderId = folderId; ItemId = itemId; }
        public string FolderId { get; }
        public string ItemId { get; }
    }

    public class ConvertIdResponse
    {
        public AlternateId AlternateId { get; set; }
    }
}
