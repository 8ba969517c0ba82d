using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.FileFormat;
using Ixvatro.Languages.Biml.Script;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml
{
    /// <summary>The root collections of SSIS packages and what they use (Connections and Projects are in AstRootNode.Tabular.cs).</summary>
    public partial class AstRootNode
    {
        [AstXNameBinding("Package")]
        public VulcanCollection<AstPackageNode> Packages { get; private set; }

        [AstXNameBinding("FileFormat")]
        public VulcanCollection<AstFileFormatNode> FileFormats { get; private set; }

        [AstXNameBinding("ScriptProject")]
        public VulcanCollection<AstScriptProjectNode> ScriptProjects { get; private set; }

        /// <summary>The name of the root collection a node of that type goes in (Connections, Packages, ...).</summary>
        public string GetRootCollectionName(IFrameworkItem item)
        {
            return XmlEmitter.GetRootCollectionName(this, item);
        }
    }
}
