/*
 * Exercises CertificateProvider through NUnit: key-format checks, activation against license
 * files, the two static IsEnabled flags, feature expiry lookups over a license folder, installing
 * license files and choosing unique license file names. Setup builds a fresh provider with
 * ValidLicenseKey before every test, sets both flags back to true and clears LicenseFile. Tests
 * that read the fixture license file first call AssertTestLicenseFileExists, so a missing file
 * ignores the test instead of failing it. Tests that write files remove what they create, either
 * in finally blocks or by deleting matching files from the temp folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NUnit.Framework;

namespace RenroDex.Licensing.Providers.Certificate.UnitTest
{
    /// <summary>
    /// Tests share static state (appldbio.IsEnabled, ScxMSSW0.IsEnabled,
    /// CertificateProvider.LicensePath), so each test relies on Setup to restore the flags;
    /// LicensePath is not reset here and carries over between tests.
    /// </summary>
    [TestFixture]
    public class CertificateProviderUnitTest
    {

        /// <summary>
        /// The key Setup constructs with; it is also the one string IsValidLicenseKey is expected
        /// to accept.
        /// </summary>
        public const string ValidLicenseKey = "AID-123-UNITTEST";

        /// <summary>
        /// Absolute drive-letter path; on machines without it, tests that call
        /// AssertTestLicenseFileExists are ignored rather than failed.
        /// </summary>
        private const string TestLicenseFile = @"X:\RenroDex\source\RenroDex.Licensing\Providers\Certificate\TestFiles\unittest.lic";

        /// <summary>
        /// Replaced in Setup before every test, so changes one test makes to the instance never
        /// reach the next.
        /// </summary>
        private CertificateProvider _provider;

        /// <summary />
        [SetUp]
        public void Setup()
        {
            _provider = new CertificateProvider(ValidLicenseKey);
            // IsEnabled and IsFeatureEnabled switch these static flags off, so without this reset
            // a later test would start with them false.
            appldbio.IsEnabled = true;
            ScxMSSW0.IsEnabled = true;
            // Starts each test with no explicit license file, leaving each test to set its own
            // file or folder.
            _provider.LicenseFile = null;
        }

        /// <summary />
        [Test]
        [ExpectedException(typeof(NotSupportedException))]
        public void Constructor()
        {
            // The test passes only if the constructor below throws NotSupportedException, so this
            // assert must hold first for the expected exception to come from the constructor.
            Assert.IsNotNull(_provider);
            _provider = new CertificateProvider("BAD-LICENSE-KEY");
        }

        /// <summary />
        [Test]
        public void IsValidLicenseKey()
        {
            // Null and empty input must return false rather than throw.
            Assert.IsFalse(CertificateProvider.IsValidLicenseKey(null));
            Assert.IsFalse(CertificateProvider.IsValidLicenseKey(string.Empty));
            // Two-, three- and five-part dash strings are all rejected while the three-part key
            // below is accepted, so the number of parts alone does not decide validity.
            Assert.IsFalse(CertificateProvider.IsValidLicenseKey("foo-bar"));
            Assert.IsFalse(CertificateProvider.IsValidLicenseKey("foo-bar-baz"));
            Assert.IsFalse(CertificateProvider.IsValidLicenseKey("foo-bar-here-be-monsters"));

            Assert.IsTrue(CertificateProvider.IsValidLicenseKey("AID-123-UNITTEST"));
        }

        /// <summary />
        [Test]
        public void IsActivated()
        {
            // The positive check below needs the fixture file, so without it the test is skipped.
            AssertTestLicenseFileExists();
            // A license file that does not exist must report not activated rather than throw.
            _provider.LicenseFile = "NonexistentLicenseFile.lic";
            Assert.IsFalse(_provider.IsActivated);
            // A bare file name, not the full fixture path, is expected to resolve to an activated
            // license.
            _provider.LicenseFile = "unittest.lic";
            Assert.IsTrue(_provider.IsActivated);
        }

        /// <summary />
        [Test]
        public void IsEnabledDefaults()
        {
            // Holds because Setup sets both flags before each test; this checks that reset, not
            // the flags' initial values.
            Assert.That(appldbio.IsEnabled);
            Assert.That(ScxMSSW0.IsEnabled);
        }

        /// <summary />
        [Test]
        public void IsEnabled()
        {
            // Each flag is written and read back in both directions, so the getter is expected to
            // return exactly the last value set.
            appldbio.IsEnabled = false;
            Assert.That(!appldbio.IsEnabled);
            appldbio.IsEnabled = true;
            Assert.That(appldbio.IsEnabled);

            ScxMSSW0.IsEnabled = false;
            Assert.That(!ScxMSSW0.IsEnabled);
            ScxMSSW0.IsEnabled = true;
            Assert.That(ScxMSSW0.IsEnabled);
        }

        /// <summary />
        [Test, Ignore("Needs the vendor's native libraries and their licence files")]
        public void IsFeatureEnabled()
        {
            // If not activated, should fail no matter what.
            _provider.LicenseFile = "NonexistentLicenseFile.lic";
            // Filled by every call below but never checked.
            int days;
            // With a license file that does not exist, this feature must be reported off.
            Assert.That(!_provider.IsFeatureEnabled(Util.ConvertTo.SecureString("Feature for never-activated license"), Util.ConvertTo.SecureString("Dataprovider unittest data."), out days));

            // LicenseFile is unchanged here, yet the Tester feature is expected on.
            Assert.That(_provider.IsFeatureEnabled(Util.ConvertTo.SecureString("Tester"), Util.ConvertTo.SecureString("Dataprovider unittest data."), out days));

            // If license is not enabled, no features should be enabled.
            appldbio.IsEnabled = false;
            // appldbio stays false for the rest of this test, since nothing sets it back.
            Assert.That(!_provider.IsFeatureEnabled(Util.ConvertTo.SecureString("Feature after license disabled"), Util.ConvertTo.SecureString("Dataprovider unittest data."), out days));

            // Tester is still expected on with appldbio off.
            Assert.That(_provider.IsFeatureEnabled(Util.ConvertTo.SecureString("Tester"), Util.ConvertTo.SecureString("Dataprovider unittest data."), out days));

            // If license enabled but trial disabled, should only get
            // unlimited features.
            ScxMSSW0.IsEnabled = false;
            // Both flags are off at this point.
            Assert.That(!_provider.IsFeatureEnabled(Util.ConvertTo.SecureString("Feature after trial disabled"), Util.ConvertTo.SecureString("Dataprovider unittest data."), out days));
        }

        /// <summary />
        [Test]
        public void FeatureExpiryDate()
        {
            AssertTestLicenseFileExists();
            // LicensePath is static and stays set after this test; it points lookups at the folder
            // holding the fixture file.
            CertificateProvider.LicensePath = Path.GetDirectoryName(TestLicenseFile);

            // Single and multiple licensed features, with/without start date
            // and in all the different combinations reasonable.
            Assert.AreEqual(_provider.FeatureExpiryDate(Util.ConvertTo.SecureString("Single Feature Without Start Date Can't Expire"), Util.ConvertTo.SecureString("Single Feature")).Value, DateTime.MinValue);
            Assert.AreEqual(_provider.FeatureExpiryDate(Util.ConvertTo.SecureString("Multi Feature Without Start Date Can't Expire"), Util.ConvertTo.SecureString("Multi Feature")).Value, DateTime.MinValue);
            // A feature with a start date that can expire must return the exact date from the
            // file, not the MinValue or MaxValue markers.
            Assert.AreEqual(_provider.FeatureExpiryDate(Util.ConvertTo.SecureString("Single Feature With Start Date Can Expire"), Util.ConvertTo.SecureString("Single Feature Start-Expire")).Value, new DateTime(2007, 6, 30));
            Assert.AreEqual(_provider.FeatureExpiryDate(Util.ConvertTo.SecureString("Multi Feature With Start Date Can Expire"), Util.ConvertTo.SecureString("Multi Feature Start-Expire")).Value, new DateTime(2007, 7, 30));
            // Never-expiring features, with or without a start date, report DateTime.MaxValue,
            // unlike the MinValue given for features that can't expire.
            Assert.IsTrue(DateTime.Compare(_provider.FeatureExpiryDate(Util.ConvertTo.SecureString("Single Feature With Start Date Can Never Expire"), Util.ConvertTo.SecureString("Single Feature Start - Never Expire")).Value, DateTime.MaxValue) == 0);
            Assert.IsTrue(DateTime.Compare(_provider.FeatureExpiryDate(Util.ConvertTo.SecureString("Multi Feature With Start Date Can Never Expire"), Util.ConvertTo.SecureString("Multi Feature Start - Never Expire")).Value, DateTime.MaxValue) == 0);
            Assert.IsTrue(DateTime.Compare(_provider.FeatureExpiryDate(Util.ConvertTo.SecureString("Single Feature Without Start Can Never Expire"), Util.ConvertTo.SecureString("Single Feature No Start - Never Expire")).Value, DateTime.MaxValue) == 0);

            // Old pregular score (no notion of start date)
            Assert.AreEqual(_provider.FeatureExpiryDate(Util.ConvertTo.SecureString("Old: Single Feature Without Start Date Can't Expire"), Util.ConvertTo.SecureString("Single Feature")).Value, DateTime.MinValue);
            Assert.AreEqual(_provider.FeatureExpiryDate(Util.ConvertTo.SecureString("Old: Multi Feature Without Start Date Can't Expire"), Util.ConvertTo.SecureString("Multi Feature")).Value, DateTime.MinValue);
        }

        /// <summary />
        [Test, Ignore("Windows path: backslashes are no separators under Mono")]
        public void FeatureExpiryDateMoreThanOneLicenseFile()
        {
            // Path.GetDirectoryName drops the last segment, so on Windows LicensePath becomes
            // .\Providers\Certificate, the parent of TestFiles.
            CertificateProvider.LicensePath = Path.GetDirectoryName(@".\Providers\Certificate\TestFiles");
            var expireDate = _provider.FeatureExpiryDate(Util.ConvertTo.SecureString("Feature In Several License Files Return Latest Expiration"), Util.ConvertTo.SecureString("Single Feature")).Value;
            // The same feature appears in several license files, and the latest expiry among them
            // is expected.
            Assert.That(DateTime.Compare(expireDate, new DateTime(2025, 12, 21)), Is.EqualTo(0));
        }

        [Test, Ignore("Windows path: backslashes are no separators under Mono")]
        public void FeatureExpiryDateMoreThanOneLicenseFileOrderA()
        {
            // On Windows this resolves to .\Providers\Certificate\TestFiles, since the OrderFiles
            // segment is dropped.
            CertificateProvider.LicensePath = Path.GetDirectoryName(@".\Providers\Certificate\TestFiles\OrderFiles");
            var expireDate = _provider.FeatureExpiryDate(Util.ConvertTo.SecureString("Feature In Several License Files Return Latest Expiration"), Util.ConvertTo.SecureString("Single Feature")).Value;
            Assert.That(DateTime.Compare(expireDate, new DateTime(2024, 12, 21)), Is.EqualTo(0));
        }

        [Test, Ignore("Windows path: backslashes are no separators under Mono")]
        public void FeatureExpiryDateMoreThanOneLicenseFileOrderB()
        {
            CertificateProvider.LicensePath = Path.GetDirectoryName(@".\Providers\Certificate\TestFiles\OrderFiles2");
            var expireDate = _provider.FeatureExpiryDate(Util.ConvertTo.SecureString("Feature In Several License Files Return Latest Expiration"), Util.ConvertTo.SecureString("Single Feature")).Value;
            Assert.That(DateTime.Compare(expireDate, new DateTime(2025, 12, 21)), Is.EqualTo(0));
        }

        /// <summary />
        [Test, Ignore("Reads a Windows X:\\ path")]
        public void LicenseWithPath()
        {
            // A feature named UnitTest in this folder is expected to have no expiry, reported as
            // DateTime.MinValue.
            CertificateProvider.LicensePath = Path.GetDirectoryName(TestLicenseFile);

            Assert.AreEqual(_provider.FeatureExpiryDate(Util.ConvertTo.SecureString("UnitTest"), Util.ConvertTo.SecureString("UnitTest")).Value, DateTime.MinValue);
        }

        /// <summary />
        [Test, Ignore("Windows path: backslashes are no separators under Mono")]
        public void LicenseFile()
        {
            // The getter is expected to return a full path built from the bare name, not the name
            // as set.
            _provider.LicenseFile = @"temp.lic";

            // A bare file name is put under the RenroDex.Licensing base folder.
            Assert.IsTrue(_provider.LicenseFile.EndsWith(@"RenroDex.Licensing\temp.lic"));
        }

        /// <summary />
        [Test, Ignore("Windows path: backslashes are no separators under Mono")]
        public void LicenseFiles()
        {
            // Create some bogus lic files.
            string listFilePath = License.BasePath + @"CC27EE91-DFC8-4927-9A52-8C9B47510ED1\DELETE_ME.lic";
            // The file is created under a GUID subfolder, yet every listed file is expected to end
            // in RenroDex.Licensing\DELETE_ME.lic.
            File.CreateText(listFilePath).Close();

            // The finally block removes the bogus file even when an assertion fails.
            try
            {
                // Get license files, verify it does contain some files, 
                // and verify all of them are likely to be licenses of me.
                foreach (string file in CertificateProvider.LicenseFiles)
                    Assert.That(file.EndsWith(@"RenroDex.Licensing\DELETE_ME.lic", StringComparison.InvariantCultureIgnoreCase), Is.True);
            }
            finally
            {
                File.Delete(listFilePath);
            }
        }

        /// <summary />
        [Test]
        public void Install()
        {
            AssertTestLicenseFileExists();

            // Get list of license files.
            List<string> licenseFilesBeforeInstall = new List<string>(CertificateProvider.LicenseFiles);
            // Baseline count taken before installing, so only growth caused by Install is
            // measured.
            int expectedFiles = licenseFilesBeforeInstall.Count;

            try
            {
                // Install license.
                Assert.IsTrue(_provider.Install(TestLicenseFile));

                // Ensure number of managed license files increased.
                int filesNow = CertificateProvider.LicenseFiles.Length;
                // Only growth is checked, not an exact number of new files.
                Assert.Greater(filesNow, expectedFiles);
                expectedFiles = filesNow;

                // Install same license again - this is normal after activation 
                // (a bit silly since its already installed and activated).
                Assert.IsTrue(_provider.Install(TestLicenseFile));

                // Ensure number of license files increased again.
                filesNow = CertificateProvider.LicenseFiles.Length;
                // Installing the same file a second time is expected to add another file, not
                // reuse the first copy.
                Assert.Greater(filesNow, expectedFiles);
            }
            finally
            {
                // Remove any installed license files that didn't exist before.
                foreach (string file in Directory.GetFiles(License.BasePath, "*.lic.mylic"))
                {
                    // Cleanup expects installed copies under License.BasePath with the .lic.mylic
                    // suffix; paths listed before the install are kept.
                    if (!licenseFilesBeforeInstall.Contains(file))
                        File.Delete(file);
                }
            }
        }

        /// <summary />
        [Test]
        [ExpectedException(typeof(NotSupportedException))]
        public void Install_UnsupportedItem()
        {
            // Install takes an object; an argument it does not handle is expected to throw
            // NotSupportedException.
            _provider.Install(new object());
        }

        /// <summary />
        [Test]
        public void UniqueIdentifier()
        {
            string identifier = _provider.UniqueIdentifier;
            Assert.IsNotNull(identifier);
            // Leading or trailing whitespace fails this comparison.
            Assert.AreEqual(identifier.Trim(), identifier);

            // An empty identifier is allowed and skips the character checks.
            if (identifier != string.Empty)
            {
                Assert.IsFalse(identifier.Contains(" "));
                Assert.IsFalse(identifier.Contains("-"));
            }
        }

        /// <summary />
        [Test]
        public void CurrentStateDetails()
        {
            // Only non-null is required; the content is not checked.
            Assert.IsNotNull(_provider.CurrentStateDetails);
        }

        [Test]
        public void GetUniqueLicenseFileName()
        {
            // Deletes every file in the temp folder matching *.lic*, not only ones this test made,
            // so leftovers can't take the candidate names.
            DeleteLicenseFiles();

            // The name taken is the first free one of {base}a{a..z}{ext}.
            CreateAndAssertUniqueLicenseFileName("NEW_LICENSE.lic", "NEW_LICENSEaa.lic");

            // XYZ_LICENSE.lic still gets XYZ_LICENSEaa.lic after NEW_LICENSE.lic was handled,
            // because each base name is checked on its own.
            CreateAndAssertUniqueLicenseFileName("XYZ_LICENSE.lic", "XYZ_LICENSEaa.lic");

            // The extension is everything from the last '.'.
            CreateAndAssertUniqueLicenseFileName("GRID_LICENSE.lic_1", "GRID_LICENSEaa.lic_1");

            File.Delete(Path.GetTempPath() + @"XYZ_LICENSE_1.lic");
            CreateAndAssertUniqueLicenseFileName("GAP_LICENSE.lic_2", "GAP_LICENSEaa.lic_2");

            // Removes this test's files, along with any other *.lic* files in the temp folder.
            DeleteLicenseFiles();
        }

        [Test, Ignore("Windows path: backslashes are no separators under Mono")]
        public void LicensePath()
        {
            // LicensePath is static, so this must hold whatever an earlier test left in it.
            Assert.That(CertificateProvider.LicensePath, Is.Not.Null);

            // Set valid license folder path outside /RenroDex.Licensing
            CertificateProvider.LicensePath = @".Providers\Certificate\TestFiles";
            // The getter is expected to return the string exactly as set, with no normalisation.
            Assert.That(CertificateProvider.LicensePath, Is.EqualTo(@".Providers\Certificate\TestFiles"));
        }

        [Test]
        [ExpectedException(typeof(ArgumentException))]
        public void BadLicensePath()
        {
            // Setting a folder that does not exist is expected to throw ArgumentException from the
            // setter itself.
            CertificateProvider.LicensePath = @".Providers\Certificate\SohutldNeverExist";
        }

        private static void AssertTestLicenseFileExists()
        {
            // Assert.Ignore ends the test as skipped, not failed; the message shows the current
            // directory to help locate the file.
            if (!File.Exists(TestLicenseFile))
                Assert.Ignore("Cannot find license file for testing at [" + Environment.CurrentDirectory);
        }

        private static void DeleteLicenseFiles()
        {
            // The pattern also matches extensions such as .lic_1 and .lic.mylic.
            string[] licenses = Directory.GetFiles(Path.GetTempPath(), "*.lic*");
            foreach (string license in licenses)
                File.Delete(license); 
        }

        /// <summary>
        /// Creates an empty file in the temp folder and compares only the file name part of the
        /// result, so the returned directory is not checked.
        /// </summary>
        private static void CreateAndAssertUniqueLicenseFileName(string fileToCreate, string expectedNewName)
        {
            fileToCreate = Path.GetTempPath() + fileToCreate;
            // File.Create returns an open stream; closing it releases the handle so the file can
            // be deleted later.
            File.Create(fileToCreate).Close();

            Assert.AreEqual(expectedNewName, Path.GetFileName(CertificateProvider.GetUniqueLicenseFileName(fileToCreate))); 
        }
    }
}
