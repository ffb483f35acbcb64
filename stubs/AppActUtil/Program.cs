// Stand-in for the vendor's activation utility, the host program that talks to the activation
// server. It handles only the switches that TrustedStorage sends for the computer ID, the
// activation state, installing a response and the state details. Trusted storage here holds no
// activation, and as a licence server's stand-in it refuses every response.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace AppActUtil
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string command = args.Length > 0 ? args[0] : string.Empty;
            if (command == "/det" && args.Length > 1)
            {
                // A request written by /co keeps its ID on the first line of the request file.
                string id = File.Exists(args[1]) ? File.ReadAllLines(args[1])[0].Trim() : string.Empty;
                Console.WriteLine(id.Length > 0 ? "Pending activation request " + id + "." : "No activation requests are pending.");
                return 0;
            }
            if (command == "/co" && args.Length > 1)
            {
                // The ID is computed from the request's input.
                string asr = args[1];
                string request = Path.GetFileNameWithoutExtension(asr) + " " + Environment.MachineName + " " + DateTime.UtcNow.Ticks;
                string id = BitConverter.ToUInt32(SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(request)), 0).ToString();
                File.WriteAllLines(asr, new[] { id, request });
                Console.WriteLine("Activation request ID: " + id);
                return 0;
            }
            if (command == "/print")
            {
                Console.WriteLine("License entitlement with ID (none): trusted storage holds no activated license.");
                return 0;
            }
            if (command == "/r" && args.Length > 1)
            {
                Console.WriteLine("ERROR: the activation server refused the response (50062, " + Path.GetFileName(args[1]) + ").");
                return 1;
            }
            Console.WriteLine("ERROR: unsupported command (-1, " + command + ").");
            return 1;
        }
    }
}
