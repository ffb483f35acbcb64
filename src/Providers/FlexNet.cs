/*
 * Holds FlexNet checkout policy flags and result codes, plus a helper that sets a FlexNet
 * environment variable for the current process.
 */
using System;
using System.Runtime.CompilerServices;

namespace RenroDex.Licensing.Providers
{
    internal static class FlexNet
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DisableBrowseForLicenseDialog()
        {
            Environment.SetEnvironmentVariable("LM_LICENSE_NONONODE_IGNORE", "1");
        }

        public static class Policy
        {
            /// <summary>
            /// Bit flags; CertificateProvider combines both with '|', giving 0x0801.
            /// </summary>
            public const int LM_RESTRICTIVE = 0x0001;
            public const int LM_CHECK_BADDATE = 0x0800;
        }
        public static class ResultCode
        {
            /// <summary>
            /// Only this code counts as success in CertificateProvider.
            /// </summary>
            public const int LM_NOERROR = 0;
            public const int LM_CANTCONNECT = -15;
            public const int LM_BADCHECKSUM = -59;
        }
    }
}
