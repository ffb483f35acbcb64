using System;
using System.IO;
using System.Runtime.InteropServices;
using RenroDex.Licensing.Util;

namespace RenroDex.Licensing.Providers.Certificate
{
    /// <summary>
    /// Static entry points into the native license-manager library; nothing here is instantiated,
    /// and the static constructor runs before the first member use.
    /// </summary>
    public static class appldbio // NOTE: forced to lowercase to mirror actual library name (darn you case-sensitive tools!)
    {
        /// <summary>
        /// Both imports bind to this file name, and IsInstalled and ValidateIntegrity look for the
        /// same name under License.BasePath, so renaming it changes all of them at once.
        /// </summary>
        public const string LibraryName = "lmgr10.dll";

        #region External Methods

        /// <summary>
        /// Strings are marshalled as ANSI C strings, and the native result code is returned
        /// unchanged.
        /// </summary>
        [DllImport(LibraryName, CharSet = CharSet.Ansi, EntryPoint = "lt_checkout")]
        public static extern int lt_checkout(int iPolicy,
            [MarshalAs(UnmanagedType.LPStr)] string FeatureName,
            [MarshalAs(UnmanagedType.LPStr)] string FeatureVersion,
            [MarshalAs(UnmanagedType.LPStr)] string LicPath);

        [DllImport(LibraryName, CharSet = CharSet.Ansi, EntryPoint = "lt_checkin")]
        public static extern void lt_checkin();

        #endregion

        #region Static Constructor

        /// <summary>
        /// IsEnabled starts as true here; nothing else in this class assigns it.
        /// </summary>
        static appldbio()
        {
            // Set what value to return from IsEnabled
            // NOTE: this could be expanded to emulate failures for negative-path testing
            IsEnabled = true;

            // disable browsing for licenses since we will be explicitly providing one
            FlexNet.DisableBrowseForLicenseDialog();
        }

        #endregion

        #region Enabled Flag

        private static bool _isEnabled;

        #endregion

        #region Properties

        /// <summary>
        /// Returns the filename of the SyleZa library.
        /// </summary>
        private static string LibraryFileName
        {
            // Resolved against License.BasePath rather than the working directory, so IsInstalled
            // and ValidateIntegrity only look at this location.
            get { return Path.Combine(License.BasePath, LibraryName); }
        }

        /// <summary>
        /// Returns a value indicating whether the library is installed and available to the current application.
        /// </summary>
        public static bool IsInstalled
        {
            get { return File.Exists(LibraryFileName); }
        }

        /// <summary>
        /// Returns or sets a value indicating whether license checks are reported as successful.
        /// </summary>
        /// <remarks>
        /// This is useful for testing purposes when you cannot control what files or certificates are available for checkout.
        /// </remarks>
        public static bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; }
        }

        #endregion

        #region Validate Integrity

        /// <summary>
        /// Verifies the binary integrity of the library file.
        /// </summary>
        /// <returns>True if SHA1 is properly validated; otherwise false.</returns>
        public static Boolean ValidateIntegrity()
        {
            byte[] sha1 = { 0xA8, 0x57, 0x58, 0x6E, 0xD2, 0x4C, 0x9C, 0xB6, 0x17, 0xC3, 0x51, 0xE2, 0x0E, 0x97, 0xD7, 0x5A, 0x02, 0xB0, 0xE3, 0x1E };
            // Hashes the file at LibraryFileName and compares it with the expected digest; any
            // change to the library's bytes makes this false.
            return new FileHash(LibraryFileName).Matches(sha1);
        }

        #endregion
    }
}
