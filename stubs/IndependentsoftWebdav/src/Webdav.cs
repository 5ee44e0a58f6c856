// Stand-in for the outside Independentsoft WebDAV Exchange library, written from its callers (030
// Exchange 2003 contacts and presence readers): the types and members they use. No Exchange server
// can be had here, so a search on the server throws a WebException, which the callers log.
using System;
using System.Collections.Generic;
using System.Net;

namespace Independentsoft.Webdav
{
    /// <summary>
    /// Error answered by a WebDAV server.
    /// </summary>
    public class WebdavException : Exception
    {
        public WebdavException(string message) : base(message) { }
    }
}

namespace Independentsoft.Webdav.Exchange
{
    using Independentsoft.Webdav.Exchange.Sql;

    public enum ContentClassType { Unknown, ContactFolder, Person, Appointment, Message, Folder }

    public class WebdavSession
    {
        public WebdavSession(NetworkCredential credential) { Credential = credential; }
        public NetworkCredential Credential { get; }
        public string UserMailbox { get; set; }
    }

    /// <summary>
    /// The mailbox of the session's user: its root, calendar and contacts addresses.
    /// </summary>
    public class Mailbox
    {
        public Mailbox(string address) { Address = address; }
        public string Address { get; }
        public string Calendar { get { return Address == null ? null : Address.TrimEnd('/') + "/Calendar/"; } }
        public string Contacts { get { return Address == null ? null : Address.TrimEnd('/') + "/Contacts/"; } }
    }

    public class Resource
    {
        public Resource(WebdavSession session) { Session = session; }
        public WebdavSession Session { get; }
        public Mailbox Mailbox { get { return new Mailbox(Session.UserMailbox); } }

        public Multistatus Search(SqlQuery query) { return Search(Session.UserMailbox, query); }

        public Multistatus Search(string address, SqlQuery query)
        {
            throw new WebException("WebDAV Exchange stand-in: no Exchange server at " + address, WebExceptionStatus.ConnectFailure);
        }
    }

    /// <summary>
    /// A WebDAV multistatus answer.
    /// </summary>
    public class Multistatus
    {
        public IList<SearchResultRecord> Records { get; } = new List<SearchResultRecord>();
    }

    public class PropertyName
    {
        public PropertyName(string name, string nameSpace) { Name = name; Namespace = nameSpace; }
        public string Name { get; }
        public string Namespace { get; }
        public override string ToString() { return Namespace + Name; }
    }

    public class Property
    {
        public string Name { get; set; }
        public string Namespace { get; set; }
        public string Value { get; set; }
        public object DecodedValue { get; set; }
    }

    public class SearchResultRecord
    {
        public string Address { get; set; }
        public Property[] Property { get; set; } = new Property[0];
    }

    /// <summary>
    /// The records of a search answer, each with its properties in the order asked for.
    /// </summary>
    public class SearchResult
    {
        public SearchResult(Multistatus multistatus, PropertyName[] properties)
        {
            List<SearchResultRecord> records = new List<SearchResultRecord>(multistatus.Records);
            Record = records.ToArray();
        }
        public SearchResultRecord[] Record { get; }
    }
}

namespace Independentsoft.Webdav.Exchange.Properties
{
    using Independentsoft.Webdav.Exchange;

    public static class ItemProperty
    {
        public static readonly PropertyName ContentClass = new PropertyName("contentclass", "DAV:");
        public static readonly PropertyName HRef = new PropertyName("href", "DAV:");
        public static readonly PropertyName ID = new PropertyName("id", "DAV:");
        public static readonly PropertyName UID = new PropertyName("uid", "DAV:");
        public static readonly PropertyName Subject = new PropertyName("subject", "urn:schemas:httpmail:");
        public static readonly PropertyName Body = new PropertyName("textdescription", "urn:schemas:httpmail:");
        public static readonly PropertyName EntryID = new PropertyName("0x0FFF0102", "http://schemas.microsoft.com/mapi/proptag/");
        public static readonly PropertyName IsPrivate = new PropertyName("0x8506", "http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/");
        public static readonly PropertyName IsHidden = new PropertyName("ishidden", "DAV:");
        public static readonly PropertyName Sensitivity = new PropertyName("sensitivity", "http://schemas.microsoft.com/exchange/");
    }

    public static class ContactProperty
    {
        public static readonly PropertyName Surname = new PropertyName("sn", "urn:schemas:contacts:");
        public static readonly PropertyName GivenName = new PropertyName("givenName", "urn:schemas:contacts:");
        public static readonly PropertyName Organization = new PropertyName("o", "urn:schemas:contacts:");
        public static readonly PropertyName SecretaryPhone = new PropertyName("secretaryphone", "urn:schemas:contacts:");
        public static readonly PropertyName OrganizationMainPhone = new PropertyName("organizationmainphone", "urn:schemas:contacts:");
        public static readonly PropertyName TelephoneNumber = new PropertyName("telephoneNumber", "urn:schemas:contacts:");
        public static readonly PropertyName Mobile = new PropertyName("mobile", "urn:schemas:contacts:");
        public static readonly PropertyName HomePhone = new PropertyName("homePhone", "urn:schemas:contacts:");
        public static readonly PropertyName Email1OriginalDisplayName = new PropertyName("email1", "urn:schemas:contacts:");
        public static readonly PropertyName Email2OriginalDisplayName = new PropertyName("email2", "urn:schemas:contacts:");
    }

    public static class AppointmentProperty
    {
        public static readonly PropertyName StartDate = new PropertyName("dtstart", "urn:schemas:calendar:");
        public static readonly PropertyName EndDate = new PropertyName("dtend", "urn:schemas:calendar:");
        public static readonly PropertyName BusyStatus = new PropertyName("busystatus", "urn:schemas:calendar:");
        public static readonly PropertyName Priority = new PropertyName("priority", "urn:schemas:httpmail:");
    }
}

namespace Independentsoft.Webdav.Exchange.Sql
{
    using Independentsoft.Webdav.Exchange;

    public enum Scope { Shallow, Deep }
    public enum Operator { EqualTo, NotEqualTo, LessThan, LessThanOrEqualTo, GreaterThan, GreaterThanOrEqualTo }
    public enum LogicalOperator { And, Or, Not }

    public class Select
    {
        public Select(PropertyName[] properties) { Properties = properties; }
        public PropertyName[] Properties { get; }
    }

    public class From
    {
        public From(string address) : this(address, Scope.Shallow) { }
        public From(string address, Scope scope) { Address = address; Scope = scope; }
        public string Address { get; }
        public Scope Scope { get; }
    }

    public class Condition
    {
        public Condition(PropertyName property, Operator op, object value) { Property = property; Operator = op; Value = value; }
        public PropertyName Property { get; }
        public Operator Operator { get; }
        public object Value { get; }
    }

    public class Where
    {
        public IList<object> Items { get; } = new List<object>();
        public void Add(Condition condition) { Items.Add(condition); }
        public void Add(LogicalOperator op) { Items.Add(op); }
    }

    public class SqlQuery
    {
        public SqlQuery(Select select, From from, Where where) { Select = select; From = from; Where = where; }
        public Select Select { get; }
        public From From { get; }
        public Where Where { get; }
    }
}
