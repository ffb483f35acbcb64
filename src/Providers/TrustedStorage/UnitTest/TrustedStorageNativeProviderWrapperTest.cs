/*
 * NUnit tests for TrustedStorageNativeProviderWrapper, with setup from TrustedStorageFixture. One
 * asserts the native library is installed; the other asserts its integrity check passes and is
 * ignored by default.
 */
using System.Runtime.CompilerServices;
using NUnit.Framework;

namespace RenroDex.Licensing.Providers.TrustedStorage.UnitTest
{
    [TestFixture]
    public class TrustedStorageNativeProviderWrapperTest : TrustedStorageFixture
    {
        [MethodImpl(MethodImplOptions.NoInlining), Test]
        public void IsInstalled()
        {
            // Fails on any machine where the native library is absent.
            Assert.IsTrue(TrustedStorageNativeProviderWrapper.IsInstalled);
        }

        [MethodImpl(MethodImplOptions.NoInlining), Test, Ignore("Needs the vendor's native library and its SHA-1")]
        public void ValidateIntegrity()
        {
            Assert.IsTrue(TrustedStorageNativeProviderWrapper.ValidateIntegrity());
        }
    }
}
