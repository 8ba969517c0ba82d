/*
 * Tests feed Biml source text through the default phase workflow and check the resulting AST: node
 * types, references bound across files, errors that are reported without stopping the run,
 * attribute round-trips through GetBimlFragment, scoped symbol lookup, and loading instance
 * metadata into wrapper objects. Run writes each document to a temporary directory, registers it
 * with XmlIR, executes the workflow and returns the bound root. ParseInto instead parses a single
 * element into one node without the workflow. Both report into the shared context's
 * ValidationReporter, so tests read errors and warnings from it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Ixvatro.Biml;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Engine.IR;
using Ixvatro.Flow.FlowFramework.Engine.Kernel;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Metadata;
using Ixvatro.Languages.Biml.Validation.PhaseWorkflows;
using Ixvatro.Utility.Common;
using Xunit;

namespace Ixvatro.Tests.Language
{
    /// <summary>The parse-and-bind phase, run as BimlRunner runs it behind the licence check.</summary>
    public class ParseAndBindTests : IDisposable
    {
        /// <summary>
        /// Namespace for every test document; one test also asserts that emitted fragments carry
        /// it.
        /// </summary>
        private const string Ns = "http://schemas.ixvatro.com/biml.xsd";
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own directory, which
        /// Dispose removes.
        /// </summary>
        private readonly string _directory = Directory.CreateTempSubdirectory("bimlparse").FullName;
        /// <summary>
        /// Collects the errors and warnings from Run and ParseInto; the tests assert on it once
        /// parsing is done.
        /// </summary>
        private readonly RunnableContext _context = new RunnableContext(new ValidationReporter());

        public void Dispose()
        {
            // The recursive delete also removes the .biml files that Run wrote.
            Directory.Delete(_directory, true);
        }

        private AstRootNode Run(params (string Name, XmlIRDocumentType Type, string Text)[] files)
        {
            // The schema is read as an embedded resource from the assembly that defines AstNode.
            var irXml = new XmlIR(_context, typeof(AstNode).Assembly.GetManifestResourceStream("Ixvatro.Languages.Biml.Biml.xsd"));
            foreach (var file in files)
            {
                var path = Path.Combine(_directory, file.Name);
                File.WriteAllText(path, file.Text);
                // Each file is written to disk first because AddXml takes a path rather than the
                // text.
                irXml.AddXml(path, file.Type, false);
            }

            // TargetPath is set after the files are added; the check below requires the result to
            // carry this same settings dictionary object.
            irXml.CompilerSettings["TargetPath"] = Path.Combine(_directory, "out");

            // The workflow definitions are loaded from an embedded resource, and the default
            // workflow is picked by name.
            var loader = new PhaseWorkflowLoader(typeof(BimlResourcesRoot).Assembly, "Ixvatro.Biml.BimlPhaseWorkflows.xml", compilerSettings: null, runnableContext: _context);
            var result = Assert.IsType<AstIR>(loader.PhaseWorkflowsByName[loader.DefaultWorkflowName].ExecutePhaseWorkflowGraph(irXml));
            Assert.Same(irXml.CompilerSettings, result.CompilerSettings);
            return Assert.IsType<AstRootNode>(result.RootItem);
        }

        /// <summary>
        /// Builds a model named modelName with entity Table and property Schema, plus an instance
        /// named instanceName whose MetadataModelName is otherModel and whose data item Customers
        /// sets Schema to "sales". For example, Model("A", "UsesB", "B") defines model A but points
        /// its instance at B, so two such files refer to each other.
        /// </summary>
        private static string Model(string modelName, string instanceName, string otherModel)
        {
            return "<Biml xmlns=\"" + Ns + "\"><MetadataModels><MetadataModel Name=\"" + modelName + "\"><Entities><Entity Name=\"Table\"><Properties><Property Name=\"Schema\" /></Properties></Entity></Entities></MetadataModel></MetadataModels>"
                + "<MetadataInstances><MetadataInstance Name=\"" + instanceName + "\" MetadataModelName=\"" + otherModel + "\"><Entities><Entity MetadataModelEntityName=\"Table\"><DataItems><DataItem Name=\"Customers\"><Properties><Property PropertyName=\"Schema\" Value=\"sales\" /></Properties></DataItem></DataItems></Entity></Entities></MetadataInstance></MetadataInstances></Biml>";
        }

        [Fact]
        public void ModelAndIncludeReferringToEachOtherParseIntoOneBoundRoot()
        {
            var root = Run(("model.biml", XmlIRDocumentType.ModelFile, Model("A", "UsesB", "B")), ("include.biml", XmlIRDocumentType.ModelInclude, Model("B", "UsesA", "A")));

            Assert.Empty(_context.ValidationReporter.Errors);
            // Models appear in file order, so index 0 is A and index 1 is B.
            Assert.Equal(new[] { "A", "B" }, root.MetadataModels.Select(i => i.Name));
            var usesB = root.MetadataInstances.Single(i => i.Name == "UsesB");
            var usesA = root.MetadataInstances.Single(i => i.Name == "UsesA");
            Assert.Same(root.MetadataModels[1], usesB.MetadataModel);
            Assert.Same(root.MetadataModels[0], usesA.MetadataModel);
            // The bound instance keeps its source file and emit type, so nodes that came from the
            // include can still be told apart.
            Assert.EndsWith("include.biml", usesA.BimlFile.FilePath);
            Assert.Equal(XmlIRDocumentType.ModelInclude, usesA.BimlFile.EmitType);

            var property = usesB.Entities[0].DataItems[0].Properties[0];
            // The scoped name joins model, entity and property with dots: B.Table.Schema.
            Assert.Equal("B.Table.Schema", property.Property.ScopedName);
            Assert.Equal("sales", property.Value);
            // Binding also records a back-reference on the target model, naming the referencing
            // node and property.
            Assert.Contains(usesB.MetadataModel.References, i => i.ReferencingItem == usesB && i.PropertyName == "MetadataModel");
        }

        [Fact]
        public void UnresolvedReferenceAndMalformedFileAreErrorsAndTheRunGoesOn()
        {
            // broken.biml never closes MetadataModels, and model.biml names a model, Missing, that
            // does not exist.
            var root = Run(
                ("broken.biml", XmlIRDocumentType.ModelFile, "<Biml xmlns=\"" + Ns + "\">\n<MetadataModels>\n</Biml>"),
                ("model.biml", XmlIRDocumentType.ModelFile, "<Biml xmlns=\"" + Ns + "\">\n  <MetadataInstances>\n    <MetadataInstance Name=\"I\" MetadataModelName=\"Missing\" />\n  </MetadataInstances>\n</Biml>"));

            // Exactly two errors are reported, so the malformed file does not stop the binding of
            // the other file.
            Assert.Equal(2, _context.ValidationReporter.Errors.Count);
            var malformed = _context.ValidationReporter.Errors[0];
            Assert.EndsWith("broken.biml", malformed.FileName);
            Assert.Equal(3, malformed.Line);
            var unresolved = _context.ValidationReporter.Errors[1];
            Assert.Equal(ValidationCode.UnresolvedReference, unresolved.ValidationCode);
            Assert.EndsWith("model.biml", unresolved.FileName);
            Assert.Equal(3, unresolved.Line);
            Assert.Contains("'Missing'", unresolved.Message);
            Assert.Contains("'MetadataModel'", unresolved.Message);
            // The instance is still created; only its unresolved reference stays null.
            Assert.Null(Assert.Single(root.MetadataInstances).MetadataModel);
        }

        [Fact]
        public void GeneratedNodeAttributesRoundTripThroughParseAndBimlFragment()
        {
            var element = XElement.Parse("<LogSettings xmlns=\"" + Ns + "\" EnableReliableLogging=\"true\" LogLevel=\"warning\" />");
            // The node is parsed directly with a null parent, outside the workflow.
            var node = ParseInto(new AstAdfLogSettingsNode(null), element);

            Assert.True(node.EnableReliableLogging);
            // The lowercase "warning" parses to the enum member, and it is written back below as
            // "Warning".
            Assert.Equal(AdfLogSettingsLogLevel.Warning, node.LogLevel);
            // This is set by hand before GetBimlFragment; the emitted element name is then checked
            // against the parsed one.
            node.XmlMapping.PropertyName = "LogSettings";
            var builder = new CulturedStringBuilder();
            node.GetBimlFragment(builder, 0, true);
            var written = XElement.Parse(builder.ToString());
            Assert.Equal(element.Name, written.Name);
            Assert.Equal("true", (string)written.Attribute("EnableReliableLogging"));
            Assert.Equal("Warning", (string)written.Attribute("LogLevel"));

            builder = new CulturedStringBuilder();
            // A node built in code and never parsed still emits in the Biml namespace.
            new AstAdfGlobalParametersKeyValueNode(null) { Name = "P" }.GetBimlFragment(builder, 0, true);
            Assert.Equal(Ns, XElement.Parse(builder.ToString()).Name.NamespaceName);
        }

        [Fact]
        public void ElementsBecomeTheirNodeClassesAndReferencesResolveFromTheNearestScope()
        {
            // The source and the sink both name linked service Lake, and the sink reads
            // "Src.Output". The model holds an annotation and an Unknown child element.
            var root = Run(("factory.biml", XmlIRDocumentType.ModelFile,
                "<Biml xmlns=\"" + Ns + "\"><DataFactories><DataFactory Name=\"Adf\"><LinkedServices><AdfAzureBlobStorageLinkedService Name=\"Lake\" /></LinkedServices><Dataflows><MappingDataflow Name=\"Flow\">"
                + "<Sources><AdfDataflowInlineDelimitedSource Name=\"Src\" LinkedServiceName=\"Lake\" RowsLimit=\"10\"><Columns><Column Name=\"Id\" /></Columns></AdfDataflowInlineDelimitedSource></Sources>"
                + "<Sinks><AdfDataflowInlineDelimitedSink Name=\"Out\" LinkedServiceName=\"Lake\" InputStreamName=\"Src.Output\"><ColumnMappings><RuleMapping /><FixedMapping /></ColumnMappings></AdfDataflowInlineDelimitedSink></Sinks>"
                + "</MappingDataflow></Dataflows></DataFactory></DataFactories>"
                + "<MetadataModels><MetadataModel Name=\"M\"><Annotations><Annotation Tag=\"Owner\">data team</Annotation></Annotations><Entities><Unknown /></Entities></MetadataModel></MetadataModels></Biml>"));

            Assert.Empty(_context.ValidationReporter.Errors);
            var flow = root.DataFactories[0].Dataflows[0];
            var source = Assert.IsType<AstAdfDataflowInlineDelimitedSourceNode>(flow.Sources[0]);
            // RowsLimit stays the string "10".
            Assert.Equal("10", source.RowsLimit);
            Assert.Equal("Id", Assert.Single(source.Columns).Name);
            var sink = Assert.IsType<AstAdfDataflowInlineDelimitedSinkNode>(flow.Sinks[0]);
            // InputStreamName binds to the very object that is the source's OutputStream, and its
            // scoped name adds the factory and dataflow names.
            Assert.Same(source.OutputStream, sink.InputStream);
            Assert.Equal("Adf.Flow.Src.Output", sink.InputStream.ScopedName);
            // Each child of ColumnMappings becomes its own node class, in document order.
            Assert.IsType<AstAdfDataflowRuleMappingColumnNode>(sink.ColumnMappings[0]);
            Assert.IsType<AstAdfDataflowFixedMappingColumnNode>(sink.ColumnMappings[1]);

            var model = root.MetadataModels[0];
            Assert.Equal("data team", model.GetTag("Owner"));
            Assert.Null(model.GetTag("Missing"));
            // The Unknown element produces no entity and only a warning, which is why the error
            // list above is empty.
            Assert.Empty(model.Entities);
            Assert.Contains(_context.ValidationReporter.ValidationItems, i => i.Severity == Severity.Warning && i.Message.Contains("'Unknown'"));
        }

        [Fact]
        public void ScopedSearchPrefersTheNearestScopeAndFiltersByType()
        {
            // A bare root is used here; its SymbolTable is queried after parsing, without the
            // workflow.
            var root = new AstRootNode(null);
            // The model and its entity are both named Table, so the searches below depend on scope
            // and type.
            var outer = ParseInto(new AstMetadataModelNode(root), XElement.Parse("<MetadataModel xmlns=\"" + Ns + "\" Name=\"Table\"><Entities><Entity Name=\"Table\" /></Entities></MetadataModel>"));
            var entity = outer.Entities[0];

            // Searching from the entity for the entity type finds the entity itself.
            Assert.Same(entity, root.SymbolTable.ScopedSearch("Table", entity, typeof(AstMetadataModelEntityNode)));
            // Asking for the model type from the same place finds the enclosing model.
            Assert.Same(outer, root.SymbolTable.ScopedSearch("Table", entity, typeof(AstMetadataModelNode)));
            // A dotted, lowercase name searched from the root still finds the entity.
            Assert.Same(entity, root.SymbolTable.ScopedSearch("table.table", root, typeof(AstNamedNode)));
            // Relative to the model one segment is enough; relative to the root both segments are
            // needed.
            Assert.Equal("Table", XmlEmitter.GetLeastQualifiedName(entity, outer));
            Assert.Equal("Table.Table", XmlEmitter.GetLeastQualifiedName(entity, root));
            Assert.Null(root.SymbolTable.ScopedSearch("Other", entity, typeof(AstNamedNode)));
        }

        [Fact]
        public void MetadataProviderLoadsTheInstanceDataIntoTheModelWrapper()
        {
            var root = Run(("model.biml", XmlIRDocumentType.ModelFile, Model("A", "I", "A")));
            var wrapper = new ModelWrapper { AstMetadataModelNode = root.MetadataModels[0] };

            new BimlInstanceMetadataProvider<ModelWrapper>(root.MetadataInstances[0]).Load(wrapper);

            var entity = Assert.Single(wrapper.Entities);
            // CreateEntity receives the entity name Table, and the provider then sets Name to the
            // data item Customers.
            Assert.Equal(("Table", "Customers"), (entity.EntityName, entity.Name));
            Assert.Equal("sales", entity.Values["Schema"]);

            // This wrapper has no AstMetadataModelNode, and it ends up with no entities.
            var otherModelWrapper = new ModelWrapper();
            new BimlInstanceMetadataProvider<ModelWrapper>(root.MetadataInstances[0]).Load(otherModelWrapper);
            Assert.Empty(otherModelWrapper.Entities);
        }

        /// <summary>
        /// The BimlFile path is never written to disk, and the UnboundReferences created here is
        /// discarded after parsing.
        /// </summary>
        private T ParseInto<T>(T node, XElement element) where T : AstNode
        {
            var file = new BimlFile(Path.Combine(_directory, "x.biml"), XmlIRDocumentType.ModelFile, null);
            node.ParseInto(new ParserContext(element, node, file, new UnboundReferences(), AstParserPhase.BimlLanguageSettings, false, _context.ValidationReporter));
            return node;
        }

        /// <summary>
        /// Keeps every created entity in creation order so the tests can inspect it.
        /// </summary>
        private class ModelWrapper : IMetadataModelWrapperObject
        {
            public List<EntityWrapper> Entities { get; } = new List<EntityWrapper>();

            public IAstMetadataModelNode AstMetadataModelNode { get; set; }

            public IMetadataEntityWrapperObject CreateEntity(string entityName)
            {
                var entity = new EntityWrapper { EntityName = entityName };
                Entities.Add(entity);
                return entity;
            }
        }

        private class EntityWrapper : IMetadataEntityWrapperObject
        {
            public string EntityName { get; set; }

            public string Name { get; set; }

            public Dictionary<string, object> Values { get; } = new Dictionary<string, object>();

            public void SetPropertyValue(string propertyName, object value)
            {
                // Indexer assignment makes a repeated property name overwrite the earlier value
                // instead of throwing.
                Values[propertyName] = value;
            }
        }
    }
}
