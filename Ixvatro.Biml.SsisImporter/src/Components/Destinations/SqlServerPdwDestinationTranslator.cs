/*
 * Converts a component into a SQL Server PDW destination node. The first
 * TranslateSqlServerPdwDestination overload creates the node and the second fills whatever node it
 * is given, so a caller that already holds a node can reuse the filling steps. Filling runs shared
 * translation, registers the inputs and makes the first output the error output. It then resolves
 * the connection, sets the target table from FinalTable, copies the loading mode, key columns and
 * rollback flag, and maps external columns.
 */
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Languages.Biml.Transformation.Destination;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Utility = Ixvatro.Biml.SsisImporter.Utility;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Destinations
{
    internal static class SqlServerPdwDestinationTranslator
    {
        /// <summary>
        /// Forwards to the node-creating overload and returns its result as the base transformation
        /// type.
        /// </summary>
        public static AstTransformationNode Translate(Component component, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, Context context)
        {
            return TranslateSqlServerPdwDestination(component, parentItem, context);
        }

        internal static AstSqlServerPdwDestinationNode TranslateSqlServerPdwDestination(Component component, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, Context context)
        {
            AstSqlServerPdwDestinationNode astSqlServerPdwDestinationNode = new AstSqlServerPdwDestinationNode(parentItem)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
            };

            // Hands the new node to the overload that fills it, so both entry paths share one set
            // of filling steps.
            return TranslateSqlServerPdwDestination(astSqlServerPdwDestinationNode, component, context);
        }

        internal static AstSqlServerPdwDestinationNode TranslateSqlServerPdwDestination(AstSqlServerPdwDestinationNode astSqlServerPdwDestinationNode, Component component, IR.Context context)
        {
            ComponentTranslator.Translate(context, component, astSqlServerPdwDestinationNode);

            Utility.RegisterInputPaths(astSqlServerPdwDestinationNode, component, context);
            // The first output becomes the error output, so the component must have at least one
            // output.
            context.DataflowIdManager.RegisterOutputPath(context, component.outputs[0], astSqlServerPdwDestinationNode.ErrorOutput);

            foreach (Ixvatro.Biml.SsisEmitter.Model.Dataflow.Connection connection in component.connections)
            {
                // The last connection overwrites any earlier one. A non-PDW reference becomes null
                // through the as cast.
                astSqlServerPdwDestinationNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, astSqlServerPdwDestinationNode) as AstSqlServerPdwConnectionNode;
            }

            // The table name comes from FinalTable, and is null when that property is missing.
            astSqlServerPdwDestinationNode.Destination = new AstUnmanagedTableResourceNode(astSqlServerPdwDestinationNode) 
            { 
                Table = Utility.GetSsisPropertyValue<string>(component, "FinalTable", null) 
            };

            // These three settings fall back to defaults defined on AstSqlServerPdwDestinationNode
            // when their properties are absent.
            astSqlServerPdwDestinationNode.LoadingMode = Utility.GetSsisPropertyValue(component, "Mode", AstSqlServerPdwDestinationNode.LoadingModeDefaultValue);
            astSqlServerPdwDestinationNode.KeyColumnNames = Utility.GetSsisPropertyValue(component, "KeyColumns", AstSqlServerPdwDestinationNode.KeyColumnNamesDefaultValue);
            astSqlServerPdwDestinationNode.RollbackOnFailure = Utility.GetSsisPropertyValue(component, "RollbackOnTableFailure", AstSqlServerPdwDestinationNode.RollbackOnFailureDefaultValue);

            DestinationUtility.ProcessExternalColumnMappings(astSqlServerPdwDestinationNode, astSqlServerPdwDestinationNode.Columns, component, context);

            return astSqlServerPdwDestinationNode;
        }
    }
}
