/*
 * Runs the command-line Main with console output captured and checks the exit codes and printed
 * text. The cases cover help, bad options, a missing product key, a refused key and merged
 * response files. Run swaps Console.Out and restores it in finally. The response-file test also
 * reads AstRootNode.GlobalBuildSettings after Main returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ixvatro.Biml.Driver;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Platform;
using Xunit;

namespace Ixvatro.Tests.Driver
{
    /// <summary>Runs bimlc's Main as a user would; Console and the global build settings are shared, so these run one at a time.</summary>
    [Collection("Console")]
    public class BimlDriverTests : IDisposable
    {
        private readonly string _directory = Directory.CreateTempSubdirectory("bimlc").FullName;

        public void Dispose()
        {
            Directory.Delete(_directory, true);
        }

        /// <summary>
        /// The console is restored before the captured text is read, even if Main throws.
        /// </summary>
        private static int Run(out string output, params string[] args)
        {
            var originalOut = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                return BimlDriver.Main(args);
            }
            finally
            {
                Console.SetOut(originalOut);
                output = writer.ToString();
            }
        }

        /// <summary>
        /// Both the help flags and an invalid option value print usage and return -1 without
        /// compiling.
        /// </summary>
        [Theory]
        [InlineData("--help")]
        [InlineData("-?")]
        [InlineData("-h")]
        [InlineData("--warn=many")]
        public void HelpOrBadOptionPrintsUsageAndReturnsMinusOne(string arg)
        {
            string output;
            Assert.Equal(-1, Run(out output, arg));
            Assert.Contains("[filenames] <Options>", output);
            Assert.Contains("-t, --targetPath=VALUE", output);
            Assert.DoesNotContain("compilation complete", output);
        }

        [Fact]
        public void RunWithoutProductKeyStopsAtTheLicenceCheck()
        {
            string output;
            // The source file does not exist; the licence check stops the run before it is read,
            // as the last assertion shows.
            int exitCode = Run(out output, Path.Combine(_directory, "model.biml"), "-t", _directory);

            Assert.Equal(-1, exitCode);
            Assert.StartsWith("Ixvatro Biml Compiler (v1.", output);
            Assert.Contains("Error: No product key was found", output);
            // The summary counts the licence error as the only error.
            Assert.Contains("Biml compilation complete." + Environment.NewLine + "\tWarnings:0" + Environment.NewLine + "\tErrors:1", output);
            Assert.DoesNotContain("Could not find file", output);
        }

        [Fact]
        public void LicenseKeyOptionIsRefusedAndMachineCodeFollowsTheSummary()
        {
            string output;
            int exitCode = Run(out output, "--licenseKey=ABC", "--displayMachineCode");

            Assert.Equal(-1, exitCode);
            Assert.Contains("There was a problem storing the product key for future use.", output);
            Assert.Contains("Error: The product key cannot be validated", output);
            // After the summary comes a machine code of five groups of four hex digits, joined by
            // hyphens.
            Assert.Matches(@"Errors:1\s+Machine Code: [0-9A-F]{4}(-[0-9A-F]{4}){4}", output);
        }

        [Fact]
        public void ResponseFilesAreMergedLineByLineAndTopLevelListsDeduplicated()
        {
            // Line one sets the source, a quoted target containing a space, the version and the
            // mode. A blank line follows. Line three repeats a.biml and adds an include, a nested
            // response file and a single-quoted value containing a semicolon.
            var responseFile = Path.Combine(_directory, "build.rsp");
            File.WriteAllLines(responseFile, new[]
            {
                "-s a.biml -t \"out dir\" --version=2008 --ddlBuildMode=SingleSqlFile",
                string.Empty,
                "-s a.biml -i inc.biml @nested.rsp -o Flavour='x;y'",
            });

            string output;
            // The command line adds a missing file through -r and a third copy of a.biml.
            int exitCode = Run(out output, "@" + responseFile, "-r", Path.Combine(_directory, "missing.rsp"), "-s", "a.biml", "--warnAsError");

            // The missing response file and the licence refusal are the two errors; the nested
            // response file is never read.
            Assert.Equal(-2, exitCode);
            Assert.Contains("Could not access response file: " + Path.Combine(_directory, "missing.rsp"), output);
            // The nested response file is never named in the output.
            Assert.DoesNotContain("nested.rsp", output);

            var options = AstRootNode.GlobalBuildSettings.Options;
            // a.biml appears three times but is stored once.
            Assert.Equal(new[] { "a.biml" }, (IEnumerable<string>)options["SourceFiles"]);
            Assert.Equal(new[] { "inc.biml" }, (IEnumerable<string>)options["IncludeFiles"]);
            Assert.Equal("out dir", options["TargetPath"]);
            // The single quotes are stripped and the semicolon inside them is kept.
            Assert.Equal("x;y", options["Flavour"]);
            Assert.True((bool)options["WarnAsError"]);

            // A later line that leaves a setting at its default keeps line one's value.
            Assert.Equal(SsisVersion.V2008, AstRootNode.GlobalBuildSettings.SsisVersion);
            Assert.Equal(DdlBuildMode.SingleSqlFile, AstRootNode.GlobalBuildSettings.DdlBuildMode);
            Assert.True(AstRootNode.GlobalBuildSettings.UseProjectDeploymentModel);
        }
    }
}
