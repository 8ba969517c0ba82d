using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.DataFactory
{
    public class AstAdfWebActivityKeyValueNode : AstNamedNode
    {
        public AstAdfWebActivityKeyValueNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Value")]
        public string Value { get; set; }
    }
}
