/*
 * Checks the ADF emitter's output for mapping data flows in two ways. End-to-end tests place a
 * Sources/Transformations/Sinks fragment between Head and Tail, write it as factory.biml and run
 * the default phase workflow with native-ADF settings. They then read Flow.json, mostly its
 * scriptLines array, where each step reads as inputs, operation(options), then "~> Name". Unit
 * tests call the StringBuilder extensions AddScriptProperty, AddTransformationConditions,
 * AddSortColumns, AddRuleBaseMapping, AddPartitionSettings and AddOutputPostfix directly. They
 * compare the result after Text turns CRLF into LF. Each test has its own temp folder and
 * RunnableContext.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Ixvatro.Biml;
using Ixvatro.Biml.AdfEmitter.Translators.Dataflow;
using Ixvatro.Flow.FlowFramework.Engine.IR;
using Ixvatro.Flow.FlowFramework.Engine.Kernel;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Platform;
using Ixvatro.Languages.Biml.Validation.PhaseWorkflows;
using Ixvatro.Utility.Collections;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Ixvatro.Tests.Adf
{
    /// <summary>Mapping data flows through the ADF emitter, run as BimlRunner.RunBiml runs it behind the licence check, and the script rules they rest on.</summary>
    public class DataflowTests : IDisposable
    {
        /// <summary>
        /// Opens the factory and leaves MappingDataflow "Flow" open, so the fragment that Run
        /// receives becomes its body; it supplies the two linked services and two SQL datasets that
        /// fragments refer to by name.
        /// </summary>
        private const string Head = @"<Biml xmlns=""http://schemas.ixvatro.com/biml.xsd"">
  <DataFactories>
    <DataFactory Name=""Sales"">
      <LinkedServices>
        <AdfAzureSqlDatabaseLinkedService Name=""Warehouse"" ConnectionString=""Server=db.example;Database=dw"" />
        <AdfAzureBlobStorageLinkedService Name=""Lake"" ConnectionString=""DefaultEndpointsProtocol=https;AccountName=lake"" />
      </LinkedServices>
      <Datasets>
        <AdfAzureSqlDatabaseDataset Name=""Orders"" LinkedServiceName=""Warehouse"" Schema=""dbo"" Table=""Orders"" />
        <AdfAzureSqlDatabaseDataset Name=""Customers"" LinkedServiceName=""Warehouse"" Schema=""dbo"" Table=""Customers"" />
      </Datasets>
      <Dataflows>
        <MappingDataflow Name=""Flow"">";

        /// <summary>
        /// Closes the flow and adds pipeline Load, whose one activity runs Flow, so every run also
        /// emits a pipeline that references the data flow.
        /// </summary>
        private const string Tail = @"
        </MappingDataflow>
      </Dataflows>
      <Pipelines><Pipeline Name=""Load""><Activities><AdfExecuteDataflowActivity Name=""RunFlow"" DataflowName=""Flow"" /></Activities></Pipeline></Pipelines>
    </DataFactory>
  </DataFactories>
</Biml>";

        /// <summary>
        /// A join, derive, filter and aggregate chain fed by two dataset sources, ending in two
        /// sinks that both read PerCustomer.Output. Streams are named as the step plus ".Output".
        /// "AddNet.Output" occurs once, as BigOnes' input, which is the text the unknown-stream
        /// test replaces.
        /// </summary>
        private const string Job = @"
          <Sources>
            <AdfDataflowDefinedDatasetSource Name=""OrdersIn"" DatasetName=""Orders"" />
            <AdfDataflowDefinedDatasetSource Name=""CustomersIn"" DatasetName=""Customers"" />
          </Sources>
          <Transformations>
            <AdfDataflowJoinTransformation Name=""WithCustomer"" InputStreamName=""OrdersIn.Output"" JoinStreamName=""CustomersIn.Output"" JoinType=""LeftOuter"">
              <JoinConditions><AdfDataflowCondition><LeftColumn Name=""CustomerId"" /><RightColumn Name=""Id"" /></AdfDataflowCondition></JoinConditions>
            </AdfDataflowJoinTransformation>
            <AdfDataflowDerivedColumnsTransformation Name=""AddNet"" InputStreamName=""WithCustomer.Output"">
              <Columns><AdfDataflowColumn Name=""Net"" Expression=""Amount - Discount"" /></Columns>
            </AdfDataflowDerivedColumnsTransformation>
            <AdfDataflowFilterTransformation Name=""BigOnes"" InputStreamName=""AddNet.Output"" FilterOn=""Net &gt; 100"" />
            <AdfDataflowAggregateTransformation Name=""PerCustomer"" InputStreamName=""BigOnes.Output"">
              <GroupBy><Column Name=""CustomerId"" /></GroupBy>
              <AggregateColumns><AdfDataflowColumn Name=""Total"" Expression=""sum(Net)"" /></AggregateColumns>
            </AdfDataflowAggregateTransformation>
          </Transformations>
          <Sinks>
            <AdfDataflowDefinedDatasetSink Name=""TotalsOut"" DatasetName=""Customers"" InputStreamName=""PerCustomer.Output"" />
            <AdfDataflowInlineDelimitedSink Name=""CsvOut"" LinkedServiceName=""Lake"" InputStreamName=""PerCustomer.Output"" Container=""out"" Folder=""totals"" ColumnNamesAsHeader=""true"" />
          </Sinks>";

        /// <summary>
        /// xUnit makes a new instance per test, so each test writes into its own folder.
        /// </summary>
        private readonly string _directory = Directory.CreateTempSubdirectory("dataflow").FullName;
        private readonly RunnableContext _context = new RunnableContext(new ValidationReporter());

        /// <summary>
        /// Removes the Biml and all output after each test.
        /// </summary>
        public void Dispose()
        {
            Directory.Delete(_directory, true);
        }

        /// <summary>
        /// By default only per-resource JSON files are written; returns the factory folder
        /// out/Sales without checking that it exists.
        /// </summary>
        private string Run(string dataflow, AdfBuildMode buildMode = AdfBuildMode.MultipleJsonFiles)
        {
            var source = Path.Combine(_directory, "factory.biml");
            File.WriteAllText(source, Head + dataflow + Tail);
            var irXml = new XmlIR(_context, null);
            irXml.AddXml(source, XmlIRDocumentType.ModelFile, false);
            irXml.CompilerSettings["AdfVersion"] = AdfVersion.AdfNative;
            irXml.CompilerSettings["AdfBuildMode"] = buildMode;
            irXml.CompilerSettings["AdfTargetPath"] = Path.Combine(_directory, "out");
            var loader = new PhaseWorkflowLoader(typeof(BimlResourcesRoot).Assembly, "Ixvatro.Biml.BimlPhaseWorkflows.xml", null, _context);
            loader.PhaseWorkflowsByName[loader.DefaultWorkflowName].ExecutePhaseWorkflowGraph(irXml);
            return Path.Combine(_directory, "out", "Sales");
        }

        /// <summary>
        /// Asserts there are no validation errors first, so a failed run shows its errors instead
        /// of a missing-file exception; then returns Flow.json's scriptLines in order.
        /// </summary>
        private string[] ScriptLines(string dataflow)
        {
            var output = Run(dataflow);
            Assert.Empty(_context.ValidationReporter.Errors);
            return JObject.Parse(File.ReadAllText(Path.Combine(output, "dataflow", "Flow.json")))["properties"]["typeProperties"]["scriptLines"].Select(i => (string)i).ToArray();
        }

        [Fact]
        public void DataflowBecomesJsonWhoseScriptNamesItsStreamsAndThePipelineRunsIt()
        {
            var output = Run(Job, AdfBuildMode.MultipleJsonFiles | AdfBuildMode.ArmTemplate);

            Assert.Empty(_context.ValidationReporter.Errors);
            var dataflow = JObject.Parse(File.ReadAllText(Path.Combine(output, "dataflow", "Flow.json")))["properties"];
            Assert.Equal("MappingDataFlow", dataflow["type"]);
            var properties = dataflow["typeProperties"];
            // Sources keep their Biml order.
            Assert.Equal(new[] { "Orders", "Customers" }, properties["sources"].Select(i => (string)i["dataset"]["referenceName"]));
            Assert.Equal("Customers", properties["sinks"][0]["dataset"]["referenceName"]);
            // A dataset sink references its dataset, while an inline sink references its linked
            // service.
            Assert.Equal("Lake", properties["sinks"][1]["linkedService"]["referenceName"]);
            // Only the four transformations are listed here; sources and sinks have their own
            // arrays.
            Assert.Equal(new[] { "WithCustomer", "AddNet", "BigOnes", "PerCustomer" }, properties["transformations"].Select(i => (string)i["name"]));
            // A join names both inputs and qualifies each condition column with its stream, as in
            // OrdersIn@CustomerId. LeftOuter becomes 'left', and broadcast defaults to 'none'. The
            // leading space of " joinType" comes from the condition text, which ends in a comma,
            // newline and space. The filter's &gt; decodes to >. Both sinks write allowSchemaDrift
            // and validateSchema; the inline one adds container, folder, header flag and format.
            Assert.Equal(new[]
            {
                "source() ~> OrdersIn",
                "source() ~> CustomersIn",
                "OrdersIn, CustomersIn join(OrdersIn@CustomerId == CustomersIn@Id,",
                " joinType: 'left',",
                "broadcast: 'none'",
                ") ~> WithCustomer",
                "WithCustomer derive(Net = Amount - Discount) ~> AddNet",
                "AddNet filter(Net > 100) ~> BigOnes",
                "BigOnes aggregate(groupBy(CustomerId),",
                "Total = sum(Net)) ~> PerCustomer",
                "PerCustomer sink(allowSchemaDrift: true,",
                "validateSchema: false) ~> TotalsOut",
                "PerCustomer sink(allowSchemaDrift: true,",
                "validateSchema: false,",
                "container: 'out',",
                "folderPath: 'totals',",
                "columnNamesAsHeader: true,",
                "format: 'delimited') ~> CsvOut",
            }, properties["scriptLines"].Select(i => (string)i));

            // Single requires exactly one data flow resource in the template.
            var resource = JObject.Parse(File.ReadAllText(Path.Combine(output, "ArmTemplate", "arm_template.json")))["resources"].Single(r => (string)r["type"] == "Microsoft.DataFactory/factories/dataflows");
            Assert.Equal("[concat(parameters('factoryName'), '/Flow')]", resource["name"]);
            // The flow depends on a dataset it reads and on the linked service of its inline sink.
            Assert.Contains("[concat(variables('factoryId'), '/datasets/Orders')]", resource["dependsOn"].Select(d => (string)d));
            Assert.Contains("[concat(variables('factoryId'), '/linkedServices/Lake')]", resource["dependsOn"].Select(d => (string)d));

            // Tail's pipeline has one activity, written as ExecuteDataFlow with a
            // DataFlowReference to Flow.
            var activity = JObject.Parse(File.ReadAllText(Path.Combine(output, "pipeline", "Load.json")))["properties"]["activities"].Single();
            Assert.Equal("ExecuteDataFlow", activity["type"]);
            Assert.Equal("Flow", activity["typeProperties"]["dataflow"]["referenceName"]);
            Assert.Equal("DataFlowReference", activity["typeProperties"]["dataflow"]["type"]);
        }

        [Fact]
        public void StreamReadingAnUnknownStreamIsReported()
        {
            // BigOnes now reads a stream that no step produces, so one UnresolvedReference naming
            // it is reported and no output folder is written.
            var output = Run(Job.Replace("InputStreamName=\"AddNet.Output\"", "InputStreamName=\"Nowhere.Output\""));

            var error = Assert.Single(_context.ValidationReporter.Errors);
            Assert.Equal(ValidationCode.UnresolvedReference, error.ValidationCode);
            Assert.Contains("'Nowhere.Output'", error.Message);
            Assert.False(Directory.Exists(output));
        }

        [Fact]
        public void EveryTransformationWritesItsStreamsColumnsAndOptions()
        {
            // Every transformation kind in one chain, each reading the previous step's output, so
            // the expected script lists them in this order; the lookup and exists steps read Cus
            // as their second stream.
            var lines = ScriptLines(@"
          <Parameters><Parameter Name=""minAmount"" DataType=""integer"" DefaultValue=""10"" /><Parameter Name=""region"" DataType=""string"" DefaultValue=""'EU'"" /></Parameters>
          <Sources>
            <AdfDataflowDefinedDatasetSource Name=""Ord"" DatasetName=""Orders""><Columns><Column Name=""Id"" DataType=""integer"" /><Column Name=""Order Date"" DataType=""date"" /></Columns></AdfDataflowDefinedDatasetSource>
            <AdfDataflowDefinedDatasetSource Name=""Cus"" DatasetName=""Customers"" />
          </Sources>
          <Transformations>
            <AdfDataflowConditionalSplitTransformation Name=""Split"" InputStreamName=""Ord.Output"" Disjoint=""true"">
              <SplitConditions><SplitCondition Name=""Big"" Condition=""Amount &gt; 100"" /><SplitCondition Name=""Rest"" IsDefault=""true"" /></SplitConditions>
            </AdfDataflowConditionalSplitTransformation>
            <AdfDataflowUnionTransformation Name=""Again"" InputStreamName=""Split.Big""><UnionStreams><UnionStream DataflowStreamName=""Split.Rest"" /></UnionStreams></AdfDataflowUnionTransformation>
            <AdfDataflowLookupTransformation Name=""Look"" InputStreamName=""Again.Output"" LookupStreamName=""Cus.Output"" MatchOn=""LastRow"" BroadcastAction=""Never"">
              <LookupConditions><AdfDataflowCondition Operator=""GreaterThan""><LeftColumn Name=""Id"" /><RightComputedColumn Expression=""toInteger(Code)"" /></AdfDataflowCondition></LookupConditions>
              <SortConditions><SortColumn ColumnName=""Order Date"" Direction=""Descending"" /></SortConditions>
            </AdfDataflowLookupTransformation>
            <AdfDataflowExistsTransformation Name=""NotThere"" InputStreamName=""Look.Output"" ExistsStreamName=""Cus.Output"" ExistsType=""DoesNotExist"" BroadcastInputStream=""true"">
              <ExistsConditions><AdfDataflowCondition Operator=""NotEquals""><LeftColumn Name=""Cus@Id"" /><RightColumn Name=""Customer Id"" /></AdfDataflowCondition></ExistsConditions>
            </AdfDataflowExistsTransformation>
            <AdfDataflowSortTransformation Name=""Sorted"" InputStreamName=""NotThere.Output"" CaseInsensitive=""true""><Columns><Column ColumnName=""Id"" IsNullsFirst=""true"" /></Columns></AdfDataflowSortTransformation>
            <AdfDataflowRankTransformation Name=""Ranked"" InputStreamName=""Sorted.Output"" RankColumn=""Rank No"" Dense=""true""><SortConditions><SortCondition Column=""Amount"" Direction=""Descending"" /></SortConditions></AdfDataflowRankTransformation>
            <AdfDataflowWindowTransformation Name=""Win"" InputStreamName=""Ranked.Output"" RangeBy=""Rows"" StartOffset=""2"" EndOffset=""0"">
              <OverColumns><Column Name=""CustomerId"" /></OverColumns><SortColumns><Column ColumnName=""Id"" /></SortColumns>
              <WindowColumns><AdfDataflowColumn Name=""Running"" Expression=""sum(Amount)"" /></WindowColumns>
            </AdfDataflowWindowTransformation>
            <AdfDataflowPivotTransformation Name=""Piv"" InputStreamName=""Win.Output"" PivotKey=""Year"" NamePattern=""ValueFirst"" Prefix=""y"" Middle=""_"" ColumnArrangement=""Lateral"">
              <GroupBy><Column Name=""CustomerId"" /></GroupBy><PivotValues><Value>'2023'</Value><Value>'2024'</Value></PivotValues>
              <Aggregations><Aggregation Prefix=""total"" Expression=""sum(Amount)"" /></Aggregations>
            </AdfDataflowPivotTransformation>
            <AdfDataflowUnpivotTransformation Name=""Unpiv"" InputStreamName=""Piv.Output"" UnpivotKeyName=""Year"" UnpivotDataType=""string"">
              <UngroupBy><Column Name=""CustomerId"" /></UngroupBy><UnpivotColumns><Column Name=""Total"" DataType=""double"" /></UnpivotColumns><UnpivotValues><Value>'2023'</Value></UnpivotValues>
            </AdfDataflowUnpivotTransformation>
            <AdfDataflowParseTransformation Name=""Parsed"" InputStreamName=""Unpiv.Output"" Delimiter=""|""><Columns><Column Name=""Parts"" Expression=""Raw"" DataType=""(a as string)"" /></Columns></AdfDataflowParseTransformation>
            <AdfDataflowFlattenTransformation Name=""Flat"" InputStreamName=""Parsed.Output"" UnrollBy=""Items"">
              <InputColumns><FixedMapping SourceColumn=""Items.sku"" TargetColumn=""Sku"" /><RuleMapping><SourceColumnNameExpression>type == 'string'</SourceColumnNameExpression><TargetColumnNameExpression>upper($$)</TargetColumnNameExpression></RuleMapping></InputColumns>
            </AdfDataflowFlattenTransformation>
            <AdfDataflowSelectTransformation Name=""Picked"" InputStreamName=""Flat.Output""><Columns><FixedMapping SourceColumn=""Sku"" TargetColumn=""Product Code"" /></Columns></AdfDataflowSelectTransformation>
            <AdfDataflowSurrogateKeyTransformation Name=""Keyed"" InputStreamName=""Picked.Output"" KeyColumn=""Sk"" StartValue=""100"" PartitionOption=""Single"" />
            <AdfDataflowAlterRowTransformation Name=""Mark"" InputStreamName=""Keyed.Output""><RowConditions><RowCondition Action=""Upsert"" Expression=""true()"" /></RowConditions></AdfDataflowAlterRowTransformation>
            <AdfDataflowDerivedColumnsTransformation Name=""Derived"" InputStreamName=""Mark.Output"">
              <Columns><AdfDataflowColumnPattern><SourceColumnNameExpression>type == 'string'</SourceColumnNameExpression><TargetColumnNameExpression>$$</TargetColumnNameExpression><TargetColumnValueExpression>trim($$)</TargetColumnValueExpression></AdfDataflowColumnPattern></Columns>
            </AdfDataflowDerivedColumnsTransformation>
          </Transformations>
          <Sinks><AdfDataflowDefinedDatasetSink Name=""Db"" DatasetName=""Orders"" InputStreamName=""Derived.Output""><ColumnMappings><FixedMapping SourceColumn=""Sk"" TargetColumn=""Id"" /></ColumnMappings></AdfDataflowDefinedDatasetSink></Sinks>");

            // Names with spaces are wrapped in braces, as in {Order Date}. A split writes its
            // outputs as Split@(Big, Rest), and later steps read them as Split@Big. MatchOn
            // LastRow becomes multiple false with pickup 'last', and BroadcastAction Never becomes
            // 'off'. DoesNotExist becomes negate true, and BroadcastInputStream becomes 'left'. A
            // left column given as Cus@Id passes unchanged, while the right one gets its stream.
            // StartOffset 2 is written as -2L, StartValue 100 as 100L, and PartitionOption Single
            // as partitionBy('hash',1). ValueFirst with prefix y and middle _ gives 'y$V_$N'.
            Assert.Equal(new[]
            {
                "parameters{",
                "  minAmount as integer (10),",
                "  region as string ('EU')",
                "}",
                "source(output(",
                "  Id as integer,",
                "  {Order Date} as date)) ~> Ord",
                "source() ~> Cus",
                "Ord split(Amount > 100,",
                "disjoint: true) ~> Split@(Big, Rest)",
                "Split@Big, Split@Rest union(",
                ") ~> Again",
                "Again, Cus lookup(Again@Id > toInteger(Code),",
                " multiple: false,",
                "pickup: 'last',",
                "desc ({Cus@Order Date}, false),",
                "broadcast: 'off'",
                ") ~> Look",
                "Look, Cus exists(Cus@Id != Cus@{Customer Id},",
                " negate: true,",
                "broadcast: 'left'",
                ") ~> NotThere",
                "NotThere sort(asc (Id, true),",
                "caseInsensitive: true,",
                "partitionLevel: false) ~> Sorted",
                "Sorted rank(desc(Amount, true), ",
                "caseInsensitive: false,",
                "output({Rank No} as long),",
                "dense: true) ~> Ranked",
                "Ranked window(over(",
                "CustomerId),",
                "asc (Id, false),",
                "startRowOffset: -2L,",
                "endRowOffset: 0L,",
                "Running = sum(Amount)) ~> Win",
                "Win pivot(groupBy(CustomerId),",
                "pivotBy(Year,['2023','2024']),",
                "total = sum(Amount),",
                "columnNaming: 'y$V_$N',",
                "lateral: true) ~> Piv",
                "Piv unpivot(output(",
                "Year as string,",
                "Total as double),",
                "ungroupBy(CustomerId),",
                "pivotValues: ['2023'],",
                "lateral: false",
                ") ~> Unpiv",
                "Unpiv parse(Parts = Raw ? (a as string),",
                "format: 'delimited',",
                "columnNamesAsHeader: false,",
                "columnDelimiter: '|') ~> Parsed",
                "Parsed foldDown(unroll(Items),",
                "mapColumn(",
                "Sku = Items.sku,",
                "each(match(type == 'string'), upper($$) =  $$))) ~> Flat",
                "Flat select(mapColumn(",
                "{Product Code} = Sku)) ~> Picked",
                "Picked keyGenerate(output(Sk as long), startAt: 100L,",
                "partitionBy('hash',1)",
                ") ~> Keyed",
                "Keyed alterRow(upsertIf(true())) ~> Mark",
                "Mark derive(each(match(type == 'string'), $$ = trim($$))",
                ") ~> Derived",
                "Derived sink(mapColumn(",
                "Id = Sk),",
                "allowSchemaDrift: true,",
                "validateSchema: false) ~> Db",
            }, lines);
        }

        [Fact]
        public void SourceAndSinkKindsWriteTheirSettings()
        {
            // The lines are joined with \n so that an expected fragment below can span several
            // script lines.
            var script = string.Join("\n", ScriptLines(@"
          <Sources>
            <AdfDataflowDefinedDatasetSource Name=""Cosmos"" DatasetName=""Orders"" PartitionOption=""Hash""><AdfDataflowCosmosDbSourceSettings Query=""select * from c where c.k = 'a'"" Throughput=""400"" IncludeSystemColumns=""false"" /><AdfHashPartitionSettings PartitionCount=""4""><Columns><AdfDataflowNamedColumn Name=""Order Id"" /><AdfDataflowComputedColumn Expression=""year(Day)"" /></Columns></AdfHashPartitionSettings></AdfDataflowDefinedDatasetSource>
            <AdfDataflowDefinedDatasetSource Name=""Proc"" DatasetName=""Orders""><AdfDataflowStoredProcSourceSettings StoredProcedureName=""load"" StoredProcedureSchemaName=""etl""><StoredProcedureParameters><Parameter Name=""day"" Value=""1"" /></StoredProcedureParameters></AdfDataflowStoredProcSourceSettings></AdfDataflowDefinedDatasetSource>
            <AdfDataflowInlineDelimitedSource Name=""Csv"" LinkedServiceName=""Lake"" Container=""raw"" ColumnDelimiter="";"" CompressionType=""Gzip"" CompressionLevel=""Fastest""><AdfDataflowDelimitedSourceSettings AfterCompletion=""Delete"" EnableMultiLineRows=""true""><WildcardPaths><WildcardPath>*.csv</WildcardPath></WildcardPaths></AdfDataflowDelimitedSourceSettings></AdfDataflowInlineDelimitedSource>
            <AdfDataflowInlineAvroSource Name=""Avro"" LinkedServiceName=""Lake"" Container=""c"" CompressionCodec=""Snappy"" />
            <AdfDataflowInlineOrcSource Name=""Orc"" LinkedServiceName=""Lake"" Container=""c"" />
            <AdfDataflowInlineJsonSource Name=""Json"" LinkedServiceName=""Lake"" Container=""c""><AdfDataflowJsonSourceSettings DocumentForm=""ArrayOfDocuments"" /></AdfDataflowInlineJsonSource>
            <AdfDataflowInlineExcelSource Name=""Excel"" LinkedServiceName=""Lake"" Container=""c"" Sheet=""Sheet1"" />
            <AdfDataflowInlineXmlSource Name=""Xml"" LinkedServiceName=""Lake"" Container=""c""><AdfDataflowXmlSourceSettings ValidationMode=""Xsd""><PrefixPairs><PrefixPair Prefix=""p"" Url=""http://x"" /></PrefixPairs></AdfDataflowXmlSourceSettings></AdfDataflowInlineXmlSource>
            <AdfDataflowInlineAzureMySqlSource Name=""MySql"" LinkedServiceName=""Warehouse"" Table=""t"" />
            <AdfDataflowInlineAzurePostgreSqlSource Name=""Pg"" LinkedServiceName=""Warehouse"" Schema=""s"" Table=""t"" />
            <AdfDataflowInlineAzureSqlMiSource Name=""Mi"" LinkedServiceName=""Warehouse"" Schema=""s"" Table=""t"" />
            <AdfDataflowInlineAzureSqlSource Name=""AzSql"" LinkedServiceName=""Warehouse"" Schema=""s"" Table=""t"" />
            <AdfDataflowInlineSqlServerSource Name=""Sql"" LinkedServiceName=""Warehouse""><AdfDataflowQuerySourceSettings Query=""select {$day}"" QueryContainsAdfExpressions=""true"" /></AdfDataflowInlineSqlServerSource>
            <AdfDataflowInlineSnowflakeSource Name=""Snow"" LinkedServiceName=""Warehouse""><AdfDataflowSnowflakeSourceSettings Query=""select 1"" /></AdfDataflowInlineSnowflakeSource>
            <AdfDataflowInlineSynapseSource Name=""Syn"" LinkedServiceName=""Warehouse"" Schema=""s"" Table=""t"" />
            <AdfDataflowInlineDeltaSource Name=""Delta"" LinkedServiceName=""Lake"" Container=""c"" VersionAsOf=""3"" />
          </Sources>
          <Sinks>
            <AdfDataflowDefinedDatasetSink Name=""Checked"" DatasetName=""Orders"" InputStreamName=""Csv.Output"">
              <AdfDataflowErrorHandlingSinkSettings AllowUpsert=""true"" TableAction=""Truncate"" ErrorRowHandling=""AllErrors"" OutputRejectedData=""true"" ErrorHandlingLinkedServiceName=""Lake"">
                <KeyColumns><AdfDataflowKeyColumn Name=""Id"" /></KeyColumns><PreSqlScripts><PreSqlScript>delete from t where a = 'b'</PreSqlScript></PreSqlScripts>
              </AdfDataflowErrorHandlingSinkSettings>
            </AdfDataflowDefinedDatasetSink>
            <AdfDataflowDefinedDatasetSink Name=""Docs"" DatasetName=""Orders"" InputStreamName=""Cosmos.Output""><AdfDataflowCosmosDbSinkSettings PartitionKey=""/id"" Throughput=""1000"" /></AdfDataflowDefinedDatasetSink>
            <AdfDataflowInlineDelimitedSink Name=""CsvOut"" LinkedServiceName=""Lake"" InputStreamName=""Csv.Output"" Container=""c"" PartitionOption=""Single""><Columns><Column Name=""a"" DataType=""string"" /></Columns><SinkSettings QuoteAll=""true"" HeaderExpression=""['a']"" /></AdfDataflowInlineDelimitedSink>
            <AdfDataflowInlineSnowflakeSink Name=""SnowOut"" LinkedServiceName=""Warehouse"" InputStreamName=""Snow.Output"" Table=""t""><SinkSettings TableAction=""Recreate"" /></AdfDataflowInlineSnowflakeSink>
            <AdfDataflowInlineAzureSqlSink Name=""SqlOut"" LinkedServiceName=""Warehouse"" InputStreamName=""Sql.Output"" Table=""t""><SinkSettings><PostSqlScripts><PostSqlScript>exec p</PostSqlScript></PostSqlScripts></SinkSettings></AdfDataflowInlineAzureSqlSink>
            <AdfDataflowInlineAvroSink Name=""AvroOut"" LinkedServiceName=""Lake"" InputStreamName=""Avro.Output"" Container=""c"" />
            <AdfDataflowInlineOrcSink Name=""OrcOut"" LinkedServiceName=""Lake"" InputStreamName=""Orc.Output"" Container=""c"" />
            <AdfDataflowInlineJsonSink Name=""JsonOut"" LinkedServiceName=""Lake"" InputStreamName=""Json.Output"" Container=""c""><SinkSettings FilePattern=""concat('out', '.json')"" /></AdfDataflowInlineJsonSink>
            <AdfDataflowInlineAzureMySqlSink Name=""MySqlOut"" LinkedServiceName=""Warehouse"" InputStreamName=""MySql.Output"" Table=""t"" />
            <AdfDataflowInlineAzurePostgreSqlSink Name=""PgOut"" LinkedServiceName=""Warehouse"" InputStreamName=""Pg.Output"" Table=""t"" />
            <AdfDataflowInlineAzureSqlMiSink Name=""MiOut"" LinkedServiceName=""Warehouse"" InputStreamName=""Mi.Output"" Table=""t"" />
            <AdfDataflowInlineSqlServerSink Name=""SqlServerOut"" LinkedServiceName=""Warehouse"" InputStreamName=""Sql.Output"" Table=""t"" />
            <AdfDataflowInlineSynapseSink Name=""SynOut"" LinkedServiceName=""Warehouse"" InputStreamName=""Syn.Output"" Table=""t"" />
            <AdfDataflowInlineDeltaSink Name=""DeltaOut"" LinkedServiceName=""Lake"" InputStreamName=""Delta.Output"" Container=""c"" AutoCompact=""true""><DatabaseSinkSettings AllowDelete=""true"" /></AdfDataflowInlineDeltaSink>
          </Sinks>"));

            // CompressionType Gzip becomes 'gzip', and AfterCompletion Delete becomes
            // purgeFiles:true. Hash partitioning writes its count 4, then the named column in
            // braces and the computed column as its expression. The single quotes inside a pre-SQL
            // script are escaped with a backslash. The MySQL source and sink are written with
            // store 'sqlserver'. The Cosmos sink writes stageInsert, and writes its partition key
            // as a list.
            foreach (var fragment in new[]
            {
                "format: 'documentQuery'\n,\npartitionBy('hash',4,\n{Order Id},\nyear(Day))) ~> Cosmos",
                "procedureName: 'load',\nschemaName: 'etl',\ninputs:['day'-> '1'],",
                "compressionType:'gzip',\ncompressionLevel:'Fastest',\ncolumnDelimiter: ';',\nformat: 'delimited',\nwildcardPaths:['*.csv'],",
                "purgeFiles:true,\nfileList: false,\nmultiLineRow: true) ~> Csv",
                "compressionCodec:'snappy',\nformat: 'avro') ~> Avro",
                "format: 'orc') ~> Orc",
                "format: 'json',",
                "documentForm: 'arrayOfDocuments',",
                "sheetName: 'Sheet1',\nfirstRowAsHeader: false,\nformat: 'excel') ~> Excel",
                "validationMode: 'xsd',\nUseNamespaces: true,\nnamespacePrefixes: ['http://x' -> 'p']\n) ~> Xml",
                "source(tableName: 't',\nstore: 'sqlserver') ~> MySql",
                "schemaName: 's',\nstore: 'postgres') ~> Pg",
                "schemaName: 's',\nstore: 'sqlserver') ~> Mi",
                "schemaName: 's',\nstore: 'sqlserver') ~> AzSql",
                "query: (select {$day}),\nformat: 'query'\n) ~> Sql",
                "store: 'snowflake',\nquery: 'select 1',\nformat: 'query'\n) ~> Snow",
                "store: 'synapseanalytics') ~> Syn",
                "versionAsOf: '3',\nformat: 'delta') ~> Delta",
                "upsertable: true,\ntruncate: true,\nkeys:['Id'],\nformat: 'table',\npreSQLs: ['delete from t where a = \\'b\\''],\noutputRejectedData: true,",
                "errorHandlingOption: 'allErrors') ~> Checked",
                "format: 'document',\nstageInsert: true,\nthroughput: 1000,\npartitionKey: ['/id']\n) ~> Docs",
                "Csv sink(input(  a as string),",
                "quoteAll: true,\nheader:(['a']),\npartitionBy('hash',1)\n) ~> CsvOut",
                "store: 'snowflake',\ndeletable: false,\ninsertable: true,\nupdateable: false,\nupsertable: false,\nrecreate: true,",
                "postSQLs: ['exec p']) ~> SqlOut",
                "format: 'avro') ~> AvroOut",
                "format: 'orc') ~> OrcOut",
                "filePattern: (concat('out', '.json')),",
                "tableName: 't',\nstore: 'sqlserver') ~> MySqlOut",
                "store: 'postgres') ~> PgOut",
                "store: 'sqlserver') ~> MiOut",
                "store: 'sqlserver') ~> SqlServerOut",
                "store: 'synapseanalytics') ~> SynOut",
                "format: 'delta',\nautoCompact: true,\noptimizedWrite: false,\nmergeSchema: false,\ndeletable: true,",
            })
            {
                // Only containment is checked, so the fragments' order relative to one another is
                // not.
                Assert.Contains(fragment, script);
            }

            // Reads Flow.json itself because ScriptLines returns only the script.
            var sinks = JObject.Parse(File.ReadAllText(Path.Combine(_directory, "out", "Sales", "dataflow", "Flow.json")))["properties"]["typeProperties"]["sinks"];
            // The first sink, Checked, names Lake as the place rejected rows are written.
            Assert.Equal("Lake", sinks[0]["rejectedDataLinkedService"]["referenceName"]);
            // 14 is the number of sinks in the fragment, from Checked to DeltaOut.
            Assert.Equal(14, sinks.Count());
        }

        /// <summary>A delimited sink without a header expression writes no header; a query with expressions keeps its quotes.</summary>
        [Fact]
        public void UnsetHeaderIsLeftOutAndExpressionQueryKeepsItsQuotes()
        {
            var script = string.Join("\n", ScriptLines(@"
          <Sources><AdfDataflowInlineSqlServerSource Name=""Sql"" LinkedServiceName=""Warehouse""><AdfDataflowQuerySourceSettings Query=""concat('select * from ', $table)"" QueryContainsAdfExpressions=""true"" /></AdfDataflowInlineSqlServerSource></Sources>
          <Sinks><AdfDataflowInlineDelimitedSink Name=""CsvOut"" LinkedServiceName=""Lake"" InputStreamName=""Sql.Output"" Container=""c""><SinkSettings QuoteAll=""true"" /></AdfDataflowInlineDelimitedSink></Sinks>"));

            // A query with expressions is wrapped in parentheses and keeps its inner single quotes
            // unescaped.
            Assert.Contains("query: (concat('select * from ', $table)),", script);
            // Without a HeaderExpression no header property is written, so quoteAll is the last
            // option before the output postfix.
            Assert.EndsWith("quoteAll: true) ~> CsvOut", script);
        }

        /// <summary>An error-handling sink writes each of its flags once.</summary>
        [Fact]
        public void ErrorHandlingSinkWritesEachFlagOnce()
        {
            var lines = ScriptLines(@"
          <Sources><AdfDataflowDefinedDatasetSource Name=""OrdersIn"" DatasetName=""Orders"" /></Sources>
          <Sinks><AdfDataflowDefinedDatasetSink Name=""Checked"" DatasetName=""Customers"" InputStreamName=""OrdersIn.Output"">
            <AdfDataflowErrorHandlingSinkSettings ErrorRowHandling=""AllErrors"" OutputRejectedData=""true"" ErrorHandlingLinkedServiceName=""Lake"" />
          </AdfDataflowDefinedDatasetSink></Sinks>");

            // Each flag appears exactly once, in this order; reportSuccessOnError is written as
            // false although the Biml does not set it.
            Assert.Equal(new[] { "outputRejectedData: true,", "reportSuccessOnError: false," }, lines.Where(l => l.StartsWith("outputRejectedData") || l.StartsWith("reportSuccessOnError")));
        }

        private static string Text(StringBuilder builder)
        {
            // Turns CRLF into LF so the expected strings, written with \n, compare equal whichever
            // line ending the builder produced.
            return builder.ToString().Replace("\r\n", "\n");
        }

        /// <summary>AddScriptProperty: defaults left out, required values always written, text quoted, typed values lowercased, expressions in parentheses, one comma between properties.</summary>
        [Fact]
        public void ScriptPropertiesFollowTheirRules()
        {
            // The first property follows "(" directly, and each later one is preceded by a comma
            // and a newline, as the expected text shows.
            var builder = new StringBuilder("source(");
            // The value equals the default given, so nothing is written.
            builder.AddScriptProperty("allowSchemaDrift", "true", "true", "true");
            // Written bare as limit: 100, unlike raw below, which is quoted; this call also passes
            // "-1" as a fourth argument.
            builder.AddScriptProperty("limit", "100", null, "-1");
            // The extra true argument makes the property appear even though its value matches the
            // default; "False" is lowercased.
            builder.AddScriptProperty("validateSchema", "False", "false", "false", true, false);
            builder.AddScriptProperty("container", "raw", null);
            // hasEscapedValue turns {{$folder}} into $folder and wraps it in parentheses.
            builder.AddScriptProperty("folderPath", "{{$folder}}", null, null, hasEscapedValue: true);
            // isExpression wraps the text in parentheses and adds no quotes.
            builder.AddScriptProperty("filePattern", "concat('out', '.csv')", null, isExpression: true);
            // With no default given, True is written, lowercased.
            builder.AddScriptProperty("lateral", "True");
            // A null value with required: true falls back to stopOnFirstError, quoted because of
            // quoteText.
            builder.AddScriptProperty("errorHandlingOption", null, "stopOnFirstError", required: true, quoteText: true);
            // Closes the options with ") ~> Src".
            builder.AddOutputPostfix("Src");

            Assert.Equal("source(limit: 100,\nvalidateSchema: false,\ncontainer: 'raw',\nfolderPath: ($folder),\nfilePattern: (concat('out', '.csv')),\nlateral: true,\nerrorHandlingOption: 'stopOnFirstError') ~> Src", Text(builder));

            // When the builder already ends a line, the property is appended with no leading
            // separator and leaves its own comma and newline behind.
            builder = new StringBuilder("Sorted rank(desc(Amount, true), " + Environment.NewLine);
            builder.AddScriptProperty("dense", "true", "false", "false");
            Assert.Equal("Sorted rank(desc(Amount, true), \ndense: true,\n", Text(builder));
        }

        /// <summary>Stream-qualified condition columns, wrapped names, sort keys, column mappings and partitioning.</summary>
        [Fact]
        public void ColumnsConditionsAndPartitionsFollowTheScriptForms()
        {
            var builder = new StringBuilder();
            // One condition uses NullInclusiveEqual and a right column whose
            // OverrideEmitInputStream is "true"; the other has a computed left column and no
            // operator.
            builder.AddTransformationConditions(new VulcanCollection<AstAdfDataflowConditionBaseNode>
            {
                new AstAdfDataflowConditionNode(null) { LeftColumn = new AstAdfDataflowNamedColumnNode(null) { Name = "Id" }, Operator = "NullInclusiveEqual", RightColumn = new AstAdfDataflowNamedColumnNode(null) { Name = "Key", OverrideEmitInputStream = "true" } },
                new AstAdfDataflowConditionNode(null) { LeftColumn = new AstAdfDataflowComputedColumnNode(null) { Expression = "year(Day)" }, RightColumn = new AstAdfDataflowNamedColumnNode(null) { Name = "Order Year" } },
            }, "Left In", "Right");
            // Left In contains a space, so it is braced: {Left In}@Id. NullInclusiveEqual is
            // written ===, and a missing operator is written ==. The right column with
            // OverrideEmitInputStream is written without a stream, as Key; the other becomes
            // Right@{Order Year}. A computed column is written as its expression. Conditions are
            // joined by a newline and " && ", and the text ends with a comma, a newline and a
            // space.
            Assert.Equal("{Left In}@Id === Key\n && year(Day) == Right@{Order Year},\n ", Text(builder));

            builder = new StringBuilder();
            builder.AddSortColumns(new VulcanCollection<AstAdfDataflowGenericSortColumnNode>
            {
                new AstAdfDataflowGenericSortColumnNode(null) { ColumnName = "Day", Direction = "Descending", IsNullsFirst = "true" },
                new AstAdfDataflowGenericSortColumnNode(null) { ColumnName = null, Expression = "length(Name)" },
            }, "Look");
            // Descending with IsNullsFirst true gives desc (Look@Day, true). A key without a
            // column name uses its expression, ascending, with false for nulls first. Each key
            // ends with a comma and a newline.
            Assert.Equal("desc (Look@Day, true),\nasc (length(Name), false),\n", Text(builder));

            builder = new StringBuilder("In sink(input(a as string),");
            // With true passed, mapColumn( is appended right after the existing text.
            builder.AddRuleBaseMapping(new VulcanCollection<AstAdfDataflowComponentColumnBaseNode>
            {
                new AstAdfDataflowFixedMappingColumnNode(null) { SourceColumn = "Id", TargetColumn = "Id" },
                new AstAdfDataflowFixedMappingColumnNode(null) { SourceColumn = "Cust Name", TargetColumn = "Name" },
                new AstAdfDataflowRuleMappingColumnNode(null) { SourceColumnNameRegEx = new AstAdfDataflowExpressionNode(null) { Value = "^c_" }, TargetColumnNameExpression = new AstAdfDataflowExpressionNode(null) { Value = "upper($$)" } },
            }, true);
            // A column mapped to its own name is written once, as Id, and a renamed one as Name =
            // {Cust Name}. A rule mapping becomes each(patternMatch(...)) with the regex in
            // backticks, and the whole mapping is closed with two parentheses.
            Assert.Equal("In sink(input(a as string),mapColumn(\nId,\nName = {Cust Name},\neach(patternMatch(`^c_`), upper($$) =  $$))", Text(builder));

            var key = new AstAdfKeyPartitionSettingsNode(null);
            key.Columns.Add(new AstAdfDataflowNamedColumnNode(null) { Name = "Sales Region" });
            builder = new StringBuilder("x(a: 1");
            // Unset with null settings adds nothing to the builder.
            builder.AddPartitionSettings(null, "Unset");
            builder.AddPartitionSettings(key, "Key");
            // Key partitioning writes count 0 and its braced column. The partition text is
            // preceded by a comma and a newline because the builder did not end in a comma.
            Assert.Equal("x(a: 1,\npartitionBy('key',0,\n{Sales Region})", Text(builder));
        }
    }
}
