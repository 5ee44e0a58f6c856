using System;
using System.IO;
using System.Runtime.Serialization;
using DorsaLix;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using RaldaNo;
using Xunit;

namespace Backend.Tests
{
    /// <summary>The DorsaLix model rules that controllers and web services rest on.</summary>
    public class DorsaLixTests
    {
        [Fact]
        public void ResultIsOkUntilAnErrorMessageOrOkFalseIsSet()
        {
            Assert.True(new CResult().Ok);
            Assert.False(new CResult { ErrorMessage = "No logged" }.Ok);
            Assert.False(new CResult { Ok = false }.Ok);
            Assert.True(new CResult { InfoMessage = "USER_LOGOUT" }.Ok);
        }

        [Fact]
        public void ThrowIfErrorThrowsTheErrorMessageOnlyOnAFailedResult()
        {
            new CResult<CRule> { Result = new CRule() }.ThrowIfError();
            CResult failed = new CResult<CMediaFile> { ErrorMessage = "UpdateFailed" };
            var ex = Assert.Throws<CTwsException>(() => failed.ThrowIfError());
            Assert.Equal("UpdateFailed", ex.Message);
            Assert.Throws<CTwsException>(() => new CResult { Ok = false }.ThrowIfError());
        }

        [Fact]
        public void ResultKeepsItsStateAcrossTheDataContractSerializer()
        {
            var serializer = new DataContractSerializer(typeof(CResult<CDomain>));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, new CResult<CDomain> { ErrorMessage = "e", WasNew = true, Result = new CDomain { Guid = "d1" } });
            stream.Position = 0;
            var back = (CResult<CDomain>)serializer.ReadObject(stream);
            Assert.False(back.Ok);
            Assert.Equal("e", back.ErrorMessage);
            Assert.True(back.WasNew);
            Assert.Equal("d1", back.Result.Guid);
        }

        [Fact]
        public void SyncCurrentTotalCountsHandledContactsAndResetClearsTheCounts()
        {
            var sync = new CSyncResult { Total = 9, Created = 1, Updated = 2, Ignored = 3, Failed = 4, Deleted = 5 };
            Assert.Equal(10, sync.CurrentTotal());
            sync.Reset();
            Assert.Equal(0, sync.CurrentTotal());
            Assert.Equal(0, sync.Total);
            Assert.Equal(0, sync.Deleted);
        }

        [Fact]
        public void ClonesAreSeparateObjectsWithTheSameValues()
        {
            var infos = new CCollaborationInfos { Username = "u", Password = "p" };
            var copy = (CCollaborationInfos)infos.Clone();
            copy.Password = "changed";
            Assert.Equal("u", copy.Username);
            Assert.Equal("p", infos.Password);

            var list = new CContactsList { Name = "n", Type = ETypeList.Normal };
            var listCopy = (CContactsList)list.Clone();
            listCopy.Name = "m";
            Assert.Equal("n", list.Name);
            Assert.Equal(ETypeList.Normal, listCopy.Type);
        }

        [Fact]
        public void StoredModelsAreKeyedByTheirGuid()
        {
            Assert.Equal("r1", new CRule { Guid = "r1" }.ToBsonDocument()["_id"].AsString);
            Assert.Equal("q1", new CPhoneQueue { Guid = "q1" }.ToBsonDocument()["_id"].AsString);
        }

        [Fact]
        public void ARuleReferenceResolvedToItsContactOrFileStillPointsAtItAndIsStoredWithTheRule()
        {
            // The database maps CContact's id when it opens; open it first, as the programs do.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ContextTests).TypeHandle);
            Assert.NotNull(TWS_Context.CContext.Database);
            var rule = new CRule { Guid = "r1" };
            var contact = new CContact { PersonGuid = "0f8fad5b-d9cb-469f-a165-70867728950e" };
            rule.RuleContact = contact;
            Assert.Same(contact, rule.RuleContact.RuleContact);
            Assert.Equal(new Guid(contact.PersonGuid), rule.RuleContact.ElementGuid);
            rule.RuleMediaFile = new CMediaFile { Guid = "7c9e6679-7425-40de-944b-e07fc1f90ae7", Name = "m" };
            Assert.Equal(new Guid("7c9e6679-7425-40de-944b-e07fc1f90ae7"), rule.RuleMediaFile.ElementGuid);

            var back = BsonSerializer.Deserialize<CRule>(rule.ToBsonDocument());
            Assert.Equal(rule.RuleContact.ElementGuid, back.RuleContact.ElementGuid);
            Assert.Equal("m", back.RuleMediaFile.RuleMediaFile.Name);

            rule.RuleContact = (CContact)null;
            Assert.Null(rule.RuleContact);
        }

        [Fact]
        public void ChildDocumentsChangeIsRaisedForBindings()
        {
            var doc = new CDocument();
            string raised = null;
            doc.PropertyChanged += (s, e) => raised = e.PropertyName;
            doc.RaiseChildDocumentsChange();
            Assert.Equal("ChildDocuments", raised);
        }
    }
}
