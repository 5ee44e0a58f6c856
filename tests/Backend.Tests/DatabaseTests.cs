using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DorsaLix;
using MongoServer;
using RaldaNo;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// IDatabase over MongoDB (CDatabaseMongo and the CQueries), against the in-memory MongoDB
    /// stand-in of stubs/MongoServer started here on a free local port.
    /// </summary>
    public class DatabaseTests
    {
        private static readonly CWireServer Server = StartServer();
        private readonly IDatabase _db;

        private static CWireServer StartServer()
        {
            var server = new CWireServer(0);
            server.Start();
            return server;
        }

        public DatabaseTests()
        {
            _db = new CDatabaseMongo();
            _db.Initialize("mongodb://127.0.0.1:" + Server.Port + "/?directConnection=true");
            _db.RemoveAll<CDocument>();
        }

        private CDocument Saved(string ownerGuid, string subject = null)
        {
            var doc = new CDocument { OwnerGuid = ownerGuid, Subject = subject, CreateOn = DateTime.UtcNow };
            Assert.True(_db.Save(doc).Ok);
            return doc;
        }

        [Fact]
        public void SavedDocumentsComeBackThroughALinqFilterUnderTheirGeneratedGuid()
        {
            var doc = new CDocument { OwnerGuid = "o1", Subject = "first" };
            var result = _db.Save(doc);
            Saved("o2");
            Assert.True(result.Ok && result.WasNew);
            Assert.True(System.Guid.TryParse(doc.Guid, out _));

            doc.Subject = "second";
            Assert.False(_db.Save(doc).WasNew);

            var found = _db.Queryable<CDocument>().Where(d => d.OwnerGuid == "o1").ToList();
            Assert.Single(found);
            Assert.Equal(doc.Guid, found[0].Guid);
            Assert.Equal("second", found[0].Subject);
        }

        [Fact]
        public void UpdateChangesOneFieldOfTheGivenGuidOnly()
        {
            var a = Saved("o1", "a");
            var b = Saved("o2", "b");

            var result = _db.Update<CDocument>(a.Guid, "Subject", "changed");

            Assert.True(result.Ok);
            Assert.Equal(1, result.AffectedDocuments);
            Assert.Equal("changed", _db.Queryable<CDocument>().First(d => d.Guid == a.Guid).Subject);
            Assert.Equal("b", _db.Queryable<CDocument>().First(d => d.Guid == b.Guid).Subject);
        }

        [Fact]
        public void DeleteByGuidAndByPropertyRemovesOnlyTheMatchingDocuments()
        {
            var a = Saved("o1");
            Saved("o2");
            Saved("o2");
            var kept = Saved("o3");

            Assert.Equal(1, _db.Delete<CDocument>(a.Guid).AffectedDocuments);
            Assert.Equal(2, _db.Delete<CDocument>("OwnerGuid", (object)"o2").AffectedDocuments);
            Assert.Equal(0, _db.Delete<CDocument>(System.Guid.NewGuid().ToString()).AffectedDocuments);

            Assert.Equal(new[] { kept.Guid }, _db.Queryable<CDocument>().Select(d => d.Guid).ToArray());
        }

        [Fact]
        public async Task FilesAreReadBackAsStoredAndAreGoneOnceRemoved()
        {
            var content = new byte[300000];
            new Random(7).NextBytes(content);
            string id = await _db.AddFile(new MemoryStream(content), "voice.wav");

            var file = _db.GetFile(id);
            Assert.Equal("voice.wav", file.Name);
            Assert.Equal(content.Length, file.Size);
            Assert.Equal(content, ((MemoryStream)file.Stream).ToArray());

            string path = Path.Combine(Path.GetTempPath(), "tws-db-test-" + System.Guid.NewGuid() + ".txt");
            File.WriteAllText(path, "hello");
            try
            {
                var uploaded = _db.GetFile(await _db.UploadFile(path));
                Assert.Equal(Path.GetFileName(path), uploaded.Name);
                Assert.Equal("hello", new StreamReader(uploaded.Stream).ReadToEnd());
            }
            finally
            {
                File.Delete(path);
            }

            Assert.True(_db.RemoveFile(id).Ok);
            Assert.Null(_db.GetFile(id));
        }

        [Fact]
        public void PersonDocumentsFollowTheAclsNewestFirstPageByPage()
        {
            var now = DateTime.UtcNow;
            Func<string, string, int, CDocument> save = (toGuid, acl, minutesAgo) =>
            {
                var doc = new CDocument { ToGuid = toGuid, Acls = new System.Collections.Generic.List<string> { acl }, CreateOn = now.AddMinutes(-minutesAgo) };
                _db.Save(doc);
                return doc;
            };
            var older = save("p", "user1", 2);
            var newer = save("p", "user1", 1);
            save("p", "other", 0);
            save("q", "user1", 0);

            var page1 = _db.QueriesDocuments.GetPersonDocumentsWithAcls("p", new[] { "u|user1" }, 1, 10, null);
            var page2 = _db.QueriesDocuments.GetPersonDocumentsWithAcls("p", new[] { "u|user1" }, 2, 1, null);

            Assert.Equal(new[] { newer.Guid, older.Guid }, page1.Select(d => d.Guid).ToArray());
            Assert.Equal(new[] { older.Guid }, page2.Select(d => d.Guid).ToArray());

            // A single field term, with no '|' around it, filters as well.
            _db.Update<CDocument>(older.Guid, "Subject", "kept");
            var kept = _db.QueriesDocuments.GetPersonDocumentsWithAcls("p", new[] { "u|user1" }, 1, 10, "SubjectEQkept");
            Assert.Equal(new[] { older.Guid }, kept.Select(d => d.Guid).ToArray());
        }

        [Fact]
        public void CollaborationGroupIsReadBackByItsGuid()
        {
            var group = new CContact { GroupCollab = new CGroupCollab { Userguids = new[] { "u1" }, Ownerguids = new[] { "u2" } } };
            Assert.True(_db.Save(group).Ok);

            var read = _db.QueriesContacts.GetGroupCollab(group.Guid);

            Assert.Equal(group.Guid, read.Result?.Guid);
        }

        [Fact]
        public void ConversationIdIsTheOneOfExactlyTheGivenPersons()
        {
            string a = System.Guid.NewGuid().ToString(), b = System.Guid.NewGuid().ToString(), c = System.Guid.NewGuid().ToString();
            string ab = _db.GetCurrentConversationIdByPersonGuids(new[] { a, b });
            string ac = _db.GetCurrentConversationIdByPersonGuids(new[] { a, c });

            Assert.NotEqual(ab, ac);
            Assert.Equal(ab, _db.GetCurrentConversationIdByPersonGuids(new[] { b, a }));
        }

        [Fact]
        public void CloudCompanyWithoutEmailIsReadBack()
        {
            var company = new DorsaLix.Cloud.CCloudCompany { Name = "no email" };
            Assert.True(_db.Save(company).Ok);

            Assert.Equal("no email", _db.Queryable<DorsaLix.Cloud.CCloudCompany>().First(c => c.Guid == company.Guid).Name);
        }
    }
}
