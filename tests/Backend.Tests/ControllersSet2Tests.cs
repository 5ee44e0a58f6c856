using System;
using System.IO;
using System.Linq;
using DorsaLix;
using RaldaNo;
using TWS_Context;
using TWS_ContactsListsController;
using TWS_GroupCollabController;
using TWS_IndexerController;
using TWS_MediaFileController;
using TWS_Interfaces;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The media file, contacts lists, collaboration group and indexer controllers, each over the
    /// real CDatabaseMongo on the MongoDB stand-in, and the contact-reader plug-ins 031 and 032
    /// (their error paths and the flattening of a contact: reading needs the Microsoft cloud). CContext is the
    /// one ServerStart sets up: the program's own factory over the MongoDB stand-in.
    /// </summary>
    public class ControllersSet2Tests
    {
        static ControllersSet2Tests()
        {
            ServerStart.Init();
        }

        static string NewGuid() => Guid.NewGuid().ToString();

        static CContact SavedContact(string firstname, bool isUser = true)
        {
            string guid = NewGuid();
            var contact = new CContact { Guid = guid, PersonGuid = guid, Firstname = firstname, IsUser = isUser, DomainGuid = "dom-1" };
            Assert.True(CContext.Database.Save(contact).Ok);
            return contact;
        }

        static byte[] Wav(int seconds)
        {
            var stream = new MemoryStream();
            using (var writer = new BinaryWriter(stream))
            {
                int data = 16000 * seconds;
                writer.Write("RIFF".ToCharArray()); writer.Write(36 + data); writer.Write("WAVEfmt ".ToCharArray());
                writer.Write(16); writer.Write((short)1); writer.Write((short)1); writer.Write(8000); writer.Write(16000);
                writer.Write((short)2); writer.Write((short)16); writer.Write("data".ToCharArray()); writer.Write(data);
                writer.Write(new byte[data]);
            }
            return stream.ToArray();
        }

        // ---- media files ----

        [Fact]
        public void AnnouncementDataIsWrittenToItsFileAndReadBackByGuid()
        {
            var media = new CMediaFileController();
            byte[] data = Wav(3);
            string owner = NewGuid();
            var saved = media.SaveAnnouncement("dom-1", owner, new CMediaFile { Name = "greeting" }, data);

            Assert.True(saved.Ok, saved.ErrorMessage);
            var read = media.GetMediaInfo(saved.Result.Guid);
            Assert.True(read.Ok);
            Assert.Equal(owner, read.Result.OwnerGuid);
            Assert.Equal(EMediaTWSType.ANNOUNCEMENT, read.Result.MediaType);
            Assert.Equal(3, read.Result.Duration);
            Assert.Equal(data, File.ReadAllBytes(read.Result.Path));

            Assert.Equal(saved.Result.Guid, media.GetTelvirexMediaByName("greeting", owner).Result.Guid);
            Assert.Null(media.GetTelvirexMediaByName("greeting", "someone-else").Result);
            Assert.False(media.GetMediaInfo("no-such-media").Ok);
        }

        [Fact]
        public void DefaultAnnouncementIsTheCultureOneTheUsersOwnFirstAndTheGenericOneOnlyWithReplace()
        {
            var media = new CMediaFileController();
            media.DeleteDefaultTELVIREXAnnouncement();
            string name = CMediaFileController.DEFAULT_TELVIREX_ANNOUNCEMENT;
            var generic = media.SaveAnnouncement("", "", new CMediaFile { Name = name, Path = "generic.wav" }, null).Result;
            var german = media.SaveAnnouncement("", "", new CMediaFile { Name = name, Path = "de.wav", State = "de" }, null).Result;
            var own = media.SaveAnnouncement("", "user-default-1", new CMediaFile { Name = name, Path = "own-de.wav", State = "de" }, null).Result;

            Assert.Equal(2, media.CountDefaultTELVIREXAnnouncements());
            Assert.Equal(german.Guid, media.GetDefaultTELVIREXAnnouncement("", "de", false).Result.Guid);
            Assert.Equal(own.Guid, media.GetDefaultTELVIREXAnnouncement("user-default-1", "DE", false).Result.Guid);
            Assert.Null(media.GetDefaultTELVIREXAnnouncement("", "it", false).Result);
            Assert.Equal(generic.Guid, media.GetDefaultTELVIREXAnnouncement("", "it", true).Result.Guid);

            Assert.True(media.DeleteDefaultTELVIREXAnnouncement().Ok);
            Assert.Equal(0, media.CountDefaultTELVIREXAnnouncements());
            Assert.Equal(own.Guid, media.GetDefaultTELVIREXAnnouncement("user-default-1", "de", true).Result.Guid);
        }

        [Fact]
        public void MuLawRecordingIsConvertedToPcmWav()
        {
            string ul = Path.Combine(Path.GetTempPath(), NewGuid() + ".ul");
            File.WriteAllBytes(ul, Enumerable.Repeat((byte)0xFF, 8000).Concat(Enumerable.Repeat((byte)0x00, 8000)).ToArray());

            string wav = new CMediaFileController().ConvertFile(ul, EMediaFileType.MFT_WAV, out int duration);

            Assert.Equal(Path.ChangeExtension(ul, ".wav"), wav);
            Assert.Equal(2, duration);
            byte[] bytes = File.ReadAllBytes(wav);
            Assert.Equal(44 + 32000, bytes.Length);
            Assert.Equal(0, BitConverter.ToInt16(bytes, 44));               // µ-law 0xFF is silence
            Assert.Equal(-32124, BitConverter.ToInt16(bytes, 44 + 16000));  // µ-law 0x00 is the lowest value
            Assert.Null(new CMediaFileController().ConvertFile(ul, EMediaFileType.MP3));
            File.Delete(ul);
            File.Delete(wav);
        }

        // ---- collaboration groups ----

        [Fact]
        public void GroupIsFoundAmongTheGroupsOfEachMemberUntilTheyLeave()
        {
            var groups = new CGroupCollabController();
            string owner = NewGuid(), member = NewGuid();

            var created = groups.Create("dom-1", "Team", new[] { owner }, new[] { member });
            Assert.True(created.Ok, created.ErrorMessage);
            Assert.Equal(EContactType.GROUP, created.Result.Type);
            Assert.Contains(groups.GetAllGroupCollab(owner).Result, g => g.Guid == created.Result.Guid);
            Assert.Contains(groups.GetAllGroupCollab(member).Result, g => g.Guid == created.Result.Guid);

            var left = groups.RemoveParticipants(created.Result.Guid, new[] { owner });
            Assert.Equal(new[] { member }, left.Result.GroupCollab.Userguids);
            Assert.Empty(left.Result.GroupCollab.Ownerguids);
            Assert.DoesNotContain(groups.GetAllGroupCollab(owner).Result, g => g.Guid == created.Result.Guid);

            Assert.Equal("Renamed", groups.UpdateName(created.Result.Guid, "Renamed").Result.Firstname);
            Assert.True(groups.Delete(created.Result.Guid).Ok);
            Assert.False(groups.GetGroupCollab(created.Result.Guid).Ok);
            Assert.False(groups.AddParticipants(created.Result.Guid, new[] { owner }).Ok);
        }

        [Fact]
        public void DuoOfTwoUsersIsFoundInEitherOrderOnly()
        {
            var groups = new CGroupCollabController();
            string a = NewGuid(), b = NewGuid(), c = NewGuid();

            var duo = groups.CreateDuo("dom-1", a, b);
            Assert.Equal(EContactType.DUO, duo.Result.Type);
            Assert.Equal(duo.Result.Guid, groups.GetDuo("dom-1", b, a).Result.Guid);
            Assert.Null(groups.GetDuo("dom-1", a, c).Result);
            Assert.Null(groups.GetDuo("dom-2", a, b).Result);
        }

        [Fact]
        public void DeletedUsersLeaveTheirGroupsAndDuos()
        {
            var groups = new CGroupCollabController();
            string gone = NewGuid(), stays = NewGuid(), other = NewGuid();
            var group = groups.Create("dom-1", "Team", new[] { gone }, new[] { stays });
            var duo = groups.CreateDuo("dom-1", gone, other);

            CResult deleted = groups.DeleteUsersFromAllGroups(new[] { gone });
            Assert.True(deleted.Ok, deleted.ErrorMessage);

            Assert.Equal(new[] { stays }, groups.GetGroupCollab(group.Result.Guid).Result.GroupCollab.Userguids);
            Assert.Empty(groups.GetGroupCollab(group.Result.Guid).Result.GroupCollab.Ownerguids);
            Assert.Equal(new[] { other }, groups.GetGroupCollab(duo.Result.Guid).Result.GroupCollab.Ownerguids);
        }

        // ---- contacts lists ----

        [Fact]
        public void PersonAddedToAListIsInItAndListsKeepTheirOrder()
        {
            var lists = new CContactsListsController();
            CContact user = SavedContact("Owner");
            CContact person = SavedContact("Friend", false);

            CContactsList first = lists.Save(user, new CContactsList { Name = "Work" });
            CContactsList second = lists.Save(user, new CContactsList { Name = "Family" });
            Assert.Equal(user.Guid, first.OwnerGuid);
            Assert.Equal(new[] { 0, 1 }, new[] { first.Position, second.Position });

            CContact added = lists.AddPerson(user, second.Guid, person.PersonGuid);
            Assert.Equal(new[] { second.Guid }, added.PersonalInfos.ContactsListsGuids);
            Assert.True(lists.IsPersonInContactsLists(person.PersonGuid, new[] { first.Guid, second.Guid }));
            Assert.False(lists.IsPersonInContactsLists(person.PersonGuid, new[] { first.Guid }));
            Assert.Equal(new[] { "Work", "Family" }, lists.GetByUser(user.Guid).Select(l => l.Name));
        }

        [Fact]
        public void AnotherUsersListIsNeitherSavedNorFilled()
        {
            var lists = new CContactsListsController();
            CContact owner = SavedContact("Owner");
            CContact intruder = SavedContact("Intruder");
            CContact person = SavedContact("Someone", false);
            CContactsList list = lists.Save(owner, new CContactsList { Name = "Mine" });

            Assert.Null(lists.Save(intruder, new CContactsList { Guid = list.Guid, Name = "Taken" }));
            Assert.Null(lists.AddPerson(intruder, list.Guid, person.PersonGuid));
            Assert.Null(lists.AddPerson(owner, list.Guid, "no-such-person"));
            Assert.Equal("Mine", lists.GetByUser(owner.Guid).Single().Name);
            Assert.False(lists.IsPersonInContactsLists(person.PersonGuid, new[] { list.Guid }));
        }

        [Fact]
        public void ListsOfTheUsersGroupsComeWithTheirGroupWhenAsked()
        {
            var lists = new CContactsListsController();
            CContact owner = SavedContact("Owner");
            CContact member = SavedContact("Member");
            CContactsList list = lists.Save(owner, new CContactsList { Name = "Project" });
            var group = new CGroupCollabController().Create("dom-1", "Project", new[] { owner.Guid }, new[] { member.Guid }, false, list.Guid);
            Assert.True(group.Ok, group.ErrorMessage);

            Assert.Empty(lists.GetByUser(member.Guid));
            CContactsList shared = lists.GetByUser(member.Guid, true).Single();
            Assert.Equal(list.Guid, shared.Guid);
            Assert.True(shared.IsGroup);
            Assert.Equal(group.Result.Guid, shared.GroupCollab.Guid);
        }

        // ---- indexer ----

        [Fact]
        public void SearchFindsIndexedMessagesOfTheGroupAndTypeByWordStart()
        {
            IIndexerController<CDocument> indexer = new CIndexerController().GetIndexerOf<CDocument>();
            indexer.DeleteIndex();
            string group = NewGuid(), otherGroup = NewGuid();
            CDocument Message(string groupGuid, EActionType type, string text)
            {
                var doc = new CDocument { ToGuid = groupGuid, ActionType = type, Text = text, CreateOn = DateTime.UtcNow, Acls = new System.Collections.Generic.List<string> { groupGuid } };
                Assert.True(CContext.Database.Save(doc).Ok);
                indexer.Index(doc);
                return doc;
            }
            CDocument hit = Message(group, EActionType.CHAT, "Lunch at the Bouchot tomorrow");
            Message(group, EActionType.CHAT, "nothing here");
            Message(group, EActionType.NOTE, "bouchot note");
            Message(otherGroup, EActionType.CHAT, "bouchot elsewhere");

            CSearchIndexResult<CDocument> result = indexer.Search("bouch lunch", group, (int)EActionType.CHAT);

            Assert.False(result.Error, result.ErrorMessage);
            Assert.Equal(1, result.Count);
            Assert.Equal(hit.Guid, result.Result.Single().Guid);
            Assert.Equal("Lunch at the Bouchot tomorrow", result.Result[0].Text);
            Assert.Equal(3, indexer.Search("bouchot").Count);
        }

        [Fact]
        public void IndexAllReportsProgressToTheEndAndDeletedIndexFindsNothing()
        {
            var controller = new CIndexerController();
            IIndexerController<CDocument> indexer = controller.GetIndexerOf<CDocument>();
            Assert.Same(indexer, controller.GetIndexerOf<CDocument>());
            indexer.DeleteIndex();
            Assert.False(indexer.ExistsIndex());
            Assert.True(indexer.Search("anything").NoResult);

            string marker = "marker" + Guid.NewGuid().ToString("N");
            Assert.True(CContext.Database.Save(new CDocument { Text = marker, ToGuid = "g", CreateOn = DateTime.UtcNow }).Ok);
            int last = 0;
            bool completed = false;
            indexer.IndexationProgress += (s, e) => { Assert.True(e.Percentage > last); last = e.Percentage; };
            indexer.IndexationCompleted += (s, e) => completed = true;
            indexer.IndexAll();

            Assert.Equal(100, last);
            Assert.True(completed);
            Assert.True(indexer.ExistsIndex());
            Assert.Equal(1, indexer.Search(marker).Count);
            indexer.DeleteIndex();
            Assert.False(indexer.ExistsIndex());
        }

        // ---- contact-reader plug-ins ----

        [Fact]
        public void DynamicsReaderGivesNullWhenTheDirectoryAddressIsNotAUri()
        {
            var reader = new ZalraTia.CContactsReader_Dynamics2022();
            reader.SetDirectory(new CDirectory { Name = "crm", Table = "not an address" });

            Assert.Null(reader.ConnectPublic());
            Assert.Null(reader.ConnectPrivate("user-1", "user", "user@example.org"));
        }

        [Fact]
        public void ExchangeReaderGivesNullWhenTheDirectoryHasNoApplicationId()
        {
            var reader = new ElveRa.CContactsReaderExchange2022();
            reader.SetDirectory(new CDirectory { Name = "exchange", Domain = "tenant", Table = "" });

            Assert.Null(reader.ConnectPublic());
        }

        [Fact]
        public void ContactIsFlattenedToDottedKeysWithNumberedArrayItems()
        {
            var flat = ElveRa.JsonHelper.DeserializeAndFlatten("{\"displayName\":\"Ann\",\"emailAddresses\":[{\"address\":\"a@x.org\"},{\"address\":\"b@x.org\"}],\"homeAddress\":{\"city\":\"Lyon\"}}");

            Assert.Equal("Ann", flat["displayName"]);
            Assert.Equal("a@x.org", flat["emailAddresses1.address"]);
            Assert.Equal("b@x.org", flat["emailAddresses2.address"]);
            Assert.Equal("Lyon", flat["homeAddress.city"]);
            Assert.Throws<ArgumentException>(() => ElveRa.JsonHelper.DeserializeAndFlatten("{\"p1\":1,\"p\":[2]}"));
        }
    }
}
