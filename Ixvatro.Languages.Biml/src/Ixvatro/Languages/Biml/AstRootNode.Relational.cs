using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Languages.Biml.Table;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml
{
    /// <summary>The root collections the relational emitter reads (Tables is in AstRootNode.Tabular.cs).</summary>
    public partial class AstRootNode
    {
        [AstXNameBinding("Database")]
        public VulcanCollection<AstDatabaseNode> Databases { get; private set; }

        [AstXNameBinding("Schema")]
        public VulcanCollection<AstSchemaNode> Schemas { get; private set; }
    }
}
