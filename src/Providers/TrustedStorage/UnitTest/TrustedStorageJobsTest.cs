/*
 * Runs the trusted-storage jobs through License with TrustedStorageProviderTest's valid key,
 * relying on the base fixture to put the library beside the assembly so that this key gets a
 * TrustedStorageProvider. The activation utility beside the assembly answers /co with a decimal
 * ID, /det with the pending request, and /r with error 50062 and a nonzero exit, and the tests
 * follow that code into AppActUtil and the state details.
 */
using System;
using System.IO;
using NUnit.Framework;
using RenroDex.Licensing.Util;

namespace RenroDex.Licensing.Providers.TrustedStorage.UnitTest
{
    /// <summary>
    /// The trusted-storage jobs through License, run against the activation utility's stand-in
    /// beside the assembly.
    /// </summary>
    [TestFixture]
    public class TrustedStorageJobsTest : TrustedStorageFixture
    {
        /// <summary>
        /// The utility's /co writes the request ID on the first line of this file, and /det reads
        /// it back from there.
        /// </summary>
        private readonly string _requestFile = License.BasePath + "TSAID.asr";
        private string _responseFile;

        [SetUp]
        public void SetUp()
        {
            Get.Override.SetProductCompany("RenroDex Tests");
            Get.Override.SetProductKey("JobsTest");
            License.Key = TrustedStorageProviderTest.ValidLicenseKey;
            // GetTempFileName creates an empty file, which is enough because the utility refuses
            // every response whatever it holds.
            _responseFile = Path.GetTempFileName();
        }

        [TearDown]
        public void TearDown()
        {
            // Deleting the request leaves no pending request for the next test; File.Delete does
            // not throw when the file is absent.
            File.Delete(_requestFile);
            File.Delete(_responseFile);
        }

        [Test]
        public void ComputerIDIsThePendingRequest()
        {
            Assert.IsInstanceOfType(typeof(TrustedStorageProvider), License.Provider);

            string id = License.ComputerID;

            Assert.IsTrue(char.IsDigit(id[0]), id);
            // Each /co hashes a fresh tick count, so an equal second ID shows that the pending
            // request was reused rather than made again.
            Assert.AreEqual(id, License.ComputerID);
        }

        [Test]
        public void RefusedResponseLeavesProductNotActivated()
        {
            // Install reports true although the response was refused; only AppActUtil.Success and
            // IsActivated show the refusal.
            Assert.IsTrue(License.Install(_responseFile));

            Assert.IsFalse(AppActUtil.Success);
            Assert.IsFalse(License.IsActivated);
        }

        [Test]
        public void ErrorCodeReachesDescriptionAndDetails()
        {
            License.Install(_responseFile);

            Assert.AreEqual(50062, AppActUtil.Error);
            Assert.AreEqual("The activation server refused the response.", TrustedStorage.ErrorDescription);
            // The second state-details line carries the code and the description joined by a
            // comma.
            StringAssert.Contains("50062, The activation server refused the response.", License.Provider.CurrentStateDetails[1]);
        }
    }
}
