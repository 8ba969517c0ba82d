/*
 * Runs the DDL emitter through the default phase workflow. Run writes a fixed model to disk and
 * loads it into an XmlIR. It copies in the settings parsed from a build-mode string and executes
 * the workflow defined in an embedded resource. The tests then inspect the files written under
 * out/DDL. The shared context's validation reporter collects errors, and Run asserts it is empty;
 * the missing-target-path test relies on that assertion throwing.
 */
using System;
using System.IO;
using System.Linq;
using Ixvatro.Biml;
using Ixvatro.Biml.Engine;
using Ixvatro.Flow.FlowFramework.Engine.IR;
using Ixvatro.Flow.FlowFramework.Engine.Kernel;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml.Validation.PhaseWorkflows;
using Xunit;

namespace Ixvatro.Tests.Dacpac
{
    /// <summary>The relational DDL emitter run as BimlRunner.RunBiml runs the program once the licence check has passed.</summary>
    public class RelationalEmitterTests : IDisposable
    {
        /// <summary>
        /// Region has an identity column and one static row. Customer's RegionId is a
        /// TableReference to Region, which must become a foreign key. The principal gets a schema
        /// grant and a column deny.
        /// </summary>
        private const string Model = @"<Biml xmlns=""http://schemas.ixvatro.com/biml.xsd"">
  <Databases><Database Name=""Sales"" /></Databases>
  <Schemas><Schema Name=""crm"" DatabaseName=""Sales"" /></Schemas>
  <Tables>
    <Table Name=""Region"" SchemaName=""Sales.crm"">
      <Columns>
        <Column Name=""RegionId"" DataType=""Int32"" IdentityIncrement=""1"" />
        <Column Name=""Name"" DataType=""String"" Length=""50"" />
      </Columns>
      <Keys><PrimaryKey Name=""PK_Region""><Columns><Column ColumnName=""RegionId"" /></Columns></PrimaryKey></Keys>
      <Sources>
        <StaticSource Name=""Regions"">
          <Rows><Row><ColumnValues><ColumnValue ColumnName=""RegionId"" Value=""1"" /><ColumnValue ColumnName=""Name"" Value=""N'North'"" /></ColumnValues></Row></Rows>
        </StaticSource>
      </Sources>
    </Table>
    <Table Name=""Customer"" SchemaName=""Sales.crm"">
      <Columns>
        <Column Name=""CustomerId"" DataType=""Int64"" />
        <Column Name=""Name"" DataType=""String"" Length=""100"" IsNullable=""true"" />
        <TableReference Name=""RegionId"" ForeignTableName=""Sales.crm.Region"" />
      </Columns>
      <Keys><PrimaryKey Name=""PK_Customer""><Columns><Column ColumnName=""CustomerId"" /></Columns></PrimaryKey></Keys>
      <Indexes><Index Name=""IX_Customer_Name""><Columns><Column ColumnName=""Name"" SortOrder=""Desc"" /></Columns></Index></Indexes>
    </Table>
  </Tables>
  <Principals>
    <Principal Name=""Readers"">
      <Permissions>
        <SchemaPermission SchemaName=""Sales.crm"" Type=""Select"" />
        <ColumnPermission ColumnName=""Sales.crm.Customer.Name"" Action=""Deny"" Type=""Update"" />
      </Permissions>
    </Principal>
  </Principals>
</Biml>";

        private readonly string _directory = Directory.CreateTempSubdirectory("relational").FullName;
        /// <summary>
        /// The validation reporter is read after Run, both by Run itself and by the
        /// missing-target-path test.
        /// </summary>
        private readonly RunnableContext _context = new RunnableContext(new ValidationReporter());

        public void Dispose()
        {
            Directory.Delete(_directory, true);
        }

        private string Ddl
        {
            // Output location under the default target "out".
            get { return Path.Combine(_directory, "out", "DDL"); }
        }

        /// <summary>Loads the model with the driver's settings for <paramref name="ddlBuildMode"/> and runs the default workflow.</summary>
        private void Run(string ddlBuildMode, string targetPath = "out")
        {
            // An empty target is passed through unchanged so the tests can leave it unset; any
            // other value becomes a subdirectory of the temp directory.
            var options = new BimlCompilerOptions { TargetPath = targetPath.Length == 0 ? targetPath : Path.Combine(_directory, targetPath) };
            // Accepts one mode name or a comma-separated list of them, as the theory below passes.
            options.ParseDdlBuildModeString(ddlBuildMode);
            var source = Path.Combine(_directory, "model.biml");
            File.WriteAllText(source, Model);
            var irXml = new XmlIR(_context, null);
            irXml.AddXml(source, XmlIRDocumentType.ModelFile, false);
            // Copies each parsed option into the IR's compiler settings, the only route by which
            // the workflow sees them.
            foreach (var setting in options.Options)
            {
                irXml.CompilerSettings[setting.Key] = setting.Value;
            }

            // The workflow graph is read by resource name from the assembly that holds
            // BimlResourcesRoot.
            var loader = new PhaseWorkflowLoader(typeof(BimlResourcesRoot).Assembly, "Ixvatro.Biml.BimlPhaseWorkflows.xml", null, _context);
            loader.PhaseWorkflowsByName[loader.DefaultWorkflowName].ExecutePhaseWorkflowGraph(irXml);
            // Any reported error fails here with EmptyException.
            Assert.Empty(_context.ValidationReporter.Errors);
        }

