/*
 * Declares an abstract linked-service node base that adds no members, giving its subclasses a
 * shared type beneath AstAdfLinkedServiceBaseNode.
 */
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.DataFactory
{
    public abstract class AstAdfSnowflakeLinkedServiceBaseNode : AstAdfLinkedServiceBaseNode
    {
        protected AstAdfSnowflakeLinkedServiceBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }
}
