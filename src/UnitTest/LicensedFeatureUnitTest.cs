/*
 * Checks that each LicensedFeature constructor stores the given name and version, reading them
 * back as plain text through ConvertTo.String.
 */
using RenroDex.Licensing.Util;
using NUnit.Framework;

namespace RenroDex.Licensing.UnitTest
{
    [TestFixture]
    public class LicensedFeatureUnitTest
    {
        [Test]
        public void Constructor1()
        {
            // The SecureString overload takes already-converted values, so this covers the
            // constructor the other two chain into.
            var feature = new LicensedFeature(ConvertTo.SecureString(@"feature"),
                                              ConvertTo.SecureString(@"version"));

            Assert.AreEqual("feature", ConvertTo.String(feature.Name));
            Assert.AreEqual("version", ConvertTo.String(feature.Version));
        }

        [Test]
        public void Constructor2()
        {
            var feature = new LicensedFeature("feature", "version");

            Assert.AreEqual("feature", ConvertTo.String(feature.Name));
            Assert.AreEqual("version", ConvertTo.String(feature.Version));
        }

        [Test]
        public void Constructor3()
        {
            // With no version argument, the constructor chain supplies "0.0".
            var feature = new LicensedFeature("feature");

            Assert.AreEqual("feature", ConvertTo.String(feature.Name));
            Assert.AreEqual("0.0", ConvertTo.String(feature.Version));
        }
   }
}
