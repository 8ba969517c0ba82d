/*
 * Extends the root with two collections, metadata models and metadata instances, each filled from
 * the markup items bound by its own name.
 */
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Languages.Biml.Metadata;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml
{
    public partial class AstRootNode
    {
        [AstXNameBinding("MetadataModel")]
        public VulcanCollection<AstMetadataModelNode> MetadataModels { get; private set; }

        [AstXNameBinding("MetadataInstance")]
        public VulcanCollection<AstMetadataInstanceNode> MetadataInstances { get; private set; }
    }
}
