/*
 * Checks that package XML parts survive a trip through the node model. Each test writes XML to its
 * own temp file, parses it into a node of a given root type and writes the node back. Results are
 * compared through Canonical, which ignores whitespace, attribute order and value case. The edit
 * tests first change a collection or property in memory, then call EmitXmlForAction to carry that
 * change into the node's BimlFile.Document. They then parse that document's text again from a
 * second file, so any change the document did not receive shows up as a mismatch.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Ixvatro.Biml.DacpacEmitter.Model;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Xml;
using Xunit;

namespace Ixvatro.Tests.Dacpac
{
    /// <summary>The package model: a package's model.xml and Origin.xml read into nodes and written back.</summary>
    public class DacpacModelTests : IDisposable
    {
        /// <summary>
        /// Passed to LanguageSettings in Read so the parser matches elements in this default
        /// namespace, which every sample document declares on its root.
        /// </summary>
        private const string Namespace = "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02";

        /// <summary>model.xml as the model writes it: every list inside its wrapper element (Elements, Properties, Relationships, References, ...).</summary>
        private const string ModelXml = @"<DataSchemaModel FileFormatVersion=""1.2"" SchemaVersion=""2.9"" DspName=""Sql150DatabaseSchemaProvider"" CollationLcid=""1033"" CollationCaseSensitive=""False"" xmlns=""http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"">
  <Model>
    <Elements>
      <Element Type=""SqlSchema"" Name=""[crm]"">
        <Relationships>
          <Relationship Name=""Authorizer""><Entry><References><Reference ExternalSource=""BuiltIns"" Name=""[dbo]"" /></References></Entry></Relationship>
        </Relationships>
      </Element>
      <Element Type=""SqlTable"" Name=""[crm].[Region]"">
        <Properties><Property Name=""IsAnsiNullsOn"" Value=""True"" /></Properties>
        <Relationships>
          <Relationship Name=""Columns"">
            <Entry>
              <Elements>
                <Element Type=""SqlSimpleColumn"" Name=""[crm].[Region].[RegionId]"">
                  <Properties><Property Name=""IsNullable"" Value=""False"" /></Properties>
                  <Relationships>
                    <Relationship Name=""Type""><Entry><References><Reference ExternalSource=""BuiltIns"" Name=""[int]"" /></References></Entry></Relationship>
                  </Relationships>
                </Element>
              </Elements>
            </Entry>
          </Relationship>
          <Relationship Name=""Schema""><Entry><References><Reference Name=""[crm]"" /></References></Entry></Relationship>
        </Relationships>
      </Element>
    </Elements>
  </Model>
  <Header>
    <CustomData Category=""AnsiNulls""><Metadatas><Metadata Name=""AnsiNulls"" Value=""True"" /></Metadatas></CustomData>
  </Header>
</DataSchemaModel>";

        /// <summary>
        /// Holds nested groups and leaf text values; Canonical compares leaf text, so every value
        /// here must come back unchanged.
        /// </summary>
        private const string OriginXml = @"<DacOrigin xmlns=""http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"">
  <PackageProperties>
    <Version>3.0.0.0</Version>
    <ContainsExportedData>false</ContainsExportedData>
  </PackageProperties>
  <Operation>
    <Identity>5f3c2a1e-0000-4000-8000-000000000001</Identity>
    <Start>2024-01-02T03:04:05.0000000+00:00</Start>
    <End>2024-01-02T03:04:06.0000000+00:00</End>
    <ProductName>bimlc</ProductName>
    <ProductVersion>1.0.0.0</ProductVersion>
    <ProductSchema>http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02</ProductSchema>
  </Operation>
  <Server>
    <ObjectCounts>
      <PrimaryKeyConstraint>2</PrimaryKeyConstraint>
      <Table>2</Table>
    </ObjectCounts>
  </Server>
  <ExportStatistics>
    <SourceDatabaseSize>3</SourceDatabaseSize>
  </ExportStatistics>
  <Checksums>
    <Checksum Uri=""/model.xml"">0A1B2C3D</Checksum>
  </Checksums>
</DacOrigin>";

        /// <summary>
        /// The smallest part: a root with only leaf text children.
        /// </summary>
        private const string DacMetadataXml = @"<DacType xmlns=""http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"">
  <Version>1.0.0.0</Version>
  <Description>Sales database</Description>
  <Name>Sales</Name>
</DacType>";

        /// <summary>A refactor log as the model writes it (each operation's properties inside its Properties wrapper).</summary>
        private const string RefactorLogXml = @"<Operations Version=""1.0"" xmlns=""http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"">
  <Operation Name=""Rename Refactor"" Key=""0f5e2a1c-0000-4000-8000-000000000002"" ChangeDateTime=""01/02/2024 03:04:05"">
    <Properties>
      <Property Name=""ElementName"" Value=""[crm].[Region].[Id]"" />
      <Property Name=""NewName"" Value=""RegionId"" />
    </Properties>
  </Operation>
  <Operation Name=""Move Schema"" Key=""0f5e2a1c-0000-4000-8000-000000000003"" ChangeDateTime=""01/03/2024 03:04:05"" />
  <Operation Name=""Rename Refactor"" Key=""0f5e2a1c-0000-4000-8000-000000000004"" ChangeDateTime=""01/04/2024 03:04:05"" />
</Operations>";

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own directory and file
        /// names can repeat across tests.
        /// </summary>
        private readonly string _directory = Directory.CreateTempSubdirectory("dacpac").FullName;

        public void Dispose()
        {
            // Recursive, so the files written by Read go with the directory.
            Directory.Delete(_directory, true);
        }

        /// <summary>Reads the file the test writes into a new node of the root type, as the framework parser hands it over.</summary>
        private AstNode Read(Type rootType, string fileName, string xml)
        {
            // The XML goes through a real file so the BimlFile carries a path and a document
            // loaded from it.
            var path = Path.Combine(_directory, fileName);
            File.WriteAllText(path, xml);
            // SetLineInfo keeps line positions on the loaded elements.
            var document = XDocument.Load(path, LoadOptions.SetLineInfo);
            var node = AstNode.Instantiate(rootType, null);
            // The edit tests later read log.BimlFile.Document and model.BimlFile.Document, so this
            // is the document their edits must reach.
            node.BimlFile = new BimlFile(path, XmlIRDocumentType.ModelFile, document);
            // Maps the new node to the document's root element, which ties the in-memory node to
            // the XML it came from.
            node.XmlMapping = new XmlMapping(document.Root, null, node.BimlFile);
            // Fills the node from the root element, with a fresh UnboundReferences for each read
            // so nothing carries over between reads.
            AstParser.ParseElement(document.Root, node, node.BimlFile, new UnboundReferences(), new LanguageSettings(Namespace, rootType), false);
            return node;
        }

        private static string Write(AstNode node)
        {
            var builder = new CulturedStringBuilder();
            // Serialises the whole node tree, starting at indent level 0, into the builder.
            node.GetBimlFragment(builder, 0, true);
            return builder.ToString();
        }

        [Theory]
        [InlineData(typeof(DataSchemaModel), "model.xml", ModelXml)]
        [InlineData(typeof(DacOrigin), "Origin.xml", OriginXml)]
        [InlineData(typeof(DacType), "DacMetadata.xml", DacMetadataXml)]
        public void PackagePartIsReadAndWrittenBackWithTheSameContent(Type rootType, string fileName, string xml)
        {
            var node = Read(rootType, fileName, xml);
            var written = Write(node);

            // Whitespace and attribute order may differ, but a dropped element, attribute or text
            // fails here.
            Assert.Equal(Canonical(XElement.Parse(xml)), Canonical(XElement.Parse(written)));

            // The JSON form holds the same top-level children.
            using var json = System.Text.Json.JsonDocument.Parse("{" + node.GetExternalJson() + "}");
            // Each top-level child name is looked up as a camel-cased JSON property:
            // "PackageProperties" becomes "packageProperties" and "Model" becomes "model". The
            // braces wrap the members that GetExternalJson returns into an object, and the element
            // name is the failure message.
            Assert.All(XElement.Parse(xml).Elements(), i => Assert.True(json.RootElement.TryGetProperty(char.ToLowerInvariant(i.Name.LocalName[0]) + i.Name.LocalName.Substring(1), out _), i.Name.LocalName));
        }

        /// <summary>A refactor log is read and written back; an edit of its operations goes into its document, which reads back as the model writes it.</summary>
        [Fact]
        public void RefactorLogIsReadAndWrittenBackWithItsEdits()
        {
            // The operations are written with keys ending 002, 003 and 004, in that order.
            var log = (OperationsType)Read(typeof(OperationsType), "Sales.refactorlog", RefactorLogXml);
            Assert.Equal(Canonical(XElement.Parse(RefactorLogXml)), Canonical(XElement.Parse(Write(log))));

            // The first operation moves to the end, then the one now in the middle is removed, each change written into the document.
            log.OperationChildren.Move(0, 2);
            // The action carries the new index 2 and the old index 0 of the moved item.
            log.EmitXmlForAction(new AstEngineCollectionAction("OperationChildren", ActionType.Move, null, 2, null, 0));
            // Taken before RemoveAt because the Remove action must carry the item itself; here
            // that is the operation with key 004.
            var removed = log.OperationChildren[1];
            log.OperationChildren.RemoveAt(1);
            // The items removed, with the index they were removed from; the operations left are
            // 003 and 002.
            log.EmitXmlForAction(new AstEngineCollectionAction("OperationChildren", ActionType.Remove, null, -1, new[] { removed }, 1));

            // Parsing the document text again checks the XML, not the in-memory collection that
            // was edited directly.
            var reread = (OperationsType)Read(typeof(OperationsType), "Edited.refactorlog", log.BimlFile.Document.ToString());
            Assert.Equal(new[] { "0f5e2a1c-0000-4000-8000-000000000003", "0f5e2a1c-0000-4000-8000-000000000002" }, reread.OperationChildren.Select(i => i.Key));
            // A full comparison also checks that operation 002, which kept its Properties wrapper,
            // moved intact.
            Assert.Equal(Canonical(XElement.Parse(Write(log))), Canonical(XElement.Parse(Write(reread))));
        }

        /// <summary>Edits of a model go into its document: two adjacent elements removed in one action, and the entries of a relationship (which sit directly in its element) moved.</summary>
        [Fact]
        public void ModelEditsAreWrittenIntoItsDocument()
        {
            // The two schemas are adjacent so that one action can remove both. The two Entry
            // elements sit directly inside Relationship with no wrapper, unlike the lists inside
            // Elements.
            const string xml = @"<DataSchemaModel FileFormatVersion=""1.2"" SchemaVersion=""2.9"" DspName=""Sql150DatabaseSchemaProvider"" CollationLcid=""1033"" CollationCaseSensitive=""False"" xmlns=""http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"">
  <Model>
    <Elements>
      <Element Type=""SqlSchema"" Name=""[crm]"" />
      <Element Type=""SqlSchema"" Name=""[stage]"" />
      <Element Type=""SqlPrimaryKeyConstraint"" Name=""[crm].[PK_Region]"">
        <Relationships>
          <Relationship Name=""ColumnSpecifications"">
            <Entry><References><Reference Name=""[crm].[Region].[RegionId]"" /></References></Entry>
            <Entry><References><Reference Name=""[crm].[Region].[Code]"" /></References></Entry>
          </Relationship>
        </Relationships>
      </Element>
    </Elements>
  </Model>
</DataSchemaModel>";
            var model = (DataSchemaModel)Read(typeof(DataSchemaModel), "model.xml", xml);
            var elements = model.Model.Elements;
            // Captured before removal so the action can name both removed items.
            var removed = new[] { elements[0], elements[1] };
            // The second RemoveAt also uses index 0 because the first removal shifts [stage] down
            // to index 0.
            elements.RemoveAt(0);
            elements.RemoveAt(0);
            // One Remove action, starting at index 0, covers both removed elements.
            model.Model.EmitXmlForAction(new AstEngineCollectionAction("Elements", ActionType.Remove, null, -1, removed, 0));
            // After the removals the primary key constraint is at index 0, and
            // ColumnSpecifications is its only relationship.
            var relationship = elements[0].Relationships[0];
            // With only two entries this swaps them, putting the Code reference before the
            // RegionId reference.
            relationship.Entries.Move(0, 1);
            relationship.EmitXmlForAction(new AstEngineCollectionAction("Entries", ActionType.Move, null, 1, null, 0));

            // Parsing again shows whether both edits landed in the document.
            var reread = (DataSchemaModel)Read(typeof(DataSchemaModel), "Edited.xml", model.BimlFile.Document.ToString());
            Assert.Equal(Canonical(XElement.Parse(Write(model))), Canonical(XElement.Parse(Write(reread))));
        }

        /// <summary>A new child put in place of an existing element is bound to the element that replaces it, so a later edit of the child goes into the document.</summary>
        [Fact]
        public void EditOfAChildPutInPlaceOfAnElementIsWrittenIntoTheDocument()
        {
            // The sample's Server holds ObjectCounts with Table set to 2.
            var origin = (DacOrigin)Read(typeof(DacOrigin), "Origin.xml", OriginXml);
            // A new, empty ObjectCounts created with Server as its parent.
            var counts = new ObjectCounts(origin.Server);
            origin.Server.ObjectCounts = counts;
            // The property action writes the new child in place of the existing ObjectCounts
            // element.
            origin.Server.EmitXmlForAction(new AstEnginePropertyAction("ObjectCounts"));
            counts.Table = 5;
            // This edit reaches the document only if the new node was bound to the element that
            // the previous step wrote.
            counts.EmitXmlForAction(new AstEnginePropertyAction("Table"));

            var reread = (DacOrigin)Read(typeof(DacOrigin), "Edited.xml", origin.BimlFile.Document.ToString());
            // Reading 5 rather than the original 2 shows that the second edit was written into the
            // element that replaced the old one.
            Assert.Equal(5, reread.Server.ObjectCounts.Table);
        }

        /// <summary>Element names, attributes (sorted) and texts, whitespace and boolean case aside.</summary>
        private static string Canonical(XElement element)
        {
            // Namespace declarations are skipped and values are lowercased, so "False" and "false"
            // compare equal. Sorting by name removes any dependence on attribute order.
            var attributes = element.Attributes().Where(i => !i.IsNamespaceDeclaration).OrderBy(i => i.Name.ToString()).Select(i => i.Name + "=" + i.Value.ToLowerInvariant());
            // Elements that have children contribute no text, because Value would join all the
            // text beneath them.
            var text = element.HasElements ? string.Empty : element.Value.Trim();
            return element.Name + "[" + string.Join(",", attributes) + "]" + text + "(" + string.Concat(element.Elements().Select(Canonical)) + ")";
        }
    }
}
