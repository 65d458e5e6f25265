// Stand-in for the Add-in Express runtime, AddinExpress.OL: the forms manager that shows the
// add-in's forms in Outlook's explorer window.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AddinExpress.MSO;

namespace AddinExpress.OL
{
    /// <summary>
    /// Each enum here keeps only the member the add-in sets; the Add-in Express enums offer more
    /// caching strategies, explorer layouts and splitter behaviours.
    /// </summary>
    public enum ADXOlCachingStrategy
    {
        OneInstanceForAllFolders
    }

    public enum ADXOlExplorerLayout
    {
        BottomNavigationPane
    }

    public enum ADXOlSplitterBehavior
    {
        None
    }

    // One flag for each Outlook.OlItemType: 1 << (int)type.
    [Flags]
    public enum ADXOlExplorerItemTypes
    {
        olMailItem = 1,
        olAppointmentItem = 2,
        olContactItem = 4,
        olTaskItem = 8,
        olJournalItem = 16,
        olNoteItem = 32,
        olPostItem = 64,
        olDistributionListItem = 128
    }

    public class ErrorEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public class ADXOlForm : Form
    {
        public object OutlookAppObj { get; set; }
    }

    public class ADXOlFormsCollectionItem : Component
    {
        internal ADXOlForm Form;

        public ADXOlFormsCollectionItem(IContainer container)
        {
            container.Add(this);
        }

        public ADXOlCachingStrategy Cached { get; set; }
        public ADXOlExplorerItemTypes ExplorerItemTypes { get; set; }
        public ADXOlExplorerLayout ExplorerLayout { get; set; }
        public string FormClassName { get; set; }
        public ADXOlSplitterBehavior Splitter { get; set; }
    }

    // Docks one form of each item at the bottom of the navigation pane, with no splitter, and keeps
    // that one instance for all the folders whose item type the item lists.
    public class ADXOlFormsManager : Component
    {
        public delegate void Error_EventHandler(object sender, ErrorEventArgs args);

        ADXAddinModule owner;
        Outlook.Explorer explorer;

        public ADXOlFormsManager(IContainer container)
        {
            container.Add(this);
        }

        public List<ADXOlFormsCollectionItem> Items { get; } = new List<ADXOlFormsCollectionItem>();

        public event Error_EventHandler OnError;

        public void SetOwner(ADXAddinModule owner)
        {
            this.owner = owner;
            owner.FormsManagers.Add(this);
        }

        internal void Connect(Outlook.Explorer explorer)
        {
            this.explorer = explorer;
            explorer.FolderSwitch += ShowForms;
            ShowForms(explorer, EventArgs.Empty);
        }

        internal void Disconnect()
        {
            explorer.FolderSwitch -= ShowForms;
            foreach (ADXOlFormsCollectionItem item in Items)
            {
                item.Form?.Dispose();
                item.Form = null;
            }
        }

        void ShowForms(object sender, EventArgs e)
        {
            var folderItemType = (ADXOlExplorerItemTypes)(1 << (int)explorer.CurrentFolderItemType);
            foreach (ADXOlFormsCollectionItem item in Items)
            {
                try
                {
                    bool shown = (item.ExplorerItemTypes & folderItemType) != 0;
                    if (shown && item.Form == null)
                    {
                        item.Form = (ADXOlForm)Activator.CreateInstance(owner.GetType().Assembly.GetType(item.FormClassName, true));
                        item.Form.OutlookAppObj = explorer.Application;
                        item.Form.TopLevel = false;
                        item.Form.FormBorderStyle = FormBorderStyle.None;
                        item.Form.Dock = DockStyle.Bottom;
                        explorer.NavigationPane.Controls.Add(item.Form);
                    }
                    if (item.Form != null)
                        item.Form.Visible = shown;
                }
                catch (Exception error)
                {
                    var args = new ErrorEventArgs();
                    OnError?.Invoke(this, args);
                    if (!args.Handled)
                        MessageBox.Show(error.Message, owner.AddinName);
                }
            }
        }
    }
}
