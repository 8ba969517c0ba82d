/*
 * Fetches the text of a file from TFS, either the latest version or the version in one changeset.
 * GetFileContents picks "print" when Options.IsCmd is set and "view" otherwise; both paths run a
 * non-recursive command with /noprompt and return only the captured standard output. Any exception
 * gives an empty string.
 */
using System;
using Ixvatro.BimlStudio.Extensions.SourceControl;

namespace Ixvatro.Biml.Extensions.SourceControl
{
    public partial class Tf
    {
        /// <summary>
        /// Returns the captured output, which may be empty when the command fails, because error
        /// text is discarded. An exception in either branch also yields an empty string.
        /// </summary>
        public string GetFileContents(string path, string commitId, bool getParent, bool isIncoming, string directoryPath = null)
        {
            try
            {
                return (Options.IsCmd)
                    ? CmdFileContents(path, commitId)
                    : ExeFileContents(path, commitId);
            }
            catch (Exception)
            {
            }

            return string.Empty;
        }

        private string CmdFileContents(string path, string commitId)
        {
            var output = string.Empty;
            var error = string.Empty;

            if (!String.IsNullOrWhiteSpace(path))
            {
                // An empty commit id asks for the current version; a non-empty one adds
                // "/version:C" followed by the id, selecting that changeset.
                if (String.IsNullOrEmpty(commitId))
                {
                    RunProcess(
                        Options.ExeLocation,
                        BuildCommandLineArguments(Options, "print", EnquotePath(path), "/noprompt", recursive: false),
                        useShell: true,
                        outputText: out output,
                        isLoggingEnabled: true,
                        errorText: out error);

                    // Only standard output is returned; error text goes no further than the log.
                    return output;
                }
                else
                {
                    // There is no leading space here, unlike the view variant;
                    // BuildCommandLineArguments puts one after paths.
                    var commitString = "/version:C" + commitId + " /noprompt";
                    RunProcess(
                        Options.ExeLocation,
                        BuildCommandLineArguments(Options, "print", EnquotePath(path), commitString, recursive: false),
                        useShell: true,
                        outputText: out output,
                        isLoggingEnabled: true,
                        errorText: out error);

                    return output;
                }
            }

            // A blank path runs no command and returns an empty string.
            return string.Empty;
        }

        private string ExeFileContents(string path, string commitId)
        {
            var output = string.Empty;
            var error = string.Empty;

            if (!String.IsNullOrWhiteSpace(path))
            {
                // Same branching as the print variant, but with the "view" command.
                if (String.IsNullOrEmpty(commitId))
                {
                    RunProcess(
                        Options.ExeLocation,
                        BuildCommandLineArguments(Options, "view", EnquotePath(path), "/noprompt", recursive: false),
                        useShell: true,
                        outputText: out output,
                        isLoggingEnabled: true,
                        errorText: out error);

                    return output;
                }
                else
                {
                    var commitString = " /version:C" + commitId + " /noprompt";

                    RunProcess(
                        Options.ExeLocation,
                        BuildCommandLineArguments(Options, "view", EnquotePath(path), commitString, recursive: false),
                        useShell: true,
                        outputText: out output,
                        isLoggingEnabled: true,
                        errorText: out error);

                    return output;
                }
            }

            // A blank path returns an empty string without running the tool.
            return string.Empty;
        }
    }
}
