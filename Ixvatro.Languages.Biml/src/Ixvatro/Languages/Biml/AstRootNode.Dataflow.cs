using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml
{
    /// <summary>The root collection of offline schemas (what the SSIS importer records of its sources' columns).</summary>
    public partial class AstRootNode
    {
        [AstXNameBinding("OfflineSchema")]
        public VulcanCollection<AstOfflineSchemaNode> Metadata { get; private set; }
    }
}
