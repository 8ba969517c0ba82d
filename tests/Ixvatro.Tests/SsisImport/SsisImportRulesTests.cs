/*
 * Checks SSIS import rules through the importer's public entry points and one internal helper
 * reached by reflection. The rules covered are reading an older-format package file end to end, a
 * generic element lookup's fallback, name-filter precedence in the enhanced options, and how
 * import results register packages with clashing names. Each test builds its own inputs (a
 * temporary .dtsx file, an XElement, or AST nodes under a fresh AstRootNode) and checks only what
 * comes back. The tests therefore share no state and can run in any order.
 */
using System.IO;
using System.Linq;
using Ixvatro.Biml.SsisImporter;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;
using Xunit;

namespace Ixvatro.Tests.SsisImport
{
    public class SsisImportRulesTests
    {
        /// <summary>The older package layout (format 3): settings as DTS:Property elements, children without wrapper elements, constraints by DTSID.</summary>
        private const string Package2008 = @"<?xml version=""1.0""?>
<DTS:Executable xmlns:DTS=""www.microsoft.com/SqlServer/Dts"" DTS:ExecutableType=""SSIS.Package.2"">
  <DTS:Property DTS:Name=""PackageFormatVersion"">3</DTS:Property>
  <DTS:Property DTS:Name=""ObjectName"">Nightly</DTS:Property>
  <DTS:Property DTS:Name=""DTSID"">{C2D0A2E1-0000-4000-8000-000000000001}</DTS:Property>
  <DTS:ConnectionManager>
    <DTS:Property DTS:Name=""ObjectName"">Dw</DTS:Property>
    <DTS:Property DTS:Name=""DTSID"">{C2D0A2E1-0000-4000-8000-000000000002}</DTS:Property>
    <DTS:Property DTS:Name=""CreationName"">OLEDB</DTS:Property>
    <DTS:ObjectData><DTS:ConnectionManager><DTS:Property DTS:Name=""ConnectionString"">Data Source=127.0.0.1;Initial Catalog=Dw;</DTS:Property></DTS:ConnectionManager></DTS:ObjectData>
  </DTS:ConnectionManager>
  <DTS:Variable>
    <DTS:Property DTS:Name=""Namespace"">User</DTS:Property>
    <DTS:Property DTS:Name=""ObjectName"">Day</DTS:Property>
    <DTS:VariableValue DTS:DataType=""8"">Monday</DTS:VariableValue>
  </DTS:Variable>
  <DTS:Executable DTS:ExecutableType=""STOCK:SEQUENCE"">
    <DTS:Property DTS:Name=""ObjectName"">Steps</DTS:Property>
    <DTS:Executable DTS:ExecutableType=""Microsoft.SqlServer.Dts.Tasks.ExecuteSQLTask.ExecuteSQLTask, Microsoft.SqlServer.SQLTask, Version=10.0.0.0"">
      <DTS:Property DTS:Name=""ObjectName"">First</DTS:Property>
      <DTS:Property DTS:Name=""DTSID"">{C2D0A2E1-0000-4000-8000-000000000003}</DTS:Property>
      <DTS:ObjectData><SQLTask:SqlTaskData SQLTask:Connection=""{C2D0A2E1-0000-4000-8000-000000000002}"" SQLTask:SqlStatementSource=""EXEC dbo.One"" xmlns:SQLTask=""www.microsoft.com/sqlserver/dts/tasks/sqltask"" /></DTS:ObjectData>
    </DTS:Executable>
    <DTS:Executable DTS:ExecutableType=""Microsoft.SqlServer.Dts.Tasks.ExecuteSQLTask.ExecuteSQLTask, Microsoft.SqlServer.SQLTask, Version=10.0.0.0"">
      <DTS:Property DTS:Name=""ObjectName"">Second</DTS:Property>
      <DTS:Property DTS:Name=""DTSID"">{C2D0A2E1-0000-4000-8000-000000000004}</DTS:Property>
      <DTS:ObjectData><SQLTask:SqlTaskData SQLTask:Connection=""{C2D0A2E1-0000-4000-8000-000000000002}"" SQLTask:SqlStatementSource=""EXEC dbo.Two"" xmlns:SQLTask=""www.microsoft.com/sqlserver/dts/tasks/sqltask"" /></DTS:ObjectData>
    </DTS:Executable>
    <DTS:PrecedenceConstraint>
      <DTS:Property DTS:Name=""Value"">1</DTS:Property>
      <DTS:Executable IDREF=""{C2D0A2E1-0000-4000-8000-000000000003}"" DTS:IsFrom=""-1"" />
      <DTS:Executable IDREF=""{C2D0A2E1-0000-4000-8000-000000000004}"" DTS:IsFrom=""0"" />
    </DTS:PrecedenceConstraint>
  </DTS:Executable>
</DTS:Executable>";

