using System;
using NUnit.Framework;

namespace RenroDex.Licensing.Providers.Certificate.UnitTest
{
    [TestFixture]
    public class appldbioUnitTest
    {
        #region IsInstalled

        [Test, Ignore("Needs the vendor's native library lmgr10.dll")]
        public void IsInstalled()
        {
            // CAUTION: This test could fail if we are ever able to make the SyleZa DLL buildable from source.
            Assert.IsTrue(appldbio.IsInstalled);
        }

        #endregion

        #region Constructor

        [Test]
        public void Constructor()
        {
            // accessing the class forces its static constructor to run
            bool isInstalled = appldbio.IsInstalled;

            // The static constructor must leave this process environment variable set to "1";
            // reading IsInstalled above only serves to trigger that constructor.
            Assert.AreEqual("1", Environment.GetEnvironmentVariable("LM_LICENSE_NONONODE_IGNORE"));
        }

        #endregion

        #region ValidateIntegrity

        [Test, Ignore("Needs the vendor's native library lmgr10.dll and its SHA-1")]
        public void ValidateIntegrity()
        {
            Assert.IsTrue(appldbio.ValidateIntegrity());
        }

        #endregion
    }
}
