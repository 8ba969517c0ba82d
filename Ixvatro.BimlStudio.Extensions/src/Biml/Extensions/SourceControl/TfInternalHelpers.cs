using System;
using System.IO;
using Ixvatro.BimlStudio.Extensions.SourceControl;

namespace Ixvatro.Biml.Extensions.SourceControl
{
    public partial class Tf
    {
        #region Command Creation Methods (Private)
        private static string BuildCommandLineArguments(SourceControlOptions options, string command, string paths)
        {
            return BuildCommandLineArguments(options, command, paths, string.Empty, recursive: true);
        }

        private static string BuildCommandLineArguments(SourceControlOptions options, string command, string paths, string additionalArgs)
        {
            return BuildCommandLineArguments(options, command, paths, additionalArgs, recursive: true);
        }

        private static string BuildCommandLineArguments(SourceControlOptions options, string command, string paths, bool recursive)
        {
            return BuildCommandLineArguments(options, command, paths, string.Empty, recursive);
        }

        /// <summary>
        /// Non-VSO connections send "/login:user,password" only when both values are present. VSO
        /// sends no credentials. A space always separates paths from what follows.
        /// </summary>
        private static string BuildCommandLineArguments(SourceControlOptions options, string command, string paths, string additionalArgs, bool recursive)
        {
            var loginStr = " ";
            if (!options.IsVso && !String.IsNullOrWhiteSpace(options.Username) && !String.IsNullOrWhiteSpace(options.Password))
            {
                loginStr = " /login:" + options.Username + "," + options.Password + " ";
            }

            if (options.IsVso)
            {
                loginStr = " ";
            }

            if (recursive)
            {
                // Recursion is on by default in the overloads that take no flag.
                additionalArgs += " /recursive";
            }

            return command + " " + paths + loginStr + additionalArgs;
        }

        #endregion

        public string GetOldPath(string filePath)
        {
            return GetOldPath(filePath, null);
        }

        /// <summary>
        /// With a changeset id, history stops at that version, and entries at or after that id are
        /// skipped.
        /// </summary>
        public string GetOldPath(string filePath, int? changesetId = null)
        {
            var output = String.Empty;
            var error = String.Empty;

            string oldPath = String.Empty;
            var historyParameters = "/noprompt /format:detailed /itemmode ";
            if (changesetId != null)
            {
                // Extract only the part of history that matters to us, no path renames than in the current changeset.
                historyParameters = "/version:C" + changesetId.ToString() + " " + historyParameters;
            }

            RunProcess(Options.ExeLocation, BuildCommandLineArguments(Options, "history", EnquotePath(filePath), historyParameters, recursive: false),
                true, out output, true, out error);

            // Entries are split on the dash ruler of detailed history. Line 1 of each entry holds
            // the changeset id and line 9 the path with its action.
            var results = output.Split(new string[] { "-------------------------------------------------------------------------------" }, StringSplitOptions.None);

            // The first result is empty
            for (int j = 1; j < results.Length; j++)
            {
                var lines = results[j].Split('\n');
                if (lines.Length > 9)
                {
                    string pathWithAction = lines[9];

                    // We want to filter out only paths before the current changeset id - otherwise there would be an old path entry for renames after this point.
                    if (changesetId != null)
                    {
                        int indexOfColon = lines[1].IndexOf(":");

                        if(indexOfColon > -1)
                        {
                            int entryChangesetId = Convert.ToInt32(lines[1].Substring(indexOfColon + 1).Trim());
                            if (entryChangesetId >= changesetId)
                            {
                                continue;
                            }
                        }                        
                    }

                    var indexOf = pathWithAction.IndexOf("$");
                    if (indexOf >= 0)
                    {
                        // Remove $/, we might run into a rename with no path.
                        oldPath = pathWithAction.Substring(indexOf + 2);
                        // Convert to local path.
                        var localOldPath = GetFullPath(Path.GetDirectoryName(filePath), oldPath.TrimEnd());

                        // Returns the first resolved path that differs from the current one, or an
                        // empty string if there is none.
                        if (localOldPath != filePath)
                        {
                            return localOldPath;
                        }
                    }
                }
            }

            return String.Empty;
        }
    }
}
