using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace ChristmasDayOutlookAddin.Tests
{
    public class CountdownTests
    {
        static void AssertCountdown(RunningOutlook outlook, string left)
        {
            Assert.Equal(left, outlook.Get<Label>("labelDaysTimeValues").Text);
            Assert.True(outlook.Get<Label>("labelDaysTimeValues").Visible);
            Assert.True(outlook.Get<Label>("labelLeft").Visible);
            Assert.False(outlook.Get<Label>("labelGreetings").Visible);
            Assert.Equal(255, ((Bitmap)outlook.Get<Panel>("panelTree").BackgroundImage).GetPixel(0, 0).A); // image 0
            Assert.True(outlook.Get<Timer>("timerDays").Enabled);
            Assert.Equal(1000, outlook.Get<Timer>("timerDays").Interval);
            Assert.False(outlook.Get<Timer>("timerPhrases").Enabled);
        }

        [Fact]
        public void HostedFormCountsDownBeforeChristmas()
        {
            using (var outlook = new RunningOutlook("2026-12-10 12:00:00"))
            {
                AssertCountdown(outlook, "14 days, 12 hours, 1 minute");
                Assert.Equal("left until Christmas", outlook.Get<Label>("labelLeft").Text);
            }
        }

        [Theory]
        [InlineData("2026-12-23 23:00:00", "1 day, 1 hour, 1 minute")]
        [InlineData("2026-12-20 00:00:00", "5 days, 0 hours, 1 minute")]
        [InlineData("2026-12-24 23:50:00", "11 minutes")]
        [InlineData("2026-12-24 23:59:30", "31 seconds")]
        [InlineData("2027-01-05 12:00:00", "353 days, 12 hours, 1 minute")]
        [InlineData("2027-01-06 00:00:00", "353 days, 0 hours, 1 minute")]
        public void CountdownRules(string now, string left)
        {
            using (var outlook = new RunningOutlook(now))
                AssertCountdown(outlook, left);
        }

        [Theory]
        [InlineData("2026-12-25 00:00:00")]
        [InlineData("2026-12-31 18:00:00")]
        [InlineData("2027-01-03 09:00:00")]
        [InlineData("2027-01-05 00:00:00")]
        public void GreetsFromChristmasToTheFifthOfJanuary(string now)
        {
            using (var outlook = new RunningOutlook(now))
            {
                Assert.Equal("Merry Christmas and Happy New Year!", outlook.Get<Label>("labelGreetings").Text);
                Assert.True(outlook.Get<Label>("labelGreetings").Visible);
                Assert.False(outlook.Get<Label>("labelDaysTimeValues").Visible);
                Assert.False(outlook.Get<Label>("labelLeft").Visible);
                Assert.Equal(0, ((Bitmap)outlook.Get<Panel>("panelTree").BackgroundImage).GetPixel(0, 0).A); // image 1
                Assert.True(outlook.Get<Timer>("timerPhrases").Enabled);
                Assert.Equal(60000, outlook.Get<Timer>("timerPhrases").Interval);
                Assert.False(outlook.Get<Timer>("timerDays").Enabled);
            }
        }

        [Fact]
        public void EachPhraseTickShowsTheNextGreetingAndWraps()
        {
            string[] greetings = {
                "Joyeux Noël et bonne année!",
                "Frohes Fest und guten Rutsch!",
                "Boas Festas e Feliz Ano Novo!",
                "Holiday Greetings! Celebrate each day!",
                "¡Feliz Navidad y próspero año nuevo!",
                "Buon Natale e felice anno nuovo!",
                "Prettige kerstdagen en een Gelukkig Nieuwjaar!",
                "Merry Christmas and Happy New Year!"
            };
            using (var outlook = new RunningOutlook("2026-12-26 10:00:00"))
                foreach (string greeting in greetings)
                {
                    RunningOutlook.Raise(outlook.Get<Timer>("timerPhrases"), "OnTick");
                    Assert.Equal(greeting, outlook.Get<Label>("labelGreetings").Text);
                }
        }
    }
}
