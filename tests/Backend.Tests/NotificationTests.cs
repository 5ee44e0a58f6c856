using System.Linq;
using TWS_Notification;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// 010 TWS_Notification: the call-back choices offered to a waiter (the only rule of the
    /// notification plug-in that runs without WPF).
    /// </summary>
    public class NotificationTests
    {
        [Fact]
        public void CallBackChoicesAreTimedInMinutesThenCancel()
        {
            var choices = CCallBackChoice.GetChoices(false);

            Assert.Equal(new[] { 5, 10, 15, 30, 60, 120, 0 }, choices.Select(c => c.Time).ToArray());
            Assert.DoesNotContain(choices, c => c.isAvailable);
            Assert.Equal(TWS_Localizing.Languages.Language.Cancel, choices.Last().ChoiceName);

            // By presence, "available soon" comes first.
            choices = CCallBackChoice.GetChoices(true);
            Assert.Equal(8, choices.Count);
            Assert.True(choices[0].isAvailable);
            Assert.Equal(0, choices[0].Time);
        }
    }
}
