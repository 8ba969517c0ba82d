// Stand-in for SharpSvn's SvnClient and SvnWorkingCopyClient (the Windows-only SharpSvn package):
// only the members Ixvatro's Svn provider calls, each handed to Debian's `svn` command line
// (package subversion) and read back from its --xml output.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using SharpSvn.Security;

namespace SharpSvn
{
    public class SvnClientContext : IDisposable
    {
        public SvnAuthentication Authentication { get; } = new SvnAuthentication();

        /// <summary>
        /// SharpSvn's client frees its native resources here. This stub holds none, because each
        /// call starts its own svn process and waits for it to end.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Runs svn with the given arguments (never through a shell). A non-zero exit code, or a
        /// warning that a path is no working copy, is an error: it is raised through the args'
        /// Notify, then thrown when ThrowOnError is set (the default) or returned as false.
        /// </summary>
        internal bool Run(SvnClientArgs args, out string output, Stream outputStream, params string[] arguments)
        {
            var startInfo = new ProcessStartInfo("svn")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            startInfo.Environment["LC_ALL"] = "C.UTF-8";
            startInfo.ArgumentList.Add("--non-interactive");
            if (Authentication.UserName != null)
            {
                foreach (var a in new[] { "--no-auth-cache", "--username", Authentication.UserName, "--password", Authentication.Password })
                {
                    startInfo.ArgumentList.Add(a);
                }
            }

            foreach (var a in arguments.Where(a => a != null))
            {
                startInfo.ArgumentList.Add(a);
            }

            string error;
            int exitCode;
            using (var process = Process.Start(startInfo))
            {
                var errorTask = process.StandardError.ReadToEndAsync();
                var buffer = outputStream ?? new MemoryStream();
                process.StandardOutput.BaseStream.CopyTo(buffer);
                process.WaitForExit();
                error = errorTask.Result;
                exitCode = process.ExitCode;
                output = outputStream == null ? System.Text.Encoding.UTF8.GetString(((MemoryStream)buffer).ToArray()) : null;
            }

            if (exitCode == 0 && !error.Contains("W155007"))
            {
                return true;
            }

            var exception = SvnException.FromOutput(error.Trim());
            args?.RaiseNotify(new SvnNotifyEventArgs(exception));
            if (args == null || args.ThrowOnError)
            {
                throw exception;
            }

            return false;
        }

        internal XElement RunXml(SvnClientArgs args, params string[] arguments)
        {
            string output;
            return Run(args, out output, null, arguments) ? XElement.Parse(output) : null;
        }
    }

    public class SvnClient : SvnClientContext
    {
        public bool Add(string path)
        {
            string output;
            return Run(null, out output, null, "add", path);
        }

        public bool Delete(string path, SvnDeleteArgs args)
        {
            string output;
            return Run(args, out output, null, "delete", path);
        }

        public bool Lock(ICollection<string> paths, SvnLockArgs args)
        {
            string output;
            return Run(args, out output, null, new[] { "lock" }.Concat(paths).ToArray());
        }

        public bool Unlock(ICollection<string> paths, SvnUnlockArgs args)
        {
            string output;
            return Run(args, out output, null, new[] { "unlock" }.Concat(paths).ToArray());
        }

        public bool Revert(ICollection<string> paths, SvnRevertArgs args)
        {
            string output;
            return Run(args, out output, null, new[] { "revert" }.Concat(paths).ToArray());
        }

        public bool Update(string path, SvnUpdateArgs args)
        {
            return Update(new[] { path }, args);
        }

        public bool Update(ICollection<string> paths, SvnUpdateArgs args)
        {
            string output;
            return Run(args, out output, null, new[] { "update" }.Concat(paths).ToArray());
        }

        /// <summary>
        /// Result is null when svn had nothing to commit; Author and Time come from the new
        /// revision's log entry.
        /// </summary>
        public bool Commit(ICollection<string> paths, SvnCommitArgs args, out SvnCommitResult result)
        {
            result = null;
            if (paths == null || paths.Count == 0)
            {
                throw new ArgumentException("No paths to commit.", nameof(paths));
            }

            var rootUrl = GetRepositoryRoot(paths.First()).ToString();
            string output;
            if (!Run(args, out output, null, new[] { "commit", "-m", args.LogMessage ?? string.Empty }.Concat(paths).ToArray()))
            {
                return false;
            }

            var match = Regex.Match(output, @"Committed revision (\d+)\.");
            if (match.Success)
            {
                var entry = RunXml(null, "log", "--xml", "-r", match.Groups[1].Value, rootUrl).Element("logentry");
                result = new SvnCommitResult
                {
                    Revision = long.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture),
                    Author = (string)entry.Element("author"),
                    Time = (DateTime)entry.Element("date")
                };
            }

