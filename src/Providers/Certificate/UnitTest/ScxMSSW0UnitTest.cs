using NUnit.Framework;

namespace RenroDex.Licensing.Providers.Certificate.UnitTest
{
    [TestFixture]
    public class ScxMSSW0UnitTest
    {
        [Test, Ignore("Needs the vendor's native library ScxMSSW0.dll")]
        public void IsInstalled()
        {
            // Passes only on a machine where ScxMSSW0 reports itself installed.
            Assert.IsTrue(ScxMSSW0.IsInstalled);
        }

        [Test]
        public void Constructor()
        {
            // Assume test environment is properly set up, by virtue of
            // build automation.
            var isInstalled = ScxMSSW0.IsInstalled;
            // The static constructor keeps the native library from opening its own browse dialog.
            Assert.AreEqual("1", System.Environment.GetEnvironmentVariable("LM_LICENSE_NONONODE_IGNORE"));
        }

        [Test, Ignore("Needs the vendor's native library ScxMSSW0.dll and its SHA-1")]
        public void ValidateIntegrity()
        {
            Assert.IsTrue(ScxMSSW0.ValidateIntegrity());
        }
    }
}
