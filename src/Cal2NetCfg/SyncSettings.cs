using System.Collections.Generic;
using Microsoft.Win32;

namespace Cal2NetCfg
{
    /// <summary>
    /// Settings kept as values under HKLM\SOFTWARE\&lt;GetName()&gt;, written by the Manager.
    /// </summary>
    public abstract class SyncSettings
    {
        public abstract string GetName();

        public abstract string GetDescription();

        private string KeyPath { get { return @"SOFTWARE\" + GetName(); } }

        /// <summary>
        /// Throws when the key or the value is missing.
        /// </summary>
        protected string GetKeyValue(string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyPath))
            {
                object value = (key == null) ? null : key.GetValue(name);
                if (value == null) { throw new KeyNotFoundException(KeyPath + @"\" + name); }
                return value.ToString();
            }
        }

        protected void SetKeyValue(string name, object value)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KeyPath)) { key.SetValue(name, value); }
        }

        /// <summary>
        /// True once the settings have been saved.
        /// </summary>
        public bool IsConfigured()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyPath)) { return key != null; }
        }
    }
}
