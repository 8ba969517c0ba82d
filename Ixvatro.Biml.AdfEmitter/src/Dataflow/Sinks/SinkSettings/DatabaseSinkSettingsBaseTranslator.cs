/*
 * Writes the settings shared by database-style sinks: four write-permission flags, an optional
 * recreate or truncate table action and the key columns. The Cosmos DB, Snowflake and SQL script
 * settings translators each put this output first in their own.
 */
using System.Linq;
using System.Text;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow.Sinks.SinkSettings
{
    internal class DatabaseSinkSettingsBaseTranslator
    {
        internal static string GetScript(AstAdfDataflowDatabaseSinkSettingsBaseNode sinkSettingsNode)
        {
            StringBuilder stringWriter = new StringBuilder();

            // deletable
            stringWriter.AddScriptProperty("deletable",
                sinkSettingsNode.AllowDelete,
                AstAdfDataflowDatabaseSinkSettingsBaseNode.AllowDeleteDefaultValue,
                AstAdfDataflowDatabaseSinkSettingsBaseNode.AllowDeleteDataflowOverrideTypeDefaultValue,
                true,
                false);

            // insertable
            stringWriter.AddScriptProperty("insertable",
                sinkSettingsNode.AllowInsert,
                AstAdfDataflowDatabaseSinkSettingsBaseNode.AllowInsertDefaultValue,
                AstAdfDataflowDatabaseSinkSettingsBaseNode.AllowInsertDataflowOverrideTypeDefaultValue,
                true,
                false);

            // allowUpdate
            stringWriter.AddScriptProperty("updateable",
                sinkSettingsNode.AllowUpdate,
                AstAdfDataflowDatabaseSinkSettingsBaseNode.AllowUpdateDefaultValue,
                AstAdfDataflowDatabaseSinkSettingsBaseNode.AllowUpdateDataflowOverrideTypeDefaultValue,
                true,
                false);

            // allowUpsert
            stringWriter.AddScriptProperty("upsertable",
                sinkSettingsNode.AllowUpsert,
                AstAdfDataflowDatabaseSinkSettingsBaseNode.AllowUpsertDefaultValue,
                AstAdfDataflowDatabaseSinkSettingsBaseNode.AllowUpsertDataflowOverrideTypeDefaultValue,
                true,
                false);

            // TableAction is a string compared with enum member names through nameof. Recreate and
            // Truncate each add one line; any other value, null included, adds nothing.
            switch (sinkSettingsNode.TableAction)
            {
                case nameof(AdfDataflowSinkTableAction.Recreate):
                    stringWriter.AppendLine("recreate: true,");
                    break;
                case nameof(AdfDataflowSinkTableAction.Truncate):
                    stringWriter.AppendLine("truncate: true,");
                    break;
            }

            // An expression key takes precedence. Only the first expression node is used, and any
            // named key columns are then ignored. KeyColumns must not be null, since OfType throws
            // on a null source.
            AstAdfDataflowKeyColumnExpressionNode keyColumnExpression = sinkSettingsNode.KeyColumns.OfType<AstAdfDataflowKeyColumnExpressionNode>().FirstOrDefault();
            if (keyColumnExpression != null)
            {
                // The expression is emitted in parentheses exactly as written, so a + b gives
                // keys: (a + b),.
                stringWriter.AppendLine($"keys: ({keyColumnExpression.Expression}),");
            }
            else if (sinkSettingsNode.KeyColumns.Count > 0)
            {
                // Count includes every node in KeyColumns, so a list whose entries are of neither
                // key kind still writes keys:[],.
                stringWriter.Append("keys:[");
                // The first flag puts a separator only between names, so keys A and B give
                // keys:['A', 'B'],.
                bool first = true;
                foreach (AstAdfDataflowKeyColumnNode key in sinkSettingsNode.KeyColumns.OfType<AstAdfDataflowKeyColumnNode>())
                {
                    if (!first)
                    {
                        stringWriter.Append(", ");
                    }

                    stringWriter.Append("'" + key.Name + "'");
                    first = false;
                }

                stringWriter.AppendLine("],");
            }

            return stringWriter.ToString();
        }
    }
}
