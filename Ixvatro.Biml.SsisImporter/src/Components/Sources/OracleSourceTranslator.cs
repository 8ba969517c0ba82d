/*
 * Converts an imported SSIS Oracle source component into an AstOracleSourceNode. After the shared
 * translation and path registration, it resolves the Oracle connection and copies the batch,
 * prefetch and LOB chunk settings with node defaults as fallbacks. It keeps a code page only when
 * it differs from the process default. It then builds the query resource from the access mode,
 * table name and SQL command before processing column mappings against the registered output path.
 */
using System.Text;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisEmitter.Translator;
using Ixvatro.Biml.SsisEmitter.Utility;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Sources
{
    internal static class OracleSourceTranslator
    {
        [ComponentTranslatorMapping("{CB67CD40-126C-4280-912D-2A625DFAFB66}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateOracleSourceComponent(component, parentItem, context);
        }

        private static AstOracleSourceNode TranslateOracleSourceComponent(Component component, IFrameworkItem parentItem, Context context)
        {
            var astOracleSourceNode = new AstOracleSourceNode(parentItem)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
            };

            ComponentTranslator.Translate(context, component, astOracleSourceNode);
            var output = Utility.RegisterOutputPaths(component, context, astOracleSourceNode.OutputPath, astOracleSourceNode.ErrorPath);
            
            // The last connection wins, and a reference that is not an AstOracleConnectionNode is
            // stored as null.
            foreach (Connection connection in component.connections)
            {
                astOracleSourceNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, astOracleSourceNode) as AstOracleConnectionNode;
            }

            astOracleSourceNode.BatchSize = Utility.GetSsisPropertyValue(component, "BatchSize", AstOracleSourceNode.BatchSizeDefaultValue);
            astOracleSourceNode.PrefetchCount = Utility.GetSsisPropertyValue(component, "PrefetchCount", AstOracleSourceNode.PrefetchCountDefaultValue);
            astOracleSourceNode.LobChunkSize = Utility.GetSsisPropertyValue(component, "LobChunkSize", AstOracleSourceNode.LobChunkSizeDefaultValue);
            var codePage = Utility.GetSsisPropertyValue(component, "DefaultCodePage", 0);

            // A code page is stored only when it is nonzero and differs from
            // Encoding.Default.CodePage. With a process default of 65001, a value of 1252 is
            // stored, while 0 or 65001 leaves DefaultCodePage unset.
            if (codePage != 0 && codePage != Encoding.Default.CodePage)
            {
                astOracleSourceNode.DefaultCodePage = codePage;
            }

            // The integer is cast to OdbcAccessMode without a range check, so an unknown value
            // passes through unchanged. Table name and SQL command fall back to null, and all
            // three go to GetQueryResource, whose result becomes Query.
            var accessMode = (OdbcAccessMode)Utility.GetSsisPropertyValue(component, "AccessMode", 0);
            var tableName = Utility.GetSsisPropertyValue<string>(component, "TableName", null);
            var sqlCommand = Utility.GetSsisPropertyValue<string>(component, "SqlCommand", null);

            astOracleSourceNode.Query = TaskResourceTranslator.GetQueryResource(context, astOracleSourceNode, accessMode,
                tableName, sqlCommand);

            ComponentTranslator.ProcessColumnMappings(context, astOracleSourceNode, output, astOracleSourceNode.Columns);

            return astOracleSourceNode;
        }
    }
}
