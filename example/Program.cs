// A host application of the licensing library: it sets the licence key, installs a licence file
// when one is given, prints what the library reports and then validates the feature, which shows
// the activation and expired-feature dialogs.
using System;

namespace RenroDex.Licensing.Example
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("usage: Example.exe KEY FEATURE VERSION [LICENSE-FILE]");
                return 2;
            }
            License.Key = args[0];
            if (args.Length > 3)
            {
                Console.WriteLine("Install: " + License.Install(args[3]));
            }
            var feature = new LicensedFeature(args[1], args[2]);
            Console.WriteLine("Provider: " + License.Provider.GetType().Name);
            Console.WriteLine("IsActivated: " + License.IsActivated);
            Console.WriteLine("ComputerID: " + License.ComputerID);
            Console.WriteLine("ExpirationDate: " + feature.ExpirationDate);
            Console.WriteLine("DaysUntilExpires: " + feature.DaysUntilExpires);
            try
            {
                Console.WriteLine("IsEnabled: " + feature.IsEnabled);
                Console.WriteLine("Validate: " + feature.Validate());
            }
            catch (BadImageFormatException ex)
            {
                // The integrity check refuses a native library that is not the vendor's own.
                Console.WriteLine("Feature check refused: " + ex.Message);
                return 1;
            }
            return 0;
        }
    }
}
