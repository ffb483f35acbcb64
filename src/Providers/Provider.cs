using System;
using System.Globalization;
using System.Security;
using System.Windows.Forms;
using RenroDex.Licensing.Providers.TrustedStorage;
using RenroDex.Licensing.Providers.TrustedStorage.Resources;
using Application=System.Windows.Forms.Application;
using RenroDex.Licensing.Util;

namespace RenroDex.Licensing.Providers {

    /// <summary>
    /// The base class of all licensing providers.
    /// </summary>
    public abstract class Provider {
        /// <summary>
        /// The license key used to initialize the provider.
        /// </summary>
        private readonly string _licenseKey;

        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether
        /// the product has been activated.
        /// </summary>
        /// <returns>A value indicating whether the product has been activated.</returns>
        public abstract bool IsActivated { get; }

        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether
        /// the specified feature and version is enabled.
        /// </summary>
        /// <param name="feature">The feature ID to check.</param>
        /// <param name="version">The version to check.</param>
        /// <param name="resultCode">The native error code.</param>
        /// <returns>
        /// A value indicating whether the specified feature and
        /// version is enabled.
        /// </returns>
        public abstract bool IsFeatureEnabled(SecureString feature, SecureString version, out int resultCode);

        /// <summary>
        /// Gets the expriation date of the specifieid feature and version.
        /// </summary>
        public abstract DateTime? FeatureExpiryDate(SecureString feature, SecureString version);

        /// <summary>
        /// When overridden in a derived class, installs the item, which most
        /// commonly is in the form of a file full activation key but allowed
        /// to be other things.
        /// </summary>
        /// <param name="o">The item to install.</param>
        /// <returns>
        /// <c>true</c> if the item was installed, otherwise <c>false</c>.
        /// </returns>
        public abstract bool Install(object o);

        /// <summary>
        /// When overridden in a derived class, gets a unique identifier for the
        /// activation request.
        /// </summary>
        /// <value>The unique identifier (unique per product).</value>
        public abstract string UniqueIdentifier { get; }

        /// <summary>
        /// When overridden in a derived class, gets a printout of the current
        /// state of this provider instance.
        /// </summary>
        /// <value>The state of this provider.</value>
        public abstract string[] CurrentStateDetails { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Provider"/> class.
        /// </summary>
        /// <param name="licenseKey">The license key.</param>
        protected Provider(string licenseKey) {
            // A null key stays null so the derived check can reject it; any other key is stored
            // without leading or trailing white space.
            _licenseKey = licenseKey == null ? licenseKey : licenseKey.Trim();
        }

        /// <summary>
        /// Gets the license key this provider is initialized for.
        /// </summary>
        public string LicenseKey  {
            get {
                return _licenseKey;
            }
        }
    }
}
namespace RenroDex.Licensing.Providers.TrustedStorage {
    internal class TrustedStorageProvider : Provider {

        // ReSharper disable InconsistentNaming
        private const char licenseKeyPartsDelimiter = '-';
        // ReSharper restore InconsistentNaming

