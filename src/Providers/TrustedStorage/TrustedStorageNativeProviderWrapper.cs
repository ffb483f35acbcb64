using System.IO;
using System.Runtime.InteropServices;
using RenroDex.Licensing.Providers.TrustedStorage.Resources;
using RenroDex.Licensing.Util;

// ReSharper disable InconsistentNaming
namespace RenroDex.Licensing.Providers.TrustedStorage {
    internal static class TrustedStorageNativeProviderWrapper {
        /// <summary>
        /// The name of the unmanaged TrustedStorage (TS) library
        /// </summary>
        public const string LibraryName = "tsnp115.dll";
        /// <summary>
        /// Strings are marshalled as ANSI; non-ANSI characters in feature names or paths cannot
        /// pass through unchanged.
        /// </summary>
        [DllImport(LibraryName, CharSet = CharSet.Ansi)]
        public static extern int ts_checkout(int iPolicy, [MarshalAs(UnmanagedType.LPStr)] string FeatureName, [MarshalAs(UnmanagedType.LPStr)] string FeatureVersion, [MarshalAs(UnmanagedType.LPStr)] string LicPath);
        [DllImport(LibraryName, CharSet = CharSet.Ansi)]
        public static extern void ts_checkin();
        
        /// <summary>
        /// Gets the name of the unmanged TrustedStorage library file.
        /// </summary>
        private static string LibraryFileName {
            get {
                // Checks the file under the license base path; the DllImport name is resolved by
                // the normal library search.
                return Path.Combine(License.BasePath, Text.TSNPFilename);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the TrustedStorage librar is installed.
        /// </summary>
        public static bool IsInstalled {
            get {
                return File.Exists(LibraryFileName);
            }
        }

        /// <summary>
        /// Validates the integrity.
        /// </summary>
        /// <returns><c>true</c> if the library file matches the expected hash.</returns>
        public static bool ValidateIntegrity() {
            var fileHash = new FileHash(LibraryFileName);
            // The digest is 20 bytes long, the size of a SHA-1 hash, whatever the variable name
            // says.
            byte[] hashMd5 = { 27, 109, 123, 10, 127, 10, 102, 109, 114, 250, 182, 236, 238, 67, 251, 224, 188, 26, 6, 200 };
            return fileHash.Matches(hashMd5);
        }
    }
}
