/*
 * Extends the source control contract with distributed operations: pulling and pushing a path, and
 * listing fetched or outgoing commits for it.
 */
using System.Collections.Generic;
using Ixvatro.BimlStudio.Extensions.SourceControl;

namespace Ixvatro.Biml.Extensions.SourceControl
{
    public interface IDistributedScc : IScc
    {
        SourceControlOperationResult Pull(string path);
        SourceControlOperationResult Push(string path);

        ICollection<SourceControlCommit> Fetch(string path);
        ICollection<SourceControlCommit> GetOutgoingCommits(string path);
    }
}
