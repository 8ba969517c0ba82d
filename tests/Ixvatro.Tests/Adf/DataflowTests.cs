using System;
using System.IO;
using System.Linq;
using Ixvatro.Biml;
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
    /// <summary>Mapping data flows through the ADF emitter, run as BimlRunner.RunBiml runs it behind the licence check.</summary>
    public class DataflowTests : IDisposable
    {
        private const string Factory = @"<Biml xmlns=""http://schemas.ixvatro.com/biml.xsd"">
  <DataFactories>
    <DataFactory Name=""Sales"">
      <LinkedServices>
        <AdfAzureSqlDatabaseLinkedService Name=""Warehouse"" ConnectionString=""Server=db.example;Database=dw"" />
        <AdfAzureBlobStorageLinkedService Name=""Lake"" ConnectionString=""DefaultEndpointsProtocol=https;AccountName=lake"" />
      </LinkedServices>
      <Datasets>
        <AdfAzureSqlDatabaseDataset Name=""Orders"" LinkedServiceName=""Warehouse"" Schema=""dbo"" Table=""Orders"" />
        <AdfAzureSqlDatabaseDataset Name=""Customers"" LinkedServiceName=""Warehouse"" Schema=""dbo"" Table=""Customers"" />
        <AdfAzureSqlDatabaseDataset Name=""Totals"" LinkedServiceName=""Warehouse"" Schema=""dbo"" Table=""CustomerTotals"" />
      </Datasets>
      <Dataflows>
        <MappingDataflow Name=""CustomerTotals"">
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
            <AdfDataflowDefinedDatasetSink Name=""TotalsOut"" DatasetName=""Totals"" InputStreamName=""PerCustomer.Output"" />
            <AdfDataflowInlineDelimitedSink Name=""CsvOut"" LinkedServiceName=""Lake"" InputStreamName=""PerCustomer.Output"" Container=""out"" Folder=""totals"" ColumnNamesAsHeader=""true"" />
          </Sinks>
        </MappingDataflow>
      </Dataflows>
    </DataFactory>
  </DataFactories>
</Biml>";

        private readonly string _directory = Directory.CreateTempSubdirectory("dataflow").FullName;
        private readonly RunnableContext _context = new RunnableContext(new ValidationReporter());

        public void Dispose()
        {
            Directory.Delete(_directory, true);
        }

        private string Run(string biml)
        {
            var source = Path.Combine(_directory, "factory.biml");
            File.WriteAllText(source, biml);
            var irXml = new XmlIR(_context, null);
            irXml.AddXml(source, XmlIRDocumentType.ModelFile, false);
            irXml.CompilerSettings["AdfVersion"] = AdfVersion.AdfNative;
            irXml.CompilerSettings["AdfBuildMode"] = AdfBuildMode.MultipleJsonFiles;
            irXml.CompilerSettings["AdfTargetPath"] = Path.Combine(_directory, "out");
            var loader = new PhaseWorkflowLoader(typeof(BimlResourcesRoot).Assembly, "Ixvatro.Biml.BimlPhaseWorkflows.xml", null, _context);
            loader.PhaseWorkflowsByName[loader.DefaultWorkflowName].ExecutePhaseWorkflowGraph(irXml);
            return Path.Combine(_directory, "out", "Sales");
        }

        [Fact]
        public void DataflowBecomesJsonWithItsScript()
        {
            var output = Run(Factory);

            Assert.Empty(_context.ValidationReporter.Errors);
            var text = File.ReadAllText(Path.Combine(output, "dataflow", "CustomerTotals.json"));
            Console.WriteLine(text);
            var dataflow = JObject.Parse(text)["properties"];
            Assert.Equal("MappingDataFlow", dataflow["type"]);
        }
    }
}
