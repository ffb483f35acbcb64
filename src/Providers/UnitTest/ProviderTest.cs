/*
 * Checks that the abstract Provider base stores the license key passed to its constructor, trimmed
 * of surrounding whitespace.
 */
using System;
using NUnit.Framework;

namespace RenroDex.Licensing.Providers.UnitTest
{
    [TestFixture]
    public class ProviderTest
    {
        #region Constructor

        /// <summary>
        /// A minimal subclass that only serves to reach the Provider constructor; every override
        /// throws NotImplementedException, so tests may read LicenseKey and nothing else.
        /// </summary>
        private class ConcreteProvider : Provider
        {
            public ConcreteProvider(String licenseKey) : base(licenseKey)
            {
            }

            public override bool IsActivated
            {
                get { throw new NotImplementedException(); }
            }

            public override bool IsFeatureEnabled(System.Security.SecureString feature, System.Security.SecureString version, out int resultCode)
            {
                throw new NotImplementedException();
            }

            public override DateTime? FeatureExpiryDate(System.Security.SecureString feature, System.Security.SecureString version)
            {
                throw new NotImplementedException();
            }

            public override bool Install(object o)
            {
                throw new NotImplementedException();
            }

            public override string UniqueIdentifier
            {
                get { throw new NotImplementedException(); }
            }

            public override string[] CurrentStateDetails
            {
                get { throw new NotImplementedException(); }
            }
        }

        [Test]
        public void Constructor()
        {
            // NOTE: Provider is currently unaware of what a "valid" license key is, if the
            // need should ever arrive we will have to implement this unit test anew.
            Provider provider = new ConcreteProvider(@"Some Key");
            // A key without surrounding whitespace comes back unchanged.
            Assert.AreEqual("Some Key", provider.LicenseKey);

            // ensure whitespace elimination
            provider = new ConcreteProvider(@"  Some Custom Key  ");
            // Leading and trailing spaces are removed while the inner spaces stay, so "  Some
            // Custom Key  " becomes "Some Custom Key".
            Assert.AreEqual("Some Custom Key", provider.LicenseKey);
        }

        #endregion
    }
}
