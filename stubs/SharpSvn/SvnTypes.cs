// Stand-in for SharpSvn's argument, result, target and exception types (the Windows-only SharpSvn
// package): only the members Ixvatro's Svn provider uses, filled from Debian svn's output.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace SharpSvn
{
    public enum SvnDepth
    {
        Unknown,
        Empty,
        Files,
        Children,
        Infinity
    }

    public enum SvnStatus
    {
        None,
        NotVersioned,
        Normal,
        Added,
        Missing,
        Deleted,
        Replaced,
        Modified,
        Merged,
        Conflicted,
        Ignored,
        Obstructed,
        External,
        Incomplete
    }

    public enum SvnChangeAction
    {
        None,
        Add,
        Delete,
        Modify,
        Replace
    }

    public enum SvnRevisionType
    {
        None,
        Number,
        Time,
        Committed,
        Previous,
        Base,
        Working,
        Head
    }

    public class SvnClientArgs
    {
        public bool ThrowOnError { get; set; } = true;

        /// <summary>
        /// Never read in this stub, since no svn call here can be cancelled; SharpSvn throws on a
        /// cancelled operation when this is set.
        /// </summary>
        public bool ThrowOnCancel { get; set; } = true;

        public event EventHandler<SvnNotifyEventArgs> Notify;

        internal void RaiseNotify(SvnNotifyEventArgs e)
        {
            Notify?.Invoke(this, e);
        }
    }

    public class SvnClientArgsWithCommit : SvnClientArgs
    {
        public string LogMessage { get; set; }
    }

    public class SvnCommitArgs : SvnClientArgsWithCommit
    {
    }

    public class SvnDeleteArgs : SvnClientArgsWithCommit
    {
    }

    public class SvnLockArgs : SvnClientArgs
    {
    }

    public class SvnUnlockArgs : SvnClientArgs
    {
    }

    public class SvnRevertArgs : SvnClientArgs
    {
    }

    public class SvnUpdateArgs : SvnClientArgs
    {
    }

    public class SvnWorkingCopyMoveArgs : SvnClientArgs
    {
        public bool AllowMixedRevisionMove { get; set; }
    }

    public class SvnStatusArgs : SvnClientArgs
    {
        public SvnDepth Depth { get; set; }

        public bool RetrieveAllEntries { get; set; }
    }

    public class SvnLogArgs : SvnClientArgs
    {
        public SvnLogArgs(SvnRevisionRange range)
        {
            Range = range;
        }

        public SvnRevisionRange Range { get; private set; }
    }

    public class SvnRevisionRange
    {
        public SvnRevisionRange(long start, long end)
        {
            StartRevision = start;
            EndRevision = end;
        }

        public long StartRevision { get; private set; }

        public long EndRevision { get; private set; }
    }

    public abstract class SvnTarget
    {
        public abstract string TargetName { get; }

        /// <summary>
        /// The arguments `svn cat` needs to read this target at its revision.
        /// </summary>
        internal abstract string[] CatArguments();

        public static implicit operator SvnTarget(string path)
        {
            return new SvnPathTarget(path);
        }
    }

    public class SvnPathTarget : SvnTarget
    {
        private readonly string _revision;

        public SvnPathTarget(string path)
        {
            FullPath = System.IO.Path.GetFullPath(path);
        }

        public SvnPathTarget(string path, long revision) : this(path)
        {
            _revision = revision.ToString(CultureInfo.InvariantCulture);
        }

        public SvnPathTarget(string path, SvnRevisionType revisionType) : this(path)
        {
            _revision = revisionType == SvnRevisionType.None ? null : revisionType.ToString().ToUpperInvariant();
        }

        public string FullPath { get; private set; }

        public override string TargetName => FullPath;

        internal override string[] CatArguments()
        {
            return _revision == null ? new[] { FullPath } : new[] { "-r", _revision, FullPath };
        }
    }

    public class SvnUriTarget : SvnTarget
    {
        private readonly long _revision;

        public SvnUriTarget(Uri uri, long revision)
        {
            Uri = uri;
            _revision = revision;
        }

        public Uri Uri { get; private set; }

        public override string TargetName => Uri.AbsoluteUri;

        internal override string[] CatArguments()
        {
            // A peg revision finds the item even when it no longer exists at HEAD.
            return new[] { TargetName + "@" + _revision.ToString(CultureInfo.InvariantCulture) };
        }
    }

    public class SvnLockInfo
    {
        public string Owner { get; set; }

        public string Token { get; set; }
    }

    public class SvnStatusEventArgs : EventArgs
    {
        public string Path { get; set; }

        public string FullPath { get; set; }

        public string MovedFrom { get; set; }

        public SvnStatus LocalContentStatus { get; set; }

        public SvnLockInfo LocalLock { get; set; }

        internal static SvnStatus ParseStatus(string item)
        {
            SvnStatus status;
            return Enum.TryParse((item ?? string.Empty).Replace("unversioned", "NotVersioned"), true, out status) ? status : SvnStatus.None;
        }
    }

    public class SvnLoggingEventArgs : EventArgs
    {
        public long Revision { get; set; }

        public string Author { get; set; }

        public string LogMessage { get; set; }

        public DateTime Time { get; set; }

        public Implementation.SvnChangeItemCollection ChangedPaths { get; set; }
    }

    public class SvnLogEventArgs : SvnLoggingEventArgs
    {
    }

    public class SvnChangeItem
    {
        public string Path { get; set; }

        public Uri RepositoryPath { get; set; }

        public SvnChangeAction Action { get; set; }

        public string CopyFromPath { get; set; }

        internal static SvnChangeAction ParseAction(string action)
        {
            switch (action)
            {
                case "A":
                    return SvnChangeAction.Add;
                case "D":
                    return SvnChangeAction.Delete;
                case "M":
                    return SvnChangeAction.Modify;
                case "R":
                    return SvnChangeAction.Replace;
                default:
                    return SvnChangeAction.None;
            }
        }
    }

    public class SvnCommitResult
    {
        public long Revision { get; set; }

        public string Author { get; set; }

        public DateTime Time { get; set; }

        /// <summary>
        /// Never set by this stub, so it is always null, while SharpSvn fills it with the error a
        /// post-commit hook reports.
        /// </summary>
        public string PostCommitError { get; set; }
    }

    public class SvnInfoEventArgs : EventArgs
    {
        public Uri Uri { get; set; }
    }

    public class SvnNotifyEventArgs : EventArgs
    {
        public SvnNotifyEventArgs(SvnException error)
        {
            Error = error;
        }

        public SvnException Error { get; private set; }
    }

    /// <summary>
    /// svn's error text as the message; the subclass follows svn's error code.
    /// </summary>
    public class SvnException : Exception
    {
        public SvnException(string message) : base(message)
        {
        }

        internal static SvnException FromOutput(string error)
        {
            if (error.Contains("E155004"))
            {
                return new SvnWorkingCopyLockException(error);
            }

            if (error.Contains("E170001") || error.Contains("E215004"))
            {
                return new SvnAuthenticationException(error);
            }

            return error.Contains("E195") ? new SvnClientApiException(error) : new SvnException(error);
        }
    }

    public class SvnClientApiException : SvnException
    {
        public SvnClientApiException(string message) : base(message)
        {
        }
    }

    public class SvnWorkingCopyLockException : SvnException
    {
        public SvnWorkingCopyLockException(string message) : base(message)
        {
        }
    }

    public class SvnAuthenticationException : SvnException
    {
        public SvnAuthenticationException(string message) : base(message)
        {
        }
    }
}

namespace SharpSvn.Implementation
{
    public class SvnChangeItemCollection : Collection<SharpSvn.SvnChangeItem>
    {
        public SvnChangeItemCollection(IList<SharpSvn.SvnChangeItem> items) : base(items)
        {
        }
    }
}

namespace SharpSvn.Security
{
    public class SvnAuthentication
    {
        internal string UserName { get; private set; }

        internal string Password { get; private set; }

        /// <summary>
        /// Every later svn call of the client passes these credentials (and caches none).
        /// </summary>
        public void ForceCredentials(string userName, string password)
        {
            UserName = userName;
            Password = password;
        }
    }
}
