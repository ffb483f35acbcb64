using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;

namespace RenroDex.Licensing.Util {
    /// <summary>
    /// Extension methods to simplify type conversions.
    /// </summary>
    public static class ConvertTo {
        /// <summary>
        /// Converts a string into a SecureString
        /// </summary>
        /// <param name="value">The string to convert to a SecureString</param>
        /// <returns>The SecureString.</returns>
        public static SecureString SecureString(string value) {
            var secureString = new SecureString();
            // Throws on null input.
            foreach (char c in value) {
                secureString.AppendChar(c);
            }
            return secureString;
        }

        /// <summary>
        /// Converts a SecureString to a System.String.
        /// </summary>
        /// <param name="value">The SecureString to convert.</param>
        /// <returns>A System.String representation of the SecureString.</returns>
        public static string String(SecureString value) {
            // The BSTR holds the secret in unmanaged memory; the finally block zeroes and frees it
            // even if the copy fails.
            IntPtr bstr = Marshal.SecureStringToBSTR(value);
            try {
                return Marshal.PtrToStringUni(bstr);
            } finally {
                Marshal.ZeroFreeBSTR(bstr);
            }
        }

        /// <summary>
        /// Simple converts Unix line endings into Windows-style line endings
        /// </summary>
        /// <param name="sourceFile">The source file to convert.</param>
        /// <param name="targetFile">The target file to make the converted file</param>
        public static void WindowsTextFormat(string sourceFile, string targetFile) {
            string content;
            using (var reader = new StreamReader(sourceFile)) {
                content = reader.ReadToEnd();
            }
            // WriteLine adds the writer's CRLF newline, so LF, CR and CRLF endings all come out
            // as CRLF on every platform, and the last line gains a terminator.
            using (var writer = new StreamWriter(targetFile) { NewLine = "\r\n" }) {
                string line;
                using (var textReader = new StringReader(content)) {
                    while ((line = textReader.ReadLine()) != null) {
                        writer.WriteLine(line);
                    }
                }
            }
        }

        /// <summary>
        /// Converts the text to title case, capitalizing the first character
        /// and every character that follows white space.
        /// </summary>
        public static string TitleCase(string text) {

            if (string.IsNullOrEmpty(text)) return text;

            // String concatenation in a loop is quadratic; fine for short names.
            string s = string.Empty;
            bool upper = true;
            foreach (char c in text) {
                s += upper ? char.ToUpper(c) : c;
                // Only the first character and characters after white space are raised; all others
                // are left as given, not lowered.
                upper = char.IsWhiteSpace(c);
            }
            return s;
        }
    }
}
