using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ChristmasDayOutlookAddin.Tests
{
    // The stand-in Outlook started as a user starts it, with the add-in registered, at the time given to libfaketime.
    sealed class RunningOutlook : IDisposable
    {
        public static readonly string AddinPath = typeof(AddinModule).Assembly.Location;
        public readonly Outlook.Explorer Explorer;

        public RunningOutlook(string clock = "+0")
        {
            // Dispose puts back "+0", libfaketime's zero offset, so the clock is not left shifted
            // for later tests.
            Environment.SetEnvironmentVariable("FAKETIME", clock);
            // Registering first gives LoadBehavior 3, without which Start connects no add-in.
            Outlook.Program.Main(new[] { "register", AddinPath });
            Explorer = Outlook.Program.Start(typeof(AddinModule).Assembly);
        }

        /// <summary>
        /// Single throws unless exactly one OutlookForm is docked in the navigation pane.
        /// </summary>
        public OutlookForm Form => Explorer.NavigationPane.Controls.OfType<OutlookForm>().Single();

        public T Get<T>(string field)
        {
            // Reads a private instance field of the docked form by name, so renaming a field
            // breaks the tests that look it up.
            return (T)typeof(OutlookForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        // Raises an event the way Windows Forms does: OnClick on a control, OnTick on a timer.
        public static void Raise(object target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { EventArgs.Empty });
        }

        public void Dispose()
        {
            // ToArray copies the list, since closing a form removes it from OpenForms during the
            // loop. Closing the explorer also disconnects the add-in.
            foreach (Form window in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToArray())
                window.Close();
            Outlook.Program.Main(new[] { "unregister", AddinPath });
            Environment.SetEnvironmentVariable("FAKETIME", "+0");
        }
    }
}
