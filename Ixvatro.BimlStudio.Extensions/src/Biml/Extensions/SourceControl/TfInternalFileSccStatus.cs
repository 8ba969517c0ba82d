/*
 * Parses the "properties" output of the TFS tool into status and lock pairs. The output is split
 * on each "Local information:" marker, and in each chunk the "Change" and "Lock" values are
 * matched and converted with the shared converters. GetStatus keeps only the first chunk's pair,
 * while RecursiveStatus runs a recursive query and GetRecursiveStatus maps each local path to its
 * pair. A Checkin item whose parent is already marked Rename is shown as Rename.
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
        #region Helpers

        /// <summary>
        /// Returns null only when the output is empty, since the list then stays empty; otherwise
        /// returns the pair from the first chunk.
        /// </summary>
        private static Tuple<SourceControlStatus, LockStatus> GetStatus(string output)
        {
            var statusList = new List<Tuple<SourceControlStatus, LockStatus>>();

            if (output.Length > 0)
            {
                var outputLines = output.Split(new string[] { "Local information:" }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var line in outputLines)
                {
                    var scStatus = SourceControlStatus.Invalid;
                    var lockStatus = LockStatus.None;

                    var match = Regex.Match(line, @"Change\s*:\s*(\w+)");
                    // Groups.Count counts the pattern's groups whether or not it matched, so with
                    // no "Change" line the empty capture converts to Invalid.
                    if (match.Groups.Count > 1)
                    {
                        scStatus = ConvertStringToStatus(match.Groups[1].ToString());
                    }

                    // The hyphen in the class lets "check-in" and "check-out" be captured whole.
                    match = Regex.Match(line, @"Lock\s*:\s*([\w\-]+)");
                    if (match.Groups.Count > 1)
                    {
                        lockStatus = ConvertStringToLockStatus(match.Groups[1].ToString());
                    }

                    // We want to return the first status available 
                    statusList.Add(new Tuple<SourceControlStatus, LockStatus>(scStatus, lockStatus));
                }
            }

            return statusList.FirstOrDefault();
        }

        #endregion

        #region RecursiveStatus
        /// <summary>
        /// The query is recursive and is not logged. The output is passed straight to
        /// GetRecursiveStatus with the visual rename adjustment on.
        /// </summary>
        public Dictionary<string, Tuple<SourceControlStatus, LockStatus>> RecursiveStatus(string path)
        {
            var output = string.Empty;
            var error = string.Empty;

            RunProcess(
                Options.ExeLocation,
                BuildCommandLineArguments(Options, "properties", EnquotePath(path)),
                true,
                outputText: out output,
                errorText: out error);

            return GetRecursiveStatus(output);
        }

        private Dictionary<string, Tuple<SourceControlStatus, LockStatus>> GetRecursiveStatus(string output, bool getVisualStatus = true)
        {
            // Keys compare case-insensitively under the current culture, so paths differing only
            // in case share one entry.
            var statusDict = new Dictionary<string, Tuple<SourceControlStatus, LockStatus>>(StringComparer.CurrentCultureIgnoreCase);

            if (output.Length > 0)
            {
                var outputLines = output.Split(new string[] { "Local information:" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var line in outputLines)
                {
                    string localPath = string.Empty;
                    var scStatus = SourceControlStatus.Invalid;
                    var lockStatus = LockStatus.None;

                    // Captures to the end of the line, excluding CR and LF; a chunk with no local
                    // path is keyed as an empty string.
                    var match = Regex.Match(line, @"Local path\s*:\s*([^\r\n]*)");
                    if (match.Groups.Count > 1)
                    {
                        localPath = match.Groups[1].ToString();
                    }

                    match = Regex.Match(line, @"Change\s*:\s*(\w+)");
                    if (match.Groups.Count > 1)
                    {
                        scStatus = ConvertStringToStatus(match.Groups[1].ToString());
                    }

                    match = Regex.Match(line, @"Lock\s*:\s*([\w\-]+)");
                    if (match.Groups.Count > 1)
                    {
                        lockStatus = ConvertStringToLockStatus(match.Groups[1].ToString());
                    }

                    // The first chunk for a path wins, and later duplicates are ignored.
                    if (!statusDict.ContainsKey(localPath))
                    {
                        // If the parent path contains a rename then the given path has an implicit rename, and status needs to be updated.
                        // Note : Since TFS 2015 update 2 rename is reported every time in recursion
                        // Ignore this only if the item is already checked out and not getting renamed.
                        if (getVisualStatus && !String.IsNullOrWhiteSpace(localPath))
                        {
                            var parentPath = Path.GetDirectoryName(localPath);
                            // The parent must already be in the dictionary, so this only applies
                            // when the parent's chunk came earlier in the output.
                            if (parentPath != null && statusDict.ContainsKey(parentPath) && statusDict[parentPath].Item1 == SourceControlStatus.Rename)
                            {
                                // Example: parent "C:\ws\P" is Rename, and child "C:\ws\P\a.biml"
                                // has Change none, so Checkin becomes Rename; a child with a
                                // pending edit stays Checkout.
                                if (scStatus == SourceControlStatus.Checkin)
                                {
                                    scStatus = SourceControlStatus.Rename;
                                }
                            }
                        }

                        statusDict.Add(localPath, new Tuple<SourceControlStatus, LockStatus>(scStatus, lockStatus));
                    }
                }
            }

            return statusDict;
        }
        #endregion
    }
}
