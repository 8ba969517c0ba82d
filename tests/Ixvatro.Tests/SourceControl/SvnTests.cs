using System.IO;
using System.Linq;
using Ixvatro.Biml.Extensions.SourceControl;
using Xunit;

namespace Ixvatro.Tests.SourceControl
{
    /// <summary>
    /// The Svn provider through the SharpSvn stand-in, on a repository made with svnadmin.
    /// </summary>
    public class SvnTests
    {
        [Fact]
        public void AddCommitStatusHistoryAndContents()
        {
            using (var env = new SccTestEnvironment())
            {
                var wc = env.SvnWorkingCopy();
                var a = env.Write(Path.Combine("wc", "a.biml"), "<Biml/>");
                var b = env.Write(Path.Combine("wc", "sub", "b.biml"), "one");
                var svn = new Svn(new SourceControlOptions());

                // sub is unversioned: Add adds the parent first, then retries.
                Assert.True(svn.Add(new[] { b }).Succeeded);
                Assert.True(svn.Add(new[] { a }).Succeeded);
                Assert.Equal(SourceControlStatus.Add, svn.Status(b).Item1);
                // b's new parent folder goes into the commit with it.
                var result = svn.Commit(new[] { a, b }, "first");
                Assert.Equal(("2", "first"), (result.Commit.Id, result.Commit.Message));

                File.WriteAllText(b, "two");
                Assert.Equal(SourceControlStatus.Checkout, svn.Status(b).Item1);
                var statuses = svn.RecursiveStatus(wc);
                Assert.Equal((SourceControlStatus.Checkin, LockStatus.NotLocked), (statuses[a].Item1, statuses[a].Item2));
                Assert.Equal(SourceControlStatus.Checkout, statuses[b].Item1);

                Assert.Equal("one", svn.GetFileContents(b, "2", false, false));
                Assert.Equal(new[] { "2" }, svn.GetCommitHistory(b).Select(c => c.Id));
                // Changes are mapped onto the working copy through the given path's folder, which must
                // be the working copy root's remote folder (as for a project file at the root).
                var details = svn.GetCommitInfoWithChanges(a, "2", null);
                Assert.Equal(new[] { a, Path.GetDirectoryName(b), b }, details.Changes.Select(c => c.Path).OrderBy(p => p, System.StringComparer.Ordinal));
                Assert.All(details.Changes, c => Assert.Equal(SourceControlStatus.Add, c.Status));
            }
        }

        [Fact]
        public void AddListTriesEveryPath()
        {
            using (var env = new SccTestEnvironment())
            {
                var wc = env.SvnWorkingCopy();
                var a = env.Write(Path.Combine("wc", "a.biml"), "<Biml/>");
                var b = env.Write(Path.Combine("wc", "b.biml"), "two");
                var c = env.Write(Path.Combine("wc", "c.biml"), "three");
                var svn = new Svn(new SourceControlOptions());
                Assert.True(svn.Add(new[] { a }).Succeeded);

                // An already versioned first item does not stop the rest of the list.
                Assert.True(svn.Add(new[] { a, b }).Succeeded);
                Assert.Equal(SourceControlStatus.Add, svn.Status(b).Item1);

                // A failed path fails the whole list, even when a later path is added.
                var result = svn.Add(new[] { Path.Combine(wc, "missing.biml"), c });
                Assert.False(result.Succeeded);
                Assert.Contains("missing.biml", result.ErrorMessage);
                Assert.Equal(SourceControlStatus.Add, svn.Status(c).Item1);
            }
        }

        [Fact]
        public void RenameLockDeleteRevertAndUpdate()
        {
            using (var env = new SccTestEnvironment())
            {
                var wc = env.SvnWorkingCopy();
                var a = env.Write(Path.Combine("wc", "a.biml"), "<Biml/>");
                var b = env.Write(Path.Combine("wc", "b.biml"), "one");
                var svn = new Svn(new SourceControlOptions());
                svn.Add(new[] { a, b });
                svn.Commit(new[] { a, b }, "first");

                var renamed = Path.Combine(wc, "a2.biml");
                Assert.True(svn.Rename(a, renamed).Succeeded);
                Assert.Equal(SourceControlStatus.Rename, svn.Status(renamed).Item1);
                Assert.Equal(a, svn.GetOldPath(renamed));
                // A file that was never moved has no old path; the lookup stops at the working copy root.
                Assert.Equal(string.Empty, svn.GetOldPath(b));
                var id = svn.Commit(new[] { renamed }, "rename").Commit.Id;
                var change = svn.GetCommitInfoWithChanges(renamed, id, null).Changes.Single();
                Assert.Equal((SourceControlStatus.Rename, renamed, a), (change.Status, change.Path, change.OldPath));

                Assert.True(svn.Lock(new[] { b }, LockStatus.Locked).Succeeded);
                Assert.Equal(LockStatus.Locked, svn.Status(b).Item2);
                Assert.True(svn.Unlock(new[] { b }).Succeeded);
                Assert.Equal(LockStatus.NotLocked, svn.Status(b).Item2);

                Assert.True(svn.Delete(b).Succeeded);
                Assert.Equal(SourceControlStatus.Delete, svn.Status(b).Item1);
                Assert.True(svn.Revert(new[] { b }).Succeeded);
                Assert.Equal(SourceControlStatus.Checkin, svn.Status(b).Item1);

                Assert.True(svn.Update(new[] { wc }).Succeeded);
                Assert.True(svn.GetLatest(wc).Succeeded);
                Assert.False(svn.Delete(Path.Combine(env.Root, "elsewhere.biml")).Succeeded);
            }
        }
    }
}
