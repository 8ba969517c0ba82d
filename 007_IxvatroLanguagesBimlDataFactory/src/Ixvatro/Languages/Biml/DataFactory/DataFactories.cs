using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.DataFactory
{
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
