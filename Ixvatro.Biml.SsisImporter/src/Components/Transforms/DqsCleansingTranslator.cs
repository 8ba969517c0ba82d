/*
 * Converts an SSIS DQS cleansing component into an AstDqsCleansingNode. Component-level switches
 * are copied first, the connection is resolved through the ConnectionManagerTranslator, and then
 * each input column that names a domain becomes an AstDqsCleansingColumnMappingNode. For each such
 * column, the lineage ids stored on the input column are matched against the first non-error
 * output's columns to pick up aliases, and the confidence and reason switches are turned on when
 * those ids exist. Input and output paths are registered last, and the error path only when an
 * error output exists.
 */
using System.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
    static class DqsCleansingTranslator
    {
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateDqsCleansing(component, parentItem, context);
        }

        private static AstDqsCleansingNode TranslateDqsCleansing(Component component, IFrameworkItem parentItem, Context context)
        {
            var node = new AstDqsCleansingNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            ComponentTranslator.Translate(context, component, node);

            node.EncryptConnection = Utility.GetSsisPropertyValue(component, "EncryptConnection", AstDqsCleansingNode.EncryptConnectionDefaultValue);
            node.StandardizeOutput = Utility.GetSsisPropertyValue(component, "StandardizeOutput", AstDqsCleansingNode.StandardizeOutputDefaultValue);
            // These flags are read from the component here, but the per-column loop below may
            // force them to true.
            node.EnableConfidenceColumn = Utility.GetSsisPropertyValue(component, "ConfidenceOutputColumnExists", AstDqsCleansingNode.EnableConfidenceColumnDefaultValue);
            node.EnableReasonColumn = Utility.GetSsisPropertyValue(component, "ReasonOutputColumnExists", AstDqsCleansingNode.EnableReasonColumnDefaultValue);
            node.EnableAppendedDataColumn = Utility.GetSsisPropertyValue(component, "AppendedDataOutputColumnExists", AstDqsCleansingNode.EnableAppendedDataColumnDefaultValue);

            // Each connection is translated in turn and overwrites node.Connection, so with
            // several connections the last one wins; a reference of another connection type
            // becomes null through the as cast.
            foreach (var connection in component.connections)
            {
                node.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, node) as Ixvatro.Languages.Biml.Connection.AstSqlServerDqsConnectionNode;
            }

            // The regular output is the first one not flagged as an error output, and its columns
            // are where the lineage ids are looked up.
            var outputNode = component.outputs
                .FirstOrDefault(i => !i.IsErrorOut);
            var errorOutputNode = component.outputs
                .FirstOrDefault(i => i.IsErrorOut);
            var input = component.inputs.FirstOrDefault();

            // Without an input or a regular output no column mappings are built, but paths are
            // still registered below.
            if (input != null && outputNode != null)
            {
                foreach (var col in input.inputColumns)
                {
                    var name = col.CachedName;
                    var domain = Utility.GetSsisPropertyValue(col, "DomainName", (string)null);
                    // Only input columns with both a cached name and a DomainName property are
                    // mapped; the others are skipped.
                    if (domain != null && name != null)
                    {
                        var sourceId = Utility.GetSsisPropertyValue(col, "SourceOutputLineageId", (string)null);
                        var correctedId = Utility.GetSsisPropertyValue(col, "CorrectedOutputLineageId", (string)null);
                        var statusId = Utility.GetSsisPropertyValue(col, "StatusOutputLineageId", (string)null);
                        var confidenceId = Utility.GetSsisPropertyValue(col, "ConfidenceOutputLineageId", (string)null);
                        var reasonId = Utility.GetSsisPropertyValue(col, "ReasonOutputLineageId", (string)null);

                        var cleansingCol = new AstDqsCleansingColumnMappingNode(node);
                        cleansingCol.Domain = domain;
                        cleansingCol.ColumnName = name;
                        node.Columns.Add(cleansingCol);
                        
                        if (sourceId != null)
                        {
                            // The id text loses its first two characters and its last one before
                            // it is compared with RefId; a 10-character value keeps the 7
                            // characters at positions 2 to 8.
                            var sourceRefId = sourceId.Substring(2, sourceId.Length - 3);
                            var sourceCol = outputNode.outputColumns.FirstOrDefault(i => i.RefId == sourceRefId);
                            // An alias is recorded only when the matched column's name differs
                            // from the default built from the input name: for input City, an
                            // output named City_Source leaves SourceAlias unset, while CitySrc
                            // sets it.
                            if (sourceCol != null && sourceCol.Name != name + "_Source")
                            {
                                cleansingCol.SourceAlias = sourceCol.Name;
                            }
                        }

                        if (correctedId != null)
                        {
                            var correctedRefId = correctedId.Substring(2, correctedId.Length - 3);
                            var correctedCol = outputNode.outputColumns.FirstOrDefault(i => i.RefId == correctedRefId);
                            if (correctedCol != null && correctedCol.Name != name + "_Output")
                            {
                                cleansingCol.OutputAlias = correctedCol.Name;
                            }
                        }

                        if (statusId != null)
                        {
                            var statusRefId = statusId.Substring(2, statusId.Length - 3);
                            var statusCol = outputNode.outputColumns.FirstOrDefault(i => i.RefId == statusRefId);
                            if (statusCol != null && statusCol.Name != name + "_Status")
                            {
                                cleansingCol.StatusAlias = statusCol.Name;
                            }
                        }

                        if (confidenceId != null)
                        {
                            var confidenceRefId = confidenceId.Substring(2, confidenceId.Length - 3);
                            // A confidence id on any column turns the confidence column on for the
                            // whole node, even if ConfidenceOutputColumnExists was false.
                            node.EnableConfidenceColumn = true;
                            var confidenceCol = outputNode.outputColumns.FirstOrDefault(i => i.RefId == confidenceRefId);
                            if (confidenceCol != null && confidenceCol.Name != name + "_Confidence")
                            {
                                cleansingCol.ConfidenceAlias = confidenceCol.Name;
                            }
                        }

                        if (reasonId != null)
                        {
                            var reasonRefId = reasonId.Substring(2, reasonId.Length - 3);
                            // In the same way, a reason id on any column forces the reason column
                            // on regardless of ReasonOutputColumnExists.
                            node.EnableReasonColumn = true;
                            var reasonCol = outputNode.outputColumns.FirstOrDefault(i => i.RefId == reasonRefId);
                            if (reasonCol != null && reasonCol.Name != name + "_Reason")
                            {
                                cleansingCol.ReasonAlias = reasonCol.Name;
                            }
                        }
                    }
                }
            }

            Utility.RegisterInputPaths(node, component, context);

            context.DataflowIdManager.RegisterOutputPath(context, outputNode, node.OutputPath);
            if(errorOutputNode != null)
            {
                context.DataflowIdManager.RegisterOutputPath(context, errorOutputNode, node.ErrorPath);
            }

            return node;
        }
    }
}
