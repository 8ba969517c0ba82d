using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Languages.Biml.Script
{
    /// <summary>The base of script task and script component projects (their members come with the script translation of the data-flow part).</summary>
    public abstract partial class AstScriptProjectNode : AstNamedNode
    {
        protected AstScriptProjectNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }
}
