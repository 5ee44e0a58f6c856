// Stand-in for the outside CardDav client library (namespaces CardDav, CardDav.Card,
// CardDav.Response), written from its callers (030 CardDav contacts reader): the types and members
// they use. No CardDAV server can be had here, so a request to the server throws a WebException,
// which the caller logs before going on to the next user.
using System;
using System.Collections.Generic;
using System.Net;

namespace CardDav
{
    using CardDav.Card;
    using CardDav.Response;

    /// <summary>
    /// Client of one CardDAV server (its address can be changed to an address book's).
    /// </summary>
    public class Client
    {
        private string _server;

        public Client(string server, string username, string password)
        {
            _server = server;
            Credential = new NetworkCredential(username, password);
        }

        public NetworkCredential Credential { get; }

        public void SetServer(string server) { _server = server; }

        public CardDavResponse Get()
        {
            throw new WebException("CardDav stand-in: no CardDAV server at " + _server, WebExceptionStatus.ConnectFailure);
        }

        public vCard GetVCard(string id)
        {
            throw new WebException("CardDav stand-in: no CardDAV server at " + _server, WebExceptionStatus.ConnectFailure);
        }
    }
}

namespace CardDav.Response
{
    public class AddressBookElement
    {
        public Uri Url { get; set; }
    }

    public class CardElement
    {
        public string Id { get; set; }
    }

    public class CardDavResponse
    {
        public List<AddressBookElement> AddressBooks { get; set; } = new List<AddressBookElement>();
        public List<CardElement> Cards { get; set; } = new List<CardElement>();
    }
}

namespace CardDav.Card
{
    public enum PhoneNumberType_enum { NotSpecified, Home, Work, Cellular, Fax, Pager, Voice }
    public enum DeliveryAddressType_enum { NotSpecified, Home, Work, Postal }

    public class PhoneNumber
    {
        public PhoneNumberType_enum NumberType { get; set; }
        public string Number { get; set; }
    }

    public class DeliveryAddress
    {
        public DeliveryAddressType_enum AddressType { get; set; }
        public string Street { get; set; }
        public string ExtendedAddress { get; set; }
        public string PostalCode { get; set; }
        public string Locality { get; set; }
    }

    public class EmailAddress
    {
        public string Email { get; set; }
    }

    public class vCard
    {
        public string UID { get; set; }
        public string FormattedName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Organization { get; set; }
        public List<PhoneNumber> PhoneNumbers { get; set; } = new List<PhoneNumber>();
        public List<DeliveryAddress> Addresses { get; set; } = new List<DeliveryAddress>();
        public List<EmailAddress> EmailAddresses { get; set; } = new List<EmailAddress>();
    }
}
