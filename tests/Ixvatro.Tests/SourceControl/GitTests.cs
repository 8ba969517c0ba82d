/*
 * Exercises the Git source-control wrapper against real repositories that LibGit2Sharp creates
 * inside a disposable test directory. Every wrapper call names a file or folder inside a working
 * tree, never a repository object. Each test runs a sequence of adds, commits, edits, renames,
 * deletes and reverts, or pushes to and pulls from a bare clone acting as a remote. It then checks
 * the status, history and file contents the wrapper reports.
 */
using System.IO;
using System.Linq;
using Ixvatro.Biml.Extensions.SourceControl;
using LibGit2Sharp;
using Xunit;

namespace Ixvatro.Tests.SourceControl
{
    public class GitTests
    {
        private static Git NewGit()
        {
            // Commits made through this instance carry this signature; the pull near the end of
            // the remote test builds a Git with an empty options object instead.
            return new Git(new SourceControlOptions { SignatureName = "Ann", SignatureEmail = "ann@example.org" });
        }

        [Fact]
        public void AddCommitStatusHistoryAndContents()
        {
            using (var env = new SccTestEnvironment())
            {
                Repository.Init(env.Root);
                // env.Write returns full paths, and those same paths key the RecursiveStatus
                // dictionary and appear as change paths in commit details.
                var a = env.Write("a.biml", "<Biml/>");
                var b = env.Write(Path.Combine("sub", "b.biml"), "one");
                var git = NewGit();

                Assert.True(git.Add(new[] { a, b }).Succeeded);
                Assert.Equal(SourceControlStatus.Add, git.Status(b).Item1);
                var commit = git.Commit(new[] { a, b }, "first").Commit;
                // A commit id is the 40-character hexadecimal hash Git shows.
                Assert.Equal(40, commit.Id.Length);

                File.WriteAllText(b, "two");
                // An edited tracked file reports Checkout, while the untouched committed file
                // reports Checkin, as the per-path dictionary below confirms.
                Assert.Equal(SourceControlStatus.Checkout, git.Status(b).Item1);
                var statuses = git.RecursiveStatus(env.Root);
                Assert.Equal(SourceControlStatus.Checkout, statuses[b].Item1);
                Assert.Equal(SourceControlStatus.Checkin, statuses[a].Item1);

                // With no revision given, the committed text "one" comes back, not the "two" now
                // in the working file.
                Assert.Equal("one", git.GetFileContents(b, null, false, false));
                Assert.Equal("one", git.GetFileContents(b, commit.Id, false, false));
                // For this first commit, true as the third argument yields an empty string instead
                // of the file text.
                Assert.Equal(string.Empty, git.GetFileContents(b, commit.Id, true, false));

                var details = git.GetCommitInfoWithChanges(b, commit.Id, "outgoing");
                // The stored message ends in a newline that was not in the "first" passed to
                // Commit.
                Assert.Equal("first\n", details.Message);
                // Ordinal sorting keeps the check independent of the order in which changes are
                // returned.
                Assert.Equal(new[] { a, b }, details.Changes.Select(c => c.Path).OrderBy(p => p, System.StringComparer.Ordinal));
                Assert.All(details.Changes, c => Assert.Equal(SourceControlStatus.Add, c.Status));
                // The repository has no remote, yet its single commit still counts as outgoing.
                Assert.Equal(commit.Id, git.GetOutgoingCommits(a).Single().Id);
            }
        }

        [Fact]
        public void RenameDeleteAndRevert()
        {
            using (var env = new SccTestEnvironment())
            {
                Repository.Init(env.Root);
                var a = env.Write(Path.Combine("sub", "a.biml"), "<Biml/>");
                var b = env.Write("b.biml", "one");
                var git = NewGit();
                git.Commit(new[] { a, b }, "first");

                var renamed = Path.Combine(env.Root, "sub", "a2.biml");
                Assert.True(git.Rename(a, renamed).Succeeded);
                // The rename is known before any commit: the new path maps back to the old one.
                Assert.Equal(a, git.GetOldPath(renamed));
                Assert.Equal(SourceControlStatus.Rename, git.RecursiveStatus(env.Root)[renamed].Item1);
                // Both the old and new paths go to Commit, and the commit then shows one Rename
                // change carrying both.
                var commit = git.Commit(new[] { a, renamed }, "rename").Commit;
                var change = git.GetCommitInfoWithChanges(renamed, commit.Id, "outgoing").Changes.Single();
                Assert.Equal((SourceControlStatus.Rename, renamed, a), (change.Status, change.Path, change.OldPath));

                File.WriteAllText(b, "two");
                Assert.True(git.Revert(new[] { b }).Succeeded);
                Assert.Equal("one", File.ReadAllText(b));

                Assert.True(git.Delete(b).Succeeded);
                Assert.False(File.Exists(b));
                // The file is gone from disk, yet its status reads Delete rather than failing on
                // the missing file.
                Assert.Equal(SourceControlStatus.Delete, git.Status(b).Item1);
            }
        }

        [Fact]
        public void PushFetchPullAndOutgoingThroughABareRemote()
        {
            using (var env = new SccTestEnvironment())
            {
                var seed = Path.Combine(env.Root, "seed");
                Repository.Init(seed);
                var git = NewGit();
                // The Git instance gets only a path inside seed, and the commit lands in that
                // repository.
                git.Commit(new[] { env.Write(Path.Combine("seed", "a.biml"), "<Biml/>") }, "seed");
                var remote = Path.Combine(env.Root, "remote.git");
                // A bare clone of seed serves as the remote; mine and theirs are ordinary clones
                // of it, so both start at the seed commit.
                Repository.Clone(seed, remote, new CloneOptions { IsBare = true });
                var mine = Repository.Clone(remote, Path.Combine(env.Root, "mine"));
                var theirs = Repository.Clone(remote, Path.Combine(env.Root, "theirs"));

                var b = env.Write(Path.Combine("mine", "b.biml"), "new");
                var commit = git.Commit(new[] { b }, "add b").Commit;
                Assert.Equal(commit.Id, git.GetOutgoingCommits(b).Single().Id);
                Assert.True(git.Push(b).Succeeded);
                // After the push the commit is no longer outgoing.
                Assert.Empty(git.GetOutgoingCommits(b));

                var incoming = git.Fetch(theirs).Single();
                // Fetched change paths are relative to the repository root ("b.biml"), unlike the
                // full paths used elsewhere in these tests.
                Assert.Equal((commit.Id, "b.biml", SourceControlStatus.Add), (incoming.Id, incoming.Changes.Single().Path, incoming.Changes.Single().Status));
                // The pull runs with no signature set, as before any commit.
                Assert.True(new Git(new SourceControlOptions()).Update(new[] { theirs }).Succeeded);
                Assert.Equal("new", File.ReadAllText(Path.Combine(env.Root, "theirs", "b.biml")));
                // Two commits: the seed commit and "add b".
                Assert.Equal(2, git.GetCommitHistory(theirs).Count);
            }
        }
    }
}
