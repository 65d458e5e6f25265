// Stand-in for Outlook's Application and the items it creates. Display opens an inspector window
// that shows what was set. The items are handed out as COM objects, as Outlook's are, so that the
// add-in can release them with Marshal.ReleaseComObject.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Outlook
{
    public class Application : _Application
    {
        /// <summary>
        /// Only these four types are created here; Outlook's CreateItem also creates contacts,
        /// notes, journal entries and posts.
        /// </summary>
        public object CreateItem(OlItemType ItemType)
        {
            Type itemInterface = ItemType switch
            {
                OlItemType.olMailItem => typeof(_MailItem),
                OlItemType.olAppointmentItem => typeof(_AppointmentItem),
                OlItemType.olTaskItem => typeof(_TaskItem),
                OlItemType.olDistributionListItem => typeof(_DistListItem),
                _ => throw new NotSupportedException("The stand-in Outlook does not create " + ItemType)
            };
            return ComObject.Wrap(new Item(ItemType), itemInterface);
        }
    }

    class Item : _MailItem, _AppointmentItem, _TaskItem, _DistListItem
    {
        readonly OlItemType type;
        readonly RecipientList recipients = new RecipientList();

        public Item(OlItemType type)
        {
            this.type = type;
        }

        public Recipients Recipients => (Recipients)ComObject.Wrap(recipients, typeof(Recipients));
        public string Subject { get; set; }
        public OlMeetingStatus MeetingStatus { get; set; }

        public void Display(bool Modal)
        {
            var details = new List<string>();
            foreach (MailRecipient recipient in recipients.Added)
                if (recipient.Type == (int)OlMailRecipientType.olTo)
                    details.Add("To: " + recipient.Address + (recipient.Resolved ? " (resolved)" : " (not resolved)"));
            details.Add("Subject: " + Subject);
            if (type == OlItemType.olAppointmentItem)
                details.Add("Meeting request: " + (MeetingStatus == OlMeetingStatus.olMeeting ? "yes" : "no"));
            var inspector = new Form { Name = "Inspector", Text = Subject + " - " + type.ToString().Substring(2), ClientSize = new Size(400, 100) };
            inspector.Controls.Add(new Label { Dock = DockStyle.Fill, Text = string.Join(Environment.NewLine, details) });
            if (Modal)
                inspector.ShowDialog();
            else
                inspector.Show();
        }
    }

    class RecipientList : Recipients
    {
        public readonly List<MailRecipient> Added = new List<MailRecipient>();

        public Recipient Add(string Name)
        {
            var recipient = new MailRecipient { Address = Name };
            Added.Add(recipient);
            return (Recipient)ComObject.Wrap(recipient, typeof(Recipient));
        }
    }

    class MailRecipient : Recipient
    {
        public string Address;
        public bool Resolved;
        public int Type { get; set; }

        public bool Resolve()
        {
            // Here a recipient resolves only if its text contains '@'; Outlook instead looks the
            // name up in its address books.
            Resolved = Address.Contains("@");
            return Resolved;
        }
    }

    // Mono hands a COM call's result back as the plain managed object when its pointer is one of
    // Mono's own COM-callable wrappers. So each object goes out through a copy of its wrapper's
    // interface pointer whose vtable answers QueryInterface itself; every other call goes through
    // the wrapper unchanged, and Mono takes the copy for a foreign COM object.
    static class ComObject
    {
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        delegate int QueryInterface(IntPtr self, ref Guid iid, out IntPtr result);

        static readonly Guid IUnknown = new Guid("00000000-0000-0000-C000-000000000046");
        static readonly List<QueryInterface> keptAlive = new List<QueryInterface>();

        public static object Wrap(object managed, Type comInterface)
        {
            IntPtr wrapper = Marshal.GetComInterfaceForObject(managed, comInterface);
            int slots = 3 + comInterface.GetMethods().Length;
            IntPtr vtable = Marshal.AllocHGlobal(slots * IntPtr.Size);
            for (int slot = 0; slot < slots; slot++)
                Marshal.WriteIntPtr(vtable, slot * IntPtr.Size, Marshal.ReadIntPtr(Marshal.ReadIntPtr(wrapper), slot * IntPtr.Size));
            QueryInterface queryInterface = (IntPtr self, ref Guid iid, out IntPtr result) =>
            {
                result = iid == IUnknown || iid == comInterface.GUID ? self : IntPtr.Zero;
                if (result == IntPtr.Zero)
                    return unchecked((int)0x80004002); // E_NOINTERFACE
                Marshal.AddRef(self);
                return 0;
            };
            keptAlive.Add(queryInterface);
            Marshal.WriteIntPtr(vtable, Marshal.GetFunctionPointerForDelegate(queryInterface));
            IntPtr copy = Marshal.AllocHGlobal(2 * IntPtr.Size);
            Marshal.WriteIntPtr(copy, vtable);
            Marshal.WriteIntPtr(copy, IntPtr.Size, Marshal.ReadIntPtr(wrapper, IntPtr.Size));
            return Marshal.GetObjectForIUnknown(copy);
        }
    }
}
