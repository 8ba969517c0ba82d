/*
 * Builds one temporary tree with four parts: a Subversion working copy holding an added file, a
 * Proj folder marked by $tf with a file added through Tf, a Git repository with an untracked file,
 * and a plain file outside all three. It then asks SourceControlProviderSelector for each file's
 * provider, passing one options object to every call.
 */
using System.IO;
using Ixvatro.Biml.Extensions.SourceControl;
using LibGit2Sharp;
using Xunit;

namespace Ixvatro.Tests.SourceControl
{
    public class SourceControlProviderSelectorTests
    {
        [Fact]
        public void PicksTheProviderThatOwnsTheFile()
        {
            using (var env = new SccTestEnvironment())
            {
                var options = new SourceControlOptions { ExeLocation = "tf.exe" };
                env.SvnWorkingCopy();
                var svnFile = env.Write(Path.Combine("wc", "a.biml"), "<Biml/>");
                SccTestEnvironment.Run("svn", "add", "-q", svnFile);
                // The $tf folder has to exist before Tf.Add runs, because it is what marks Proj as
                // the workspace.
                Directory.CreateDirectory(Path.Combine(env.Root, "Proj", "$tf"));
                var tfFile = env.Write(Path.Combine("Proj", "a.biml"), "<Biml/>");
                new Tf(options).Add(new[] { tfFile });
                Repository.Init(Path.Combine(env.Root, "git"));
                var gitFile = env.Write(Path.Combine("git", "a.biml"), "<Biml/>");
                var plainFile = env.Write("a.biml", "<Biml/>");

                // Tortoise comes first and claims Subversion files while svn.exe is at hand.
                Assert.IsType<Tortoise>(SourceControlProviderSelector.GetSourceControlProvider(options, svnFile));
                // Svn.IsStatusValid holds for the added working-copy file and fails for the Git
                // file checked below, so the Subversion check alone does not claim files from
                // other trees.
                Assert.True(Svn.IsStatusValid(svnFile));
                Assert.IsType<Tf>(SourceControlProviderSelector.GetSourceControlProvider(options, tfFile));
                Assert.IsType<Git>(SourceControlProviderSelector.GetSourceControlProvider(options, gitFile));
                // A file outside every tree yields null rather than a provider.
                Assert.Null(SourceControlProviderSelector.GetSourceControlProvider(options, plainFile));
                Assert.False(Svn.IsStatusValid(gitFile));
            }
        }
    }
}
