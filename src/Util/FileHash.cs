using System.IO;
using System.Security.Cryptography;

namespace RenroDex.Licensing.Util
{
    /// <summary>
    /// Provides file hash services.
    /// </summary>
    internal class FileHash
    {
        /// <summary>
        /// Hashes the file's bytes with SHA-1, so a match means identical contents, not an
        /// identical name or timestamp.
        /// </summary>
        private readonly string _fileName;

        /// <summary>
        /// Initializes a new instance of FileHash to operate on the specified file.
        /// </summary>
        /// <param name="fileName">The name of a file to process.</param>
        public FileHash(string fileName)
        {
            _fileName = fileName;
        }

        /// <summary>
        /// Determines if the hash of the file referenced by this instance matches something
        /// that is believed to be correct.
        /// </summary>
        /// <param name="expected">A correct hash.</param>
        /// <returns>True if the file hash for this file matches the specified hash.</returns>
        public bool Matches(byte[] expected)
        {
            var actual = Compute();
            // An unreadable file or a null expected hash gives false instead of throwing.
            if (actual == null || expected == null) return false;
            // Checking the length first keeps the loop from indexing past the end of expected.
            if (actual.Length != expected.Length) return false;
            for (var i = 0; i < actual.Length; i++)
            {
                if (actual[i] != expected[i]) return false;
            }
            return true;
        }

        /// <summary>
        /// Computes the file hash for this instance.
        /// </summary>
        /// <returns>The file hash for this instance</returns>
        public byte[] Compute()
        {
            try
            {
                using (Stream stream = File.OpenRead(_fileName))
                {
                    // SHA-1 always yields 20 bytes, so an expected hash of any other length never
                    // matches.
                    return new SHA1CryptoServiceProvider().ComputeHash(stream);
                }
            }
            catch
            {
                // Any failure, such as a missing file, denied access or a null name, becomes null.
                return null;
            }
        }
    }
}
