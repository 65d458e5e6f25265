/*
 * Checks the add-in's countdown form at fixed clocks. Each test passes a time to RunningOutlook,
 * which hands it to libfaketime through FAKETIME before starting Outlook, then reads the form's
 * private labels, panel and timers by reflection. Before Christmas the form shows the time left,
 * with its days timer running. From Christmas Day until at least midnight at the start of 5
 * January it shows a greeting, with the phrase timer running instead. By noon that day it is
 * counting toward the next Christmas.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace ChristmasDayOutlookAddin.Tests
{
    public class CountdownTests
    {
        // The countdown, or else the greeting: which labels show, which tree image and which timer runs.
        static void AssertShows(RunningOutlook outlook, bool countdown)
        {
            Assert.Equal(countdown, outlook.Get<Label>("labelDaysTimeValues").Visible);
            Assert.Equal(countdown, outlook.Get<Label>("labelLeft").Visible);
            Assert.Equal(!countdown, outlook.Get<Label>("labelGreetings").Visible);
            // The two tree images are told apart by the alpha of their top-left pixel, which is
            // opaque in one and fully transparent in the other.
            Assert.Equal(countdown ? 255 : 0, ((Bitmap)outlook.Get<Panel>("panelTree").BackgroundImage).GetPixel(0, 0).A); // image 0 : 1
            Assert.Equal(countdown, outlook.Get<Timer>("timerDays").Enabled);
            Assert.Equal(!countdown, outlook.Get<Timer>("timerPhrases").Enabled);
            // The intervals are checked in both modes: the days timer ticks every 1000 ms, one
            // second, and the phrase timer every 60000 ms, one minute. Only Enabled decides which
            // one runs.
            Assert.Equal(1000, outlook.Get<Timer>("timerDays").Interval);
            Assert.Equal(60000, outlook.Get<Timer>("timerPhrases").Interval);
        }

        [Fact]
        public void HostedFormCountsDownBeforeChristmas()
        {
            using (var outlook = new RunningOutlook("2026-12-10 12:00:00"))
            {
                AssertShows(outlook, countdown: true);
                // Christmas 2026 is exactly 14 days and 12 hours after noon on 10 December, yet
                // the label shows one minute more than that.
                Assert.Equal("14 days, 12 hours, 1 minute", outlook.Get<Label>("labelDaysTimeValues").Text);
                Assert.Equal("left until Christmas", outlook.Get<Label>("labelLeft").Text);
            }
        }

        /// <summary>
        /// Units are singular at one and plural otherwise, and zero hours is still shown. Under an
        /// hour only minutes show, and under a minute only seconds, each one more than the exact
        /// remainder: 23:50 on Christmas Eve leaves 10 minutes and shows 11. After the holidays the
        /// target is the next Christmas: from noon on 5 January 2027 to 25 December 2027 is 353
        /// days and 12 hours.
        /// </summary>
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
            {
                AssertShows(outlook, countdown: true);
                Assert.Equal(left, outlook.Get<Label>("labelDaysTimeValues").Text);
            }
        }

        /// <summary>
        /// Noon on 5 January already counts down, so the greeting covers 25 December at 00:00
        /// through at least 5 January at 00:00 and ends before that noon.
        /// </summary>
        [Theory]
        [InlineData("2026-12-25 00:00:00")]
        [InlineData("2026-12-31 18:00:00")]
        [InlineData("2027-01-03 09:00:00")]
        [InlineData("2027-01-05 00:00:00")]
        public void GreetsFromChristmasToTheFifthOfJanuary(string now)
        {
            using (var outlook = new RunningOutlook(now))
            {
                AssertShows(outlook, countdown: false);
                Assert.Equal("Merry Christmas and Happy New Year!", outlook.Get<Label>("labelGreetings").Text);
            }
        }

        [Fact]
        public void EachPhraseTickShowsTheNextGreetingAndWraps()
        {
            // On 26 December the label starts on the last phrase in this list. Eight ticks
            // therefore pass through every phrase, and the eighth brings back the one the form
            // started with, which shows the list wrapping.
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
                    // Raise calls the timer's protected OnTick directly, so each step happens at
                    // once instead of after a minute.
                    RunningOutlook.Raise(outlook.Get<Timer>("timerPhrases"), "OnTick");
                    Assert.Equal(greeting, outlook.Get<Label>("labelGreetings").Text);
                }
        }
    }
}
