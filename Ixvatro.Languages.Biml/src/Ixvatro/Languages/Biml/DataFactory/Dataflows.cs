/*
 * Defines the markup nodes for data-flow sources and sinks, the output streams they write, and the
 * column mappings used between them. The abstract source/sink base holds schema-drift, partition
 * and schema-validation settings bound from markup attributes, each starting at a fixed text
 * default. Subclasses call RegisterNewOutputStream to create each named stream under the node and
 * define its symbol, so other nodes can refer to it by name. A stream's StreamName is derived from
 * its parent node, which is how the stream is named in data-flow script lines.
 */
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.DataFactory
{
    /// <summary>A data-flow source or sink (AstAdfDataflowNodes.cs, and the generated AstAdfDataflowDatasetSourceNode and AstAdfDataflowDatasetSinkNode).</summary>
    public abstract class AstAdfDataflowDatasetBaseNode : AstNamedNode
    {
        protected AstAdfDataflowDatasetBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// The setting is kept as the text "true" or "false" rather than a bool, so the property
        /// holds whatever text the markup gives.
        /// </summary>
        [AstXNameBinding] public string AllowSchemaDrift { get; set; } = AllowSchemaDriftDefaultValue;
        /// <summary>
        /// Starts at the text "Unset" rather than null, so a node without the attribute still has a
        /// value to read.
        /// </summary>
        [AstXNameBinding] public string PartitionOption { get; set; } = "Unset";
        [AstXNameBinding] public AstAdfDataflowPartitionSettingsBaseNode PartitionSettings { get; set; }
        [AstXNameBinding] public string ValidateSchema { get; set; } = ValidateSchemaDefaultValue;
        /// <summary>
        /// The defaults are read-only properties returning constant text; the DataflowOverrideType
        /// variants give the same values as the plain defaults.
        /// </summary>
        public static string AllowSchemaDriftDefaultValue => "true";
        public static string AllowSchemaDriftDataflowOverrideTypeDefaultValue => "true";
        public static string ValidateSchemaDefaultValue => "false";
        public static string ValidateSchemaDataflowOverrideTypeDefaultValue => "false";

        /// <summary>The output streams of the node, each named for its scoped name under the node.</summary>
        public VulcanCollection<AstAdfDataflowOutputStreamNode> OutputStreams { get; private set; }

        /// <summary>Adds an output stream of the given name and enters it in the symbol table.</summary>
        protected AstAdfDataflowOutputStreamNode RegisterNewOutputStream(string name)
        {
            // The collection is created on the first registration, so OutputStreams stays null on
            // a node that never registers a stream; parent and property name tie the collection to
            // this node.
            OutputStreams = OutputStreams ?? new VulcanCollection<AstAdfDataflowOutputStreamNode> { ParentItem = this, PropertyName = "OutputStreams" };
            var stream = new AstAdfDataflowOutputStreamNode(this) { Name = name };
            OutputStreams.Add(stream);
            // No check for an existing name is made, so registering the same name twice adds two
            // streams.
            stream.DefineSymbol();
            return stream;
        }
    }

    public class AstAdfDataflowOutputStreamNode : AstNamedNode
    {
        public AstAdfDataflowOutputStreamNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>The stream's name in data-flow script lines: the name of the source or transformation writing it, split@condition for a conditional split's output.</summary>
        public string StreamName
        {
            // A stream "High" on a conditional split named "Split1" gives "Split1@High"; under any
            // other named parent every stream gives just the parent's name, and under a parent
            // that is not a named node the result is null.
            get { return ParentItem is AstAdfDataflowConditionalSplitTransformationNode split ? split.Name + "@" + Name : (ParentItem as AstNamedNode)?.Name; }
        }
    }

    public abstract class AstAdfDataflowComponentColumnBaseNode : AstNode
    {
        protected AstAdfDataflowComponentColumnBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    /// <summary>
    /// Maps one named source column straight to one named target column.
    /// </summary>
    [AstXNameBinding("FixedMapping")]
    public class AstAdfDataflowFixedMappingColumnNode : AstAdfDataflowComponentColumnBaseNode
    {
        public AstAdfDataflowFixedMappingColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding] public string SourceColumn { get; set; }
        [AstXNameBinding] public string TargetColumn { get; set; }
    }

    /// <summary>
    /// Selects source columns by a name expression or regular expression and names the targets by
    /// an expression.
    /// </summary>
    [AstXNameBinding("RuleMapping")]
    public class AstAdfDataflowRuleMappingColumnNode : AstAdfDataflowComponentColumnBaseNode
    {
        public AstAdfDataflowRuleMappingColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding] public AstAdfDataflowExpressionNode SourceColumnNameExpression { get; set; }
        [AstXNameBinding] public AstAdfDataflowExpressionNode SourceColumnNameRegEx { get; set; }
        [AstXNameBinding] public AstAdfDataflowExpressionNode TargetColumnNameExpression { get; set; }
    }
}
