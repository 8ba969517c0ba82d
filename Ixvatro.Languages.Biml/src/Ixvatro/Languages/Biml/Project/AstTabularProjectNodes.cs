/*
 * Defines the common base of project nodes and the tabular project node, which records the server,
 * database, project subpath and compatibility level that a tabular deployment targets. Models
 * enter a project through reference nodes. Each one binds TabularModelName to a model node and
 * carries its own OutputModelLabel, so one model can be listed by several projects.
 */
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Tabular;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.Project
{
    /// <summary>The base of the projects of the root's Projects list.</summary>
    public abstract class AstProjectBaseNode : AstNamedNode
    {
        protected AstProjectBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    /// <summary>An Analysis Services tabular project: the models it deploys and where to.</summary>
    public class AstTabularProjectNode : AstProjectBaseNode
    {
        public AstTabularProjectNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ServerName")]
        public string ServerName { get; set; }

        [AstXNameBinding("Database")]
        public string Database { get; set; }

        [AstXNameBinding("ProjectSubpath")]
        public string ProjectSubpath { get; set; }

        [AstXNameBinding("CompatibilityLevel")]
        public TabularCompatibilityLevel CompatibilityLevel { get; set; }

        [AstXNameBinding("TabularModel")]
        public VulcanCollection<AstTabularModelReferenceNode> TabularModels { get; private set; }
    }

    public class AstTabularModelReferenceNode : AstNode
    {
        public AstTabularModelReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Binds to the model node itself, while OutputModelLabel is kept beside it on each
        /// reference rather than on the model.
        /// </summary>
        [AstXNameBinding("TabularModelName")]
        public AstTabularModelNode TabularModel { get; set; }

        [AstXNameBinding("OutputModelLabel")]
        public string OutputModelLabel { get; set; }
    }
}
