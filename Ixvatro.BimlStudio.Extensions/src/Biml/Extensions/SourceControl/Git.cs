/*
 * Implements Git source control with LibGit2Sharp: it reports file status, stages, commits,
 * reverts, renames and deletes files, and pulls, pushes, fetches and reads history and file
 * contents. Every operation finds its repository with Repository.Discover from a path it is given
 * and opens a Repository that is disposed before the method returns. Failures are caught and
 * turned into a SourceControlOperationResult with Succeeded false and the exception message, or
 * into a fallback value such as Checkin, an empty collection, null or an empty string. Commit and
 * Pull write default signature values back into Options, and Pull, Push and Fetch read the
 * username and password from Options. Checkout, Lock, Unlock and ValidateCheckin do no Git work
 * and always report success.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Security.Permissions;
using LibGit2Sharp;
using LibGit2Sharp.Handlers;
using Ixvatro.BimlStudio.Extensions.SourceControl;


namespace Ixvatro.Biml.Extensions.SourceControl
{
    #region CAS Permissions
    // Code Access Security demands: immediate callers (link demand) and derived classes
    // (inheritance demand) must hold unrestricted environment permission.
    [EnvironmentPermissionAttribute(SecurityAction.LinkDemand, Unrestricted = true)]
    [EnvironmentPermissionAttribute(SecurityAction.InheritanceDemand, Unrestricted = true)]
    #endregion
    public class Git : Scc, IDistributedScc
    {
        /// <summary>
        /// Adds no state of its own; the options go to the base type, and later methods read them
        /// through Options.
        /// </summary>
        public Git(SourceControlOptions options)
            : base(options)
        {
        }

        /// <summary>
        /// When Repository.Discover runs to completion, the method returns an absolute path.  If Repository.Discover does not
        /// run to completion an exception will be thrown
        /// </summary>
        /// <param name="path">File depth is not considered.  ie. could be a *.cs file or HelloWorldThisIsMyProject.slnx</param>
        /// <returns></returns>
        public static bool IsStatusValid(string path)
        {
            // Any exception from Discover, such as one for a malformed path, is treated as "not in
            // a repository" and does not reach the caller.
            try
            {
                // True when Discover finds a repository at or above the path; Discover returns
                // null or an empty string when it finds none, which gives false.
                return (!String.IsNullOrWhiteSpace(Repository.Discover(path)));
            }
            catch (Exception e)
            {
                // pass
            }

            return false;
        }



        /// <summary>
        /// Maps one LibGit2Sharp FileStatus value to the provider's status. Only exact single
        /// values match a case, so a combined flags value such as NewInIndex together with
        /// ModifiedInWorkdir falls to the default and becomes Invalid.
        /// </summary>
        private static SourceControlStatus GetStatus(FileStatus fileStatus)
        {
            switch (fileStatus)
            {
                // A file with no changes is reported as checked in.
                case FileStatus.Unaltered:
                    return SourceControlStatus.Checkin;
                // Ignored, unreadable, missing and conflicted files all count as Invalid, so
                // callers cannot tell them apart from this value.
                case FileStatus.Nonexistent:
                case FileStatus.Unreadable:
                case FileStatus.Ignored:
                case FileStatus.Conflicted:
                    return SourceControlStatus.Invalid;
                case FileStatus.DeletedFromIndex:
                case FileStatus.DeletedFromWorkdir:
                    return SourceControlStatus.Delete;
                // A type change, such as a file replaced by a symlink, is reported like an
                // ordinary edit.
                case FileStatus.ModifiedInIndex:
                case FileStatus.ModifiedInWorkdir:
                case FileStatus.TypeChangeInIndex:
                case FileStatus.TypeChangeInWorkdir:
                    return SourceControlStatus.Checkout;
                case FileStatus.RenamedInIndex:
                case FileStatus.RenamedInWorkdir:
                    return SourceControlStatus.Rename;
                case FileStatus.NewInIndex:
                case FileStatus.NewInWorkdir:
                    return SourceControlStatus.Add;
                default:
                    return SourceControlStatus.Invalid;
            }
        }

        /// <summary>
        /// This method will take a path and attempt to find out the status on a single path.
        /// 
        /// This function will attempt to evaluate the SCC status of the path parameter.  Typically 
        /// this function is called for only one item at a time, but will be called for more than 
        /// one item my some of the automatic capabilities, like BulkGenerate.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public Tuple<SourceControlStatus, LockStatus> Status(string path)
        {
            // Any failure, including an unreachable repository, ends in the fallback at the end of
            // the method, which reports the path as checked in.
            try
            {
                // Walks up parent directories until one exists on disk, so a deleted or renamed
                // path still finds its repository. For example, a missing "C:\repo\old\a.biml"
                // resolves to "C:\repo" if neither "old" nor the file exists.
                var location = path;
                while (!File.Exists(location) && !Directory.Exists(location))
                {
                    location = Path.GetDirectoryName(location);
                }

                using (var repository = new Repository(Repository.Discover(location)))
                {
                    // Per-file status uses the original path, not the ancestor used for discovery.
                    var status = repository.RetrieveStatus(path);

                    // A path inside a renamed folder can show as Unaltered on its own. A full
                    // status with rename detection is then run and searched for a matching renamed
                    // entry.
                    if (status == FileStatus.Unaltered)
                    {
                        // See if folder was renamed

                        var statusOptions = new StatusOptions()
                                            {
                                                DetectRenamesInIndex = true,
                                                DetectRenamesInWorkDir = true,
                                            };
                        // Full repository status with rename detection in both the index and the
                        // working directory; the checks below scan the index renames first.
                        var repositoryStatus = repository.RetrieveStatus(statusOptions);

                        foreach (var statusEntry in repositoryStatus.RenamedInIndex.ToList())
                        {
                            // FilePath is relative to the repository and uses forward slashes. It
                            // is converted to the platform's separator so it can be found inside
                            // the absolute path. For example, on Windows "src/a.biml" becomes
                            // "src\a.biml", which matches "C:\repo\src\a.biml".
                            if (path.Contains(statusEntry.FilePath?.Replace('/', Path.DirectorySeparatorChar)))
                            {
                                return new Tuple<SourceControlStatus, LockStatus>(SourceControlStatus.Rename, LockStatus.None);
                            }

                        }

                        foreach (var statusEntry in repositoryStatus.RenamedInWorkDir.ToList())
                        {
                            // The same substring match for renames still in the working directory.
                            // The first match in either list wins.
                            if (path.Contains(statusEntry.FilePath?.Replace('/', Path.DirectorySeparatorChar)))
                            {
                                return new Tuple<SourceControlStatus, LockStatus>(SourceControlStatus.Rename, LockStatus.None);
                            }

                        }

                    }

                    // No rename matched, or the file was not Unaltered, so the single-file status
                    // is converted as it is. The lock status is always None because Git has no
                    // locks here.
                    return new Tuple<SourceControlStatus, LockStatus>(GetStatus(status), LockStatus.None);

                }
            }
            catch (Exception e)
            {
                // pass
            }

            // The result used when any step above throws.
            return new Tuple<SourceControlStatus, LockStatus>(SourceControlStatus.Checkin, LockStatus.None);
        }

        /// <summary>
        /// This method will attempt to query the status of a 'root' directory, and return all of the
        /// file statuses in that subfolder.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public Dictionary<string, Tuple<SourceControlStatus, LockStatus>> RecursiveStatus(string path)
        {
            // Collects one status per absolute path found under the repository that contains the
            // given path, not only under that folder.
            Dictionary<string, Tuple<SourceControlStatus, LockStatus>> statuses = new Dictionary<string, Tuple<SourceControlStatus, LockStatus>>();

            try
            {
                // No ancestor walk is done here, so the path has to exist or lie inside a
                // repository for Discover to succeed.
                using (var repository = new Repository(Repository.Discover(path)))
                {
                    // Unaltered files are included so every tracked file gets an entry. Ignored
                    // files and ignored directories are left out.
                    foreach (var statusEntry in repository.RetrieveStatus(new StatusOptions
                                                                          {
                                                                              IncludeUnaltered = true,
                                                                              DetectRenamesInWorkDir = true,
                                                                              DetectRenamesInIndex = true,
                                                                              IncludeIgnored = false,
                                                                              RecurseIgnoredDirs = false
                                                                          }).ToList())
                    {
                        // Keys are absolute paths, with the platform's separator, built from the
                        // working directory and the repository-relative path.
                        var itemPath = Path.Combine(repository.Info.WorkingDirectory, statusEntry.FilePath?.Replace('/', Path.DirectorySeparatorChar));
                        // Lock status is always None, as in Status.
                        var itemStatus = new Tuple<SourceControlStatus, LockStatus>(GetStatus(statusEntry.State), LockStatus.None);

                        // With rename detection one path can appear in more than one entry. An
                        // entry that is already present is kept unless it says Checkin and the new
                        // one says something else. For example, Checkin followed by Add becomes
                        // Add, but Add followed by Checkin stays Add.
                        if (statuses.ContainsKey(itemPath))
                        {
                            // If the item already exists as an item and is marked as a checkin but the current item state says "ADD" etc..overwrite
                            if (statuses[itemPath].Item1 == SourceControlStatus.Checkin && itemStatus.Item1 != SourceControlStatus.Checkin)
                            {
                                statuses[itemPath] = itemStatus;
                            }
                        }
                        else
                        {
                            statuses[itemPath] = itemStatus;
                        }
                    }

                    // On success the keys are compared with the dictionary's default ordinal,
                    // case-sensitive comparer.
                    return statuses;
                }
            }
            catch (Exception e)
            {
                // pass
            }
            // On any failure an empty dictionary is returned whose keys compare case-insensitively
            // under the current culture.
            return new Dictionary<string, Tuple<SourceControlStatus, LockStatus>>(StringComparer.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Stages every given path in the repository that contains the first path. An empty
        /// sequence gives Succeeded false with an empty error message.
        /// </summary>
        public SourceControlOperationResult Add(IEnumerable<string> paths)
        {
            SourceControlOperationResult result = new SourceControlOperationResult();
            string errorMessage = string.Empty;
            bool succeeded = false;

            try
            {
                // Only the first path is used to find the repository. Paths that belong to a
                // different repository are still passed to the same Stage call.
                var localPath = paths.FirstOrDefault();
                if (localPath != null)
                {
                    using (var repository = new Repository(Repository.Discover(localPath)))
                    {
                        // Stage adds new and modified files to the index and records deleted ones
                        // as removals.
                        Commands.Stage(repository, paths);
                        succeeded = true;
                    }
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
            }

            result.Succeeded = succeeded;
            result.ErrorMessage = errorMessage;
            return result;
        }

        /// <summary>
        /// The local implementation of this function is optimized to always succeed and be as fast as possible.
        /// 
        /// This function is still very useful if the current SCC provider does not need remote validation.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public SourceControlOperationResult ValidateCheckin(string path)
        {
            // Nothing is checked remotely; every path is accepted.
            return new SourceControlOperationResult() { ErrorMessage = string.Empty, Succeeded = true };
        }

        /// <summary>
        /// Stages the given paths and then creates one commit in the repository that contains the
        /// first existing ancestor of the first path. On success result.Commit carries the
        /// committer name, the message and the SHA.
        /// </summary>
        public SourceControlOperationResult Commit(IEnumerable<string> paths, string comment)
        {
            SourceControlOperationResult result = new SourceControlOperationResult();
            string errorMessage = string.Empty;
            bool succeeded = false;

            try
            {
                // The sequence is materialised once so that it is enumerated only a single time,
                // both for the first element and for staging.
                var allPaths = paths.ToList();
                var localPath = allPaths.FirstOrDefault();

                if (localPath != null)
                {
                    var location = localPath;

                    // Get Git Repository from single file or folder in repo.
                    while (!File.Exists(location) && !Directory.Exists(location))
                    {
                        // Same ancestor walk as in Status, so deleted files can still be committed
                        // as removals.
                        location = Path.GetDirectoryName(location);
                    }

                    using (var repository = new Repository(Repository.Discover(location)))
                    {
                        // Blank signature values are replaced with fixed defaults and written back
                        // into Options. Later calls, including Pull, therefore see the defaults as
                        // if they had been set.
                        Options.SignatureName = string.IsNullOrWhiteSpace(Options.SignatureName) ? "Default" : Options.SignatureName;
                        Options.SignatureEmail = string.IsNullOrWhiteSpace(Options.SignatureEmail) ? "No Email Provided" : Options.SignatureEmail;

                        // Staging happens inside the same call, so callers do not need to call Add
                        // first. Commit throws if nothing differs from HEAD, and the result then
                        // carries that error message.
                        Commands.Stage(repository, allPaths);

                        // Create the committer's signature and commit
                        Signature author = new Signature(Options.SignatureName, Options.SignatureEmail, DateTimeOffset.Now);
                        // Author and committer are the same identity. Each gets its own
                        // DateTimeOffset.Now reading, so the two timestamps can differ slightly.
                        Signature committer = new Signature(Options.SignatureName, Options.SignatureEmail, DateTimeOffset.Now);

                        // Commit to the repository
                        Commit commit = repository.Commit(comment, author, committer);
                        // The date recorded in the result is the local clock after the commit, not
                        // the commit's own timestamp.
                        result.Commit = new SourceControlCommit(commit.Committer.Name, commit.Message, commit.Sha, DateTime.Now);
                        succeeded = true;
                    }

                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
            }
            result.Succeeded = succeeded;
            result.ErrorMessage = errorMessage;

            return result;
        }

        /// <summary>
        /// Git needs no checkout before editing, so this only reports success.
        /// </summary>
        public SourceControlOperationResult Checkout(string path)
        {
            return new SourceControlOperationResult() { ErrorMessage = string.Empty, Succeeded = true };
        }

        /// <summary>
        /// Same as the single-path overload: no repository is opened.
        /// </summary>
        public SourceControlOperationResult Checkout(IEnumerable<string> paths)
        {
            return new SourceControlOperationResult() { ErrorMessage = string.Empty, Succeeded = true };
        }

        /// <summary>
        /// Removes a file from the index and from disk. Local changes are discarded first.
        /// </summary>
        public SourceControlOperationResult Delete(string path)
        {
            SourceControlOperationResult result = new SourceControlOperationResult();
            string errorMessage = string.Empty;
            bool succeeded = false;

            try
            {
                // This Repository instance is used only for the removal; Revert finds and opens
                // its own.
                using (var repository = new Repository(Repository.Discover(path)))
                {
                    // The revert's result is not checked, so Remove is attempted even if the
                    // revert failed.
                    Revert(new List<string>() { path });     // Git cannot remove a file with changes. Revert removes the changes.
                    // The true argument also deletes the file from the working directory, not only
                    // from the index.
                    Commands.Remove(repository, path, true);
                }

                succeeded = true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
            }

            result.Succeeded = succeeded;
            result.ErrorMessage = errorMessage;

            return result;
        }

        /// <summary>
        /// Git has no file locks, so locking and the requested lock status are ignored.
        /// </summary>
        public SourceControlOperationResult Lock(IEnumerable<string> paths, LockStatus lockStatus)
        {
            return new SourceControlOperationResult() { ErrorMessage = string.Empty, Succeeded = true };
        }

        /// <summary>
        /// Moves a file in both the working directory and the index. Discover falls back to the new
        /// path when the old one is not inside a repository, for example when the file has already
        /// been moved on disk.
        /// </summary>
        public SourceControlOperationResult Rename(string oldPath, string newPath)
        {
            SourceControlOperationResult result = new SourceControlOperationResult();
            string errorMessage = string.Empty;
            bool succeeded = false;

            try
            {
                using (var repository = new Repository(Repository.Discover(oldPath) ?? Repository.Discover(newPath)))
                {
                    // Move throws if the source is not tracked or the target already exists; the
                    // message then becomes the error.
                    Commands.Move(repository, oldPath, newPath);
                }

                succeeded = true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
            }

            result.Succeeded = succeeded;
            result.ErrorMessage = errorMessage;

            return result;
        }

        /// <summary>
        /// Discards changes by force-checking out the given paths from HEAD, overwriting
        /// working-directory edits. Only the first path decides which repository is used.
        /// </summary>
        public SourceControlOperationResult Revert(IEnumerable<string> paths)
        {
            SourceControlOperationResult result = new SourceControlOperationResult();
            string errorMessage = string.Empty;
            bool succeeded = false;

            try
            {
                var localPath = paths.FirstOrDefault();
                if (localPath != null)
                {
                    var path = localPath;
                    // Walks up to an existing ancestor so that reverting a deleted file can find
                    // its repository and restore it.
                    while (!File.Exists(path) && !Directory.Exists(path))
                    {
                        path = Path.GetDirectoryName(path);
                    }

                    using (var repository = new Repository(Repository.Discover(path)))
                    {
                        var options = new CheckoutOptions()
                                      {
                                          CheckoutModifiers = CheckoutModifiers.Force
                                      };

                        // Force lets the checkout overwrite modified files instead of failing on
                        // them.
                        repository.CheckoutPaths("HEAD", paths, options);
                    }
                    // Set only when the first path existed, so an empty sequence reports failure
                    // with no message.
                    succeeded = true;
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
            }

            result.Succeeded = succeeded;
            result.ErrorMessage = errorMessage;

            return result;
        }


        /// <summary>
        /// Unlocking does nothing, just as Lock does.
        /// </summary>
        public SourceControlOperationResult Unlock(IEnumerable<string> paths)
        {
            return new SourceControlOperationResult() { ErrorMessage = string.Empty, Succeeded = true };
        }

        /// <summary>
        /// Updating means pulling into the repository of the first path. An empty sequence passes
        /// null, which Pull reports as a failure with no error message.
        /// </summary>
        public SourceControlOperationResult Update(IEnumerable<string> paths)
        {
            return this.Pull(paths.FirstOrDefault());
        }

        /// <summary>
        /// Takes a path parameter that is a Repository path.
        /// Does a Pull and checks the outcome of the merge.
        /// The result is successful unless the merge ended in conflicts.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public SourceControlOperationResult Pull(string path)
        {

            // Fetches from the tracked remote and merges into the current branch. A blank path
            // gives Succeeded false with no error message.
            SourceControlOperationResult result = new SourceControlOperationResult();
            var errorMessage = string.Empty;
            var succeeded = false;

            try
            {
                if (!String.IsNullOrWhiteSpace(path))
                {
                    using (var repository = new Repository(Repository.Discover(path)))
                    {
                        // Credential information to fetch; an unset name or email takes Commit's defaults
                        Options.SignatureName = string.IsNullOrWhiteSpace(Options.SignatureName) ? "Default" : Options.SignatureName;
                        // Like Commit, blank signature values are replaced with the defaults and
                        // stored back into Options. The signature is used for any merge commit the
                        // pull creates.
                        Options.SignatureEmail = string.IsNullOrWhiteSpace(Options.SignatureEmail) ? "No Email Provided" : Options.SignatureEmail;
                        Signature signature = new Signature(Options.SignatureName, Options.SignatureEmail, DateTimeOffset.Now);

                        // Pull
                        PullOptions pullOptions = new PullOptions
                                                  {
                                                      FetchOptions = new FetchOptions
                                                                     {
                                                                         CredentialsProvider = (url, usernameFromUrl, types) =>
                                                                                               new UsernamePasswordCredentials
                                                                                               {
                                                                                                   Username = Options.Username,
                                                                                                   Password = Options.Password
                                                                                               }
                                                                     }
                                                  };

                        // Commands.Pull fetches and then merges the remote-tracking branch of the
                        // current branch.
                        MergeResult mergeResult = Commands.Pull(repository, signature, pullOptions);

                        // Anything but a conflicted merge counts as success
                        if (mergeResult.Status != MergeStatus.Conflicts)
                        {
                            // UpToDate, FastForward and NonFastForward results all count as
                            // success. Only a conflicted merge leaves succeeded false, and it has
                            // an empty error message because nothing was thrown.
                            succeeded = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
            }

            result.Succeeded = succeeded;
            result.ErrorMessage = errorMessage;

            return result;
        }

        /// <summary>
        /// Pushes the current branch with the credentials from Options. Errors such as a rejected
        /// push or a branch with no remote are reported through the error message.
        /// </summary>
        public SourceControlOperationResult Push(string path)
        {
            SourceControlOperationResult result = new SourceControlOperationResult();
            var errorMessage = string.Empty;
            var succeeded = false;

            try
            {
                if (!String.IsNullOrWhiteSpace(path))
                {
                    using (var repository = new Repository(Repository.Discover(path)))
                    {
                        var options = new PushOptions
                                      {
                                          CredentialsProvider = (url, usernameFromUrl, types) =>
                                                                new UsernamePasswordCredentials
                                                                {
                                                                    Username = Options.Username,
                                                                    Password = Options.Password,
                                                                }
                                      };

                        // Pushing repository.Head sends the branch that is checked out, to the
                        // remote that branch is set up to track.
                        repository.Network.Push(repository.Head, options);
                        succeeded = true;
                    }
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
            }

            result.Succeeded = succeeded;
            result.ErrorMessage = errorMessage;

            return result;
        }



        /// <summary>
        /// Fetches every configured remote and returns the commits that have arrived on the tracked
        /// branch but are not yet in the current branch. Errors come back as a one-item list whose
        /// Id is "Error" and whose Message is the exception text, not as an exception.
        /// </summary>
        public ICollection<SourceControlCommit> Fetch(string path)
        {
            // Used as the reflog message for each fetch; it is always the empty string here.
            var message = "";
            try
            {
                if (!string.IsNullOrWhiteSpace(path))
                {
                    using (var repo = new Repository(Repository.Discover(path)))
                    {
                        var options = new FetchOptions
                        {

                            CredentialsProvider = (url, usernameFromUrl, types) =>
                                                    new UsernamePasswordCredentials
                                                    {
                                                        Username = Options.Username,
                                                        Password = Options.Password
                                                    }
                        };

                        // Each remote is fetched with its own configured fetch refspecs, so
                        // remote-tracking branches are updated exactly as a plain git fetch would
                        // update them.
                        foreach (var remote in repo.Network.Remotes)
                        {
                            IEnumerable<string> refSpecs = remote.FetchRefSpecs.Select(x => x.Specification);
                            LibGit2Sharp.Commands.Fetch(repo, remote.Name, refSpecs, options, message);
                        }
                        // The incoming list is computed while the repository is still open, after
                        // all remotes have been fetched.
                        return GetRemoteChanges(repo);
                    }
                }
            }
            catch (Exception e)
            {
                return new List<SourceControlCommit>
                {
                    new SourceControlCommit
                    {
                        Message = e.Message,
                        Id = "Error"
                    }
                };
            }


            // Reached only when the path is blank: the caller gets null, not an empty list.
            return null;
        }

        /// <summary>
        /// Lists incoming commits: those reachable from the tracked branch's tip but not from the
        /// merge base with HEAD. If HEAD tracks no branch, trackingBranch is null, the member
        /// access throws, and Fetch turns that into its error entry.
        /// </summary>
        private ICollection<SourceControlCommit> GetRemoteChanges(Repository repo)
        {
            List<SourceControlCommit> diff = new List<SourceControlCommit>();
            Branch trackingBranch = repo.Head.TrackedBranch;
            Tree tree = repo.Head.Tip.Tree;
            // The merge base is the newest commit that both tips share. Excluding it and its
            // ancestors leaves only the commits on the remote side.
            Commit mergeBase = repo.ObjectDatabase.FindMergeBase(repo.Head.Tip, trackingBranch.Tip);
            // For example, if local is A-B-C and the remote is A-B-D-E, the merge base is B and
            // the query yields E and D.
            var commits = repo.Commits.QueryBy(new CommitFilter
            {
                IncludeReachableFrom = trackingBranch.Tip.Id,
                ExcludeReachableFrom = mergeBase.Id
            });

            foreach (Commit commit in commits)
            {
                var sourceControlCommit = new SourceControlCommit
                {
                    Author = commit.Author.Name,
                    Email = commit.Author.Email,
                    Date = commit.Author.When.DateTime,
                    Message = commit.Message,
                    Id = commit.Sha
                };

                // The local HEAD tree is compared with each incoming commit's tree. The listed
                // changes are therefore the difference from the local tip to that commit, not the
                // changes made by that commit alone.
                var changes = repo.Diff.Compare<TreeChanges>(tree, commit.Tree);
                // Every change path is repository-relative, with the platform's separator; unlike
                // GetCommitInfoWithChanges, no repository root is prepended.
                List<SourceControlItemChange> changeItems = new List<SourceControlItemChange>();

                foreach (var change in changes)
                {
                    changeItems.Add(new SourceControlItemChange()
                                    {
                                        Path = change.Path?.Replace('/', Path.DirectorySeparatorChar),
                                        Status = ConvertChangeKindToSourceControlStatus(change.Status)
                                    });
                }

                sourceControlCommit.Changes = changeItems;
                diff.Add(sourceControlCommit);
            }

            return diff;
        }

        /// <summary>
        /// Maps a tree diff ChangeKind to the provider's status. Copied, TypeChanged, Ignored,
        /// Untracked, Conflicted and Unreadable fall to the default and become Invalid.
        /// </summary>
        private SourceControlStatus ConvertChangeKindToSourceControlStatus(ChangeKind kind)
        {
            switch (kind)
            {
                case ChangeKind.Renamed:
                    return SourceControlStatus.Rename;
                case ChangeKind.Added:
                    return SourceControlStatus.Add;
                case ChangeKind.Unmodified:
                    return SourceControlStatus.Checkin;
                case ChangeKind.Deleted:
                    return SourceControlStatus.Delete;
                // A modified file in a diff is reported like a checked-out, edited file.
                case ChangeKind.Modified:
                    return SourceControlStatus.Checkout;
                default:
                    return SourceControlStatus.Invalid;
            }
        }

        /// <summary>
        /// Lists local commits that the tracked branch does not have yet. When HEAD tracks no
        /// branch, the whole history reachable from HEAD is returned instead. Any failure leaves
        /// the list as it stood when the exception was thrown, usually empty.
        /// </summary>
        public ICollection<SourceControlCommit> GetOutgoingCommits(string path)
        {
            var commits = new List<SourceControlCommit>();

            try
            {
                using (var repo = new Repository(Repository.Discover(path)))
                {
                    ICommitLog commitLog;
                    var trackingBranch = repo.Head.TrackedBranch;

                    if (trackingBranch != null)
                    {
                        // The merge base marks where the local and remote histories split. Commits
                        // reachable from it are excluded below so that shared history is not
                        // counted as outgoing.
                        var mergeBase = repo.ObjectDatabase.FindMergeBase(repo.Head.Tip, trackingBranch.Tip);
                        commitLog = repo.Commits.QueryBy(new CommitFilter
                        {
                            IncludeReachableFrom = repo.Head.Tip.Id,
                            ExcludeReachableFrom = mergeBase
                        });
                    }
                    else
                    {
                        // Without an upstream branch nothing has been pushed to compare against,
                        // so every commit on HEAD counts as outgoing.
                        commitLog = repo.Commits.QueryBy(new CommitFilter
                        {
                            IncludeReachableFrom = repo.Head.Tip.Id
                        });
                    }

                    commits.AddRange(commitLog.Select(commit => new SourceControlCommit
                    {
                        Author = commit.Author.Name,
                        Email = commit.Author.Email,
                        Date = commit.Author.When.DateTime,
                        Message = commit.Message,
                        Id = commit.Sha
                    }));
                }
            }
            catch (Exception e)
            {
                //pass
            }


            return commits;
        }

        /// <summary>
        /// Returns the shared history: every commit reachable from the merge base of HEAD and its
        /// tracked branch, which is the newest commit both sides have, then its ancestors. Returns
        /// null when HEAD has no commit or no tracked branch with a tip.
        /// </summary>
        public ICollection<SourceControlCommit> GetCommitHistory(string path)
        {
            var commits = new List<SourceControlCommit>();

            try
            {
                using (var repo = new Repository(Repository.Discover(path)))
                {
                    bool repoIsSafe = false;
                    bool branchIsSafe = false;
                    var trackingBranch = repo.Head.TrackedBranch;
                    if (repo.Head != null && repo.Head.Tip != null)
                    {
                        repoIsSafe = true;
                    }

                    if (trackingBranch != null && trackingBranch.Tip != null)
                    {
                        branchIsSafe = true;
                    }

                    Commit mergeBase = null;

                    // Both tips must exist before FindMergeBase is called; otherwise the method
                    // returns null, not an empty list.
                    if (branchIsSafe && repoIsSafe)
                    {
                        mergeBase = repo.ObjectDatabase.FindMergeBase(repo.Head.Tip, trackingBranch.Tip);
                    }
                    else
                    {
                        return null;
                    }

                    // If the two histories share no commit, mergeBase is null, mergeBase.Id
                    // throws, and the catch leaves the list empty.
                    ICommitLog commitLog = repo.Commits.QueryBy(new CommitFilter
                    {
                        IncludeReachableFrom = mergeBase.Id
                    });

                    commits.AddRange(commitLog.Select(commit => new SourceControlCommit
                    {
                        Author = commit.Author.Name,
                        Email = commit.Author.Email,
                        Date = commit.Author.When.DateTime,
                        Message = commit.Message,
                        Id = commit.Sha
                    }));
                }
            }
            catch (Exception e)
            {
                //pass
            }


            return commits;
        }

        /// <summary>
        /// Builds one commit with the changes it introduced relative to its first parent, using
        /// absolute paths. commitType "incoming", in any letter case, looks the SHA up in the
        /// tracked branch's history; any other value looks it up in the local history. Unknown SHAs
        /// and other failures give null.
        /// </summary>
        public SourceControlCommit GetCommitInfoWithChanges(string path, string id, string commitType)
        {
            try
            {
                // Discover returns the .git directory path with a trailing separator, such as
                // "C:\repo\.git\".
                var repoPath = Repository.Discover(path);
                var parentDir = Path.GetDirectoryName(repoPath);
                if (parentDir == null) return null;
                // The first GetDirectoryName gives "C:\repo\.git"; stripping ".git" gives the
                // working-tree root "C:\repo", which is used as the prefix for every change path.
                if (parentDir.EndsWith(".git")) { parentDir = Path.GetDirectoryName(parentDir); }
                using (var repo = new Repository(repoPath))
                {
                    var trackingBranch = repo.Head.TrackedBranch;
                    // First throws when no commit has the SHA, and the catch turns that into null.
                    var baseCommit = commitType.ToLower() == "incoming" ? trackingBranch.Commits.First(x => x.Sha == id) : repo.Commits.First(x => x.Sha == id);


                    var commit = new SourceControlCommit
                    {
                        Author = baseCommit.Author.Name,
                        Email = baseCommit.Author.Email,
                        Date = baseCommit.Author.When.DateTime,
                        Message = baseCommit.Message,
                        Id = baseCommit.Sha
                    };

                    // Only the first parent is compared, so for a merge commit only the changes
                    // brought in from the other side are listed.
                    var previousCommit = baseCommit.Parents.FirstOrDefault();
                    TreeChanges changes;

                    if (previousCommit != null)
                    {
                        changes = repo.Diff.Compare<TreeChanges>(previousCommit.Tree, baseCommit.Tree);
                    }
                    else
                    {
                        // A root commit has no parent, so it is compared with an empty tree and
                        // every file it contains shows as Added.
                        changes = repo.Diff.Compare<TreeChanges>(null, baseCommit.Tree);
                    }


                    List<SourceControlItemChange> changeItems = new List<SourceControlItemChange>();

                    foreach (var change in changes)
                    {
                        // OldPath is filled only when the old and new paths differ, which in
                        // practice means a rename; otherwise it is the empty string.
                        var newChange = new SourceControlItemChange()
                                        {
                                            Path = Path.Combine(parentDir , change.Path?.Replace('/', Path.DirectorySeparatorChar)),
                                            Status = ConvertChangeKindToSourceControlStatus(change.Status),
                                            OldPath = change.OldPath?.Replace('/', Path.DirectorySeparatorChar) != change.Path?.Replace('/', Path.DirectorySeparatorChar) ? Path.Combine(parentDir, change.OldPath?.Replace('/', Path.DirectorySeparatorChar)) : string.Empty
                                        };

                        // Looks for an earlier item whose path is this change's old path, so that
                        // a file added and then renamed in the same commit can be merged into one
                        // item.
                        var dupChange = changeItems.FirstOrDefault(x => x.Path == newChange.OldPath);

                        if (dupChange != null)
                        {
                            // For example, Add of "C:\repo\a.biml" followed by Rename from a.biml
                            // to "C:\repo\b.biml" becomes a single Add of b.biml. For any other
                            // pairing of statuses, the new change is dropped and the earlier item
                            // stays.
                            if (newChange.Status == SourceControlStatus.Rename && dupChange.Status == SourceControlStatus.Add)
                            {
                                newChange.Status = SourceControlStatus.Add;
                                changeItems.Remove(dupChange);
                                changeItems.Add(newChange);
                            }
                        }
                        else
                        {
                            changeItems.Add(newChange);
                        }
                    }

                    commit.Changes = changeItems;

                    return commit;

                }
            }
            catch (Exception e)
            {
                //pass
            }

            return null;
        }

        /// <summary>
        /// Returns the text of one file as UTF-8: from HEAD when commitId is empty, otherwise from
        /// that commit or, with getParent, from its first parent. isIncoming picks the tracked
        /// branch's history for the SHA lookup. A missing path, file or commit gives an empty
        /// string.
        /// </summary>
        public string GetFileContents(string path, string commitId, bool getParent, bool isIncoming, string directoryPath = null)
        {

            if (String.IsNullOrEmpty(path))
            {
                return String.Empty;
            }
            try
            {
                // directoryPath, when given, is used only to find the repository. This helps when
                // the file path itself is no longer on disk.
                string pathToDiscover = !String.IsNullOrWhiteSpace(directoryPath) ? directoryPath : path;
                var root = Repository.Discover(pathToDiscover);
                // Two GetDirectoryName calls turn "C:\repo\.git\" into "C:\repo". Removing that
                // prefix plus a separator leaves a repository-relative path such as "src\a.biml".
                var parentDir = Path.GetDirectoryName(Path.GetDirectoryName(root));
                // Replace removes the root prefix wherever it appears; a path outside the
                // repository is left unchanged and then fails to resolve.
                var newPath = path.Replace(parentDir + Path.DirectorySeparatorChar, "");
                using (var repo = new Repository(root))
                {
                    TreeEntry contents;
                    if (String.IsNullOrEmpty(commitId))
                    {
                        // An empty commitId reads from HEAD's tip commit. If the file is not in
                        // that commit, contents is null, the TargetType check throws, and the
                        // catch returns an empty string.
                        contents = repo.Head.Tip[newPath];
                    }
                    else
                    {
                        var trackingBranch = repo.Head.TrackedBranch;
                        var baseCommit = isIncoming ? trackingBranch.Commits.First(x => x.Sha == commitId) : repo.Commits.First(x => x.Sha == commitId);
                        var parentCommit = baseCommit.Parents.FirstOrDefault();
                        // A root commit has no parent, so asking for the parent version returns an
                        // empty string, matching a file that did not exist yet.
                        if (parentCommit == null && getParent)
                        {
                            return String.Empty;
                        }

                        contents = getParent ? parentCommit[newPath] : baseCommit[newPath];

                    }

                    // Only file blobs are read. A path that names a directory or a submodule
                    // returns an empty string.
                    if (contents.TargetType == TreeEntryTargetType.Blob)
                    {
                        using (var reader = new StreamReader(((Blob)contents.Target).GetContentStream(), System.Text.Encoding.UTF8))
                        {
                            return reader.ReadToEnd();
                        }
                    }
                }

            }
            catch (Exception e)
            {
                //pass
            }

            return String.Empty;
        }

        /// <summary>
        /// Finds the pre-rename path of a renamed file as an absolute path. It returns an empty
        /// string when no matching status entry exists or anything fails.
        /// </summary>
        public string GetOldPath(string path)
        {
            try
            {
                var location = path;
                // Same ancestor walk as in Status, so the new path does not have to exist on disk.
                while (!File.Exists(location) && !Directory.Exists(location))
                {
                    location = Path.GetDirectoryName(location);
                }

                using (var repository = new Repository(Repository.Discover(location)))
                {
                    var statusOptions = new StatusOptions
                                        {
                                            DetectRenamesInIndex = true,
                                            DetectRenamesInWorkDir = true
                                        };
                    // Takes the first status entry of any kind whose repository-relative path is a
                    // substring of the given path. Rename detection must be on for the rename
                    // details below to be filled in.
                    var status = repository.RetrieveStatus(statusOptions).Where(i => path.Contains(i.FilePath)).FirstOrDefault();

                    if (status != null)
                    {
                        // A rename staged in the index takes precedence; otherwise the
                        // working-directory rename details are used. If the matched entry is not a
                        // rename at all, the second branch throws and the method returns an empty
                        // string.
                        var oldPath = status.HeadToIndexRenameDetails != null ? status.HeadToIndexRenameDetails.OldFilePath?.Replace('/', Path.DirectorySeparatorChar) : status.IndexToWorkDirRenameDetails.OldFilePath?.Replace('/', Path.DirectorySeparatorChar);
                        // Joins the working directory with the repository-relative old path,
                        // giving for example "C:\repo\" plus "src\old.biml".
                        return Path.Combine(repository.Info.WorkingDirectory?.Replace('/', Path.DirectorySeparatorChar), oldPath);
                    }
                }
            }
            catch (Exception e)
            {
                // pass
            }

            return String.Empty;
        }

        /// <summary>
        /// Fixed display name of this provider.
        /// </summary>
        public string Name => "Git";
    }
}
