using System;
using System.IO;
using System.Resources;

namespace RenroDex.Licensing.Providers.TrustedStorage
{
    /// <summary>
    /// Provides ATLicense.dat activation interface methods that invoke the
    /// RenroDex Activation Utility provided by a KeyGen installation.
    /// </summary>
    internal static class TrustedStorage
    {
        private enum ActivationState
        {
            Unknown,
            NotActivated,
            Activated
        }

        /// <summary>
        /// Kept for the life of the process; only ProcessResponse sets it back to Unknown.
        /// </summary>
        private static ActivationState activationState = ActivationState.Unknown;

        /// <summary>
        /// Invokes Appact with the /print switch and returns its output
        /// as a string.
        /// </summary>
        /// <returns>The string returned by an invocation of Appact with
        /// the /print switch.</returns>
        public static string View()
        {
            // The result of Executue is ignored, so whatever output exists is returned even when
            // the utility failed.
            AppActUtil.Executue(@"/print");
            return AppActUtil.Output;
        }

        public static bool IsActivated
        {
            get
            {
                // If /print fails, the state stays Unknown and the next read tries again; until
                // then this reports not activated.
                if (activationState == ActivationState.Unknown &&
                    AppActUtil.Executue("/print"))
                {
                    // Output mentioning an entitlement ID is read as not activated; any other
                    // successful output counts as activated.
                    activationState = AppActUtil.Output.Contains("License entitlement with ID") == true
                                          ? ActivationState.NotActivated
                                          : ActivationState.Activated;
                }
                return activationState == ActivationState.Activated;
            }
        }

        /// <summary>
        /// Issues a fulfillment request to the activation server.
        /// </summary>
        /// <param name="asrFile">A file containing an activation service request.</param>
        /// <returns>If the service request succeeds, this method returns the asynchronous
        /// reply ID string returned by a sucessful request.</returns>
        /// <exception cref="ApplicationException">If the underlying Activation Utility fails, then
        /// this method throws an exception whose message contains the reason for the failure.</exception>
        public static string GenerateActivationRequest(string asrFile)
        {
            // The reply ID is the text between the first and second colon; for example "Reply ID:
            // 12345" gives "12345". It must start with a digit.
            if (AppActUtil.Executue("/co \"" + StripQuotes(asrFile) + "\"") &&
                AppActUtil.Output.Contains(": "))
            {
                var replyID = AppActUtil.Output.Split(':')[1].Trim();
                if (replyID.Length > 0 && char.IsDigit(replyID[0]))
                    return replyID;
            }
            // Reached when the utility fails, the output has no ": ", or the reply does not start
            // with a digit.
            throw new ApplicationException(AppActUtil.Output + " " + ErrorDescription);
        }

        /// <summary>
        /// Requests cancelation of a pending activation.
        /// </summary>
        /// <param name="asrFile">The XML file to use in the cancelation request.</param>
        /// <returns>Returns a success string if the request was successful. Throws an exception on error.</returns>
        /// <exception cref="ApplicationException">If the underlying Activation Utility fails, then
        /// this method throws an exception whose message contains the reason for the failure.</exception>
        public static string CancelActivationRequest(string asrFile)
        {
            string success;
            // On success the utility's output is returned as it stands.
            if (AppActUtil.Executue("/cr \"" + StripQuotes(asrFile) + "\""))
            {
                success = AppActUtil.Output;
            }
            else
            {
                throw new ApplicationException(AppActUtil.Output);
            }
            return success;
        }

        /// <summary>
        /// Asks the activation service for pending activation request IDs that match this installation.
        /// </summary>
        /// <param name="asrFile">The XML file to use.</param>
        /// <returns>Returns the pending activation request ID on success or NULL if none are found. Throws an exception on error.</returns>
        /// <exception cref="ApplicationException">If the underlying Activation Utility fails, then
        /// this method throws an exception whose message contains the reason for the failure.</exception>
        public static string PendingActivationRequest(string asrFile)
        {
            // Output containing "No activation requests" means none are pending, and null is
            // returned.
            if (AppActUtil.Executue("/det \"" + StripQuotes(asrFile) + "\"")
                && !AppActUtil.Output.Contains("No activation requests"))
            {
                // The first space-separated word starting with a digit is taken as the ID with a
                // trailing comma or period removed; "Found 4711." gives "4711".
                var words = AppActUtil.Output.Split(' ');
                for (var i = 0; i < words.Length; i++)
                {
                    var word = words[i];
                    if (word.Length > 0 && char.IsDigit(word[0]))
                       return word.Trim().TrimEnd(',').TrimEnd('.');
                }
            }
            return null; /* none */
        }

