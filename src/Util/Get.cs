/*
 * Supplies product identity strings and the machine's network addresses. Each product property
 * returns an override held in a private static field when one is set, and otherwise falls back to
 * the Windows Forms Application values; ProductDisplayName and ProductKey are derived from
 * ProductName. The nested Override class is the only writer of those fields, and because they are
 * static, an override lasts for the whole process and affects every later read.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace RenroDex.Licensing.Util
{
    [ComVisible(false)]
    public static class Get
    {
        private static String _productName;
        private static String _productDisplayName;
        private static String _productVersion;
        private static String _productCompany;
        private static String _productKey;

        /// <summary>
        /// Returns the network addresses of the local machine, or null if none could be read.
        /// </summary>
        public static String[] MACAddresses
        {
            get
            {
                List<String> addresses = new List<String>();
                try
                {
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher("NETWORK_ADAPTER_QUERY");
                    foreach (ManagementObject adapter in searcher.Get())
                    {
                        // Adapters whose name starts with the excluded prefix are skipped; each
                        // remaining adapter adds its address property as a string.
                        String name = adapter["ADAPTER_NAME_PROPERTY"].ToString();
                        if (!name.StartsWith("EXCLUDED_ADAPTER_PREFIX"))
                            addresses.Add(adapter["ADAPTER_ADDRESS_PROPERTY"].ToString());
                    }
                }
                catch
                {
                    // Any failure, including a missing property making ToString throw, discards
                    // the addresses gathered so far and yields null rather than a partial list.
                    return null;
                }

                // An empty result is also reported as null, so callers must test for null rather
                // than for a zero-length array.
                return addresses.Count > 0 ? addresses.ToArray() : null;
            }
        }

        public static String ProductName
        {
            get { return _productName ?? Application.ProductName; }
        }

        public static String ProductDisplayName
        {
            // With no display-name override this follows ProductName, so overriding only the
            // product name also changes the display name.
            get { return _productDisplayName ?? ConvertTo.TitleCase(ProductName); }
        }

        public static String ProductVersion
        {
            get { return _productVersion ?? Application.ProductVersion; }
        }

        public static String ProductCompany
        {
            get { return _productCompany ?? Application.CompanyName; }
        }

        public static String ProductKey
        {
            get
            {
                // Nothing is cached: without an override, the key is recomputed from ProductName
                // on every read. The replacements run one after another, so text joined by an
                // earlier removal can be removed by a later one.
                if (_productKey != null)
                    return _productKey;

                // strip the excluded fragments from the product name
                String stripped = ProductName
                    .Replace("EXCLUDED_TEXT_1", "")
                    .Replace("EXCLUDED_TEXT_2", "")
                    .Replace("EXCLUDED_TEXT_3", "")
                    .Replace("EXCLUDED_TEXT_4", "")
                    .Replace("EXCLUDED_TEXT_5", "")
                    .Replace("EXCLUDED_TEXT_6", "")
                    .Replace("EXCLUDED_TEXT_7", "")
                    .Replace("EXCLUDED_TEXT_8", "")
                    .Replace("EXCLUDED_TEXT_9", "")
                    .Replace("EXCLUDED_TEXT_10", "")
                    .Replace("EXCLUDED_TEXT_11", "")
                    .Replace("EXCLUDED_TEXT_12", "");

                // keep letters and digits only
                String key = String.Empty;
                // For example, a product name "My App 2.0" that contains none of the fragments
                // gives "MyApp20".
                foreach (Char c in stripped)
                {
                    if (Char.IsLetterOrDigit(c))
                        key = key + c;
                }

                return key;
            }
        }

        public static class Override
        {
            public static void SetProductName(String value)
            {
                // Null and empty strings both clear the override, so passing either restores the
                // Application fallback; the other setters follow the same rule.
                Get._productName = !String.IsNullOrEmpty(value) ? value : null;
            }

            public static void SetProductDisplayName(String value)
            {
                Get._productDisplayName = !String.IsNullOrEmpty(value) ? value : null;
            }

            public static void SetProductVersion(String value)
            {
                Get._productVersion = !String.IsNullOrEmpty(value) ? value : null;
            }

            public static void SetProductCompany(String value)
            {
                Get._productCompany = !String.IsNullOrEmpty(value) ? value : null;
            }

            public static void SetProductKey(String value)
            {
                Get._productKey = !String.IsNullOrEmpty(value) ? value : null;
            }
        }
    }
}
