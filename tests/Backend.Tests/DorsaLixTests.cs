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
    }
}
