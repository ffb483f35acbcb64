/*
 * Reads and writes string values in one registry key under HKEY_LOCAL_MACHINE, at
 * Software\<company>\<product key>\<key name>. Reads and writes swallow exceptions, while deletes
 * let them through.
 */
using System.Runtime.CompilerServices;
using Microsoft.Win32;

namespace RenroDex.Licensing.Util
{
    internal class Settings
    {
        private readonly string _subKey;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Settings(string companyName, string productKey, string keyName)
        {
            // For ("Co", "Prod", "Paths") the subkey is "Software\Co\Prod\Paths".
            _subKey = @"Software" + @"\" + companyName + @"\" + productKey + @"\" + keyName;
        }

        /// <summary>
        /// Keeps the settings under the product's company and product key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Settings(string keyName) : this(Get.ProductCompany, Get.ProductKey, keyName) {}

        /// <summary>
        /// The empty name addresses the key's default (unnamed) value.
        /// </summary>
        private static readonly string Default = string.Empty;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetValue(string name, string value)
        {
            try
            {
                // CreateSubKey creates the key if it is missing; any failure, such as lacking
                // rights to write under HKLM, is silently ignored.
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(_subKey))
                    key.SetValue(name, value);
            }
            catch { }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDefaultValue(string value)
        {
            SetValue(Default, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetValue(string name)
        {
            try
            {
                // OpenSubKey returns null for a missing key, so GetValue throws and the catch
                // returns null; a non-string value also fails the cast and gives null.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(_subKey))
                    return (string)key.GetValue(name);
            }
            catch
            {
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetDefaultValue()
        {
            return GetValue(Default);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteValue(string name)
        {
            // Not guarded: DeleteValue throws when the value does not exist.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(_subKey))
                key.DeleteValue(name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteDefaultValue()
        {
            DeleteValue(Default);
        }
    }
}