            return true;
        }

        public bool GetStatus(string path, SvnStatusArgs args, out Collection<SvnStatusEventArgs> statuses)
        {
            statuses = new Collection<SvnStatusEventArgs>();
            // Only SvnDepth.Empty is passed on, so Files and Children leave svn at its default
            // full recursion, where SharpSvn would limit the walk to that depth.
            var xml = RunXml(args, "status", "--xml", args.RetrieveAllEntries ? "-v" : null, args.Depth == SvnDepth.Empty ? "--depth=empty" : null, path);
            if (xml == null)
            {
                return false;
            }

            foreach (var entry in xml.Descendants("entry"))
            {
                var entryPath = (string)entry.Attribute("path");
                var wcStatus = entry.Element("wc-status");
                var movedFrom = (string)wcStatus.Attribute("moved-from");
                var lockElement = wcStatus.Element("lock");
                statuses.Add(new SvnStatusEventArgs
                {
                    Path = entryPath,
                    FullPath = Path.GetFullPath(entryPath),
                    LocalContentStatus = SvnStatusEventArgs.ParseStatus((string)wcStatus.Attribute("item")),
                    // svn gives moved-from relative to the status target when it is not absolute.
                    MovedFrom = movedFrom == null ? null : Path.GetFullPath(Path.Combine(path, movedFrom)),
                    LocalLock = lockElement == null ? null : new SvnLockInfo { Owner = (string)lockElement.Element("owner"), Token = (string)lockElement.Element("token") }
                });
            }

            return true;
        }

        public bool GetLog(string path, out Collection<SvnLogEventArgs> logItems)
        {
            return GetLog(path, new SvnLogArgs(null), out logItems);
        }

        public bool GetLog(string path, SvnLogArgs args, out Collection<SvnLogEventArgs> logItems)
        {
            logItems = null;
            var range = args.Range == null ? null : "-r" + args.Range.StartRevision + ":" + args.Range.EndRevision;
            var xml = RunXml(args, "log", "--xml", "-v", range, path);
            if (xml == null)
            {
                return false;
            }

            logItems = new Collection<SvnLogEventArgs>(xml.Elements("logentry").Select(e => new SvnLogEventArgs
            {
                Revision = (long)e.Attribute("revision"),
                Author = (string)e.Element("author"),
                LogMessage = (string)e.Element("msg"),
                Time = (DateTime?)e.Element("date") ?? DateTime.MinValue,
                ChangedPaths = new Implementation.SvnChangeItemCollection(e.Descendants("path").Select(p => new SvnChangeItem
                {
                    Path = p.Value,
                    RepositoryPath = new Uri(p.Value.TrimStart('/'), UriKind.Relative),
                    Action = SvnChangeItem.ParseAction((string)p.Attribute("action")),
                    CopyFromPath = (string)p.Attribute("copyfrom-path")
                }).ToList())
            }).ToList());
            return true;
        }

        public bool Write(SvnTarget target, Stream output)
        {
            string text;
            return Run(null, out text, output, new[] { "cat" }.Concat(target.CatArguments()).ToArray());
        }

        public bool GetInfo(SvnTarget target, out SvnInfoEventArgs info)
        {
            var entry = RunXml(null, "info", "--xml", target.TargetName).Element("entry");
            info = new SvnInfoEventArgs { Uri = EntryUri(entry) };
            return true;
        }

        public string GetWorkingCopyRoot(string path)
        {
            return (string)RunXml(null, "info", "--xml", path).Descendants("wcroot-abspath").FirstOrDefault();
        }

        /// <summary>
        /// Like SharpSvn, repository and directory URIs end with '/'.
        /// </summary>
        public Uri GetRepositoryRoot(string path)
        {
            return new Uri((string)RunXml(null, "info", "--xml", path).Descendants("root").First() + "/");
        }

        public Uri GetUriFromWorkingCopy(string path)
        {
            return EntryUri(RunXml(null, "info", "--xml", path).Element("entry"));
        }

        private static Uri EntryUri(XElement entry)
        {
            return new Uri((string)entry.Element("url") + ((string)entry.Attribute("kind") == "dir" ? "/" : string.Empty));
        }
    }

    public class SvnWorkingCopyClient : SvnClientContext
    {
        public bool Move(string sourcePath, string toPath, SvnWorkingCopyMoveArgs args)
        {
            string output;
            return Run(args, out output, null, "move", args.AllowMixedRevisionMove ? "--allow-mixed-revisions" : null, sourcePath, toPath);
        }
    }
}
