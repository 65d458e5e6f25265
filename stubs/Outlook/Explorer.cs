// Stand-in for Outlook, the host program: an explorer window with a folder list and the navigation
// pane that add-ins dock their forms into, and the program that registers and loads the add-in.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Outlook
{
    // What Outlook calls on an add-in it loads (Office's IDTExtensibility2, made small).
    public interface IAddin
    {
        void OnConnection(Explorer explorer);
        void OnDisconnection();
    }

    public class Explorer : Form
    {
        static readonly OlItemType[] folderItemTypes = { OlItemType.olMailItem, OlItemType.olAppointmentItem,
            OlItemType.olContactItem, OlItemType.olTaskItem, OlItemType.olJournalItem, OlItemType.olNoteItem };

        public readonly Application Application = new Application();
        public readonly Panel NavigationPane = new Panel { Dock = DockStyle.Left, Width = 250 };
        public readonly ListBox Folders = new ListBox { Dock = DockStyle.Fill };
        readonly List<IAddin> addins = new List<IAddin>();

        public event EventHandler FolderSwitch;

        /// <summary>
        /// Outlook's Explorer has no such property: an add-in reads the type from
        /// CurrentFolder.DefaultItemType. Here it is the row picked in the six-folder list, mapped
        /// by position.
        /// </summary>
        public OlItemType CurrentFolderItemType => folderItemTypes[Folders.SelectedIndex];

        public Explorer()
        {
            ClientSize = new Size(700, 500);
            Folders.Items.AddRange(new object[] { "Inbox", "Calendar", "Contacts", "Tasks", "Journal", "Notes" });
            Folders.SelectedIndexChanged += (sender, e) =>
            {
                Text = Folders.SelectedItem + " - Outlook";
                FolderSwitch?.Invoke(this, EventArgs.Empty);
            };
            Folders.SelectedIndex = 0;
            NavigationPane.Controls.Add(Folders);
            Controls.Add(NavigationPane);
            FormClosed += (sender, e) => addins.ForEach(addin => addin.OnDisconnection());
        }

        public void Connect(IAddin addin)
        {
            addins.Add(addin);
            addin.OnConnection(this);
        }
    }

    public static class Program
    {
        const string AddinsKey = @"Software\Microsoft\Office\Outlook\Addins\";

        // Outlook.exe register|unregister <add-in.dll>: what regasm does for an add-in.
        // Outlook.exe <add-in.dll>: starts Outlook with the add-ins of that assembly that are registered to load.
        [STAThread]
        public static void Main(string[] args)
        {
            Assembly assembly = Assembly.LoadFrom(args[args.Length - 1]);
            if (args[0] == "register")
                CallRegistrationFunctions(assembly, typeof(ComRegisterFunctionAttribute));
            else if (args[0] == "unregister")
                CallRegistrationFunctions(assembly, typeof(ComUnregisterFunctionAttribute));
            else
                System.Windows.Forms.Application.Run(Start(assembly));
        }

        static void CallRegistrationFunctions(Assembly assembly, Type attribute)
        {
            foreach (Type type in assembly.GetExportedTypes())
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
                    if (method.IsDefined(attribute, false))
                        method.Invoke(null, new object[] { type });
        }

        public static Explorer Start(Assembly assembly)
        {
            var explorer = new Explorer();
            foreach (Type type in assembly.GetExportedTypes())
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(AddinsKey + Marshal.GenerateProgIdForType(type)))
                    if (key != null && Equals(key.GetValue("LoadBehavior"), 3))
                        explorer.Connect((IAddin)Activator.CreateInstance(type));
            explorer.Show();
            return explorer;
        }
    }
}
