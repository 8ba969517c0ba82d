/*
 * Declares markup-bound model nodes: offline column lists recorded per connection and query, a
 * table used as a task resource, a query source and a table destination that each add a database
 * connection, and an extension property that formats a table's schema-qualified name. Every
 * constructor only passes its parent item to the base, and each property carries the binding name
 * it is read and written under.
 */
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Table;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml
{
    /// <summary>The columns queries return on their connections, for working without the databases.</summary>
    public partial class AstOfflineSchemaNode : AstNamedNode
    {
        public AstOfflineSchemaNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Each entry carries the binding name Item, the same name its class is bound under; the
        /// setter is private, so outside code can change the collection's contents but not replace
        /// the collection.
        /// </summary>
        [AstXNameBinding("Item")]
        public VulcanCollection<AstOfflineSchemaItemNode> Items { get; private set; }
    }

    [AstXNameBinding("Item")]
    public partial class AstOfflineSchemaItemNode : AstNode
    {
        public AstOfflineSchemaItemNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstDbConnectionNode Connection { get; set; }

        [AstXNameBinding("Query")]
        public string Query { get; set; }

        /// <summary>
        /// Columns are held per item, so one connection with two different queries needs two items,
        /// each with its own column list.
        /// </summary>
        [AstXNameBinding("Column")]
        public VulcanCollection<AstOfflineSchemaColumnNode> Columns { get; private set; }
    }

    [AstXNameBinding("Column")]
    public partial class AstOfflineSchemaColumnNode : AstDataflowColumnBaseNode
    {
        public AstOfflineSchemaColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }
}

namespace Ixvatro.Languages.Biml.Task
{
    /// <summary>A table of the model as a task's or transformation's source or target.</summary>
    [AstXNameBinding("TableOutput")]
    public partial class AstTableResourceNode : AstTaskResourceNode
    {
        public AstTableResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("TableName")]
        public AstTableNode Table { get; set; }
    }

    public static class AstTableNodeExtensions
    {
        /// <summary>
        /// A C# extension block: the property is read as table.SchemaQualifiedName on any
        /// AstTableNode without changing that class.
        /// </summary>
        extension(AstTableNode table)
        {
            /// <summary>The table's name with its schema, bracketed: [dbo].[Customer].</summary>
            public string SchemaQualifiedName
            {
                // Built by plain concatenation: schema sales and name Order give [sales].[Order].
                // A null part concatenates as empty, so a null schema gives [].[Order].
                get { return "[" + table.SchemaName + "].[" + table.Name + "]"; }
            }
        }
    }
}

namespace Ixvatro.Languages.Biml.Transformation
{
    public partial class AstTeradataSourceNode : AstQuerySourceNode
    {
        public AstTeradataSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstDbConnectionNode Connection { get; set; }
    }

    public partial class AstTeradataDestinationNode : AstTableDestinationNode
    {
        public AstTeradataDestinationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstDbConnectionNode Connection { get; set; }
    }
}
