/*
 * Wraps the TFS command-line tool behind the Scc/IScc contract and turns its text output into
 * status values. IsStatusValid runs "info" on a path and reports success by exit code alone.
 * Status runs "properties" twice, once on the parent folder and once on the item, and reads each
 * output through GetStatus. The parent's result only matters when it is Rename, in which case it
 * overrides the item's result. The two converters map the raw "Change" and "Lock" words to the
 * enums and are shared with the recursive status parsing.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using Ixvatro.BimlStudio.Extensions.SourceControl;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.Extensions.SourceControl
{
    [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
    [EnvironmentPermission(SecurityAction.InheritanceDemand, Unrestricted = true)]
    public partial class Tf : Scc, IScc
    {
        public Tf(SourceControlOptions options) : base(options) { }

        public string Name
        {
            get { return "TFS"; }
        }

        #region Helper Methods

        /// <summary>
        /// Returns true only when "info" exits with code 0; any exception is logged and yields
        /// false.
        /// </summary>
        public static bool IsStatusValid(SourceControlOptions options, string path)
        {
            try
            {
                string processOutput = string.Empty;
                string error = string.Empty;

                // Non-recursive so that only the path itself is queried, not its children.
                string arguments = BuildCommandLineArguments(options, "info", EnquotePath(path), recursive: false);
                int exitCode = RunProcess(options.ExeLocation, arguments, useShell: true, outputText: out processOutput, isLoggingEnabled: true, errorText: out error);
                // A second argument string built with the password set to "XXX", used only in the
                // log entries below so the real password is not written.
                string debugArguments = BuildCommandLineArguments(new SourceControlOptions { ExeLocation = options.ExeLocation, IsVso = options.IsVso, LockOnCheckout = options.LockOnCheckout, Username = options.Username, Password = "XXX" }, "info", EnquotePath(path), recursive: false);

                if (exitCode == 0)
                {
                    if (!String.IsNullOrWhiteSpace(processOutput))
                    {
                        // Turns the default logger on before writing, so these entries are
                        // recorded even if logging was off.
                        LoggingManager.GetDefaultLoggingManager().IsEnabled = true;
                        LoggingManager.TryDefaultLogStart(true, "Tf Command", debugArguments);
                        LoggingManager.TryDefaultLogStart(true, "Tf Output", "Path : " + path);
                        LoggingManager.TryDefaultLogStart(true, "Tf Output", "Output : " + processOutput);
                        LoggingManager.TryDefaultLogEnd("Tf Output");
                    }
                }
                else if (!String.IsNullOrWhiteSpace(error))
                {
                    LoggingManager.GetDefaultLoggingManager().IsEnabled = true;
                    LoggingManager.TryDefaultLogStart(true, "Tf Command", debugArguments);
                    LoggingManager.TryDefaultLogStart(true, "Tf Error Output", "Path : " + path);
                    LoggingManager.TryDefaultLogStart(true, "Tf Error Output", "Error : " + error);
                    LoggingManager.TryDefaultLogEnd("Tf Error Output");
                }

                // Output and error text only feed the log; the result depends on the exit code
                // alone.
                return 0 == exitCode;
            }
            catch (Exception e)
            {
                string msg = "Path : " + path + " Error: " + e;

                // Exceptions are logged with the full exception text and then fall through to
                // return false.
                LoggingManager.GetDefaultLoggingManager().IsEnabled = true;
                LoggingManager.TryDefaultLogStart(true, "Tf Error Output", msg);
            }

            return false;
        }

        /// <summary>
        /// The match is case-sensitive and exact: "check-in" gives Checkin, "check-out" gives
        /// Checkout, and any other word, including an empty capture, gives None.
        /// </summary>
        private static LockStatus ConvertStringToLockStatus(string lockStatusString)
        {
            LockStatus result = LockStatus.None;
            switch (lockStatusString)
            {
                case "check-in":
                    result = LockStatus.Checkin;
                    break;
                case "check-out":
                    result = LockStatus.Checkout;
                    break;
            }

            return result;
        }

        /// <summary>
        /// The input is lowercased first, so "Edit" and "edit" both match; any word not listed
        /// gives Invalid.
        /// </summary>
        private static SourceControlStatus ConvertStringToStatus(string statusString)
        {
            SourceControlStatus result = SourceControlStatus.Invalid;
            switch (statusString.ToLower())
            {
                case "rename":
                    result = SourceControlStatus.Rename;
                    break;
                case "add":
                    result = SourceControlStatus.Add;
                    break;
                case "delete":
                    result = SourceControlStatus.Delete;
                    break;
                // A pending edit is shown as Checkout.
                case "edit":
                    result = SourceControlStatus.Checkout;
                    break;
                // An item that only carries a lock, or has no pending change, counts as Checkin.
                case "lock":
                case "none":
                    result = SourceControlStatus.Checkin;
                    break;
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Returns (Invalid, None) for a blank path, null when the item's query yields no status,
        /// and otherwise the item's status with the parent's rename applied.
        /// </summary>
        public Tuple<SourceControlStatus, LockStatus> Status(string path)
        {
            if (String.IsNullOrWhiteSpace(path))
            {
                return new Tuple<SourceControlStatus, LockStatus>(SourceControlStatus.Invalid, LockStatus.None);
            }

            var output = String.Empty;
            var error = String.Empty;

            // Will return information about the parent directory, which will tell us the status of any potentially renamed files/folders.
            RunProcess(
                Options.ExeLocation,
                BuildCommandLineArguments(Options, "properties", EnquotePath(Path.GetDirectoryName(path))),
                useShell: true,
                outputText: out output,
                isLoggingEnabled: true,
                errorText: out error);

            // Null when the parent query produced no output; a null parent leaves the item's
            // status unchanged.
            var parentStatus = GetStatus(output);

            // Captures information about the patch that we're attempting to modify
            output = String.Empty;
            // This query uses the default recursive flag, so GetStatus keeps only the first block
            // of its output.
            RunProcess(Options.ExeLocation, BuildCommandLineArguments(Options, "properties", EnquotePath(path)), true, out output, isLoggingEnabled: true, errorText: out error);
            var returnStatus = GetStatus(output);

            // GetStatus returns null only for empty output, so a null here means the command
            // printed nothing.
            if (returnStatus == null)
            {
                return null;
            }

            // The parent is marked as renamed, so we need to update the items status to renamed as well to keep the visual
            // experience. We only change the status from added to renamed. This is to keep the behavior to match TFVC status
            // Modified, renamed -> Added operation
            // Delete, SourceRename -> We modify the record for the folder, rename as delete and then
            // add on the new folder, delete the files separately
            // Rename, edit -> Added operation. 
            if ((parentStatus != null) && (parentStatus.Item1 == SourceControlStatus.Rename))
            {
                // Example: parent Rename and item Checkout gives (Rename, item lock), while parent
                // Rename and item Add keeps Add; the lock status always comes from the item.
                return new Tuple<SourceControlStatus, LockStatus>(
                    returnStatus.Item1 == SourceControlStatus.Add ? returnStatus.Item1 : SourceControlStatus.Rename,
                    returnStatus.Item2);
            }

            return returnStatus;
        }
    }
}
