/*
 * Adds to the root a collection of data factory nodes, filled from the markup items named
 * "DataFactory".
 */
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml
{
    public partial class AstRootNode
    {
        [AstXNameBinding("DataFactory")]
        public VulcanCollection<AstAdfDataFactoryNode> DataFactories { get; private set; }
    }
}
