/*
 * Drives licence installation, expiry parsing, feature caching, the Validate dialog loop,
 * computer-ID settings, the error dialog and unique file naming. SetUp points
 * CertificateProvider.LicensePath at a fresh folder, so every provider read sees only the files
 * that test writes. TearDown puts the path back and clears the dialogs. The two scripted dialogs
 * replay queued results and count how often they are shown, which lets a test follow Validate's
 * loop step by step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;
using RenroDex.Licensing.Providers.Certificate;
using RenroDex.Licensing.Providers.Default;
using RenroDex.Licensing.UI;
using RenroDex.Licensing.Util;

namespace RenroDex.Licensing.UnitTest
{
    /// <summary>
    /// The jobs of the certificate and default providers, through License and LicensedFeature as
    /// a host calls them. Each test sets the key it needs; licence files go to a folder of the
    /// test's own, which TearDown removes. License keeps the Settings it made first, so every
    /// fixture that reaches it overrides the company and product key alike.
    /// </summary>
    [TestFixture]
    public class LicenseJobsTest
    {
        /// <summary>
        /// It starts with AID and holds a '-', the form that ProviderFromKey shows gets the
        /// CertificateProvider.
        /// </summary>
        private const string CertificateKey = "AID-123-JOBSTEST";
        private string _folder;

        /// <summary>
        /// Dequeue throws when the queue is empty, so a showing the test did not script fails the
        /// test.
        /// </summary>
        private class ScriptedActivationDialog : ActivationDialogBase
        {
            public readonly Queue<DialogResult> Results = new Queue<DialogResult>();
            public int Shown;

            public override DialogResult ShowDialog(LicensedFeature feature)
            {
                Shown++;
                return Results.Dequeue();
            }
        }

        /// <summary>
        /// It ignores the result code and the details and only replays its queue.
        /// </summary>
        private class ScriptedExpiredFeatureDialog : ExpiredFeatureDialogBase
        {
            public readonly Queue<DialogResult> Results = new Queue<DialogResult>();
            public int Shown;

            public override DialogResult ShowDialog(LicensedFeature feature, int resultCode, string[] stateDetails)
            {
                Shown++;
                return Results.Dequeue();
            }
        }

        [SetUp]
        public void SetUp()
        {
            Get.Override.SetProductCompany("RenroDex Tests");
            Get.Override.SetProductKey("JobsTest");
            // A GUID name keeps each test's folder apart from any other run.
            _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(_folder);
            CertificateProvider.LicensePath = _folder;
            License.Key = CertificateKey;
        }

        [TearDown]
        public void TearDown()
        {
            // Clearing the scripted dialogs keeps a test's queues from reaching the next test.
            License.ActivationDialog = null;
            License.ExpiredFeatureDialog = null;
            CertificateProvider.LicensePath = License.BasePath;
            // The recursive delete also removes the .lic copies that Install made.
            Directory.Delete(_folder, true);
        }

        private string WriteFile(string name, string text)
        {
            string file = Path.Combine(_folder, name);
            File.WriteAllText(file, text);
            return file;
        }

        private string MakeSourceFile()
        {
            // It has one FEATURE line for Reports, version 1.0, which expires on 31-dec-2030.
            return WriteFile("source.txt", "FEATURE Reports vendor 1.0 31-dec-2030 SIGN=1\n");
        }

        [Test]
        public void ProviderFromKey()
        {
            // The leading space and the lowercase prefix are still accepted, and checking a key
            // leaves the current Key and provider as they were.
            Assert.IsTrue(License.IsValidKey(" aid-1-lowercase"));
            Assert.IsInstanceOfType(typeof(CertificateProvider), License.Provider);
            Assert.AreEqual(CertificateKey, License.Key);

            // Without a '-' the key falls to the DefaultProvider, and IsValidKey rejects it.
            License.Key = "AID123";
            Assert.IsInstanceOfType(typeof(DefaultProvider), License.Provider);
            Assert.IsFalse(License.IsValidKey("AID123"));
        }

        [Test]
        public void InstallCopiesUnderUniqueNames()
        {
            Assert.IsFalse(License.IsActivated);
            string source = MakeSourceFile();

            // Install copies into the licence folder under the product key's name, so the first
            // copy is JobsTest.lic.
            Assert.IsTrue(License.Install(source));
            Assert.IsTrue(License.IsActivated);
            // A second install leaves the first copy in place and writes under the next free name
            // with the suffix aa.
            Assert.IsTrue(License.Install(source));

            string first = Path.Combine(_folder, "JobsTest.lic");
            string second = Path.Combine(_folder, "JobsTestaa.lic");
            CollectionAssert.AreEquivalent(new[] { first, second }, CertificateProvider.LicenseFiles);
            // The copy has CRLF where the source had LF, so Install writes the lines again rather
            // than copying the bytes.
            Assert.AreEqual("FEATURE Reports vendor 1.0 31-dec-2030 SIGN=1\r\n", File.ReadAllText(second));
        }

        [Test]
        public void ExpirationDate()
        {
            WriteFile("a.lic", "FEATURE Reports vendor 1.0 31-dec-2030 SIGN=1\n");
            var feature = new LicensedFeature("Reports", "1.0");

            Assert.AreEqual(new DateTime(2030, 12, 31), feature.ExpirationDate);
            // For example, if today is 29-dec-2030, the 2030 date is 2 whole days away.
            Assert.AreEqual((new DateTime(2030, 12, 31) - DateTime.Now.Date).Days, feature.DaysUntilExpires);
        }

        [Test]
        public void ExpiryDateRules()
        {
            // Reports expires in 2029 here and in 2030 in b.lic; "permanent" and the years 0 and
            // 00 mark a feature that never expires.
            WriteFile("a.lic", "FEATURE Reports vendor 1.0 1-jan-2029 SIGN=1\nFEATURE Charts vendor 1.0 permanent SIGN=2\n" +
                               "FEATURE Maps vendor 1.0 1-jan-0 SIGN=3\nFEATURE Grid vendor 1.0 1-jan-00 SIGN=4\n");
            WriteFile("b.lic", "FEATURE Reports vendor 1.0 31-dec-2030 SIGN=5\nFEATURE Broken vendor 1.0 31-foo-2030 SIGN=6\n");

            // The latest date of all the files wins.
            Assert.AreEqual(new DateTime(2030, 12, 31), new LicensedFeature("Reports", "1.0").ExpirationDate);
            Assert.AreEqual(DateTime.MaxValue, new LicensedFeature("Charts", "1.0").ExpirationDate);
            Assert.AreEqual(DateTime.MaxValue, new LicensedFeature("Maps", "1.0").ExpirationDate);
            Assert.AreEqual(DateTime.MaxValue, new LicensedFeature("Grid", "1.0").ExpirationDate);
            // A date that can't be read, a feature in no file and one of another version give MinValue.
            Assert.AreEqual(DateTime.MinValue, new LicensedFeature("Broken", "1.0").ExpirationDate);
            Assert.AreEqual(DateTime.MinValue, new LicensedFeature("Missing", "1.0").ExpirationDate);
            Assert.AreEqual(DateTime.MinValue, new LicensedFeature("Reports", "2.0").ExpirationDate);
            // If no date is found, DaysUntilExpires is int.MinValue rather than a count from
            // MinValue.
            Assert.AreEqual(int.MinValue, new LicensedFeature("Missing", "1.0").DaysUntilExpires);
        }

        [Test]
        public void FeatureCheckIsCachedUntilInstall()
        {
            var feature = new LicensedFeature("CachedFeature", "1.0");
            // This first check stores its result in the feature.
            Assert.IsFalse(feature.IsEnabled);

            // A library file that fails the integrity check makes the next real check throw.
            string library = License.BasePath + appldbio.LibraryName;
            File.WriteAllText(library, "not the vendor's library");
            try
            {
                // The bad library is now in place, yet the check still returns false without
                // throwing, because the stored result is used.
                Assert.IsFalse(feature.IsEnabled);
                // Install drops the stored result, so the next IsEnabled loads the library again
                // and fails its integrity check.
                License.Install(MakeSourceFile());
                Assert.Throws<BadImageFormatException>(delegate { bool enabled = feature.IsEnabled; });
            }
            finally
            {
                // If the bad library stayed, every later real check would throw.
                File.Delete(library);
            }
        }

        [Test]
        public void ValidateStopsOnCancel()
        {
            var activation = new ScriptedActivationDialog();
            activation.Results.Enqueue(DialogResult.Cancel);
            License.ActivationDialog = activation;

            // While the product is not activated, Validate shows the activation dialog first, and
            // Cancel ends it with false after one showing.
            Assert.IsFalse(new LicensedFeature("Reports", "1.0").Validate());
            Assert.AreEqual(1, activation.Shown);
        }

        [Test]
        public void ValidateRules()
        {
            var activation = new ScriptedActivationDialog();
            var expired = new ScriptedExpiredFeatureDialog();
            License.ActivationDialog = activation;
            License.ExpiredFeatureDialog = expired;
            var feature = new LicensedFeature("Reports", "1.0");

            // Closing the activation dialog without Cancel still fails while not activated.
            activation.Results.Enqueue(DialogResult.OK);
            // OK closes the dialog, but the product is still not activated, so Validate fails
            // without showing the expired-feature dialog.
            Assert.IsFalse(feature.Validate());
            Assert.AreEqual(0, expired.Shown);

            // Once activated, Retry and a non-Cancel activation check the feature again.
            License.Install(MakeSourceFile());
            expired.Results.Enqueue(DialogResult.Retry);
            activation.Results.Enqueue(DialogResult.OK);
            expired.Results.Enqueue(DialogResult.Retry);
            activation.Results.Enqueue(DialogResult.Cancel);
            // The feature check fails, then Retry, activation OK and a new check; it fails again,
            // then Retry and activation Cancel, so Validate returns false. Across the test that
            // makes 2 expired showings and 1+2=3 activation showings.
            Assert.IsFalse(feature.Validate());
            Assert.AreEqual(2, expired.Shown);
            Assert.AreEqual(3, activation.Shown);

            expired.Results.Enqueue(DialogResult.OK);
            // OK from the expired dialog ends Validate without showing activation; the activation
            // queue is empty, so a showing would have thrown.
            Assert.IsFalse(feature.Validate());
            Assert.AreEqual(3, expired.Shown);
        }

        [Test]
        public void ComputerIDRemembersKey()
        {
            // Reading ComputerID records the current key in the license.settings store.
            string id = License.ComputerID;

            Assert.IsNotNull(id);
            var settings = new Settings("license.settings");
            Assert.AreEqual(CertificateKey, settings.GetDefaultValue());
            // The key becomes the default value and is also stored as a name with the value
            // "True".
            Assert.AreEqual("True", settings.GetValue(CertificateKey));
        }

        [Test]
        public void CurrentStateDetails()
        {
            License.Install(MakeSourceFile());
            string licenseFile = Path.Combine(_folder, "JobsTest.lic");

            string[] details = License.Provider.CurrentStateDetails;

            // Each details line is a label and a value joined by a tab: the unique ID, then the
            // active file, then the licence files.
            Assert.AreEqual(Providers.Certificate.Resources.Text.UniqueID + '\t' + License.Provider.UniqueIdentifier, details[0]);
            Assert.AreEqual(Providers.Certificate.Resources.Text.ActiveFile + '\t' + licenseFile, details[1]);
            Assert.AreEqual(Providers.Certificate.Resources.Text.LicenseFiles + '\t' + licenseFile, details[2]);
        }

        [Test]
        public void LicenseErrorDialogShowsDetailsAndAsksForActivation()
        {
            var dialog = new LicenseErrorDialog();
            string details = null;
            // A Windows Forms timer ticks on the message loop, so the tick runs inside
            // ShowDialog's modal loop once the dialog is up.
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // The timer is stopped first so the clicks run only once.
                timer.Stop();
                ((Button)dialog.Controls["buttonDetails"]).PerformClick();
                // The text is taken only if the details button made the pane visible; otherwise
                // details stays null and the checks below fail.
                if (dialog.Controls["details"].Visible) details = dialog.Controls["details"].Text;
                ((Button)dialog.Controls["buttonSoftwareActivation"]).PerformClick();
            };
            timer.Start();

            // The software activation button closes the dialog with Retry, and the details end
            // with the given state lines after a newline.
            Assert.AreEqual(DialogResult.Retry, dialog.ShowDialog(new LicensedFeature("Reports", "1.0"), 7, new[] { "state" }));
            StringAssert.Contains(CertificateKey, details);
            StringAssert.EndsWith(Environment.NewLine + "state", details);
        }

        [Test]
        public void UniqueLicenseFileNameStepsItsLetters()
        {
            WriteFile("key.lic", "");
            for (char c = 'a'; c <= 'z'; c++) WriteFile("keya" + c + ".lic", "");
            // key.lic and keyaa to keyaz are taken, so the second letter runs past z and the first
            // steps on, which gives keyba.
            Assert.AreEqual(Path.Combine(_folder, "keyba.lic"), CertificateProvider.GetUniqueLicenseFileName(Path.Combine(_folder, "key.lic")));

            // A name that already carries a letter pair starts again from its base.
            File.Delete(Path.Combine(_folder, "keyac.lic"));
            // Starting from keyab, the suffix is dropped and the search begins again at aa; keyaa
            // and keyab exist, so keyac is the first free name.
            Assert.AreEqual(Path.Combine(_folder, "keyac.lic"), CertificateProvider.GetUniqueLicenseFileName(Path.Combine(_folder, "keyab.lic")));
        }
    }
}
