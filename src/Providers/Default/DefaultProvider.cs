/*
 * Exposes CertificateProvider through its protected parameterless constructor, so it is created
 * without a license key and without key validation.
 */
using System.Runtime.CompilerServices;
using RenroDex.Licensing.Providers.Certificate;

namespace RenroDex.Licensing.Providers.Default
{
    internal class DefaultProvider : CertificateProvider
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DefaultProvider(){}
    }
}
