using System.Text;
using RaldaNo;
using Xunit;

namespace Backend.Tests
{
    /// <summary>The RaldaNo rules that events on the wire and version checks rest on.</summary>
    public class RaldaNoTests
    {
        [Fact]
        public void DelimiterTagsAreFoundWhateverTheirCaseAndKeepTheValueCase()
        {
            var msg = "<cgenericevent><tokenguid>AbC-1</tokenguid><ObjectGuid>o-9</ObjectGuid><EVENTTYPE>Ring</EVENTTYPE><userguid>U</userguid></cgenericevent>";
            Assert.Equal("AbC-1", CDelimiter.GetTokenGuid(Encoding.UTF8.GetBytes(msg)));
            Assert.Equal("o-9", CDelimiter.GetObjectGuid(msg));
            Assert.Equal("Ring", CDelimiter.GetEventType(Encoding.UTF8.GetBytes(msg)));
            Assert.Equal("U", CDelimiter.GetUserGuid(msg));
            Assert.Equal(string.Empty, CDelimiter.GetMobileGuid(msg));
            Assert.Equal(string.Empty, CDelimiter.GetTokenGuid(42));
        }

        [Fact]
        public void WaitForGenericEventMustOpenAndCloseTheText()
        {
            Assert.True(CDelimiter.IsStringWaitForGenericEvent("<tws_waitforgenericevent>x</TWS_WaitForGenericEvent>"));
            Assert.False(CDelimiter.IsStringWaitForGenericEvent(" <TWS_WaitForGenericEvent>x</TWS_WaitForGenericEvent>"));
            Assert.False(CDelimiter.IsStringWaitForGenericEvent("<TWS_WaitForGenericEvent>x</TWS_WaitForGenericEvent>tail"));
        }

        [Fact]
        public void VersionsCompareOnTheirLeadingDigits()
        {
            Assert.Equal(ESystemVersion.TWSv5, ESystemVersionComparer.GetTWSSystemVersion("51"));
            Assert.Equal(ESystemVersion.TWSv4, ESystemVersionComparer.GetTWSSystemVersion("99"));
            Assert.True(ESystemVersionComparer.IsMinorVersionEqual(ESystemVersion.TWSv41, " 4.1.2 "));
            Assert.False(ESystemVersionComparer.IsMinorVersionEqual(ESystemVersion.TWSv42, "4.1"));
            Assert.True(ESystemVersionComparer.IsMajorVersionEqual(ESystemVersion.TWSv43, "4.1"));
            Assert.False(ESystemVersionComparer.IsMajorVersionEqual(ESystemVersion.TWSv5, "4.3"));
            Assert.False(ESystemVersionComparer.IsMajorVersionEqual(ESystemVersion.TWSv4, "  "));
        }

        [Fact]
        public void ErrorNamesParseWithoutCaseAndUnknownOnesAreServerExceptions()
        {
            Assert.Equal(EError.voiceMediaException, EErrorParser.Parse("VOICEMEDIAEXCEPTION"));
            Assert.Equal(EError.voiceMediaException, EErrorParser.Parse("-2000"));
            Assert.Equal(EError.serverException, EErrorParser.Parse("no such error"));
            Assert.Equal(EError.serverException, EErrorParser.Parse(null));
        }

        [Fact]
        public void ARecursiveCopyGetsItsOwnArrayWithTheSameItems()
        {
            var token = new DorsaLix.CToken { Guid = "t-1", Devices = new[] { "201", "202" } };

            var copy = CTools.CopyRecursive<DorsaLix.CToken, DorsaLix.CToken>(token);

            Assert.NotSame(token.Devices, copy.Devices);
            Assert.Equal(new[] { "201", "202" }, copy.Devices);
        }
    }
}
