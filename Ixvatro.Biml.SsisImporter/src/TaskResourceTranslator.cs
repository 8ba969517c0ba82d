/*
 * Builds Biml resource nodes that describe what a task or transformation reads or writes: a table,
 * a table column, an inline query, a variable or a file connection. The GetQueryResource overloads
 * choose the node kind from an access-mode value for three different mode enums.
 * GetTaskSourceResource chooses it from a source-type string. Every node gets the shared
 * ForceDisableIncrementalChangeTracking setting from Utility, and variables and file connections
 * are resolved through Utility lookups against the context. An unrecognised mode or type yields
 * null rather than an exception.
 */
using Ixvatro.Biml.SsisEmitter.Translator;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator
{
    internal static class TaskResourceTranslator
    {

        /// <summary>
        /// The table and column are stored as plain names, not resolved against any table
        /// definition, and the node is parented to whatever item the caller passes.
        /// </summary>
        public static AstTaskResourceNode GetColumnReferenceResource(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, string tableName, string columnName)
        {
            AstUnmanagedTableColumnResourceNode sourceColumnResource = new AstUnmanagedTableColumnResourceNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            sourceColumnResource.Table = tableName;
            sourceColumnResource.Column = columnName;
            return sourceColumnResource;
        }

        public static AstTaskResourceNode GetTableReferenceResource(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, string tableName)
        {
            AstUnmanagedTableResourceNode sourceResource = new AstUnmanagedTableResourceNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            sourceResource.Table = tableName;
            return sourceResource;
        }

        /// <summary>
        /// The access mode selects which argument is used. OpenRowset gives a table resource named
        /// by openRowset, OpenRowsetFromVariable a table-from-variable resource, Query an inline
        /// body from sqlCommand, and QueryFromVariable a variable resource holding the query. Any
        /// other mode returns null. Only the argument belonging to the chosen mode is read, so the
        /// others may be null.
        /// </summary>
        public static AstTaskResourceNode GetQueryResource(Context context, AstTransformationNode astTransformationNode, AccessMode accessMode, string openRowset, string openRowsetVariable, string sqlCommand, string sqlCommandVariable)
        {
            AstTaskResourceNode fromResource = null;
            if (accessMode == AccessMode.OpenRowset)
            {
                AstUnmanagedTableResourceNode tableResource = new AstUnmanagedTableResourceNode(astTransformationNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                tableResource.Table = openRowset;
                fromResource = tableResource;
            }
            else if (accessMode == AccessMode.OpenRowsetFromVariable)
            {
                AstTableFromVariableResourceNode astTableFromVariableResourceNode = new AstTableFromVariableResourceNode(astTransformationNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                // The variable name is resolved through Utility.LookupVariable with the
                // transformation as the lookup origin, and the node is created whatever that
                // lookup returns.
                astTableFromVariableResourceNode.Variable = Utility.LookupVariable(context, astTransformationNode, openRowsetVariable);
                fromResource = astTableFromVariableResourceNode;
            }
            else if (accessMode == AccessMode.Query)
            {
                AstDirectResourceNode directResource = new AstDirectResourceNode(astTransformationNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                directResource.Body = sqlCommand;
                fromResource = directResource;
            }
            else if (accessMode == AccessMode.QueryFromVariable)
            {
                AstVariableResourceNode variableResource = new AstVariableResourceNode(astTransformationNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                variableResource.Variable = Utility.LookupVariable(context, astTransformationNode, sqlCommandVariable);
                fromResource = variableResource;
            }

            return fromResource;
        }

        /// <summary>
        /// Only Table and SQLCommand are handled: Table gives a table resource named by openRowset,
        /// SQLCommand gives an inline query body, and any other value returns null.
        /// </summary>
        public static AstTaskResourceNode GetQueryResource(Context context, AstTransformationNode astTransformationNode, OdbcAccessMode accessMode, string openRowset, string sqlCommand)
        {
            AstTaskResourceNode fromResource = null;
            if (accessMode == OdbcAccessMode.Table)
            {
                AstUnmanagedTableResourceNode tableResource = new AstUnmanagedTableResourceNode(astTransformationNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                tableResource.Table = openRowset;
                fromResource = tableResource;
            }
            else if (accessMode == OdbcAccessMode.SQLCommand)
            {
                AstDirectResourceNode directResource = new AstDirectResourceNode(astTransformationNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                directResource.Body = sqlCommand;
                fromResource = directResource;
            }

            return fromResource;
        }

        /// <summary>
        /// Destination modes pair up. OpenRowset and BulkInsert both become a table resource named
        /// by openRowset, and OpenRowsetFromVariable and OpenRowsetFromFastLoad both become a
        /// table-from-variable resource using openRowsetVariable. SqlCommand becomes an inline
        /// query, and other modes return null.
        /// </summary>
        public static AstTaskResourceNode GetQueryResource(Context context, AstTransformationNode astTransformationNode, DestinationAccessMode accessMode, string openRowset, string openRowsetVariable, string sqlCommand)
        {
            AstTaskResourceNode fromResource = null;
            if (accessMode == DestinationAccessMode.OpenRowset || accessMode == DestinationAccessMode.BulkInsert)
            {
                AstUnmanagedTableResourceNode tableResource = new AstUnmanagedTableResourceNode(astTransformationNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                tableResource.Table = openRowset;
                fromResource = tableResource;
            }
            else if (accessMode == DestinationAccessMode.OpenRowsetFromVariable || accessMode == DestinationAccessMode.OpenRowsetFromFastLoad)
            {
                AstTableFromVariableResourceNode astTableFromVariableResourceNode = new AstTableFromVariableResourceNode(astTransformationNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                astTableFromVariableResourceNode.Variable = Utility.LookupVariable(context, astTransformationNode, openRowsetVariable);
                fromResource = astTableFromVariableResourceNode;
            }
            else if (accessMode == DestinationAccessMode.SqlCommand)
            {
                AstDirectResourceNode directResource = new AstDirectResourceNode(astTransformationNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                directResource.Body = sqlCommand;
                fromResource = directResource;
            }

            return fromResource;
        }

        /// <summary>
        /// The source type string is matched case-sensitively against DirectInput, FileConnection
        /// and Variable. DirectInput with a null value, a file connection the lookup does not find,
        /// or an unknown type all return null. A Variable source returns a node whatever the
        /// variable lookup returns.
        /// </summary>
        public static AstTaskResourceNode GetTaskSourceResource(Context context, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, string sourceType, string sourceValue)
        {
            if (sourceType == "DirectInput")
            {
                if (sourceValue == null)
                {
                    return null;
                }

                AstDirectResourceNode query = new AstDirectResourceNode(frameworkItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                query.Body = sourceValue;
                return query;
            }
            else if (sourceType == "FileConnection")
            {
                AstFileConnectionNode fileConnection = Utility.LookupFileConnection(context, sourceValue, typeof(AstFileResourceNode), "FileConnection");
                if (fileConnection != null)
                {
                    AstFileResourceNode astFileResourceNode = new AstFileResourceNode(frameworkItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                    astFileResourceNode.FileConnection = fileConnection;
                    return astFileResourceNode;
                }
            }
            else if (sourceType == "Variable")
            {
                AstVariableResourceNode variableResource = new AstVariableResourceNode(frameworkItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                variableResource.Variable = Utility.LookupVariable(context, frameworkItem, sourceValue);
                return variableResource;
            }

            return null;
        }
    }
}
