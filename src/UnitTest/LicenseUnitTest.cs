/*
 * NUnit tests for the static License facade: provider choice, key handling, key validation, the
 * replaceable activation and expired-feature dialogs, the computer ID and the base path. The tests
 * share static state on License. Key sets a null key and then two keys that match no special form,
 * each leaving the default provider in place. ComputerID sets an empty key before reading the ID.
 * The base-path tests compare License.BasePath with the folder of the executing assembly.
 */
using System;
using System.IO;
using System.Reflection;

using NUnit.Framework;

using RenroDex.Licensing.Providers.Certificate;
using RenroDex.Licensing.Providers.Default;
using RenroDex.Licensing.Providers.TrustedStorage;
using RenroDex.Licensing.UI;

namespace RenroDex.Licensing.UnitTest
{
    [TestFixture]
    public class LicenseUnitTest {
        [Test]
           
        public void Provider()
        {
            Assert.IsNotNull(License.Provider);
        }

        [Test]
           
        public void Key()
        {
            // A null key must read back as null and leave the default provider selected.
            License.Key = null;
            Assert.IsNull(License.Key);
            Assert.IsInstanceOfType(typeof(DefaultProvider), License.Provider);

            // The provider is chosen from the form of the key. This key has neither the
            // certificate prefix nor a delimiter, so it gets the default provider, whose key is
            // null.
            License.Key = "C#C#C#C#C#C#C#C#C#C#C#C#C#C#C#C#C#C#C#C#C#C#C#C#C#C#C#C#C#C#" +
                "NjAwMi4wOS4yMkAyOTk5LjEyLjMxAABVbml0VGVzdEFwcABTZXJpYWxOdW1iZXJBQUFBQUFBQUF" +
                "BQUFBQUFBQUFBQUFBQUFBQUFBQUFBQUFBQUFBQUFBQUFBQUFBQUFBQUFBQUFBQUFBQUFBQUFBQUF" +
                "BQUFBQUFBQUFBQUFBQUFBQUFBPQ==";
            Assert.IsNull(License.Key);
            Assert.IsInstanceOfType(typeof(DefaultProvider), License.Provider);

            // Nor does this one have a delimiter, so it is no trusted-storage key either.
            License.Key = "I*I*69765GABCDEFGnZq5IBJ5IBKZI6JI6KZbRGJ6RGKbSHJdSHKcTIJfTIKeUJLgUJMh" +
                "VKNiVKPjWLPkXMQlYMRmZNSnaNToh8Mpl8NqmAOrm1U7n3ZH6oZH8p3aS9p3cTAUABMaX" +
                "gX2CzEFEY0FAACM4TChxQDC2FGGVWM8RBGGTZGGiTZHFJHFGGFvmMXiupxpZBNQpZBPq" +
                "ZBSrGBFSA3HLwGQDIRs3LLzpQ4wgxBzmzBFsmSa4H8OIKMttVx2Z8jYJK4P34Cut2wQ" +
                "Ah09mx5Ue6u3vS46C4QyLhPC7D543WrhnjBgfTLQmwg97yQzyhR7SMoyaz12HJ3BuxoM" +
                "OILvbk24MDo1xY4SABEXtKB5TXQQcfuwaQZG3JOmPmZNZTo8bB3GlluXn1GjeW99wuso" +
                "vcr5xy058mProHfqWRRTalobYJcbUmq215G81yuOKnU7T08b95fIxpvQjC1G8nfM";

            // The key is still reported as null, so the rejected key was not kept.
            Assert.IsNull(License.Key);
            Assert.IsInstanceOfType(typeof(DefaultProvider), License.Provider);
        }

        [Test]

        public void IsValidKey()
        {
            // Null, empty and arbitrary text are all rejected; this test checks no accepted key.
            Assert.IsFalse(License.IsValidKey(null));
            Assert.IsFalse(License.IsValidKey(String.Empty));
            Assert.IsFalse(License.IsValidKey("not null, not empty, still not a key"));
        }

        [Test]
        public void ActivationDialog()
        {
            // Before any assignment, the facade supplies a default dialog.
            Assert.IsInstanceOfType(typeof(DefaultActivationDialog), License.ActivationDialog);
            DefaultActivationDialog dialog = new DefaultActivationDialog();
            License.ActivationDialog = dialog;
            Assert.AreSame(dialog, License.ActivationDialog);
            // Assigning null restores a default, and the next lines check it is a new instance
            // rather than the one previously set.
            License.ActivationDialog = null;
            Assert.IsInstanceOfType(typeof(DefaultActivationDialog), License.ActivationDialog);
            Assert.AreNotSame(dialog, License.ActivationDialog);
        }

        [Test]
        public void ExpiredFeatureDialog()
        {
            // Same replace-and-reset behaviour as the activation dialog, checked for the
            // expired-feature dialog.
            Assert.IsInstanceOfType(typeof(DefaultExpiredFeatureDialog), License.ExpiredFeatureDialog);
            DefaultExpiredFeatureDialog dialog = new DefaultExpiredFeatureDialog();
            License.ExpiredFeatureDialog = dialog;
            Assert.AreSame(dialog, License.ExpiredFeatureDialog);
            License.ExpiredFeatureDialog = null;
            Assert.IsInstanceOfType(typeof(DefaultExpiredFeatureDialog), License.ExpiredFeatureDialog);
            Assert.AreNotSame(dialog, License.ExpiredFeatureDialog);

            // The expired feature dialog can be configured with its public management API
            DefaultExpiredFeatureDialog theDialog = new DefaultExpiredFeatureDialog();
            // A newly constructed dialog starts with the activation button turned off.
            Assert.IsFalse(theDialog.ShowActivationButton);
            theDialog.ShowActivationButton = true;
            Assert.IsTrue(theDialog.ShowActivationButton);
        }

        [Test]
        public void ComputerID()
        {
            // The computer ID must still be produced with an empty key.
            License.Key = "";
            Assert.IsNotNull(License.ComputerID);
        }

        [Test]
        public void BasePath()
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            // Under shadow copying, Location points at the cached copy. CodeBase, turned into a
            // local path, gives the folder the assembly was loaded from.
            String location = AppDomain.CurrentDomain.ShadowCopyFiles ?
                new Uri(executingAssembly.CodeBase).LocalPath : 
                executingAssembly.Location;
            // The expected value ends with a separator, so a directory named bin becomes bin
            // followed by the separator.
            String dir = Path.GetDirectoryName(location) + Path.DirectorySeparatorChar;
            Assert.AreEqual(dir, License.BasePath);
        }

        [Test]
        public void BasePathBackslashTerminated()
        {
            Assert.IsTrue(License.BasePath.EndsWith(Path.DirectorySeparatorChar.ToString()));
        }

        [Test, Ignore("Needs a Windows drive letter")]
        public void BasePathIsAbsolute()
        {
            // Index 1 is a colon only for paths that start with a drive letter.
            Assert.IsTrue(License.BasePath[1] == ':');
        }

        [Test]
        public void BasePathIsNotShadowCopyFolder()
        {
            string shadowCopyFolder = AppDomain.CurrentDomain.SetupInformation.CachePath;
            // Both sides are lower-cased, so the cache folder is found in BasePath in either
            // casing.
            Assert.IsFalse(License.BasePath.ToLower().Contains(shadowCopyFolder.ToLower()));
        }
    }
}
