/*
 * Defines log-provider nodes under a shared abstract base: a custom provider described only by
 * creation name and configuration string, providers that write through a connection, and an
 * event-log provider with no settings. Each Connection property is bound from the ConnectionName
 * attribute, so the markup gives a connection name and the property holds the referenced
 * connection node. Profiler, text and XML providers take a file connection, while the SQL Server
 * provider takes an OLE DB connection.
 */
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;

namespace Ixvatro.Languages.Biml.LogProvider
{
    public abstract partial class AstLogProviderBaseNode : AstNamedNode
    {
        protected AstLogProviderBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public partial class AstCustomLogProviderNode : AstLogProviderBaseNode
    {
        public AstCustomLogProviderNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Both values are plain text and are not checked here.
        /// </summary>
        [AstXNameBinding("CreationName")]
        public string CreationName { get; set; }

        [AstXNameBinding("ConfigurationString")]
        public string ConfigurationString { get; set; }
    }

    public partial class AstProfilerLogProviderNode : AstLogProviderBaseNode
    {
        public AstProfilerLogProviderNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstFileConnectionNode Connection { get; set; }
    }

    public partial class AstSqlServerLogProviderNode : AstLogProviderBaseNode
    {
        public AstSqlServerLogProviderNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// The only provider here that binds an OLE DB connection instead of a file connection.
        /// </summary>
        [AstXNameBinding("ConnectionName")]
        public AstOleDbConnectionNode Connection { get; set; }
    }

    public partial class AstTextLogProviderNode : AstLogProviderBaseNode
    {
        public AstTextLogProviderNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstFileConnectionNode Connection { get; set; }
    }

    public partial class AstWindowsEventLogProviderNode : AstLogProviderBaseNode
    {
        /// <summary>
        /// Declares no settings of its own, so only the base's name applies.
        /// </summary>
        public AstWindowsEventLogProviderNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public partial class AstXmlLogProviderNode : AstLogProviderBaseNode
    {
        public AstXmlLogProviderNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstFileConnectionNode Connection { get; set; }
    }
}
