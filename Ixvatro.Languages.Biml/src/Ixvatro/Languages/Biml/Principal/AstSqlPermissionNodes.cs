/*
 * Defines permission nodes that grant, deny or revoke a permission type for a principal on a
 * database, schema, table or column. The principal is not stored but found by walking up from the
 * node to its nearest principal ancestor. Each subclass adds only a reference, bound by name, to
 * the object the permission applies to.
 */
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Table;

namespace Ixvatro.Languages.Biml.Principal
{
    public enum PermissionAction
    {
        Grant,
        Deny,
        Revoke,
    }

    /// <summary>A permission of the principal (its parent) on a relational object, as GRANT/DENY/REVOKE gives it.</summary>
    public abstract class AstSqlPermissionBaseNode : AstPermissionNode
    {
        protected AstSqlPermissionBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// With no initializer this starts as Grant, the first member of PermissionAction.
        /// </summary>
        [AstXNameBinding("Action")]
        public PermissionAction Action { get; set; }

        /// <summary>The permission, e.g. SELECT, INSERT, EXECUTE, CONNECT.</summary>
        [AstXNameBinding("Type")]
        public string Type { get; set; }

        public AstPrincipalNode Principal
        {
            // Found again on every read, so it always reflects the node's current position in the
            // tree.
            get { return FirstParent<AstPrincipalNode>(); }
        }
    }

    public class AstDatabasePermissionNode : AstSqlPermissionBaseNode
    {
        public AstDatabasePermissionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("DatabaseName")]
        public AstDatabaseNode Database { get; set; }
    }

    public class AstSchemaPermissionNode : AstSqlPermissionBaseNode
    {
        public AstSchemaPermissionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("SchemaName")]
        public AstSchemaNode Schema { get; set; }
    }

    public class AstTablePermissionNode : AstSqlPermissionBaseNode
    {
        public AstTablePermissionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("TableName")]
        public AstTableNode Table { get; set; }
    }

    public class AstColumnPermissionNode : AstSqlPermissionBaseNode
    {
        public AstColumnPermissionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Typed to the column base node, so any kind of table column can be bound.
        /// </summary>
        [AstXNameBinding("ColumnName")]
        public AstTableColumnBaseNode Column { get; set; }
    }
}
