using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.DataFactory
{
    public abstract class AstAdfDatasetBaseNode : AstNamedNode
    {
        protected AstAdfDatasetBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public abstract class AstAdfRelationalDatasetBaseNode : AstAdfDatasetBaseNode
    {
        protected AstAdfRelationalDatasetBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public class AstAdfDatasetReferenceNode : AstNode
    {
        public AstAdfDatasetReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("DatasetName")]
        public AstAdfDatasetBaseNode Dataset { get; set; }
    }

    public abstract class AstAdfFormatBaseNode : AstNode
    {
        protected AstAdfFormatBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public class AstAdfAvroFormatNode : AstAdfFormatBaseNode
    {
        public AstAdfAvroFormatNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public class AstAdfJsonFormatNode : AstAdfFormatBaseNode
    {
        public AstAdfJsonFormatNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public class AstAdfOrcFormatNode : AstAdfFormatBaseNode
    {
        public AstAdfOrcFormatNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public class AstAdfParquetFormatNode : AstAdfFormatBaseNode
    {
        public AstAdfParquetFormatNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public class AstAdfFileCompressionNode : AstNode
    {
        public AstAdfFileCompressionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const string CompressionTypeDefaultValue = null;
        public const string CompressionLevelDefaultValue = null;

        [AstXNameBinding("CompressionType")]
        public string CompressionType { get; set; }

        [AstXNameBinding("CompressionLevel")]
        public string CompressionLevel { get; set; }
    }
}
