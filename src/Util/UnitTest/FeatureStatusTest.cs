/*
 * Checks that FeatureStatus keeps the enabled flag and result code given to its constructor, for
 * the pairs true/0 and false/123.
 */
using NUnit.Framework;

namespace RenroDex.Licensing.Util.UnitTest
{
    [TestFixture]
    public class FeatureStatusTest
    {
        #region Constructor

        [Test]
        public void Constructor()
        {
            FeatureStatus status = new FeatureStatus(true, 0);
            Assert.IsTrue(status.Enabled);
            Assert.AreEqual(status.ResultCode, 0);

            status = new FeatureStatus(false, 123);
            Assert.IsFalse(status.Enabled);
            Assert.AreEqual(status.ResultCode, 123);
        }

        #endregion
    }
}
