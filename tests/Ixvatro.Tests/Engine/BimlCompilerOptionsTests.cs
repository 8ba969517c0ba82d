/*
 * Checks how BimlCompilerOptions turns command-line strings into version enums, build-mode flags,
 * option dictionaries, integers and source lists. Every parser writes into the same options
 * object, so later calls in a test overwrite or replace what earlier ones set.
 */
using System;
using System.Collections.Generic;
using Ixvatro.Biml.Engine;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Platform;
using Xunit;

namespace Ixvatro.Tests.Engine
{
    public class BimlCompilerOptionsTests
    {
        [Fact]
        public void YearVersionSetsEveryProductAndTabularLevel()
        {
            var options = new BimlCompilerOptions();
            // A bare year reaches all four settings at once: SSIS, SQL Server and SSAS take the
            // matching year, and the tabular level becomes V1470.
            options.ParseVersionString("2017");

            Assert.Equal(SsisVersion.V2017, options.SsisVersion);
            Assert.Equal(SqlServerVersion.V2017, options.SqlVersion);
            Assert.Equal(SsasVersion.V2017, options.SsasVersion);
            Assert.Equal(SsasTabularVersion.V1470, options.SsasTabularVersion);
        }

        [Fact]
        public void PrefixedVersionSetsOnlyTheProductsWithThatName()
        {
            var options = new BimlCompilerOptions();
            options.ParseVersionString("Ssas2008");
            options.ParseVersionString("AdfFabric");
            // Prefix matching ignores case, so a lowercase "sql" still sets SqlVersion.
            options.ParseVersionString("sql2019");
            // An unprefixed number changes the tabular level, here to Sql2019. None of the four
            // calls names SSIS, and SsisVersion reads V2012 afterwards.
            options.ParseVersionString("1400");

            Assert.Equal(SsasVersion.V2008, options.SsasVersion);
            Assert.Equal(AdfVersion.Fabric, options.AdfVersion);
            Assert.Equal(SqlServerVersion.V2019, options.SqlVersion);
            Assert.Equal(SsasTabularVersion.Sql2019, options.SsasTabularVersion);
            Assert.Equal(SsisVersion.V2012, options.SsisVersion);
        }

        [Fact]
        public void BuildModeListsReplaceTheDefaultAndSkipUnknownNames()
        {
            var options = new BimlCompilerOptions();
            // After a blank string, the flags read MultipleJsonFiles | ArmTemplate.
            options.ParseAdfBuildModeString(" ");
            Assert.Equal(AdfBuildMode.MultipleJsonFiles | AdfBuildMode.ArmTemplate, options.AdfBuildMode);

            // The list replaces the earlier flags instead of adding to them. The unknown name is
            // dropped without an exception.
            options.ParseAdfBuildModeString("ArmTemplate, Bogus");
            // Name matching ignores case here too.
            options.ParseDdlBuildModeString("singleSqlFile");
            options.ParseSsisDeploymentModelString("PackageDeployment");

            Assert.Equal(AdfBuildMode.ArmTemplate, options.AdfBuildMode);
            Assert.Equal(DdlBuildMode.Single, options.DdlBuildMode);
            Assert.Equal(SsisDeploymentModel.FileSystem, options.SsisDeploymentModel);
        }

        [Fact]
        public void OptionsListHonoursQuotesAndDropsSegmentsWithTwoEquals()
        {
            var dictionary = new Dictionary<string, object>();
            // Trace: semicolons split entries except inside quotes. a gets "1"; b keeps "x;y" with
            // the quotes stripped. c has no equals sign and maps to an empty string. d holds two
            // unquoted equals signs and is dropped. g's equals sign sits inside quotes and stays
            // in the value.
            BimlCompilerOptions.ParseOptionsList("a=1;b='x;y';c;d=e=f;g='k=v'", dictionary);

            Assert.Equal("1", dictionary["a"]);
            Assert.Equal("x;y", dictionary["b"]);
            Assert.Equal(string.Empty, dictionary["c"]);
            Assert.False(dictionary.ContainsKey("d"));
            Assert.Equal("k=v", dictionary["g"]);
        }

        [Fact]
        public void IntegerAndSourceParsers()
        {
            var options = new BimlCompilerOptions();
            // Non-numeric input throws, and the message ends with the allowed range.
            var error = Assert.Throws<ArgumentException>(() => options.ParseInteger("warn", "x", 0, 4));
            Assert.EndsWith("Please specify an integer value between 0 and 4.", error.Message);
            Assert.Equal(9, options.ParseInteger("warn", "9", 0, 4));
            // The static variant returns null for non-numeric text instead of throwing.
            Assert.Null(BimlCompilerOptions.ParseInt("none"));

            // A leading at-sign marks a response file, which is stored without the sign and apart
            // from the plain source files.
            options.ProcessSourceFiles("@build.rsp");
            options.ProcessSourceFiles("model.biml");
            Assert.Equal(new[] { "build.rsp" }, options.ResponseFiles);
            Assert.Equal(new[] { "model.biml" }, options.SourceFiles);
        }
    }
}
