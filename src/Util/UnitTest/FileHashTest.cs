/*
 * NUnit tests for FileHash: Compute gives null for an empty or nonexistent path and a value for
 * the test assembly itself, and Matches accepts only the hash that Compute returned.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using NUnit.Framework;

namespace RenroDex.Licensing.Util.UnitTest
{
    [TestFixture]
    public class FileHashTest
    {
        [MethodImpl(MethodImplOptions.NoInlining), Test]
        public void ComputeEmptyFile()
        {
            var target = new FileHash(string.Empty);

            Assert.IsNull(target.Compute());
        }

        [MethodImpl(MethodImplOptions.NoInlining), Test]
        public void ComputeNonExistentFile()
        {
            var target = new FileHash("nonexistent.dll");

            Assert.IsNull(target.Compute());
        }

        [MethodImpl(MethodImplOptions.NoInlining), Test]
        public void Compute()
        {
            var target = new FileHash(Assembly.GetExecutingAssembly().Location);

            Assert.IsNotNull(target.Compute());
        }

        [MethodImpl(MethodImplOptions.NoInlining), Test]
        public void Matches()
        {
            var target = new FileHash(Assembly.GetExecutingAssembly().Location);

            // A null array and a too-short array must both fail to match.
            Assert.IsFalse(target.Matches(null));
            byte[] hash = new byte[] { 0, 1, 2 };
            Assert.IsFalse(target.Matches(hash));
            hash = target.Compute();
            Assert.IsTrue(target.Matches(hash));
        }

        [MethodImpl(MethodImplOptions.NoInlining), Test]
        public void NotMatches()
        {
            var target = new FileHash(Assembly.GetExecutingAssembly().Location);
            byte[] hash = target.Compute();
            // Changing a single byte must break the match; byte addition wraps, so 255 becomes 0
            // and the array length stays the same.
            hash[hash.Length - 1] += 1;

            Assert.IsFalse(target.Matches(hash));
        }
    }
}
