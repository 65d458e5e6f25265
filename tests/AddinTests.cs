using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace ChristmasDayOutlookAddin.Tests
{
    public class AddinTests
    {
        /// <summary>
        /// The last part is the ProgId that Marshal.GenerateProgIdForType gives AddinModule, which
        /// is its full type name as long as the class sets no other ProgId; the add-in key is built
        /// from that ProgId when the add-in registers.
        /// </summary>
        const string AddinKey = @"Software\Microsoft\Office\Outlook\Addins\ChristmasDayOutlookAddin.AddinModule";
        /// <summary>
        /// The add-in is expected to clear the saved pane size from this key when it loads.
        /// </summary>
        const string FormsKey = @"Software\Microsoft\Office\Outlook\Addins\ADXForm";

        [Fact]
        public void RegisterWritesOutlooksAddinKeyAndUnregisterDeletesIt()
        {
            Outlook.Program.Main(new[] { "register", RunningOutlook.AddinPath });
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(AddinKey))
            {
                Assert.Equal("Outlook Christmas Day Countdown", key.GetValue("FriendlyName"));
                Assert.Equal("Outlook Christmas Day Countdown add-in from Add-in Express", key.GetValue("Description"));
                // LoadBehavior is written as an int, so GetValue returns a boxed 3 that equals the
                // int here. Outlook's Start loads the add-in only when it finds exactly this
                // value.
                Assert.Equal(3, key.GetValue("LoadBehavior"));
            }
            Outlook.Program.Main(new[] { "unregister", RunningOutlook.AddinPath });
            // Unregistering deletes the whole subtree, so OpenSubKey gives null rather than an
            // empty key.
            Assert.Null(Registry.CurrentUser.OpenSubKey(AddinKey));
        }

        [Fact]
        public void LoadingTheAddinDeletesTheSavedPaneSize()
        {
            // The size is seeded before Outlook starts, so its absence afterwards can only come
            // from loading the add-in. The key itself must still exist then, because the key read
            // back below is used without a null check.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FormsKey))
                key.SetValue("ExplorerolMailItemBottomNavigationPane_Size", 130);
            using (new RunningOutlook())
            {
                // CurrentInstance is set in OnConnection, which Start calls before returning. A
                // non-null value therefore shows that the module was loaded from the registration
                // RunningOutlook wrote.
                Assert.NotNull(AddinModule.CurrentInstance);
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(FormsKey))
                    Assert.Null(key.GetValue("ExplorerolMailItemBottomNavigationPane_Size"));
            }
        }

        [Fact]
        public void OneFormIsDockedAtTheBottomOfTheNavigationPaneUntilOutlookCloses()
        {
            using (var outlook = new RunningOutlook())
            {
                OutlookForm form = outlook.Form;
                // Inbox is already selected when the add-in connects, and Connect calls ShowForms
                // once for it, so the form is created, docked in the pane and visible by the time
                // Start returns.
                Assert.Same(outlook.Explorer.NavigationPane, form.Parent);
                Assert.Equal(DockStyle.Bottom, form.Dock);
                Assert.True(form.Visible);
                Assert.Same(outlook.Explorer.Application, form.OutlookAppObj);
                // Calendar is row 1, so OlItemType 1 and flag 1 << 1 = 2. The form stays visible
                // only if its item lists appointment folders as well as mail folders.
                outlook.Explorer.Folders.SelectedItem = "Calendar";
                Assert.True(form.Visible);
                outlook.Explorer.Folders.SelectedItem = "Inbox";
                // Switching back must reuse the form created for Inbox. Form also calls Single, so
                // a second OutlookForm in the pane would fail here.
                Assert.Same(form, outlook.Form);
                // Closing the explorer raises FormClosed, which calls OnDisconnection on each
                // loaded add-in; that disposes the forms and clears CurrentInstance.
                outlook.Explorer.Close();
                Assert.True(form.IsDisposed);
                Assert.Null(AddinModule.CurrentInstance);
            }
        }

        /// <summary>
        /// Each expected title is the item's subject, a dash, and the item type without its ol
        /// prefix; the contact button yields a distribution list item. The expected lines are
        /// joined with \n, which matches the inspector's Environment.NewLine only on a Unix host.
        /// The mail recipient shows as resolved because its address contains an @.
        /// </summary>
        [Theory]
        [InlineData("buttonMail", "Message to Santa - MailItem", "To: letters@north-pole.example (resolved)\nSubject: Message to Santa")]
        [InlineData("buttonCalendar", "Holiday Event: <details> - AppointmentItem", "Subject: Holiday Event: <details>\nMeeting request: yes")]
        [InlineData("buttonTask", "Shopping List: buy <person> a <gift> - TaskItem", "Subject: Shopping List: buy <person> a <gift>")]
        [InlineData("buttonContact", "Christmas Card Mailing List - DistributionListItem", "Subject: Christmas Card Mailing List")]
        public void ButtonDisplaysANewItem(string button, string title, string details)
        {
            using (var outlook = new RunningOutlook())
            {
                RunningOutlook.Raise(outlook.Get<Control>(button), "OnClick");
                // Single fails unless exactly one window named Inspector is open. That relies on
                // each RunningOutlook closing every open form when it is disposed.
                Form inspector = System.Windows.Forms.Application.OpenForms.Cast<Form>().Single(window => window.Name == "Inspector");
                Assert.Equal(title, inspector.Text);
                Assert.Equal(details, inspector.Controls[0].Text);
            }
        }

        [Theory]
        [InlineData("labelDaysTimeValues", "hohoho.wav")]
        [InlineData("labelGreetings", "hohoho.wav")]
        [InlineData("buttonSound", "holly.wav")]
        public void ClickPlaysItsSound(string control, string sound)
        {
            // ALSA writes what is played into a file: the default device in the tests' own ~/.asoundrc (tests.runsettings sets HOME).
            string home = Environment.GetEnvironmentVariable("HOME");
            string played = Path.Combine(home, "played.raw");
            Directory.CreateDirectory(home);
            File.WriteAllText(Path.Combine(home, ".asoundrc"),
                $"pcm.!default {{ type file; slave.pcm \"null\"; file \"{played}\"; format \"raw\" }}");
            // Removing the earlier output keeps an old file from satisfying the wait below before
            // this click has played anything.
            File.Delete(played);
            // The expected size is the WAV file minus its 44-byte canonical header, since the raw
            // ALSA file holds only the sample data. For example, a 10,044-byte file should produce
            // 10,000 bytes.
            long samples = new FileInfo(Path.Combine(Path.GetDirectoryName(RunningOutlook.AddinPath), sound)).Length - 44;
            using (var outlook = new RunningOutlook())
            {
                RunningOutlook.Raise(outlook.Get<Control>(control), "OnClick");
                // Mono's player never closes its ALSA device; its finalizer does, and ALSA writes out the sound then.
                for (int wait = 0; wait < 50 && (!File.Exists(played) || new FileInfo(played).Length < samples); wait++)
                {
                    // The loop polls at most 50 times, 100 ms apart, so for about five seconds,
                    // and stops once the output reaches the expected size. If the file never
                    // appears, FileInfo.Length below throws FileNotFoundException.
                    Thread.Sleep(100);
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                // Comparing for equality, not for at least this size, also fails when the sound is
                // written out more than once.
                Assert.Equal(samples, new FileInfo(played).Length);
            }
        }
    }
}
