/*
 * Runs the importer end to end through the Biml compiler's default phase workflow, with the
 * settings the command-line driver passes for an import. Each test writes DTSX or ISPAC input and
 * a JSON options file into its own temp directory. It runs the workflow with import on, which
 * emits .biml files under "out". It then compiles those files back through the same workflow with
 * import off and inspects the bound tree. Every run in a test reports into the same
 * RunnableContext, so the warnings from both runs are read from one ValidationReporter. ImportWith
 * splices extra XML into the shared Package text to cover further cases.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Ixvatro.Biml;
using Ixvatro.Biml.Engine;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine.IR;
using Ixvatro.Flow.FlowFramework.Engine.Kernel;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.FileFormat;
using Ixvatro.Languages.Biml.Project;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Validation.PhaseWorkflows;
using Xunit;

namespace Ixvatro.Tests.SsisImport
{
    /// <summary>The SSIS importer run as BimlRunner.RunBiml runs the program once the licence check has passed (--importSsis --importSsisOptionsPath).</summary>
    public class SsisImportTests : IDisposable
    {
        /// <summary>A sequence holding an Execute SQL task and a File System task joined by a precedence constraint; variables; an OLE DB and a flat-file connection manager.</summary>
        internal const string Package = @"<?xml version=""1.0""?>
<DTS:Executable xmlns:DTS=""www.microsoft.com/SqlServer/Dts"" DTS:refId=""Package"" DTS:CreationName=""Microsoft.Package"" DTS:DTSID=""{B1D0A2E1-0000-4000-8000-000000000001}"" DTS:ExecutableType=""Microsoft.Package"" DTS:LocaleID=""1033"" DTS:ObjectName=""Load"" DTS:ProtectionLevel=""0"">
  <DTS:Property DTS:Name=""PackageFormatVersion"">8</DTS:Property>
  <DTS:ConnectionManagers>
    <DTS:ConnectionManager DTS:refId=""Package.ConnectionManagers[Dw]"" DTS:CreationName=""OLEDB"" DTS:DTSID=""{B1D0A2E1-0000-4000-8000-000000000002}"" DTS:ObjectName=""Dw"">
      <DTS:ObjectData>
        <DTS:ConnectionManager DTS:ConnectionString=""Data Source=127.0.0.1;Initial Catalog=Dw;Provider=SQLNCLI11.1;Integrated Security=SSPI;"" />
      </DTS:ObjectData>
    </DTS:ConnectionManager>
    <DTS:ConnectionManager DTS:refId=""Package.ConnectionManagers[Sales]"" DTS:CreationName=""FLATFILE"" DTS:DTSID=""{B1D0A2E1-0000-4000-8000-000000000003}"" DTS:ObjectName=""Sales"">
      <DTS:ObjectData>
        <DTS:ConnectionManager DTS:Format=""Delimited"" DTS:LocaleID=""1033"" DTS:HeaderRowDelimiter=""_x000D__x000A_"" DTS:ColumnNamesInFirstDataRow=""True"" DTS:RowDelimiter="""" DTS:CodePage=""1252"" DTS:ConnectionString=""/data/sales.csv"">
          <DTS:FlatFileColumns>
            <DTS:FlatFileColumn DTS:ColumnType=""Delimited"" DTS:ColumnDelimiter=""_x002C_"" DTS:MaximumWidth=""50"" DTS:DataType=""129"" DTS:TextQualified=""True"" DTS:ObjectName=""Region"" DTS:DTSID=""{B1D0A2E1-0000-4000-8000-000000000004}"" />
            <DTS:FlatFileColumn DTS:ColumnType=""Delimited"" DTS:ColumnDelimiter=""_x000D__x000A_"" DTS:DataType=""3"" DTS:ObjectName=""Amount"" DTS:DTSID=""{B1D0A2E1-0000-4000-8000-000000000005}"" />
          </DTS:FlatFileColumns>
        </DTS:ConnectionManager>
      </DTS:ObjectData>
    </DTS:ConnectionManager>
  </DTS:ConnectionManagers>
  <DTS:Variables>
    <DTS:Variable DTS:CreationName="""" DTS:DTSID=""{B1D0A2E1-0000-4000-8000-000000000006}"" DTS:IncludeInDebugDump=""2345"" DTS:Namespace=""User"" DTS:ObjectName=""RowCount"">
      <DTS:VariableValue DTS:DataType=""3"">5</DTS:VariableValue>
    </DTS:Variable>
    <DTS:Variable DTS:CreationName="""" DTS:DTSID=""{B1D0A2E1-0000-4000-8000-000000000007}"" DTS:Namespace=""User"" DTS:ObjectName=""Archive"">
      <DTS:VariableValue DTS:DataType=""8"">/data/archive</DTS:VariableValue>
    </DTS:Variable>
  </DTS:Variables>
  <DTS:Executables>
    <DTS:Executable DTS:refId=""Package\Stage"" DTS:CreationName=""STOCK:SEQUENCE"" DTS:DTSID=""{B1D0A2E1-0000-4000-8000-000000000008}"" DTS:ExecutableType=""STOCK:SEQUENCE"" DTS:LocaleID=""-1"" DTS:ObjectName=""Stage"">
      <DTS:Variables />
      <DTS:Executables>
        <DTS:Executable DTS:refId=""Package\Stage\Truncate"" DTS:CreationName=""Microsoft.ExecuteSQLTask"" DTS:DTSID=""{B1D0A2E1-0000-4000-8000-000000000009}"" DTS:ExecutableType=""Microsoft.ExecuteSQLTask"" DTS:LocaleID=""-1"" DTS:ObjectName=""Truncate"">
          <DTS:Variables />
          <DTS:ObjectData>
            <SQLTask:SqlTaskData SQLTask:Connection=""{B1D0A2E1-0000-4000-8000-000000000002}"" SQLTask:SqlStatementSource=""TRUNCATE TABLE dbo.Sales"" xmlns:SQLTask=""www.microsoft.com/sqlserver/dts/tasks/sqltask"" />
          </DTS:ObjectData>
        </DTS:Executable>
        <DTS:Executable DTS:refId=""Package\Stage\Archive"" DTS:CreationName=""Microsoft.FileSystemTask"" DTS:DTSID=""{B1D0A2E1-0000-4000-8000-00000000000A}"" DTS:ExecutableType=""Microsoft.FileSystemTask"" DTS:LocaleID=""-1"" DTS:ObjectName=""Archive"">
          <DTS:Variables />
          <DTS:ObjectData>
            <FileSystemData TaskOperationType=""CopyFile"" TaskSourcePath=""{B1D0A2E1-0000-4000-8000-000000000003}"" TaskIsDestinationVariable=""True"" TaskDestinationPath=""User::Archive"" />
          </DTS:ObjectData>
        </DTS:Executable>
        <DTS:Executable DTS:refId=""Package\Stage\Bulk"" DTS:CreationName=""Microsoft.BulkInsertTask"" DTS:DTSID=""{B1D0A2E1-0000-4000-8000-00000000000D}"" DTS:ExecutableType=""Microsoft.BulkInsertTask"" DTS:LocaleID=""-1"" DTS:ObjectName=""Bulk"">
          <DTS:ObjectData>
            <BulkInsertTask:BulkInsertTaskData BulkInsertTask:DestinationTableName=""dbo.Sales"" xmlns:BulkInsertTask=""www.microsoft.com/sqlserver/dts/tasks/bulkinserttask"" />
          </DTS:ObjectData>
        </DTS:Executable>
      </DTS:Executables>
      <DTS:PrecedenceConstraints>
        <DTS:PrecedenceConstraint DTS:refId=""Package\Stage.PrecedenceConstraints[Constraint]"" DTS:CreationName="""" DTS:DTSID=""{B1D0A2E1-0000-4000-8000-00000000000B}"" DTS:From=""Package\Stage\Truncate"" DTS:LogicalAnd=""True"" DTS:ObjectName=""Constraint"" DTS:To=""Package\Stage\Archive"" />
      </DTS:PrecedenceConstraints>
    </DTS:Executable>
  </DTS:Executables>
</DTS:Executable>";

        /// <summary>
        /// xUnit creates a new instance of the class for each test, so each test gets its own
        /// directory and context, and Dispose cleans them up.
        /// </summary>
        private readonly string _directory = Directory.CreateTempSubdirectory("ssisimport").FullName;
        /// <summary>
        /// The reporter collects messages from every Run call in one test, both the import run and
        /// the parse-back run.
        /// </summary>
        private readonly RunnableContext _context = new RunnableContext(new ValidationReporter());

        public void Dispose()
        {
            // The delete is recursive, so it also removes the "out" tree and any written options
            // or package files.
            Directory.Delete(_directory, true);
        }

        private string Write(string name, string text)
        {
            var path = Path.Combine(_directory, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>Runs the default workflow on the Biml files with the driver's settings for --importSsis --importSsisOptionsPath; returns the parsed root.</summary>
        private AstRootNode Run(string optionsPath, params string[] bimlFiles)
        {
            // A null path means a plain compile with import off, which is how the emitted Biml is
            // read back. The path falls back to an empty string so the setting is never null.
            var options = new BimlCompilerOptions { ImportSsis = optionsPath != null, ImportSsisOptionsPath = optionsPath ?? string.Empty };
            var irXml = new XmlIR(_context, null);
            foreach (var file in bimlFiles)
            {
                // In an import run no Biml files are passed, so the workflow acts on the compiler
                // settings alone.
                irXml.AddXml(file, XmlIRDocumentType.ModelFile, false);
            }

            foreach (var setting in options.Options)
            {
                // Copying the option settings into the IR's CompilerSettings is how the workflow
                // phases see --importSsis and its options path.
                irXml.CompilerSettings[setting.Key] = setting.Value;
            }

            var loader = new PhaseWorkflowLoader(typeof(BimlResourcesRoot).Assembly, "Ixvatro.Biml.BimlPhaseWorkflows.xml", null, _context);
            // The workflow graph returns an AstIR, and its RootItem is the bound AstRootNode.
            return (AstRootNode)((AstIR)loader.PhaseWorkflowsByName[loader.DefaultWorkflowName].ExecutePhaseWorkflowGraph(irXml)).RootItem;
        }

        private string Options(string source, string paths)
        {
            // The JSON is built by concatenation, so `paths` must already be a complete member
            // fragment such as "DtsxFilePaths": [...]. Backslashes in the output path are doubled
            // so that a Windows path stays a valid JSON string.
            return Write("options.json", "{ \"SsisImportSource\": \"" + source + "\", " + paths + ", \"BimlOutputPath\": \"" + Path.Combine(_directory, "out").Replace("\\", "\\\\") + "\" }");
        }

        private string[] OutputFiles()
        {
            var output = Path.Combine(_directory, "out");
            // Ordinal sorting of the relative paths makes the comparison independent of the order
            // the file system enumerates files. For example, Connections/Dw.biml comes before
            // Connections/Sales.biml.
            return Directory.GetFiles(output, "*.biml", SearchOption.AllDirectories).Select(i => Path.GetRelativePath(output, i)).OrderBy(i => i, StringComparer.Ordinal).ToArray();
        }

        /// <summary>The imported Biml, read back through the front end (the parse-and-bind phase), holds the package as it was.</summary>
        private AstRootNode ParseBack()
        {
            // Every emitted .biml file, in all subfolders, is compiled together, so references
            // between files can bind.
            var root = Run(null, Directory.GetFiles(Path.Combine(_directory, "out"), "*.biml", SearchOption.AllDirectories));
            // Comparing the messages with an empty array shows the actual messages when the
            // assertion fails.
            Assert.Equal(new string[0], _context.ValidationReporter.Errors.Select(i => i.Message));
            var package = Assert.Single(root.Packages);
            Assert.Equal("Load", package.Name);
            // The order of variables in the package is kept through import and parse-back.
            Assert.Equal(new[] { "RowCount", "Archive" }, package.Variables.Select(i => i.Name));
            Assert.Equal("5", package.Variables[0].Value);
            var stage = Assert.IsType<AstContainerTaskNode>(Assert.Single(package.Tasks));
            var truncate = Assert.IsType<AstExecuteSqlTaskNode>(stage.Tasks[0]);
            var archive = Assert.IsType<AstFileSystemTaskNode>(stage.Tasks[1]);
            // Same, not Equal: the connection was written as a name and bound back to the single
            // root-level Dw node.
            Assert.Same(root.Connections.Single(i => i.Name == "Dw"), truncate.Connection);
            // The SQL statement source becomes a direct resource whose body is the statement text.
            Assert.Equal("TRUNCATE TABLE dbo.Sales", Assert.IsType<AstDirectResourceNode>(truncate.SqlCommand).Body);
            // The constraint from Truncate to Archive comes back as Archive's single input, wired
            // to Truncate's output path.
            Assert.Same(truncate.OutputPath, Assert.Single(archive.PrecedenceConstraints.Inputs).OutputPath);
            var sales = Assert.IsType<AstFlatFileConnectionNode>(root.Connections.Single(i => i.Name == "Sales"));
            Assert.Equal(new[] { "Region", "Amount" }, sales.FileFormat.Columns.Select(i => i.Name));
            // The flat-file format is emitted as its own file, and the connection references that
            // one root-level node.
            Assert.Same(root.FileFormats.Single(), sales.FileFormat);

            // A node made in code reads back into its own property: one of the declared type, and one of the same type as another property's.
            Assert.Equal("dbo.Sales", Assert.IsType<AstBulkInsertTaskNode>(stage.Tasks[2]).Destination.Table);
            // TaskSourcePath held the DTSID of the Sales connection manager, which binds here to
            // the Sales connection node.
            Assert.Same(sales, Assert.IsType<AstFlatFileResourceNode>(archive.Source).FlatFileConnection);
            // Because TaskIsDestinationVariable is True, "User::Archive" is resolved to the
            // variable at index 1 instead of a path.
            Assert.Same(package.Variables[1], Assert.IsType<AstVariableResourceNode>(archive.Destination).Variable);
            return root;
        }

        [Fact]
        public void PackageImportsAsBimlThatParsesBack()
        {
            var package = Write("Load.dtsx", Package);
            // This import run passes only the options file. Both connection managers, the file
            // format and the package are found through DtsxFilePaths.
            Run(Options("FileSystemDtsx", "\"DtsxFilePaths\": [\"" + package + "\"]"));

            Assert.Equal(new string[0], _context.ValidationReporter.Errors.Select(i => i.Message));
            // One file is emitted per item, in a folder per kind. The flat-file format gets its
            // own file apart from its connection.
            Assert.Equal(new[] { Path.Combine("Connections", "Dw.biml"), Path.Combine("Connections", "Sales.biml"), Path.Combine("FileFormats", "Sales.biml"), Path.Combine("Packages", "Load.biml") }, OutputFiles());
            ParseBack();
        }

        [Fact]
        public void DeploymentArchiveImportsTheProjectWithItsParameters()
        {
            var ispac = Path.Combine(_directory, "Sales.ispac");
            // The archive is created in the test directory. Disposing it at the end of the using
            // block completes the zip before the import reads it.
            using (var archive = ZipFile.Open(ispac, ZipArchiveMode.Create))
            {
                // Each writer is disposed inside Add, so every entry's stream is flushed before
                // the next entry is created.
                void Add(string name, string text)
                {
                    using (var writer = new StreamWriter(archive.CreateEntry(name).Open()))
                    {
                        writer.Write(text);
                    }
                }

                Add("Load.dtsx", Package);
                // The manifest names the project, sets its protection level and lists Load.dtsx.
                // The package ID in the metadata is the same DTSID as in Package.
                Add("@Project.manifest", @"<SSIS:Project SSIS:ProtectionLevel=""DontSaveSensitive"" xmlns:SSIS=""www.microsoft.com/SqlServer/SSIS"">
  <SSIS:Properties><SSIS:Property SSIS:Name=""Name"">Sales</SSIS:Property></SSIS:Properties>
  <SSIS:Packages><SSIS:Package SSIS:Name=""Load.dtsx"" SSIS:EntryPoint=""1"" /></SSIS:Packages>
  <SSIS:DeploymentInfo><SSIS:PackageInfo><SSIS:PackageMetaData SSIS:Name=""Load.dtsx""><SSIS:Properties><SSIS:Property SSIS:Name=""ID"">{B1D0A2E1-0000-4000-8000-000000000001}</SSIS:Property></SSIS:Properties></SSIS:PackageMetaData></SSIS:PackageInfo></SSIS:DeploymentInfo>
</SSIS:Project>");
                Add("Project.params", @"<SSIS:Parameters xmlns:SSIS=""www.microsoft.com/SqlServer/SSIS"">
  <SSIS:Parameter SSIS:Name=""Region"">
    <SSIS:Properties>
      <SSIS:Property SSIS:Name=""ID"">{B1D0A2E1-0000-4000-8000-00000000000C}</SSIS:Property>
      <SSIS:Property SSIS:Name=""Value"">West</SSIS:Property>
      <SSIS:Property SSIS:Name=""DataType"">18</SSIS:Property>
      <SSIS:Property SSIS:Name=""Required"">1</SSIS:Property>
    </SSIS:Properties>
  </SSIS:Parameter>
</SSIS:Parameters>");
            }

            Run(Options("FileSystemIsPac", "\"IsPacFilePath\": \"" + ispac + "\""));

            Assert.Equal(new string[0], _context.ValidationReporter.Errors.Select(i => i.Message));
            // Contains is used rather than Equal because the connection, format and package files
            // are emitted as well.
            Assert.Contains(Path.Combine("Projects", "Sales.biml"), OutputFiles());
            // ParseBack first checks the package contents, then the test inspects the single
            // project it returns.
            var project = Assert.IsType<AstPackageProjectNode>(Assert.Single(ParseBack().Projects));
            Assert.Equal(ProtectionLevel.DontSaveSensitive, project.ProtectionLevel);
            var parameter = Assert.Single(project.Parameters);
            Assert.Equal(("Region", TypeCode.String, "West", true), (parameter.Name, parameter.DataType, parameter.Value, parameter.IsRequired));
            // The project's package reference binds back to the imported Load package.
            Assert.Equal("Load", Assert.Single(project.Packages).Package.Name);
        }

        /// <summary>Runs the import on the package with these connection managers, variables and (in Stage) executables added; parses the Biml back.</summary>
        private AstRootNode ImportWith(string connectionManagers, string variables, string executables)
        {
            // Each Replace target occurs once in Package. The child sequences use the self-closing
            // "<DTS:Variables />", so only the package-level closing tag receives the new
            // variables. New executables go before Bulk, so Bulk stays last inside Stage.
            var package = Write("Load.dtsx", Package.Replace("</DTS:ConnectionManagers>", connectionManagers + "</DTS:ConnectionManagers>").Replace("</DTS:Variables>", variables + "</DTS:Variables>").Replace(@"<DTS:Executable DTS:refId=""Package\Stage\Bulk""", executables + @"<DTS:Executable DTS:refId=""Package\Stage\Bulk"""));
            Run(Options("FileSystemDtsx", "\"DtsxFilePaths\": [\"" + package + "\"]"));
            Assert.Equal(new string[0], _context.ValidationReporter.Errors.Select(i => i.Message));
            // Parse-back does not go through ParseBack, because the added executables shift the
            // task indices that ParseBack asserts.
            var root = Run(null, Directory.GetFiles(Path.Combine(_directory, "out"), "*.biml", SearchOption.AllDirectories));
            Assert.Equal(new string[0], _context.ValidationReporter.Errors.Select(i => i.Message));
            return root;
        }

        [Fact]
        public void VariableWithoutValueSmtpPairEndingTheStringAndLoopOfAnUnknownEnumeratorImport()
        {
            // Appending the digit to the DTSID gives each SMTP manager a distinct ID: 4, 5 and 6
            // make IDs ending in 14, 15 and 16.
            string Smtp(int id, string name, string connectionString) => @"<DTS:ConnectionManager DTS:CreationName=""SMTP"" DTS:DTSID=""{B1D0A2E1-0000-4000-8000-00000000001" + id + @"}"" DTS:ObjectName=""" + name + @"""><DTS:ObjectData><SmtpConnectionManager ConnectionString=""" + connectionString + @""" /></DTS:ObjectData></DTS:ConnectionManager>";
            // The three connection strings cover a single pair with no semicolon, a second pair
            // that ends the string, and three pairs.
            var root = ImportWith(
                Smtp(4, "Relay", "SmtpServer=relay.example.com") + Smtp(5, "Office", "SmtpServer=mail.example.com;UseWindowsAuthentication=True") + Smtp(6, "Cloud", "SmtpServer=smtp.example.com;UseWindowsAuthentication=False;EnableSsl=True"),
                @"<DTS:Variable DTS:DTSID=""{B1D0A2E1-0000-4000-8000-000000000010}"" DTS:Namespace=""User"" DTS:ObjectName=""Unset"" />",
                @"
        <DTS:Executable DTS:refId=""Package\Stage\Each"" DTS:CreationName=""STOCK:FOREACHLOOP"" DTS:DTSID=""{B1D0A2E1-0000-4000-8000-000000000011}"" DTS:ExecutableType=""STOCK:FOREACHLOOP"" DTS:ObjectName=""Each"">
          <DTS:ForEachEnumerator DTS:CreationName=""Acme.WidgetEnumerator"" DTS:DTSID=""{B1D0A2E1-0000-4000-8000-000000000012}"" DTS:ObjectName=""Widgets""><DTS:ObjectData><WidgetEnumerator /></DTS:ObjectData></DTS:ForEachEnumerator>
          <DTS:ForEachVariableMappings><DTS:ForEachVariableMapping DTS:DTSID=""{B1D0A2E1-0000-4000-8000-000000000013}"" DTS:ObjectName=""Map"" DTS:ValueIndex=""0"" DTS:VariableName=""User::Archive"" /></DTS:ForEachVariableMappings>
        </DTS:Executable>
        ");

            // The value-less Unset variable is still imported, after RowCount and Archive, at
            // index 2.
            Assert.Equal("Unset", Assert.Single(root.Packages).Variables[2].Name);
            // Selecting by name in a fixed order makes the tuple comparison independent of how the
            // connections are ordered in the root.
            var smtp = new[] { "Relay", "Office", "Cloud" }.Select(n => root.Connections.OfType<AstSmtpConnectionNode>().Single(i => i.Name == n));
            // Any key that is absent from the connection string is expected as false.
            Assert.Equal(new[] { ("relay.example.com", false, false), ("mail.example.com", true, false), ("smtp.example.com", false, true) }, smtp.Select(i => (i.SmtpServer, i.UseWindowsAuthentication, i.EnableSsl)));
            // The enumerator type is unknown, but ImportWith has already asserted there were no
            // errors. So the loop is reported only by a warning naming the task.
            Assert.Contains(_context.ValidationReporter.Warnings, i => i.Message.Contains("task Each"));
        }

        [Fact]
        public void FtpUserNameWildcardKeyColumnAndScriptSettingsAreKept()
        {
            // The Mart ADO.NET connection is what the profile request's DataSourceID refers to.
            // The FTP user name sits on the nested FtpConnection element, not in the connection
            // string.
            var root = ImportWith(@"
    <DTS:ConnectionManager DTS:CreationName=""FTP"" DTS:DTSID=""{B1D0A2E1-0000-4000-8000-000000000020}"" DTS:ObjectName=""Drop""><DTS:ObjectData><DTS:ConnectionManager DTS:ConnectionString=""ftp.example.com:21""><DTS:FtpConnection DTS:ServerName=""ftp.example.com"" DTS:ServerUserName=""loader"" /></DTS:ConnectionManager></DTS:ObjectData></DTS:ConnectionManager>
    <DTS:ConnectionManager DTS:CreationName=""ADO.NET:System.Data.SqlClient.SqlConnection"" DTS:DTSID=""{B1D0A2E1-0000-4000-8000-000000000021}"" DTS:ObjectName=""Mart""><DTS:ObjectData><DTS:ConnectionManager DTS:ConnectionString=""Data Source=127.0.0.1;Initial Catalog=Mart;"" /></DTS:ObjectData></DTS:ConnectionManager>
    ", string.Empty, @"
        <DTS:Executable DTS:refId=""Package\Stage\Keys"" DTS:CreationName=""Microsoft.DataProfilingTask"" DTS:DTSID=""{B1D0A2E1-0000-4000-8000-000000000022}"" DTS:ExecutableType=""Microsoft.DataProfilingTask"" DTS:ObjectName=""Keys"">
          <DTS:ObjectData><DataProfilingTaskData DestinationType=""Variable"" Destination=""User::Archive""><ProfileInput>&lt;DataProfile xmlns=""http://schemas.microsoft.com/sqlserver/2008/DataDebugger/""&gt;&lt;DataProfileInput&gt;&lt;Requests&gt;&lt;CandidateKeyProfileRequest ID=""OrderKey""&gt;&lt;DataSourceID&gt;{B1D0A2E1-0000-4000-8000-000000000021}&lt;/DataSourceID&gt;&lt;Table Schema=""dbo"" Table=""Orders"" /&gt;&lt;KeyColumns&gt;&lt;Column IsWildCard=""true"" /&gt;&lt;/KeyColumns&gt;&lt;/CandidateKeyProfileRequest&gt;&lt;/Requests&gt;&lt;/DataProfileInput&gt;&lt;/DataProfile&gt;</ProfileInput></DataProfilingTaskData></DTS:ObjectData>
        </DTS:Executable>
        <DTS:Executable DTS:refId=""Package\Stage\Say"" DTS:CreationName=""Microsoft.ScriptTask"" DTS:DTSID=""{B1D0A2E1-0000-4000-8000-000000000023}"" DTS:ExecutableType=""Microsoft.ScriptTask"" DTS:ObjectName=""Say"">
          <DTS:ObjectData><ScriptProject Name=""ST_Say""><ProjectItem Name=""\ScriptMain.cs"">public partial class ScriptMain { }</ProjectItem><ProjectItem Name=""Properties\Settings.settings"">&lt;SettingsFile xmlns=""http://schemas.microsoft.com/VisualStudio/2004/01/settings""&gt;&lt;Settings&gt;&lt;Setting Name=""Region"" Type=""System.String"" Scope=""User""&gt;&lt;Value&gt;West&lt;/Value&gt;&lt;/Setting&gt;&lt;/Settings&gt;&lt;/SettingsFile&gt;</ProjectItem></ScriptProject></DTS:ObjectData>
        </DTS:Executable>
        ");

            Assert.Equal("loader", root.Connections.OfType<AstFtpConnectionNode>().Single().UserName);
            // The profiling task is found by type, because the inserted executables put it at a
            // shifted index in Stage.
            var profiling = Assert.Single(Assert.IsType<AstContainerTaskNode>(Assert.Single(root.Packages).Tasks[0]).Tasks.OfType<AstDataProfilingTaskNode>());
            // The profile request is escaped XML text inside ProfileInput, and the wildcard key
            // column comes back as "*".
            Assert.Equal("*", Assert.Single(Assert.IsType<AstCandidateKeyProfileRequestNode>(Assert.Single(profiling.ProfileRequests)).KeyColumns));
            // The settings come from the escaped Settings.settings project item, not from the
            // script source item.
            var setting = Assert.Single(Assert.Single(root.ScriptProjects).Settings);
            Assert.Equal(("Region", "West"), (setting.Name, setting.Value));
        }

        [Fact]
        public void ConnectionSharedByTwoPackagesIsTaggedWithEach()
        {
            var load = Write("Load.dtsx", Package);
            // The ObjectName attribute value "Load" appears only on the package element, so this
            // makes a second package that differs only in its name. Both packages define Dw with
            // the same DTSID.
            var reload = Write("Reload.dtsx", Package.Replace(@"DTS:ObjectName=""Load""", @"DTS:ObjectName=""Reload"""));
            // AddImportedFromPackageAnnotation asks for an annotation naming each package an item
            // came from.
            Run(Options("FileSystemDtsx", "\"DtsxFilePaths\": [\"" + load + "\", \"" + reload + "\"], \"AddImportedFromPackageAnnotation\": true"));
            Assert.Equal(new string[0], _context.ValidationReporter.Errors.Select(i => i.Message));

            var root = Run(null, Directory.GetFiles(Path.Combine(_directory, "out"), "*.biml", SearchOption.AllDirectories));
            // Single proves that Dw is emitted once for both packages. Its annotations list each
            // package, in the order given in DtsxFilePaths.
            Assert.Equal(new[] { "Load", "Reload" }, root.Connections.Single(i => i.Name == "Dw").Annotations.Select(i => i.Text));
        }

        [Fact]
        public void FileThatIsNotAPackageAndMissingOptionsFileAreReported()
        {
            // A Biml document instead of DTS XML must be rejected even though the file has a .dtsx
            // name.
            var notPackage = Write("NotAPackage.dtsx", "<Biml xmlns=\"http://schemas.ixvatro.com/biml.xsd\" />");
            Run(Options("FileSystemDtsx", "\"DtsxFilePaths\": [\"" + notPackage + "\"]"));
            // Exactly one error is raised, and its message says the file is not DTS XML.
            Assert.Contains("not DTS XML", Assert.Single(_context.ValidationReporter.Errors).Message);
            // No "out" directory exists, so nothing is written when the import fails.
            Assert.False(Directory.Exists(Path.Combine(_directory, "out")));

            // A path to a file that does not exist yields a warning naming ImportSsisOptionsPath.
            // The test checks only the warnings here, since the reporter still holds the earlier
            // error.
            Run(Path.Combine(_directory, "missing.json"));
            Assert.Contains(_context.ValidationReporter.Warnings, i => i.Message.Contains("ImportSsisOptionsPath"));
        }
    }
}
