// Stand-in for the Add-in Express runtime, AddinExpress.MSO: the add-in module that registers the
// add-in with its Office hosts and that the host connects to.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AddinExpress.MSO
{
    [Flags]
    public enum ADXOfficeHostApp
    {
        ohaOutlook = 4
    }

    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);

    public delegate void ADXError_EventHandler(ADXErrorEventArgs e);

    public class ADXErrorEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public class ADXAddinModule : Component, Outlook.IAddin
    {
        internal readonly List<OL.ADXOlFormsManager> FormsManagers = new List<OL.ADXOlFormsManager>();

        public string AddinName { get; set; }
        public string Description { get; set; }
        public bool DisplayAlerts { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }

        public event ADXEvents_EventHandler AddinInitialize;
        public event ADXError_EventHandler OnError;

        public static ADXAddinModule CurrentInstance { get; private set; }

        public virtual IContainer GetContainer()
        {
            return null;
        }

        // The key under which each host that the module supports loads it, as Office reads it.
        static IEnumerable<string> AddinKeys(Type t, ADXOfficeHostApp hosts)
        {
            return from ADXOfficeHostApp host in Enum.GetValues(typeof(ADXOfficeHostApp))
                   where hosts.HasFlag(host)
                   select $@"Software\Microsoft\Office\{host.ToString().Substring(3)}\Addins\{Marshal.GenerateProgIdForType(t)}";
        }

        public static void ADXRegister(Type t)
        {
            using (var module = (ADXAddinModule)Activator.CreateInstance(t))
                foreach (string name in AddinKeys(t, module.SupportedApps))
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(name))
                    {
                        key.SetValue("FriendlyName", module.AddinName);
                        key.SetValue("Description", module.Description);
                        key.SetValue("LoadBehavior", 3);
                    }
        }

        public static void ADXUnregister(Type t)
        {
            using (var module = (ADXAddinModule)Activator.CreateInstance(t))
                foreach (string name in AddinKeys(t, module.SupportedApps))
                    Registry.CurrentUser.DeleteSubKeyTree(name, false);
        }

        public void OnConnection(Outlook.Explorer explorer)
        {
            CurrentInstance = this;
            try
            {
                AddinInitialize?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception error)
            {
                var e = new ADXErrorEventArgs();
                OnError?.Invoke(e);
                if (!e.Handled)
                    MessageBox.Show(error.Message, AddinName);
            }
            FormsManagers.ForEach(manager => manager.Connect(explorer));
        }

        public void OnDisconnection()
        {
            UninstallControls();
            CurrentInstance = null;
        }

        public virtual void UninstallControls()
        {
            FormsManagers.ForEach(manager => manager.Disconnect());
        }
    }
}
