using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml
{
    public partial class AstRootNode
    {
        /// <summary>&lt;DataFactories&gt;&lt;DataFactory Name="..."&gt;...&lt;/DataFactory&gt;&lt;/DataFactories&gt;, emitted by the ADF emitter.</summary>
        [AstXNameBinding("DataFactory")] public VulcanCollection<AstAdfDataFactoryNode> DataFactories { get; private set; }
    }
}
