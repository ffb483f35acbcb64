/*
 * Tests TrustedStorageProvider: building it with well-formed and ill-formed license keys, the
 * static key check, refusing unsupported install items, and the static error-text lookup on
 * TrustedStorage.
 */
using System;
using System.Security;
using RenroDex.Licensing.Util;
using NUnit.Framework;
using RenroDex.Licensing.Providers.TrustedStorage;

namespace RenroDex.Licensing.Providers.TrustedStorage.UnitTest
{
    [TestFixture]
    public class TrustedStorageProviderTest : TrustedStorageFixture
    {
        /// <summary>
        /// A key that IsValidLicenseKey accepts; the tests below pass this same value as a literal.
        /// </summary>
        public const string ValidLicenseKey = "TSAID-123-UNITTEST";

        #region Construction

        /// <summary>
        /// Expects NotSupportedException from constructing with "TSAID123", a key without a
        /// delimiter that IsValidLicenseKey also rejects.
        /// </summary>
        [Test]
        [ExpectedException(typeof(NotSupportedException))]
        public void Constructor()
        {
            // attempt a valid construction
            TrustedStorageProvider provider = new TrustedStorageProvider("TSAID-123-UNITTEST");
            // Only the second construction is meant to throw; any exception type other than
            // NotSupportedException fails the test.
            Assert.IsNotNull(provider);

            // attempt an invalid construction
            provider = new TrustedStorageProvider("TSAID123");
        }

        #endregion

        #region IsValidLicenseKey

        [Test]
        public void IsValidLicenseKey()
        {
            // Null and empty keys are rejected. Any other key with a delimiter that does not start
            // with RLM passes, whatever its segments hold.
            Assert.IsFalse(TrustedStorageProvider.IsValidLicenseKey(null));
            Assert.IsFalse(TrustedStorageProvider.IsValidLicenseKey(String.Empty));
            Assert.IsTrue(TrustedStorageProvider.IsValidLicenseKey("TSAID-123"));
            Assert.IsTrue(TrustedStorageProvider.IsValidLicenseKey("TSAID-123-UNITTEST"));
            // A trailing delimiter with an empty last segment passes, as does a third segment that
            // itself holds another delimiter.
            Assert.IsTrue(TrustedStorageProvider.IsValidLicenseKey("TSAID-123-"));
            Assert.IsTrue(TrustedStorageProvider.IsValidLicenseKey("TSAID-123-123"));
            Assert.IsTrue(TrustedStorageProvider.IsValidLicenseKey("TSAID-123-UNIT-TEST"));
        }

        #endregion

        #region IsFeatureEnabled

        [Test, Ignore("Needs the vendor's native library; the stand-in fails ValidateIntegrity")]
        public void IsFeatureEnabled()
        {
            TrustedStorageProvider provider = new TrustedStorageProvider("TSAID-123-UNITTEST");

            int resultCode;
            // Only the boolean is asserted; resultCode is filled through the out parameter, but
            // its value is not checked. The name and version are passed as SecureString values
            // built by ConvertTo.
            Assert.IsFalse(provider.IsFeatureEnabled(ConvertTo.SecureString("TestName"), ConvertTo.SecureString("TestVersion"), out resultCode));
        }

        #endregion

        #region Install

        [Test]
        [ExpectedException(typeof(NotSupportedException))]
        public void Install_UnsupportedItem()
        {
            TrustedStorageProvider provider = new TrustedStorageProvider("TSAID-123-UNITTEST");
            // A plain object is not an item Install handles, so the test expects
            // NotSupportedException rather than a false return.
            provider.Install(new object());
        }

        #endregion

        #region ErrorDescription

        [Test]
        public void ErrorDescription()
        {
            // An unknown code such as -1 gives an empty string rather than null or an exception,
            // while 50024 maps to a fixed message.
            Assert.IsEmpty(TrustedStorage.ErrorDescriptionFor(-1));
            Assert.AreEqual(TrustedStorage.ErrorDescriptionFor(50024), "A product name was not specified.");
        }

        #endregion
    }
}
