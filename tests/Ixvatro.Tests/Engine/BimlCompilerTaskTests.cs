/*
 * Builds a throwaway MSBuild project that loads BimlCompilerTask and runs it through "dotnet
 * msbuild" in a child process. It then checks the console output: the task starts, logs its
 * resolved settings and fails the build on the missing product key. The temp directory is removed
 * in finally, even when an assertion fails.
 */
using System.Diagnostics;
using System.IO;
using Ixvatro.Biml.Engine;
using Xunit;

namespace Ixvatro.Tests.Engine
{
    public class BimlCompilerTaskTests
    {
        [Fact]
        public void TaskUnderDotnetMsbuildFailsTheBuildWithTheLicenceError()
        {
            var directory = Directory.CreateTempSubdirectory("bimltask").FullName;
            try
            {
                var project = Path.Combine(directory, "build.proj");
                // Assembly.Location gives the absolute path of the built assembly that holds
                // BimlRunner, so MSBuild loads the code under test.
                File.WriteAllText(project,
                    "<Project>\n" +
                    "  <UsingTask TaskName=\"Ixvatro.Biml.Engine.MSBuild.BimlCompilerTask\" AssemblyFile=\"" + typeof(BimlRunner).Assembly.Location + "\" />\n" +
                    "  <Target Name=\"Build\">\n" +
                    "    <BimlCompilerTask OutputPath=\"out\" Sources=\"model.biml\" SsasTabularVersion=\"2019\" />\n" +
                    "  </Target>\n" +
                    "</Project>\n");
                // -nodeReuse:false keeps no MSBuild worker nodes alive after the build. -v:n keeps
                // the task's normal-importance messages in the output.
                var start = new ProcessStartInfo("dotnet", "msbuild \"" + project + "\" -nodeReuse:false -v:n -noLogo")
                {
                    RedirectStandardOutput = true,
                    WorkingDirectory = directory,
                };
                using (var process = Process.Start(start))
                {
                    // Reading all output before WaitForExit keeps the child from blocking on a
                    // full output pipe.
                    var output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();

                    Assert.NotEqual(0, process.ExitCode);
                    Assert.Contains("Biml Compiler Start", output);
                    // The "2019" attribute shows up in the log as the resolved enum value V1500.
                    Assert.Contains("$SsasTabularVersion = V1500", output);
                    Assert.Contains("error : No product key was found", output);
                    Assert.Contains("1 Error(s)", output);
                }
            }
            finally
            {
                Directory.Delete(directory, true);
            }
        }
    }
}
