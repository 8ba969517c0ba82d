/*
 * Reads changeset history and changeset details from the TFS command-line tool and turns them into
 * SourceControlCommit and SourceControlItemChange objects. GetCommitHistory finds the workspace
 * root, runs "history", and slices each row into columns whose widths are measured from the dashed
 * line under the header. GetCommitInfoWithChanges runs "changeset" for one id, splits the output
 * into fields with a regular expression, then GetChangedPaths parses the items section line by
 * line. Every server path found is turned into a local path by GetFullPath, which climbs to the
 * folder holding "$tf". Parse failures are mostly swallowed, giving null or skipping a row.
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
        /// Returns null for a blank path or on any exception, otherwise a list that may be empty.
        /// The call runs under the shared lock, so only one history query runs at a time.
        /// </summary>
        public ICollection<SourceControlCommit> GetCommitHistory(string path)
        {
            try
            {                
                lock(_lockObject)
                {
                    if (String.IsNullOrWhiteSpace(path))
                    {
                        return null;
                    }

                    // Empty string when no ancestor of the path holds a "$tf" folder.
                    var basePath = GetRootRepoDirectory(path);

                    var processOutput = String.Empty;
                    var error = String.Empty;

                    // The history is taken for the whole workspace root, recursively, not for the
                    // path alone.
                    RunProcess(
                        Options.ExeLocation,
                        BuildCommandLineArguments(Options, "history", EnquotePath(basePath), " /noprompt"),
                        useShell: true,
                        outputText: out processOutput,
                        isLoggingEnabled: true,
                        errorText: out error);

                    var resultList = new List<SourceControlCommit>();
                    var lines = processOutput.Split('\n');

                    if (lines.Length > 2)
                    {
                        // Each run of dashes gives one column width. Example: "---------
                        // ----------------- ----------" gives widths 9, 17 and 10.
                        var lengths = lines[1].Split(' ').Select(i => i.Length).ToArray();

                        for (int i = 2; i < lines.Length; i++)
                        {
                            try
                            {
                                string line = lines[i];
                                // With widths 9, 17 and 10: id is chars 0-8, author starts at 10
                                // and spans 17, currentIndex becomes 27 and date starts at 28,
                                // then currentIndex becomes 38 and the comment runs from 39 to the
                                // end; the +1 steps skip the single space between columns.
                                string id = line.Substring(0, lengths[0]).Trim();

                                int currentIndex = lengths[0];
                                string author = line.Substring(currentIndex + 1, lengths[1]).Trim();

                                currentIndex = currentIndex + lengths[1] + 1;
                                string dateString = line.Substring(currentIndex + 1, lengths[2]).Trim();

                                currentIndex = currentIndex + lengths[2] + 1;
                                string comment = line.Substring(currentIndex + 1).Trim();

                                // A short line, such as the empty last entry after the final
                                // newline, or an unparsable date throws here and is skipped by the
                                // empty catch, so only well-formed rows are kept.
                                var date = DateTime.Parse(dateString);
                                resultList.Add(new SourceControlCommit(author, comment, id, date));
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

                    return resultList;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Recurses up the directory chain until a folder holds a "$tf" subfolder.
        /// Path.GetDirectoryName returns null above the root, which ends the recursion with an
        /// empty string.
        /// </summary>
        private string GetRootRepoDirectory(string path)
        {
            if (path == null)
            {
                return string.Empty;
            }

            var tfPath = Path.Combine(path, "$tf");
            if (Directory.Exists(tfPath))
            {
                return path;
            }

            return GetRootRepoDirectory(Path.GetDirectoryName(path));
        }

        /// <summary>
        /// Returns null for a blank path or id, or if anything throws. The path is used as the
        /// working folder of the "changeset" command and as the base for resolving local paths.
        /// </summary>
        public SourceControlCommit GetCommitInfoWithChanges(string path, string id, string commitType)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(path) || String.IsNullOrWhiteSpace(id))
                {
                    return null;
                }

                var processOutput = String.Empty;
                var error = String.Empty;
                // Logging is off for this call, and the id is passed through EnquotePath like a
                // path.
                RunProcess(
                    Options.ExeLocation,
                    BuildCommandLineArguments(Options, "changeset", EnquotePath(id), " /noprompt", recursive: false),
                    useShell: true,
                    workingDirectory: path,
                    outputText: out processOutput,
                    isLoggingEnabled: false,
                    errorText: out error);

                return GetChangesetInfo(processOutput, path, id);
            }
            catch (Exception)
            {
            }

            return null;
        }

        #region Helper Methods

        /// <summary>
        /// Returns null for empty output, otherwise a commit with the fields pulled from the regex
        /// groups.
        /// </summary>
        private SourceControlCommit GetChangesetInfo(string output, string path, string id)
        {
            // Check that the output from the command is not empty.
            if (string.IsNullOrEmpty(output))
            {
                return null;
            }

            // Group 2 holds the id, 4 the author, 6 the date, 8 the comment text up to "Items:",
            // and 10 the items section that GetChangedPaths parses.
            const string Pattern = @"(Changeset: )?(.*)(\s*User: )?(.*)(\s*Date: )?(.*)\s*?(\s*Comment:)([\s\S]*(?=\s*Items:\s*))?(\s*Items:\s)?([\s\S]*)(\s*Work Items:\s*)?([\s\S]*)?\z";
            var pattern = new Regex(Pattern);
            var match = pattern.Match(output);
            var retVal = new SourceControlCommit();
            if (match != null)
            {
                retVal.Id = match.Groups[2].Value.Trim();
                retVal.Author = match.Groups[4].Value;
                try
                {
                    // When the date text cannot be parsed, the date falls back to the default
                    // DateTime value.
                    retVal.Date = Convert.ToDateTime(match.Groups[6].Value);
                }
                catch (FormatException)
                {
                    // Some systems label the current history with changeset string which throws an exception in the convert.
                    retVal.Date = new DateTime();
                }

                // Comment output starts with '\n'.
                retVal.Message = match.Groups[8].Value;
                // The items text may still hold work item and check-in note sections;
                // GetChangedPaths stops at their headers.
                retVal.Changes = GetChangedPaths(match.Groups[10].Value, path, id);
            }

            return retVal;
        }

        /// <summary>
        /// Returns the parsed changes, or null if any line throws, so one bad line discards the
        /// whole list. Lines are split on Environment.NewLine and trimmed, and blank lines are
        /// skipped.
        /// </summary>
        private ICollection<SourceControlItemChange> GetChangedPaths(string items, string path, string id)
        {
            try
            {
                var split = items.Split(new[] { Environment.NewLine }, StringSplitOptions.None).Select(x => x.Trim()).ToList();
                var list = new List<SourceControlItemChange>();

                // Once a line starts with "$" this stays true for all later lines, switching from
                // the "action $/path" layout to the "$/path action" layout.
                bool foundPath = false;

                foreach (var line in split)
                {
                    if (!String.IsNullOrWhiteSpace(line))
                    {
                        // For CMD.EXE we will get an output that contains
                        // Work Items
                        // -------------
                        // No associated work item
                        // Check-in Notes
                        // ------------
                        // No checkin notes information available 
                        // We need to exclude all path additions and edits for the work items. 
                        // Currently the line contains 'Work Items:' followed by a path which gives us a phantom file change record
                        // or for the Check-in notes: followed by the note. Detect this here and bail out on the processing of the
                        // next lines.
                        if (line.Contains("Work Items:") || (line.Contains("Check-in Notes:")))
                        {
                            // Everything after these headers is ignored, so those sections add no
                            // changes.
                            break;
                        }

                        if (line.StartsWith("$"))
                        {
                            foundPath = true;
                        }

                        if (!foundPath)
                        {
                            // Some file actions can contain commas, and use them as separators
                            // In this case we will not be able to find the path up to the last comma
                            // In this case we want to fall back to splitting by semi colon, which should
                            // remain on a different line.
                            int indexOfSemiColonX = line.LastIndexOf(";X");
                            // The path runs from the first "$" to the last ";X" when present, else
                            // to the end of the line. Example: "edit $/Proj/a.biml" gives
                            // "$/Proj/a.biml".
                            int firstIndexOfProjectFolder = line.IndexOf("$");
                            string relativePath = line.Substring(
                                firstIndexOfProjectFolder,
                                indexOfSemiColonX >= 0 ? indexOfSemiColonX - firstIndexOfProjectFolder : line.Length - firstIndexOfProjectFolder).Trim();

                            // Remove the $/
                            relativePath = relativePath.Substring(2);

                            // Replace '/' with the platform's separator.
                            relativePath = relativePath.Replace('/', Path.DirectorySeparatorChar);
                            // The "$/" prefix is dropped first, so "$/Proj/a.biml" becomes
                            // "Proj\a.biml" on Windows before it is resolved against the workspace
                            // root.
                            var fullPath = GetFullPath(path, relativePath);
                            // The action is the text before the "$", minus the separating
                            // character, lowercased and trimmed.
                            var change = new SourceControlItemChange
                            {
                                Path = fullPath,
                                Status = GetStatusFromChangesetInfo(line.Substring(0, line.IndexOf("$") - 1).ToLower().Trim()),
                            };

                            // Rename entries are kept and get their old path from history at this
                            // changeset. Convert.ToInt32 throws for a non-numeric id, which
                            // empties the whole result to null.
                            if (change.Status == SourceControlStatus.Rename)
                            {
                                // A rename is listed with its old path, resolved from history.
                                change.OldPath = GetOldPath(change.Path, Convert.ToInt32(id));
                                list.Add(change);
                            }
                            else if (change.Status != SourceControlStatus.OldPath)
                            {
                                // Entries classed as OldPath, the deleted source side of a rename,
                                // are dropped. Every other status, Invalid included, is kept.
                                list.Add(change);
                            }
                        }
                        else
                        {
                            // -------
                            // Some of the statuses contain combinations of the basic statuses, e.g:
                            // Move - no change
                            // Rename - rename only
                            // Rename, edit(move, wrongcase, edit) - rename and edit
                            // Move, merge(rename, wrongcase, merge) - merge and rename
                            // ------
                            // We detect the least common denominator, meaning the last one in the words
                            // We discount the rename from inside the larger ones. 
                            var lower = line.ToLower();
                            // Whichever keyword appears furthest right decides the status. A line
                            // with none of the keywords, such as a branch, is skipped.
                            int add = lower.LastIndexOf("add");
                            // Each value is the last position of the keyword in the lowercased
                            // line, or -1 when it is absent.
                            int delete = lower.LastIndexOf("delete");
                            int modified = lower.LastIndexOf("modified");
                            int edit = lower.LastIndexOf("edit");
                            int renameOnly = lower.LastIndexOf("rename");
                            int renameAndModified = lower.LastIndexOf("modified, renamed");
                            int editAndRename = lower.LastIndexOf("rename, edit");
                            int oldRenamePath = lower.LastIndexOf("delete, source rename");
                            // Example: "$/p/a.biml rename, edit" puts "edit" furthest right, and
                            // editAndRename is found, so the item is added as Add. "$/p/b delete,
                            // source rename" has "rename" furthest right with oldRenamePath found,
                            // so it becomes Delete.
                            var maxValue = new List<int> { add, delete, modified, edit, renameOnly, renameAndModified, editAndRename, oldRenamePath }.Max();
                            if (maxValue < 0)
                            {
                                continue;
                            }

                            if (maxValue == add)
                            {
                                // The path is the text before the keyword, so the keyword's index
                                // also marks where the path ends.
                                list.Add(PopulateItemChange(line, add, SourceControlStatus.Add, path));
                            }

                            if (maxValue == renameOnly)
                            {
                                // "modified, renamed" is reported as Add, cut at the start of that
                                // phrase.
                                if (renameAndModified > 0)
                                {
                                    list.Add(PopulateItemChange(line, renameAndModified, SourceControlStatus.Add, path));
                                }
                                else if (oldRenamePath > 0)
                                {
                                    // The source side of a rename is reported as Delete at its old
                                    // path.
                                    list.Add(PopulateItemChange(line, oldRenamePath, SourceControlStatus.Delete, path));
                                }
                                else
                                {
                                    // A plain rename is reported as Delete of the listed path.
                                    list.Add(PopulateItemChange(line, renameOnly, SourceControlStatus.Delete, path));
                                }
                            }

                            if (maxValue == edit)
                            {
                                if (editAndRename > 0)
                                {
                                    list.Add(PopulateItemChange(line, editAndRename, SourceControlStatus.Add, path));
                                }
                                else
                                {
                                    // A plain edit is reported as Checkout.
                                    list.Add(PopulateItemChange(line, edit, SourceControlStatus.Checkout, path));
                                }
                            }

                            if (maxValue == modified)
                            {
                                list.Add(PopulateItemChange(line, modified, SourceControlStatus.Checkout, path));
                            }

                            if (maxValue == delete)
                            {
                                // The checks are separate ifs, but the keywords never end at the
                                // same position, so at most one branch adds an entry per line.
                                list.Add(PopulateItemChange(line, delete, SourceControlStatus.Delete, path));
                            }
                        }
                    }
                }

                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// First climbs to the nearest existing directory, then on to the first directory holding
        /// exactly one "$tf" subfolder, which is taken as the workspace root.
        /// </summary>
        private string GetFullPath(string path, string relativePath)
        {
            bool found = false;
            string tempPath = path;
            while (!Directory.Exists(tempPath))
            {
                tempPath = Path.GetDirectoryName(tempPath);
            }

            while (!found)
            {
                string[] dirs = Directory.GetDirectories(tempPath, "$tf", SearchOption.TopDirectoryOnly);
                if (dirs != null && dirs.Length == 1)
                {
                    found = true;
                }
                else
                {
                    tempPath = Path.GetDirectoryName(tempPath);
                }
            }

            // Both sides are lowercased, so the project-name comparison ignores case.
            var dirSearch = tempPath.Substring(tempPath.LastIndexOf(Path.DirectorySeparatorChar) + 1).ToLower();
            var relativeSearch = relativePath.IndexOf('\\') >= 0 ? relativePath.Substring(0, relativePath.IndexOf('\\')).ToLower() : relativePath;
            if (relativeSearch == relativePath)
            {
                relativeSearch = relativePath.IndexOf('/') >= 0 ? relativePath.Substring(0, relativePath.IndexOf('/')).ToLower() : relativePath;
            }

            // When the root folder's name equals the first segment of the relative path, one level
            // is dropped so the name is not doubled. Example: root "C:\ws\Proj" and relative
            // "Proj\a.biml" give "C:\ws\Proj\a.biml".
            if (dirSearch == relativeSearch)
            {
                tempPath = Path.GetDirectoryName(tempPath);
            }

            return Path.GetFullPath(Path.Combine(tempPath, relativePath));
        }

        /// <summary>
        /// Takes the text before index as the server path, strips "$/", converts separators and
        /// resolves it with GetFullPath. The status is set by the caller's keyword choice, not read
        /// from the line.
        /// </summary>
        private SourceControlItemChange PopulateItemChange(string line, int index, SourceControlStatus status, string path)
        {
            string tempPath = line.Substring(0, index).Trim();

            // Remove the $/
            tempPath = tempPath.Substring(2);
            // Replace '/' with the platform's separator.
            tempPath = tempPath.Replace('/', Path.DirectorySeparatorChar);
            var fullPath = GetFullPath(path, tempPath);
            var sourceControlInfo = new SourceControlItemChange
            {
                Path = fullPath,
                Status = status
            };

            return sourceControlInfo;
        }

        /// <summary>
        /// The order of checks matters. "delete, source rename" is caught before "rename", so it
        /// becomes OldPath. Any other text with "rename", such as "rename, edit", becomes Rename
        /// before "delete", "add" or "edit" are tested.
        /// </summary>
        private SourceControlStatus GetStatusFromChangesetInfo(string action)
        {
            if (action.Contains("delete, source rename"))
            {
                return SourceControlStatus.OldPath;
            }
            else if (action.Contains("rename"))
            {
                return SourceControlStatus.Rename;
            }
            else if (action.Contains("delete"))
            {
                return SourceControlStatus.Delete;
            }
            else if (action.Contains("add"))
            {
                return SourceControlStatus.Add;
            }
            else if (action.Contains("edit") || action.Contains("modif"))
            {
                // "modif" matches both "modify" and "modified".
                return SourceControlStatus.Checkout;
            }
            else
            {
                return SourceControlStatus.Invalid;
            }
        }
        #endregion
    }
}
