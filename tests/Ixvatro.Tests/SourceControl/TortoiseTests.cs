/*
 * Runs the Tortoise provider through add, commit, lock, unlock, revert, rename, delete and update
 * on a fresh Subversion working copy. After each step it reads the result through Status or
 * RecursiveStatus. The options set TortoiseCloseWindowOnEnd for every operation.
 */
using System.IO;
using System.Linq;
using Ixvatro.Biml.Extensions.SourceControl;
using Xunit;

namespace Ixvatro.Tests.SourceControl
{
    /// <summary>
    /// The Tortoise provider through the svn.exe and TortoiseProc.exe stand-ins.
    /// </summary>
    public class TortoiseTests
    {
        [Fact]
        public void AddCommitLockRevertRenameDeleteAndUpdate()
        {
            using (var env = new SccTestEnvironment())
            {
                var wc = env.SvnWorkingCopy();
                var a = env.Write(Path.Combine("wc", "sub", "a.biml"), "<Biml/>");
                var b = env.Write(Path.Combine("wc", "b.biml"), "one");
                var tortoise = new Tortoise(new SourceControlOptions { TortoiseCloseWindowOnEnd = true });

                Assert.True(tortoise.Add(new[] { a, b }).Succeeded);
                Assert.Equal(SourceControlStatus.Add, tortoise.Status(a).Item1);
                // The commit names a's folder instead of a itself, plus b. The double quotes in
                // the message are expected to arrive in the log as single quotes, read back
                // through a plain Svn provider.
                Assert.True(tortoise.Commit(new[] { Path.GetDirectoryName(a), b }, "first \"one\"").Succeeded);
                Assert.Equal("first 'one'", new Svn(new SourceControlOptions()).GetCommitHistory(b).Single().Message);
                // The keys cover the working-copy root, b, the sub folder and a. Sorting them
                // ordinally keeps the comparison stable.
                Assert.Equal(new[] { wc, b, Path.GetDirectoryName(a), a }, tortoise.RecursiveStatus(wc).Keys.OrderBy(k => k, System.StringComparer.Ordinal));

                Assert.True(tortoise.Lock(new[] { b }, LockStatus.Checkin).Succeeded);
                // The lock is read through RecursiveStatus, keyed by the full path of b. After
                // Unlock, Status shows no lock.
                Assert.Equal(LockStatus.Checkin, tortoise.RecursiveStatus(wc)[b].Item2);
                Assert.True(tortoise.Unlock(new[] { b }).Succeeded);
                Assert.Equal(LockStatus.None, tortoise.Status(b).Item2);

                // Editing b shows Checkout, and Revert restores the text one.
                File.WriteAllText(b, "two");
                Assert.Equal(SourceControlStatus.Checkout, tortoise.Status(b).Item1);
                Assert.True(tortoise.Revert(new[] { b }).Succeeded);
                Assert.Equal("one", File.ReadAllText(b));

                var renamed = Path.Combine(wc, "a2.biml");
                // Unlike Tf, the renamed path reports Add rather than Rename.
                Assert.True(tortoise.Rename(a, renamed).Succeeded);
                Assert.Equal(SourceControlStatus.Add, tortoise.Status(renamed).Item1);
                Assert.True(tortoise.Delete(b).Succeeded);
                Assert.Equal(SourceControlStatus.Delete, tortoise.Status(b).Item1);
                // Update on the root must succeed while the rename and delete are still
                // uncommitted.
                Assert.True(tortoise.Update(new[] { wc }).Succeeded);
            }
        }
    }
}
