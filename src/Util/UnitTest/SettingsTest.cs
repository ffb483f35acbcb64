/*
 * Exercises Settings by writing, reading and deleting named values and the default value under one
 * path, expecting null for anything absent or deleted.
 */
using RenroDex.Licensing.Util;
using NUnit.Framework;

namespace RenroDex.Licensing.Util.UnitTest
{
    [TestFixture]
    public class SettingsTest
    {
        /// <summary>
        /// One instance is built in the fixture constructor and used by every test below.
        /// </summary>
        private readonly Settings settings;

        public SettingsTest()
        {
            settings = new Settings(@"Temp\SettingsTest");
        }

        [Test]
        public void SetValue()
        {
            settings.SetValue(@"Foo", "Bar");
            Assert.AreEqual("Bar", settings.GetValue(@"Foo"));
        }

        [Test]
        public void GetValue()
        {
            // A name that was never set reads back as null rather than throwing.
            Assert.IsNull(settings.GetValue("DoesNotExist"));
        }

        [Test]
        public void DeleteValue()
        {
            settings.SetValue(@"ToBeDeleted", "Whatever");
            // Deleting must remove the value, not blank it, since the next read expects null.
            settings.DeleteValue(@"ToBeDeleted");
            Assert.IsNull(settings.GetValue(@"ToBeDeleted"));
        }

        [Test]
        public void SetGetDefaultValue()
        {
            settings.SetDefaultValue("Test Value");
            Assert.AreEqual("Test Value", settings.GetDefaultValue());
        }

        [Test]
        public void DeleteDefaultValue()
        {
            settings.SetDefaultValue("Test Value");
            // The default value follows the same rule: once deleted it reads back as null.
            settings.DeleteDefaultValue();
            Assert.IsNull(settings.GetDefaultValue());
        }
    }
}
