using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.DataFactory
{
    public abstract class AstAdfDataflowDatasetBaseNode : AstNamedNode
    {
        protected AstAdfDataflowDatasetBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>The output streams of the node, each named for its scoped name under the node.</summary>
        public VulcanCollection<AstAdfDataflowOutputStreamNode> OutputStreams { get; private set; }

        /// <summary>Adds an output stream of the given name and enters it in the symbol table.</summary>
        protected AstAdfDataflowOutputStreamNode RegisterNewOutputStream(string name)
        {
            OutputStreams = OutputStreams ?? new VulcanCollection<AstAdfDataflowOutputStreamNode> { ParentItem = this, PropertyName = "OutputStreams" };
            var stream = new AstAdfDataflowOutputStreamNode(this) { Name = name };
            OutputStreams.Add(stream);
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
    }

    public abstract class AstAdfDataflowComponentColumnBaseNode : AstNode
    {
        protected AstAdfDataflowComponentColumnBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    [AstXNameBinding("FixedMapping")]
    public class AstAdfDataflowFixedMappingColumnNode : AstAdfDataflowComponentColumnBaseNode
    {
        public AstAdfDataflowFixedMappingColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    [AstXNameBinding("RuleMapping")]
    public class AstAdfDataflowRuleMappingColumnNode : AstAdfDataflowComponentColumnBaseNode
    {
        public AstAdfDataflowRuleMappingColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }
}
