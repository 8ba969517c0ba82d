/*
 * Runs SSIS packages through the Biml compiler's default phase workflow with SSIS import switched
 * on. It then compiles the Biml the import wrote a second time, without import, and checks the
 * parsed tree. Each test writes a package text plus a JSON options file into a per-test temporary
 * directory; the package is the shared Package, or one rebuilt from it by regex or string
 * replacement. The first Run imports into the out folder, and the second Run parses every .biml
 * file found there. One test calls the importer directly to check the offline schema it attaches
 * to a root.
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
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Languages.Biml.Validation.PhaseWorkflows;
using Xunit;

namespace Ixvatro.Tests.SsisImport
{
    /// <summary>SSIS data flows imported through the default workflow (--importSsis), as BimlRunner.RunBiml runs it once the licence check has passed.</summary>
    public class DataflowImportTests : IDisposable
    {
        /// <summary>
        /// A data flow: OLE DB source -> derived column -> conditional split -> lookup (rows with
        /// no match redirected to its error output) -> OLE DB destination, and the lookup's error
        /// output -> flat-file destination; a second data flow holds a component of an unknown class.
        /// </summary>
        internal const string Package = @"<?xml version=""1.0""?>
<DTS:Executable xmlns:DTS=""www.microsoft.com/SqlServer/Dts"" DTS:refId=""Package"" DTS:CreationName=""Microsoft.Package"" DTS:DTSID=""{C2D0A2E1-0000-4000-8000-000000000001}"" DTS:ExecutableType=""Microsoft.Package"" DTS:LocaleID=""1033"" DTS:ObjectName=""Customers"">
  <DTS:Property DTS:Name=""PackageFormatVersion"">8</DTS:Property>
  <DTS:ConnectionManagers>
    <DTS:ConnectionManager DTS:refId=""Package.ConnectionManagers[Dw]"" DTS:CreationName=""OLEDB"" DTS:DTSID=""{C2D0A2E1-0000-4000-8000-000000000002}"" DTS:ObjectName=""Dw"">
      <DTS:ObjectData><DTS:ConnectionManager DTS:ConnectionString=""Data Source=127.0.0.1;Initial Catalog=Dw;Provider=SQLNCLI11.1;Integrated Security=SSPI;"" /></DTS:ObjectData>
    </DTS:ConnectionManager>
    <DTS:ConnectionManager DTS:refId=""Package.ConnectionManagers[Rejects]"" DTS:CreationName=""FLATFILE"" DTS:DTSID=""{C2D0A2E1-0000-4000-8000-000000000003}"" DTS:ObjectName=""Rejects"">
      <DTS:ObjectData>
        <DTS:ConnectionManager DTS:Format=""Delimited"" DTS:HeaderRowDelimiter=""_x000D__x000A_"" DTS:ColumnNamesInFirstDataRow=""True"" DTS:RowDelimiter="""" DTS:CodePage=""1252"" DTS:ConnectionString=""/data/rejects.csv"">
          <DTS:FlatFileColumns>
            <DTS:FlatFileColumn DTS:ColumnType=""Delimited"" DTS:ColumnDelimiter=""_x002C_"" DTS:DataType=""3"" DTS:ObjectName=""Id"" DTS:DTSID=""{C2D0A2E1-0000-4000-8000-000000000004}"" />
            <DTS:FlatFileColumn DTS:ColumnType=""Delimited"" DTS:ColumnDelimiter=""_x000D__x000A_"" DTS:MaximumWidth=""50"" DTS:DataType=""130"" DTS:ObjectName=""CustomerName"" DTS:DTSID=""{C2D0A2E1-0000-4000-8000-000000000005}"" />
          </DTS:FlatFileColumns>
        </DTS:ConnectionManager>
      </DTS:ObjectData>
    </DTS:ConnectionManager>
  </DTS:ConnectionManagers>
  <DTS:Variables />
  <DTS:Executables>
    <DTS:Executable DTS:refId=""Package\Load"" DTS:CreationName=""Microsoft.Pipeline"" DTS:DTSID=""{C2D0A2E1-0000-4000-8000-000000000006}"" DTS:ExecutableType=""Microsoft.Pipeline"" DTS:LocaleID=""-1"" DTS:ObjectName=""Load"">
      <DTS:Variables />
      <DTS:ObjectData>
        <pipeline defaultBufferMaxRows=""5000"" version=""1"">
          <components>
            <component refId=""Package\Load\Customers"" componentClassID=""Microsoft.OLEDBSource"" name=""Customers"" version=""7"">
              <properties>
                <property dataType=""System.Int32"" name=""CommandTimeout"">0</property>
                <property dataType=""System.String"" name=""SqlCommand"">SELECT Id, Name, Amount FROM dbo.Customer</property>
                <property dataType=""System.Int32"" name=""AccessMode"" typeConverter=""AccessMode"">2</property>
              </properties>
              <connections>
                <connection refId=""Package\Load\Customers.Connections[OleDbConnection]"" connectionManagerID=""Package.ConnectionManagers[Dw]"" connectionManagerRefId=""Package.ConnectionManagers[Dw]"" name=""OleDbConnection"" />
              </connections>
              <outputs>
                <output refId=""Package\Load\Customers.Outputs[OLE DB Source Output]"" errorRowDisposition=""IgnoreFailure"" name=""OLE DB Source Output"">
                  <outputColumns>
                    <outputColumn refId=""Package\Load\Customers.Outputs[OLE DB Source Output].Columns[Id]"" dataType=""i4"" errorOrTruncationOperation=""Conversion"" errorRowDisposition=""FailComponent"" externalMetadataColumnId=""Package\Load\Customers.Outputs[OLE DB Source Output].ExternalColumns[Id]"" lineageId=""Package\Load\Customers.Outputs[OLE DB Source Output].Columns[Id]"" name=""Id"" truncationRowDisposition=""FailComponent"" />
                    <outputColumn refId=""Package\Load\Customers.Outputs[OLE DB Source Output].Columns[CustomerName]"" dataType=""wstr"" length=""50"" errorOrTruncationOperation=""Conversion"" errorRowDisposition=""FailComponent"" externalMetadataColumnId=""Package\Load\Customers.Outputs[OLE DB Source Output].ExternalColumns[Name]"" lineageId=""Package\Load\Customers.Outputs[OLE DB Source Output].Columns[CustomerName]"" name=""CustomerName"" truncationRowDisposition=""FailComponent"" />
                    <outputColumn refId=""Package\Load\Customers.Outputs[OLE DB Source Output].Columns[Amount]"" dataType=""numeric"" precision=""18"" scale=""2"" errorOrTruncationOperation=""Conversion"" errorRowDisposition=""FailComponent"" externalMetadataColumnId=""Package\Load\Customers.Outputs[OLE DB Source Output].ExternalColumns[Amount]"" lineageId=""Package\Load\Customers.Outputs[OLE DB Source Output].Columns[Amount]"" name=""Amount"" truncationRowDisposition=""FailComponent"" />
                  </outputColumns>
                  <externalMetadataColumns isUsed=""True"">
                    <externalMetadataColumn refId=""Package\Load\Customers.Outputs[OLE DB Source Output].ExternalColumns[Id]"" dataType=""i4"" name=""Id"" />
                    <externalMetadataColumn refId=""Package\Load\Customers.Outputs[OLE DB Source Output].ExternalColumns[Name]"" dataType=""wstr"" length=""50"" name=""Name"" />
                    <externalMetadataColumn refId=""Package\Load\Customers.Outputs[OLE DB Source Output].ExternalColumns[Amount]"" dataType=""numeric"" precision=""18"" scale=""2"" name=""Amount"" />
                  </externalMetadataColumns>
                </output>
                <output refId=""Package\Load\Customers.Outputs[OLE DB Source Error Output]"" isErrorOut=""true"" name=""OLE DB Source Error Output"">
                  <outputColumns>
                    <outputColumn refId=""Package\Load\Customers.Outputs[OLE DB Source Error Output].Columns[ErrorCode]"" dataType=""i4"" lineageId=""Package\Load\Customers.Outputs[OLE DB Source Error Output].Columns[ErrorCode]"" name=""ErrorCode"" specialFlags=""1"" />
                    <outputColumn refId=""Package\Load\Customers.Outputs[OLE DB Source Error Output].Columns[ErrorColumn]"" dataType=""i4"" lineageId=""Package\Load\Customers.Outputs[OLE DB Source Error Output].Columns[ErrorColumn]"" name=""ErrorColumn"" specialFlags=""2"" />
                  </outputColumns>
                  <externalMetadataColumns />
                </output>
              </outputs>
            </component>
            <component refId=""Package\Load\Add Band"" componentClassID=""Microsoft.DerivedColumn"" name=""Add Band"" version=""0"">
              <inputs>
                <input refId=""Package\Load\Add Band.Inputs[Derived Column Input]"" name=""Derived Column Input""><externalMetadataColumns /></input>
              </inputs>
              <outputs>
                <output refId=""Package\Load\Add Band.Outputs[Derived Column Output]"" exclusionGroup=""1"" name=""Derived Column Output"" synchronousInputId=""Package\Load\Add Band.Inputs[Derived Column Input]"">
                  <outputColumns>
                    <outputColumn refId=""Package\Load\Add Band.Outputs[Derived Column Output].Columns[Band]"" dataType=""wstr"" length=""5"" errorOrTruncationOperation=""Computation"" errorRowDisposition=""FailComponent"" lineageId=""Package\Load\Add Band.Outputs[Derived Column Output].Columns[Band]"" name=""Band"" truncationRowDisposition=""FailComponent"">
                      <properties>
                        <property containsID=""true"" dataType=""System.String"" name=""Expression"">#{Package\Load\Customers.Outputs[OLE DB Source Output].Columns[Amount]} &gt; 100 ? ""Big"" : ""Small""</property>
                        <property dataType=""System.String"" name=""FriendlyExpression"">Amount &gt; 100 ? ""Big"" : ""Small""</property>
                      </properties>
                    </outputColumn>
                  </outputColumns>
                  <externalMetadataColumns />
                </output>
                <output refId=""Package\Load\Add Band.Outputs[Derived Column Error Output]"" exclusionGroup=""1"" isErrorOut=""true"" name=""Derived Column Error Output"" synchronousInputId=""Package\Load\Add Band.Inputs[Derived Column Input]"">
                  <outputColumns>
                    <outputColumn refId=""Package\Load\Add Band.Outputs[Derived Column Error Output].Columns[ErrorCode]"" dataType=""i4"" lineageId=""Package\Load\Add Band.Outputs[Derived Column Error Output].Columns[ErrorCode]"" name=""ErrorCode"" specialFlags=""1"" />
                  </outputColumns>
                  <externalMetadataColumns />
                </output>
              </outputs>
            </component>
            <component refId=""Package\Load\Split"" componentClassID=""Microsoft.ConditionalSplit"" name=""Split"" version=""0"">
              <inputs>
                <input refId=""Package\Load\Split.Inputs[Conditional Split Input]"" name=""Conditional Split Input"">
                  <inputColumns>
                    <inputColumn refId=""Package\Load\Split.Inputs[Conditional Split Input].Columns[Band]"" cachedDataType=""wstr"" cachedName=""Band"" lineageId=""Package\Load\Add Band.Outputs[Derived Column Output].Columns[Band]"" />
                  </inputColumns>
                  <externalMetadataColumns />
                </input>
              </inputs>
              <outputs>
                <output refId=""Package\Load\Split.Outputs[Big]"" exclusionGroup=""1"" name=""Big"" synchronousInputId=""Package\Load\Split.Inputs[Conditional Split Input]"">
                  <properties>
                    <property dataType=""System.Int32"" name=""EvaluationOrder"">0</property>
                    <property containsID=""true"" dataType=""System.String"" name=""Expression"">#{Package\Load\Add Band.Outputs[Derived Column Output].Columns[Band]} == ""Big""</property>
                    <property dataType=""System.String"" name=""FriendlyExpression"">Band == ""Big""</property>
                  </properties>
                  <externalMetadataColumns />
                </output>
                <output refId=""Package\Load\Split.Outputs[Conditional Split Default Output]"" exclusionGroup=""1"" name=""Conditional Split Default Output"" synchronousInputId=""Package\Load\Split.Inputs[Conditional Split Input]"">
                  <properties><property dataType=""System.Boolean"" name=""IsDefaultOut"">true</property></properties>
                  <externalMetadataColumns />
                </output>
                <output refId=""Package\Load\Split.Outputs[Conditional Split Error Output]"" exclusionGroup=""1"" isErrorOut=""true"" name=""Conditional Split Error Output"" synchronousInputId=""Package\Load\Split.Inputs[Conditional Split Input]"">
                  <externalMetadataColumns />
                </output>
              </outputs>
            </component>
            <component refId=""Package\Load\Find Region"" componentClassID=""Microsoft.Lookup"" name=""Find Region"" version=""6"">
              <properties>
                <property dataType=""System.String"" name=""SqlCommand"">SELECT Id, Region FROM dbo.Region</property>
                <property dataType=""System.Int32"" name=""CacheType"">0</property>
                <property dataType=""System.Int32"" name=""NoMatchBehavior"">0</property>
              </properties>
              <connections>
                <connection refId=""Package\Load\Find Region.Connections[OleDbConnection]"" connectionManagerID=""Package.ConnectionManagers[Dw]"" connectionManagerRefId=""Package.ConnectionManagers[Dw]"" name=""OleDbConnection"" />
              </connections>
              <inputs>
                <input refId=""Package\Load\Find Region.Inputs[Lookup Input]"" name=""Lookup Input"">
                  <inputColumns>
                    <inputColumn refId=""Package\Load\Find Region.Inputs[Lookup Input].Columns[Id]"" cachedDataType=""i4"" cachedName=""Id"" lineageId=""Package\Load\Customers.Outputs[OLE DB Source Output].Columns[Id]"">
                      <properties><property dataType=""System.String"" name=""JoinToReferenceColumn"">Id</property></properties>
                    </inputColumn>
                  </inputColumns>
                  <externalMetadataColumns />
                </input>
              </inputs>
              <outputs>
                <output refId=""Package\Load\Find Region.Outputs[Lookup Match Output]"" errorOrTruncationOperation=""Lookup"" errorRowDisposition=""RedirectRow"" exclusionGroup=""1"" name=""Lookup Match Output"" synchronousInputId=""Package\Load\Find Region.Inputs[Lookup Input]"">
                  <outputColumns>
                    <outputColumn refId=""Package\Load\Find Region.Outputs[Lookup Match Output].Columns[Region]"" dataType=""wstr"" length=""20"" errorOrTruncationOperation=""Copy Column"" errorRowDisposition=""NotUsed"" lineageId=""Package\Load\Find Region.Outputs[Lookup Match Output].Columns[Region]"" name=""Region"" truncationRowDisposition=""FailComponent"">
                      <properties><property dataType=""System.String"" name=""CopyFromReferenceColumn"">Region</property></properties>
                    </outputColumn>
                  </outputColumns>
                  <externalMetadataColumns />
                </output>
                <output refId=""Package\Load\Find Region.Outputs[Lookup No Match Output]"" exclusionGroup=""1"" name=""Lookup No Match Output"" synchronousInputId=""Package\Load\Find Region.Inputs[Lookup Input]""><externalMetadataColumns /></output>
                <output refId=""Package\Load\Find Region.Outputs[Lookup Error Output]"" exclusionGroup=""1"" isErrorOut=""true"" name=""Lookup Error Output"" synchronousInputId=""Package\Load\Find Region.Inputs[Lookup Input]"">
                  <outputColumns>
                    <outputColumn refId=""Package\Load\Find Region.Outputs[Lookup Error Output].Columns[ErrorCode]"" dataType=""i4"" lineageId=""Package\Load\Find Region.Outputs[Lookup Error Output].Columns[ErrorCode]"" name=""ErrorCode"" specialFlags=""1"" />
                  </outputColumns>
                  <externalMetadataColumns />
                </output>
              </outputs>
            </component>
            <component refId=""Package\Load\Customer Regions"" componentClassID=""Microsoft.OLEDBDestination"" name=""Customer Regions"" version=""4"">
              <properties>
                <property dataType=""System.String"" name=""OpenRowset"">[dbo].[CustomerRegion]</property>
                <property dataType=""System.Int32"" name=""AccessMode"" typeConverter=""AccessMode"">3</property>
                <property dataType=""System.String"" name=""FastLoadOptions"">TABLOCK,CHECK_CONSTRAINTS</property>
              </properties>
              <connections>
                <connection refId=""Package\Load\Customer Regions.Connections[OleDbConnection]"" connectionManagerID=""Package.ConnectionManagers[Dw]"" connectionManagerRefId=""Package.ConnectionManagers[Dw]"" name=""OleDbConnection"" />
              </connections>
              <inputs>
                <input refId=""Package\Load\Customer Regions.Inputs[OLE DB Destination Input]"" errorOrTruncationOperation=""Insert"" errorRowDisposition=""FailComponent"" hasSideEffects=""true"" name=""OLE DB Destination Input"">
                  <inputColumns>
                    <inputColumn refId=""Package\Load\Customer Regions.Inputs[OLE DB Destination Input].Columns[Id]"" cachedDataType=""i4"" cachedName=""Id"" externalMetadataColumnId=""Package\Load\Customer Regions.Inputs[OLE DB Destination Input].ExternalColumns[CustomerId]"" lineageId=""Package\Load\Customers.Outputs[OLE DB Source Output].Columns[Id]"" />
                    <inputColumn refId=""Package\Load\Customer Regions.Inputs[OLE DB Destination Input].Columns[Region]"" cachedDataType=""wstr"" cachedName=""Region"" externalMetadataColumnId=""Package\Load\Customer Regions.Inputs[OLE DB Destination Input].ExternalColumns[Region]"" lineageId=""Package\Load\Find Region.Outputs[Lookup Match Output].Columns[Region]"" />
                  </inputColumns>
                  <externalMetadataColumns isUsed=""True"">
                    <externalMetadataColumn refId=""Package\Load\Customer Regions.Inputs[OLE DB Destination Input].ExternalColumns[CustomerId]"" dataType=""i4"" name=""CustomerId"" />
                    <externalMetadataColumn refId=""Package\Load\Customer Regions.Inputs[OLE DB Destination Input].ExternalColumns[Region]"" dataType=""wstr"" length=""20"" name=""Region"" />
                  </externalMetadataColumns>
                </input>
              </inputs>
              <outputs>
                <output refId=""Package\Load\Customer Regions.Outputs[OLE DB Destination Error Output]"" exclusionGroup=""1"" isErrorOut=""true"" name=""OLE DB Destination Error Output"" synchronousInputId=""Package\Load\Customer Regions.Inputs[OLE DB Destination Input]"">
                  <externalMetadataColumns />
                </output>
              </outputs>
            </component>
            <component refId=""Package\Load\Reject File"" componentClassID=""Microsoft.FlatFileDestination"" name=""Reject File"" version=""1"">
              <properties>
                <property dataType=""System.Boolean"" name=""Overwrite"">true</property>
              </properties>
              <connections>
                <connection refId=""Package\Load\Reject File.Connections[FlatFileConnection]"" connectionManagerID=""Package.ConnectionManagers[Rejects]"" connectionManagerRefId=""Package.ConnectionManagers[Rejects]"" name=""FlatFileConnection"" />
              </connections>
              <inputs>
                <input refId=""Package\Load\Reject File.Inputs[Flat File Destination Input]"" hasSideEffects=""true"" name=""Flat File Destination Input"">
                  <inputColumns>
                    <inputColumn refId=""Package\Load\Reject File.Inputs[Flat File Destination Input].Columns[Id]"" cachedDataType=""i4"" cachedName=""Id"" externalMetadataColumnId=""Package\Load\Reject File.Inputs[Flat File Destination Input].ExternalColumns[Id]"" lineageId=""Package\Load\Customers.Outputs[OLE DB Source Output].Columns[Id]"" />
                    <inputColumn refId=""Package\Load\Reject File.Inputs[Flat File Destination Input].Columns[CustomerName]"" cachedDataType=""wstr"" cachedName=""CustomerName"" externalMetadataColumnId=""Package\Load\Reject File.Inputs[Flat File Destination Input].ExternalColumns[Name]"" lineageId=""Package\Load\Customers.Outputs[OLE DB Source Output].Columns[CustomerName]"" />
                  </inputColumns>
                  <externalMetadataColumns isUsed=""True"">
                    <externalMetadataColumn refId=""Package\Load\Reject File.Inputs[Flat File Destination Input].ExternalColumns[Id]"" dataType=""i4"" name=""Id"" />
                    <externalMetadataColumn refId=""Package\Load\Reject File.Inputs[Flat File Destination Input].ExternalColumns[Name]"" dataType=""wstr"" length=""50"" name=""Name"" />
                  </externalMetadataColumns>
                </input>
              </inputs>
            </component>
          </components>
          <paths>
            <path refId=""Package\Load.Paths[OLE DB Source Output]"" endId=""Package\Load\Add Band.Inputs[Derived Column Input]"" name=""OLE DB Source Output"" startId=""Package\Load\Customers.Outputs[OLE DB Source Output]"" />
            <path refId=""Package\Load.Paths[Derived Column Output]"" endId=""Package\Load\Split.Inputs[Conditional Split Input]"" name=""Derived Column Output"" startId=""Package\Load\Add Band.Outputs[Derived Column Output]"" />
            <path refId=""Package\Load.Paths[Big]"" endId=""Package\Load\Find Region.Inputs[Lookup Input]"" name=""Big"" startId=""Package\Load\Split.Outputs[Big]"" />
            <path refId=""Package\Load.Paths[Lookup Match Output]"" endId=""Package\Load\Customer Regions.Inputs[OLE DB Destination Input]"" name=""Lookup Match Output"" startId=""Package\Load\Find Region.Outputs[Lookup Match Output]"" />
            <path refId=""Package\Load.Paths[Lookup Error Output]"" endId=""Package\Load\Reject File.Inputs[Flat File Destination Input]"" name=""Lookup Error Output"" startId=""Package\Load\Find Region.Outputs[Lookup Error Output]"" />
          </paths>
        </pipeline>
      </DTS:ObjectData>
    </DTS:Executable>
  </DTS:Executables>
</DTS:Executable>";

        /// <summary>
        /// The same package with another pipeline: a flat-file source and destination known by the
        /// class ids other translators claim too, a component of an unknown class between them, and
        /// an Oracle source (a third-party component).
        /// </summary>
        internal static readonly string RulesPackage = System.Text.RegularExpressions.Regex.Replace(Package, "<pipeline .*</pipeline>", @"<pipeline version=""1"">
  <components>
    <component refId=""Package\Load\Read File"" componentClassID=""{5ACD952A-F16A-41D8-A681-713640837664}"" name=""Read File"">
      <properties><property dataType=""System.Boolean"" name=""RetainNulls"">true</property></properties>
      <connections><connection refId=""Package\Load\Read File.Connections[FlatFileConnection]"" connectionManagerRefId=""Package.ConnectionManagers[Rejects]"" name=""FlatFileConnection"" /></connections>
      <outputs>
        <output refId=""Package\Load\Read File.Outputs[Output]"" name=""Output"">
          <outputColumns>
            <outputColumn refId=""Package\Load\Read File.Outputs[Output].Columns[Id]"" dataType=""i4"" externalMetadataColumnId=""Package\Load\Read File.Outputs[Output].ExternalColumns[Id]"" lineageId=""Package\Load\Read File.Outputs[Output].Columns[Id]"" name=""Id"" sortKeyPosition=""1"" />
            <outputColumn refId=""Package\Load\Read File.Outputs[Output].Columns[Customer]"" dataType=""wstr"" length=""50"" externalMetadataColumnId=""Package\Load\Read File.Outputs[Output].ExternalColumns[CustomerName]"" lineageId=""Package\Load\Read File.Outputs[Output].Columns[Customer]"" name=""Customer"" />
          </outputColumns>
          <externalMetadataColumns isUsed=""True"">
            <externalMetadataColumn refId=""Package\Load\Read File.Outputs[Output].ExternalColumns[Id]"" dataType=""i4"" name=""Id"" />
            <externalMetadataColumn refId=""Package\Load\Read File.Outputs[Output].ExternalColumns[CustomerName]"" dataType=""wstr"" length=""50"" name=""CustomerName"" />
            <externalMetadataColumn refId=""Package\Load\Read File.Outputs[Output].ExternalColumns[Note]"" dataType=""wstr"" length=""50"" name=""Note"" />
          </externalMetadataColumns>
        </output>
        <output refId=""Package\Load\Read File.Outputs[Error]"" isErrorOut=""true"" name=""Error""><externalMetadataColumns /></output>
      </outputs>
    </component>
    <component refId=""Package\Load\Widget"" componentClassID=""Acme.Widget"" contactInfo=""Acme"" name=""Widget"" version=""3"">
      <properties><property dataType=""System.Int32"" name=""Mode"">2</property></properties>
      <inputs>
        <input refId=""Package\Load\Widget.Inputs[Widget Input]"" name=""Widget Input"">
          <inputColumns><inputColumn refId=""Package\Load\Widget.Inputs[Widget Input].Columns[Id]"" lineageId=""Package\Load\Read File.Outputs[Output].Columns[Id]"" /></inputColumns>
          <externalMetadataColumns />
        </input>
      </inputs>
      <outputs>
        <output refId=""Package\Load\Widget.Outputs[Widget Output]"" name=""Widget Output"" synchronousInputId=""Package\Load\Widget.Inputs[Widget Input]""><externalMetadataColumns /></output>
      </outputs>
    </component>
    <component refId=""Package\Load\Oracle Rows"" componentClassID=""Attunity.SSISOraSrc.2"" name=""Oracle Rows"">
      <outputs><output refId=""Package\Load\Oracle Rows.Outputs[Output]"" name=""Output""><externalMetadataColumns /></output></outputs>
    </component>
    <component refId=""Package\Load\Write File"" componentClassID=""{A1DF9F6D-8EE4-4EF0-BB2E-D526130D7A7B}"" name=""Write File"">
      <connections><connection refId=""Package\Load\Write File.Connections[FlatFileConnection]"" connectionManagerRefId=""Package.ConnectionManagers[Rejects]"" name=""FlatFileConnection"" /></connections>
      <inputs>
        <input refId=""Package\Load\Write File.Inputs[Input]"" name=""Input"">
          <inputColumns><inputColumn refId=""Package\Load\Write File.Inputs[Input].Columns[Id]"" externalMetadataColumnId=""Package\Load\Write File.Inputs[Input].ExternalColumns[Id]"" lineageId=""Package\Load\Read File.Outputs[Output].Columns[Id]"" /></inputColumns>
          <externalMetadataColumns isUsed=""True"">
            <externalMetadataColumn refId=""Package\Load\Write File.Inputs[Input].ExternalColumns[Id]"" dataType=""i4"" name=""Id"" />
            <externalMetadataColumn refId=""Package\Load\Write File.Inputs[Input].ExternalColumns[CustomerName]"" dataType=""wstr"" length=""50"" name=""CustomerName"" />
          </externalMetadataColumns>
        </input>
      </inputs>
    </component>
  </components>
  <paths>
    <path refId=""Package\Load.Paths[Output]"" endId=""Package\Load\Widget.Inputs[Widget Input]"" startId=""Package\Load\Read File.Outputs[Output]"" />
    <path refId=""Package\Load.Paths[Widget Output]"" endId=""Package\Load\Write File.Inputs[Input]"" startId=""Package\Load\Widget.Outputs[Widget Output]"" />
  </paths>
</pipeline>", System.Text.RegularExpressions.RegexOptions.Singleline);

        /// <summary>
        /// xUnit creates a new instance for each test, so every test has its own directory holding
        /// Customers.dtsx, options.json and the out folder the import writes into.
        /// </summary>
        private readonly string _directory = Directory.CreateTempSubdirectory("ssisdataflow").FullName;
        /// <summary>
        /// Both Run calls of a test and the workflow loader share this context, so the reporter
        /// read after the parse-back run is the same object the import reported into.
        /// </summary>
        private readonly RunnableContext _context = new RunnableContext(new ValidationReporter());

        public void Dispose()
        {
            // The delete is recursive because the import leaves Biml files nested under out.
            Directory.Delete(_directory, true);
        }

        /// <summary>Runs the default workflow on the Biml files, importing the package first when one is given; returns the parsed root.</summary>
        private AstRootNode Run(string package, params string[] bimlFiles)
        {
            // An empty string adds no extra JSON members to the options file.
            return Run(package, string.Empty, bimlFiles);
        }

        /// <summary>
        /// options is spliced verbatim into the JSON object just before its closing brace, so a
        /// non-empty value must begin with a comma; bimlFiles are loaded as model files whether or
        /// not a package is given.
        /// </summary>
        private AstRootNode Run(string package, string options, params string[] bimlFiles)
        {
            var irXml = new XmlIR(_context, null);
            foreach (var file in bimlFiles)
            {
                // On an import run no files are passed, so irXml starts with no model files.
                irXml.AddXml(file, XmlIRDocumentType.ModelFile, false);
            }

            // Import is on only when a package is given; the parse-back run passes null and only
            // compiles the files.
            var compilerOptions = new BimlCompilerOptions { ImportSsis = package != null };
            if (package != null)
            {
                // The package goes to disk because the options file points the importer at a file
                // path; the fixed name means every test's import reads the same file location.
                var packagePath = Path.Combine(_directory, "Customers.dtsx");
                File.WriteAllText(packagePath, package);
                compilerOptions.ImportSsisOptionsPath = Path.Combine(_directory, "options.json");
                // Trace for the annotation test: with options ",
                // \"AddUnmappedExternalDestinationColumnAnnotation\": true", the text ends in
                // "BimlOutputPath" set to the out folder, then that extra member, then " }". With
                // an empty options string it ends right after BimlOutputPath.
                File.WriteAllText(compilerOptions.ImportSsisOptionsPath, "{ \"SsisImportSource\": \"FileSystemDtsx\", \"DtsxFilePaths\": [\"" + packagePath + "\"], \"BimlOutputPath\": \"" + Path.Combine(_directory, "out") + "\"" + options + " }");
            }

            // This runs after ImportSsisOptionsPath is assigned, and copies each key and value the
            // compiler options expose into irXml's settings, so the workflow run on irXml carries
            // them.
            foreach (var setting in compilerOptions.Options)
            {
                irXml.CompilerSettings[setting.Key] = setting.Value;
            }

            // Loads the phase workflow definitions from the named resource in the assembly holding
            // BimlResourcesRoot, then executes the default one on irXml. The result is cast to
            // AstIR and its root item to AstRootNode, so any other result type throws
            // InvalidCastException.
            var loader = new PhaseWorkflowLoader(typeof(BimlResourcesRoot).Assembly, "Ixvatro.Biml.BimlPhaseWorkflows.xml", null, _context);
            return (AstRootNode)((AstIR)loader.PhaseWorkflowsByName[loader.DefaultWorkflowName].ExecutePhaseWorkflowGraph(irXml)).RootItem;
        }

        [Fact]
        public void DataflowImportsWithItsComponentsPathsColumnsAndExpressionsAndParsesBack()
        {
            Run(Package);
            // Comparing the messages to an empty array makes a failing assertion print the
            // messages themselves.
            Assert.Equal(new string[0], _context.ValidationReporter.Errors.Select(i => i.Message));

            // GetFiles with AllDirectories picks up every .biml under out, however the import
            // splits the output into files or folders.
            var root = Run(null, Directory.GetFiles(Path.Combine(_directory, "out"), "*.biml", SearchOption.AllDirectories));
            Assert.Equal(new string[0], _context.ValidationReporter.Errors.Select(i => i.Message));
            // The package's one pipeline becomes one data flow task in one package.
            var dataflow = Assert.IsType<AstDataflowTaskNode>(Assert.Single(Assert.Single(root.Packages).Tasks));
            // Taken from the pipeline's defaultBufferMaxRows attribute.
            Assert.Equal(5000, dataflow.DefaultBufferMaxRows);
            var t = dataflow.Transformations;
            // The transformations keep the order of the components in the pipeline XML.
            Assert.Equal(new[] { "Customers", "Add Band", "Split", "Find Region", "Customer Regions", "Reject File" }, t.Select(i => i.Name));

            // Each path of the package: a named input path, or the preferred output of the transformation before.
            var paths = t.Skip(1).Select(i => (i as AstSingleInTransformationNode)?.InputPath?.OutputPath ?? t[t.IndexOf(i) - 1].PreferredOutputPath);
            // Trace: Add Band resolves to Customers' output, named Output although the package
            // calls it "OLE DB Source Output". Customer Regions follows Find Region and resolves
            // to its Match output. Reject File follows Customer Regions, yet resolves to Find
            // Region.Error, which only a named input path can give. "Lookup Match Output" and
            // "Lookup Error Output" come back as Match and Error.
            Assert.Equal(new[] { "Customers.Output", "Add Band.Output", "Split.Big", "Find Region.Match", "Find Region.Error" }, paths.Select(i => ((AstTransformationNode)i.ParentItem).Name + "." + i.Name));

            var source = Assert.IsType<AstOleDbSourceNode>(t[0]);
            // Assert.Same requires the source to reference the very connection object held by the
            // root, not an equal copy.
            Assert.Same(root.Connections.Single(i => i.Name == "Dw"), source.Connection);
            // The SqlCommand property becomes a direct query resource whose body is the SQL text
            // unchanged.
            Assert.Equal("SELECT Id, Name, Amount FROM dbo.Customer", Assert.IsType<AstDirectResourceNode>(source.Query).Body);
            // Only the renamed column gets a mapping: external Name feeds output CustomerName. Id
            // and Amount keep their external names and produce no entry.
            Assert.Equal(("Name", "CustomerName"), Assert.Single(source.Columns.Select(i => (i.SourceColumn, i.TargetColumn))));
            // The source output's IgnoreFailure differs from its default though no column of it does.
            var outputOverride = Assert.IsType<AstDataflowOutputPathOverrideNode>(Assert.Single(source.DataflowOverrides));
            // The override is attached to the source's own output path.
            Assert.Equal((source.OutputPath, ErrorRowDisposition.IgnoreFailure), (outputOverride.OutputPath, outputOverride.ErrorRowDisposition));
            var band = Assert.Single(Assert.IsType<AstDerivedColumnListNode>(t[1]).Columns);
            // Type and length come from the wstr length-5 output column. The asserted text is the
            // FriendlyExpression, not the lineage-reference form in Expression, and the XML's &gt;
            // reads back as >.
            Assert.Equal(("Band", System.Data.DbType.String, 5, "Amount > 100 ? \"Big\" : \"Small\""), (band.Name, band.DataType, band.Length, band.Expression));
            // Only the Big output becomes an output path; the default and error outputs of the
            // split produce none.
            Assert.Equal("Band == \"Big\"", Assert.Single(Assert.IsType<AstConditionalSplitNode>(t[2]).OutputPaths).Expression);
            var lookup = Assert.IsType<AstLookupNode>(t[3]);
            // The package sets NoMatchBehavior 0 and RedirectRow on the match output, and the
            // lookup's error output feeds Reject File; the import yields
            // RedirectRowsToErrorOutput.
            Assert.Equal(LookupNoMatchBehavior.RedirectRowsToErrorOutput, lookup.NoMatchBehavior);
            // JoinToReferenceColumn on the Id input column gives the join mapping, and
            // CopyFromReferenceColumn on the Region output column gives the copied one.
            Assert.Equal(("Id", "Id"), Assert.Single(lookup.Inputs.Select(i => (i.SourceColumn, i.TargetColumn))));
            Assert.Equal(("Region", "Region"), Assert.Single(lookup.Outputs.Select(i => (i.SourceColumn, i.TargetColumn))));
            var table = Assert.IsType<AstOleDbDestinationNode>(t[4]);
            // OpenRowset supplies the table; the package's AccessMode 3 and its FastLoadOptions
            // containing TABLOCK come back as UseFastLoadIfAvailable and TableLock, both true.
            Assert.Equal(("[dbo].[CustomerRegion]", true, true), (Assert.IsType<AstUnmanagedTableResourceNode>(table.Destination).Table, table.UseFastLoadIfAvailable, table.TableLock));
            // Trace: input Id maps to external CustomerId, so it is listed as used with that
            // target. Region maps to the same-named external column and gets no entry. Band,
            // CustomerName and Amount are upstream columns that no input column of the destination
            // reads, so each is listed as unused.
            Assert.Equal(new[] { "Id>CustomerId", "Band-", "CustomerName-", "Amount-" }, table.Columns.Select(i => i.SourceColumn + (i.IsUsed ? ">" + i.TargetColumn : "-")));
            var file = Assert.IsType<AstFlatFileDestinationNode>(t[5]);
            Assert.Same(root.Connections.Single(i => i.Name == "Rejects"), file.Connection);
            // Only the first column is checked: CustomerName feeds the external column Name; the
            // Id-to-Id mapping is not asserted.
            Assert.Equal("CustomerName>Name", file.Columns[0].SourceColumn + ">" + file.Columns[0].TargetColumn);
        }
        /// <summary>
        /// The chained Replace calls below match exact substrings of Package, and string.Replace
        /// returns the text unchanged when a substring is absent, so each must still occur in
        /// Package for this test to mean anything. They add a Mart ADO.NET connection manager and
        /// turn Customer Regions into a managed host component naming the ADO.NET destination. They
        /// also swap OpenRowset for TableOrViewName with bulk insert off, rewire the connection to
        /// Mart, and make Band a dbTime2 of scale 3.
        /// </summary>
        [Fact]
        public void AdoNetDestinationWithoutBulkInsertWritesToItsTableAndTimeColumnsStayTimes()
        {
            // Customer Regions as an ADO.NET destination on its own connection; the derived column a DT_DBTIME2.
            Run(Package
                .Replace("</DTS:ConnectionManagers>", @"<DTS:ConnectionManager DTS:CreationName=""ADO.NET:System.Data.SqlClient.SqlConnection"" DTS:DTSID=""{C2D0A2E1-0000-4000-8000-000000000010}"" DTS:ObjectName=""Mart""><DTS:ObjectData><DTS:ConnectionManager DTS:ConnectionString=""Data Source=127.0.0.1;Initial Catalog=Mart;"" /></DTS:ObjectData></DTS:ConnectionManager></DTS:ConnectionManagers>")
                .Replace(@"componentClassID=""Microsoft.OLEDBDestination""", @"componentClassID=""Microsoft.ManagedComponentHost""")
                .Replace(@"name=""OpenRowset"">[dbo].[CustomerRegion]</property>", @"name=""TableOrViewName"">[dbo].[CustomerRegion]</property><property dataType=""System.Boolean"" name=""UseBulkInsertWhenPossible"">false</property><property dataType=""System.String"" name=""UserComponentTypeName"">Microsoft.ADONETDestination</property>")
                .Replace(@"Customer Regions.Connections[OleDbConnection]"" connectionManagerID=""Package.ConnectionManagers[Dw]"" connectionManagerRefId=""Package.ConnectionManagers[Dw]""", @"Customer Regions.Connections[IDbConnection]"" connectionManagerRefId=""Package.ConnectionManagers[Mart]""")
                .Replace(@"dataType=""wstr"" length=""5"" errorOrTruncationOperation=""Computation""", @"dataType=""dbTime2"" scale=""3"" errorOrTruncationOperation=""Computation"""));
            Assert.Equal(new string[0], _context.ValidationReporter.Errors.Select(i => i.Message));
            // The parse-back run is nested in one expression that yields the transformations of
            // its single package's single data flow.
            var t = Assert.IsType<AstDataflowTaskNode>(Assert.Single(Assert.Single(Run(null, Directory.GetFiles(Path.Combine(_directory, "out"), "*.biml", SearchOption.AllDirectories)).Packages).Tasks)).Transformations;
            Assert.Equal(new string[0], _context.ValidationReporter.Errors.Select(i => i.Message));

            var table = Assert.IsType<AstAdoNetDestinationNode>(t[4]);
            // UseBulkInsertWhenPossible false comes back as UseFastLoadIfAvailable false, and
            // TableOrViewName as the destination table.
            Assert.Equal(("Mart", false, "[dbo].[CustomerRegion]"), (table.Connection.Name, table.UseFastLoadIfAvailable, Assert.IsType<AstUnmanagedTableResourceNode>(table.Destination).Table));
            // The dbTime2 derived column comes back as DbType.Time.
            Assert.Equal(System.Data.DbType.Time, Assert.Single(Assert.IsType<AstDerivedColumnListNode>(t[1]).Columns).DataType);
        }

        [Fact]
        public void ComponentsGoToTheTranslatorOfTheirClassAndUnknownOrUnlicensedOnesToTheCustomComponent()
        {
            // The extra option is written with its leading comma, as the three-argument Run
            // requires.
            Run(RulesPackage, ", \"AddUnmappedExternalDestinationColumnAnnotation\": true");
            Assert.Equal(new string[0], _context.ValidationReporter.Errors.Select(i => i.Message));
            var t = Assert.IsType<AstDataflowTaskNode>(Assert.Single(Assert.Single(Run(null, Directory.GetFiles(Path.Combine(_directory, "out"), "*.biml", SearchOption.AllDirectories)).Packages).Tasks)).Transformations;
            Assert.Equal(new string[0], _context.ValidationReporter.Errors.Select(i => i.Message));

            // The order differs from the package: the unconnected source, third among the
            // components there, comes last, after the chain Read File, Widget, Write File that the
            // two paths join.
            Assert.Equal(new[] { "Read File", "Widget", "Write File", "Oracle Rows" }, t.Select(i => i.Name));
            // Read File's class id yields a flat-file source, which carries RetainNulls from the
            // package.
            Assert.True(Assert.IsType<AstFlatFileSourceNode>(t[0]).RetainNulls);
            // Widget's class has no translator here, so it becomes a custom component.
            var widget = Assert.IsType<AstCustomComponentNode>(t[1]);
            // Version and contactInfo come from the component's attributes; the Mode property
            // keeps its name, and its value becomes the string "2".
            Assert.Equal((3, "Acme", "Mode", "2"), (widget.Version, widget.ContactInfo, Assert.Single(widget.CustomProperties).Name, widget.CustomProperties[0].Value));
            var input = Assert.Single(widget.InputPaths);
            // The input path keeps the package's input name as its identifier, and its one column
            // reads Read File's Id.
            Assert.Equal(("Widget Input", "Id"), (input.Identifier, Assert.Single(input.InputColumns).SourceColumn));
            // The output stays synchronous, linked to the input by the input's name.
            Assert.Equal(("Widget Output", "Widget Input"), (Assert.Single(widget.OutputPaths).Name, widget.OutputPaths[0].SynchronousInput));
            Assert.IsType<AstFlatFileDestinationNode>(t[2]);
            // Write File has external columns Id and CustomerName but maps only Id, so with the
            // option set it carries a single Tag annotation naming CustomerName.
            Assert.Equal(AnnotationType.Tag, Assert.Single(t[2].Annotations).AnnotationType);
            Assert.Equal("CustomerName", t[2].Annotations[0].Text);
            // A component with only an output also becomes a custom component, with no input
            // paths.
            Assert.Empty(Assert.IsType<AstCustomComponentNode>(t[3]).InputPaths);
        }

        [Fact]
        public void SourceColumnMappingsNameRenamedSortedAndUnusedColumns()
        {
            // This run omits the annotation option, and neither run's errors are checked here.
            Run(RulesPackage);
            // Trace: Id keeps its external name, so its target is empty and the string reads Id>>1
            // with sort position 1. External CustomerName feeds output Customer, which has no sort
            // key, giving 0. External Note has no output column and reads Note-.
            var t = Assert.IsType<AstDataflowTaskNode>(Assert.Single(Assert.Single(Run(null, Directory.GetFiles(Path.Combine(_directory, "out"), "*.biml", SearchOption.AllDirectories)).Packages).Tasks)).Transformations;

            // A column sorted under its own name, a renamed column, an external column no output column reads.
            Assert.Equal(new[] { "Id>>1", "CustomerName>Customer>0", "Note-" }, ((AstSourceNode)t[0]).Columns.Select(i => i.SourceColumn + (i.IsUsed ? ">" + i.TargetColumn + ">" + i.SortKeyPosition : "-")));
        }
        [Fact]
        public void RawFileSourceReadByPathGetsAFileConnectionForThatPath()
        {
            // Turns the fourth component into a raw file source whose FileName property holds a
            // path. It still ends up last among the transformations, hence index 3 below.
            Run(RulesPackage.Replace(@"componentClassID=""Attunity.SSISOraSrc.2"" name=""Oracle Rows"">", @"componentClassID=""Microsoft.RawSource"" name=""Oracle Rows""><properties><property dataType=""System.String"" name=""FileName"">/data/raw/orders.raw</property></properties>"));
            Assert.Equal(new string[0], _context.ValidationReporter.Errors.Select(i => i.Message));
            var root = Run(null, Directory.GetFiles(Path.Combine(_directory, "out"), "*.biml", SearchOption.AllDirectories));

            var file = Assert.IsType<AstFileResourceNode>(Assert.IsType<AstRawFileSourceNode>(Assert.IsType<AstDataflowTaskNode>(Assert.Single(Assert.Single(root.Packages).Tasks)).Transformations[3]).Source);
            // The new file connection is named after the file name without its folder and holds
            // the full path.
            Assert.Equal(("orders.raw", "/data/raw/orders.raw"), (file.FileConnection.Name, file.FileConnection.FilePath));
        }

        [Fact]
        public void FlatFileFormatColumnTakesTheLengthOfTheSourceColumnReadingIt()
        {
            // Read File is the only component on the Rejects connection; its Customer column reads the file's CustomerName.
            Run(RulesPackage.Replace(@"<connections><connection refId=""Package\Load\Write File.Connections[FlatFileConnection]"" connectionManagerRefId=""Package.ConnectionManagers[Rejects]"" name=""FlatFileConnection"" /></connections>", string.Empty));
            // The parsed root holds exactly one file format, the one made for the Rejects
            // connection.
            var format = Assert.IsType<Ixvatro.Languages.Biml.FileFormat.AstFlatFileFormatNode>(Assert.Single(Run(null, Directory.GetFiles(Path.Combine(_directory, "out"), "*.biml", SearchOption.AllDirectories)).FileFormats));
            // Id is an i4 with no length, giving 0; Read File's Customer column is a wstr of
            // length 50, and that length goes to the format column it reads.
            Assert.Equal(new[] { 0, 50 }, format.Columns.Select(i => i.Length));
        }

        /// <summary>Two sorted sources joined on Id; the left source's Note is not read by the join, the right Id is a key the join does not output.</summary>
        internal static readonly string MergeJoinPackage = System.Text.RegularExpressions.Regex.Replace(Package, "<pipeline .*</pipeline>", @"<pipeline version=""1"">
  <components>
    <component refId=""Package\Load\Left"" componentClassID=""Microsoft.OLEDBSource"" name=""Left"">
      <properties><property dataType=""System.String"" name=""SqlCommand"">SELECT Id, Name, Note FROM dbo.L ORDER BY Id</property><property dataType=""System.Int32"" name=""AccessMode"">2</property></properties>
      <connections><connection refId=""Package\Load\Left.Connections[OleDbConnection]"" connectionManagerRefId=""Package.ConnectionManagers[Dw]"" name=""OleDbConnection"" /></connections>
      <outputs><output refId=""Package\Load\Left.Outputs[Output]"" isSorted=""true"" name=""Output""><outputColumns>
        <outputColumn refId=""Package\Load\Left.Outputs[Output].Columns[Id]"" dataType=""i4"" lineageId=""Package\Load\Left.Outputs[Output].Columns[Id]"" name=""Id"" sortKeyPosition=""1"" />
        <outputColumn refId=""Package\Load\Left.Outputs[Output].Columns[Name]"" dataType=""wstr"" length=""50"" lineageId=""Package\Load\Left.Outputs[Output].Columns[Name]"" name=""Name"" />
        <outputColumn refId=""Package\Load\Left.Outputs[Output].Columns[Note]"" dataType=""wstr"" length=""50"" lineageId=""Package\Load\Left.Outputs[Output].Columns[Note]"" name=""Note"" />
      </outputColumns><externalMetadataColumns /></output><output refId=""Package\Load\Left.Outputs[Error]"" isErrorOut=""true"" name=""Error""><externalMetadataColumns /></output></outputs>
    </component>
    <component refId=""Package\Load\Right"" componentClassID=""Microsoft.OLEDBSource"" name=""Right"">
      <properties><property dataType=""System.String"" name=""SqlCommand"">SELECT Id, Region FROM dbo.R ORDER BY Id</property><property dataType=""System.Int32"" name=""AccessMode"">2</property></properties>
      <connections><connection refId=""Package\Load\Right.Connections[OleDbConnection]"" connectionManagerRefId=""Package.ConnectionManagers[Dw]"" name=""OleDbConnection"" /></connections>
      <outputs><output refId=""Package\Load\Right.Outputs[Output]"" isSorted=""true"" name=""Output""><outputColumns>
        <outputColumn refId=""Package\Load\Right.Outputs[Output].Columns[Id]"" dataType=""i4"" lineageId=""Package\Load\Right.Outputs[Output].Columns[Id]"" name=""Id"" sortKeyPosition=""1"" />
        <outputColumn refId=""Package\Load\Right.Outputs[Output].Columns[Region]"" dataType=""wstr"" length=""20"" lineageId=""Package\Load\Right.Outputs[Output].Columns[Region]"" name=""Region"" />
      </outputColumns><externalMetadataColumns /></output><output refId=""Package\Load\Right.Outputs[Error]"" isErrorOut=""true"" name=""Error""><externalMetadataColumns /></output></outputs>
    </component>
    <component refId=""Package\Load\Join"" componentClassID=""Microsoft.MergeJoin"" name=""Join"">
      <properties><property dataType=""System.Int32"" name=""JoinType"">2</property><property dataType=""System.Int32"" name=""NumKeyColumns"">1</property></properties>
      <inputs>
        <input refId=""Package\Load\Join.Inputs[Merge Join Left Input]"" name=""Merge Join Left Input""><inputColumns>
          <inputColumn refId=""Package\Load\Join.Inputs[Merge Join Left Input].Columns[Id]"" cachedName=""Id"" lineageId=""Package\Load\Left.Outputs[Output].Columns[Id]"" />
          <inputColumn refId=""Package\Load\Join.Inputs[Merge Join Left Input].Columns[Name]"" cachedName=""Name"" lineageId=""Package\Load\Left.Outputs[Output].Columns[Name]"" />
        </inputColumns><externalMetadataColumns /></input>
        <input refId=""Package\Load\Join.Inputs[Merge Join Right Input]"" name=""Merge Join Right Input""><inputColumns>
          <inputColumn refId=""Package\Load\Join.Inputs[Merge Join Right Input].Columns[Id]"" cachedName=""Id"" lineageId=""Package\Load\Right.Outputs[Output].Columns[Id]"" />
          <inputColumn refId=""Package\Load\Join.Inputs[Merge Join Right Input].Columns[Region]"" cachedName=""Region"" lineageId=""Package\Load\Right.Outputs[Output].Columns[Region]"" />
        </inputColumns><externalMetadataColumns /></input>
      </inputs>
      <outputs><output refId=""Package\Load\Join.Outputs[Merge Join Output]"" name=""Merge Join Output""><outputColumns>
        <outputColumn refId=""Package\Load\Join.Outputs[Merge Join Output].Columns[Id]"" dataType=""i4"" lineageId=""Package\Load\Join.Outputs[Merge Join Output].Columns[Id]"" name=""Id"" sortKeyPosition=""1""><properties><property containsID=""true"" dataType=""System.Int32"" name=""InputColumnID"">#{Package\Load\Join.Inputs[Merge Join Left Input].Columns[Id]}</property></properties></outputColumn>
        <outputColumn refId=""Package\Load\Join.Outputs[Merge Join Output].Columns[CustomerName]"" dataType=""wstr"" length=""50"" lineageId=""Package\Load\Join.Outputs[Merge Join Output].Columns[CustomerName]"" name=""CustomerName""><properties><property containsID=""true"" dataType=""System.Int32"" name=""InputColumnID"">#{Package\Load\Join.Inputs[Merge Join Left Input].Columns[Name]}</property></properties></outputColumn>
        <outputColumn refId=""Package\Load\Join.Outputs[Merge Join Output].Columns[Region]"" dataType=""wstr"" length=""20"" lineageId=""Package\Load\Join.Outputs[Merge Join Output].Columns[Region]"" name=""Region""><properties><property containsID=""true"" dataType=""System.Int32"" name=""InputColumnID"">#{Package\Load\Join.Inputs[Merge Join Right Input].Columns[Region]}</property></properties></outputColumn>
      </outputColumns><externalMetadataColumns /></output></outputs>
    </component>
  </components>
  <paths>
    <path refId=""Package\Load.Paths[L]"" endId=""Package\Load\Join.Inputs[Merge Join Left Input]"" startId=""Package\Load\Left.Outputs[Output]"" />
    <path refId=""Package\Load.Paths[R]"" endId=""Package\Load\Join.Inputs[Merge Join Right Input]"" startId=""Package\Load\Right.Outputs[Output]"" />
  </paths>
</pipeline>", System.Text.RegularExpressions.RegexOptions.Singleline);

        [Fact]
        public void MergeJoinKeysRenamesAndUnreadColumnsEachAppearOnce()
        {
            Run(MergeJoinPackage);
            Assert.Equal(new string[0], _context.ValidationReporter.Errors.Select(i => i.Message));
            var t = Assert.IsType<AstDataflowTaskNode>(Assert.Single(Assert.Single(Run(null, Directory.GetFiles(Path.Combine(_directory, "out"), "*.biml", SearchOption.AllDirectories)).Packages).Tasks)).Transformations;
            Assert.Equal(new string[0], _context.ValidationReporter.Errors.Select(i => i.Message));

            // Left and Right are t[0] and t[1], so the join is t[2].
            var join = Assert.IsType<AstMergeJoinNode>(t[2]);
            // One key pair: NumKeyColumns is 1, and Id is the sort key on both sides.
            Assert.Equal(("Id", "Id"), Assert.Single(join.JoinKeys.Select(i => (i.LeftColumn, i.RightColumn))));
            // Left side: Id is the key and appears only in JoinKeys. Name feeds output
            // CustomerName and is listed as renamed. Note is in Left's output but not among the
            // join's inputs, so it is listed as unused.
            Assert.Equal(new[] { "Name>CustomerName", "Note-" }, join.LeftInputPath.Columns.Select(i => i.SourceColumn + (i.IsUsed ? ">" + i.TargetColumn : "-")));
            // Right side: Id is a key that no output column reads, so it is listed as unused;
            // Region keeps its name and gets no entry.
            Assert.Equal(new[] { "Id-" }, join.RightInputPath.Columns.Select(i => i.SourceColumn + (i.IsUsed ? ">" + i.TargetColumn : "-")));
        }

        /// <summary>The merge join package with the Left source feeding, in place of the join, component T whose input is In; returns T imported and parsed back.</summary>
        private AstTransformationNode ImportLeftInto(string component)
        {
            // The regex cuts from the Right component through the last </paths> and puts the given
            // component in its place. It closes the components and adds one path from Left's
            // output to T's In input. Singleline lets .* span lines. The snippet's short "T." and
            // "Left." prefixes are expanded to full package refIds. Replace is case-sensitive, so
            // "Left." is untouched by the "T." replacement.
            Run(System.Text.RegularExpressions.Regex.Replace(MergeJoinPackage, @"<component refId=""Package\\Load\\Right"".*</paths>", component.Replace("T.", @"Package\Load\T.").Replace("Left.", @"Package\Load\Left.") + @"</components><paths><path refId=""Package\Load.Paths[L]"" endId=""Package\Load\T.Inputs[In]"" startId=""Package\Load\Left.Outputs[Output]"" /></paths>", System.Text.RegularExpressions.RegexOptions.Singleline));
            Assert.Equal(new string[0], _context.ValidationReporter.Errors.Select(i => i.Message));
            var t = Assert.IsType<AstDataflowTaskNode>(Assert.Single(Assert.Single(Run(null, Directory.GetFiles(Path.Combine(_directory, "out"), "*.biml", SearchOption.AllDirectories)).Packages).Tasks)).Transformations;
            Assert.Equal(new string[0], _context.ValidationReporter.Errors.Select(i => i.Message));
            // t[0] is Left, so t[1] is the component under test.
            return t[1];
        }

        [Fact]
        public void UnpivotColumnsGoToTheDestinationColumnTheirRefIdNames()
        {
            // Each generated input column names the Text output column as its DestinationColumn
            // and uses its own name as PivotKeyValue; Field is the output flagged PivotKey.
            string Column(string name) => @"<inputColumn refId=""T.Inputs[In].Columns[" + name + @"]"" cachedName=""" + name + @""" lineageId=""Left.Outputs[Output].Columns[" + name + @"]""><properties><property containsID=""true"" dataType=""System.Int32"" name=""DestinationColumn"">#{T.Outputs[Out].Columns[Text]}</property><property dataType=""System.String"" name=""PivotKeyValue"">" + name + "</property></properties></inputColumn>";
            var unpivot = Assert.IsType<AstUnpivotNode>(ImportLeftInto(@"<component refId=""T"" componentClassID=""Microsoft.UnPivot"" name=""T"">
      <inputs><input refId=""T.Inputs[In]"" name=""In""><inputColumns>" + Column("Name") + Column("Note") + @"</inputColumns><externalMetadataColumns /></input></inputs>
      <outputs><output refId=""T.Outputs[Out]"" name=""Out""><outputColumns>
        <outputColumn refId=""T.Outputs[Out].Columns[Text]"" dataType=""wstr"" length=""50"" lineageId=""T.Outputs[Out].Columns[Text]"" name=""Text"" />
        <outputColumn refId=""T.Outputs[Out].Columns[Field]"" dataType=""wstr"" length=""10"" lineageId=""T.Outputs[Out].Columns[Field]"" name=""Field""><properties><property dataType=""System.Boolean"" name=""PivotKey"">true</property></properties></outputColumn>
      </outputColumns><externalMetadataColumns /></output></outputs>
    </component>"));
            // Both Name and Note target Text, the column their DestinationColumn refId names.
            Assert.Equal(new[] { "Name>Text", "Note>Text" }, unpivot.Columns.Select(i => i.SourceColumn + ">" + i.TargetColumn));
        }

        [Fact]
        public void ExportColumnFindsTheDataColumnItsRefIdNames()
        {
            var export = Assert.IsType<AstExportColumnNode>(ImportLeftInto(@"<component refId=""T"" componentClassID=""Microsoft.Extractor"" name=""T"">
      <inputs><input refId=""T.Inputs[In]"" name=""In""><inputColumns>
        <inputColumn refId=""T.Inputs[In].Columns[Name]"" cachedName=""Name"" lineageId=""Left.Outputs[Output].Columns[Name]"" />
        <inputColumn refId=""T.Inputs[In].Columns[Note]"" cachedName=""Note"" lineageId=""Left.Outputs[Output].Columns[Note]""><properties><property containsID=""true"" dataType=""System.Int32"" name=""FileDataColumnID"">#{T.Inputs[In].Columns[Name]}</property></properties></inputColumn>
      </inputColumns><externalMetadataColumns /></input></inputs>
      <outputs><output refId=""T.Outputs[Out]"" name=""Out""><externalMetadataColumns /></output><output refId=""T.Outputs[Error]"" isErrorOut=""true"" name=""Error""><externalMetadataColumns /></output></outputs>
    </component>"));
            // Note's FileDataColumnID refers to Name, giving one pair with Name as the extracted
            // column and Note as the file path column; Name alone produces no entry.
            Assert.Equal(("Name", "Note"), Assert.Single(export.Columns.Select(i => (i.ExtractColumn, i.FilePathColumn))));
        }

        /// <summary>
        /// Calls the importer directly, without the workflow or an options file, and inspects the
        /// metadata it attaches to the root it is given.
        /// </summary>
        [Fact]
        public void OfflineSchemaRecordsTheColumnsOfEachQueryOnItsConnection()
        {
            var packagePath = Path.Combine(_directory, "Customers.dtsx");
            File.WriteAllText(packagePath, Package);
            var root = new AstRootNode(null);
            // The root passed through AstRootNode is where the importer places the offline
            // metadata read below.
            var options = new SsisImportOptions { SsisImportSource = Ixvatro.Biml.SsisImporter.SsisImportSource.FileSystemDtsx, DtsxFilePaths = { packagePath }, CreateOfflineSchema = true, AstRootNode = root };

            // The importer returns its own validation reporter, separate from _context.
            Assert.Empty(Ixvatro.Biml.SsisImporter.Importer.Import(options).ValidationReporter.Errors);
            var items = Assert.Single(root.Metadata).Items;
            // Trace: the source's SqlCommand is recorded as written, and the destination's
            // OpenRowset table becomes a SELECT * over that table. The lookup's query on the same
            // connection does not appear, so exactly two items come back.
            Assert.Equal(new[] { "SELECT Id, Name, Amount FROM dbo.Customer", "SELECT * FROM [dbo].[CustomerRegion]" }, items.Select(i => i.Query));
            Assert.All(items, i => Assert.Equal("Dw", i.Connection.Name));
            // Column names come from the external metadata, so the second is Name, not the
            // output's CustomerName.
            Assert.Equal(new[] { "Id", "Name", "Amount" }, items[0].Columns.Select(i => i.Name));
            // The numeric column of precision 18 and scale 2 becomes DbType.Decimal, keeping both
            // values.
            Assert.Equal((System.Data.DbType.Decimal, 18, 2), (items[0].Columns[2].DataType, items[0].Columns[2].Precision, items[0].Columns[2].Scale));
        }
    }
}
