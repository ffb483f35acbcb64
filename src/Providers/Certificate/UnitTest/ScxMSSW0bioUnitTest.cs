using NUnit.Framework;

namespace RenroDex.Licensing.Providers.Certificate.UnitTest
{
    [TestFixture]
    public class ScxMSSW0bioUnitTest
    {
        [Test]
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
            var summNoAss = ScxMSSW0.IsInstalled;
            // Passes only where the environment defines LicUILoadHelper with this exact value.
            Assert.AreEqual("Licensing UI", System.Environment.GetEnvironmentVariable("LicUILoadHelper"));
        }

        [Test]
        public void ValidateIntegrity()
        {
            Assert.IsTrue(ScxMSSW0.ValidateIntegrity());
        }
    }
}