        [Fact]
        public void SingleSqlFileWritesObjectsThenConstraintsAndPermissions()
        {
            Run("SingleSqlFile");

            // Exactly one file is written in this mode.
            Assert.Equal(new[] { "ddl.sql" }, Directory.GetFiles(Ddl).Select(Path.GetFileName));
            var ddl = File.ReadAllText(Path.Combine(Ddl, "ddl.sql"));
            // The listed order is: database, schema through dynamic SQL, the Region table with its
            // identity insert, the Customer table and index, the schema grant, then the foreign
            // key and the column deny at the end.
            var expectedInOrder = new[]
            {
                "CREATE DATABASE [Sales];",
                "DECLARE @x nvarchar(4000);",
                "SET @x = 'CREATE SCHEMA [crm];';",
                "CREATE TABLE [crm].[Region]",
                "    [RegionId] int IDENTITY(1,1) NOT NULL,",
                "    CONSTRAINT [PK_Region] PRIMARY KEY CLUSTERED ([RegionId] ASC)",
                "SET IDENTITY_INSERT [crm].[Region] ON;",
                "INSERT INTO [crm].[Region] ([RegionId], [Name]) VALUES (1, N'North');",
                "CREATE TABLE [crm].[Customer]",
                "    [Name] nvarchar(100) NULL,",
                "    [RegionId] int NOT NULL,",
                "CREATE NONCLUSTERED INDEX [IX_Customer_Name] ON [crm].[Customer] ([Name] DESC);",
                "GRANT SELECT ON SCHEMA::[crm] TO [Readers];",
                "ALTER TABLE [crm].[Customer] ADD CONSTRAINT [FK_Customer_RegionId] FOREIGN KEY ([RegionId]) REFERENCES [crm].[Region] ([RegionId]);",
                "DENY UPDATE ([Name]) ON [crm].[Customer] TO [Readers];",
            };
            // An ordinal IndexOf for each fragment; -1 means the fragment is missing.
            var positions = expectedInOrder.Select(i => ddl.IndexOf(i, StringComparison.Ordinal)).ToList();
            Assert.DoesNotContain(-1, positions);
            // The positions must already be ascending, which means the fragments appear in the
            // listed order.
            Assert.Equal(positions.OrderBy(i => i), positions);
            // Splitting on the declaration and skipping the text before it leaves one piece for
            // each occurrence, so the variable is declared only once.
            Assert.Single(ddl.Split("DECLARE @x").Skip(1));
        }

        /// <summary>
        /// The second case combines modes and must produce the per-object files plus ddl.sql.
        /// </summary>
        [Theory]
        [InlineData("MultipleSqlFiles", false)]
        [InlineData("SsisPackages, SingleSqlFile, MultipleSqlFiles", true)]
        public void MultipleSqlFilesWritesOneRunnableFilePerObject(string ddlBuildMode, bool alsoSingle)
        {
            Run(ddlBuildMode);

            // Named by qualified object name: one file each for the database, the schema and the
            // two tables.
            var expected = new[] { "Sales.ddl.sql", "Sales.crm.ddl.sql", "Sales.crm.Region.ddl.sql", "Sales.crm.Customer.ddl.sql" };
            // Both sides are sorted, so the order GetFiles returns does not matter.
            Assert.Equal(expected.Concat(alsoSingle ? new[] { "ddl.sql" } : new string[0]).OrderBy(i => i), Directory.GetFiles(Ddl).Select(Path.GetFileName).OrderBy(i => i));
            var customer = File.ReadAllText(Path.Combine(Ddl, "Sales.crm.Customer.ddl.sql"));
            Assert.Contains("CREATE TABLE [crm].[Customer]", customer);
            Assert.Contains("FOREIGN KEY ([RegionId]) REFERENCES [crm].[Region] ([RegionId])", customer);
            // The Customer file holds its own foreign key but not the table it references.
            Assert.DoesNotContain("CREATE TABLE [crm].[Region]", customer);
            // The schema file begins with its own declaration, so it can run alone.
            Assert.StartsWith("DECLARE @x nvarchar(4000);", File.ReadAllText(Path.Combine(Ddl, "Sales.crm.ddl.sql")));
        }

        [Fact]
        public void NoDdlBuildModeWritesNothing()
        {
            Run("None");

            // In this mode not even the target directory is created.
            Assert.False(Directory.Exists(Path.Combine(_directory, "out")));
        }

        [Fact]
        public void MissingTargetPathIsReportedAndNothingIsWritten()
        {
            // Run's own Assert.Empty throws because an error was reported.
            Assert.Throws<Xunit.Sdk.EmptyException>(() => Run("SingleSqlFile", string.Empty));

            var error = Assert.Single(_context.ValidationReporter.Errors);
            Assert.Contains("TargetPath", error.Message);
            // No output directory was created under the temp directory.
            Assert.Empty(Directory.GetDirectories(_directory));
        }
    }
}
