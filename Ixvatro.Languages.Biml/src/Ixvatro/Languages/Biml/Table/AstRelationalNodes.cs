/*
 * Models relational objects as syntax nodes: databases tied to a connection with their partition
 * functions and schemes, schemas scoped by their database, table indexes, views and static sources
 * of rows. References between objects bind to nodes, such as a scheme to its function or a column
 * value to a table column. Boundary values, file groups and static values stay as SQL text.
 * Bracket turns any name into a delimited T-SQL identifier.
 */
using System.Data;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.Table
{
    public enum ViewType
    {
        Standard,
        Materialized,
    }

    public enum SortOrder
    {
        Asc,
        Desc,
    }

    public enum PartitionFunctionBoundary
    {
        Right,
        Left,
    }

    /// <summary>&lt;Database Name="" ConnectionName=""&gt; under &lt;Databases&gt;, with its partition functions and schemes.</summary>
    public class AstDatabaseNode : AstNamedNode
    {
        public AstDatabaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstDbConnectionNode Connection { get; set; }

        [AstXNameBinding("PartitionFunction")]
        public VulcanCollection<AstPartitionFunctionNode> PartitionFunctions { get; private set; }

        [AstXNameBinding("PartitionScheme")]
        public VulcanCollection<AstPartitionSchemeNode> PartitionSchemes { get; private set; }
    }

    /// <summary>&lt;Schema Name="" DatabaseName=""&gt; under &lt;Schemas&gt;; scoped by its database (Database.Schema).</summary>
    public class AstSchemaNode : AstNamedNode
    {
        public AstSchemaNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("DatabaseName")]
        public AstDatabaseNode Database { get; set; }

        public override IScopeBoundary ScopeBoundary
        {
            // When a database is bound it becomes the scope, so same-named schemas in two
            // databases stay apart. Without one, the base boundary is used.
            get { return (IScopeBoundary)Database ?? base.ScopeBoundary; }
        }

        /// <summary>A T-SQL delimited identifier: [name] with ] doubled.</summary>
        public static string Bracket(string name)
        {
            // Null is treated as empty and each ] is doubled, so the name can't close the brackets
            // early. Example: a]b gives [a]]b], and null gives [].
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }
    }

    /// <summary>&lt;PartitionFunction Name="" DataType="" Boundary=""&gt;&lt;Values&gt;&lt;Value&gt;literal&lt;/Value&gt;...</summary>
    public class AstPartitionFunctionNode : AstNamedNode
    {
        public AstPartitionFunctionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Int32 unless set. Length is stored beside it with no check against the type.
        /// </summary>
        [AstXNameBinding("DataType")]
        public DbType DataType { get; set; } = DbType.Int32;

        [AstXNameBinding("Length")]
        public int Length { get; set; }

        /// <summary>
        /// Right when unset, since it is the enum's zero member.
        /// </summary>
        [AstXNameBinding("Boundary")]
        public PartitionFunctionBoundary Boundary { get; set; }

        /// <summary>The boundary values, as SQL literals.</summary>
        [AstXNameBinding("Value")]
        public VulcanCollection<string> Values { get; private set; }
    }

    /// <summary>&lt;PartitionScheme Name="" PartitionFunctionName=""&gt;&lt;FileGroups&gt;&lt;FileGroup&gt;PRIMARY&lt;/FileGroup&gt;...</summary>
    public class AstPartitionSchemeNode : AstNamedNode
    {
        public AstPartitionSchemeNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("PartitionFunctionName")]
        public AstPartitionFunctionNode PartitionFunction { get; set; }

        /// <summary>One file group for all partitions, or one per partition.</summary>
        [AstXNameBinding("FileGroup")]
        public VulcanCollection<string> FileGroups { get; private set; }
    }

    /// <summary>&lt;Index Name="" Unique="" Clustered=""&gt;&lt;Columns&gt;&lt;Column ColumnName="" SortOrder=""/&gt;...</summary>
    public class AstTableIndexNode : AstNamedNode
    {
        public AstTableIndexNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Key columns in order, each with its own SortOrder, whose zero value is Asc.
        /// </summary>
        [AstXNameBinding("Column")]
        public VulcanCollection<AstTableKeyColumnNode> Columns { get; private set; }

        /// <summary>
        /// Unique and Clustered both default to false.
        /// </summary>
        [AstXNameBinding("Unique")]
        public bool Unique { get; set; }

        [AstXNameBinding("Clustered")]
        public bool Clustered { get; set; }
    }

    /// <summary>The view a table is defined as.</summary>
    public class AstTableViewNode : AstNode
    {
        public AstTableViewNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Standard unless set, as the enum's zero member.
        /// </summary>
        [AstXNameBinding("ViewType")]
        public ViewType ViewType { get; set; }
    }

    public abstract class AstTableSourceBaseNode : AstNamedNode
    {
        protected AstTableSourceBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    /// <summary>
    /// &lt;StaticSource Name=""&gt;&lt;Rows&gt;&lt;Row&gt;&lt;ColumnValues&gt;&lt;ColumnValue ColumnName="" Value=""/&gt;...:
    /// rows the table is filled with, by its DDL or (EmitMergePackage) by a merge package.
    /// </summary>
    [AstXNameBinding("StaticSource")]
    public class AstTableStaticSourceNode : AstTableSourceBaseNode
    {
        public AstTableStaticSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Row")]
        public VulcanCollection<AstTableStaticSourceRowNode> Rows { get; private set; }

        /// <summary>
        /// False by default, so the rows are only carried by the table's DDL unless a merge package
        /// is asked for.
        /// </summary>
        [AstXNameBinding("EmitMergePackage")]
        public bool EmitMergePackage { get; set; }
    }

    public class AstTableStaticSourceRowNode : AstNode
    {
        public AstTableStaticSourceRowNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ColumnValue")]
        public VulcanCollection<AstStaticSourceColumnValueNode> ColumnValues { get; private set; }
    }

    public class AstStaticSourceColumnValueNode : AstNode
    {
        public AstStaticSourceColumnValueNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Binds to a table column node. Value stays raw SQL text and is not converted to the
        /// column's type.
        /// </summary>
        [AstXNameBinding("ColumnName")]
        public AstTableColumnBaseNode Column { get; set; }

        /// <summary>The value, as a SQL expression (a string literal keeps its quotes).</summary>
        [AstXNameBinding("Value")]
        public string Value { get; set; }
    }
}
