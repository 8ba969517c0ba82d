/*
 * Gives database connections their connection string and optional analysis metadata, which say how
 * Analysis Services signs in. Every database kind, including the OLE DB kind here, derives from
 * AstDbConnectionNode.
 */
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Languages.Biml.Connection
{
    /// <summary>How Analysis Services signs in to a connection's source.</summary>
    public enum TabularImpersonationMode
    {
        /// <summary>
        /// Default comes first with value 0, so an unset ImpersonationMode is Default and
        /// AccountToImpersonate starts null.
        /// </summary>
        Default,
        ImpersonateAccount,
        ImpersonateAnonymous,
        ImpersonateCurrentUser,
        ImpersonateServiceAccount,
        ImpersonateUnattendedAccount,
    }

    /// <summary>A connection to a database by connection string.</summary>
    public partial class AstDbConnectionNode : AstConnectionBaseNode
    {
        /// <summary>
        /// Public and not abstract, so a plain database connection node can be created as well as
        /// its derived kinds.
        /// </summary>
        public AstDbConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionString")]
        public string ConnectionString { get; set; }

        /// <summary>
        /// A child node that is null unless the markup supplies it.
        /// </summary>
        [AstXNameBinding("AnalysisMetadata")]
        public AstConnectionAnalysisMetadataNode AnalysisMetadata { get; set; }
    }

    public class AstOleDbConnectionNode : AstDbConnectionNode
    {
        public AstOleDbConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    /// <summary>What Analysis Services needs to read through the connection.</summary>
    public class AstConnectionAnalysisMetadataNode : AstNode
    {
        public AstConnectionAnalysisMetadataNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ImpersonationMode")]
        public TabularImpersonationMode ImpersonationMode { get; set; }

        [AstXNameBinding("AccountToImpersonate")]
        public string AccountToImpersonate { get; set; }
    }
}
