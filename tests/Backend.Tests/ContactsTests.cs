using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DorsaLix;
using EvlaNex;
using RaldaNo;
using TWS_Context;
using TWS_Interfaces;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The contacts controller (030 EvlaNex CContactsController) of the program's own factory, over
    /// the real CDatabaseMongo and the MongoDB stand-in, with its Lucene index and the real
    /// controllers it calls. Users, tokens and directory grants are stored in the database. The
    /// LDAP directory sync reads from a tiny LDAPv3 server started here on a local port. Each test
    /// works on fresh guids and names.
    /// </summary>
    public class ContactsTests
    {
        static ContactsTests()
        {
            ServerStart.Init();
        }

        static IContactsController Contacts => CContext.Controllers.Contacts;

        static string NewGuid() => Guid.NewGuid().ToString();

        /// <summary>A domain with its dialing plan (9 trailing digits make a reverse number).</summary>
        static string NewDomain()
        {
            var plan = new CDialingPlan
            {
                DomainGuid = NewGuid(), InternalLength = 4, InternalReverseLength = 9,
                InternationalPrefix = "00", LocalCountryPrefix = "33", ExternalPrefix = "0",
                DialingPlanRules = new List<CDialingPlanRule>()
            };
            Assert.True(CContext.Database.Save(plan).Ok);
            return plan.DomainGuid;
        }

        /// <summary>A user of the domain, granted the directories as the admin grants them.</summary>
        static CContact NewUser(string domainGuid, params string[] directoriesGuids)
        {
            var user = new CContact { Guid = NewGuid(), DomainGuid = domainGuid, IsUser = true, UserInfos = new CUserInfos { Username = "u" + NewGuid(), Enabled = true } };
            Assert.True(CContext.Database.Save(user).Ok);
            var grants = directoriesGuids.Select(d => new CAuthorization
            {
                GuidWhat = d, GuidWhatType = EGuidType.DIRECTORY, GuidWhatDomainGuid = domainGuid,
                GuidWho = user.Guid, GuidWhoType = EGuidType.USER, GuidWhoDomainGuid = domainGuid
            });
            Assert.True(CContext.Controllers.Authorizations.AddAuthorizations(grants.ToArray()).Ok);
            return user;
        }

        static CDirectory NewDirectory(string domainGuid, EDirectoryServerType serverType, int priority = 1)
        {
            var directory = new CDirectory
            {
                Guid = NewGuid(), DomainGuid = domainGuid, Name = "dir" + NewGuid(), ServerType = serverType, Priority = priority,
                Fields = new CContact { DirectoryInfos = new CDirectoryInfos() }, LastSync = new CSyncResult()
            };
            Assert.True(CContext.Database.Save(directory).Ok);
            return directory;
        }

        static CContact NewContact(CDirectory directory, string firstname, string lastname, string number, string owner = null, string personGuid = null)
        {
            return new CContact
            {
                DomainGuid = directory.DomainGuid, Firstname = firstname, Lastname = lastname, Company = "Acme", PersonGuid = personGuid,
                DirectoryInfos = new CDirectoryInfos { DirectoryGuid = directory.Guid, OwnerGuid = owner, Priority = directory.Priority },
                Phones = new ObservableCollection<CContactInfo> { new CContactInfo { Key = "PHONE_W", Value = number, Type = EContactInfoType.Phone } }
            };
        }

        [Fact]
        public void SavedContactIsFoundByItsNumberAndByANameSearch()
        {
            string domain = NewDomain();
            var directory = NewDirectory(domain, EDirectoryServerType.TWS);
            string lastname = "Dupontel" + new Random().Next(100000, 999999);
            var saved = Contacts.Save(NewContact(directory, "Jeanne", lastname, "0033612345678"));
            Assert.True(saved.Ok, saved.ErrorMessage);

            // The number is found written another way: both give the same reverse number.
            var byNumber = Contacts.GetByPhoneNumber("+33612345678", domain);
            Assert.Equal(new[] { saved.Result.Guid }, byNumber.Select(c => c.Guid));

            // The full-text index finds the contact by a part of its name, in the user's directories.
            var user = NewUser(domain, directory.Guid);
            var search = Contacts.SearchPeople(ServerStart.StoreToken(user), lastname.Substring(2, 8).ToUpper());
            Assert.NotNull(search);
            Assert.Equal(1, search.Count);
            Assert.Equal(lastname, search.Results.Single().Lastname);
        }

        [Fact]
        public void ANameWithAnAcuteAIsFoundBySearchingAPlainA()
        {
            string domain = NewDomain();
            var directory = NewDirectory(domain, EDirectoryServerType.TWS);
            string lastname = "S\u00e1nchez" + new Random().Next(100000, 999999);
            Assert.True(Contacts.Save(NewContact(directory, "Ana", lastname, "0033612345677")).Ok);

            var search = Contacts.SearchPeople(ServerStart.StoreToken(NewUser(domain, directory.Guid)), lastname.Replace("\u00e1", "a"));

            Assert.Equal(1, search.Count);
        }

        [Fact]
        public void SearchInChosenDirectoriesFindsTheNameOrTheNumberOfAContact()
        {
            string domain = NewDomain();
            var directory = NewDirectory(domain, EDirectoryServerType.TWS);
            string lastname = "Numa" + new Random().Next(100000, 999999);
            Assert.True(Contacts.Save(NewContact(directory, "Nina", lastname, "0033612345675")).Ok);
            string token = ServerStart.StoreToken(NewUser(domain, directory.Guid));

            Assert.Equal(1, Contacts.SearchPeople(token, lastname + " 0699999999", new[] { directory.Guid }).Count);
            Assert.Equal(1, Contacts.SearchPeople(token, "0033612345675", new[] { directory.Guid }).Count);
        }

        [Fact]
        public void ADeletedContactLeavesTheSearchResults()
        {
            string domain = NewDomain();
            var directory = NewDirectory(domain, EDirectoryServerType.OUTLOOK);
            string lastname = "Gone" + new Random().Next(100000, 999999);
            var saved = Contacts.Save(NewContact(directory, "Gil", lastname, "0033612345676"));
            Assert.Single(Contacts.SearchUsersForAdmin(domain, lastname).ResultsGuids);

            Assert.True(Contacts.Delete(new[] { saved.Result.Guid }).Ok);

            Assert.Empty(Contacts.SearchUsersForAdmin(domain, lastname).ResultsGuids);
        }

        [Fact]
        public void TheExchangeTemplateMakesADirectoryReadByTheExchangeReader()
        {
            CDirectory template = Contacts.GetDiretoryTemplate(EDirectoryServerType.Exchange);

            Assert.IsType<CContactsReaderExchange>(CContactsReaderBase.FromDirectory(template));
        }

        [Fact]
        public void LdapDirectorySyncSavesTheEntriesAndDeletesTheOnesGoneFromTheDirectory()
        {
            var entries = new List<Dictionary<string, string>>
            {
                new Dictionary<string, string> { ["cn"] = "ann", ["givenName"] = "Ann", ["sn"] = "Archer", ["telephoneNumber"] = "0033611111111", ["mail"] = "ann@example.org" },
                new Dictionary<string, string> { ["cn"] = "bob", ["givenName"] = "Bob", ["sn"] = "Baker", ["telephoneNumber"] = "0033622222222" },
                new Dictionary<string, string> { ["cn"] = "nobody", ["givenName"] = "No", ["sn"] = "Number" },
            };
            using (var ldap = new CTinyLdapServer(entries))
            {
                var directory = NewDirectory(NewDomain(), EDirectoryServerType.LDAP);
                directory.Host = "127.0.0.1";
                directory.Port = ldap.Port;
                directory.Username = "cn=reader,dc=example,dc=org";
                directory.Password = CHelps.Crypt("secret", null);
                directory.ConnectionString = "ou=people,dc=example,dc=org";
                directory.Filter = "(&(objectClass=person)(sn=*))";
                directory.LastSync.Successful = true;
                directory.Fields = new CContact
                {
                    Firstname = "givenName", Lastname = "sn",
                    Phones = new ObservableCollection<CContactInfo> { new CContactInfo { Key = "PHONE_W", Value = "telephoneNumber" } },
                    Emails = new ObservableCollection<CContactInfo> { new CContactInfo { Key = "EMAIL_W", Value = "mail" } },
                    DirectoryInfos = new CDirectoryInfos { ExternalKey = "cn" }
                };
                Assert.True(CContext.Database.Save(directory).Ok);

                new CContactsSync(directory, null, null).RunSync();

                // The entry with neither phone nor e-mail is left out.
                var contacts = CContext.Database.Queryable<CContact>().Where(c => c.DirectoryInfos.DirectoryGuid == directory.Guid).ToList();
                Assert.Equal(new[] { "Archer", "Baker" }, contacts.Select(c => c.Lastname).OrderBy(n => n));
                Assert.Equal("ann", contacts.Single(c => c.Lastname == "Archer").DirectoryInfos.ExternalKey);
                Assert.Equal("ou=people,dc=example,dc=org", ldap.LastSearchBase);
                Assert.Equal("cn=reader,dc=example,dc=org/secret", ldap.LastBind);
                var baker = Contacts.GetByPhoneNumber("+33622222222", directory.DomainGuid);
                Assert.Equal("Baker", baker.Single().Lastname);

                // Bob left the directory: the next sync keeps Ann (same contact) and deletes Bob.
                string annGuid = contacts.Single(c => c.Lastname == "Archer").Guid;
                entries.RemoveAt(1);
                Thread.Sleep(20);
                new CContactsSync(CContext.Database.Queryable<CDirectory>().First(d => d.Guid == directory.Guid), null, null).RunSync();

                contacts = CContext.Database.Queryable<CContact>().Where(c => c.DirectoryInfos.DirectoryGuid == directory.Guid).ToList();
                Assert.Equal(new[] { annGuid }, contacts.Select(c => c.Guid));
            }
        }

        [Fact]
        public void ContactsPushedByTheClientAreSyncedAsTheUsersOwnInHisOutlookDirectory()
        {
            string domain = NewDomain();
            var directory = NewDirectory(domain, EDirectoryServerType.OdataV4);
            directory.Fields = new CContact
            {
                Firstname = "FirstName", Lastname = "LastName",
                Phones = new ObservableCollection<CContactInfo> { new CContactInfo { Key = "PHONE_W", Value = "BusinessTelephoneNumber" } },
                DirectoryInfos = new CDirectoryInfos { ExternalKey = "ExternalKey" }
            };
            Assert.True(CContext.Database.Save(directory).Ok);
            string user = NewGuid();
            var pushed = new List<object>
            {
                new CContactOutlook { ExternalKey = "k1", FirstName = "Olga", LastName = "Outlook", BusinessTelephoneNumber = "0033612121212" },
                new CContactOutlook { ExternalKey = "k2", FirstName = "Nils", LastName = "Nonumber" },
            };

            // A user run names its collaboration server type after the directory's server type.
            new CContactsSync(directory, user, pushed).RunSync();

            var saved = CContext.Database.Queryable<CContact>().Where(c => c.DirectoryInfos.DirectoryGuid == directory.Guid).ToList();
            Assert.Equal("Outlook", saved.Single().Lastname);
            Assert.Equal(user, saved.Single().DirectoryInfos.OwnerGuid);
            Assert.Single(Contacts.GetByPhoneNumber("+33612121212", domain, false, user));
            Assert.Empty(Contacts.GetByPhoneNumber("+33612121212", domain));
        }

        [Fact]
        public void AnImportSentInSeveralCallsKeepsItsFirstBatchesWhenAnotherUsersSyncEnds()
        {
            var directory = NewDirectory(NewDomain(), EDirectoryServerType.OdataV4);
            directory.Fields = new CContact
            {
                Firstname = "FirstName", Lastname = "LastName",
                Phones = new ObservableCollection<CContactInfo> { new CContactInfo { Key = "PHONE_W", Value = "BusinessTelephoneNumber" } },
                DirectoryInfos = new CDirectoryInfos { ExternalKey = "ExternalKey" }
            };
            Assert.True(CContext.Database.Save(directory).Ok);
            string user = NewGuid(), other = NewGuid();
            List<object> Batch(string key, string lastname, string number) => new List<object> { new CContactOutlook { ExternalKey = key, LastName = lastname, BusinessTelephoneNumber = number } };
            void WaitForTheSyncOf(string owner)
            {
                for (int i = 0; i < 200 && CContext.Controllers.Notifications.GetNotifications(owner).Length == 0; i++) Thread.Sleep(50);
                Thread.Sleep(300);
            }

            Assert.True(Contacts.ImportContacts(directory.Guid, user, Batch("k1", "Early", "0033612120001"), true, false).Ok);
            Assert.True(Contacts.ImportContacts(directory.Guid, other, Batch("k2", "Other", "0033612120002"), true, true).Ok);
            WaitForTheSyncOf(other);
            Assert.True(Contacts.ImportContacts(directory.Guid, user, Batch("k3", "Late", "0033612120003"), false, true).Ok);
            WaitForTheSyncOf(user);

            var saved = CContext.Database.Queryable<CContact>().Where(c => c.DirectoryInfos.DirectoryGuid == directory.Guid && c.DirectoryInfos.OwnerGuid == user).ToList();
            Assert.Equal(new[] { "Early", "Late" }, saved.Select(c => c.Lastname).OrderBy(n => n));
        }

        [Fact]
        public void NumberLookupShowsAPrivateContactOnlyToItsOwner()
        {
            string domain = NewDomain();
            var directory = NewDirectory(domain, EDirectoryServerType.TWS);
            string owner = NewGuid();
            Assert.True(Contacts.Save(NewContact(directory, "Pia", "Private", "0033633333333", owner), false).Ok);

            Assert.Single(Contacts.GetByPhoneNumber("+33633333333", domain, false, owner));
            Assert.Empty(Contacts.GetByPhoneNumber("+33633333333", domain, false, NewGuid()));
            Assert.Empty(Contacts.GetByPhoneNumber("+33633333333", domain));
            Assert.Empty(Contacts.GetByPhoneNumber("+33633333333", NewDomain(), false, owner));
        }

        [Fact]
        public void UserNameLookupIgnoresCaseAndStaysInTheDomain()
        {
            string domain = NewDomain();
            string name = "u" + new Random().Next(100000, 999999);
            var user = new CContact { Guid = NewGuid(), DomainGuid = domain, IsUser = true, Lastname = "User", UserInfos = new CUserInfos { Username = name } };
            Assert.True(CContext.Database.Save(user).Ok);

            Assert.Equal(new[] { user.Guid }, Contacts.GetByUserName(name.ToUpper(), domain).Select(c => c.Guid));
            Assert.Empty(Contacts.GetByUserName(name, NewDomain()));
        }

        [Fact]
        public void SaveKeepsOnlyTypedPhonesAndNumbersTheirKeysPerDirectory()
        {
            var directory = NewDirectory(NewDomain(), EDirectoryServerType.TWS);
            var contact = NewContact(directory, "Kai", "Keys", "0033644444444");
            contact.Phones.Add(new CContactInfo { Key = "PHONE_M", Value = "0033655555555" });
            contact.Phones.Add(new CContactInfo { Key = "PHONE_W", Value = "0033666666666" });
            contact.Phones.Add(new CContactInfo { Key = "OTHER", Value = "0033677777777" });
            contact.Phones.Add(new CContactInfo { Key = "PHONE_H", Value = " " });

            var saved = Contacts.Save(contact, false);

            Assert.True(saved.Ok, saved.ErrorMessage);
            var stored = CContext.Database.Queryable<CContact>().First(c => c.Guid == saved.Result.Guid);
            Assert.Equal(new[] { "PHONE_W0_", "PHONE_W1_", "PHONE_M0_" }.Select(k => k + directory.Guid), stored.Phones.Select(p => p.Key));
            Assert.Equal(new[] { "644444444", "666666666", "655555555" }, stored.DirectoryInfos.Reverses);
        }

        [Fact]
        public void PeopleMergeTheirContactsWithTheLowestPriorityDirectoryFirst()
        {
            string domain = NewDomain();
            var first = NewDirectory(domain, EDirectoryServerType.TWS, priority: 1);
            var second = NewDirectory(domain, EDirectoryServerType.TWS, priority: 2);
            string person = NewGuid();
            var fromSecond = NewContact(second, "Max", "Merged", "0033688888888", personGuid: person);
            fromSecond.Company = "Second Co";
            Assert.True(CContext.Database.Save(fromSecond).Ok);
            var fromFirst = NewContact(first, null, "Merged", "0033 6 88-88-88-88", personGuid: person);
            Assert.True(CContext.Database.Save(fromFirst).Ok);
            var user = NewUser(domain, first.Guid, second.Guid);

            var merged = Contacts.GetPerson(user.Guid, person);

            // Names come from the first record that has one, in priority order; the same number
            // written two ways is kept once, as the first record wrote it.
            Assert.Equal("Max", merged.Firstname);
            Assert.Equal("Acme", merged.Company);
            Assert.Equal(1, merged.MergedInfos.Priority);
            Assert.Equal(new[] { first.Guid, second.Guid }, merged.MergedInfos.DirectoriesGuids);
            Assert.Equal(new[] { "0033 6 88-88-88-88" }, merged.Phones.Select(p => p.Value));
        }

        /// <summary>
        /// A tiny LDAPv3 server (RFC 4511): answers a simple bind with success and a search with the
        /// entries given (the filter is not applied), then search-done. Records the bind and the
        /// search base.
        /// </summary>
        sealed class CTinyLdapServer : IDisposable
        {
            readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
            readonly List<Dictionary<string, string>> _entries;
            public int Port { get; }
            public string LastBind { get; private set; }
            public string LastSearchBase { get; private set; }

            public CTinyLdapServer(List<Dictionary<string, string>> entries)
            {
                _entries = entries;
                _listener.Start();
                Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
                new Thread(Accept) { IsBackground = true }.Start();
            }

            void Accept()
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = _listener.AcceptTcpClient();
                        new Thread(() => Serve(client)) { IsBackground = true }.Start();
                    }
                }
                catch (Exception) { }
            }

            void Serve(TcpClient client)
            {
                using (client)
                using (var stream = client.GetStream())
                {
                    try
                    {
                        while (true)
                        {
                            byte[] message = Read(stream);
                            if (message == null) return;
                            int pos = 0;
                            byte[] id = Element(message, ref pos, out _);
                            byte[] op = Element(message, ref pos, out byte tag);
                            int p = 0;
                            if (tag == 0x60)
                            {
                                Element(op, ref p, out _);
                                string dn = Encoding.UTF8.GetString(Element(op, ref p, out _));
                                string password = Encoding.UTF8.GetString(Element(op, ref p, out _));
                                LastBind = dn + "/" + password;
                                Send(stream, id, Tlv(0x61, Result()));
                            }
                            else if (tag == 0x63)
                            {
                                LastSearchBase = Encoding.UTF8.GetString(Element(op, ref p, out _));
                                foreach (var entry in _entries.ToList())
                                {
                                    var attributes = new MemoryStream();
                                    foreach (var pair in entry)
                                        Write(attributes, Tlv(0x30, Concat(Tlv(0x04, Encoding.UTF8.GetBytes(pair.Key)), Tlv(0x31, Tlv(0x04, Encoding.UTF8.GetBytes(pair.Value))))));
                                    string entryDn = "cn=" + entry["cn"] + "," + LastSearchBase;
                                    Send(stream, id, Tlv(0x64, Concat(Tlv(0x04, Encoding.UTF8.GetBytes(entryDn)), Tlv(0x30, attributes.ToArray()))));
                                }
                                Send(stream, id, Tlv(0x65, Result()));
                            }
                            else if (tag == 0x42)
                                return;
                        }
                    }
                    catch (IOException) { }
                }
            }

            static byte[] Result() => Concat(Tlv(0x0A, new byte[] { 0 }), Tlv(0x04, new byte[0]), Tlv(0x04, new byte[0]));

            static void Send(Stream stream, byte[] id, byte[] op)
            {
                byte[] message = Tlv(0x30, Concat(Tlv(0x02, id), op));
                stream.Write(message, 0, message.Length);
            }

            static byte[] Read(Stream stream)
            {
                int tag = stream.ReadByte();
                if (tag < 0) return null;
                int length = stream.ReadByte();
                if ((length & 0x80) != 0)
                {
                    int count = length & 0x7F;
                    length = 0;
                    for (int i = 0; i < count; i++) length = (length << 8) | stream.ReadByte();
                }
                byte[] value = new byte[length];
                int read = 0;
                while (read < length)
                {
                    int n = stream.Read(value, read, length - read);
                    if (n <= 0) return null;
                    read += n;
                }
                return value;
            }

            static byte[] Element(byte[] data, ref int pos, out byte tag)
            {
                tag = data[pos++];
                int length = data[pos++];
                if ((length & 0x80) != 0)
                {
                    int count = length & 0x7F;
                    length = 0;
                    for (int i = 0; i < count; i++) length = (length << 8) | data[pos++];
                }
                byte[] value = new byte[length];
                Array.Copy(data, pos, value, 0, length);
                pos += length;
                return value;
            }

            static byte[] Tlv(byte tag, byte[] value)
            {
                var ms = new MemoryStream();
                ms.WriteByte(tag);
                if (value.Length < 0x80) ms.WriteByte((byte)value.Length);
                else { ms.WriteByte(0x82); ms.WriteByte((byte)(value.Length >> 8)); ms.WriteByte((byte)value.Length); }
                Write(ms, value);
                return ms.ToArray();
            }

            static byte[] Concat(params byte[][] parts)
            {
                var ms = new MemoryStream();
                foreach (byte[] part in parts) Write(ms, part);
                return ms.ToArray();
            }

            static void Write(MemoryStream ms, byte[] bytes) => ms.Write(bytes, 0, bytes.Length);

            public void Dispose() => _listener.Stop();
        }

        [Fact]
        public void ContactWithTheEmailOfAnotherContactJoinsItsPerson()
        {
            var directory = NewDirectory(NewDomain(), EDirectoryServerType.eContacts);
            string email = "p" + NewGuid().Substring(0, 8) + "@example.com";
            CContact WithEmail(CContact contact)
            {
                contact.Emails = new ObservableCollection<CContactInfo> { new CContactInfo { Key = "EMAIL", Value = email, Type = EContactInfoType.Email } };
                return contact;
            }
            var first = Contacts.Save(WithEmail(NewContact(directory, "Ida", "Known", "0033611112222")), false);
            Assert.True(first.Ok, first.ErrorMessage);

            var second = Contacts.Save(WithEmail(NewContact(directory, "Ida", "Known", "0033633334444")), false);

            Assert.True(second.Ok, second.ErrorMessage);
            string personOf(string guid) => CContext.Database.Queryable<CContact>().First(c => c.Guid == guid).PersonGuid;
            Assert.Equal(personOf(first.Result.Guid), personOf(second.Result.Guid));
        }

        [Fact]
        public void AFailedCollaborationSyncIsReportedForFourHoursOnly()
        {
            string user = NewGuid();
            CCollaborationInfos Failed(EServerType type, DateTime end) => new CCollaborationInfos
            {
                Guid = NewGuid(), UserGuid = user, ServerType = type,
                LastSync = new CSyncResult { Successful = false, ErrorMessage = "failed", DateEnd = end }
            };
            Assert.True(CContext.Database.Save(Failed(EServerType.DAV, DateTime.UtcNow.AddDays(-2))).Ok);
            Assert.True(CContext.Database.Save(Failed(EServerType.ZIMBRA, DateTime.UtcNow.AddHours(-1))).Ok);

            CSyncResult old = Contacts.GetCollaborationInfo(user, EServerType.DAV).LastSync;
            Assert.Equal(true, old.Successful);
            Assert.Null(old.ErrorMessage);
            Assert.Equal("failed", Contacts.GetCollaborationInfo(user, EServerType.ZIMBRA).LastSync.ErrorMessage);
        }

        [Fact]
        public void SyncResultsOfAUserAreTheOnesOfTheAskedServerType()
        {
            string user = NewGuid();
            var queue = new CSync();
            queue.Syncs.Enqueue(new CContactsSync(NewDirectory(NewDomain(), EDirectoryServerType.OdataV4), user, null));
            queue.Syncs.Enqueue(new CContactsSync(NewDirectory(NewDomain(), EDirectoryServerType.LDAP), user, null));
            CContactsSync.Dsyncs.Add(user, queue);
            try
            {
                Assert.Single(Contacts.GetSyncsResultByUser(user, EDirectoryServerType.LDAP));
            }
            finally
            {
                CContactsSync.Dsyncs.Remove(user);
            }
        }

        [Fact]
        public void ZimbraPresenceIsLeftOutWhenTheCalendarCannotBeRead()
        {
            string domain = NewDomain();
            var server = new CCollaborationServer { Guid = NewGuid(), DomainGuid = domain, ServerType = EServerType.ZIMBRA, ServerName = "http://127.0.0.1:1", Login = "reader", Password = CHelps.Crypt("secret", null) };
            var user = new CContact
            {
                Guid = NewGuid(), DomainGuid = domain, IsUser = true, UserInfos = new CUserInfos { Username = "u" + NewGuid() },
                Emails = new ObservableCollection<CContactInfo> { new CContactInfo { Key = "EMAIL", Value = "zoe@example.org" } }
            };
            Assert.True(CContext.Database.Save(user).Ok);
            Assert.True(CContext.Controllers.Authorizations.AddAuthorizations(new[] { new CAuthorization
            {
                GuidWhat = server.Guid, GuidWhatType = EGuidType.COLLABORATION, GuidWhatDomainGuid = domain,
                GuidWho = user.Guid, GuidWhoType = EGuidType.USER, GuidWhoDomainGuid = domain
            } }).Ok);

            var presences = new CPresenceReaderZimbra { CollaborationServer = server }.GetPresences();

            Assert.Empty(presences);
        }

        [Fact]
        public void AUserSyncThatCannotLoadItsResultEndsWithAnErrorInsteadOfThrowing()
        {
            // An LDAP directory has no collaboration server type, so loading a user run's result
            // fails; the run must still end, or the company's worker drops its pending syncs.
            var directory = NewDirectory(NewDomain(), EDirectoryServerType.LDAP);
            var sync = new CContactsSync(directory, NewGuid(), null);

            Exception thrown = Record.Exception(() => sync.RunSync());

            Assert.Null(thrown);
        }

        [Fact]
        public void LdapFieldWithAnIndexReadsThatValueOfTheAttribute()
        {
            var entries = new List<Dictionary<string, string>>
            {
                new Dictionary<string, string> { ["cn"] = "cy", ["givenName"] = "Cy", ["sn"] = "Cole", ["telephoneNumber"] = "0033698765432" },
            };
            using (var ldap = new CTinyLdapServer(entries))
            {
                var directory = NewDirectory(NewDomain(), EDirectoryServerType.LDAP);
                directory.Host = "127.0.0.1";
                directory.Port = ldap.Port;
                directory.Username = "cn=reader,dc=example,dc=org";
                directory.Password = CHelps.Crypt("secret", null);
                directory.ConnectionString = "ou=people,dc=example,dc=org";
                directory.Fields = new CContact
                {
                    Firstname = "givenName", Lastname = "sn",
                    Phones = new ObservableCollection<CContactInfo> { new CContactInfo { Key = "PHONE_W", Value = "telephoneNumber[0]" } },
                    DirectoryInfos = new CDirectoryInfos { ExternalKey = "cn" }
                };
                Assert.True(CContext.Database.Save(directory).Ok);

                new CContactsSync(directory, null, null).RunSync();

                Assert.Equal("Cole", Contacts.GetByPhoneNumber("+33698765432", directory.DomainGuid).Single().Lastname);
            }
        }
    }
}
