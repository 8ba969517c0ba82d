/*
 * Defines the markup object model for a table's tabular metadata, with the columns, measures,
 * hierarchies, partitions and permissions it contains. Each property carries an AstXNameBinding
 * name that ties it to a markup attribute or child element. Bindings whose names end in Name are
 * typed as node references, so DefaultImageColumnName holds an AstTabularColumnBaseNode rather
 * than text. Columns share one base type and differ only in where their values come from. Two
 * methods compute values: GetRenderedName picks the table's display name through a chain of
 * fallbacks, and GetConnection falls back from a partition to the relational table that encloses
 * it.
 */
using System;
using System.Linq;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Principal;
using Ixvatro.Languages.Biml.Table;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.Tabular
{
    /// <summary>
    /// The tabular form of a relational table (a child of its AnalysisMetadata): the columns,
    /// measures, hierarchies and partitions it has in a tabular model.
    /// </summary>
    [AstXNameBinding("Tabular")]
    public class AstTabularMetadataNode : AstNamedNode
    {
        public AstTabularMetadataNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("OutputLabel")]
        public string OutputLabel { get; set; }

        [AstXNameBinding("DataCategory")]
        public string DataCategory { get; set; }

        [AstXNameBinding("Description")]
        public string Description { get; set; }

        [AstXNameBinding("IsHidden")]
        public bool IsHidden { get; set; }

        [AstXNameBinding("AutoCreateColumns")]
        public bool AutoCreateColumns { get; set; }

        [AstXNameBinding("AutoCreateSinglePartition")]
        public bool AutoCreateSinglePartition { get; set; }

        /// <summary>
        /// Holds the column node itself, not its name, even though the binding name ends in Name.
        /// </summary>
        [AstXNameBinding("DefaultImageColumnName")]
        public AstTabularColumnBaseNode DefaultImageColumn { get; set; }

        [AstXNameBinding("DefaultLabelColumnName")]
        public AstTabularColumnBaseNode DefaultLabelColumn { get; set; }

        /// <summary>
        /// Typed by the shared base, so one list holds source, calculated and calculated-table
        /// columns together.
        /// </summary>
        [AstXNameBinding("Column")]
        public VulcanCollection<AstTabularColumnBaseNode> Columns { get; private set; }

        [AstXNameBinding("Measure")]
        public VulcanCollection<AstTabularMeasureNode> Measures { get; private set; }

        [AstXNameBinding("Hierarchy")]
        public VulcanCollection<AstTabularHierarchyNode> Hierarchies { get; private set; }

        [AstXNameBinding("Partition")]
        public VulcanCollection<AstTabularPartitionNode> Partitions { get; private set; }

        /// <summary>
        /// The table's name in the model: the given label, else the label of the model's reference
        /// to this table, else the table's OutputLabel, else its Name.
        /// </summary>
        public string GetRenderedName(AstTabularModelNode model, string outputLabel = null)
        {
            // Only a null, empty or whitespace-only label starts the lookup. A null model skips
            // the lookup, and the code falls through to the table's own label.
            if (string.IsNullOrWhiteSpace(outputLabel) && model != null)
            {
                // Finds the model's reference to this table by object identity with this node, not
                // by name. If nothing matches, or the match has no label, outputLabel becomes
                // null. Example: the model holds a reference to this node with OutputLabel
                // "Sales", so outputLabel becomes "Sales".
                outputLabel = model.Tables.FirstOrDefault(i => i.TabularTable == this)?.OutputLabel;
            }

            // Whitespace counts as absent at every step. Example: outputLabel is null, OutputLabel
            // is "  " and Name is "FactSales", so the result is "FactSales". A non-blank label
            // passed in by the caller always wins over both of the table's own values.
            return !string.IsNullOrWhiteSpace(outputLabel) ? outputLabel : !string.IsNullOrWhiteSpace(OutputLabel) ? OutputLabel : Name;
        }
    }

    /// <summary>What every tabular column has, whatever its source.</summary>
    public abstract class AstTabularColumnBaseNode : AstNamedNode
    {
        protected AstTabularColumnBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Description")]
        public string Description { get; set; }

        [AstXNameBinding("DataCategory")]
        public string DataCategory { get; set; }

        [AstXNameBinding("DisplayFolder")]
        public string DisplayFolder { get; set; }

        [AstXNameBinding("ErrorMessage")]
        public string ErrorMessage { get; set; }

        [AstXNameBinding("FormatString")]
        public string FormatString { get; set; }

        [AstXNameBinding("Alignment")]
        public TabularColumnAlignment Alignment { get; set; }

        [AstXNameBinding("DataType")]
        public TabularDataType DataType { get; set; }

        [AstXNameBinding("SummarizeBy")]
        public TabularColumnSummarizeBy SummarizeBy { get; set; }

        [AstXNameBinding("DisplayOrdinal")]
        public int DisplayOrdinal { get; set; }

        /// <summary>
        /// Defaults to -1 rather than 0, so a column with no position set is kept apart from one
        /// placed explicitly at 0.
        /// </summary>
        [AstXNameBinding("TableDetailPosition")]
        public int TableDetailPosition { get; set; } = -1;

        /// <summary>
        /// Defaults to true, as IsNullable does. The other flags on this type default to false.
        /// </summary>
        [AstXNameBinding("IsAvailableInMDX")]
        public bool IsAvailableInMDX { get; set; } = true;

        [AstXNameBinding("IsHidden")]
        public bool IsHidden { get; set; }

        [AstXNameBinding("IsKey")]
        public bool IsKey { get; set; }

        [AstXNameBinding("IsNullable")]
        public bool IsNullable { get; set; } = true;

        [AstXNameBinding("IsUnique")]
        public bool IsUnique { get; set; }

        [AstXNameBinding("KeepUniqueRows")]
        public bool KeepUniqueRows { get; set; }

        /// <summary>
        /// Holds the column node to sort by, given in markup by its name.
        /// </summary>
        [AstXNameBinding("SortByColumnName")]
        public AstTabularColumnBaseNode SortByColumn { get; set; }

        [AstXNameBinding("RefreshedTime")]
        public DateTime RefreshedTime { get; set; }

        /// <summary>
        /// Relationships are attached to a column, not to the table, so each one starts from this
        /// column.
        /// </summary>
        [AstXNameBinding("Relationship")]
        public VulcanCollection<AstTabularSourcedRelationshipNode> Relationships { get; private set; }
    }

    /// <summary>A column read from a column of the relational table.</summary>
    [AstXNameBinding("Column")]
    public class AstTabularColumnNode : AstTabularColumnBaseNode
    {
        public AstTabularColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Points at a column of the relational table (AstTableColumnBaseNode), not at another
        /// tabular column.
        /// </summary>
        [AstXNameBinding("SourceColumnName")]
        public AstTableColumnBaseNode SourceColumn { get; set; }

        [AstXNameBinding("InferRelationships")]
        public InferRelationshipMode InferRelationships { get; set; }
    }

    /// <summary>A column computed by a DAX formula (the element's text).</summary>
    [AstXNameBinding("CalculatedColumn")]
    public class AstTabularCalculatedColumnNode : AstTabularColumnBaseNode
    {
        public AstTabularCalculatedColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// The __self binding reads the formula from the element's own content, not from an
        /// attribute.
        /// </summary>
        [AstXNameBinding("__self")]
        public string Formula { get; set; }
    }

    /// <summary>A column of a calculated table, taken from a column of another tabular table.</summary>
    [AstXNameBinding("CalculatedTableColumn")]
    public class AstTabularCalculatedTableColumnNode : AstTabularColumnBaseNode
    {
        public AstTabularCalculatedTableColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Points at a tabular column, so the values come from another table's tabular metadata
        /// rather than from a relational column.
        /// </summary>
        [AstXNameBinding("SourceTabularColumnName")]
        public AstTabularColumnBaseNode SourceTabularColumn { get; set; }
    }

    /// <summary>
    /// A named drill path over this table's columns. Each entry in Levels points at one column.
    /// </summary>
    public class AstTabularHierarchyNode : AstNamedNode
    {
        public AstTabularHierarchyNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Description")]
        public string Description { get; set; }

        [AstXNameBinding("DisplayFolder")]
        public string DisplayFolder { get; set; }

        [AstXNameBinding("IsHidden")]
        public bool IsHidden { get; set; }

        [AstXNameBinding("RefreshedTime")]
        public DateTime RefreshedTime { get; set; }

        [AstXNameBinding("Level")]
        public VulcanCollection<AstTabularLevelNode> Levels { get; private set; }
    }

    public class AstTabularLevelNode : AstNamedNode
    {
        public AstTabularLevelNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Description")]
        public string Description { get; set; }

        /// <summary>
        /// Holds the tabular column node for this level, given in markup by its name.
        /// </summary>
        [AstXNameBinding("ColumnName")]
        public AstTabularColumnBaseNode Column { get; set; }

        /// <summary>
        /// Stored as given. Nothing in this class keeps ordinals unique or in step with the order
        /// of Levels.
        /// </summary>
        [AstXNameBinding("Ordinal")]
        public int Ordinal { get; set; }
    }

    /// <summary>A measure: its DAX expression is the element's text.</summary>
    public class AstTabularMeasureNode : AstNamedNode
    {
        public AstTabularMeasureNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Description")]
        public string Description { get; set; }

        [AstXNameBinding("DisplayFolder")]
        public string DisplayFolder { get; set; }

        [AstXNameBinding("DataType")]
        public TabularDataType DataType { get; set; }

        [AstXNameBinding("ErrorMessage")]
        public string ErrorMessage { get; set; }

        [AstXNameBinding("__self")]
        public string Expression { get; set; }

        [AstXNameBinding("FormatString")]
        public string FormatString { get; set; }

        [AstXNameBinding("IsHidden")]
        public bool IsHidden { get; set; }

        /// <summary>
        /// A single child node, so a measure carries at most one KPI.
        /// </summary>
        [AstXNameBinding("Kpi")]
        public AstTabularKpiNode Kpi { get; set; }
    }

    /// <summary>
    /// Derives from AstNode rather than AstNamedNode, unlike its siblings. It lives inside the
    /// measure that holds it.
    /// </summary>
    public class AstTabularKpiNode : AstNode
    {
        public AstTabularKpiNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Description")]
        public string Description { get; set; }

        [AstXNameBinding("StatusDescription")]
        public string StatusDescription { get; set; }

        /// <summary>
        /// Status, target and trend each pair a description with an expression. Status and trend
        /// each add a graphic, and target adds a format string.
        /// </summary>
        [AstXNameBinding("StatusExpression")]
        public string StatusExpression { get; set; }

        [AstXNameBinding("StatusGraphic")]
        public TabularKpiStatusGraphic StatusGraphic { get; set; }

        [AstXNameBinding("TargetDescription")]
        public string TargetDescription { get; set; }

        [AstXNameBinding("TargetExpression")]
        public string TargetExpression { get; set; }

        [AstXNameBinding("TargetFormatString")]
        public string TargetFormatString { get; set; }

        [AstXNameBinding("TrendDescription")]
        public string TrendDescription { get; set; }

        [AstXNameBinding("TrendExpression")]
        public string TrendExpression { get; set; }

        /// <summary>
        /// Uses the same enum type as StatusGraphic.
        /// </summary>
        [AstXNameBinding("TrendGraphic")]
        public TabularKpiStatusGraphic TrendGraphic { get; set; }
    }

    /// <summary>A partition: rows from a source query on a connection, or from a DAX formula.</summary>
    public class AstTabularPartitionNode : AstNamedNode
    {
        public AstTabularPartitionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Description")]
        public string Description { get; set; }

        [AstXNameBinding("ErrorMessage")]
        public string ErrorMessage { get; set; }

        [AstXNameBinding("RefreshedTime")]
        public DateTime RefreshedTime { get; set; }

        /// <summary>
        /// SourceQuery and Formula are both stored. Nothing in this class chooses between them or
        /// requires exactly one.
        /// </summary>
        [AstXNameBinding("SourceQuery")]
        public string SourceQuery { get; set; }

        [AstXNameBinding("Formula")]
        public string Formula { get; set; }

        [AstXNameBinding("DataView")]
        public TabularPartitionDataView DataView { get; set; }

        /// <summary>
        /// Optional. When it is null, GetConnection falls back to the enclosing table's connection.
        /// </summary>
        [AstXNameBinding("ConnectionName")]
        public AstDbConnectionNode Connection { get; set; }

        /// <summary>The partition's own connection, else the one of the relational table it belongs to.</summary>
        public AstDbConnectionNode GetConnection()
        {
            // The partition's own connection wins. Otherwise the code uses the Connection of the
            // AstTableNode that FirstParent returns. The result is null when that call returns
            // null or that table has no connection.
            return Connection ?? FirstParent<AstTableNode>()?.Connection;
        }
    }

    /// <summary>A principal's row filter on a tabular table.</summary>
    public class AstTabularTablePermissionNode : AstPermissionNode
    {
        public AstTabularTablePermissionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("TabularTableName")]
        public AstTabularMetadataNode TabularTable { get; set; }

        /// <summary>
        /// A filter expression stored as text. It is applied to the rows of TabularTable for the
        /// principal.
        /// </summary>
        [AstXNameBinding("FilterExpression")]
        public string FilterExpression { get; set; }
    }

    /// <summary>A principal's permission on a whole tabular model.</summary>
    public class AstTabularModelPermissionNode : AstPermissionNode
    {
        public AstTabularModelPermissionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("TabularModelName")]
        public AstTabularModelNode TabularModel { get; set; }

        /// <summary>
        /// Defaults to Read, so a permission that omits PermissionLevel gets Read.
        /// </summary>
        [AstXNameBinding("PermissionLevel")]
        public TabularModelPermissionLevel PermissionLevel { get; set; } = TabularModelPermissionLevel.Read;
    }
}
