/*
 * Adds the collections for tabular models, projects, principals, tables and connections to the
 * root. Each is filled from the markup items whose name is on its attribute.
 */
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Principal;
using Ixvatro.Languages.Biml.Project;
using Ixvatro.Languages.Biml.Table;
using Ixvatro.Languages.Biml.Tabular;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml
{
    /// <summary>The root collections the tabular emitter reads.</summary>
    public partial class AstRootNode
    {
        [AstXNameBinding("TabularModel")]
        public VulcanCollection<AstTabularModelNode> TabularModels { get; private set; }

        /// <summary>
        /// Typed by the project base class, so this one collection can hold every project kind
        /// derived from it.
        /// </summary>
        [AstXNameBinding("Project")]
        public VulcanCollection<AstProjectBaseNode> Projects { get; private set; }

        [AstXNameBinding("Principal")]
        public VulcanCollection<AstPrincipalNode> Principals { get; private set; }

        [AstXNameBinding("Table")]
        public VulcanCollection<AstTableNode> Tables { get; private set; }

        /// <summary>
        /// Typed by the abstract connection base, so this one collection holds every connection
        /// kind in the Connection namespace. The setter is private, so callers can change the
        /// contents but cannot replace the collection.
        /// </summary>
        [AstXNameBinding("Connection")]
        public VulcanCollection<AstConnectionBaseNode> Connections { get; private set; }
    }
}
