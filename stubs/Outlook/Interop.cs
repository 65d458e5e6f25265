// Stand-in for Outlook's version-neutral interop types: the part of the Outlook namespace that the add-in uses.
// The interfaces are COM interfaces, so that the items Outlook hands out are COM objects (see Items.cs).
using System.Runtime.InteropServices;

namespace Outlook
{
    /// <summary>
    /// These enums and interfaces keep only the members the add-in uses; Outlook's own have many
    /// more, and OlItemType, for instance, also has olPostItem = 6.
    /// </summary>
    public enum OlItemType
    {
        olMailItem = 0,
        olAppointmentItem = 1,
        olContactItem = 2,
        olTaskItem = 3,
        olJournalItem = 4,
        olNoteItem = 5,
        olDistributionListItem = 7
    }

    public enum OlMailRecipientType
    {
        olTo = 1
    }

    public enum OlMeetingStatus
    {
        olMeeting = 1
    }

    [ComImport, Guid("EAE005C4-8ED4-4BE0-A314-4E267A758CBA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _Application
    {
        object CreateItem(OlItemType ItemType);
    }

    [ComImport, Guid("CDFFB715-A073-4D95-8D40-5772F8D9A6E2"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _MailItem
    {
        Recipients Recipients { get; }
        string Subject { get; set; }
        void Display(bool Modal);
    }

    [ComImport, Guid("32B83ED1-6717-44E7-941F-DA2E5F68E87F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface Recipients
    {
        Recipient Add(string Name);
    }

    [ComImport, Guid("99F1182A-C619-4FAC-BEAC-1EDF11CA2554"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface Recipient
    {
        int Type { get; set; }
        bool Resolve();
    }

    [ComImport, Guid("59CF0F23-895D-4018-B725-0B12FD2629D3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _AppointmentItem
    {
        OlMeetingStatus MeetingStatus { get; set; }
        string Subject { get; set; }
        void Display(bool Modal);
    }

    [ComImport, Guid("89369CB8-3604-43E0-A122-C6A891DF19A3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _TaskItem
    {
        string Subject { get; set; }
        void Display(bool Modal);
    }

    [ComImport, Guid("76AF40E5-FA1B-4535-ACD5-02760F98FCC5"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _DistListItem
    {
        string Subject { get; set; }
        void Display(bool Modal);
    }
}
