using System;
using NUnit.Framework;

namespace RenroDex.Licensing.Providers.Certificate.UnitTest
{
    [TestFixture]
    public class appldbioUnitTest
    {
        #region IsInstalled

        [Test]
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

            // The static constructor must leave this process environment variable set to
            // "appldbio"; reading IsInstalled above only serves to trigger that constructor.
            Assert.AreEqual("appldbio", Environment.GetEnvironmentVariable("TSSEC_HP_DISABLE_TS"));
        }

        #endregion

        #region ValidateIntegrity

        [Test]
        public void ValidateIntegrity()
        {
            Assert.IsTrue(appldbio.ValidateIntegrity());
        }

        #endregion
    }
}
