/*
 * Implements a certificate-file licensing provider on top of two native checkout libraries,
 * appldbio and ScxMSSW0. License files live in LicensePath, which falls back to License.BasePath;
 * LicenseFile picks the active file and LicenseFiles lists the candidates there. IsFeatureEnabled
 * builds a semicolon-separated search path from these and tries a checkout against each enabled
 * library in turn, checking the library's integrity first. FeatureExpiryDate instead reads the
 * license files as text and returns the latest expiry found for the feature and version. Install
 * copies a given or browsed-for file into the license directory under a name that does not collide
 * with an existing file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security;
using System.Windows.Forms;
using RenroDex.Licensing.Providers.Certificate.Resources;
using RenroDex.Licensing.Util;
using RenroDex.Licensing.Providers;
using Keys = RenroDex.Licensing.Providers.Certificate.Resources.Keys;

namespace RenroDex.Licensing.Providers.Certificate
{
    //
    // Provider class for Flex machine licensing.
    // 
    // Gets the machine MAC address, and if the licenses are machine licenses, checks to see a license feature is enabled
    //
    public class CertificateProvider : Provider
    {
        /// <summary>
        /// Used only by IsValidLicenseKey, which needs at least one such character in the key.
        /// </summary>
        private const char LicenseKeyPartsDelimiter = '-';
        private const string LicensePathDoesNotExist = "License path does not exist";
        /// <summary>
        /// Static, so all provider instances share one license directory; null or empty means it
        /// has not been resolved yet.
        /// </summary>
        private static string _licensePath;
        /// <summary>
        /// Per-instance cache for LicenseFile; null or empty makes the getter resolve it again.
        /// </summary>
        private string _licenseFile;

        /// <summary>
        /// The getter caches License.BasePath on the first read while unset. The setter accepts
        /// only an existing directory; otherwise it throws and keeps the previous value.
        /// </summary>
        public static string LicensePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return string.IsNullOrEmpty(_licensePath) ? _licensePath = License.BasePath : _licensePath; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { if (Directory.Exists(value)) _licensePath = value; else throw new ArgumentException(LicensePathDoesNotExist);}
        }

        /// <summary>
        /// True when either library is present and enabled, the same conditions IsFeatureEnabled
        /// checks before each checkout.
        /// </summary>
        public static bool IsInstalled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (appldbio.IsInstalled && appldbio.IsEnabled) || (ScxMSSW0.IsInstalled && ScxMSSW0.IsEnabled); }
        }

        /// <summary>
        /// Passes a null key and skips key validation; DefaultProvider builds itself through this
        /// constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected CertificateProvider() : base(null) {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CertificateProvider(string licenseKey) : base(licenseKey)
        {
            if (!IsValidLicenseKey(licenseKey)) throw new NotSupportedException(licenseKey);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsValidLicenseKey(string licenseKey)
        {
            // The key must be non-null and not blank, must start with License.KeyPrefix after
            // leading whitespace (case-insensitive, current culture), and must contain a '-'.
            return licenseKey != null && licenseKey.Trim() != string.Empty && licenseKey.TrimStart().StartsWith(License.KeyPrefix, true, CultureInfo.CurrentCulture) && licenseKey.Contains(LicenseKeyPartsDelimiter.ToString());
        }

        /// <summary>
        /// Only the existence of the resolved file counts; its contents are not read.
        /// </summary>
        public override bool IsActivated { [MethodImpl(MethodImplOptions.NoInlining)] get { return File.Exists(LicenseFile); } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsFeatureEnabled(SecureString feature, SecureString version, out int resultCode)
        {
            // If neither library is enabled, the method returns false with resultCode still 0.
            resultCode = 0;

            string files = string.Empty;

            // The active file goes first, then the directory, giving for example
            // "C:\Lic\key.lic;C:\Lic".
            if (File.Exists(LicenseFile)) files += LicenseFile + ';';

            files += LicensePath.TrimEnd(Path.DirectorySeparatorChar);

            if (appldbio.IsInstalled && appldbio.IsEnabled)
            {
                // An integrity mismatch throws at once instead of falling through to the other
                // library.
                if (!appldbio.ValidateIntegrity()) throw new BadImageFormatException(Resources.Messages.MessageApplLMFLibraryCorrupted); // local copy is corrupted
                    
                // Checkout is followed straight away by checkin, so the call only tests whether
                // the license is available and keeps no seat.
                resultCode = appldbio.lt_checkout(FlexNet.Policy.LM_RESTRICTIVE | FlexNet.Policy.LM_CHECK_BADDATE, ConvertTo.String(feature), ConvertTo.String(version), files);
                appldbio.lt_checkin();

                // On failure control falls through to the second library, and resultCode keeps
                // this library's code unless that library runs.
                if (resultCode == FlexNet.ResultCode.LM_NOERROR) return true;
            }

			// Reached only when the first library is missing, disabled or failed the checkout.
			if (ScxMSSW0.IsInstalled && ScxMSSW0.IsEnabled)
			{

				if (!ScxMSSW0.ValidateIntegrity()) throw new BadImageFormatException(Resources.Messages.MessageSCXLMFLibraryCorrupted); // local copy is corrupted

				resultCode = ScxMSSW0.lt_checkout(FlexNet.Policy.LM_RESTRICTIVE | FlexNet.Policy.LM_CHECK_BADDATE, ConvertTo.String(feature), ConvertTo.String(version), files);
				ScxMSSW0.lt_checkin();

				if (resultCode == FlexNet.ResultCode.LM_NOERROR) return true;
			}

            // resultCode now holds the code from the last library tried, or 0 if none ran.
            return false;
        }

        /// <summary>
        /// Assumes that the current provider is in offline more. Checks if atleast one license allows the current feature and if it does then returns the max expiry date
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override DateTime? FeatureExpiryDate(SecureString feature, SecureString version)
        {
            // With no license files at all, the current time is returned instead of a parsed date.
            if (LicenseFiles.Length == 0) return DateTime.Now;

            var dates = new List<DateTime?>();
            // Files are parsed one at a time, and each contributes one date, MinValue when nothing
            // matches.
            foreach (string file in LicenseFiles)
            {
                using (var reader = File.OpenText(file))
                    dates.Add(ParseExpiryDate(reader, ConvertTo.String(feature), ConvertTo.String(version)));
            }
            return FindMaximumTime(dates);
        }

        /// <summary>
        /// Starts from MinValue, skips nulls and keeps the latest date. For {1 Mar, null, 5 Jan}
        /// the result is 1 Mar; for an empty list it is MinValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DateTime? FindMaximumTime(IEnumerable<DateTime?> dates)
        {
            var result = DateTime.MinValue;
            foreach (var date in dates)
            {
                if (!date.HasValue) continue;
                if (DateTime.Compare(result, date.Value) < 0) result = date.Value;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DateTime? ParseExpiryDate(TextReader reader, string feature, string version)
        {
            try
            {
                // Splits on spaces only, so tabs and line breaks stay inside tokens.
                string[] split = reader.ReadToEnd().Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);

                // The feature must be at token i, the version at i+2 and the date at i+3; token
                // i+1 is not compared. For "x vendor 1.0 31-dec-2030", feature "x" and version
                // "1.0" give the date "31-dec-2030".
                for (int i = 0; i < split.Length - 3; i++)
                {
                    if (string.Compare(split[i], feature, true) != 0 || string.Compare(split[i + 2], version, true) != 0) continue;

                    string date = split[i + 3];

                    // Only the permanent word and the year zero (1-jan-0, 1-jan-00) never expire.
                    if (string.Compare(date, Keys.Permanent, true) == 0 || date.EndsWith(@"-0") || date.EndsWith(@"-00")) return DateTime.MaxValue;
                    // The first matching entry wins; a parse failure is caught below and yields
                    // MinValue.
                    return DateTime.Parse(date, CultureInfo.InvariantCulture);
                }
            }
            catch { }

            // No match or any read or parse error gives MinValue, which FindMaximumTime ranks
            // below every real date.
            return DateTime.MinValue;
        }

        /// <summary>
        /// Resolution order: &lt;LicensePath&gt;\&lt;ProductKey&gt;&lt;Suffix&gt; if that file
        /// exists, else the first of LicenseFiles, else a wildcard path when there is no product
        /// key, else the bare product-key name. The result is cached in _licenseFile, except the
        /// wildcard, which is worked out again on every read.
        /// </summary>
        public string LicenseFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (string.IsNullOrEmpty(_licenseFile))
                {
                    _licenseFile = Path.Combine(LicensePath, Get.ProductKey);
                    _licenseFile += License.Suffix;

                    if (!File.Exists(_licenseFile))
                    {
                        _licenseFile = null;
                        string[] licenses = LicenseFiles;

                        if (licenses != null && licenses.Length > 0)
                        {
                            _licenseFile = licenses[0];
                        }
                        else if (string.IsNullOrEmpty(Get.ProductKey))
                        {
                            return Path.Combine(LicensePath, @"*" + License.Suffix);
                        }
                        else
                        {
                            // A bare name with no directory; the return statement below prepends
                            // LicensePath, so Install can target a file that does not exist yet.
                            _licenseFile = Get.ProductKey + License.Suffix;
                        }
                    }
                }

                //
                // If I know where the driectory of the license files is, then don't add this path to the licensefile - when the licence file doesn't exist yet.
                //
                return _licenseFile.Contains(Path.DirectorySeparatorChar.ToString()) ? _licenseFile : Path.Combine(LicensePath, _licenseFile);
            }
            // Stored as given: a value without a directory separator is read back combined with
            // LicensePath, and null or empty forces resolution again.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _licenseFile = value; }
        }

        /// <summary>
        /// Computed on every read: the files in LicensePath matching *Suffix whose names also end
        /// with License.Prerequisite, compared case-insensitively. Directory.GetFiles throws if the
        /// directory is missing.
        /// </summary>
        internal static string[] LicenseFiles
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var list = new List<string>();

                foreach (string file in Directory.GetFiles(LicensePath, @"*" + License.Suffix))
                {
                    if (file.EndsWith(License.Prerequisite, StringComparison.InvariantCultureIgnoreCase))
                        list.Add(file);
                }

                return list.ToArray();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Install(object item)
        {
            // Accepts only null or a string; any other type throws.
            if (item != null && !(item is string)) throw new NotSupportedException();

            string licenseFile = item as string;
            // A null or empty path opens the file dialog instead.
            if (string.IsNullOrEmpty(licenseFile)) licenseFile = BrowseForLicenseFile();
            if (!string.IsNullOrEmpty(licenseFile))
            {
                InstallLicenseFile(licenseFile);
                // Returns true once the file is written, and false when the dialog is cancelled.
                return true;
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string BrowseForLicenseFile()
        {
            // Opens on the desktop; RestoreDirectory puts the process's current directory back
            // after the dialog closes.
            var dialog = new OpenFileDialog
                             {
                                 Title = Text.BrowseDialogTitle,
                                 Filter = Text.BrowseDialogFilter,
                                 CheckFileExists = true,
                                 Multiselect = false,
                                 InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
                                 RestoreDirectory = true
                             };

            return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InstallLicenseFile(string licenseFile)
        {
            // The target name comes from the current LicenseFile and is renamed if taken, so an
            // existing license is not overwritten.
            string uniqueName = GetUniqueLicenseFileName(LicenseFile);
            ConvertTo.WindowsTextFormat(licenseFile, uniqueName);
        }

        private const string Suffix = @"a";

        /// <summary>
        /// The name must contain a '.', or Substring throws. While the candidate exists, it tries
        /// base + lastSuffix + letter + extension. For "key.lic" this gives "keyaa.lic" through
        /// "keyaz.lic". Every 26 tries lastSuffix moves on ("a" to "b", and "z" gets "a" appended),
        /// so the next try is "keyba.lic".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetUniqueLicenseFileName(string uniqueName)
        {
            string lastSuffix = Suffix;
            int index = uniqueName.LastIndexOf('.');
            string baseName = GetUniqueLicenseFileNameWithoutSuffix(uniqueName.Substring(0, index), Suffix);
            string extension = uniqueName.Substring(index);

            for (int attempts = 0; File.Exists(uniqueName); )
            {
                char ch = (char)('a' + attempts++ % 26);
                uniqueName = baseName + lastSuffix + ch + extension;
                
                if (attempts % 26 != 0) continue;

                ch = lastSuffix[lastSuffix.Length - 1];
                if (char.IsLetter(ch) && ch != 'z')
                    lastSuffix = lastSuffix.Substring(0, lastSuffix.Length - 1) + (char)(ch + 1);
                else
                    lastSuffix += 'a';
            }
            return uniqueName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetUniqueLicenseFileNameWithoutSuffix(string fileNameWithoutExtension, string suffix)
        {
            // The suffix is stripped only when it starts exactly two characters from the end. With
            // "a", "keyab" becomes "key", while "keyaa" is kept whole because its last 'a' sits at
            // the very end.
            int index = fileNameWithoutExtension.LastIndexOf(suffix);
            return (index == -1 || index != fileNameWithoutExtension.Length - 2) ? fileNameWithoutExtension : fileNameWithoutExtension.Substring(0, index);
        }

        public override string UniqueIdentifier
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
				string[] macAddresses = Get.MACAddresses;
                // Returns an empty string when no MAC addresses are available.
                return macAddresses != null ? ConvertMACAddressesToUniqueIdentifier(macAddresses) : string.Empty;
            }
        }

        public override string[] CurrentStateDetails
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Three lines of label, tab and value; the file list itself is joined with line
                // breaks.
                return new[]
                           {
                               Resources.Text.UniqueID + '\t' + UniqueIdentifier,
                               Resources.Text.ActiveFile + '\t' + LicenseFile,
                               Resources.Text.LicenseFiles + '\t' + string.Join(Environment.NewLine, LicenseFiles)
                           };
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ConvertMACAddressesToUniqueIdentifier(string[] macAddresses)
        {
            string result = string.Empty;

            // Takes at most the first three addresses, removes ':' and '-', and separates them
            // with spaces. For example {"00:11:22:33:44:55","AA-BB-CC-DD-EE-FF"} gives
            // "001122334455 AABBCCDDEEFF".
            for (int i = 0; i < macAddresses.Length && i < 3; ++i)
                result += macAddresses[i].Replace(@":", string.Empty).Replace(@"-", string.Empty) + @" ";

            return result.Trim();
        }
    }
}
