/*
 * These tests compile a Biml model through the default phase workflow and check the JSON files it
 * writes: one file per pipeline or trigger, an ARM template, or the Fabric folder layout. Each
 * test starts from the shared Factory text and edits it with string Replace calls before passing
 * it to Run. Run writes the text to the test's temporary directory and executes the workflow, and
 * the validation errors collect in the shared context. xUnit builds a new class instance for each
 * test, so each test gets its own directory and its own error list, and Dispose removes the
 * directory afterwards.
 */
using System;
using System.IO;
using System.Linq;
using Ixvatro.Biml;
using Ixvatro.Biml.AdfEmitter;
using Ixvatro.Flow.FlowFramework.Engine.IR;
using Ixvatro.Flow.FlowFramework.Engine.Kernel;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml.Platform;
using Ixvatro.Languages.Biml.Validation.PhaseWorkflows;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Ixvatro.Tests.Adf
{
    /// <summary>Pipelines, activities and triggers run as BimlRunner.RunBiml runs them behind the licence check: the default workflow on a Biml file.</summary>
    public class PipelineTests : IDisposable
    {
        /// <summary>
        /// The base model is one data factory, Sales, with two linked services and two datasets.
        /// Its LoadOrders pipeline holds a lookup, a copy, a foreach and an if-condition activity,
        /// beside an empty Child pipeline, and one schedule trigger runs LoadOrders. Tests splice
        /// extra markup in by matching exact substrings such as "&lt;AdfForeachActivity",
        /// "&lt;/LinkedServices&gt;" and "&lt;Pipeline Name=\"Child\" /&gt;". If this text changes
        /// so a substring no longer matches, the Replace calls quietly change nothing.
        /// </summary>
        private const string Factory = @"<Biml xmlns=""http://schemas.ixvatro.com/biml.xsd"">
  <DataFactories>
    <DataFactory Name=""Sales"">
      <LinkedServices>
        <AdfAzureSqlDatabaseLinkedService Name=""Warehouse"" ConnectionString=""Server=db.example;Database=dw"" />
        <AdfAzureBlobStorageLinkedService Name=""Lake"" ConnectionString=""DefaultEndpointsProtocol=https;AccountName=lake"" />
      </LinkedServices>
      <Datasets>
        <AdfAzureSqlDatabaseDataset Name=""Orders"" LinkedServiceName=""Warehouse"" Schema=""dbo"" Table=""Orders"" />
        <AdfAzureBlobDataset Name=""OrdersCsv"" LinkedServiceName=""Lake"" Container=""raw"" File=""orders.csv"">
          <DelimitedTextFormat ColumnDelimiter="","" FirstRowAsHeader=""true"" />
        </AdfAzureBlobDataset>
      </Datasets>
      <Pipelines>
        <Pipeline Name=""LoadOrders"" AdfFolder=""sales/daily"">
          <Parameters><Parameter Name=""day"" DataType=""String"" Value=""today"" /></Parameters>
          <Variables><Variable Name=""files"" DataType=""Array"" Value=""[&quot;a&quot;, &quot;b&quot;]"" /></Variables>
          <Settings Concurrency=""2"" ElapsedTimeMetric=""0.01:00:00"" />
          <AdfAnnotations><AdfAnnotation>nightly</AdfAnnotation></AdfAnnotations>
          <Activities>
            <AdfLookupActivity Name=""GetWatermark"">
              <AdfAzureSqlDatabaseSource DatasetName=""Orders"" Query=""select max(id) from dbo.Orders"" />
            </AdfLookupActivity>
            <AdfCopyActivity Name=""CopyOrders"" EnableStaging=""true"" Retry=""2"">
              <Dependencies><Dependency DependsOnActivityName=""GetWatermark"" /></Dependencies>
              <AdfAzureSqlDatabaseSource DatasetName=""Orders"" Query=""select * from dbo.Orders"" />
              <AdfAzureBlobSink DatasetName=""OrdersCsv""><AdfDelimitedTextFormatSink FileExtension="".csv"" /></AdfAzureBlobSink>
              <StagingSettings LinkedServiceName=""Lake"" Path=""staging"" />
              <TabularTranslator><AdfCopyActivityMapping><SourceMapping Column=""id"" /><SinkMapping Column=""OrderId"" /></AdfCopyActivityMapping></TabularTranslator>
            </AdfCopyActivity>
            <AdfForeachActivity Name=""EachFile"" ItemsExpression=""@variables('files')"" BatchCount=""4"">
              <Activities><AdfExecutePipelineActivity Name=""RunChild"" PipelineName=""Child"" /></Activities>
            </AdfForeachActivity>
            <AdfIfConditionActivity Name=""IfBig"" Expression=""@greater(1, 0)"">
              <IfTrueActivities><AdfWaitActivity Name=""Pause"" WaitTimeInSeconds=""5"" /></IfTrueActivities>
            </AdfIfConditionActivity>
          </Activities>
        </Pipeline>
        <Pipeline Name=""Child"" />
      </Pipelines>
      <Triggers>
        <AdfScheduleTrigger Name=""Nightly"" Frequency=""Day"" Interval=""1"" Start=""2024-01-01T02:00:00Z"">
          <Pipelines><Pipeline PipelineName=""LoadOrders""><Parameters><Parameter Name=""day"" Value=""@trigger().scheduledTime"" /></Parameters></Pipeline></Pipelines>
        </AdfScheduleTrigger>
      </Triggers>
    </DataFactory>
  </DataFactories>
</Biml>";

        /// <summary>
        /// The directory is created when the instance is constructed. It holds the written source
        /// file and the out folder for every Run call in the same test.
        /// </summary>
        private readonly string _directory = Directory.CreateTempSubdirectory("adfpipeline").FullName;
        /// <summary>
        /// Both Run calls in one test use this context, so errors from the first compile stay in
        /// ValidationReporter.Errors when the second runs.
        /// </summary>
        private readonly RunnableContext _context = new RunnableContext(new ValidationReporter());

        public void Dispose()
        {
            // The delete is recursive, so it also removes everything the emitter wrote under out.
            Directory.Delete(_directory, true);
        }

        /// <summary>
        /// Each call overwrites factory.biml, loads it as a model file into a new XmlIR, and stores
        /// the target version, build mode and output folder in CompilerSettings. It then runs the
        /// default workflow from the workflow resource that ships in the Biml assembly. The
        /// returned path is only computed; the Sales segment matches the DataFactory name in
        /// Factory, and a run that fails validation may leave that folder absent.
        /// </summary>
        private string Run(string biml, AdfVersion version, AdfBuildMode buildMode)
        {
            var source = Path.Combine(_directory, "factory.biml");
            File.WriteAllText(source, biml);
            var irXml = new XmlIR(_context, null);
            irXml.AddXml(source, XmlIRDocumentType.ModelFile, false);
            irXml.CompilerSettings["AdfVersion"] = version;
            irXml.CompilerSettings["AdfBuildMode"] = buildMode;
            // Fabric output reads its folder from a different setting key than native output. Both
            // point at the same out folder, so a test that runs both writes into one tree.
            irXml.CompilerSettings[version == AdfVersion.AdfFabric ? "FabricTargetPath" : "AdfTargetPath"] = Path.Combine(_directory, "out");
            var loader = new PhaseWorkflowLoader(typeof(BimlResourcesRoot).Assembly, "Ixvatro.Biml.BimlPhaseWorkflows.xml", null, _context);
            loader.PhaseWorkflowsByName[loader.DefaultWorkflowName].ExecutePhaseWorkflowGraph(irXml);
            return Path.Combine(_directory, "out", "Sales");
        }

        private static JObject Read(string path)
        {
            return JObject.Parse(File.ReadAllText(path));
        }

        [Fact]
        public void PipelineAndTriggerBecomeJsonFilesAnArmTemplateAndFabricPipelines()
        {
            // Combining the two flags makes one compile write the per-resource JSON files and the
            // ARM template together.
            var output = Run(Factory, AdfVersion.AdfNative, AdfBuildMode.MultipleJsonFiles | AdfBuildMode.ArmTemplate);

            Assert.Empty(_context.ValidationReporter.Errors);
            var pipeline = Read(Path.Combine(output, "pipeline", "LoadOrders.json"))["properties"];
            // ToDictionary throws if two activities share a name. The next assertion compares Keys
            // with an ordered array, so it relies on the dictionary giving back names in the order
            // they were added, which holds because nothing is removed.
            var activities = pipeline["activities"].ToDictionary(a => (string)a["name"]);
            Assert.Equal(new[] { "GetWatermark", "CopyOrders", "EachFile", "IfBig" }, activities.Keys);
            // The lookup's source element turns into a dataset reference named by its DatasetName
            // attribute.
            Assert.Equal("Orders", activities["GetWatermark"]["typeProperties"]["dataset"]["referenceName"]);
            var copy = activities["CopyOrders"];
            // A Dependency written without a Condition comes out with the single condition
            // Succeeded.
            Assert.Equal(new JArray(new JObject { ["activity"] = "GetWatermark", ["dependencyConditions"] = new JArray("Succeeded") }), copy["dependsOn"]);
            Assert.Equal("Orders", copy["inputs"][0]["referenceName"]);
            Assert.Equal("OrdersCsv", copy["outputs"][0]["referenceName"]);
            // The SQL source's Query attribute is emitted as sqlReaderQuery under a source typed
            // AzureSqlSource.
            Assert.Equal("AzureSqlSource", copy["typeProperties"]["source"]["type"]);
            Assert.Equal("select * from dbo.Orders", copy["typeProperties"]["source"]["sqlReaderQuery"]);
            Assert.Equal("DelimitedTextSink", copy["typeProperties"]["sink"]["type"]);
            Assert.Equal(".csv", copy["typeProperties"]["sink"]["formatSettings"]["fileExtension"]);
            Assert.Equal("Lake", copy["typeProperties"]["stagingSettings"]["linkedServiceName"]["referenceName"]);
            Assert.Equal("OrderId", copy["typeProperties"]["translator"]["mappings"][0]["sink"]["name"]);
            var each = activities["EachFile"]["typeProperties"];
            Assert.Equal("@variables('files')", each["items"]["value"]);
            // BatchCount is written as an attribute string but must come out as a JSON integer,
            // not a string.
            Assert.Equal(JTokenType.Integer, each["batchCount"].Type);
            Assert.Equal("Child", each["activities"].Single()["typeProperties"]["pipeline"]["referenceName"]);
            // EachFile has no written dependency, and the pipeline uses the default parallel mode,
            // so the dependsOn key is left out entirely rather than written as an empty array.
            Assert.Null(activities["EachFile"]["dependsOn"]);
            Assert.Equal("Wait", activities["IfBig"]["typeProperties"]["ifTrueActivities"].Single()["type"]);
            Assert.Equal("today", pipeline["parameters"]["day"]["defaultValue"]);
            // The variable's Value text is parsed as a JSON array, so the default is a real array
            // of two strings.
            Assert.Equal(new JArray("a", "b"), pipeline["variables"]["files"]["defaultValue"]);
            Assert.Equal("sales/daily", pipeline["folder"]["name"]);
            Assert.Equal(2, (int)pipeline["concurrency"]);
            // The elapsed time metric is passed through as the same duration text, not converted.
            Assert.Equal("0.01:00:00", pipeline["policy"]["elapsedTimeMetric"]["duration"]);
            Assert.Equal(new JArray("nightly"), pipeline["annotations"]);
            Assert.Equal(2, (int)copy["policy"]["retry"]);

            var trigger = Read(Path.Combine(output, "trigger", "Nightly.json"))["properties"];
            Assert.Equal("ScheduleTrigger", trigger["type"]);
            Assert.Equal("Day", trigger["typeProperties"]["recurrence"]["frequency"]);
            Assert.Equal("LoadOrders", trigger["pipelines"][0]["pipelineReference"]["referenceName"]);
            // The trigger's parameter binding keeps the expression text exactly as written.
            Assert.Equal("@trigger().scheduledTime", trigger["pipelines"][0]["parameters"]["day"]["value"]);

            // the ARM template holds the same JSON, and each resource depends on what it references
            var resources = Read(Path.Combine(output, "ArmTemplate", "arm_template.json"))["resources"].ToDictionary(r => (string)r["name"]);
            // ARM resources are keyed by a name expression that joins the factoryName parameter
            // with the resource name, so lookups must use that exact text.
            var armPipeline = resources["[concat(parameters('factoryName'), '/LoadOrders')]"];
            // The template's activities must deep-equal the standalone pipeline file, not just
            // share names.
            Assert.True(JToken.DeepEquals(pipeline["activities"], armPipeline["properties"]["activities"]));
            // Only dependsOn entries that begin with "[concat(" are kept. Each is cut at its first
            // slash and its closing quote, parenthesis and bracket are trimmed. For example,
            // "[concat(variables('factoryId'), '/datasets/Orders')]" becomes "datasets/Orders".
            // The sorted result must be exactly these four, so no other concat reference may
            // appear.
            Assert.Equal(new[] { "datasets/Orders", "datasets/OrdersCsv", "linkedServices/Lake", "pipelines/Child" },
                armPipeline["dependsOn"].Select(d => (string)d).Where(d => d.StartsWith("[concat(")).Select(d => d.Split('/', 2)[1].TrimEnd(')', ']', '\'')).OrderBy(d => d, StringComparer.Ordinal));
            var armTrigger = resources["[concat(parameters('factoryName'), '/Nightly')]"];
            // The trigger's first ARM dependency is the pipeline it starts.
            Assert.Equal("[concat(variables('factoryId'), '/pipelines/LoadOrders')]", armTrigger["dependsOn"][0]);
            Assert.True(JToken.DeepEquals(trigger["pipelines"], armTrigger["properties"]["pipelines"]));

            // Fabric: pipelines only, in the folder layout, with the same activities
            var fabric = Run(Factory, AdfVersion.AdfFabric, AdfBuildMode.MultipleJsonFiles);
            // The pipeline's AdfFolder value, split at its slash, becomes nested folders under
            // DataPipelines. Each pipeline gets its own folder holding pipeline-content.json.
            var content = Read(Path.Combine(fabric, "DataPipelines", "sales", "daily", "LoadOrders.DataPipeline", "pipeline-content.json"))["properties"];
            Assert.Equal(activities.Keys, content["activities"].Select(a => (string)a["name"]));
            // Index 1 is CopyOrders, because Fabric output keeps the native activity order
            // asserted above.
            Assert.Equal("GetWatermark", content["activities"][1]["dependsOn"][0]["activity"]);
            Assert.Equal("Child", content["activities"][2]["typeProperties"]["activities"][0]["typeProperties"]["pipeline"]["referenceName"]);
            // Child sets no folder, so its folder sits directly under DataPipelines and holds a
            // .platform file.
            Assert.True(File.Exists(Path.Combine(fabric, "DataPipelines", "Child.DataPipeline", ".platform")));
        }

        [Fact]
        public void AnActivityNamingAMissingDatasetIsReported()
        {
            // Only the copy sink's dataset name changes, so exactly one reference cannot be
            // resolved.
            var output = Run(Factory.Replace("<AdfAzureBlobSink DatasetName=\"OrdersCsv\"", "<AdfAzureBlobSink DatasetName=\"Nowhere\""), AdfVersion.AdfNative, AdfBuildMode.MultipleJsonFiles);

            // Assert.Single fails if the bad name produced more than one error or none.
            var error = Assert.Single(_context.ValidationReporter.Errors);
            Assert.Equal(ValidationCode.UnresolvedReference, error.ValidationCode);
            Assert.Contains("'Nowhere'", error.Message);
            // When validation reports an error, no factory output folder is written at all.
            Assert.False(Directory.Exists(output));
        }

        /// <summary>Every activity type reaches its translator: one pipeline holding each, native and Fabric.</summary>
        [Fact]
        public void EveryActivityTypeIsDispatchedToItsTranslator()
        {
            // These 29 activities are inserted just before EachFile, so they follow GetWatermark
            // and CopyOrders in the emitted order.
            var activities = @"
            <AdfAppendVariableActivity Name=""Append"" VariableName=""files"" Value=""c"" />
            <AdfSetVariableActivity Name=""Set"" VariableName=""files"" Value=""@createArray('d')"" />
            <AdfAzureDataExplorerCommandActivity Name=""Kusto"" Command="".show tables"" />
            <AdfAzureFunctionActivity Name=""Func"" LinkedServiceName=""Functions"" Function=""run"" Method=""POST"" />
            <AdfCustomActivity Name=""Custom"" LinkedServiceName=""Batch"" Command=""run.exe"" ResourceLinkedServiceName=""Lake"" FolderPath=""bin"" />
            <AdfDatabricksJobActivity Name=""Job"" LinkedServiceName=""Spark"" JobId=""42""><JobParameters><Parameter Name=""p"" Value=""1"" /></JobParameters></AdfDatabricksJobActivity>
            <AdfDatabricksNotebookActivity Name=""Notebook"" LinkedServiceName=""Spark"" NotebookPath=""/nb""><Libraries><AdfDatabricksPypiLibrary Package=""numpy"" /></Libraries></AdfDatabricksNotebookActivity>
            <AdfDatabricksJarActivity Name=""Jar"" LinkedServiceName=""Spark"" MainClassName=""Main"" />
            <AdfDatabricksPythonActivity Name=""Python"" LinkedServiceName=""Spark"" PythonFile=""dbfs:/a.py"" />
            <AdfDataLakeUSqlActivity Name=""USql"" LinkedServiceName=""Analytics"" ScriptLinkedServiceName=""Lake"" ScriptPath=""s.usql"" />
            <AdfDeleteActivity Name=""Delete""><AdfAzureBlobSource DatasetName=""OrdersCsv""><AdfDelimitedTextFormatSource /></AdfAzureBlobSource></AdfDeleteActivity>
            <AdfExecuteDataflowActivity Name=""RunFlow"" DataflowName=""Flow"" />
            <AdfExecuteSsisPackageActivity Name=""Ssis""><PackageLocation Path=""p.dtsx"" Type=""File"" /><ConnectVia><ExternalIntegrationRuntime IntegrationRuntime=""SsisIr"" /></ConnectVia></AdfExecuteSsisPackageActivity>
            <AdfFilterActivity Name=""Filter"" Items=""@variables('files')"" Condition=""@equals(item(), 'a')"" />
            <AdfGetMetadataActivity Name=""Meta""><AdfAzureBlobSource DatasetName=""OrdersCsv""><AdfDelimitedTextFormatSource /></AdfAzureBlobSource><FieldList><FieldList Name=""Exists"" /></FieldList></AdfGetMetadataActivity>
            <AdfHdInsightHiveActivity Name=""Hive"" LinkedServiceName=""Hadoop"" ScriptPath=""h.hql"" />
            <AdfHdInsightPigActivity Name=""Pig"" LinkedServiceName=""Hadoop"" ScriptPath=""p.pig"" />
            <AdfHdInsightMapReduceActivity Name=""MapReduce"" LinkedServiceName=""Hadoop"" JarLinkedServiceName=""Lake"" Class=""Main"" JarFilePath=""a.jar"" />
            <AdfHdInsightSparkActivity Name=""Spark"" LinkedServiceName=""Hadoop"" SparkJobLinkedServiceName=""Lake"" RootPath=""r"" EntryFilePath=""e.py"" />
            <AdfHdInsightStreamingActivity Name=""Streaming"" LinkedServiceName=""Hadoop"" FileLinkedServiceName=""Lake"" Mapper=""m"" Reducer=""r"" Input=""i"" Output=""o"" />
            <AdfMachineLearningBatchExecutionActivity Name=""Batch"" LinkedServiceName=""Ml"" />
            <AdfMachineLearningUpdateResourceActivity Name=""Update"" LinkedServiceName=""Ml"" TrainedModelLinkedServiceName=""Lake"" TrainedModel=""m"" TrainedModelFilePath=""m.ilearner"" />
            <AdfMachineLearningExecutePipelineActivity Name=""MlRun"" LinkedServiceName=""Ml"" MlPipelineId=""id"" />
            <AdfScriptActivity Name=""Script"" LinkedServiceName=""Warehouse""><Scripts><Script Query=""select 1"" /></Scripts></AdfScriptActivity>
            <AdfSqlServerStoredProcedureActivity Name=""Proc"" LinkedServiceName=""Warehouse"" StoredProcedure=""dbo.Load"" />
            <AdfUntilActivity Name=""Until"" Expression=""@true"" Timeout=""0.01:00:00""><Activities><AdfWaitActivity Name=""Tick"" WaitTimeInSeconds=""1"" /></Activities></AdfUntilActivity>
            <AdfValidationActivity Name=""Validate"" Timeout=""0.00:10:00"" />
            <AdfWebActivity Name=""Web"" Url=""https://api.example/"" Method=""GET"" />
            <AdfWebhookActivity Name=""Hook"" Url=""https://hook.example/"" Method=""POST"" />";
            // These linked services give the inserted activities their references, so the compile
            // reports no unresolved names. They are placed before the closing LinkedServices tag.
            var services = @"
        <AdfAzureFunctionLinkedService Name=""Functions"" FunctionAppUrl=""https://fn.example"" />
        <AdfAzureBatchLinkedService Name=""Batch"" AccountName=""b"" BatchUri=""https://batch.example"" PoolName=""p"" LinkedServiceName=""Lake"" />
        <AdfAzureDatabricksLinkedService Name=""Spark"" Domain=""https://db.example"" />
        <AdfAzureDataLakeAnalyticsLinkedService Name=""Analytics"" AccountName=""a"" />
        <AdfHdInsightLinkedService Name=""Hadoop"" ClusterUri=""https://hd.example"" LinkedServiceName=""Lake"" />
        <AdfAzureMLServiceLinkedService Name=""Ml"" SubscriptionId=""s"" ResourceGroup=""g"" MlWorkspace=""w"" />";
            // The mapping data flow Flow is the target of the RunFlow activity. Its source and
            // sink both reuse the Orders dataset.
            var flow = @"
      <Dataflows><MappingDataflow Name=""Flow""><Sources><AdfDataflowDefinedDatasetSource Name=""In"" DatasetName=""Orders"" /></Sources>
        <Sinks><AdfDataflowDefinedDatasetSink Name=""Out"" DatasetName=""Orders"" InputStreamName=""In.Output"" /></Sinks></MappingDataflow></Dataflows>";
            // Three Replace calls build the model: activities before the foreach, services at the
            // end of the linked services, and the data flow ahead of the pipelines list.
            var biml = Factory.Replace("<AdfForeachActivity", activities + "\n            <AdfForeachActivity").Replace("</LinkedServices>", services + "\n      </LinkedServices>").Replace("<Pipelines>", flow + "\n      <Pipelines>");
            var output = Run(biml, AdfVersion.AdfNative, AdfBuildMode.MultipleJsonFiles);

            Assert.Empty(_context.ValidationReporter.Errors);
            var types = Read(Path.Combine(output, "pipeline", "LoadOrders.json"))["properties"]["activities"].ToDictionary(a => (string)a["name"], a => (string)a["type"]);
            // Skip(2) passes over GetWatermark and CopyOrders, and Take(29) takes exactly the
            // inserted activities. Their emitted type names, in order, must match this list, which
            // shows each element went to the translator for its own type.
            Assert.Equal("AppendVariable SetVariable AzureDataExplorerCommand AzureFunctionActivity Custom DatabricksJob DatabricksNotebook DatabricksSparkJar DatabricksSparkPython DataLakeAnalyticsU-SQL Delete ExecuteDataFlow ExecuteSSISPackage Filter GetMetadata HDInsightHive HDInsightPig HDInsightMapReduce HDInsightSpark HDInsightStreaming AzureMLBatchExecution AzureMLUpdateResource AzureMLExecutePipeline Script SqlServerStoredProcedure Until Validation WebActivity WebHook",
                string.Join(" ", types.Values.Skip(2).Take(29)));

            // Fabric: the same activities, and the notebook activity only Fabric knows
            var fabric = Run(biml.Replace("<AdfWaitActivity Name=\"Pause\"", "<AdfTridentNotebookActivity Name=\"Trident\" NotebookId=\"n\" WorkspaceId=\"w\" /><AdfWaitActivity Name=\"Pause\""), AdfVersion.AdfFabric, AdfBuildMode.MultipleJsonFiles);
            var content = Read(Path.Combine(fabric, "DataPipelines", "sales", "daily", "LoadOrders.DataPipeline", "pipeline-content.json"));
            // The top-level types in Fabric must equal the native list, including the two leading
            // and the two trailing activities.
            Assert.Equal(types.Values, content["properties"]["activities"].Select(a => (string)a["type"]));
            // A JSONPath filter finds IfBig by name, and the first true-branch activity must be
            // the added notebook.
            Assert.Equal("TridentNotebook", (string)content.SelectToken("properties.activities[?(@.name == 'IfBig')].typeProperties.ifTrueActivities[0].type"));
        }

        /// <summary>
        /// A linear dependency mode chains the activities in order (Parallel, the default, links none); a written
        /// dependency stays as written; a group's activities are flattened under the group's name, linked by its own mode.
        /// </summary>
        [Fact]
        public void DependencyModesChainActivitiesInOrder()
        {
            // The pipeline chains its activities LinearOnSucceeded. C also has a written Failed
            // link, F chains its own children on failure, and G chains its children on completion.
            var pipeline = @"<Pipeline Name=""Chain"" DependencyMode=""LinearOnSucceeded"">
          <Activities>
            <AdfWaitActivity Name=""A"" WaitTimeInSeconds=""1"" />
            <AdfWaitActivity Name=""B"" WaitTimeInSeconds=""1""><Dependencies><Dependency DependsOnActivityName=""A"" /></Dependencies></AdfWaitActivity>
            <AdfWaitActivity Name=""C"" WaitTimeInSeconds=""1""><Dependencies><Dependency DependsOnActivityName=""A"" Condition=""Failed"" /></Dependencies></AdfWaitActivity>
            <AdfForeachActivity Name=""F"" ItemsExpression=""@variables('files')"" DependencyMode=""LinearOnFailed"">
              <Activities><AdfWaitActivity Name=""X"" WaitTimeInSeconds=""1"" /><AdfWaitActivity Name=""Y"" WaitTimeInSeconds=""1"" /></Activities>
            </AdfForeachActivity>
            <AdfGroupContainerActivity Name=""G"" DependencyMode=""LinearOnCompleted"">
              <Activities><AdfWaitActivity Name=""P"" WaitTimeInSeconds=""1"" /><AdfWaitActivity Name=""Q"" WaitTimeInSeconds=""1"" /></Activities>
            </AdfGroupContainerActivity>
          </Activities>
        </Pipeline>";
            // Chain is added after Child, so LoadOrders stays unchanged and can be checked under
            // the default mode below.
            var output = Run(Factory.Replace("<Pipeline Name=\"Child\" />", "<Pipeline Name=\"Child\" />" + pipeline), AdfVersion.AdfNative, AdfBuildMode.MultipleJsonFiles);

            Assert.Empty(_context.ValidationReporter.Errors);
            var activities = Read(Path.Combine(output, "pipeline", "Chain.json"))["properties"]["activities"].ToDictionary(a => (string)a["name"]);
            // Each activity is turned into space-separated "activity:firstCondition" pairs. A
            // missing dependsOn gives an empty string, so "A:Failed B:Succeeded" means two links.
            Func<JToken, string> links = a => string.Join(" ", (a["dependsOn"] ?? new JArray()).Select(d => d["activity"] + ":" + d["dependencyConditions"][0]));
            // The group G itself is not emitted. Its children appear in its place as G_P and G_Q.
            Assert.Equal(new[] { "A", "B", "C", "F", "G_P", "G_Q" }, activities.Keys);
            Assert.Equal("", links(activities["A"]));
            Assert.Equal("A:Succeeded", links(activities["B"]));
            // The written link from C to A on Failed stays, and the linear mode adds a Succeeded
            // link to the previous activity, B.
            Assert.Equal("A:Failed B:Succeeded", links(activities["C"]));
            Assert.Equal("C:Succeeded", links(activities["F"]));
            // Inside the foreach, LinearOnFailed links the second child Y to X with Failed. The
            // first child gets no link.
            Assert.Equal("X:Failed", links(activities["F"]["typeProperties"]["activities"][1]));
            // Within the flattened group, G_Q follows G_P on Completed, the group's own mode, not
            // the pipeline's.
            Assert.Equal("G_P:Completed", links(activities["G_Q"]));

            // the job's pipeline keeps the default mode: no links but the one written
            var loadOrders = Read(Path.Combine(output, "pipeline", "LoadOrders.json"))["properties"]["activities"];
            // LoadOrders keeps only the CopyOrders link that is written in the model. The parallel
            // default adds no links.
            Assert.Equal(new[] { "", "GetWatermark:Succeeded", "", "" }, loadOrders.Select(links));
        }

        /// <summary>Links across a group's edge (and a nested group's) reach its flattened activities under their emitted names.</summary>
        [Fact]
        public void GroupDependenciesCrossIntoAndOutOfTheGroup()
        {
            // G holds three nested groups M, N and L, placed between its own activities G1, G2 and
            // G3. A feeds G, and B depends on G.
            var pipeline = @"<Pipeline Name=""Grouped"">
          <Activities>
            <AdfWaitActivity Name=""A"" WaitTimeInSeconds=""1"" />
            <AdfGroupContainerActivity Name=""G"" DependencyMode=""LinearOnSucceeded"">
              <Dependencies><Dependency DependsOnActivityName=""A"" /></Dependencies>
              <Activities>
                <AdfGroupContainerActivity Name=""M""><Activities><AdfWaitActivity Name=""M1"" WaitTimeInSeconds=""1"" /></Activities></AdfGroupContainerActivity>
                <AdfWaitActivity Name=""G1"" WaitTimeInSeconds=""1"" />
                <AdfWaitActivity Name=""G2"" WaitTimeInSeconds=""1"" />
                <AdfGroupContainerActivity Name=""N""><Activities><AdfWaitActivity Name=""N1"" WaitTimeInSeconds=""1"" /></Activities></AdfGroupContainerActivity>
                <AdfWaitActivity Name=""G3"" WaitTimeInSeconds=""1"" />
                <AdfGroupContainerActivity Name=""L""><Activities><AdfWaitActivity Name=""L1"" WaitTimeInSeconds=""1"" /></Activities></AdfGroupContainerActivity>
              </Activities>
            </AdfGroupContainerActivity>
            <AdfWaitActivity Name=""B"" WaitTimeInSeconds=""1""><Dependencies><Dependency DependsOnActivityName=""G"" /></Dependencies></AdfWaitActivity>
          </Activities>
        </Pipeline>";
            var output = Run(Factory.Replace("<Pipeline Name=\"Child\" />", "<Pipeline Name=\"Child\" />" + pipeline), AdfVersion.AdfNative, AdfBuildMode.MultipleJsonFiles);

            Assert.Empty(_context.ValidationReporter.Errors);
            var activities = Read(Path.Combine(output, "pipeline", "Grouped.json"))["properties"]["activities"];
            // The pairs pin how the links are rewired. G's dependency on A moves to G's first
            // flattened activity, G_M_M1. Each flattened activity then links to the one before it.
            // B's dependency on G lands on the last one, G_L_L1. Nested names join every group
            // name with underscores, and only link targets are checked here, not conditions.
            Assert.Equal(new[] { "A:", "G_M_M1:A", "G_G1:G_M_M1", "G_G2:G_G1", "G_N_N1:G_G2", "G_G3:G_N_N1", "G_L_L1:G_G3", "B:G_L_L1" },
                activities.Select(a => a["name"] + ":" + string.Join(" ", (a["dependsOn"] ?? new JArray()).Select(d => d["activity"]))));
        }

        /// <summary>Redirected rows (with no staging) and a script's external log name their own linked service; a log kept in the activity output names none.</summary>
        [Fact]
        public void RedirectAndLogSettingsNameTheirOwnLinkedService()
        {
            // CopyChecked redirects incompatible rows with no staging set. Logged writes its
            // script log to an external store, and Quiet keeps its log in the activity output.
            var activities = @"
            <AdfCopyActivity Name=""CopyChecked"" EnableSkipIncompatibleRow=""true"">
              <AdfAzureSqlDatabaseSource DatasetName=""Orders"" />
              <AdfAzureBlobSink DatasetName=""OrdersCsv""><AdfDelimitedTextFormatSink /></AdfAzureBlobSink>
              <RedirectIncompatibleRowSettings LinkedServiceName=""Rejects"" Path=""bad"" />
            </AdfCopyActivity>
            <AdfScriptActivity Name=""Logged"" LinkedServiceName=""Warehouse""><Scripts><Script Query=""select 1"" /></Scripts><LogSettings LogDestination=""ExternalStore"" LinkedServiceName=""Lake"" Path=""logs"" /></AdfScriptActivity>
            <AdfScriptActivity Name=""Quiet"" LinkedServiceName=""Warehouse""><Scripts><Script Query=""select 1"" /></Scripts><LogSettings LogDestination=""ActivityOutput"" /></AdfScriptActivity>";
            // This text replaces the closing LinkedServices tag, so it adds Rejects and then
            // closes the list itself.
            var rejects = @"  <AdfAzureBlobStorageLinkedService Name=""Rejects"" ConnectionString=""DefaultEndpointsProtocol=https;AccountName=rejects"" />
      </LinkedServices>";
            var output = Run(Factory.Replace("<AdfForeachActivity", activities + "\n            <AdfForeachActivity").Replace("</LinkedServices>", rejects), AdfVersion.AdfNative, AdfBuildMode.MultipleJsonFiles | AdfBuildMode.ArmTemplate);

            Assert.Empty(_context.ValidationReporter.Errors);
            var pipeline = Read(Path.Combine(output, "pipeline", "LoadOrders.json"))["properties"]["activities"].ToDictionary(a => (string)a["name"], a => a["typeProperties"]);
            // The redirect settings name Rejects, their own linked service, not the copy's source
            // or sink services.
            Assert.Equal("Rejects", pipeline["CopyChecked"]["redirectIncompatibleRowSettings"]["linkedServiceName"]["referenceName"]);
            var location = pipeline["Logged"]["logSettings"]["logLocationSettings"];
            Assert.Equal("logs", location["path"]);
            Assert.Equal("Lake", location["linkedServiceName"]["referenceName"]);
            // With ActivityOutput as the destination, no log location settings are written.
            Assert.Null(pipeline["Quiet"]["logSettings"]["logLocationSettings"]);
            var armPipeline = Read(Path.Combine(output, "ArmTemplate", "arm_template.json"))["resources"].Single(r => (string)r["name"] == "[concat(parameters('factoryName'), '/LoadOrders')]");
            // Referencing Rejects only from the redirect settings is still enough to add it to the
            // pipeline's ARM dependencies.
            Assert.Contains("[concat(variables('factoryId'), '/linkedServices/Rejects')]", armPipeline["dependsOn"].Select(d => (string)d));
        }

        [Fact]
        public void ANullItemInAnArrayDefaultIsSkipped()
        {
            // A null is inserted between the two strings of the array variable's default.
            var output = Run(Factory.Replace("[&quot;a&quot;, &quot;b&quot;]", "[&quot;a&quot;, null, &quot;b&quot;]"), AdfVersion.AdfNative, AdfBuildMode.MultipleJsonFiles);

            // The emitted default still has exactly two items, so the null is dropped, not written
            // as a JSON null.
            Assert.Equal(new JArray("a", "b"), Read(Path.Combine(output, "pipeline", "LoadOrders.json"))["properties"]["variables"]["files"]["defaultValue"]);
        }

        /// <summary>The Fabric layout keeps a JSON null (a required value left unset) as null.</summary>
        [Fact]
        public void FabricLayoutKeepsNullValues()
        {
            // The formatter is called directly on JSON text, without compiling any model.
            var content = JObject.Parse(FabricJsonFormatter.Format("{ \"name\": \"P\", \"properties\": { \"activities\": [ { \"name\": \"Pause\", \"type\": \"Wait\", \"typeProperties\": { \"waitTimeInSeconds\": null } } ] } }"));

            // The property must stay present with a Null token type. Dropping it or writing an
            // empty string would fail this check.
            Assert.Equal(JTokenType.Null, content["properties"]["activities"][0]["typeProperties"]["waitTimeInSeconds"].Type);
        }

        /// <summary>A trigger's Biml fragment declares the Biml namespace.</summary>
        [Fact]
        public void TriggerBimlFragmentCarriesTheBimlNamespace()
        {
            var builder = new Ixvatro.Utility.Common.CulturedStringBuilder();
            // A trigger is built with a null argument, and its fragment is written at indent 0.
            // Only the namespace attribute text is checked.
            new Ixvatro.Biml.AdfEmitter.Model.Trigger(null).GetBimlFragment(builder, 0, true);

            Assert.Contains(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"", builder.ToString());
        }

        /// <summary>An event trigger lists its events; a tumbling window trigger names its pipeline and the trigger it depends on.</summary>
        [Fact]
        public void TriggersCarryTheirEventsPipelinesAndDependencies()
        {
            // OnDrop listens for blob events under a path prefix. Hourly starts Child and depends
            // on the existing Nightly trigger over a one-hour window.
            var triggers = @"
        <AdfEventBasedTrigger Name=""OnDrop"" Scope=""/subscriptions/s/storageAccounts/lake"" StartsWith=""/raw/blobs/"">
          <Events><Event>BlobCreated</Event><Event>BlobDeleted</Event></Events>
        </AdfEventBasedTrigger>
        <AdfTumblingWindowTrigger Name=""Hourly"" Frequency=""Hour"" Interval=""1"" Start=""2024-01-01T00:00:00Z"">
          <Pipeline PipelineName=""Child"" />
          <Dependencies><Dependency DependsOnTriggerName=""Nightly"" WindowSize=""01:00:00"" /></Dependencies>
        </AdfTumblingWindowTrigger>";
            var output = Run(Factory.Replace("</Triggers>", triggers + "\n      </Triggers>"), AdfVersion.AdfNative, AdfBuildMode.MultipleJsonFiles);

            Assert.Empty(_context.ValidationReporter.Errors);
            var onDrop = Read(Path.Combine(output, "trigger", "OnDrop.json"))["properties"];
            Assert.Equal("BlobEventsTrigger", onDrop["type"]);
            // Each short event name is written with the storage event prefix, in the order listed.
            Assert.Equal(new JArray("Microsoft.Storage.BlobCreated", "Microsoft.Storage.BlobDeleted"), onDrop["typeProperties"]["events"]);
            var hourly = Read(Path.Combine(output, "trigger", "Hourly.json"))["properties"];
            Assert.Equal("Child", hourly["pipeline"]["pipelineReference"]["referenceName"]);
            // The tumbling window dependency is a trigger reference to Nightly, under
            // typeProperties rather than at the top level.
            Assert.Equal("Nightly", hourly["typeProperties"]["dependsOn"][0]["referenceTrigger"]["referenceName"]);
        }
    }
}
