using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Linq;
using Ixvatro.BimlStudio.Extensions;
using Ixvatro.BimlStudio.Extensions.SourceControl;

namespace Ixvatro.Biml.Extensions.SourceControl
{
    // security attribute required for cross-domain instantiation of objects loaded from other directories
    [EnvironmentPermission(SecurityAction.InheritanceDemand, Unrestricted = true)]
    [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
    public class Tortoise : Scc, IScc
    {
        /// <summary>
        /// The command-line client is used for reads that need parsed output (status) and for
        /// rename; every other write goes through TortoiseProc so the user sees its dialog.
        /// </summary>
        const string Svn = "svn.exe";
        const string TortoiseProc = "TortoiseProc.exe";

        /// <summary>
        /// CloseOnEnd and NoTempFile are not used; BuildCommandLineArguments writes those switches
        /// as literals, so a change here has no effect.
        /// </summary>
        private const string CloseOnEnd = "/closeonend:1";
        private const string CommandParam = "/command:";
        private const string NoTempFile = "/notempfile";

        public Tortoise(SourceControlOptions options) : base(options) { }

        /// <summary>
        /// Returns true if Tortoise exists in the file path and tortoise can pull the status of the filepath. Returns false if any exception is thrown or the file is unversioned.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsStatusValid(string path)
        {
            try
            {
                string output = string.Empty;
                string error = string.Empty;
                // Plain -v text output is enough here because only the leading status character is
                // checked.
                RunProcess(Svn, @"status -v " + EnquotePath(path), true, ref output, false, ref error);
                // Only standard output is captured here. Any non-empty output
                // counts as valid unless its first non-blank character is "?", which svn uses for
                // an unversioned item; empty output gives false.
                return output.Length > 0 && !output.TrimStart().StartsWith("?", StringComparison.Ordinal);
            }
            catch (Exception)
            {
                // Any failure to start or run svn (for example, svn.exe not on the path) is
                // reported as "not valid" rather than thrown.
                return false;
            }
        }

        /// <summary>
        /// Builds a single quoted /path: value with paths joined by "*", the separator TortoiseProc
        /// expects. For ["a.biml", "b.biml"] the result is "a.biml*b.biml" with the quotes around
        /// the whole list. An empty sequence gives an empty quoted string.
        /// </summary>
        protected override string EnquotePaths(IEnumerable<string> paths)
        {
            string ret = @"""";

            // Count() and ElementAt() are re-evaluated on every pass, so a lazy sequence is
            // enumerated many times; pass a materialized collection.
            for (int i = 0; i < paths.Count(); ++i)
            {
                ret += paths.ElementAt(i);

                if (i < paths.Count() - 1)
                {
                    ret += "*";
                }
            }

            ret += @"""";

            return ret;
        }

        /// <summary>
        /// Maps svn wc-status item values to the shared status enum. "modified" means a locally
        /// changed file, shown as Checkout; "normal" means unchanged, shown as Checkin. Any other
        /// value (unversioned, conflicted, missing and so on) becomes Invalid.
        /// </summary>
        private static SourceControlStatus ConvertStringToStatus(string status)
        {
            switch (status)
            {
                case "added":
                    return SourceControlStatus.Add;

                case "deleted":
                    return SourceControlStatus.Delete;

                case "modified":
                    return SourceControlStatus.Checkout;

                case "normal":
                    return SourceControlStatus.Checkin;

                default:
                    return SourceControlStatus.Invalid;
            }
        }

        public Tuple<SourceControlStatus, LockStatus> Status(string path)
        {
            string output = string.Empty;
            string error = string.Empty;
            // --xml is required: GetStatus parses the output as XML and throws on plain text.
            RunProcess(Svn, @"status " + EnquotePath(path) + @" -v --xml", true, ref output, false, ref error);
            // Returns null when svn writes nothing.
            return GetStatus(output);
        }

        /// <summary>
        /// Not Yet Implemented
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public ICollection<SourceControlCommit> GetCommitHistory(string path)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not Yet Implemented
        /// </summary>
        /// <param name="path"></param>
        /// <param name="id"></param>
        /// <param name="commitType"></param>
        /// <returns></returns>
        public SourceControlCommit GetCommitInfoWithChanges(string path, string id, string commitType)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not Yet Implemented
        /// </summary>
        /// <param name="path"></param>
        /// <param name="commitId"></param>
        /// <param name="getParent"></param>
        /// <param name="isIncoming"></param>
        /// <param name="directoryPath"></param>
        /// <returns></returns>
        public string GetFileContents(string path, string commitId, bool getParent, bool isIncoming, string directoryPath = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Only the first entry element is used, so for a directory this returns the directory's
        /// own status. Returns null on empty output or when the XML has no entry; throws if an
        /// entry lacks wc-status or its item attribute.
        /// </summary>
        private static Tuple<SourceControlStatus, LockStatus> GetStatus(string output)
        {
            if (output.Length > 0)
            {
                using (XmlTextReader reader = new XmlTextReader(new StringReader(output)))
                {
                    return
                        XDocument.Load(reader)
                            .Descendants("entry")
                            .Select(
                                entry =>
                                    new
                                    {
                                        Status =
                                            ConvertStringToStatus(
                                                entry.Element("wc-status")
                                                    .Attribute("item")
                                                    .Value.Replace("\"", string.Empty)),
                                        LockStatus =
                                            entry.Element("wc-status").Element("lock") != null
                                                ? LockStatus.Checkin
                                                : LockStatus.None
                                    })
                            .Select(entry => new Tuple<SourceControlStatus, LockStatus>(entry.Status, entry.LockStatus))
                            .FirstOrDefault();
                }
            }
            else
            {
                return null;
            }
        }

        public Dictionary<string, Tuple<SourceControlStatus, LockStatus>> RecursiveStatus(string path)
        {
            string output = string.Empty;
            string error = string.Empty;
            // Without --depth, svn status -v recurses, so this lists every versioned item below
            // the path.
            RunProcess(Svn, @"status " + EnquotePath(path) + @" -v --xml", true, ref output, false, ref error);
            return GetRecursiveStatus(path, output);
        }

        /// <summary>
        /// Keys are the path argument combined with each entry's path attribute. Path.Combine
        /// returns the second part unchanged when it is absolute, and svn reports entries relative
        /// to the argument as given, so an absolute argument yields absolute keys. ToDictionary
        /// throws if two entries resolve to the same key. Returns null on empty output.
        /// </summary>
        private static Dictionary<string, Tuple<SourceControlStatus, LockStatus>> GetRecursiveStatus(string path, string output)
        {
            if (output.Length > 0)
            {
                using (XmlTextReader reader = new XmlTextReader(new StringReader(output)))
                {
                    return XDocument.Load(reader).Descendants("entry")
                            .Select(entry => new { Path = Path.Combine(path, entry.Attribute("path").Value), Status = ConvertStringToStatus(entry.Element("wc-status").Attribute("item").Value.Replace("\"", string.Empty)), LockStatus = entry.Element("wc-status").Element("lock") != null ? LockStatus.Checkin : LockStatus.None })
                            .ToDictionary(entry => entry.Path, entry => new Tuple<SourceControlStatus, LockStatus>(entry.Status, entry.LockStatus));
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Requires security permissions for execution of the underlying command-line client in another process.
        /// </summary>
        /// <param name="paths"></param>
        /// <returns></returns>
        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        public SourceControlOperationResult Add(IEnumerable<string> paths)
        {
            string output = string.Empty;
            string error = string.Empty;
            return new SourceControlOperationResult
            {
                Succeeded = (RunProcess(TortoiseProc, BuildCommandLineArguments("add", EnquotePaths(paths)), false, ref output, false, ref error) == 0),
                ErrorMessage = error
            };
        }

        /// <summary>
        /// Not yet implemented
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public SourceControlOperationResult ValidateCheckin(string path)
        {
            // Always reports success without contacting the repository.
            return new SourceControlOperationResult { ErrorMessage = string.Empty, Succeeded = true };
        }

        /// <summary>
        /// Requires security permissions for execution of the underlying command-line client in another process.
        /// </summary>
        /// <param name="paths"></param>
        /// <param name="comment"></param>
        /// <returns></returns>
        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        public SourceControlOperationResult Commit(IEnumerable<string> paths, string comment)
        {
            string output = string.Empty;
            string error = string.Empty;
            return new SourceControlOperationResult
            {
                // The comment goes in as the dialog's log message, double quotes made single.
                Succeeded = (RunProcess(TortoiseProc, BuildCommandLineArguments("commit", EnquotePaths(paths)) + " /logmsg:" + EnquotePath((comment ?? string.Empty).Replace("\"", "'")), false, ref output, true, ref error) == 0),
                ErrorMessage = error
            };
        }

        /// <summary>
        /// Not yet implemented
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public SourceControlOperationResult Checkout(string path)
        {
            // Both Checkout overloads report success without running anything; Subversion needs no
            // checkout before editing unless a lock is wanted, which goes through Lock.
            return new SourceControlOperationResult { ErrorMessage = string.Empty, Succeeded = true };
        }

        /// <summary>
        /// Not yet implemented
        /// </summary>
        /// <param name="paths"></param>
        /// <returns></returns>
        public SourceControlOperationResult Checkout(IEnumerable<string> paths)
        {
            return new SourceControlOperationResult { ErrorMessage = string.Empty, Succeeded = true };
        }

        /// <summary>
        /// Requires security permissions for execution of the underlying command-line client in another process.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        public SourceControlOperationResult Delete(string path)
        {
            string output = string.Empty;
            string error = string.Empty;
            return new SourceControlOperationResult
            {
                Succeeded = RunProcess(TortoiseProc, BuildCommandLineArguments("remove", EnquotePath(path)), false, ref output, true, ref error) == 0,
                ErrorMessage = error
            };
        }

        /// <summary>
        /// Requires security permissions for execution of the underlying command-line client in another process.
        /// </summary>
        /// <param name="paths"></param>
        /// <param name="lockStatus"></param>
        /// <returns></returns>
        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        public SourceControlOperationResult Lock(IEnumerable<string> paths, LockStatus lockStatus)
        {
            string output = string.Empty;
            string error = string.Empty;
            return new SourceControlOperationResult
            {
                Succeeded = RunProcess(TortoiseProc, BuildCommandLineArguments("lock", EnquotePaths(paths)), false, ref output, true, ref error) == 0,
                ErrorMessage = error
            };
        }

        /// <summary>
        /// Requires security permissions for execution of the underlying command-line client in another process.
        /// </summary>
        /// <param name="oldPath"></param>
        /// <param name="newPath"></param>
        /// <returns></returns>
        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        public SourceControlOperationResult Rename(string oldPath, string newPath)
        {
            string output = string.Empty;
            string error = string.Empty;
            return new SourceControlOperationResult {
                Succeeded = (RunProcess(Svn, @"move " + EnquotePath(oldPath) + " " + EnquotePath(newPath), false,
                ref output, true, ref error) == 0),
                ErrorMessage = error
            };
        }

        /// <summary>
        /// Requires security permissions for execution of the underlying command-line client in another process.
        /// </summary>
        /// <param name="paths"></param>
        /// <returns></returns>
        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        public SourceControlOperationResult Revert(IEnumerable<string> paths)
        {
            string output = string.Empty;
            string error = string.Empty;
            return new SourceControlOperationResult
            {
                Succeeded = (RunProcess(TortoiseProc, BuildCommandLineArguments("revert", EnquotePaths(paths)), false, ref output, true, ref error) == 0),
                ErrorMessage = error
            };
        }

        /// <summary>
        /// Requires security permissions for execution of the underlying command-line client in another process.
        /// </summary>
        /// <param name="paths"></param>
        /// <returns></returns>
        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        public SourceControlOperationResult Unlock(IEnumerable<string> paths)
        {
            string output = string.Empty;
            string error = string.Empty;
            return new SourceControlOperationResult
            {
                Succeeded = (RunProcess(TortoiseProc, BuildCommandLineArguments("unlock", EnquotePaths(paths)), false, ref output, true, ref error) == 0),
                ErrorMessage = error
            };
        }

        /// <summary>
        /// Requires security permissions for execution of the underlying command-line client in another process.
        /// </summary>
        /// <param name="paths"></param>
        /// <returns></returns>
        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        public SourceControlOperationResult Update(IEnumerable<string> paths)
        {
            string output = string.Empty;
            string error = string.Empty;
            return new SourceControlOperationResult
            {
                Succeeded = (RunProcess(TortoiseProc, BuildCommandLineArguments("update", EnquotePaths(paths)), false, ref output, true, ref error) == 0),
                ErrorMessage = error
            };
        }

        /// <summary>
        /// Produces e.g. /command:update /path:"a*b" /notempfile, adding /closeonend:1 when the
        /// option is set. /notempfile states the path is a real path, not a temporary list file to
        /// delete.
        /// </summary>
        private string BuildCommandLineArguments(string command, string path)
        {
            return CommandParam + command + @" /path:" + path + @" /notempfile"
                   + (Options.TortoiseCloseWindowOnEnd ? @" /closeonend:1" : string.Empty);
        }
        public string GetOldPath(string filePath)
        {
            throw new NotImplementedException();
        }
        public string Name
        {
            get
            {
                // Display name of the provider, also used as its identifier by callers.
                return "Subversion";
            }
        }
    }
}
