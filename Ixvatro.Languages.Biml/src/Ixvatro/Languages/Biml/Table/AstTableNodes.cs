using System.Data;
using System.Linq;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Tabular;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.Table
{
    /// <summary>
    /// A relational table: its columns, keys, indexes, static rows and analysis (tabular) metadata.
    /// It is scoped by its schema (Database.Schema.Table), so SchemaName gives the schema's scoped name.
    /// </summary>
    public class AstTableNode : AstNamedNode
    {
        public AstTableNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstDbConnectionNode Connection { get; set; }

        [AstXNameBinding("SchemaName")]
        public AstSchemaNode Schema { get; set; }

        /// <summary>The name of the table's schema; dbo when it names none.</summary>
        public string SchemaName
        {
            get { return Schema?.Name ?? "dbo"; }
        }

        /// <summary>[schema].[table], as DDL names the table.</summary>
        public string SchemaQualifiedName
        {
            get { return AstSchemaNode.Bracket(SchemaName) + "." + AstSchemaNode.Bracket(Name); }
        }

        public override IScopeBoundary ScopeBoundary
        {
            get { return (IScopeBoundary)Schema ?? base.ScopeBoundary; }
        }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstTableColumnBaseNode> Columns { get; private set; }

        [AstXNameBinding("PrimaryKey")]
        public VulcanCollection<AstTableKeyBaseNode> Keys { get; private set; }

        [AstXNameBinding("Index")]
        public VulcanCollection<AstTableIndexNode> Indexes { get; private set; }

        [AstXNameBinding("StaticSource")]
        public VulcanCollection<AstTableSourceBaseNode> Sources { get; private set; }

        /// <summary>Set when the table is defined as a view over its sources; such tables get no table DDL.</summary>
        [AstXNameBinding("View")]
        public AstTableViewNode View { get; set; }

        public bool HasIdentity
        {
            get { return Columns.OfType<AstTableColumnNode>().Any(i => i.IdentityIncrement != 0); }
        }

        [AstXNameBinding("Tabular")]
        public VulcanCollection<AstTabularMetadataNode> AnalysisMetadata { get; private set; }

        /// <summary>The key a reference to this table joins on: the primary key, else the first key, if any.</summary>
        public AstTableKeyBaseNode PreferredKey
        {
            get { return Keys.OfType<AstTablePrimaryKeyNode>().FirstOrDefault() ?? Keys.FirstOrDefault(); }
        }
    }

    /// <summary>What every relational column has.</summary>
    public abstract class AstTableColumnBaseNode : AstNamedNode
    {
        protected AstTableColumnBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("DataType")]
        public DbType DataType { get; set; } = DbType.Int32;

        /// <summary>The length of string and binary types; -1 (and 0, unset) is max for the variable-length ones.</summary>
        [AstXNameBinding("Length")]
        public int Length { get; set; }

        [AstXNameBinding("Precision")]
        public int Precision { get; set; } = PrecisionDefaultValue;

        [AstXNameBinding("Scale")]
        public int Scale { get; set; }

        [AstXNameBinding("IsNullable")]
        public bool IsNullable { get; set; }

        /// <summary>The default value, as a SQL expression.</summary>
        [AstXNameBinding("Default")]
        public string Default { get; set; }

        public const int PrecisionDefaultValue = 18;
    }

    [AstXNameBinding("Column")]
    public class AstTableColumnNode : AstTableColumnBaseNode
    {
        public AstTableColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const long IdentitySeedDefaultValue = 1;

        [AstXNameBinding("IdentitySeed")]
        public long IdentitySeed { get; set; } = IdentitySeedDefaultValue;

        /// <summary>Non-zero makes the column the table's identity column.</summary>
        [AstXNameBinding("IdentityIncrement")]
        public long IdentityIncrement { get; set; }
    }

    /// <summary>A foreign key column to the preferred key of another table.</summary>
    [AstXNameBinding("TableReference")]
    public class AstTableColumnTableReferenceNode : AstTableColumnBaseNode
    {
        public AstTableColumnTableReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ForeignTableName")]
        public AstTableNode ForeignTable { get; set; }
    }

    /// <summary>A foreign key column to one named column of another table.</summary>
    [AstXNameBinding("MultipleColumnTableReference")]
    public class AstMultipleColumnTableReferenceNode : AstTableColumnBaseNode
    {
        public AstMultipleColumnTableReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ForeignColumnName")]
        public AstTableColumnBaseNode ForeignColumn { get; set; }

        public AstTableNode ForeignTable
        {
            get { return ForeignColumn?.FirstParent<AstTableNode>(); }
        }
    }

    /// <summary>A key: the columns it is made of.</summary>
    public abstract class AstTableKeyBaseNode : AstNamedNode
    {
        protected AstTableKeyBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstTableKeyColumnNode> Columns { get; private set; }

        [AstXNameBinding("Clustered")]
        public bool Clustered { get; set; }
    }

    [AstXNameBinding("PrimaryKey")]
    public class AstTablePrimaryKeyNode : AstTableKeyBaseNode
    {
        public AstTablePrimaryKeyNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            Clustered = true;
        }
    }

    [AstXNameBinding("UniqueKey")]
    public class AstTableUniqueKeyNode : AstTableKeyBaseNode
    {
        public AstTableUniqueKeyNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public class AstTableKeyColumnNode : AstNode
    {
        public AstTableKeyColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ColumnName")]
        public AstTableColumnBaseNode Column { get; set; }

        [AstXNameBinding("SortOrder")]
        public SortOrder SortOrder { get; set; }
    }
}