        /// <summary>
        /// Requests the Activation Utility to generate an activation request file for a given fulfillment ID.
        /// </summary>
        /// <param name="entitlementID">The fulfillment ID that needs an activation request file.</param>
        /// <param name="destinationFile">The full path to an ASR file in which the Activation Utility may write its request.</param>
        /// <returns>True if successful, false on failure. Usually the only failure is trusted storage has become corrupted.
        /// To reset it, run keygen.</returns>
        public static bool GenerateActivationRequest(string entitlementID, string destinationFile)
        {
            // Deleting first keeps a file left from an earlier run from passing as success, since
            // success is judged only by the file existing afterwards.
            File.Delete(destinationFile);
            AppActUtil.Executue("/c " + StripQuotes(entitlementID) + " \"" + StripQuotes(destinationFile) + "\"");
            return File.Exists(destinationFile);
        }

        /// <summary>
        /// Requests the Activation Utility to generate a return request file for a given fulfillment ID.
        /// </summary>
        /// <param name="fulfillmentID">The fulfillment ID that needs a return request file.</param>
        /// <param name="destinationFile">The full path to an ASR file in which the Activation Utility may write its request.</param>
        /// <returns>True if successful, false on failure. Usually the only failure is trusted storage has become corrupted.
        /// To reset it, run keygen.</returns>
        public static bool GenerateReturnRequest(string fulfillmentID, string destinationFile)
        {
            // Same pattern as above: the old file is removed so only a freshly written one counts
            // as success.
            File.Delete(destinationFile);
            AppActUtil.Executue("/cr " + StripQuotes(fulfillmentID) + " \"" + StripQuotes(destinationFile) + "\"");
            return File.Exists(destinationFile);
        }

        /// <summary>
        /// Requests the Activation Utility to generate a "repair" activation request file for a given fulfillment ID.
        /// <para>
        ///  You might use this if trusted storage is becomes corrupted to obtain a replacement using the tool.
        /// </para>
        /// </summary>
        /// <param name="fulfillmentID">The fulfillment ID that needs a repair request file.</param>
        /// <param name="destinationFile">The full path to an ASR file in which the Activation Utility may write its request.</param>
        /// <returns>True if successful, false on failure. Usually the only failure is trusted storage has become corrupted.
        /// To reset it, run keygen.</returns>
        public static bool GenerateRepairRequest(string fulfillmentID, string destinationFile)
        {
            // Same pattern as above: the old file is removed so only a freshly written one counts
            // as success.
            File.Delete(destinationFile);
            AppActUtil.Executue("/cu " + StripQuotes(fulfillmentID) + " \"" + StripQuotes(destinationFile) + "\"");
            return File.Exists(destinationFile);
        }

        public static bool ProcessResponse(string responseFile)
        {
            // Reset before processing, even if it fails, so the next IsActivated read runs /print
            // again and sees the new state.
            activationState = ActivationState.Unknown;
            return AppActUtil.Executue("/r \"" + StripQuotes(responseFile) + "\"");
        }

        internal static string ErrorDescriptionFor(int errorCode)
        {
            // Descriptions are keyed by the decimal error code, so code 7 looks up "7"; an unknown
            // code gives an empty string.
            var resources = new ResourceManager(typeof (TrustedStorage).Namespace + ".Resources.ErrorDescriptions",
                                                typeof(TrustedStorage).Assembly);
            return resources.GetString(errorCode.ToString()) ?? string.Empty;
        }

        /// <summary>
        /// Returns a human readable version of the error code returned by the most recent
        /// activation request.
        /// </summary>
        public static string ErrorDescription
        {
            get
            {
                // Reflects only the most recent utility invocation, so read it right after the
                // call whose failure is being reported.
                return ErrorDescriptionFor(AppActUtil.Error);
            }
        }

        private static string StripQuotes(string value)
        {
            // Embedded quotes are removed so a value wrapped in quotes stays one command-line
            // argument; null passes through.
            return value == null ? null : value.Replace("\"", string.Empty);
        }
    }
}
