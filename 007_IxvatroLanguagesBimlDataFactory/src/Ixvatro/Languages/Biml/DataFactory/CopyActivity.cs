using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.DataFactory
{
    public abstract class AstAdfDatasetSourceBaseNode : AstNode
    {
        protected AstAdfDatasetSourceBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>The dataset the source reads, as each source type names it.</summary>
        public virtual AstAdfDatasetBaseNode DatasetBase
        {
            get { return null; }
        }
    }

    public abstract class AstAdfQueryableSourceBaseNode : AstAdfDatasetSourceBaseNode
    {
        protected AstAdfQueryableSourceBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Query")]
        public string Query { get; set; }
    }

    public abstract class AstAdfModifiedDateTimeSourceBaseNode : AstAdfDatasetSourceBaseNode
    {
        protected AstAdfModifiedDateTimeSourceBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public abstract class AstAdfDatasetSinkBaseNode : AstNode
    {
        protected AstAdfDatasetSinkBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public abstract class AstAdfLogSettingsBaseNode : AstNode
    {
        protected AstAdfLogSettingsBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public abstract class AstAdfTabularTranslatorBaseNode : AstNode
    {
        protected AstAdfTabularTranslatorBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }
}
