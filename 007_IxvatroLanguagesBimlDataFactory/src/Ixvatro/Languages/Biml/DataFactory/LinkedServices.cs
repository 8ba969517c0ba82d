using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.DataFactory
{
    public abstract class AstAdfLinkedServiceBaseNode : AstNamedNode
    {
        protected AstAdfLinkedServiceBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public class AstAdfLinkedServiceReferenceNode : AstNode
    {
        public AstAdfLinkedServiceReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("LinkedServiceName")]
        public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
    }

    public abstract class AstAdfAccessTokenRetailLinkedServiceBaseNode : AstAdfLinkedServiceBaseNode
    {
        protected AstAdfAccessTokenRetailLinkedServiceBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public abstract class AstAdfSnowflakeLinkedServiceBaseNode : AstAdfLinkedServiceBaseNode
    {
        protected AstAdfSnowflakeLinkedServiceBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public class AstAdfKeyVaultSecretNode : AstNamedNode
    {
        public AstAdfKeyVaultSecretNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("StoreName")]
        public AstAdfLinkedServiceBaseNode Store { get; set; }

        [AstXNameBinding("SecretVersion")]
        public string SecretVersion { get; set; }
    }
}
