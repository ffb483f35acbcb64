/*
 * Checks FeatureStatusCache as a store of FeatureStatus values keyed by feature: reading a null or
 * absent key gives null instead of throwing, assignments store and replace entries per feature,
 * and Clear empties the cache.
 */
using NUnit.Framework;

namespace RenroDex.Licensing.Util.UnitTest
{
    [TestFixture]
    public class FeatureStatusCacheTest
    {
        #region Clear

        [Test]
        public void Clear()
        {
            FeatureStatusCache cache = new FeatureStatusCache();
            LicensedFeature feature = new LicensedFeature("TestFeature", "1.0");
            cache[feature] = new FeatureStatus(true, 0);

            cache.Clear();
            // After Clear, the previously stored feature reads as null, the same result as a key
            // that was never added.
            Assert.IsNull(cache[feature]);
        }

        #endregion

        #region Indexer

        /// <summary>
        /// A nested fixture whose SetUp builds a new cache before each test, so entries written in
        /// one test cannot be seen by another.
        /// </summary>
        [TestFixture]
        public class FeatureStatusCacheTest_Indexer
        {
            private FeatureStatusCache cache;

            [SetUp]
            public void SetUp()
            {
                cache = new FeatureStatusCache();
            }

            [Test]
            public void Null()
            {
                Assert.IsNull(cache[null]);
            }

            [Test]
            public void NotFound()
            {
                Assert.IsNull(cache[new LicensedFeature("MissingFeature", "1.0")]);
            }

            [Test]
            public void Indexer()
            {
                LicensedFeature first = new LicensedFeature("FeatureA", "1.0");
                cache[first] = new FeatureStatus(true, 0);
                Assert.IsTrue(cache[first].Enabled);
                Assert.AreEqual(cache[first].ResultCode, 0);

                // A second feature with a different name and version gets its own status, read
                // back with its own values.
                LicensedFeature second = new LicensedFeature("FeatureB", "2.0");
                cache[second] = new FeatureStatus(false, 123);
                Assert.IsFalse(cache[second].Enabled);
                Assert.AreEqual(cache[second].ResultCode, 123);
            }

            [Test]
            public void Overwrite()
            {
                LicensedFeature feature = new LicensedFeature("FeatureC", "1.0");
                cache[feature] = new FeatureStatus(true, 0);
                Assert.IsTrue(cache[feature].Enabled);
                Assert.AreEqual(cache[feature].ResultCode, 0);

                // Assigning again under the same feature replaces the stored status, so reads now
                // return false and 123.
                cache[feature] = new FeatureStatus(false, 123);
                Assert.IsFalse(cache[feature].Enabled);
                Assert.AreEqual(cache[feature].ResultCode, 123);
            }
        }

        #endregion
    }
}
