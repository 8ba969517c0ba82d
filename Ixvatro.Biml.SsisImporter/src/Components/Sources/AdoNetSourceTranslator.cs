/*
 * Builds an ADO.NET source node from an imported dataflow component. The node is created under the
 * parent item, filled by the shared component translator, and wired to its output and error paths.
 * It then gets its connection, timeout, string conversion setting and query, and finally its
 * column mappings. The output group returned by path registration is held until the end, because
 * the column mapping step needs it after every other property is set.
 */
using SsisModel = Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisEmitter.Translator;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.Common;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Sources
{
    internal static class AdoNetSourceTranslator
    {
        public static AstTransformationNode Translate(SsisModel.Dataflow.Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateAdoNetSource(component, parentItem, context);
        }

        private static AstAdoNetSourceNode TranslateAdoNetSource(SsisModel.Dataflow.Component component, IFrameworkItem parentItem, Context context)
        {
            #region Variable Declarations

            var source = new AstAdoNetSourceNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            #endregion

            ComponentTranslator.Translate(context, component, source);

            var outputGroup = Utility.RegisterOutputPaths(component, context, source.OutputPath, source.ErrorPath);
            
            // Each listed connection overwrites the previous one, so with several connections the
            // last one wins. A reference that does not translate to an ADO.NET connection node
            // leaves Connection null through the as cast.
            foreach (var connection in component.connections)
            {
                source.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, source)
                                    as AstAdoNetConnectionNode;
            }

            source.Timeout = Utility.GetSsisPropertyValue(component, "CommandTimeout", AstAdoNetSourceNode.TimeoutDefaultValue);
            source.AllowImplicitStringConversion = Utility.GetSsisPropertyValue(component, "AllowImplicitStringConversion", AstAdoNetSourceNode.AllowImplicitStringConversionDefaultValue);

            // When the component lacks the property, the fallback value 2 is cast to AccessMode.
            var accessMode = (AccessMode)Utility.GetSsisPropertyValue(component, "AccessMode", 2);
            var tableOrViewName = Utility.GetSsisPropertyValue(component, "TableOrViewName", (string)null);
            var sqlCommand = Utility.GetSsisPropertyValue(component, "SqlCommand", (string)null);

            // The query is built from the access mode together with either the table or view name
            // or the SQL command text; properties the component lacks reach this call as null.
            source.Query = TaskResourceTranslator.GetQueryResource(context, source, accessMode, tableOrViewName, null, sqlCommand, null);

            ComponentTranslator.ProcessColumnMappings(context, source, outputGroup, source.Columns);

            return source;
        }
    }
}