        [Fact]
        public void OlderPackageLayoutReadsLikeTheNewer()
        {
            // The package is written to its own temporary directory so the importer reads a real
            // file path. That directory is deleted as soon as Import returns, before any assertion
            // runs.
            var path = Path.Combine(Directory.CreateTempSubdirectory("ssis2008").FullName, "Nightly.dtsx");
            File.WriteAllText(path, Package2008);
            var status = new ImportStatus();
            // DtsxFilePaths = { path } is a collection initializer, so the path is added to the
            // collection the options object already holds rather than replacing it. Packages come
            // back in the results, while errors are gathered in the status object passed
            // alongside.
            var results = Importer.Import(new Ixvatro.SsisImportOptions { DtsxFilePaths = { path }, AstRootNode = new AstRootNode(null) }, status);
            Directory.Delete(Path.GetDirectoryName(path), true);

            Assert.Empty(status.Errors);
            var package = Assert.Single(results.Packages);
            Assert.Equal("Nightly", package.Name);
            // No LocaleID: a package takes the default language, not Unknown.
            Assert.Equal(Ixvatro.Languages.Biml.Cube.Language.Default, package.Language);
            Assert.Equal("Monday", Assert.Single(package.Variables).Value);
            // The sequence container holds both SQL tasks in document order, so index 0 is First
            // and index 1 is Second. The precedence constraint is declared inside the container,
            // next to the tasks it links.
            var steps = Assert.IsType<AstContainerTaskNode>(Assert.Single(package.Tasks));
            var second = Assert.IsType<AstExecuteSqlTaskNode>(steps.Tasks[1]);
            // The task names its connection only by the connection manager's DTSID. This assertion
            // checks that the ID was resolved to the imported OLE DB connection, with the
            // connection string read from the nested ObjectData property.
            Assert.Equal("Data Source=127.0.0.1;Initial Catalog=Dw;", Assert.IsType<AstOleDbConnectionNode>(second.Connection).ConnectionString);
            var input = Assert.Single(second.PrecedenceConstraints.Inputs);
            // The constraint's two IDREF children name the tasks by DTSID, and IsFrom tells which
            // one is the source. The input must be the very OutputPath object of First, not an
            // equal copy, and the constraint's Value of 1 must come back as Failure.
            Assert.Same(steps.Tasks[0].OutputPath, input.OutputPath);
            Assert.Equal(TaskEvaluationOperationValue.Failure, input.EvaluationValue);
        }

        [Fact]
        public void MissingChildElementGivesTheDefaultAskedFor()
        {
            // Utility is found by name in the importer's assembly. Single picks the only
            // GetElementValue overload with three parameters and throws if there is none or more
            // than one. MakeGenericMethod closes it over int, so it takes the element, the child
            // name and the fallback.
            var method = typeof(ImportStatus).Assembly.GetType("Ixvatro.Biml.SsisImporter.Utility").GetMethods().Single(i => i.Name == "GetElementValue" && i.GetParameters().Length == 3).MakeGenericMethod(typeof(int));
            var element = System.Xml.Linq.XElement.Parse("<Request><Timeout>30</Timeout></Request>");

            // Timeout exists and parses to 30, so the fallback 5 is ignored, while the absent
            // Retries gives back the fallback 5 rather than 0 or an exception. The explicit XName
            // casts are needed because reflection's Invoke applies no implicit string-to-XName
            // conversion.
            Assert.Equal(30, method.Invoke(null, new object[] { element, (System.Xml.Linq.XName)"Timeout", 5 }));
            Assert.Equal(5, method.Invoke(null, new object[] { element, (System.Xml.Linq.XName)"Retries", 5 }));
        }

        [Fact]
        public void NameFiltersOfAKindComeBeforeTheAssetFilters()
        {
            var root = new AstRootNode(null);
            var package = new AstPackageNode(root) { Name = "Load" };
            var connection = new AstOleDbConnectionNode(root) { Name = "Dw" };
            // Only the general asset filter and an exclusion naming a different package are set at
            // first, so both the package and the connection pass.
            var options = new EnhancedSsisImportOptions { IncludedAssetNames = new[] { "Dw" }, ExcludedPackageNames = new[] { "Other" } };

            Assert.True(options.IsValid(package));
            Assert.True(options.IsValid(connection));
            // Once connection-specific lists exist they decide for connections, even though
            // IncludedAssetNames still lists Dw. Dw is both included and excluded, and it is
            // rejected, so exclusion wins.
            options.ExcludedConnectionNames = new[] { "Dw" };
            options.IncludedConnectionNames = new[] { "Dw" };
            Assert.False(options.IsValid(connection));
            // An empty, non-null package include list admits no package. Load is rejected although
            // nothing excludes it and the asset filter never named it either.
            options.IncludedPackageNames = new string[0];
            Assert.False(options.IsValid(package));
        }

        [Fact]
        public void ClashingNamesAreRenamedAndEqualItemsReused()
        {
            var root = new AstRootNode(null);
            // The root already holds a Load with MaxConcurrentExecutables 2. Because the results
            // object is built over this root, packages already in the root are matched when new
            // ones are registered.
            root.Packages.Add(new AstPackageNode(root) { Name = "Load", MaxConcurrentExecutables = 2 });
            var results = new SsisImportResults(new Ixvatro.SsisImportOptions { AstRootNode = root });

            // A package equal in name and settings to one already held is not added; the existing
            // instance is returned, checked by reference.
            Assert.Same(root.Packages[0], results.RegisterPackage(new AstPackageNode(root) { Name = "Load", MaxConcurrentExecutables = 2 }));
            // Same name but a different setting: the newcomer takes the first free numbered name,
            // Load1, and records its previous name in a tag.
            var renamed = results.RegisterPackage(new AstPackageNode(root) { Name = "Load", MaxConcurrentExecutables = 4 });
            Assert.Equal("Load1", renamed.Name);
            Assert.Equal("Load", renamed.GetTag("Ixvatro.Biml.SsisImporter.OriginalName"));
            // A later package named Load with the same settings as Load1 resolves to that renamed
            // instance, so renamed packages are matched too. A third variant, with 8, takes the
            // next number, Load2.
            Assert.Same(renamed, results.RegisterPackage(new AstPackageNode(root) { Name = "Load", MaxConcurrentExecutables = 4 }));
            Assert.Equal("Load2", results.RegisterPackage(new AstPackageNode(root) { Name = "Load", MaxConcurrentExecutables = 8 }).Name);
        }
    }
}
