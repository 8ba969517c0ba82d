/*
 * Turns a permission node into one GRANT, DENY or REVOKE statement. The four overloads differ only
 * in the securable text they hand to GetStatement. The database form adds nothing, the schema form
 * adds ON SCHEMA::[name], the table form adds ON and the qualified table, and the column form puts
 * a bracketed column list before ON and the owning table.
 */
using System.Globalization;
using Ixvatro.Languages.Biml.Principal;
using Ixvatro.Languages.Biml.Table;

namespace Ixvatro.Biml.CoreLowerer.Capabilities
{
    /// <summary>GRANT, DENY or REVOKE of a principal's permission on a database, schema, table or column.</summary>
    public static class PermissionsLowerer
    {
        public static string ProcessPermission(AstDatabasePermissionNode permission)
        {
            return GetStatement(permission, string.Empty);
        }

        public static string ProcessPermission(AstSchemaNode schema, AstSchemaPermissionNode permission)
        {
            return GetStatement(permission, " ON SCHEMA::" + AstSchemaNode.Bracket(schema.Name));
        }

        public static string ProcessPermission(AstTableNode table, AstTablePermissionNode permission)
        {
            return GetStatement(permission, " ON " + table.SchemaQualifiedName);
        }

        public static string ProcessPermission(AstTableColumnBaseNode column, AstColumnPermissionNode permission)
        {
            // The owning table is found with FirstParent, so the column must sit somewhere under a
            // table node.
            return GetStatement(permission, " (" + AstSchemaNode.Bracket(column.Name) + ") ON " + column.FirstParent<AstTableNode>().SchemaQualifiedName);
        }

        private static string GetStatement(AstSqlPermissionBaseNode permission, string securable)
        {
            // The verb is the Action enum name in upper case, and a null Type leaves the
            // permission name empty. Only Revoke uses FROM. Example: Grant with Type select on a
            // table gives GRANT SELECT ON <table> TO [principal];
            return string.Format(CultureInfo.InvariantCulture, "{0} {1}{2} {3} {4};", permission.Action.ToString().ToUpperInvariant(), (permission.Type ?? string.Empty).ToUpperInvariant(), securable, permission.Action == PermissionAction.Revoke ? "FROM" : "TO", AstSchemaNode.Bracket(permission.Principal?.Name));
        }
    }
}
