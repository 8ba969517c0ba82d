/*
 * Compiles a small Biml data factory through the ADF emitter and checks the files it writes. Each
 * test writes Biml text to factory.biml in a temporary folder, loads it into an XmlIR with
 * native-ADF compiler settings, runs the default phase workflow, and parses the JSON written under
 * out/Sales. That JSON is the per-resource files, the ARM template and its parameters, or linked
 * templates split into deployment waves. Validation errors are read from the RunnableContext's
 * ValidationReporter. Two tests call emitter members directly instead: the function bridge key
 * helpers and DataFactoryManager.NormalizeJson.
 */
using System;
using System.IO;
using System.Linq;
using Ixvatro.Biml;
using Ixvatro.Flow.FlowFramework.Engine.IR;
using Ixvatro.Flow.FlowFramework.Engine.Kernel;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Platform;
using Ixvatro.Languages.Biml.Validation.PhaseWorkflows;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Ixvatro.Tests.Adf
{
    /// <summary>The ADF emitter run as BimlRunner.RunBiml runs it behind the licence check: the default workflow on a Biml file.</summary>
    public class AdfEmitterTests : IDisposable
    {
        /// <summary>
        /// One factory with references of each kind: a SQL linked service that connects through a
        /// factory runtime and takes its password from the vault service, a blob service whose
        /// connection string is an expression and whose runtime is external, and a dataset on each.
        /// Tests build variants with string Replace, so each replaced substring must occur exactly
        /// once here; for example LinkedServiceName="Lake" appears only on OrdersCsv. The global
        /// parameter's Value decodes to prod inside double quotes, which is a JSON string literal.
        /// </summary>
        private const string Factory = @"<Biml xmlns=""http://schemas.ixvatro.com/biml.xsd"">
  <DataFactories>
    <DataFactory Name=""Sales"">
      <GlobalParameters><GlobalParameter Name=""env"" DataType=""String"" Value=""&quot;prod&quot;"" /></GlobalParameters>
      <IntegrationRuntimes>
        <AdfSelfHostedIntegrationRuntime Name=""OnPremIr"" Description=""office network"" />
        <AdfLinkedSelfHostedIntegrationRuntime Name=""SharedIr"">
          <LinkedInfo ResourceId=""/subscriptions/s/resourceGroups/g/providers/Microsoft.DataFactory/factories/hub/integrationruntimes/ir"" />
        </AdfLinkedSelfHostedIntegrationRuntime>
      </IntegrationRuntimes>
      <LinkedServices>
        <AdfAzureKeyVaultLinkedService Name=""Vault"" Url=""https://vault.example/"" />
        <AdfAzureSqlDatabaseLinkedService Name=""Warehouse"" ConnectionString=""Server=db.example;Database=dw"" AzureCloudType=""AzurePublic"" ServicePrincipalId=""app"" ServicePrincipalKey=""sp-secret"">
          <ConnectVia><IntegrationRuntimeReference IntegrationRuntimeName=""OnPremIr"" /></ConnectVia>
          <PasswordKVS Name=""dw-password"" StoreName=""Vault"" />
        </AdfAzureSqlDatabaseLinkedService>
        <AdfAzureBlobStorageLinkedService Name=""Lake"" ConnectionString=""@{linkedService().cs}"">
          <ConnectVia><ExternalIntegrationRuntime IntegrationRuntime=""AutoResolveIntegrationRuntime"" /></ConnectVia>
        </AdfAzureBlobStorageLinkedService>
      </LinkedServices>
      <Datasets>
        <AdfAzureSqlDatabaseDataset Name=""Orders"" LinkedServiceName=""Warehouse"" Schema=""dbo"" Table=""Orders"" />
        <AdfAzureBlobDataset Name=""OrdersCsv"" LinkedServiceName=""Lake"" Container=""raw"" FolderPath=""[archive]"" File=""orders.csv"">
          <DelimitedTextFormat ColumnDelimiter="","" FirstRowAsHeader=""true"" />
        </AdfAzureBlobDataset>
      </Datasets>
    </DataFactory>
  </DataFactories>
</Biml>";

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own uniquely named
        /// folder and never reads another test's output.
        /// </summary>
        private readonly string _directory = Directory.CreateTempSubdirectory("adf").FullName;
        /// <summary>
        /// Also made per test, so the assertions on Errors see only what that test's run reported.
        /// </summary>
        private readonly RunnableContext _context = new RunnableContext(new ValidationReporter());

        /// <summary>
        /// xUnit calls this after each test; the recursive delete removes the written Biml and
        /// everything under out.
        /// </summary>
        public void Dispose()
        {
            Directory.Delete(_directory, true);
        }

        /// <summary>
        /// Returns the folder the factory's files are expected in, named after the DataFactory
        /// Name, without checking that it exists, so failure tests can assert that nothing was
        /// written.
        /// </summary>
        private string Run(string biml, AdfBuildMode buildMode)
        {
            var source = Path.Combine(_directory, "factory.biml");
            File.WriteAllText(source, biml);
            var irXml = new XmlIR(_context, null);
            irXml.AddXml(source, XmlIRDocumentType.ModelFile, false);
            // The compiler settings are keyed by name and are set after AddXml and before the
            // workflow executes.
            irXml.CompilerSettings["AdfVersion"] = AdfVersion.AdfNative;
            irXml.CompilerSettings["AdfBuildMode"] = buildMode;
            irXml.CompilerSettings["AdfTargetPath"] = Path.Combine(_directory, "out");
            // The workflow definitions come from the named XML resource in the assembly that holds
            // BimlResourcesRoot, and DefaultWorkflowName selects the one that runs.
            var loader = new PhaseWorkflowLoader(typeof(BimlResourcesRoot).Assembly, "Ixvatro.Biml.BimlPhaseWorkflows.xml", null, _context);
            loader.PhaseWorkflowsByName[loader.DefaultWorkflowName].ExecutePhaseWorkflowGraph(irXml);
            return Path.Combine(_directory, "out", "Sales");
        }

        /// <summary>
        /// If a file was not written, File.ReadAllText throws, so the test fails at the missing
        /// file.
        /// </summary>
        private static JObject Read(string path)
        {
            return JObject.Parse(File.ReadAllText(path));
        }

        [Fact]
        public void FactoryBecomesJsonFilesAndAnArmTemplate()
        {
            // The two flags combine, so one run writes both the per-resource JSON files and the
            // ARM template.
            var output = Run(Factory, AdfBuildMode.MultipleJsonFiles | AdfBuildMode.ArmTemplate);

            Assert.Empty(_context.ValidationReporter.Errors);
            // Formatting.None renders a JSON string token with its quotes, so this expects the
            // JSON string prod, not text that still holds the quote characters.
            Assert.Equal("\"prod\"", Read(Path.Combine(output, "factory", "Sales.json"))["properties"]["globalParameters"]["env"]["value"].ToString(Newtonsoft.Json.Formatting.None));
            Assert.Equal("SelfHosted", Read(Path.Combine(output, "integrationRuntime", "OnPremIr.json"))["properties"]["type"]);
            // SharedIr sets only a resource id, so Rbac is the authorization type written when
            // none is given.
            Assert.Equal("Rbac", Read(Path.Combine(output, "integrationRuntime", "SharedIr.json"))["properties"]["typeProperties"]["linkedInfo"]["authorizationType"]);
            Assert.Equal("https://vault.example/", Read(Path.Combine(output, "linkedService", "Vault.json"))["properties"]["typeProperties"]["baseUrl"]);
            var warehouse = Read(Path.Combine(output, "linkedService", "Warehouse.json"))["properties"];
            Assert.Equal("AzureSqlDatabase", warehouse["type"]);
            Assert.Equal("OnPremIr", warehouse["connectVia"]["referenceName"]);
            Assert.Equal("dw-password", warehouse["typeProperties"]["password"]["secretName"]);
            Assert.Equal("Vault", warehouse["typeProperties"]["password"]["store"]["referenceName"]);
            var lake = Read(Path.Combine(output, "linkedService", "Lake.json"))["properties"];
            Assert.Equal("AzureBlobStorage", lake["type"]);
            Assert.Equal("AutoResolveIntegrationRuntime", lake["connectVia"]["referenceName"]);
            var orders = Read(Path.Combine(output, "dataset", "Orders.json"))["properties"];
            // The dataset's JSON type is AzureSqlTable, not a copy of the Biml element name.
            Assert.Equal("AzureSqlTable", orders["type"]);
            Assert.Equal("Warehouse", orders["linkedServiceName"]["referenceName"]);
            Assert.Equal("Orders", orders["typeProperties"]["table"]);
            var csv = Read(Path.Combine(output, "dataset", "OrdersCsv.json"))["properties"];
            Assert.Equal("DelimitedText", csv["type"]);
            Assert.Equal("AzureBlobStorageLocation", csv["typeProperties"]["location"]["type"]);
            Assert.Equal("raw", csv["typeProperties"]["location"]["container"]);

            var template = Read(Path.Combine(output, "ArmTemplate", "arm_template.json"));
            // ToDictionary throws on a repeated name, so this also checks that names are unique;
            // the 8 are the factory, two integration runtimes, three linked services and two
            // datasets.
            var resources = template["resources"].ToDictionary(r => (string)r["name"]);
            Assert.Equal(8, resources.Count);
            Assert.Equal("Microsoft.DataFactory/factories/datasets", resources["[concat(parameters('factoryName'), '/Orders')]"]["type"]);
            var parameters = Read(Path.Combine(output, "ArmTemplate", "arm_template_parameters.json"))["parameters"];
            // The connection string moves out of the template into a parameter named after the
            // linked service plus _connectionString.
            Assert.Equal("Server=db.example;Database=dw", parameters["Warehouse_connectionString"]["value"]);
            Assert.Equal("https://vault.example/", parameters["Vault_settings"]["value"]["url"]);
        }

        [Fact]
        public void DatasetNamingAMissingLinkedServiceIsReported()
        {
            // Only OrdersCsv names Lake, so only that dataset now points at a missing service; the
            // run must report one UnresolvedReference naming it and write no output folder.
            var output = Run(Factory.Replace("LinkedServiceName=\"Lake\"", "LinkedServiceName=\"Nowhere\""), AdfBuildMode.MultipleJsonFiles);

            var error = Assert.Single(_context.ValidationReporter.Errors);
            Assert.Equal(ValidationCode.UnresolvedReference, error.ValidationCode);
            Assert.Contains("'Nowhere'", error.Message);
            Assert.False(Directory.Exists(output));
        }

        /// <summary>Defaults left out, typed values, expressions, secure strings, ARM parameters, escapes and dependencies.</summary>
        [Fact]
        public void TypePropertiesFollowTheirRules()
        {
            var output = Run(Factory, AdfBuildMode.MultipleJsonFiles | AdfBuildMode.ArmTemplate);

            var warehouse = (JObject)Read(Path.Combine(output, "linkedService", "Warehouse.json"))["properties"]["typeProperties"];
            // AzurePublic is left out because it matches the default value.
            Assert.Null(warehouse["azureCloudType"]);
            // The service principal key is wrapped in a SecureString object.
            Assert.Equal(new JObject { ["type"] = "SecureString", ["value"] = "sp-secret" }, warehouse["servicePrincipalKey"]);
            // A value written as @{...} becomes an Expression object.
            Assert.Equal(new JObject { ["type"] = "Expression", ["value"] = "@{linkedService().cs}" }, Read(Path.Combine(output, "linkedService", "Lake.json"))["properties"]["typeProperties"]["connectionString"]);
            var csv = (JObject)Read(Path.Combine(output, "dataset", "OrdersCsv.json"))["properties"]["typeProperties"];
            // The comma delimiter is left out as a default, while the header flag is written as a
            // JSON boolean rather than as text.
            Assert.Null(csv["columnDelimiter"]);
            Assert.Equal(JTokenType.Boolean, csv["firstRowAsHeader"].Type);
            // In the plain JSON files the brackets pass through unchanged.
            Assert.Equal("[archive]", csv["location"]["folderPath"]);

            var template = Read(Path.Combine(output, "ArmTemplate", "arm_template.json"));
            // The secure key also becomes a secureString template parameter.
            Assert.Equal("secureString", template["parameters"]["Warehouse_servicePrincipalKey"]["type"]);
            var resources = template["resources"].ToDictionary(r => (string)r["name"]);
            // ARM reads a string that starts with "[" as a template expression, so a literal one
            // is escaped by doubling it: [archive] becomes [[archive].
            Assert.Equal("[[archive]", resources["[concat(parameters('factoryName'), '/OrdersCsv')]"]["properties"]["typeProperties"]["location"]["folderPath"]);
            Assert.Equal("[parameters('Warehouse_connectionString')]", resources["[concat(parameters('factoryName'), '/Warehouse')]"]["properties"]["typeProperties"]["connectionString"]);
            // The order is exact: the runtime that Warehouse connects through, the vault its
            // password comes from, then the factory; the runtime goes through the factoryId
            // variable and the vault through resourceId.
            Assert.Equal(new[] { "[concat(variables('factoryId'), '/integrationRuntimes/OnPremIr')]", "[resourceId('Microsoft.DataFactory/factories/linkedServices', parameters('factoryName'), 'Vault')]", "[resourceId('Microsoft.DataFactory/factories', parameters('factoryName'))]" },
                resources["[concat(parameters('factoryName'), '/Warehouse')]"]["dependsOn"].Select(d => (string)d));
            // Orders depends first on its linked service.
            Assert.Equal("[concat(variables('factoryId'), '/linkedServices/Warehouse')]", resources["[concat(parameters('factoryName'), '/Orders')]"]["dependsOn"][0]);
            // The key's value goes into the parameters file and pairs with the secureString
            // parameter declared in the template.
            Assert.Equal("sp-secret", Read(Path.Combine(output, "ArmTemplate", "arm_template_parameters.json"))["parameters"]["Warehouse_servicePrincipalKey"]["value"]);
        }

        /// <summary>What a linked service connects with: DB2 server and login without a connection string, a blob endpoint under service principal, HTTP and OData headers, an on-demand cluster's storage deployed first.</summary>
        [Fact]
        public void LinkedServicesWriteWhatTheyConnectWith()
        {
            var services = @"
        <AdfDb2LinkedService Name=""Mainframe"" Server=""db2.example"" Database=""SALES"" Username=""loader"" Password=""pw"" />
        <AdfAzureBlobStorageLinkedService Name=""SpBlob"" AuthenticationMethod=""ServicePrincipal"" Endpoint=""https://lake.blob.core.windows.net/"" ServicePrincipalId=""app"" ServicePrincipalKey=""key"" Tenant=""t"" />
        <AdfHttpLinkedService Name=""Api"" Url=""https://api.example/"" AuthenticationType=""Anonymous""><AuthHeaders><LinkedServiceAuthHeader Name=""x-key"" Value=""v"" /></AuthHeaders></AdfHttpLinkedService>
        <AdfODataLinkedService Name=""Feed"" Url=""https://odata.example/"" AuthenticationType=""Anonymous""><AuthHeaders><LinkedServiceAuthHeader Name=""x-key"" Value=""v"" /></AuthHeaders></AdfODataLinkedService>
        <AdfHdInsightOnDemandLinkedService Name=""OnDemand"" LinkedServiceName=""Lake"" ClusterSize=""4"" TimeToLive=""00:15:00"" Version=""4.0"" HostSubscriptionId=""s"" ClusterResourceGroup=""g"" Tenant=""t"" />";
            var output = Run(Factory.Replace("</LinkedServices>", services + "\n      </LinkedServices>"), AdfBuildMode.MultipleJsonFiles | AdfBuildMode.ArmTemplate);

            Assert.Empty(_context.ValidationReporter.Errors);
            Func<string, JToken> typeProperties = name => Read(Path.Combine(output, "linkedService", name + ".json"))["properties"]["typeProperties"];
            var db2 = typeProperties("Mainframe");
            // Mainframe has no connection string, so server, database and username are plain
            // values while the password is an object holding the value.
            Assert.Equal(new[] { "db2.example", "SALES", "loader", "pw" }, new[] { db2["server"], db2["database"], db2["username"], db2["password"]["value"] }.Select(v => (string)v));
            Assert.Equal("https://lake.blob.core.windows.net/", typeProperties("SpBlob")["serviceEndpoint"]);
            Assert.Equal("v", typeProperties("Api")["authHeaders"]["x-key"]["value"]);
            Assert.Equal("v", typeProperties("Feed")["authHeaders"]["x-key"]["value"]);
            var resources = Read(Path.Combine(output, "ArmTemplate", "arm_template.json"))["resources"].ToDictionary(r => (string)r["name"]);
            // The on-demand cluster depends on Lake, the storage linked service it names.
            Assert.Contains("[concat(variables('factoryId'), '/linkedServices/Lake')]", resources["[concat(parameters('factoryName'), '/OnDemand')]"]["dependsOn"].Select(d => (string)d));
        }

        /// <summary>An on-demand cluster names each additional linked service it is given, and deploys after them.</summary>
        [Fact]
        public void OnDemandClusterKeepsItsAdditionalLinkedServices()
        {
            var onDemand = @"
        <AdfHdInsightOnDemandLinkedService Name=""OnDemand"" LinkedServiceName=""Lake"" ClusterSize=""4"" TimeToLive=""00:15:00"" Version=""4.0"" HostSubscriptionId=""s"" ClusterResourceGroup=""g"" Tenant=""t"">
          <AdditionalLinkedServices><LinkedServiceReference LinkedServiceName=""Warehouse"" /><LinkedServiceReference LinkedServiceName=""Vault"" /></AdditionalLinkedServices>
        </AdfHdInsightOnDemandLinkedService>";
            var output = Run(Factory.Replace("</LinkedServices>", onDemand + "\n      </LinkedServices>"), AdfBuildMode.MultipleJsonFiles | AdfBuildMode.ArmTemplate);

            Assert.Empty(_context.ValidationReporter.Errors);
            var additional = Read(Path.Combine(output, "linkedService", "OnDemand.json"))["properties"]["typeProperties"]["additionalLinkedServices"];
            // The additional services keep their Biml order, and each is written as a
            // LinkedServiceReference.
            Assert.Equal(new[] { "Warehouse:LinkedServiceReference", "Vault:LinkedServiceReference" }, additional.Select(a => a["referenceName"] + ":" + a["type"]));
            var resources = Read(Path.Combine(output, "ArmTemplate", "arm_template.json"))["resources"].ToDictionary(r => (string)r["name"]);
            // Additional services are dependencies too, so Vault must appear in OnDemand's
            // dependsOn.
            Assert.Contains("[concat(variables('factoryId'), '/linkedServices/Vault')]", resources["[concat(parameters('factoryName'), '/OnDemand')]"]["dependsOn"].Select(d => (string)d));
        }

        /// <summary>With no key supplied, the function bridge key is a fresh secret, not one made from the unique string that also names the public resources.</summary>
        [Fact]
        public void FunctionBridgeKeyIsNotDerivedFromTheUniqueString()
        {
            // Seeds the builder with an open object that already holds factoryName and lets
            // EmitArmParameters append to it. The builder then closes the object and reads
            // FunctionKey under BimlFlexAzureFunctionBridgeSettings. Parsing succeeds only if the
            // appended text continues that object.
            Func<string, string> parameterKey = key =>
            {
                var builder = new System.Text.StringBuilder("{\"factoryName\":{}");
                Ixvatro.Biml.AdfEmitter.IR.ArmTemplate.BimlFlexAzureFunctionBridgeEmitter.EmitArmParameters(builder, null, key, "18c2f0a1b3");
                return (string)JObject.Parse(builder.Append("}").ToString())["BimlFlexAzureFunctionBridgeSettings"]["value"]["FunctionKey"];
            };
            // Builds an emitter Context, takes the last generic ARM resource and reads its value
            // type property as the key.
            Func<string> resourceKey = () =>
            {
                var context = new Ixvatro.Biml.AdfEmitter.IR.Context(_context, _directory, AdfVersion.Native, false, true);
                var keyResource = Ixvatro.Biml.AdfEmitter.IR.ArmTemplate.BimlFlexAzureFunctionBridgeEmitter.GetGenericArmResources(context, null, null, "18c2f0a1b3").Last();
                return keyResource.Properties.Properties.OfType<Ixvatro.Biml.AdfEmitter.Model.TypeProperty>().Single(p => p.Name == "value").Value;
            };

            // The three cases are a null key, a blank key and the resource's key. In each the key
            // must not contain the fixed string passed with it, must be at least 32 characters,
            // and must differ on a second call.
            foreach (var key in new Func<string>[] { () => parameterKey(null), () => parameterKey(" "), resourceKey })
            {
                var first = key();
                Assert.DoesNotContain("18c2f0a1b3", first);
                Assert.True(first.Length >= 32);
                Assert.NotEqual(first, key());
            }
            // A supplied key is used exactly as given.
            Assert.Equal("supplied", parameterKey("supplied"));
        }

        [Fact]
        public void LinkedTemplatesFollowTheDependencyWaves()
        {
            // The two tags name the storage account and container for linked templates, and they
            // become the first child of DataFactory.
            var tags = "<Annotations><Annotation AnnotationType=\"Tag\" Tag=\"AzureDeploymentAccountName\">store</Annotation><Annotation AnnotationType=\"Tag\" Tag=\"AzureDeploymentContainer\">arm</Annotation></Annotations>";
            var output = Path.Combine(Run(Factory.Replace("<DataFactory Name=\"Sales\">", "<DataFactory Name=\"Sales\">" + tags), AdfBuildMode.ArmTemplate), "ArmTemplate");

            // the factory; what needs only the factory; what needs those (Warehouse: its runtime and vault; OrdersCsv: Lake); Orders (Warehouse)
            var waves = Enumerable.Range(0, 4).Select(i => Read(Path.Combine(output, "ArmTemplate_" + i + ".json"))["resources"].Select(r => (string)r["name"]).ToList()).ToList();
            // Wave 0 holds the factory alone.
            Assert.Equal(new[] { "[parameters('factoryName')]" }, waves[0]);
            // Wave 1 holds the other four resources that need only the factory: both runtimes,
            // Vault, and Lake, whose runtime is external.
            Assert.Equal(4, waves[1].Count);
            Assert.Equal(new[] { "[concat(parameters('factoryName'), '/Warehouse')]", "[concat(parameters('factoryName'), '/OrdersCsv')]" }, waves[2]);
            Assert.Equal(new[] { "[concat(parameters('factoryName'), '/Orders')]" }, waves[3]);
            var master = Read(Path.Combine(output, "ArmTemplate_master.json"));
            // The fourth master resource, the wave 3 deployment, depends on nothing but the wave 2
            // deployment.
            Assert.Equal("[resourceId('Microsoft.Resources/deployments', 'Sales_ArmTemplate_2')]", master["resources"][3]["dependsOn"].Single());
            // The account and container tags combine into the blob container URI that the linked
            // templates are read from.
            Assert.Equal("https://store.blob.core.windows.net/arm", Read(Path.Combine(output, "ArmTemplateParameters_master.json"))["parameters"]["linkedTemplateContainerUri"]["value"]);
        }

        [Fact]
        public void NormalizeJsonIndentsKeepsTheLastOfARepeatedNameAndReportsBadJson()
        {
            // The repeated "a" keeps its last value, 2, and the trailing comma is accepted; the
            // output uses two-space indents and Environment.NewLine.
            Assert.Equal("{\n  \"a\": 2\n}".Replace("\n", Environment.NewLine), Ixvatro.Biml.AdfEmitter.IR.DataFactoryManager.NormalizeJson("{ \"a\": 1, \"a\": 2, }"));
            // Bad JSON raises no exception: the result starts with "error: " and ends with "Json:"
            // followed by the input as given.
            Assert.StartsWith("error: ", Ixvatro.Biml.AdfEmitter.IR.DataFactoryManager.NormalizeJson("{ \"a\": "));
            Assert.EndsWith("Json:\n{ \"a\": ", Ixvatro.Biml.AdfEmitter.IR.DataFactoryManager.NormalizeJson("{ \"a\": "));
        }
    }
}
