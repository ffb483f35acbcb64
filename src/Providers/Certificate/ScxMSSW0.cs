/*
 * Wraps the native library ScxMSSW0.dll, expected in License.BasePath, with P/Invoke entry points
 * for checkout and checkin, plus checks for presence, enablement and integrity. The static
 * constructor enables it and sets the FlexNet environment variable before any member is used.
 * CertificateProvider checks IsInstalled and IsEnabled, then ValidateIntegrity, then calls the
 * checkout and checkin pair.
 */
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using RenroDex.Licensing.Util;

namespace RenroDex.Licensing.Providers.Certificate
{
    public static class ScxMSSW0
    {
        /// <summary>
        /// DllImport loads this bare name by the normal DLL search, while IsInstalled and
        /// ValidateIntegrity look only in License.BasePath.
        /// </summary>
        public const string LibraryName = "ScxMSSW0.dll";

        //
        // If the dll is not installed or instigated, then don't try to check out the license Demo#6265
        //
        private static bool TheIsEnabled = false;

        //int LT_API
        //lt_checkout( u_int iPolicy, const char *pszFeatureName,
        //const char *pszFeatureVersion, const char *pszLicensePath )
        [DllImport(
            LibraryName,
            EntryPoint = "lt_checkout",
            CharSet = CharSet.Ansi)]
        public static extern int lt_checkout(int iPolicy,
                                             [MarshalAs(UnmanagedType.LPStr)] string FeatureName,
                                             [MarshalAs(UnmanagedType.LPStr)] string FeatureVersion,
                                             [MarshalAs(UnmanagedType.LPStr)] string LicPath);

        //int LT_API lt_checkin()
        [DllImport(
            LibraryName,
            EntryPoint = "lt_checkin",
            CharSet = CharSet.Ansi)]
        public static extern void lt_checkin();

        /// <summary>
        /// Runs once, before first use, so IsEnabled starts out true and the environment variable
        /// is set in this process before any native call.
        /// </summary>
        static ScxMSSW0()
        {
            IsEnabled = true;

            FlexNet.DisableBrowseForLicenseDialog();
        }

        private static string LibraryFileName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Path.Combine(License.BasePath, LibraryName); }
        }

        public static bool IsInstalled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return File.Exists(LibraryFileName); }
        }

        public static bool IsEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return TheIsEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { TheIsEnabled = value; }
        }

        /// <summary>
        /// Compares the library file against the embedded expected hash through FileHash.Matches;
        /// any change to the file makes CertificateProvider throw BadImageFormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ValidateIntegrity()
        {
            var hash = new byte[]
                {
                    0x61, 0x1a, 0x17, 0xe1, 0x25, 0x86, 0xb7, 0xa5, 0xd1, 0xf6, 0xc5, 0x0f, 0x99, 0x0d, 0xd9, 0xe9, 0xcc, 0xd5, 0x6d, 0x28
                };

            var result = new FileHash(LibraryFileName).Matches(hash);
            return result;
        }
    }
}
