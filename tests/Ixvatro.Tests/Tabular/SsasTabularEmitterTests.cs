/*
 * Runs the tabular emitter the way the compiler driver does. Each test writes Biml text into a
 * temporary directory, loads it into an XmlIR, copies the compiler options into the IR's settings
 * and executes the default phase workflow from the embedded workflow file. Results are read back
 * from the solution, project and .bim JSON files under the target path, and from the errors and
 * warnings in the RunnableContext's reporter. Model exercises projects, partitions, relationships,
 * perspectives and roles, while Rules exercises data type mapping, cultures and calculation
 * groups. xUnit makes a new instance per test, so each test gets its own directory and reporter,
 * which Dispose removes afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Ixvatro.Biml;
using Ixvatro.Biml.Engine;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine.IR;
using Ixvatro.Flow.FlowFramework.Engine.Kernel;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Platform;
using Ixvatro.Languages.Biml.Validation.PhaseWorkflows;
using Xunit;

namespace Ixvatro.Tests.Tabular
{
    /// <summary>The tabular emitter run as BimlRunner.RunBiml runs the program once the licence check has passed.</summary>
    public class SsasTabularEmitterTests : IDisposable
    {
        /// <summary>
        /// Two tables on one OLE DB connection are combined into one tabular model inside one
        /// tabular project. Customer has an explicit partition, a hidden key column, and a Name
        /// column fed from CustomerName. Sales asks for an automatic single partition and holds the
        /// measure that the perspective selects. The principal grants read permission on the model
        /// through a role.
        /// </summary>
        internal const string Model = @"<Biml xmlns=""http://schemas.ixvatro.com/biml.xsd"">
  <Connections>
    <OleDbConnection Name=""Dw"" ConnectionString=""Provider=SQLNCLI11;Data Source=127.0.0.1;Initial Catalog=Dw;Integrated Security=SSPI;"">
      <AnalysisMetadata ImpersonationMode=""ImpersonateServiceAccount"" />
    </OleDbConnection>
  </Connections>
  <Tables>
    <Table Name=""Customer"" ConnectionName=""Dw"">
      <Columns>
        <Column Name=""CustomerKey"" DataType=""Int32"" />
        <Column Name=""CustomerName"" DataType=""String"" />
      </Columns>
      <AnalysisMetadata>
        <Tabular Name=""Customer"">
          <Columns>
            <Column Name=""CustomerKey"" SourceColumnName=""CustomerKey"" IsHidden=""true"" />
            <Column Name=""Name"" SourceColumnName=""CustomerName"" />
          </Columns>
          <Partitions>
            <Partition Name=""All customers"" SourceQuery=""SELECT CustomerKey, CustomerName FROM dbo.Customer"" />
          </Partitions>
        </Tabular>
      </AnalysisMetadata>
    </Table>
    <Table Name=""Sales"" ConnectionName=""Dw"">
      <Columns>
        <Column Name=""CustomerKey"" DataType=""Int32"" />
        <Column Name=""Amount"" DataType=""Decimal"" />
      </Columns>
      <AnalysisMetadata>
        <Tabular Name=""Sales"" AutoCreateSinglePartition=""true"">
          <Columns>
            <Column Name=""CustomerKey"" SourceColumnName=""CustomerKey"" />
            <Column Name=""Amount"" SourceColumnName=""Amount"" />
          </Columns>
          <Measures>
            <Measure Name=""Total Amount"">SUM(Sales[Amount])</Measure>
          </Measures>
        </Tabular>
      </AnalysisMetadata>
    </Table>
  </Tables>
  <TabularModels>
    <TabularModel Name=""SalesModel"">
      <Tables>
        <Table TabularTableName=""Customer.Customer"" />
        <Table TabularTableName=""Sales.Sales"" />
      </Tables>
      <Relationships>
        <Relationship SourceColumnName=""Sales.Sales.CustomerKey"" TargetColumnName=""Customer.Customer.CustomerKey"" />
      </Relationships>
      <Perspectives>
        <Perspective Name=""Sales only"">
          <Tables>
            <Table Table=""Sales""><Measures><Measure Measure=""Total Amount"" /></Measures></Table>
          </Tables>
        </Perspective>
      </Perspectives>
      <Roles>
        <Role PrincipalName=""Readers"" />
      </Roles>
    </TabularModel>
  </TabularModels>
  <Principals>
    <Principal Name=""Readers"" PrincipalType=""Group"">
      <Members><Member Name=""CONTOSO/SalesReaders"" Type=""Group"" MemberId=""S-1-5-21-1-2-3-1001"" /></Members>
      <Permissions><TabularModelPermission TabularModelName=""SalesModel"" PermissionLevel=""Read"" /></Permissions>
    </Principal>
  </Principals>
  <Projects>
    <TabularProject Name=""SalesProject"" ServerName=""localhost"">
      <TabularModels><TabularModel TabularModelName=""SalesModel"" /></TabularModels>
    </TabularProject>
  </Projects>
</Biml>";

        /// <summary>A model for the translators' rules: source data types, a culture and calculation groups.</summary>
        private const string Rules = @"<Biml xmlns=""http://schemas.ixvatro.com/biml.xsd"">
  <Tables>
    <Table Name=""Event"">
      <Columns>
        <Column Name=""Flag"" DataType=""Boolean"" />
        <Column Name=""At"" DataType=""DateTimeOffset"" />
        <Column Name=""Payload"" DataType=""Xml"" />
        <Column Name=""Price"" DataType=""Currency"" />
      </Columns>
      <AnalysisMetadata>
        <Tabular Name=""Event"" AutoCreateColumns=""true"">
          <Measures><Measure Name=""Events"">COUNTROWS(Event)</Measure></Measures>
        </Tabular>
      </AnalysisMetadata>
    </Table>
  </Tables>
  <TabularModels>
    <TabularModel Name=""Rules"" CompatibilityLevel=""Sql2019"">
      <Tables><Table TabularTableName=""Event.Event"" OutputLabel=""Events"" /></Tables>
      <CalculationGroups>
        <CalculationGroup Name=""Time"" Precedence=""3"">
          <CalculationItems><CalculationItem Name=""Current"" Expression=""SELECTEDMEASURE()"" Ordinal=""1"" /></CalculationItems>
        </CalculationGroup>
        <CalculationGroup Name=""Currency"">
          <Columns><Column Name=""Code"" SourceColumn=""Name"" /></Columns>
        </CalculationGroup>
      </CalculationGroups>
      <Translations>
        <Culture LocaleName=""fr-FR"">
          <Models>
            <Model Model=""Rules"" TranslatedCaption=""Règles"">
              <Tables>
                <Table Table=""Events"" TranslatedCaption=""Événements"">
                  <Columns><Column Column=""Missing"" TranslatedCaption=""Absent"" /><Column Column=""Price"" TranslatedCaption=""Prix"" /></Columns>
                  <Measures><Measure Measure=""Events"" TranslatedDisplayFolder=""Comptes"" /></Measures>
                </Table>
              </Tables>
              <CalculationGroups><CalculationGroup CalculationGroup=""Time""><Columns><Column Column=""Name"" TranslatedCaption=""Période"" /></Columns></CalculationGroup></CalculationGroups>
            </Model>
          </Models>
        </Culture>
      </Translations>
    </TabularModel>
  </TabularModels>
</Biml>";

        /// <summary>
        /// Created when the instance is constructed, so each test writes to a fresh directory; Run
        /// puts model.biml here and all output under out.
        /// </summary>
        private readonly string _directory = Directory.CreateTempSubdirectory("tabular").FullName;
        /// <summary>
        /// Run passes this context to both the IR and the workflow loader, and the tests then
        /// inspect its reporter's Errors and Warnings.
        /// </summary>
        private readonly RunnableContext _context = new RunnableContext(new ValidationReporter());

        /// <summary>
        /// xUnit disposes the instance after each test; the recursive delete removes model.biml
        /// together with everything written under out.
        /// </summary>
        public void Dispose()
        {
            Directory.Delete(_directory, true);
        }

        /// <summary>Loads one Biml text with the driver's default settings (changed by <paramref name="configure"/>) and runs the default workflow.</summary>
        private void Run(string biml, Action<BimlCompilerOptions> configure = null)
        {
            // TargetPath is set before configure runs, so a test can still override it, as the
            // fatal-settings theory does with an empty string.
            var options = new BimlCompilerOptions { TargetPath = Path.Combine(_directory, "out") };
            configure?.Invoke(options);
            var source = Path.Combine(_directory, "model.biml");
            File.WriteAllText(source, biml);
            var irXml = new XmlIR(_context, null);
            irXml.AddXml(source, XmlIRDocumentType.ModelFile, false);
            // Every option, including defaults the test left unchanged, is copied into the IR's
            // settings. The options object itself is never handed to the workflow; only these
            // copied settings travel with the IR.
            foreach (var setting in options.Options)
            {
                irXml.CompilerSettings[setting.Key] = setting.Value;
            }

            // Workflow definitions come from this named resource in the Biml resources assembly,
            // and only the graph named by DefaultWorkflowName is executed, with the IR as input.
            var loader = new PhaseWorkflowLoader(typeof(BimlResourcesRoot).Assembly, "Ixvatro.Biml.BimlPhaseWorkflows.xml", null, _context);
            loader.PhaseWorkflowsByName[loader.DefaultWorkflowName].ExecutePhaseWorkflowGraph(irXml);
        }

        [Fact]
        public void TabularProjectGivesSolutionModelAndProject()
        {
            Run(Model);

            Assert.Empty(_context.ValidationReporter.Errors);
            // With a TabularProject present, output goes to out/SSAS/<project name>; the Rules
            // model, which has no project, is written under out/SSAS/Tabular instead.
            var project = Path.Combine(_directory, "out", "SSAS", "SalesProject");
            // The whole project line, closing quote included, as a solution reader parses it.
            Assert.Contains("Project(\"{6870E480-7721-4708-BFB8-9AE898AA21B3}\") = \"SalesProject\", \"SalesProject.smproj\", \"{8CE414BB-95B2-4C99-9E03-51BA72086E22}\"", File.ReadAllLines(Path.Combine(project, "SalesProject.sln")));
            var smproj = File.ReadAllText(Path.Combine(project, "SalesProject.smproj"));
            Assert.Contains("<Compile Include=\"SalesModel.bim\">", smproj);
            Assert.Contains("<DeploymentServerCubeName>SalesModel</DeploymentServerCubeName>", smproj);

            using var bim = JsonDocument.Parse(File.ReadAllText(Path.Combine(project, "SalesModel.bim")));
            // No version is configured in this test, so the driver's default settings yield
            // compatibility level 1400.
            Assert.Equal(1400, bim.RootElement.GetProperty("compatibilityLevel").GetInt32());
            var model = bim.RootElement.GetProperty("model");
            var tables = model.GetProperty("tables").EnumerateArray().ToList();
            Assert.Equal(new[] { "Customer", "Sales" }, tables.Select(t => t.GetProperty("name").GetString()));
            // The Int32 key is written as int64 and the String column as string, and marking
            // CustomerKey hidden does not drop it from the columns array.
            Assert.Equal(new[] { "int64", "string" }, tables[0].GetProperty("columns").EnumerateArray().Select(c => c.GetProperty("dataType").GetString()));
            Assert.Equal("Dw", tables[0].GetProperty("partitions")[0].GetProperty("source").GetProperty("dataSource").GetString());
            // Sales defines no partition, so AutoCreateSinglePartition creates one named after the
            // table. Its query selects all columns of [dbo].[Sales], even though the Biml names no
            // schema.
            var autoPartition = tables[1].GetProperty("partitions")[0];
            Assert.Equal("Sales", autoPartition.GetProperty("name").GetString());
            Assert.Equal("SELECT [dbo].[Sales].* FROM [dbo].[Sales]", autoPartition.GetProperty("source").GetProperty("query").GetString());
            Assert.Equal("SUM(Sales[Amount])", tables[1].GetProperty("measures")[0].GetProperty("expression").GetString());
            var relationship = model.GetProperty("relationships")[0];
            // The three-part names Sales.Sales.CustomerKey and Customer.Customer.CustomerKey are
            // reduced to one table and one column per end, from Sales to Customer.
            Assert.Equal("Sales|CustomerKey|Customer|CustomerKey", string.Join("|", new[] { "fromTable", "fromColumn", "toTable", "toColumn" }.Select(p => relationship.GetProperty(p).GetString())));
            Assert.Equal("Total Amount", model.GetProperty("perspectives")[0].GetProperty("tables")[0].GetProperty("measures")[0].GetProperty("name").GetString());
            var role = model.GetProperty("roles")[0];
            // The principal's Read permission on SalesModel becomes the role's lowercase read, and
            // the member ID is copied through unchanged.
            Assert.Equal("read", role.GetProperty("modelPermission").GetString());
            Assert.Equal("S-1-5-21-1-2-3-1001", role.GetProperty("members")[0].GetProperty("memberId").GetString());
            // The connection's ImpersonateServiceAccount setting is written camel-cased on the
            // model's data source.
            Assert.Equal("impersonateServiceAccount", model.GetProperty("dataSources")[0].GetProperty("impersonationMode").GetString());

            // Relationship names are fresh GUIDs on every run, so a second run is compared by the relationships' ends.
            string Ends() => string.Join(";", JsonDocument.Parse(File.ReadAllText(Path.Combine(project, "SalesModel.bim"))).RootElement.GetProperty("model").GetProperty("relationships").EnumerateArray()
                .Select(r => string.Join("|", new[] { "fromTable", "fromColumn", "toTable", "toColumn" }.Select(p => r.GetProperty(p).GetString()))));
            // Ends rereads the file on each call, so the second call sees the output of the second
            // Run, which overwrites the same path.
            var first = Ends();
            Run(Model);
            Assert.Equal(first, Ends());
        }
        /// <summary>
        /// Rules has no project, so its one model is written to SSAS/Tabular under the model's
        /// name. The document is left undisposed because its RootElement is unusable once the
        /// document is disposed.
        /// </summary>
        private JsonElement RunRules()
        {
            Run(Rules);
            var bim = Path.Combine(_directory, "out", "SSAS", "Tabular", "Rules.bim");
            return JsonDocument.Parse(File.ReadAllText(bim)).RootElement;
        }

        [Fact]
        public void NoTabularModelWritesNothing()
        {
            // A table with no tabular model and no project must produce neither errors nor an out
            // directory, not even an empty one.
            Run(@"<Biml xmlns=""http://schemas.ixvatro.com/biml.xsd""><Tables><Table Name=""Customer"" /></Tables></Biml>");

            Assert.Empty(_context.ValidationReporter.Errors);
            Assert.False(Directory.Exists(Path.Combine(_directory, "out")));
        }

        [Theory]
        [InlineData(1100, "out", "only supported for SSAS 2016 and higher")]
        [InlineData(1400, "", "TargetPath")]
        public void SettingsTheEmitterCannotUseAreFatalAndWriteNothing(int version, string targetPath, string message)
        {
            // Version 1100 lies below what the emitter supports, and an empty TargetPath leaves
            // nowhere to write. Each must end the run with exactly one fatal error and no
            // directory created. The integer is cast directly, so the theory data uses
            // SsasTabularVersion's numeric values.
            Run(Model, options =>
            {
                options.SsasTabularVersion = (SsasTabularVersion)version;
                // An empty string in the data stands for a literally empty TargetPath; any other
                // value is combined with the test directory, and "out" is the folder the other
                // tests use.
                options.TargetPath = targetPath == string.Empty ? string.Empty : Path.Combine(_directory, targetPath);
            });

            var error = Assert.Single(_context.ValidationReporter.Errors);
            Assert.Equal(Severity.FatalError, error.Severity);
            Assert.Contains(message, error.Message);
            Assert.False(Directory.Exists(Path.Combine(_directory, "out")));
        }

        [Theory]
        [InlineData("Sql2016", 1200)]
        [InlineData("V1470", 1470)]
        [InlineData("V1600", 1600)]
        public void DriverVersionGivesTheCompatibilityLevel(string version, int compatibilityLevel)
        {
            // ParseVersionString selects the version from its text name. The .bim compatibility
            // level follows from it: Sql2016 gives 1200, while V1470 and V1600 give the matching
            // numbers.
            Run(Model, options => options.ParseVersionString(version));

            var bim = File.ReadAllText(Path.Combine(_directory, "out", "SSAS", "SalesProject", "SalesModel.bim"));
            Assert.Equal(compatibilityLevel, JsonDocument.Parse(bim).RootElement.GetProperty("compatibilityLevel").GetInt32());
        }

        [Fact]
        public void SourceDataTypesMapToCamelCasedTabularTypesAndProviderTypes()
        {
            var model = RunRules();

            // The model's own CompatibilityLevel of Sql2019 shows up as 1500 even though the
            // driver default is left unchanged, and discourageImplicitMeasures comes out true.
            Assert.Equal(1500, model.GetProperty("compatibilityLevel").GetInt32());
            Assert.True(model.GetProperty("model").GetProperty("discourageImplicitMeasures").GetBoolean());
            var columns = model.GetProperty("model").GetProperty("tables")[0].GetProperty("columns").EnumerateArray()
                .Select(c => c.GetProperty("name").GetString() + ":" + c.GetProperty("dataType").GetString() + ":" + c.GetProperty("sourceProviderType").GetString());
            // AutoCreateColumns copies all four source columns in source order. dataType holds the
            // camel-cased tabular type, so DateTimeOffset becomes dateTime, Xml becomes string and
            // Currency becomes decimal, while sourceProviderType holds either a type name or a
            // number, exactly as listed.
            Assert.Equal(new[] { "Flag:boolean:Boolean", "At:dateTime:146", "Payload:string:141", "Price:decimal:Currency" }, columns);
        }

        [Fact]
        public void CultureTranslationsKeepEveryEntryAndWarnOfUnknownNames()
        {
            // The model has only the fr-FR culture. Its model-level translations list the real
            // table first and then the calculation groups as further table entries.
            var translations = RunRules().GetProperty("model").GetProperty("cultures")[0].GetProperty("translations").GetProperty("model");

            Assert.Equal("Règles", translations.GetProperty("translatedCaption").GetString());
            var tables = translations.GetProperty("tables");
            Assert.Equal("Événements", tables[0].GetProperty("translatedCaption").GetString());
            // The translation for Missing, which names no real column, is still written as the
            // first column entry, in Biml order, and only a warning flags it.
            Assert.Equal("Absent", tables[0].GetProperty("columns")[0].GetProperty("translatedCaption").GetString());
            Assert.Equal("Comptes", tables[0].GetProperty("measures")[0].GetProperty("translatedDisplayFolder").GetString());
            // The Time calculation group's translation appears as the second translated table,
            // with its default Name column translated.
            Assert.Equal("Période", tables[1].GetProperty("columns")[0].GetProperty("translatedCaption").GetString());
            // Price, a column the table auto-creates from its source table, is known.
            var warning = Assert.Single(_context.ValidationReporter.Warnings);
            // Exactly one warning is raised, for Missing, reported under its full three-part name
            // Event.Event.Missing.
            Assert.Equal("Tabular column with the name 'Event.Event.Missing' does not exist.", warning.Message);
        }

        [Fact]
        public void CalculationGroupsBecomeTablesWithPrecedenceAboveTheHighestAndADefaultColumn()
        {
            // Skip(1) passes over the Event table; the two calculation group tables follow in Biml
            // order, Time then Currency.
            var tables = RunRules().GetProperty("model").GetProperty("tables").EnumerateArray().Skip(1).ToList();

            // Time keeps its explicit precedence 3, and Currency, which sets none, gets 4: one
            // above the highest precedence given.
            Assert.Equal(new[] { 3, 4 }, tables.Select(t => t.GetProperty("calculationGroup").GetProperty("precedence").GetInt32()));
            Assert.Equal("SELECTEDMEASURE()", tables[0].GetProperty("calculationGroup").GetProperty("calculationItems")[0].GetProperty("expression").GetString());
            // Time declares no columns and gets a default first column named Name, while
            // Currency's declared Code column comes first in its table.
            Assert.Equal(new[] { "Name", "Code" }, tables.Select(t => t.GetProperty("columns")[0].GetProperty("name").GetString()));
            Assert.All(tables, t => Assert.Equal("calculationGroup", t.GetProperty("partitions")[0].GetProperty("source").GetProperty("type").GetString()));
        }

        [Fact]
        public void MarkupFragmentsAskedForTheDefaultNamespaceAreInTheBimlNamespace()
        {
            // Both nodes are built with a null parent, so GetBimlFragment runs on detached nodes.
            var measure = new Ixvatro.Biml.SsasTabularEmitter.Model.Measure(null) { Name = "Total", Expression = "SUM(Sales[Amount])" };
            var permission = new Ixvatro.Biml.SsasTabularEmitter.Model.TablePermission(null) { Name = "Sales", FilterExpression = "TRUE()" };

            foreach (var node in new Ixvatro.Biml.SsasTabularEmitter.Model.AstNode[] { measure, permission })
            {
                var builder = new Ixvatro.Utility.Common.CulturedStringBuilder();
                // The last argument asks for the default namespace. The fragment must parse as XML
                // on its own, and its root element must be in the Biml namespace rather than in no
                // namespace.
                node.GetBimlFragment(builder, 0, true);
                Assert.Equal(AstNode.BimlNamespace, System.Xml.Linq.XElement.Parse(builder.ToString()).Name.NamespaceName);
            }
        }
    }
}
