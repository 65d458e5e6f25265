/*
 * Hosts an Outlook add-in that places OutlookForm as a region at the bottom of the navigation pane
 * in Outlook explorer windows. InitializeComponent builds the forms manager and its single
 * collection item, then hooks the startup and error events. At startup one stored registry value
 * is deleted, and errors from the module and from the forms manager are marked handled.
 */
using System;
using System.Windows.Forms;
using AddinExpress.MSO;
using Microsoft.Win32;

namespace ChristmasDayOutlookAddin
{
    [System.Runtime.InteropServices.ProgId("ChristmasDayOutlookAddin.AddinModule")]
    [System.Runtime.InteropServices.Guid("CFF35606-94F9-4212-BE22-71B35D902CCA")]
    public class AddinModule : ADXAddinModule
    {
        private AddinExpress.OL.ADXOlFormsManager outlookFormsManager;
        private AddinExpress.OL.ADXOlFormsCollectionItem formsCollectionItem;
        private System.ComponentModel.IContainer components;

        public AddinModule()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.outlookFormsManager = new AddinExpress.OL.ADXOlFormsManager(this.components);
            this.formsCollectionItem = new AddinExpress.OL.ADXOlFormsCollectionItem(this.components);

            this.outlookFormsManager.Items.Add(this.formsCollectionItem);

            this.outlookFormsManager.OnError += new AddinExpress.OL.ADXOlFormsManager.Error_EventHandler(this.OutlookFormsManager_OnError);

            this.outlookFormsManager.SetOwner(this);
            this.formsCollectionItem.Cached = AddinExpress.OL.ADXOlCachingStrategy.OneInstanceForAllFolders;
            this.formsCollectionItem.ExplorerItemTypes = AddinExpress.OL.ADXOlExplorerItemTypes.olMailItem
                | AddinExpress.OL.ADXOlExplorerItemTypes.olAppointmentItem
                | AddinExpress.OL.ADXOlExplorerItemTypes.olContactItem
                | AddinExpress.OL.ADXOlExplorerItemTypes.olTaskItem
                | AddinExpress.OL.ADXOlExplorerItemTypes.olJournalItem
                | AddinExpress.OL.ADXOlExplorerItemTypes.olNoteItem
                | AddinExpress.OL.ADXOlExplorerItemTypes.olPostItem
                | AddinExpress.OL.ADXOlExplorerItemTypes.olDistributionListItem;
            this.formsCollectionItem.ExplorerLayout = AddinExpress.OL.ADXOlExplorerLayout.BottomNavigationPane;
            this.formsCollectionItem.FormClassName = "ChristmasDayOutlookAddin.OutlookForm";
            this.formsCollectionItem.Splitter = AddinExpress.OL.ADXOlSplitterBehavior.None;
            this.AddinName = "Outlook Christmas Day Countdown";
            this.Description = "Outlook Christmas Day Countdown add-in from Add-in Express";
            this.DisplayAlerts = false;
            this.SupportedApps = ADXOfficeHostApp.ohaOutlook;
            this.AddinInitialize += new ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.OnError += new AddinExpress.MSO.ADXError_EventHandler(this.AddinModule_OnError);
        }

        public override System.ComponentModel.IContainer GetContainer()
        {
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }

        /// <summary>
        /// Runs during COM registration and unregistration of the assembly, and hands the type to
        /// the library's own routines.
        /// </summary>
        [System.Runtime.InteropServices.ComRegisterFunction()]
        public static void AddinRegister(Type t)
        {
            ADXAddinModule.ADXRegister(t);
        }

        [System.Runtime.InteropServices.ComUnregisterFunction()]
        public static void AddinUnregister(Type t)
        {
            ADXAddinModule.ADXUnregister(t);
        }

        public override void UninstallControls()
        {
            base.UninstallControls();
        }

        public static AddinModule CurrentInstance
        {
            // Is null when the library's current module is not an AddinModule, because of the
            // as-cast.
            get { return ADXAddinModule.CurrentInstance as AddinModule; }
        }

        private void AddinModule_OnError(AddinExpress.MSO.ADXErrorEventArgs e)
        {
            // Setting Handled swallows every module error, so no message reaches the user.
            e.Handled = true;
        }

        private void OutlookFormsManager_OnError(object sender, AddinExpress.OL.ErrorEventArgs args)
        {
            args.Handled = true;
        }

        private void AddinModule_AddinInitialize(object sender, EventArgs e)
        {
            Microsoft.Win32.RegistryKey key = null;

            try
            {
                // The key is opened writable because a value is deleted below. A missing key, or
                // an open that throws, leaves key null and the step is skipped.
                key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\Outlook\Addins\ADXForm", true);
            }
            catch
            {
                key = null;
            }
            if (key != null)
            {
                try
                {
                    // Passing false means an absent value raises no error. The value name pairs
                    // the mail item type with the bottom navigation pane layout configured in
                    // InitializeComponent.
                    key.DeleteValue("ExplorerolMailItemBottomNavigationPane_Size", false);
                }
                catch
                {
                }
                finally
                {
                    key.Close();
                }
            }
        }
    }
}
