using System.Windows.Forms;
using NUnit.Framework;

namespace RenroDex.Licensing.Util.UnitTest
{
    [TestFixture]
    public class PerformTextSubstitutionTest
    {
        #region On

        [SetUp]
        public void SetUp()
        {
            Get.Override.SetProductKey("TestingPK123");
            Get.Override.SetProductName("UnitTesting");
            Get.Override.SetProductDisplayName("TestingDN123");
            Get.Override.SetProductVersion("1.0.0.0");
            Get.Override.SetProductCompany("Current Test.Company");
        }

        [Test]
        public void OnString()
        {
            // should be handled gracefully
            Assert.That(PerformTextSubstitution.On((string)null), Is.Null);
            // Null passes through as null, and an empty string stays empty.
            Assert.That(PerformTextSubstitution.On(""), Is.EqualTo(""));

            // ensure all conditions are handled
            Assert.That(PerformTextSubstitution.On(@"$(ProductKey) $(ProductName) $(ProductDisplayName) $(ProductVersion) $(ProductCompany) {0} {1} {2} {3} {4}"),
                        Is.EqualTo(@"TestingPK123 UnitTesting TestingDN123 1.0.0.0 Current Test.Company {0} {1} {2} {3} {4}"));

            // override the product name to TestingPN123 to validate proper resolution
            Get.Override.SetProductName("TestingPN123");
            // Only $(ProductName) changes with the product name; the rest of the expected output matches the
            // assertion above.
            Assert.That(PerformTextSubstitution.On(@"$(ProductKey) $(ProductName) $(ProductDisplayName) $(ProductVersion) $(ProductCompany) {0} {1} {2} {3} {4}"),
                        Is.EqualTo(@"TestingPK123 TestingPN123 TestingDN123 1.0.0.0 Current Test.Company {0} {1} {2} {3} {4}"));
        }

        [Test]
        public void OnControl()
        {
            // create a control
            Label control = new Label();

            // explicit controls
            control.Text = @"$(ProductKey)";
            // Overrides live in static fields of Get, so values set in one test remain set for
            // later tests in the same run.
            Get.Override.SetProductDisplayName("TestingDN123");

            // perform the operation
            PerformTextSubstitution.On(control);

            // ensure the text was updated
            Assert.That(control.Text, Is.EqualTo("TestingPK123"));
        }

        [Test]
        public void OnForm()
        {
            // create a control
            Form form = new Form();
            Label control = new Label();

            // explicit controls
            form.Text = @"Welcome to $(ProductName) ($(ProductDisplayName))";
            // $(ProductVersion) and $(ProductCompany) resolve to the values SetUp overrides.
            control.Text = @"You have chosen ($(ProductName) $(ProductVersion)/$(ProductCompany)). Please provide your $(ProductKey).";

            // add the control to the form
            form.Controls.Add(control);

            // override
            Get.Override.SetProductName("TestingPN123");
            Get.Override.SetProductDisplayName("TestingDN123");

            // perform the operation
            PerformTextSubstitution.On(form);

            // ensure the text was updated
            Assert.That(form.Text, Is.EqualTo("Welcome to TestingPN123 (TestingDN123)"));
            // Substitution reaches child controls of the form as well as the form's own text.
            Assert.That(control.Text, Is.EqualTo("You have chosen (TestingPN123 1.0.0.0/Current Test.Company). Please provide your TestingPK123."));
        }

        #endregion
    }
}
