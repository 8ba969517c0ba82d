/*
 * Exercises the Tf provider in a folder set up as a workspace. In most tests tf resolves through
 * the PATH that SccTestEnvironment rewrites; one test uses a shell script written on the spot
 * instead. The tests take files from add and check-in through status, history, contents and
 * changeset details, then through checkout, locks, undo, get, rename, delete and the online pass.
 * They also check how changeset item lines map to statuses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixvatro.Biml.Extensions.SourceControl;
using Xunit;

namespace Ixvatro.Tests.SourceControl
{
    /// <summary>
    /// The Tf provider through the tf stand-in, in a workspace marked by its $tf folder.
    /// </summary>
    public class TfTests
    {
        /// <summary>
        /// Creating the $tf folder is all it takes to make Proj a workspace; each test adds, checks
        /// in and queries paths under it.
        /// </summary>
        private static string Workspace(SccTestEnvironment env)
        {
            var root = Path.Combine(env.Root, "Proj");
            Directory.CreateDirectory(Path.Combine(root, "$tf"));
            return root;
        }

        [Fact]
        public void AddCheckinStatusHistoryAndContents()
        {
            using (var env = new SccTestEnvironment())
            {
                var root = Workspace(env);
                var a = env.Write(Path.Combine("Proj", "a.biml"), "<Biml/>");
                var b = env.Write(Path.Combine("Proj", "sub", "b.biml"), "one");
                var tf = new Tf(SccTestEnvironment.TfOptions());

                // Adding the root folder is enough for b, one folder further down in sub, to
                // report Add.
                Assert.True(tf.Add(new[] { root }).Succeeded);
                Assert.Equal(SourceControlStatus.Add, tf.Status(b).Item1);
                // ValidateCheckin succeeds while b has a pending add and fails once changeset 1
                // has been checked in.
                Assert.True(tf.ValidateCheckin(b).Succeeded);
                Assert.Equal("1", tf.Commit(new[] { root }, "first").Commit.Id);
                Assert.False(tf.ValidateCheckin(b).Succeeded);

                File.WriteAllText(b, "two");
                Assert.Equal((SourceControlStatus.Checkout, LockStatus.None), (tf.Status(b).Item1, tf.Status(b).Item2));
                var statuses = tf.RecursiveStatus(root);
                Assert.Equal((SourceControlStatus.Checkin, SourceControlStatus.Checkout), (statuses[a].Item1, statuses[b].Item1));

                var history = tf.GetCommitHistory(b).Single();
                // The author in the history equals the Username that TfOptions sets.
                Assert.Equal(("1", "ann", "first"), (history.Id, history.Author, history.Message));
                Assert.Equal("one", tf.GetFileContents(b, "1", false, false));
                // A second provider using tf.cmd reads the content with a null version and gets
                // the checked-in text, not the edited file.
                Assert.Equal("one", new Tf(SccTestEnvironment.TfOptions("tf.cmd")).GetFileContents(b, null, false, false));
                // Changeset details requested through the root list the sub folder as a change of
                // its own, beside both files.
                var details = tf.GetCommitInfoWithChanges(root, "1", null);
                Assert.Equal("ann", details.Author);
                Assert.Equal(new[] { a, Path.GetDirectoryName(b), b }, details.Changes.Select(c => c.Path).OrderBy(p => p, System.StringComparer.Ordinal));
            }
        }

        /// <summary>
        /// Here a shell script written into Root serves as the tf executable. It prints a changeset
        /// whose items are an edit, a branch and a delete. ExeLocation holds its full path, so PATH
        /// plays no part.
        /// </summary>
        [Fact]
        public void ChangesetWithPathFirstItemsKeepsTheItemsAroundABranch()
        {
            using (var env = new SccTestEnvironment())
            {
                var root = Workspace(env);
                var items = "$/Proj/a.biml  edit\n$/Proj/b.biml  branch\n$/Proj/c.biml  delete\n";
                var exe = env.Write("tf-paths-first", "#!/bin/sh\nprintf 'Changeset: 7\\nUser: ann\\nDate: 2024-01-02 10:00:00\\n\\nComment:\\n  branch\\n\\nItems:\\n%s' '" + items + "'\n");
                // The script needs the user execute bit before the provider can start it.
                // SetUnixFileMode is not supported on Windows.
                File.SetUnixFileMode(exe, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);

                var changes = new Tf(SccTestEnvironment.TfOptions(exe)).GetCommitInfoWithChanges(root, "7", null).Changes;
                // The edit becomes Checkout and the delete becomes Delete, while the branch line
                // yields no change; the items on either side of it are still read. Server paths
                // under $/Proj map onto the workspace root.
                Assert.Equal(new[] { (Path.Combine(root, "a.biml"), SourceControlStatus.Checkout), (Path.Combine(root, "c.biml"), SourceControlStatus.Delete) },
                             changes.Select(c => (c.Path, c.Status)));
            }
        }

        [Fact]
        public void CheckoutLockRenameDeleteUndoGetAndOnline()
        {
            using (var env = new SccTestEnvironment())
            {
                var root = Workspace(env);
                var a = env.Write(Path.Combine("Proj", "a.biml"), "<Biml/>");
                var b = env.Write(Path.Combine("Proj", "sub", "b.biml"), "one");
                // LockOnCheckout is set and no credentials are given. With this provider, checking
                // a out leaves a Checkin lock on it.
                var tf = new Tf(new SourceControlOptions { ExeLocation = "tf.exe", LockOnCheckout = true });
                tf.Add(new[] { root });
                tf.Commit(new[] { root }, "first");

                Assert.True(tf.Checkout(a).Succeeded);
                Assert.Equal(LockStatus.Checkin, tf.Status(a).Item2);
                Assert.True(tf.Lock(new[] { a }, LockStatus.Checkout).Succeeded);
                Assert.Equal(LockStatus.Checkout, tf.Status(a).Item2);
                Assert.True(tf.Unlock(new[] { a }).Succeeded);
                // Unlock removes only the lock; the file stays checked out until Revert.
                Assert.Equal((SourceControlStatus.Checkout, LockStatus.None), (tf.Status(a).Item1, tf.Status(a).Item2));
                Assert.True(tf.Revert(new[] { a }).Succeeded);
                Assert.Equal(SourceControlStatus.Checkin, tf.Status(a).Item1);

                Assert.True(tf.Delete(b).Succeeded);
                Assert.Equal(SourceControlStatus.Delete, tf.Status(b).Item1);
                Assert.True(tf.Revert(new[] { b }).Succeeded);
                Assert.Equal("one", File.ReadAllText(b));
                File.Delete(b);
                // b was deleted from disk outside the provider, and Update fetches it back.
                Assert.True(tf.Update(new[] { root }).Succeeded);
                Assert.True(File.Exists(b));

                var renamed = Path.Combine(root, "a2.biml");
                Assert.True(tf.Rename(a, renamed).Succeeded);
                Assert.Equal(SourceControlStatus.Rename, tf.Status(renamed).Item1);
                Assert.Equal(a, tf.GetOldPath(renamed));
                Assert.True(tf.Delete(b).Succeeded);
                // The dictionary overload pairs each path with its pending status. The changeset
                // it produces reports the rename, with a as the old path, and the delete of b.
                var id = tf.Commit(new Dictionary<string, SourceControlStatus> { [renamed] = SourceControlStatus.Rename, [b] = SourceControlStatus.Delete }, "rename").Commit.Id;
                var changes = tf.GetCommitInfoWithChanges(root, id, null).Changes;
                var change = changes.Single(x => x.Status == SourceControlStatus.Rename);
                Assert.Equal((SourceControlStatus.Rename, renamed, a), (change.Status, change.Path, change.OldPath));
                Assert.Contains(changes, x => x.Status == SourceControlStatus.Delete && x.Path == b);

                var c = env.Write(Path.Combine("Proj", "c.biml"), "<Biml/>");
                string error;
                // Once Online succeeds on the root, c, which was never passed to Add, reports Add.
                Assert.True(tf.Online(root, out error));
                Assert.Equal(SourceControlStatus.Add, tf.Status(c).Item1);
            }
        }
    }
}
