/*
 * Performs the tool's file-level operations (add, check-in, checkout, get, delete, lock, unlock,
 * rename, undo, online and check-in validation) and reports each outcome as a result object or a
 * bool. Each method builds its arguments with BuildCommandLineArguments, runs the tool through
 * RunProcess and treats exit code 0 as success, copying the captured error text into the result.
 * Add and ValidateCheckin turn specific error texts into success or a retry. The dictionary form
 * of Commit first calls Status to find renamed files and folders, then passes an ordered path list
 * to the list form, which runs the check-in and reads the changeset number. Apart from the
 * configured Options, the methods share no state and need no call order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Ixvatro.BimlStudio.Extensions.SourceControl;

namespace Ixvatro.Biml.Extensions.SourceControl
{
    public partial class Tf
    {
        /// <summary>
        /// A "unable to determine the workspace" error is reported as success with an empty
        /// message.
        /// </summary>
        public SourceControlOperationResult Add(IEnumerable<string> paths)
        {
            var output = string.Empty;
            var error = string.Empty;

            // The three-argument overload appends "/recursive". Logging is on, and useShell keeps
            // its default.
            var result = new SourceControlOperationResult
            {
                Succeeded = RunProcess(
                    Options.ExeLocation,
                    BuildCommandLineArguments(Options, "add", EnquotePaths(paths)),
                    outputText: out output,
                    isLoggingEnabled: true,
                    errorText: out error) == 0,

                ErrorMessage = error
            };

            // The error text is never null here, because RunProcess replaces a null error with an
            // empty string. Matching ignores case, so any casing of the workspace message turns
            // the failure into success.
            if (!result.Succeeded && result.ErrorMessage.ToLower().Contains("unable to determine the workspace"))
            {
                return new SourceControlOperationResult
                {
                    Succeeded = true,
                    ErrorMessage = ""
                };
            }

            return result;
        }

        /// <summary>
        /// For renamed files, a renamed parent folder is checked in as well, and the file itself
        /// only if it has pending changes. Other statuses pass straight through.
        /// </summary>
        public SourceControlOperationResult Commit(Dictionary<string, SourceControlStatus> committedFiles, string comment)
        {
            // Holds paths in insertion order, so a renamed folder lands before the file that
            // brought it in. Folder entries are de-duplicated, but file entries are not.
            var fileNames = new List<string>();
            // Caches each parent folder's status, so Status, which runs the tool twice, is called
            // once per folder rather than once per file.
            var folderStatusDictionary = new Dictionary<string, SourceControlStatus>();

            foreach (var kvp in committedFiles)
            {
                var path = kvp.Key;
                var status = kvp.Value;
                var directoryPath = Path.GetDirectoryName(path);

                //We have to checkin folders with a rename first if we are going to checkin
                // or undo changes of a child file, otherwise we will get errors indicating
                // that item undo failed because parent folder has a rename.

                if (status == SourceControlStatus.Rename)
                {
                    if (!folderStatusDictionary.ContainsKey(directoryPath))
                    {
                        // A null result would throw on Item1.
                        folderStatusDictionary[directoryPath] = Status(directoryPath).Item1;
                    }

                    // For example, C:\ws\Proj\a.txt marked Rename whose folder C:\ws\Proj also
                    // reports Rename adds C:\ws\Proj ahead of the file.
                    if (folderStatusDictionary[directoryPath] == SourceControlStatus.Rename)
                    {
                        if (!fileNames.Contains(directoryPath))
                        {
                            fileNames.Add(directoryPath);
                        }
                    }

                    // We also checkin or undo any changes on the original file if the file contains changes:
                    if (Status(path).Item1 != SourceControlStatus.Checkin && (Status(path).Item1 != SourceControlStatus.None))
                    {
                        // The file is added only when its own status is neither Checkin nor None.
                        // Each of the two Status calls in the test runs the tool twice.
                        fileNames.Add(path);
                    }
                }
                else
                {
                    // Any status other than Rename is passed through with no status lookup.
                    fileNames.Add(path);
                }
            }

            return Commit(fileNames, comment);
        }

        public SourceControlOperationResult Commit(IEnumerable<string> pathList, string comment)
        {
            var output = string.Empty;
            var error = string.Empty;

            // Double quotes are turned into single quotes so the comment cannot end the quoted
            // /comment argument early.
            var safeComment = (comment ?? string.Empty).Replace("\"", "'");
            // The command text carries "/saved", and the four-argument overload appends
            // "/recursive" after the comment. A null comment becomes an empty quoted comment here,
            // while the commit object below keeps the original value.
            string arguments = BuildCommandLineArguments(Options, "checkin /saved", EnquotePaths(pathList), " /comment:\"" + safeComment + "\"");
            // useShell is ignored by RunProcess, so Options.IsCmd in practice only switches
            // logging.
            var commitResult = RunProcess(Options.ExeLocation,
                arguments,
                outputText: out output,
                useShell: Options.IsCmd,
                isLoggingEnabled: Options.IsCmd,
                errorText: out error);

            // Exit code 1 with "items were not modified" carries its message on stdout, so that
            // text is surfaced as the error.
            if (commitResult == 1 && output.Contains("items were not modified"))
            {
                // Succeeded still comes out false, because only exit code 0 counts as success.
                error = output;
            }

            SourceControlCommit commit = null;
            if (commitResult == 0)
            {
                // The changeset number is taken from "Changeset #<digits>" in the output. Without
                // it, Commit stays null even on success.
                var regex = new Regex(@"(Changeset #)(\d*)");
                Match match = regex.Match(output);
                if (!string.IsNullOrEmpty(match.Groups[2].Value))
                {
                    // Author and date come from the configured username and the local clock, not
                    // from the output. For example, "Changeset #123 checked in." gives the id
                    // "123".
                    commit = new SourceControlCommit(Options.Username, comment, match.Groups[2].Value, DateTime.Now);
                }
            }

            return new SourceControlOperationResult
            {
                Succeeded = commitResult == 0,
                ErrorMessage = error,
                Commit = commit
            };
        }

        /// <summary>
        /// With logging off by default and the recursive overload, a single checkout adds
        /// "/lock:Checkin" only when LockOnCheckout is set.
        /// </summary>
        public SourceControlOperationResult Checkout(string path)
        {
            // LockStatus.Checkin prints as "Checkin", giving "/lock:Checkin" when LockOnCheckout
            // is set.
            var lockQuery = Options.LockOnCheckout ? "/lock:" + LockStatus.Checkin : string.Empty;

            var output = string.Empty;
            var error = string.Empty;

            var result = new SourceControlOperationResult
            {
                Succeeded = RunProcess(
                    Options.ExeLocation,
                    BuildCommandLineArguments(Options, "checkout", EnquotePath(path), lockQuery),
                    outputText: out output,
                    errorText: out error) == 0,

                ErrorMessage = error
            };

            return result;
        }

        /// <summary>
        /// Appends the same lock argument as single-path Checkout whenever LockOnCheckout is set,
        /// and always passes "/recursive".
        /// </summary>
        public SourceControlOperationResult GetLatest(string path)
        {
            var lockQuery = Options.LockOnCheckout ? "/lock:" + LockStatus.Checkin : string.Empty;

            var output = string.Empty;
            var error = string.Empty;

            var result = new SourceControlOperationResult
            {
                Succeeded = RunProcess(
                    Options.ExeLocation,
                    BuildCommandLineArguments(Options, "get", EnquotePath(path), lockQuery),
                    useShell: true,
                    outputText: out output,
                    isLoggingEnabled: true,
                    errorText: out error) == 0,

                ErrorMessage = error,
                Commit = null
            };

            return result;
        }

        /// <summary>
        /// Sends no lock argument at all, whatever LockOnCheckout says, unlike the single-path
        /// form.
        /// </summary>
        public SourceControlOperationResult Checkout(IEnumerable<string> paths)
        {
            var output = string.Empty;
            var error = string.Empty;

            var result = new SourceControlOperationResult
             {
                 Succeeded = RunProcess(
                    Options.ExeLocation,
                    BuildCommandLineArguments(Options, "checkout", EnquotePaths(paths)),
                    outputText: out output,
                    isLoggingEnabled: true,
                    errorText: out error) == 0,

                 ErrorMessage = error
             };

            return result;
        }

        /// <summary>
        /// Runs recursively with logging off, because isLoggingEnabled is left at its default.
        /// </summary>
        public SourceControlOperationResult Delete(string path)
        {
            var output = string.Empty;
            var error = string.Empty;

            var result = new SourceControlOperationResult
            {
                Succeeded = RunProcess(
                        Options.ExeLocation,
                        BuildCommandLineArguments(Options, "delete", EnquotePath(path)),
                        outputText: out output,
                        errorText: out error) == 0,

                ErrorMessage = error
            };

            return result;
        }

        /// <summary>
        /// lockStatus.ToString() gives the enum member name, so Checkout yields "/lock:Checkout"
        /// and None yields "/lock:None".
        /// </summary>
        public SourceControlOperationResult Lock(IEnumerable<string> paths, LockStatus lockStatus)
        {
            var output = string.Empty;
            var error = string.Empty;

            var result = new SourceControlOperationResult
               {
                   Succeeded = RunProcess(
                       Options.ExeLocation,
                       BuildCommandLineArguments(Options, "lock", EnquotePaths(paths), "/lock:" + lockStatus.ToString()),
                       outputText: out output,
                       isLoggingEnabled: true,
                       errorText: out error) == 0,

                   ErrorMessage = error
               };

            return result;
        }

        /// <summary>
        /// Both quoted paths go in one paths string, old first and new second. Recursion is turned
        /// off so no "/recursive" follows them.
        /// </summary>
        public SourceControlOperationResult Rename(string oldPath, string newPath)
        {
            var output = string.Empty;
            var error = string.Empty;

            var result = new SourceControlOperationResult
            {
                Succeeded = RunProcess(
                    Options.ExeLocation,
                    BuildCommandLineArguments(Options, "rename", EnquotePath(oldPath) + " " + EnquotePath(newPath), recursive: false),
                    outputText: out output,
                    isLoggingEnabled: true,
                    errorText: out error) == 0,

                ErrorMessage = error
            };

            return result;
        }

        /// <summary>
        /// Reverting maps to the tool's "undo" command, applied recursively to all given paths.
        /// </summary>
        public SourceControlOperationResult Revert(IEnumerable<string> paths)
        {
            var output = string.Empty;
            var error = string.Empty;

            var result = new SourceControlOperationResult
            {
                Succeeded = RunProcess(
                    Options.ExeLocation,
                    BuildCommandLineArguments(Options, "undo", EnquotePaths(paths)),
                    useShell: true,
                    outputText: out output,
                    isLoggingEnabled: true,
                    errorText: out error) == 0,

                ErrorMessage = error
            };

            return result;
        }

        /// <summary>
        /// Reuses the "lock" command with "/lock:none", so unlocking and locking share one code
        /// path in the tool.
        /// </summary>
        public SourceControlOperationResult Unlock(IEnumerable<string> paths)
        {
            var output = string.Empty;
            var error = string.Empty;

            var result = new SourceControlOperationResult
            {
                Succeeded = RunProcess(
                    Options.ExeLocation,
                    BuildCommandLineArguments(Options, "lock", EnquotePaths(paths), "/lock:none"),
                    outputText: out output,
                    isLoggingEnabled: true,
                    errorText: out error) == 0,
                ErrorMessage = error
            };

            return result;
        }

        /// <summary>
        /// Maps to a recursive "get" with no lock argument, unlike GetLatest, which can add one.
        /// </summary>
        public SourceControlOperationResult Update(IEnumerable<string> paths)
        {
            var output = string.Empty;
            var error = string.Empty;

            var result = new SourceControlOperationResult
            {
                Succeeded = RunProcess(
                    Options.ExeLocation,
                    BuildCommandLineArguments(Options, "get", EnquotePaths(paths)),
                    outputText: out output,
                    isLoggingEnabled: true,
                    errorText: out error) == 0,

                ErrorMessage = error
            };

            return result;
        }

        private const string Tfpt = "tfpt.exe";
        /// <summary>
        /// Runs tfpt.exe from the process search path rather than Options.ExeLocation, but still
        /// with the same login arguments.
        /// </summary>
        public bool Online(string projectDir, out string error)
        {
            var output = string.Empty;
            error = string.Empty;

            // Only the exit code decides the result. The output text is discarded, while the error
            // text goes back through the out parameter.
            return RunProcess(
                Tfpt,
                BuildCommandLineArguments(Options, "online /adds /deletes /r ", EnquotePath(projectDir)),                
                outputText: out output,
                isLoggingEnabled: true,
                errorText: out error) == 0;
        }

        /// <summary>
        /// Runs a recursive check-in with "/validate", which only checks the pending changes and
        /// does not submit them.
        /// </summary>
        public SourceControlOperationResult ValidateCheckin(string path)
        {
            var output = string.Empty;
            var error = string.Empty;

            var success = RunProcess(
                Options.ExeLocation,
                BuildCommandLineArguments(Options, "checkin /validate /noprompt ", EnquotePath(path)),
                useShell: true,
                outputText: out output,
                isLoggingEnabled: true,
                errorText: out error) == 0;

            // A "no pending changes" error makes it retry on the parent folder. A pending parent
            // rename error is treated as success.
            if (!success)
            {
                // The retry overwrites both success and error, so the check below and the returned
                // message see the retry's error, not the first one.
                if (error.ToLower().Contains("no pending changes"))
                {
                    success = RunProcess(
                        Options.ExeLocation,
                        BuildCommandLineArguments(Options, "checkin /validate /noprompt ", EnquotePath(Path.GetDirectoryName(path))),
                        useShell: true,
                        outputText: out output,
                        isLoggingEnabled: true,
                        errorText: out error) == 0;
                }

                // This test runs whether or not the retry happened. For example, a file with no
                // pending changes whose folder has a pending rename can end here through the
                // retry's error.
                if (error.ToLower().Contains("because its parent folder has a pending rename change"))
                {
                    // In this condition, we can just set success to true, and the command will run with no problem
                    success = true;
                }
            }

            // ErrorMessage can be non-empty even when Succeeded is true, after the rename case
            // above forces success.
            var result = new SourceControlOperationResult
            {
                Succeeded = success,
                ErrorMessage = error
            };

            return result;
        }
    }
}
