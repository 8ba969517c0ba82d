using System.Data;
using System.Linq;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Tabular;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.Table
{
    /// <summary>A relational table: its columns and keys, and its analysis (tabular) metadata.</summary>
    public class AstTableNode : AstNamedNode
    {
        public AstTableNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstDbConnectionNode Connection { get; set; }

        [AstXNameBinding("SchemaName")]
        public string SchemaName { get; set; } = "dbo";

        [AstXNameBinding("Column")]
        public VulcanCollection<AstTableColumnBaseNode> Columns { get; private set; }

        [AstXNameBinding("PrimaryKey")]
        public VulcanCollection<AstTableKeyNode> Keys { get; private set; }

        [AstXNameBinding("Tabular")]
        public VulcanCollection<AstTabularMetadataNode> AnalysisMetadata { get; private set; }

        /// <summary>The key a reference to this table joins on: the first key, if any.</summary>
        public AstTableKeyNode PreferredKey
        {
            get { return Keys.FirstOrDefault(); }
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
    }

    [AstXNameBinding("Column")]
    public class AstTableColumnNode : AstTableColumnBaseNode
    {
        public AstTableColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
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

    /// <summary>A primary key: the columns it is made of.</summary>
    [AstXNameBinding("PrimaryKey")]
    public class AstTableKeyNode : AstNamedNode
    {
        public AstTableKeyNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstTableKeyColumnNode> Columns { get; private set; }
    }

    public class AstTableKeyColumnNode : AstNode
    {
        public AstTableKeyColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ColumnName")]
        public AstTableColumnBaseNode Column { get; set; }
    }
}
