/*
 * Exercises TimeExpiringCache through its indexer, Expired, Clear and ResetExpiration. A new cache
 * counts as expired until a set or ResetExpiration stamps its reset time, and a get on an expired
 * cache clears every entry. Timing tests sleep 100 ms against a 5 ms expiration, while the nested
 * tester replaces the clock so that ticks at the Int32 limits can be set exactly.
 */
using System;
using System.Threading;
using NUnit.Framework;
using RenroDex.Licensing.Util;

namespace RenroDex.Licensing.Util.UnitTest {
    /// <summary>
    /// Tests for <see cref="TimeExpiringCache"/>.
    /// </summary>
    [TestFixture]
    public class TimeExpiringCacheTest {
        /// <summary>
        /// CurrentTick returns the public currentTick field instead of Environment.TickCount, so
        /// tests move time by assignment.
        /// </summary>
        private class TimeExpiringCacheTester : TimeExpiringCache {
            public int currentTick;

            public TimeExpiringCacheTester(int expirationMilliseconds)
                : base(expirationMilliseconds) {
            }

            protected override int CurrentTick {
                get {
                    return currentTick;
                }
            }
        }

        [Test]
        public void Defaults() {
            var target = new TimeExpiringCache();
            Assert.IsTrue(target.Expired);
        }

        [Test]
        public void ZeroExpiration() {
            var target = new TimeExpiringCache(0);
            Assert.IsTrue(target.Expired);

            // With zero expiration the difference right after a reset is 0, and 0 >= 0 counts as
            // expired.
            target.ResetExpiration();
            Assert.IsTrue(target.Expired);
        }


        [Test]
        public void NotExpired() {
            var target = new TimeExpiringCache();
            target.ResetExpiration();
            Assert.IsFalse(target.Expired);
        }

        [Test]
        public void Expired() {
            var target = new TimeExpiringCache(5);
            target.ResetExpiration();
            System.Threading.Thread.Sleep(100);
            Assert.IsTrue(target.Expired);
        }

        [Test]
        public void DoesNotContain() {
            var target = new TimeExpiringCache();
            // A fresh cache is expired, so the get returns null before the key is even looked up.
            Assert.IsNull(target["key"]);
        }

        [Test]
        public void Contains() {
            var target = new TimeExpiringCache();
            target["key"] = 123;
            Assert.AreEqual(123, target["key"]);
        }

        [Test]
        public void ExpiredValue() {
            var target = new TimeExpiringCache(5);
            target["key"] = 123;
            System.Threading.Thread.Sleep(100);
            Assert.IsNull(target["key"]);
        }

        [Test]
        public void ExpiredValues() {
            var target = new TimeExpiringCache(5);
            target["key1"] = "value1";
            target["key2"] = "value2";
            System.Threading.Thread.Sleep(100);
            Assert.IsNull(target["key1"]);
            Assert.IsNull(target["key2"]);
        }

        [Test]
        public void ValueStillExpiredAfterSetOtherValue() {
            var target = new TimeExpiringCache(5);
            target["key1"] = "value1";
            target["key2"] = "value2";
            System.Threading.Thread.Sleep(100);
            // This first get clears the whole table; setting key3 later restamps the timer but
            // cannot restore key1.
            Assert.IsNull(target["key1"]);
            Assert.IsNull(target["key2"]);
            target["key3"] = "value3";
            Assert.IsNotNull(target["key3"]);
            Assert.IsNull(target["key1"]);
        }

        [Test]
        public void CurrentTickWrap() {
            var target = new TimeExpiringCacheTester(5);
            target.currentTick = Int32.MaxValue;
            Assert.IsTrue(target.Expired);

            target.ResetExpiration();
            Assert.IsFalse(target.Expired);

            target.currentTick = Int32.MinValue;
            // Reset at 2147483647, now -2147483648: the long difference is 4294967295, far past 5,
            // so the cache is expired.
            Assert.IsTrue(target.Expired);

            target.currentTick += 10;
            // The check leaves the reset time unchanged, so at -2147483638 the gap is 4294967285
            // and still expired.
            Assert.IsTrue(target.Expired);
        }

        [Test]
        public void Clear() {
            var target = new TimeExpiringCache();
            target["key"] = "value";
            target.Clear();
            // Clear leaves the timer running, so this null comes from the emptied table, not from
            // expiry.
            Assert.IsNull(target["key"]);
        }
    }
}
