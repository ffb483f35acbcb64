/*
 * Represents a licensed feature as a name and version held in read-only SecureStrings, and asks
 * the License class whether that feature is enabled, valid, or when it expires. At design time
 * IsEnabled and Validate return true without consulting License, while ExpirationDate and
 * DaysUntilExpires always query it.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;
using RenroDex.Licensing.Util;
using LicenseClass = RenroDex.Licensing.License;
using LicenseManager = System.ComponentModel.LicenseManager;

namespace RenroDex.Licensing
{
    [ComVisible(false)]
    public class LicensedFeature
    {
        private readonly SecureString _feature;
        private readonly SecureString _version;

        /// <summary>
        /// Both strings are made read-only in place, so the caller's instances are locked too, and
        /// a null argument fails at MakeReadOnly.
        /// </summary>
        public LicensedFeature(SecureString featureName, SecureString featureVersion)
        {
            _feature = featureName;
            _feature.MakeReadOnly();
            _version = featureVersion;
            _version.MakeReadOnly();
        }

        public LicensedFeature(string featureName, string featureVersion)
            : this(ConvertTo.SecureString(featureName), ConvertTo.SecureString(featureVersion))
        {
        }

        /// <summary>
        /// A feature with no version given is version "0.0".
        /// </summary>
        public LicensedFeature(string featureName) : this(featureName, "0.0")
        {
        }

        /// <summary>
        /// True while a designer hosts the component, as reported by the framework's
        /// LicenseManager.UsageMode.
        /// </summary>
        private static bool DesignMode
        {
            get { return LicenseManager.UsageMode == LicenseUsageMode.Designtime; }
        }

        /// <summary>
        /// Deprecated; use IsEnabled instead.
        /// </summary>
        [Obsolete("LicensedFeature.Enabled is deprecated; use LicensedFeature.IsEnabled instead.")]
        public virtual bool Enabled
        {
            get { return IsEnabled; }
        }

        public virtual bool IsEnabled
        {
            // The OR short-circuits, so at design time License.IsEnabled is never called.
            get { return DesignMode || LicenseClass.IsEnabled(this); }
        }

        public virtual bool Validate()
        {
            return DesignMode || LicenseClass.Validate(this);
        }

        public DateTime? ExpirationDate
        {
            get { return LicenseClass.ExpirationDate(this); }
        }

        /// <summary>
        /// Null means no expiration and gives int.MaxValue, DateTime.MinValue gives int.MinValue,
        /// and otherwise whole days from today's date count down, e.g. expiring on the 10th when
        /// today is the 7th gives 3, and past dates give negative numbers.
        /// </summary>
        public int DaysUntilExpires
        {
            get
            {
                var expirationDate = ExpirationDate;
                if (!expirationDate.HasValue) return int.MaxValue;
                if (expirationDate == DateTime.MinValue) return int.MinValue;
                return expirationDate.Value.Subtract(DateTime.Now.Date).Days;
            }
        }

        public SecureString Name
        {
            get { return _feature; }
        }

        public SecureString Version
        {
            get { return _version; }
        }
    }
}
