using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.DataFactory
{
    /// <summary>&lt;DataFactory Name=""&gt; under &lt;DataFactories&gt;: the Data Factory objects.</summary>
    public class AstAdfDataFactoryNode : AstNamedNode
    {
        public AstAdfDataFactoryNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("LinkedService")]
        public VulcanCollection<AstAdfLinkedServiceBaseNode> LinkedServices { get; private set; }

        [AstXNameBinding("Dataset")]
        public VulcanCollection<AstAdfDatasetBaseNode> Datasets { get; private set; }

        [AstXNameBinding("MappingDataflow")]
        public VulcanCollection<AstAdfMappingDataflowNode> Dataflows { get; private set; }
    }

    public class AstAdfMappingDataflowNode : AstNamedNode
    {
        public AstAdfMappingDataflowNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Source")]
        public VulcanCollection<AstAdfDataflowDatasetSourceNode> Sources { get; private set; }

        [AstXNameBinding("Sink")]
        public VulcanCollection<AstAdfDataflowDatasetSinkNode> Sinks { get; private set; }
    }

    public class AstAdfDataflowSortTransformationNode : AstNamedNode
    {
        public AstAdfDataflowSortTransformationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstAdfDataflowWindowSortColumnNode> Columns { get; private set; }
    }

    public class AstAdfDataflowWindowTransformationNode : AstNamedNode
    {
        public AstAdfDataflowWindowTransformationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstAdfDataflowWindowSortColumnNode> SortColumns { get; private set; }
    }

    public class AstAdfCopyActivityNode : AstNamedNode
    {
        public AstAdfCopyActivityNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ColumnMapping")]
        public VulcanCollection<AstAdfTabularTranslatorBaseNode> TabularTranslator { get; private set; }
    }

    public class AstAdfMachineLearningBatchExecutionActivityNode : AstNamedNode
    {
        public AstAdfMachineLearningBatchExecutionActivityNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("GlobalParameter")]
        public VulcanCollection<AstAdfGlobalParametersKeyValueNode> GlobalParameters { get; private set; }
    }
}
