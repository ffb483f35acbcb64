using System;
using System.Diagnostics;

namespace RenroDex.Licensing.Providers.TrustedStorage
{
    /// <summary>
    /// Starts AppActUtil process
    /// </summary>
    static class AppActUtil
    {
        /// <summary>
        /// Results are per thread, so Success, Output and Error reflect the last call made on the
        /// current thread only.
        /// </summary>
        [ThreadStatic]
        static bool success;
        [ThreadStatic]
        static string output;
        [ThreadStatic]
        static int error;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool Executue(string command)
        {
            success = false;
            // Error is not reset here. It is reset by ParseErrorCode, which only runs after the
            // process starts.
            output = null;
            using (Process process = CreateAppActUtilProcess(command))
            {
                // The output is read to its end before the wait, so output larger than the pipe
                // buffer cannot block the child.
                string line;
                while ((line = process.StandardOutput.ReadLine()) != null)
                {
                    output += line + Environment.NewLine;
                }
                process.WaitForExit();
                // Exit code 0 is not enough: output containing the error marker also fails the
                // call. The output is parsed first, so a failing exit still reports its code.
                success = !ParseErrorCode() && (process.ExitCode == 0);
            }
            return success;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool ParseErrorCode()
        {
            error = 0;
            // The output is upper-cased before the match, so the resource text must be upper-case
            // to match.
            if (!Output.ToUpper().Contains(Renrodex.Licensing.Properties.Resources.AppActError))
            {
                return false;
            }
            int pos = Output.IndexOf('(');
            if (pos != -1)
            {
                // Takes the text after the first '(' up to a comma, e.g. "(12, x)" gives 12. If
                // parsing fails, error becomes 0 while the call is still treated as failed.
                Int32.TryParse(Output.Substring(pos + 1).Split(',')[0], out error);
            }
            else
            {
                // -1 means the marker was found but no code could be extracted.
                error = -1;
            }
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Process CreateAppActUtilProcess(string arguments)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = License.BasePath + Renrodex.Licensing.Properties.Resources.AppActUtil;
            startInfo.Arguments = arguments;
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.CreateNoWindow = true;
            startInfo.ErrorDialog = false;
            return Process.Start(startInfo);
        }

        /// <summary>
        /// Gets a value indicating whether last execution completed successfully
        /// </summary>
        public static bool Success { get { return success; } }

        /// <summary>
        /// Gets AppActUtil output
        /// </summary>
        public static string Output { get { return output ?? string.Empty; } }

        /// <summary>
        /// Gets AppActUtil error code
        /// </summary>
        public static int Error { get { return error; } }
    }
}
