/*
 * Defines the contract a source control provider implements. Working-copy operations each return a
 * SourceControlOperationResult, and status queries pair a SourceControlStatus with a LockStatus.
 * Commit history and file content lookups sit alongside Options, which holds provider settings,
 * and Name, a display name. Members that touch the working copy carry an unrestricted
 * EnvironmentPermission link demand; Options, the history and content lookups, Name and GetOldPath
 * do not.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using Ixvatro.BimlStudio.Extensions.SourceControl;

namespace Ixvatro.Biml.Extensions.SourceControl
{
    public interface IScc
    {
        SourceControlOptions Options { get; }

        /// <summary>
        /// A link demand checks only the immediate caller, when the call is bound, so any code that
        /// calls these members directly needs unrestricted environment permission itself.
        /// </summary>
        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        SourceControlOperationResult Add(IEnumerable<string> paths);

        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        SourceControlOperationResult ValidateCheckin(string path);

        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        SourceControlOperationResult Commit(IEnumerable<string> paths, string comment);

        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        SourceControlOperationResult Checkout(string path);

        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        SourceControlOperationResult Checkout(IEnumerable<string> paths);

        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        SourceControlOperationResult Delete(string path);

        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        SourceControlOperationResult Lock(IEnumerable<string> paths, LockStatus lockStatus);

        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        SourceControlOperationResult Rename(string oldPath, string newPath);

        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        SourceControlOperationResult Revert(IEnumerable<string> paths);

        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        SourceControlOperationResult Unlock(IEnumerable<string> paths);

        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        SourceControlOperationResult Update(IEnumerable<string> paths);

        /// <summary>
        /// Maps each path found under the given path to its status and lock pair, whereas Status
        /// answers for a single path.
        /// </summary>
        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        Dictionary<string, Tuple<SourceControlStatus, LockStatus>> RecursiveStatus(string path);

        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        Tuple<SourceControlStatus, LockStatus> Status(string path);

        ICollection<SourceControlCommit> GetCommitHistory(string path);

        SourceControlCommit GetCommitInfoWithChanges(string path, string id, string commitType);

        string GetFileContents(string path, string commitId, bool getParent, bool isIncoming, string directoryPath = null);

        string Name { get; }

        string GetOldPath(string filePath);
    }
}