        /// <summary>
        /// Gets a value indicating whether the licensing SDK is installed.
        /// </summary>
        private static bool IsInstalled {
            get {
                return TrustedStorageNativeProviderWrapper.IsInstalled;
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TrustedStorageProvider"/> class.
        /// </summary>
        /// <param name="licenseKey">The license key.</param>
        public TrustedStorageProvider(string licenseKey)
            : base(licenseKey) {
            // Rejecting here means every instance holds a key with at least one delimiter, so the
            // discriminant and request file path always resolve.
            if (!IsValidLicenseKey(licenseKey)) {
                throw new NotSupportedException(licenseKey);
            }
        }

        public static bool IsValidLicenseKey(string licenseKey) {
            // The library file check comes first, so a key is never valid for this provider on a
            // machine without the library. Keys starting with RLM in any case, after leading
            // spaces, belong to a different provider.
            return IsInstalled 
                && licenseKey != null
                && licenseKey.Trim() != string.Empty
                && !licenseKey.TrimStart().StartsWith("RLM", true, CultureInfo.CurrentCulture) 
                && licenseKey.Contains(licenseKeyPartsDelimiter.ToString());
        }

        private string LicenseKeyDiscriminant {
            get {
                // The text before the first delimiter; for a key "ABC-123" this yields "ABC", and
                // a leading delimiter yields an empty discriminant.
                return LicenseKey.Split(licenseKeyPartsDelimiter)[0];
            }
        }

        /// <summary>
        /// Gets the pending activation request file.
        /// </summary>
        /// <value>The activation request file.</value>
        private string ASR {
            get {
                // One pending request file per discriminant under the license base path, so keys
                // sharing a prefix share the same request.
                return License.BasePath + LicenseKeyDiscriminant + ".asr";
            }
        }

        /// <summary>
        /// Gets a value indicating whether this provider is properly installed and activated on this machine.
        /// </summary>
        public override bool IsActivated {
            get {
                return TrustedStorage.IsActivated;
            }
        }

        /// <summary>
        /// Validates this feature and version for this product in this instance.
        /// </summary>
        /// <param name="feature">The feature to validate.</param>
        /// <param name="version">The version to validate.</param>
        /// <param name="resultCode">The native result code.</param>
        /// <returns>
        /// True if the client has received a valid license for the specified feature at the specified version.
        /// </returns>
        public override bool IsFeatureEnabled(SecureString feature, SecureString version, out int resultCode) {
            // Integrity is checked before every checkout so the native call never runs against a
            // library whose hash does not match; a mismatch throws instead of returning false.
            if (!TrustedStorageNativeProviderWrapper.ValidateIntegrity()) {
                throw new System.BadImageFormatException("LicInst.dll is wrong file version");
            }
            // The secure strings are turned into plain managed strings here because the native
            // call needs ANSI text.
            resultCode = TrustedStorageNativeProviderWrapper.ts_checkout(2049, ConvertTo.String(feature), ConvertTo.String(version), License.BasePath);
            // Check-in follows immediately, so each query holds the license only for the duration
            // of the check.
            TrustedStorageNativeProviderWrapper.ts_checkin();
            // Only a native result of zero counts as enabled; any other code is passed back
            // through resultCode for reporting.
            return resultCode == 0;
        }

        public override DateTime? FeatureExpiryDate(SecureString feature, SecureString version) {
            // This provider never reports an expiry date.
            return null;
        }

        /// <summary>
        /// Processes the given license response file or, if none is given,
        /// prompts the user to select an appropriate license file.
        /// </summary>
        /// <param name="item">The item to install.</param>
        /// <returns>
        /// <c>true</c> if the item was installed, otherwise <c>false</c>.
        /// </returns>
        public override bool Install(object item) {
            // Only null or a string is accepted; any other type throws rather than returning
            // false.
            if (!(item == null || item is string)) {
                throw new NotSupportedException();
            }
            var fileName = item as string;
            // Null and an empty string both fall through to the file dialog.
            if (string.IsNullOrEmpty(fileName)) {
                fileName = BrowseForLicenseFile();
            }
            // A cancelled dialog yields null, so nothing is processed and false is returned.
            if (!string.IsNullOrEmpty(fileName)) {
                TrustedStorage.ProcessResponse(fileName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lets the user browse for a license file, starting on the desktop.
        /// </summary>
        private static string BrowseForLicenseFile() {
            var ofd = new OpenFileDialog { 
                Title = Text.BrowseDialogTitle,
                Filter = Text.BrowseDialogFilter,
                CheckFileExists = true,
                Multiselect = false,
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
                RestoreDirectory = true 
            };
            // Any result other than OK, including Cancel, returns null.
            return ofd.ShowDialog() == DialogResult.OK ? ofd.FileName : null;
        }

        /// <summary>
        /// Gets a unique identifier for the activation request.
        /// </summary>
        /// <value>The unique identifier (unique per product).</value>
        public override string UniqueIdentifier {
            get {
                // An existing pending request is reused so repeated reads return the same code
                // instead of creating a new request each time.
                var existingRequestCode = TrustedStorage.PendingActivationRequest(ASR);
                return existingRequestCode != null 
                    ? existingRequestCode
                    : TrustedStorage.GenerateActivationRequest(ASR);
            }
        }

        /// <summary>
        /// Gets the state of the license file.
        /// </summary>
        /// <value>Current state of the license file.</value>
        public override string[] CurrentStateDetails {
            get {
                // Diagnostic lines only; reading them queries the native state and output.
                return new[] {
                    "TrustedStorage.View(): " + AppActUtil.Output,
                    "TrustedStorage.Error(): " + AppActUtil.Error + ", " + TrustedStorage.ErrorDescription,             
                    "TrustedStorage.GenerateActivationRequest(): " + TrustedStorage.View()
                };
            }
        }

    }
}
