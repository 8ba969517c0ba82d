/*
 * Models tabular models as syntax nodes. A model lists tables through reference nodes that each
 * bind a tabular table and may give it a label, and it holds relationships, roles, perspectives,
 * translation cultures and calculation groups. Relationships and roles bind to column and
 * principal nodes, while perspectives name tables, columns, measures and hierarchies by plain
 * strings. Calculation groups carry items and columns. Defaults come from property initializers
 * fed by constants and static getters.
 */
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Principal;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.Tabular
{
    /// <summary>A tabular model: the tables it shows (by reference) and its relationships, roles, perspectives, cultures and calculation groups.</summary>
    public class AstTabularModelNode : AstNamedNode
    {
        public AstTabularModelNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// A static getter that always returns Name. It seeds DefaultCalculationGroupColumnName,
        /// which each model then holds on its own.
        /// </summary>
        public static string DefaultCalculationGroupColumnNameDefaultValue
        {
            get { return "Name"; }
        }

        [AstXNameBinding("OutputLabel")]
        public string OutputLabel { get; set; }

        [AstXNameBinding("CompatibilityLevel")]
        public TabularCompatibilityLevel CompatibilityLevel { get; set; }

        [AstXNameBinding("InferRoles")]
        public bool InferRoles { get; set; }

        [AstXNameBinding("DefaultCalculationGroupColumnName")]
        public string DefaultCalculationGroupColumnName { get; set; } = DefaultCalculationGroupColumnNameDefaultValue;

        /// <summary>
        /// Holds references, not tables, so the same tabular table can appear in several models,
        /// each time with its own OutputLabel.
        /// </summary>
        [AstXNameBinding("Table")]
        public VulcanCollection<AstTabularMetadataReferenceNode> Tables { get; private set; }

        [AstXNameBinding("Relationship")]
        public VulcanCollection<AstTabularRelationshipNode> Relationships { get; private set; }

        [AstXNameBinding("CalculationGroup")]
        public VulcanCollection<AstTabularCalculationGroupNode> CalculationGroups { get; private set; }

        [AstXNameBinding("Role")]
        public VulcanCollection<AstTabularRoleNode> Roles { get; private set; }

        [AstXNameBinding("Perspective")]
        public VulcanCollection<AstTabularPerspectiveNode> Perspectives { get; private set; }

        [AstXNameBinding("Culture")]
        public VulcanCollection<AstTabularTranslationCultureNode> Translations { get; private set; }
    }

    /// <summary>A table of a model: the tabular table it shows and the name it has there.</summary>
    public class AstTabularMetadataReferenceNode : AstNode
    {
        public AstTabularMetadataReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("TabularTableName")]
        public AstTabularMetadataNode TabularTable { get; set; }

        [AstXNameBinding("OutputLabel")]
        public string OutputLabel { get; set; }
    }

    /// <summary>A relationship declared on a column: from that column to the target column.</summary>
    public class AstTabularSourcedRelationshipNode : AstNode
    {
        public AstTabularSourcedRelationshipNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("TargetColumnName")]
        public AstTabularColumnBaseNode TargetColumn { get; set; }

        /// <summary>
        /// True unless set, so a declared relationship is active by default. The other settings
        /// start at false or their enum's zero value.
        /// </summary>
        [AstXNameBinding("IsActive")]
        public bool IsActive { get; set; } = true;

        [AstXNameBinding("FilterDirection")]
        public TabularRelationshipFilterDirection FilterDirection { get; set; }

        [AstXNameBinding("RowLevelSecurity")]
        public bool RowLevelSecurity { get; set; }

        [AstXNameBinding("Cardinality")]
        public TabularRelationshipCardinality Cardinality { get; set; }
    }

    /// <summary>A relationship declared on the model, naming its source column too.</summary>
    public class AstTabularRelationshipNode : AstTabularSourcedRelationshipNode
    {
        public AstTabularRelationshipNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Adds the explicit source column; a relationship declared on a column takes that column
        /// as its source instead.
        /// </summary>
        [AstXNameBinding("SourceColumnName")]
        public AstTabularColumnBaseNode SourceColumn { get; set; }
    }

    /// <summary>A role of a model: the principal whose members and permissions it takes.</summary>
    public class AstTabularRoleNode : AstNode
    {
        public AstTabularRoleNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Binds to the principal node; the role itself holds no members or permissions.
        /// </summary>
        [AstXNameBinding("PrincipalName")]
        public AstPrincipalNode Principal { get; set; }
    }

    /// <summary>A perspective: the model tables (by their names in the model) and the objects of each it shows.</summary>
    public class AstTabularPerspectiveNode : AstNamedNode
    {
        public AstTabularPerspectiveNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Table")]
        public VulcanCollection<AstTabularPerspectiveTableNode> Tables { get; private set; }
    }

    public class AstTabularPerspectiveTableNode : AstNode
    {
        public AstTabularPerspectiveTableNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Here and in the column, measure and hierarchy nodes below, names are plain strings
        /// naming the table and its objects in the model, not bound nodes.
        /// </summary>
        [AstXNameBinding("Table")]
        public string Table { get; set; }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstTabularPerspectiveColumnNode> Columns { get; private set; }

        [AstXNameBinding("Measure")]
        public VulcanCollection<AstTabularPerspectiveMeasureNode> Measures { get; private set; }

        [AstXNameBinding("Hierarchy")]
        public VulcanCollection<AstTabularPerspectiveHierarchyNode> Hierarchies { get; private set; }
    }

    public class AstTabularPerspectiveColumnNode : AstNode
    {
        public AstTabularPerspectiveColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Column")]
        public string Column { get; set; }
    }

    public class AstTabularPerspectiveMeasureNode : AstNode
    {
        public AstTabularPerspectiveMeasureNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Measure")]
        public string Measure { get; set; }
    }

    public class AstTabularPerspectiveHierarchyNode : AstNode
    {
        public AstTabularPerspectiveHierarchyNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Hierarchy")]
        public string Hierarchy { get; set; }
    }

    /// <summary>A calculation group, emitted as a table of its own.</summary>
    public class AstTabularCalculationGroupNode : AstNamedNode
    {
        public AstTabularCalculationGroupNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Zero; read by the initializer of Precedence.
        /// </summary>
        public static int PrecedenceDefaultValue
        {
            get { return 0; }
        }

        [AstXNameBinding("Description")]
        public string Description { get; set; }

        [AstXNameBinding("Precedence")]
        public int Precedence { get; set; } = PrecedenceDefaultValue;

        [AstXNameBinding("CalculationItem")]
        public VulcanCollection<AstTabularCalculationItemNode> CalculationItems { get; private set; }

        /// <summary>
        /// The group's own columns, each with a data type that defaults to String.
        /// </summary>
        [AstXNameBinding("Column")]
        public VulcanCollection<AstTabularCalculationGroupColumnNode> Columns { get; private set; }
    }

    public class AstTabularCalculationItemNode : AstNamedNode
    {
        public AstTabularCalculationItemNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Description")]
        public string Description { get; set; }

        /// <summary>
        /// Expression and FormatString are stored as text, without parsing.
        /// </summary>
        [AstXNameBinding("Expression")]
        public string Expression { get; set; }

        [AstXNameBinding("FormatString")]
        public string FormatString { get; set; }

        /// <summary>
        /// Zero unless set, so items given no ordinal all share the same value.
        /// </summary>
        [AstXNameBinding("Ordinal")]
        public int Ordinal { get; set; }
    }

    public class AstTabularCalculationGroupColumnNode : AstNamedNode
    {
        public AstTabularCalculationGroupColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("DataType")]
        public TabularDataType DataType { get; set; } = TabularDataType.String;

        /// <summary>
        /// SourceColumn and SortByColumn are column names as strings, not bound column nodes.
        /// </summary>
        [AstXNameBinding("SourceColumn")]
        public string SourceColumn { get; set; }

        [AstXNameBinding("SortByColumn")]
        public string SortByColumn { get; set; }
    }
}
