using NUnit.Framework;
using RenroDex.Licensing.Util;

namespace RenroDex.Licensing.Util.UnitTest {
    /// <summary>
    ///This is a test class for RenroDex.Licensing.Util.Get and is intended
    ///to contain all RenroDex.Licensing.Util.Get Unit Tests
    ///</summary>
    [TestFixture]
    public class GetTest {

        /// <summary>
        /// Test the getting of Mac Addresses.
        /// </summary>
        [Test, Ignore("Needs WMI, which Mono does not implement")]
        public void MACAddresses() {
            Assert.IsNotNull(Get.MACAddresses);
        }

        /// <summary>
        /// Test the getting of the product key from the product name.
        /// </summary>
        [Test]
        public void DefaultProductName() {
            // With no override set, a product name must still come from the default source.
            Get.Override.SetProductName(null);
            Assert.IsNotNull(Get.ProductName);
        }

        /// <summary>
        /// Test the getting of the Product Name.
        /// </summary>
        [Test]
        public void ProductName() {
            var productName = "ClearSurveyor";
            Get.Override.SetProductName(productName);
            // The stored product name is returned as set.
            Assert.AreEqual("ClearSurveyor", Get.ProductName);
        }

        /// <summary>
        /// Test the getting of Product Display Name.
        /// </summary>
        [Test]
        public void DefaultProductDisplayName() {
            Get.Override.SetProductName(null);
            Get.Override.SetProductDisplayName(null);
            Assert.That(Get.ProductDisplayName, Is.Not.Null);
        }

        /// <summary>
        /// Test the getting and settings of the Product Display Name.
        /// </summary>
        [Test]
        public void ProductDisplayName() {
            Get.Override.SetProductDisplayName("ClearSurveyor");
            Assert.AreEqual("ClearSurveyor", Get.ProductDisplayName);

            Get.Override.SetProductDisplayName(null);
            Get.Override.SetProductName("clearsurveyor");
            // With no display name override, the display name is derived from the product name in
            // title case.
            Assert.AreEqual("Clearsurveyor", Get.ProductDisplayName);
        }

        /// <summary>
        /// Test the getting of Product Version.
        /// </summary>
        [Test]
        public void DefaultProductVersion() {
            Get.Override.SetProductVersion(null);
            Assert.IsNotNull(Get.ProductVersion);
        }

        /// <summary>
        /// Test the getting and setting of Product Version.
        /// </summary>
        [Test]
        public void ProductVersion() {
            Get.Override.SetProductVersion("1.0.0.0");
            Assert.AreEqual("1.0.0.0", Get.ProductVersion);
        }

        /// <summary>
        /// Test the getting of Product Company.
        /// </summary>
        [Test]
        public void DefaultProductCompany() {
            Get.Override.SetProductCompany(null);
            Assert.IsNotNull(Get.ProductCompany);
        }

        /// <summary>
        /// Test the getting and setting of Product Company.
        /// </summary>
        [Test]
        public void ProductCompany() {
            Get.Override.SetProductCompany("Evsato USA, Inc.");
            Assert.AreEqual("Evsato USA, Inc.", Get.ProductCompany);
        }

        /// <summary>
        /// Test the getting of the string used to identify product.  This is 
        /// the product name, minus the version specifiers.  
        /// </summary>
        [Test]
        public void DefaultProductKey() {
            Get.Override.SetProductKey(null);
            Assert.IsNotNull(Get.ProductKey);
        }

        /// <summary>
        /// Test the getting and setting of the string used to identify product.  This is 
        /// the product name, minus the version specifiers.  
        /// </summary>
        [Test]
        public void ProductKey() {
            Get.Override.SetProductKey("clearsurveyor");
            Assert.That(Get.ProductKey, Is.EqualTo("clearsurveyor"));

            Get.Override.SetProductKey(null);
            Get.Override.SetProductName("clearsurveyor");
            Assert.That(Get.ProductKey, Is.EqualTo("clearsurveyor"));

            Get.Override.SetProductName("clearsurveyor71");
            // Digits are kept: "clearsurveyor71" gives "clearsurveyor71".
            Assert.That(Get.ProductKey, Is.EqualTo("clearsurveyor71"));
        }
    }
}
