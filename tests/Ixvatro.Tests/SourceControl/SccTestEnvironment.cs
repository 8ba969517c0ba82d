using System;
using System.Diagnostics;
using System.IO;
using Ixvatro.Biml.Extensions.SourceControl;

namespace Ixvatro.Tests.SourceControl
{
    /// <summary>
    /// Puts the repository's stubs/scc scripts (svn.exe, TortoiseProc.exe, tf, tf.exe, tf.cmd,
    /// tfpt.exe) first on this process's PATH, which the providers' child processes inherit, and
    /// makes temporary working folders.
    /// </summary>
    public sealed class SccTestEnvironment : IDisposable
    {
        public static readonly string StubsPath;

        static SccTestEnvironment()
        {
            var dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Ixvatro.sln")))
            {
                dir = Path.GetDirectoryName(dir);
            }

            StubsPath = Path.Combine(dir, "stubs", "scc");
            var path = Environment.GetEnvironmentVariable("PATH") ?? string.Empty;
            if (!path.StartsWith(StubsPath + Path.PathSeparator, StringComparison.Ordinal))
            {
                Environment.SetEnvironmentVariable("PATH", StubsPath + Path.PathSeparator + path);
            }
        }

        public SccTestEnvironment()
        {
            Root = Path.Combine(Path.GetTempPath(), "ixvatro-scc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
        }

        public string Root { get; private set; }

        public static SourceControlOptions TfOptions(string exe = "tf.exe")
        {
            return new SourceControlOptions { ExeLocation = exe, Username = "ann", Password = "secret" };
        }

        /// <summary>
        /// Writes text to a file under Root, creating its folders, and returns the full path.
        /// </summary>
        public string Write(string relativePath, string text)
        {
            var path = Path.Combine(Root, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// An svn repository (svnadmin create) with a trunk folder, checked out through file://
        /// into Root/wc, which is returned.
        /// </summary>
        public string SvnWorkingCopy()
        {
            var repository = Path.Combine(Root, "repo");
            Run("svnadmin", "create", repository);
            Run("svn", "mkdir", "-q", "-m", "layout", "file://" + repository + "/trunk");
            var workingCopy = Path.Combine(Root, "wc");
            Run("svn", "checkout", "-q", "file://" + repository + "/trunk", workingCopy);
            return workingCopy;
        }

        public static string Run(string fileName, params string[] arguments)
        {
            var startInfo = new ProcessStartInfo(fileName) { RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (var argument in arguments)
            {
                startInfo.ArgumentList.Add(argument);
            }

            using (var process = Process.Start(startInfo))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(fileName + " failed: " + error.Result);
                }

                return output;
            }
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(Root, true);
            }
            catch (System.Exception)
            {
            }
        }
    }
}
