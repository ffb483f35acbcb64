/*
 * Exposes licensing as one static facade over a pluggable provider. The provider is chosen from
 * the key's format, either when Key is assigned or lazily on first use, in which case the key
 * comes from the settings file. Feature checks ask the provider once and reuse the answer from
 * featureCache until Install clears it. Validate chains the activation and expired-feature dialogs
 * around those checks, and a dialog can be replaced by a caller or is otherwise created fresh on
 * each read.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;
using RenroDex.Licensing.Util;
using RenroDex.Licensing.Providers;
using RenroDex.Licensing.Providers.Certificate;
using RenroDex.Licensing.Providers.Default;
using RenroDex.Licensing.Providers.TrustedStorage;
using RenroDex.Licensing.UI;
using System.Windows.Forms;

namespace RenroDex.Licensing
{
    /// <summary>
    /// Provides access to software licensing.
    /// </summary>
    [ComVisibleAttribute(false)]
	public static class License
	{
		#region Private Fields

        /// <summary>
        /// Stays null until Key is assigned or Provider is first read; the Key getter reads it but
        /// never creates it.
        /// </summary>
        private static Provider _licenseProvider = null;
        /// <summary>
        /// Created on first access to the Settings property, backed by "license.settings".
        /// </summary>
        private static Settings _settings = null;
        private static bool _showActivationDialog = true;
        /// <summary>
        /// Holds one FeatureStatus per feature, filled by IsEnabled; in this class only Install
        /// empties it.
        /// </summary>
        readonly static private FeatureStatusCache featureCache = new FeatureStatusCache();
        /// <summary>
        /// Null means the ActivationDialog getter builds a new default dialog on every read.
        /// </summary>
        private static ActivationDialogBase activationDialog = null;
        private static ExpiredFeatureDialogBase expiredFeatureDialog = null;

        // A certificate key starts with KeyPrefix; licence files end with Suffix, and only those
        // ending with Prerequisite are read.
        internal const string KeyPrefix = "AID";
        internal const string Suffix = ".lic";
        internal const string Prerequisite = ".lic";

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets the product license key. The license key can be stored in the running application's configuration
        /// and will be used if no key is explicitly set.
		/// </summary>
		public static string Key
		{
            // Reading never creates a provider, while assigning builds one from the value at once.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return (_licenseProvider != null) ? _licenseProvider.LicenseKey : DefaultKey; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _licenseProvider = CreateProvider(value); }
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static RenroDex.Licensing.Providers.Provider CreateProvider(string licenseKey)
        {
            // Trusted storage is tested first, so a key both formats accept gets a
            // TrustedStorageProvider; a key neither accepts gets a DefaultProvider.
            if (TrustedStorageProvider.IsValidLicenseKey(licenseKey))
            {
                return new TrustedStorageProvider(licenseKey);
            }
            else if (CertificateProvider.IsValidLicenseKey(licenseKey))
            {
                return new CertificateProvider(licenseKey);
            }
            else
            {
                return new DefaultProvider();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsValidKey(string licenseKey)
        {
            // Uses the same two tests as CreateProvider, so it is true exactly when CreateProvider
            // would not fall back to DefaultProvider.
            return CertificateProvider.IsValidLicenseKey(licenseKey) || TrustedStorageProvider.IsValidLicenseKey(licenseKey);
        }

		/// <summary>
		/// Gets the license provider.
		/// </summary>
		public static Provider Provider { get { return _licenseProvider ?? (_licenseProvider = CreateProvider(Key)); } }

        /// <summary>
        /// Gets the license settings.
        /// </summary>
        private static Settings Settings { get { return _settings ?? (_settings = new Settings("license.settings")); } }

        /// <summary>
        /// Gets/Sets the default license key.
        /// </summary>
        private static string DefaultKey
        {
            // A missing default value becomes an empty string, so this never yields null.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Settings.GetDefaultValue()??string.Empty; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { Settings.SetDefaultValue(value); }
        }

        /// <summary>
        /// Stores the key's flag, then keeps the default key in step: activating makes the key the
        /// default, and deactivating removes the default only when it is this key. Any exception is
        /// swallowed, so a failure after the first write leaves the flag stored without the default
        /// change.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void SetLicenseKeyActive(string key, bool active)
        {
            try
            {
                // The flag is saved as the text of bool.ToString.
                Settings.SetValue(key, active.ToString());
                if (active)
                {
                    DefaultKey = key;
                }
                else if (DefaultKey == key)
                {
                    Settings.DeleteDefaultValue();
                }
            }
            catch { }
        }

        [Obsolete("License.Activated is deprecated; use License.IsActivated instead.")]
        public static bool Activated { get { return IsActivated; } }
		/// <summary>
		/// Gets whether the product has been activated.
		/// </summary>
		public static bool IsActivated { get { return Provider.IsActivated; } }

        /// <summary>
        /// Gets or sets a flag indicating whether the activation dialog is shown.
        /// </summary>
        public static bool ShowActivationDialog { get { return _showActivationDialog; } set { _showActivationDialog = value; } }

		#endregion

		#region Internal Methods

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsEnabled(LicensedFeature feature)
        {
            // A cache miss asks the provider once and keeps its result code too, which Validate
            // later passes to the expired-feature dialog.
            if (featureCache[feature] == null)
            {
                int resultCode;
                bool enabled = Provider.IsFeatureEnabled(feature.Name, feature.Version, out resultCode);
                featureCache[feature] = new FeatureStatus (enabled, resultCode);
            }
            return featureCache[feature].Enabled;
        }

        /// <summary>
        /// Returns true only when the feature ends up enabled. If the product is not activated and
        /// the dialog is allowed, activation must succeed first; after that, each disabled check
        /// offers the expired dialog and, on Retry, the activation dialog again.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool Validate(LicensedFeature feature)
        {
            if (ShowActivationDialog && !IsActivated)
            {
                // Cancelling, or closing the dialog while still unactivated, ends validation with
                // false.
                if ((ActivationDialog.ShowDialog(feature) == DialogResult.Cancel) || !IsActivated)
                {
                    return false;
                }
            }
            // IsEnabled answers from featureCache, so a later pass sees a new provider answer only
            // if the cache was cleared meanwhile, for example by Install.
            while (true)
            {
                if (IsEnabled(feature))
                {
                    return true;
                }
                else if (ExpiredFeatureDialog.ShowDialog(feature, featureCache[feature].ResultCode, Provider.CurrentStateDetails) != DialogResult.Retry || (ActivationDialog.ShowDialog(feature) == DialogResult.Cancel))
                {
                    // Short-circuiting means the activation dialog opens only after the expired
                    // dialog returned Retry.
                    return false;
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DateTime? ExpirationDate(LicensedFeature feature)
        {
            return Provider.FeatureExpiryDate(feature.Name, feature.Version);
        }

        /// <summary>
        /// Validate reads this property separately each time, so with no dialog set every read
        /// shows a new default instance.
        /// </summary>
        public static ActivationDialogBase ActivationDialog
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return activationDialog ?? new DefaultActivationDialog(); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { activationDialog = value; }
        }

        public static ExpiredFeatureDialogBase ExpiredFeatureDialog
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return expiredFeatureDialog ?? new DefaultExpiredFeatureDialog(); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { expiredFeatureDialog = value; }
        }

        /// <summary>
        /// Gets a unique identifier for the computer.
        /// </summary>
        public static string ComputerID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Reading this property also marks the provider's key active and makes it the
                // default key in the settings.
                string key = Provider.UniqueIdentifier;
                SetLicenseKeyActive (Provider.LicenseKey, true);
                return key;
            }
        }
        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool Install(object item)
        {
            // Cleared before installing so the next IsEnabled asks the provider again instead of
            // returning stale answers.
            featureCache.Clear();
            return Provider.Install(item);
        }

        public static string BasePath
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                // Under shadow copying, Location points to the copied assembly, so the CodeBase
                // URI is turned into a local path to get the original folder.
                string assemblyPath = AppDomain.CurrentDomain.ShadowCopyFiles ? new Uri(executingAssembly.CodeBase).LocalPath : executingAssembly.Location;
                // The trailing separator lets callers append a file name directly, as AppActUtil
                // does.
                return Path.GetDirectoryName(assemblyPath) + Path.DirectorySeparatorChar;
            }
        }
    }
}
