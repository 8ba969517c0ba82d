/*
 * Carries out source-control operations on Subversion working copies through the SharpSvn client:
 * status queries, add, commit, delete, lock and unlock, local move, revert, update, log history
 * and reading file contents at a revision. Each method that talks to Subversion creates and
 * disposes its own client, so calls share no connection state. The only shared input is the
 * options object given to the base class, from which Commit and Update take credentials. Most
 * methods first collapse doubled backslashes in paths, then map Subversion working-copy states and
 * log change actions onto SourceControlStatus; moves, found through MovedFrom or copy sources, are
 * reported as Rename. Most failures are caught and returned as a SourceControlOperationResult with
 * Succeeded false and the exception text, or as null, an empty string or a prefixed error string,
 * depending on the method; GetCommitHistory and GetOldPath can still throw.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Permissions;
using Ixvatro.BimlStudio.Extensions.SourceControl;
using System.IO;
using SharpSvn;
using System.Diagnostics.CodeAnalysis;

namespace Ixvatro.Biml.Extensions.SourceControl
{
    /// <summary>
    /// Under code access security, classes deriving from Svn and code linking directly to its
    /// members must hold unrestricted environment permission.
    /// </summary>
    [EnvironmentPermission(SecurityAction.InheritanceDemand, Unrestricted = true)]
    [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
    public class Svn : Scc, IScc
    {
        /// <summary>
        /// The base class keeps the options; Commit and Update later read Username and Password
        /// from them to force credentials on the client.
        /// </summary>
        public Svn(SourceControlOptions options)
            : base(options)
        {
        }

        /// <summary>
        /// Reports whether path can be queried as a Subversion item. Any failure gives false rather
        /// than an exception, including a null path, which throws in IsStatusValidCore before its
        /// inner try and is caught here.
        /// </summary>
        public static bool IsStatusValid(string path)
        {
            try
            {
                return IsStatusValidCore(path);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static bool IsStatusValidCore(string path)
        {
            // Collapses each doubled backslash to a single one, so C:\wc\\Project\\a.biml becomes
            // C:\wc\Project\a.biml; most public methods below apply the same normalisation.
            var sourceFile = path.Replace("\\\\", "\\");
            using (var svnClient = new SvnClient())
            {
                try
                {
                    Collection<SvnStatusEventArgs> svnStatus;
                    // Depth Empty checks only the item itself, not its children. An error from
                    // GetStatus arrives as an exception, which the catch below turns into false.
                    return svnClient.GetStatus(sourceFile, new SvnStatusArgs { Depth = SvnDepth.Empty, RetrieveAllEntries = true }, out svnStatus);
                }
                catch (Exception e)
                {
                    e.ToString();
                    // eat it
                }

                return false;
            }
        }

        /// <summary>
        /// Updates path to the repository head, capturing failures both from notifications and from
        /// exceptions; Succeeded is derived only from whether any error text was captured.
        /// </summary>
        public SourceControlOperationResult GetLatest(string path)
        {
            using (var svnClient = new SvnClient())
            {
                var error = string.Empty;
                try
                {
                    var args = new SvnUpdateArgs();
                    // Notify fires per item, and each error overwrites the captured variable, so
                    // when several items fail only the last message is kept.
                    args.Notify += (sender, e) =>
                    {
                        if (e.Error != null)
                        {
                            error = e.Error.ToString();
                        }
                    };

                    svnClient.Update(path, args);
                }
                catch (Exception exception)
                {
                    // A locked working copy gets a fixed hint in place of the exception text;
                    // every other exception contributes its Message.
                    if (exception is SvnWorkingCopyLockException)
                    {
                        error =
                            $"The working copy is locked. If you are seeing this in error, use tortoise to \"Clean Up\" the directory, and try again.";
                    }
                    else
                    {
                        error = exception.Message;
                    }
                }

                // Blank error text is the only success signal, so an update that neither throws
                // nor reports an error through Notify succeeds.
                return new SourceControlOperationResult { Succeeded = string.IsNullOrWhiteSpace(error), ErrorMessage = error };
            }
        }

        /// <summary>
        /// Maps local working-copy states onto the shared status values: Added to Add, Deleted to
        /// Delete, Modified to Checkout and Normal to Checkin. Every other state, such as
        /// Conflicted or NotVersioned, becomes Invalid.
        /// </summary>
        private static SourceControlStatus ConvertSvnStatusToStatus(SvnStatus status)
        {
            switch (status)
            {
                case SvnStatus.Added:
                    return SourceControlStatus.Add;
                case SvnStatus.Deleted:
                    return SourceControlStatus.Delete;
                case SvnStatus.Modified:
                    return SourceControlStatus.Checkout;
                case SvnStatus.Normal:
                    return SourceControlStatus.Checkin;
                default:
                    return SourceControlStatus.Invalid;
            }
        }

        /// <summary>
        /// Returns the content status and lock state of one item, or null when the item is absent
        /// from its parent's status listing or anything throws.
        /// </summary>
        public Tuple<SourceControlStatus, LockStatus> Status(string path)
        {
            try
            {
                var convertedPath = path.Replace("\\\\", "\\");
                using (var svnClient = new SvnClient())
                {
                    Collection<SvnStatusEventArgs> svnStatus;
                    // The parent directory is queried rather than the item, so that the
                    // directory's own entry is available for the move check below;
                    // RetrieveAllEntries makes unchanged items appear as well.
                    svnClient.GetStatus(Path.GetDirectoryName(convertedPath), new SvnStatusArgs { RetrieveAllEntries = true }, out svnStatus);

                    // Matching uses exact string equality against the normalised path, so the
                    // caller's casing and separators must match what Subversion reports.
                    var svnItem = svnStatus.FirstOrDefault(x => x.Path == convertedPath);
                    var svnDirectory = svnStatus.FirstOrDefault(x => x.Path == Path.GetDirectoryName(convertedPath));
                    // A move is recognised when either the item or its parent directory has a
                    // MovedFrom value. An item whose own status is Added and which has no
                    // MovedFrom is new inside a moved folder and is reported as Add; any other
                    // item is reported as Rename.
                    if ((svnItem != null && !string.IsNullOrEmpty(svnItem.MovedFrom)) ||
                        svnDirectory != null && !string.IsNullOrEmpty(svnDirectory.MovedFrom))
                    {
                        return new Tuple<SourceControlStatus, LockStatus>(
                            svnItem.LocalContentStatus == SvnStatus.Added && string.IsNullOrEmpty(svnItem.MovedFrom)
                                ? SourceControlStatus.Add
                                : SourceControlStatus.Rename, svnItem.LocalLock == null ? LockStatus.NotLocked : LockStatus.Locked);
                    }

                    // Without a move, the first entry for the path is converted through
                    // ConvertSvnStatusToStatus, and FirstOrDefault gives null when the path has no
                    // entry.
                    return
                        svnStatus.Where(i => i.Path == convertedPath)
                            .Select(i => new Tuple<SourceControlStatus, LockStatus>(ConvertSvnStatusToStatus(i.LocalContentStatus), i.LocalLock == null ? LockStatus.NotLocked : LockStatus.Locked))
                            .FirstOrDefault();
                }
            }
            catch (Exception e)
            {
                e.ToString();
            }

            return null;
        }

        /// <summary>
        /// Builds a map from every path reported under path to its status and lock state, or
        /// returns null if anything throws.
        /// </summary>
        public Dictionary<string, Tuple<SourceControlStatus, LockStatus>> RecursiveStatus(string path)
        {
            try
            {
                var sourceFile = path.Replace("\\\\", "\\");
                using (var svnClient = new SvnClient())
                {
                    var status = new Dictionary<string, Tuple<SourceControlStatus, LockStatus>>();

                    Collection<SvnStatusEventArgs> svnStatus;
                    // No Depth is set here, so this walk uses the argument's default depth rather
                    // than the Empty depth that IsStatusValid uses.
                    svnClient.GetStatus(sourceFile, new SvnStatusArgs { RetrieveAllEntries = true }, out svnStatus);
                    foreach (var svnStatEvent in svnStatus)
                    {
                        var folderPath = Path.GetDirectoryName(svnStatEvent.FullPath);
                        var newStatus = SourceControlStatus.Invalid;

                        // A child inherits Rename from its folder only when the folder's entry was
                        // stored earlier in this loop, so the result depends on folders being
                        // reported before their contents. An entry with its own MovedFrom counts
                        // as a move regardless.
                        if ((folderPath != null && status.ContainsKey(folderPath) && status[folderPath].Item1 == SourceControlStatus.Rename) ||
                            !string.IsNullOrEmpty(svnStatEvent.MovedFrom))
                        {
                            // Inside a moved tree, an item that is plainly Added with no MovedFrom
                            // is new and stays Add, so a file created inside a renamed folder is
                            // still reported as Add.
                            newStatus = svnStatEvent.LocalContentStatus == SvnStatus.Added && string.IsNullOrEmpty(svnStatEvent.MovedFrom)
                                 ? SourceControlStatus.Add
                                 : SourceControlStatus.Rename;
                        }
                        else
                        {
                            newStatus = ConvertSvnStatusToStatus(svnStatEvent.LocalContentStatus);
                        }

                        // Keys come from each entry's Path, and a later entry with the same key
                        // overwrites an earlier one.
                        status[svnStatEvent.Path] = new Tuple<SourceControlStatus, LockStatus>(newStatus, svnStatEvent.LocalLock == null ? LockStatus.NotLocked : LockStatus.Locked);
                    }

                    return status;
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return null;
        }

        /// <summary>
        /// Schedules each path for addition one at a time, so that one failure does not stop the
        /// rest; an empty sequence succeeds at once without creating a client.
        /// </summary>
        public SourceControlOperationResult Add(IEnumerable<string> paths)
        {
            // The sequence is enumerated here, again in the loop and possibly again in the retry
            // below, so it must yield the same items each time.
            if (paths.ToList().Count == 0)
            {
                return new SourceControlOperationResult { Succeeded = true, ErrorMessage = "" };
            }

            var results = new SourceControlOperationResult();
            var outputErrorMessage = string.Empty;
            var isSucceeded = true;
            using (var svnClient = new SvnClient())
            {
                // Paths are normalised while iterating, but the recursive retry below receives the
                // original strings and normalises them again.
                foreach (var path in paths.Select(i => i.Replace("\\\\", "\\")))
                {
                    try
                    {
                        // Placing the call before && keeps every Add running even after an earlier
                        // failure, while isSucceeded stays false once any call returns false.
                        isSucceeded = svnClient.Add(path) && isSucceeded;
                    }
                    catch (Exception exception)
                    {
                        // An item that is already versioned counts as success, and the remaining
                        // paths in the list are still attempted.
                        if (exception.Message.ToLower().Contains("already under version control"))
                        {
                            continue;
                        }

                        // When the parent folder is not yet versioned, the folder is added first
                        // through a recursive call, which can itself climb further up, and then
                        // the whole original list is retried. On the retry, paths already added in
                        // this call are skipped by the already-under-version-control check.
                        if (exception.Message.Contains("Can't find parent directory's node while trying to add"))
                        {
                            results = Add(new[] { Path.GetDirectoryName(path) });

                            if (results.Succeeded)
                            {
                                results = Add(paths);
                            }

                            // The retry's result is returned directly, so error text gathered
                            // earlier in this call is dropped.
                            return results;
                        }

                        // Messages from several failed paths are concatenated with no separator
                        // between them.
                        outputErrorMessage += exception.Message;

                        if (exception.InnerException != null)
                        {
                            outputErrorMessage += " " + exception.InnerException.Message;
                        }

                        isSucceeded = false;
                    }
                }
            }

            // Succeeded is true only when every path was added, while ErrorMessage collects the
            // text of every failure.
            results.Succeeded = isSucceeded;
            results.ErrorMessage = outputErrorMessage;

            return results;
        }

        /// <summary>
        /// Performs no check and always reports success.
        /// </summary>
        public SourceControlOperationResult ValidateCheckin(string path)
        {
            return new SourceControlOperationResult { ErrorMessage = string.Empty, Succeeded = true };
        }

        /// <summary>
        /// Commits the given paths with comment as the log message. It succeeds only when the
        /// commit call returns true, yields a result object and reports no post-commit error.
        /// </summary>
        public SourceControlOperationResult Commit(IEnumerable<string> paths, string comment)
        {
            var results = new SourceControlOperationResult();
            var outputErrorMessage = string.Empty;
            var isSucceeded = false;
            using (var svnClient = new SvnClient())
            {
                try
                {
                    var statusEvents = new List<SvnStatusEventArgs>();
                    foreach (var path in paths.Select(i => i.Replace("\\\\", "\\")).ToList())
                    {
                        try
                        {
                            Collection<SvnStatusEventArgs> svnStatus;
                            // Status is read from the parent directory so that one call supplies
                            // both the item's entry and the parent's entry.
                            svnClient.GetStatus(Path.GetDirectoryName(path), new SvnStatusArgs { RetrieveAllEntries = true }, out svnStatus);
                            statusEvents.AddRange(svnStatus.Where(x => x.FullPath == path));
                            // A parent directory scheduled for addition is committed together with
                            // the item, since Subversion refuses to commit an item whose added
                            // parent is left out of the commit.
                            statusEvents.AddRange(svnStatus.Where(x =>
                                x.FullPath == Path.GetDirectoryName(path) && x.LocalContentStatus == SvnStatus.Added));
                        }
                        catch (Exception exception)
                        {
                            // A status failure for one path is recorded and the loop moves on;
                            // that path is then absent from the commit list.
                            outputErrorMessage += exception.Message;
                            if (exception.InnerException != null)
                                outputErrorMessage += " " + exception.InnerException.Message;
                        }
                    }

                    var filesToCommit = statusEvents.Select(x => x.FullPath).ToList();
                    // For moved items the MovedFrom source is committed too, so the deletion of
                    // the old location goes in with the addition of the new one.
                    if (statusEvents.Any(i => !string.IsNullOrWhiteSpace(i.MovedFrom)))
                        filesToCommit.AddRange(
                            statusEvents.Where(i => !string.IsNullOrWhiteSpace(i.MovedFrom)).Select(i => i.MovedFrom));

                    SvnCommitResult commitResult = null;
                    var outputCommitStatus = false;

                    try
                    {
                        // Credentials are forced only when both Username and Password are
                        // non-blank; otherwise none are set here.
                        if (!string.IsNullOrWhiteSpace(Options.Username) && !string.IsNullOrWhiteSpace(Options.Password))
                        {
                            svnClient.Authentication.ForceCredentials(Options.Username, Options.Password);
                            outputCommitStatus = svnClient.Commit(filesToCommit, new SvnCommitArgs { LogMessage = comment }, out commitResult);
                        }
                        else
                        {
                            outputCommitStatus = svnClient.Commit(filesToCommit, new SvnCommitArgs { LogMessage = comment }, out commitResult);
                        }
                    }
                    catch (SvnAuthenticationException)
                    {
                        // This message replaces any status errors gathered above instead of
                        // appending to them.
                        outputErrorMessage = "Svn Authentication Failed";
                    }

                    if (outputCommitStatus)
                    {
                        if (commitResult != null)
                        {
                            // A non-empty PostCommitError marks the operation as failed even
                            // though the commit call returned true, and its text replaces earlier
                            // messages.
                            if(!String.IsNullOrEmpty(commitResult.PostCommitError)) {
                                outputErrorMessage = commitResult.PostCommitError;
                            } else {                            
                                results.Commit = new BimlStudio.Extensions.SourceControl.SourceControlCommit(commitResult.Author,
                                    comment, commitResult.Revision.ToString(), commitResult.Time);
                                isSucceeded = true;
                            }    
                        }
                        else
                        {
                            // A true return with no result object is also treated as failure.
                            outputErrorMessage = "No result returned from commit.";
                        }
                        
                    } else if(commitResult != null && !String.IsNullOrEmpty(commitResult.PostCommitError)) {
                        outputErrorMessage = commitResult.PostCommitError;
                    }

                }
                catch (Exception exception)
                {
                    // Any other exception replaces the message built so far with its own text and
                    // that of its inner exception.
                    outputErrorMessage = exception.Message;
                    if (exception.InnerException != null)
                        outputErrorMessage += " " + exception.InnerException.Message;
                }
            }

            results.Succeeded = isSucceeded;
            results.ErrorMessage = outputErrorMessage;

            return results;
        }

        /// <summary>
        /// Both Checkout overloads do no work and report success.
        /// </summary>
        public SourceControlOperationResult Checkout(string path)
        {
            return new SourceControlOperationResult { ErrorMessage = string.Empty, Succeeded = true };
        }

        public SourceControlOperationResult Checkout(IEnumerable<string> paths)
        {
            return new SourceControlOperationResult { ErrorMessage = string.Empty, Succeeded = true };
        }

        /// <summary>
        /// Schedules one item for deletion. ThrowOnError makes a failure arrive as an exception,
        /// whose message, plus that of any inner exception, becomes ErrorMessage.
        /// </summary>
        public SourceControlOperationResult Delete(string path)
        {
            var sourceFile = path.Replace("\\\\", "\\");

            var results = new SourceControlOperationResult();
            var outputErrorMessage = string.Empty;
            var isSucceeded = false;
            using (var svnClient = new SvnClient())
            {
                try
                {
                    isSucceeded = svnClient.Delete(sourceFile, new SvnDeleteArgs { ThrowOnError = true, ThrowOnCancel = true });
                }
                catch (Exception exception)
                {
                    outputErrorMessage = exception.Message;
                    if (exception.InnerException != null)
                    {
                        outputErrorMessage += " " + exception.InnerException.Message;
                    }

                    isSucceeded = false;
                }
            }

            results.Succeeded = isSucceeded;
            results.ErrorMessage = outputErrorMessage;

            return results;
        }

        /// <summary>
        /// Requests locks on all normalised paths in a single Lock call; because ThrowOnError is
        /// set, any error arrives as the exception caught below.
        /// </summary>
        public SourceControlOperationResult Lock(IEnumerable<string> paths, LockStatus lockStatus)
        {
            var results = new SourceControlOperationResult();
            var outputErrorMessage = string.Empty;
            var isSucceeded = false;
            using (var svnClient = new SvnClient())
            {
                try
                {
                    isSucceeded = svnClient.Lock(paths.Select(i => i.Replace("\\\\", "\\")).ToList(), new SvnLockArgs { ThrowOnError = true, ThrowOnCancel = true });
                }
                catch (Exception exception)
                {
                    outputErrorMessage = exception.Message;
                    if (exception.InnerException != null)
                    {
                        outputErrorMessage += " " + exception.InnerException.Message;
                    }

                    isSucceeded = false;
                }
            }

            results.Succeeded = isSucceeded;
            results.ErrorMessage = outputErrorMessage;

            return results;
        }

        /// <summary>
        /// Moves the item in the working copy only. Nothing reaches the repository until a later
        /// Commit, which picks up the move through the MovedFrom value of the new path.
        /// </summary>
        public SourceControlOperationResult Rename(string oldPath, string newPath)
        {
            var sourceFile = oldPath.Replace("\\\\", "\\");
            var destFile = newPath.Replace("\\\\", "\\");

            var results = new SourceControlOperationResult();
            var outputErrorMessage = string.Empty;
            var isSucceeded = false;
            using (var svnClient = new SvnWorkingCopyClient())
            {
                try
                {
                    // AllowMixedRevisionMove lets the move proceed even when the working copy
                    // holds items at differing revisions.
                    isSucceeded = svnClient.Move(sourceFile, destFile, new SvnWorkingCopyMoveArgs { AllowMixedRevisionMove = true });
                }
                catch (Exception exception)
                {
                    outputErrorMessage = exception.Message;
                    if (exception.InnerException != null)
                    {
                        outputErrorMessage += " " + exception.InnerException.Message;
                    }

                    isSucceeded = false;
                }
            }

            results.Succeeded = isSucceeded;
            results.ErrorMessage = outputErrorMessage;

            return results;
        }

        /// <summary>
        /// Reverts local changes on all paths in one call; ThrowOnError turns any failure into the
        /// exception caught below, so isSucceeded ends false on every error.
        /// </summary>
        public SourceControlOperationResult Revert(IEnumerable<string> paths)
        {
            var results = new SourceControlOperationResult();
            var outputErrorMessage = string.Empty;
            var isSucceeded = true;
            using (var svnClient = new SvnClient())
            {
                try
                {
                    isSucceeded = svnClient.Revert(paths.ToList(), new SvnRevertArgs { ThrowOnError = true, ThrowOnCancel = true });
                }
                catch (Exception exception)
                {
                    outputErrorMessage = exception.Message;
                    if (exception.InnerException != null)
                    {
                        outputErrorMessage += " " + exception.InnerException.Message;
                    }

                    isSucceeded = false;
                }
            }

            results.Succeeded = isSucceeded;
            results.ErrorMessage = outputErrorMessage;

            return results;
        }

        /// <summary>
        /// Looks up the repository URL of a working-copy path, returning null when GetInfo throws.
        /// </summary>
        private Uri GetUriPath(string path)
        {
            using (var svnClient = new SvnClient())
            {
                try
                {
                    SvnInfoEventArgs info;
                    svnClient.GetInfo(path, out info);
                    return info.Uri;
                }
                catch (Exception)
                {
                }
            }

            return null;
        }

        /// <summary>
        /// Releases locks on all normalised paths in one Unlock call and reports failure text the
        /// same way Lock does.
        /// </summary>
        public SourceControlOperationResult Unlock(IEnumerable<string> paths)
        {
            var results = new SourceControlOperationResult();
            var outputErrorMessage = string.Empty;
            var isSucceeded = false;
            using (var svnClient = new SvnClient())
            {
                try
                {
                    isSucceeded = svnClient.Unlock(paths.Select(i => i.Replace("\\\\", "\\")).ToList(), new SvnUnlockArgs { ThrowOnError = true, ThrowOnCancel = true });
                }
                catch (Exception exception)
                {
                    outputErrorMessage = exception.Message;
                    if (exception.InnerException != null)
                    {
                        outputErrorMessage += " " + exception.InnerException.Message;
                    }

                    isSucceeded = false;
                }
            }

            results.Succeeded = isSucceeded;
            results.ErrorMessage = outputErrorMessage;

            return results;
        }

        /// <summary>
        /// Updates all normalised paths in one call, forcing stored credentials when both are set.
        /// An authentication failure gets a fixed message and any other failure its exception text;
        /// isSucceeded stays false in both cases.
        /// </summary>
        public SourceControlOperationResult Update(IEnumerable<string> paths)
        {
            var results = new SourceControlOperationResult();
            var outputErrorMessage = string.Empty;
            var isSucceeded = false;
            using (var svnClient = new SvnClient())
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(Options.Username) && !string.IsNullOrWhiteSpace(Options.Password))
                    {
                        svnClient.Authentication.ForceCredentials(Options.Username, Options.Password);
                        isSucceeded = svnClient.Update(
                            paths.Select(i => i.Replace("\\\\", "\\")).ToList(),
                            new SvnUpdateArgs { ThrowOnError = true, ThrowOnCancel = true });
                    }
                    else
                    {
                        isSucceeded = svnClient.Update(paths.Select(i => i.Replace("\\\\", "\\")).ToList(),
                            new SvnUpdateArgs { ThrowOnError = true, ThrowOnCancel = true });
                    }
                }
                catch (SvnAuthenticationException)
                {
                    outputErrorMessage = "Svn Authentication Failed";
                }
                catch (Exception exception)
                {
                    outputErrorMessage = exception.Message;
                    if (exception.InnerException != null)
                    {
                        outputErrorMessage += " " + exception.InnerException.Message;
                    }
                }
            }

            results.Succeeded = isSucceeded;
            results.ErrorMessage = outputErrorMessage;

            return results;
        }

        /// <summary>
        /// Returns every log entry for path as a commit. It returns null when the item has no
        /// committed revision yet and rethrows other errors.
        /// </summary>
        public ICollection<SourceControlCommit> GetCommitHistory(string path)
        {
            var output = new List<SourceControlCommit>();

            // Constructing the Uri throws, before any client exists, when path is not absolute, so
            // that case reaches the caller directly.
            var uri = new Uri(path);

            Collection<SvnLogEventArgs> logEvents;

            {
                var client = new SvnClient();
                try
                {
                    // GetLog without a revision range returns the whole history of path; each
                    // entry's revision is turned into its decimal string as the commit id.
                    var success = client.GetLog(path, out logEvents);
                    output.AddRange(logEvents.Select(logentry => new SourceControlCommit(logentry.Author, logentry.LogMessage, Convert.ToString(logentry.Revision),
                            Convert.ToDateTime(logentry.Time))));

                    return output;
                }
                catch (Exception exception)
                {
                    var apiException = exception as SvnClientApiException;
                    // An item that exists only locally, such as one just added, has no committed
                    // revision. That case is matched by message text and gives null instead of an
                    // exception.
                    if (apiException != null && apiException.ToString().Contains("has no committed revision"))
                        return null;
                    throw exception;
                }
                finally
                {
                    // The client is disposed in finally because it is not in a using block, which
                    // covers the normal return, the null return and the rethrow.
                    client?.Dispose();
                }
            }
        }

        /// <summary>
        /// Loads one revision's log entry from the working-copy root and turns its changed paths
        /// into local paths with statuses, pairing the delete and add halves of a move into a
        /// single Rename. Returns null when id is not a number, no log entries come back or
        /// anything else throws.
        /// </summary>
        public SourceControlCommit GetCommitInfoWithChanges(string path, string id, string commitType)
        {
            try
            {
                using (var client = new SvnClient())
                {
                    var rootPath = client.GetWorkingCopyRoot(path);
                    // The relative remote path is the repository-relative prefix that the
                    // working-copy root replaces when repository paths are turned into local ones.
                    var relativeRemotePath = GetRelativeRemotePath(path);
                    var parentDirectory = rootPath.EndsWith(Path.DirectorySeparatorChar.ToString())
                        ? Path.GetDirectoryName(Path.GetDirectoryName(rootPath))
                        : Path.GetDirectoryName(rootPath);

                    Collection<SvnLogEventArgs> logEvents = null;
                    try
                    {
                        // Convert.ToInt64 throws on a non-numeric id, and the catch below turns
                        // that into a null result.
                        var commitNumber = Convert.ToInt64(id);
                        // The range runs from commitNumber to itself, so the log holds just that
                        // revision and logEvents[0] is the commit asked for.
                        var success = client.GetLog(rootPath, new SvnLogArgs(new SvnRevisionRange(commitNumber, commitNumber)), out logEvents);

                        if (logEvents != null)
                        {
                            var commit = new SourceControlCommit(logEvents[0].Author, logEvents[0].LogMessage, Convert.ToString(logEvents[0].Revision),
                                Convert.ToDateTime(logEvents[0].Time));
                            var changes = new List<SourceControlItemChange>();
                            foreach (var change in logEvents[0].ChangedPaths)
                            {
                                // Repository paths use '/', so they are switched to the platform's
                                // separator before the repository prefix is swapped for the working
                                // copy root to give a local path.
                                var changePath = change.RepositoryPath.ToString().Replace('/', Path.DirectorySeparatorChar);

                                var newChange = new SourceControlItemChange
                                {
                                    Path = changePath.Replace(relativeRemotePath, rootPath),
                                    Status = ConvertSvnChangeActionToStatus(change.Action)
                                };

                                if (newChange.Status == SourceControlStatus.Add)
                                {
                                    // An Add with a copy source is the target of a move or copy.
                                    // The leading '/' of CopyFromPath is dropped before it is
                                    // mapped to a local OldPath, and the change becomes a Rename.
                                    if (!string.IsNullOrEmpty(change.CopyFromPath))
                                    {
                                        var oldPath = change.CopyFromPath.Substring(1).Replace('/', Path.DirectorySeparatorChar);
                                        newChange.OldPath = oldPath.Replace(relativeRemotePath, rootPath);
                                        newChange.Status = SourceControlStatus.Rename;
                                    }

                                    // If the Delete half of this move was listed earlier, it is
                                    // removed so the move appears once, as a Rename; when the
                                    // Delete comes later, the check just before Add below filters
                                    // it out instead.
                                    var renameChange = changes.FirstOrDefault(x => x.Path == newChange.OldPath && x.Status == SourceControlStatus.Delete);
                                    if (renameChange != null)
                                        changes.Remove(renameChange);
                                }

                                // A modification inside a folder already recorded as renamed is
                                // reported as a Rename of the file, with its old path built from
                                // the folder's OldPath plus the file name. For example, a change
                                // to New\a.biml under a folder renamed from Old gets OldPath
                                // Old\a.biml.
                                if (newChange.Status == SourceControlStatus.Checkout)
                                {
                                    var renameChange = changes.FirstOrDefault(x =>
                                        x.Path == Path.GetDirectoryName(newChange.Path) &&
                                        x.Status == SourceControlStatus.Rename && !string.IsNullOrEmpty(x.OldPath));
                                    if (renameChange != null)
                                    {
                                        newChange.Status = SourceControlStatus.Rename;
                                        newChange.OldPath = Path.Combine(renameChange.OldPath, Path.GetFileName(newChange.Path));
                                    }
                                }

                                // Every change is kept except a Delete whose path is already the
                                // OldPath of a recorded Rename.
                                if (changes.FirstOrDefault(x => x.OldPath == newChange.Path && x.Status == SourceControlStatus.Rename) == null ||
                                    newChange.Status != SourceControlStatus.Delete)
                                    changes.Add(newChange);
                            }

                            commit.Changes = changes;
                            return commit;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
                // eat it
            }

            return null;
        }

        /// <summary>
        /// Maps log change actions: Add to Add, Delete to Delete, Modify to Checkout, Replace to
        /// Rename and None to Checkin; any other value becomes Invalid.
        /// </summary>
        private SourceControlStatus ConvertSvnChangeActionToStatus(SvnChangeAction action)
        {
            switch (action)
            {
                case SvnChangeAction.Add:
                    return SourceControlStatus.Add;
                case SvnChangeAction.Delete:
                    return SourceControlStatus.Delete;
                case SvnChangeAction.Modify:
                    return SourceControlStatus.Checkout;
                case SvnChangeAction.Replace:
                    return SourceControlStatus.Rename;
                case SvnChangeAction.None:
                    return SourceControlStatus.Checkin;
                default:
                    return SourceControlStatus.Invalid;
            }
        }

        /// <summary>
        /// Derives the repository-relative part of path's URL. It removes the repository root from
        /// the full URL, drops the last character and takes the directory name. For a URL of the
        /// root plus trunk/Project/ this gives trunk/Project/, then trunk/Project, then trunk on
        /// Windows, where GetDirectoryName also turns '/' into '\'. Returns an empty string when
        /// anything throws.
        /// </summary>
        private string GetRelativeRemotePath(string path)
        {
            try
            {
                using (var client = new SvnClient())
                {
                    var root = client.GetRepositoryRoot(path).ToString();
                    var remoteUrl = client.GetUriFromWorkingCopy(path).ToString().Replace(root, "");
                    remoteUrl = remoteUrl.Substring(0, remoteUrl.Length - 1);
                    return Path.GetDirectoryName(remoteUrl);
                }
            }
            catch (Exception)
            {
                // eat it
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns a file's text at the head revision or at a numbered commit. Errors come back as
        /// text starting with SvnGetFileContentsError: rather than as exceptions, so callers must
        /// check for that prefix; a blank path gives an empty string.
        /// </summary>
        public string GetFileContents(string path, string commitId, bool getParent, bool isIncoming, string directoryPath = null)
        {
            if(String.IsNullOrWhiteSpace(path))
            {
                return String.Empty;
            }

            using (var memoryStream = new MemoryStream())
            {
                using (var client = new SvnClient())
                {
                    SvnTarget target = null;

                    if (string.IsNullOrEmpty(commitId))
                    {
                        // Without a commit id, the working-copy path is read at the repository
                        // head revision.
                        target = new SvnPathTarget(path, SvnRevisionType.Head);
                    }
                    else
                    {
                        try
                        {
                            var commitNumber = Convert.ToInt64(commitId);

                            // A file still present locally is addressed through its working-copy
                            // path at that revision. A missing file, for example one deleted or
                            // renamed away, is addressed by URL: the repository URL of
                            // directoryPath, or of the path's own folder when directoryPath is
                            // null, joined with the file name.
                            if (File.Exists(path))
                            {
                                target = new SvnPathTarget(path, commitNumber);
                            }
                            else
                            {
                                var directoryName = directoryPath ?? Path.GetDirectoryName(path);
                                if (!string.IsNullOrEmpty(directoryName))
                                {
                                    var serverUri = client.GetUriFromWorkingCopy(directoryName);
                                    var fileName = System.IO.Path.GetFileName(path);

                                    target = new SvnUriTarget(new Uri(serverUri, fileName), commitNumber);
                                }
                                else
                                {
                                    return "SvnGetFileContentsError:Both the directory path and the absolute file path were null or invalid.";
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            return "SvnGetFileContentsError:" + e.Message;
                        }
                    }

                    try
                    {
                        if (target != null)
                        {
                            client.Write(
                                target,
                                memoryStream);

                            // The stream is rewound after Write so the reader starts at the first
                            // byte rather than at the end.
                            memoryStream.Seek(0, SeekOrigin.Begin);

                            // StreamReader decodes as UTF-8 unless a byte-order mark indicates
                            // another encoding.
                            using (var fromStream = new StreamReader(memoryStream))
                            {
                                return fromStream.ReadToEnd();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        return "SvnGetFileContentsError:" + e.Message;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Finds where a moved item came from. That is its own MovedFrom if set, otherwise the old
        /// location of the nearest moved ancestor with the remaining name appended, or an empty
        /// string when no ancestor was moved.
        /// </summary>
        public string GetOldPath(string filePath)
        {
            var sourceFile = filePath.Replace("\\\\", "\\");

            using (var svnClient = new SvnClient())
            {
                Collection<SvnStatusEventArgs> svnStatus;
                svnClient.GetStatus(sourceFile, new SvnStatusArgs { RetrieveAllEntries = true }, out svnStatus);

                // Only the first status entry returned is examined for a MovedFrom value.
                var svnStatEvent = svnStatus.FirstOrDefault();
                if (svnStatEvent != null && !string.IsNullOrEmpty(svnStatEvent.MovedFrom))
                {
                    return svnStatEvent.MovedFrom;
                }

                // Each ancestor is checked with IsStatusValid before the recursion, so the climb
                // stops at the first folder outside a working copy instead of throwing. A status
                // error for filePath itself is not caught here and reaches the caller.
                var parentPath = Path.GetDirectoryName(filePath);
                var directoryPath = !string.IsNullOrEmpty(parentPath) && IsStatusValid(parentPath) ? GetOldPath(parentPath) : string.Empty;
                if (!string.IsNullOrEmpty(directoryPath))
                {
                    // For example, if C:\wc\New was moved from C:\wc\Old, GetOldPath of
                    // C:\wc\New\a.biml gets C:\wc\Old from the parent and returns
                    // C:\wc\Old\a.biml.
                    return Path.Combine(directoryPath, Path.GetFileName(filePath));
                }
            }

            return string.Empty;
        }

        public string Name => "Subversion";
    }
}
