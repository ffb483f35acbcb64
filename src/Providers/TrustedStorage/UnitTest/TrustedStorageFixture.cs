using System.IO;
using NUnit.Framework;

namespace RenroDex.Licensing.Providers.TrustedStorage.UnitTest
{
    /// <summary>
    /// Puts the trusted-storage library stand-in beside the assembly for the fixture's run only:
    /// while it is there, every key with a '-' that does not start with RLM gets a
    /// TrustedStorageProvider.
    /// </summary>
    public abstract class TrustedStorageFixture
    {
        private static readonly string Library = License.BasePath + TrustedStorageNativeProviderWrapper.LibraryName;

        [TestFixtureSetUp]
        public void PlaceLibraryStandIn()
        {
            File.Copy(Path.Combine(License.BasePath, Path.Combine("stubs", TrustedStorageNativeProviderWrapper.LibraryName)), Library, true);
        }

        [TestFixtureTearDown]
        public void RemoveLibraryStandIn()
        {
            File.Delete(Library);
        }
    }
}
