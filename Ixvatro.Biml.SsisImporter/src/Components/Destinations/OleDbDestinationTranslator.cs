/*
 * Turns an OLE DB destination component from the imported SSIS model into a Biml OLE DB
 * destination node. The node is filled in a fixed order: the shared component properties, then the
 * input and error-output path registration, the connection reference, the fast-load settings read
 * from SSIS properties, the destination resource and finally the external column mappings. The
 * fast-load option string is also parsed: recognised keywords are moved into typed node properties
 * and stripped from the string, and whatever text remains is kept as raw options.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisEmitter.Translator;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Languages.Biml.Transformation.Destination;
using Ixvatro.Flow.FlowFramework.Model;
using AccessMode = Ixvatro.Biml.SsisEmitter.Translator.DestinationAccessMode;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Destinations
{
    static class OleDbDestinationTranslator
    {
        [ComponentTranslatorMapping("{E2568105-9550-4F71-A638-B7FE42E66922}")]
        [ComponentTranslatorMapping("{5A0B62E8-D91D-49F5-94A5-7BE58DE508F0}")]
        [ComponentTranslatorMapping("{4ADA7EAA-136C-4215-8098-D7A7C27FC0D1}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            // The three mapping attributes route each of these component class IDs to this same
            // translation.
            return TranslateOleDbDestination(component, parentItem, context);
        }

        /// <summary>
        /// Creates the node with the shared change-tracking flag and then delegates to the overload
        /// below, which does all the property mapping.
        /// </summary>
        internal static AstOleDbDestinationNode TranslateOleDbDestination(Component component, IFrameworkItem parentItem, Context context)
        {
            AstOleDbDestinationNode astOleDbDestinationNode = new AstOleDbDestinationNode(parentItem)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
            };

            return TranslateOleDbDestination(astOleDbDestinationNode, component, context);
        }

        /// <summary>
        /// Fills the given node in place and returns that same instance, so a caller that builds
        /// the node itself can reuse this mapping.
        /// </summary>
        internal static AstOleDbDestinationNode TranslateOleDbDestination(AstOleDbDestinationNode astOleDbDestinationNode, Component component, Context context)
        {
            // Standard properties
            ComponentTranslator.Translate(context, component, astOleDbDestinationNode);

            // Standard destination code
            Utility.RegisterInputPaths(astOleDbDestinationNode, component, context);
            // Indexing outputs[0] requires the component to have at least one output; that output
            // is bound to the node's error output so downstream paths can resolve to it.
            context.DataflowIdManager.RegisterOutputPath(context, component.outputs[0], astOleDbDestinationNode.ErrorOutput);

            // Connection
            foreach (Connection connection in component.connections)
            {
                // Each pass overwrites the connection, so the last connection listed is the one
                // kept. The `as` cast leaves null when the translated reference is not an OLE DB
                // connection.
                astOleDbDestinationNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, astOleDbDestinationNode) as AstOleDbConnectionNode;
            }

            // Access Mode
            AccessMode accessMode = (AccessMode)Utility.GetSsisPropertyValue(component, "AccessMode", 0);
            // AccessMode falls back to 0 when the property is absent. Either fast-load mode turns
            // on fast load, and the same value is passed on below to choose the destination
            // resource.
            astOleDbDestinationNode.UseFastLoadIfAvailable = accessMode == AccessMode.FastLoad || accessMode == AccessMode.FastLoadIfContraintsCanBeIgnored;

            // Keep Identity
            astOleDbDestinationNode.KeepIdentity = Utility.GetSsisPropertyValue(component, "FastLoadKeepIdentity", AstOleDbDestinationNode.KeepIdentityDefaultValue);

            // Keep Nulls
            astOleDbDestinationNode.KeepNulls = Utility.GetSsisPropertyValue(component, "FastLoadKeepNulls", AstOleDbDestinationNode.KeepNullsDefaultValue);

            // Timeout
            astOleDbDestinationNode.Timeout = Utility.GetSsisPropertyValue(component, "CommandTimeout", AstOleDbDestinationNode.TimeoutDefaultValue);

            // Always Use Default Code Page 
            astOleDbDestinationNode.AlwaysUseDefaultCodePage = Utility.GetSsisPropertyValue(component, "AlwaysUseDefaultCodePage", AstOleDbDestinationNode.AlwaysUseDefaultCodePageDefaultValue);

            // FastLoad Options
            astOleDbDestinationNode.FastLoadOptions = Utility.GetSsisPropertyValue(component, "FastLoadOptions", AstOleDbDestinationNode.FastLoadOptionsDefaultValue);
            // The -1 fallback marks a missing property. When the property is missing or equals
            // int.MaxValue, MaximumInsertCommitSize is not set and the node keeps its own default.
            int maxInsertCommitSize = Utility.GetSsisPropertyValue(component, "FastLoadMaxInsertCommitSize", -1);
            if (maxInsertCommitSize != -1 && maxInsertCommitSize != int.MaxValue)
            {
                astOleDbDestinationNode.MaximumInsertCommitSize = maxInsertCommitSize;
            }
            int defaultCodePage = Utility.GetSsisPropertyValue(component, "DefaultCodePage", 0);
            // DefaultCodePage is set only when it is non-zero and differs from
            // Encoding.Default.CodePage of the running process; otherwise the node keeps its
            // default.
            if (defaultCodePage != 0 && defaultCodePage != Encoding.Default.CodePage)
            {
                astOleDbDestinationNode.DefaultCodePage = defaultCodePage;
            }

            // Recognised keywords must be stripped before the emptiness check below, since after
            // stripping an option string like "TABLOCK" becomes empty.
            if (astOleDbDestinationNode.FastLoadOptions != null)
            {
                ApplyFastLoadOptions(astOleDbDestinationNode);
            }
            // Whitespace-only leftovers, such as "" from "TABLOCK" or " " after stripping, become
            // null so no empty options string is emitted.
            if (astOleDbDestinationNode.FastLoadOptions != null && string.IsNullOrEmpty(astOleDbDestinationNode.FastLoadOptions.Trim()))
            {
                astOleDbDestinationNode.FastLoadOptions = null;
            }

            // Open Rowset / SQL Command
            string openRowset = Utility.GetSsisPropertyValue<string>(component, "OpenRowset", null);
            string openRowsetVariable = Utility.GetSsisPropertyValue<string>(component, "OpenRowsetVariable", null);
            string sqlCommand = Utility.GetSsisPropertyValue<string>(component, "SqlCommand", null);
            astOleDbDestinationNode.Destination = TaskResourceTranslator.GetQueryResource(context, astOleDbDestinationNode, accessMode, openRowset, openRowsetVariable, sqlCommand);

            // Maps columns from the external metadata, not from the input columns, into the node's
            // Columns collection.
            DestinationUtility.ProcessExternalColumnMappings(astOleDbDestinationNode, astOleDbDestinationNode.Columns, component, context);

            return astOleDbDestinationNode;
        }

        /// <summary>
        /// Moves TABLOCK, CHECK_CONSTRAINTS and ROWS_PER_BATCH out of FastLoadOptions into
        /// TableLock, CheckConstraints and BatchSize. Each keyword is checked in turn against the
        /// string left by the previous step.
        /// </summary>
        private static void ApplyFastLoadOptions(AstOleDbDestinationNode astOleDbDestinationNode)
        {
            if (astOleDbDestinationNode.FastLoadOptions.Contains("TABLOCK"))
            {
                // The form with a trailing comma is removed first so its separator goes with it,
                // e.g. "TABLOCK,CHECK_CONSTRAINTS" becomes "CHECK_CONSTRAINTS" rather than
                // ",CHECK_CONSTRAINTS".
                astOleDbDestinationNode.FastLoadOptions = astOleDbDestinationNode.FastLoadOptions.Replace("TABLOCK,", string.Empty);
                astOleDbDestinationNode.FastLoadOptions = astOleDbDestinationNode.FastLoadOptions.Replace("TABLOCK", string.Empty);
                astOleDbDestinationNode.TableLock = true;
            }
            if (astOleDbDestinationNode.FastLoadOptions.Contains("CHECK_CONSTRAINTS"))
            {
                astOleDbDestinationNode.FastLoadOptions = astOleDbDestinationNode.FastLoadOptions.Replace("CHECK_CONSTRAINTS,", string.Empty);
                astOleDbDestinationNode.FastLoadOptions = astOleDbDestinationNode.FastLoadOptions.Replace("CHECK_CONSTRAINTS", string.Empty);
                astOleDbDestinationNode.CheckConstraints = true;
            }

            if (astOleDbDestinationNode.FastLoadOptions.Contains("ROWS_PER_BATCH"))
            {
                // The number sits between the first "=" after the keyword and the next comma, or
                // the end of the string. For "ROWS_PER_BATCH = 500", "=" is at 15 and there is no
                // comma, so length is 20 - 15 - 1 = 4 and " 500" trims to 500.
                int startIndex = astOleDbDestinationNode.FastLoadOptions.IndexOf("ROWS_PER_BATCH", StringComparison.OrdinalIgnoreCase);
                int startNumberIndex = astOleDbDestinationNode.FastLoadOptions.IndexOf("=", startIndex, StringComparison.OrdinalIgnoreCase);
                int nextComma = astOleDbDestinationNode.FastLoadOptions.IndexOf(",", startNumberIndex, StringComparison.OrdinalIgnoreCase);

                int length = nextComma == -1 ? astOleDbDestinationNode.FastLoadOptions.Length - startNumberIndex - 1 : nextComma - startNumberIndex - 1;

                // When the text does not parse, BatchSize keeps its value, but the keyword is
                // still removed below.
                if (int.TryParse(astOleDbDestinationNode.FastLoadOptions.Substring(startNumberIndex + 1, length).Trim(), out int value))
                {
                    astOleDbDestinationNode.BatchSize = value;
                }
                if (nextComma == -1)
                {
                    // With no following comma the keyword runs to the end, so everything from it
                    // onward is dropped. For "ROWS_PER_BATCH=100,KILOBYTES_PER_BATCH=10", "=" is
                    // at 14 and the comma at 18, giving 100, and Remove(0, 19) leaves
                    // "KILOBYTES_PER_BATCH=10".
                    astOleDbDestinationNode.FastLoadOptions = astOleDbDestinationNode.FastLoadOptions.Remove(startIndex);
                }
                else
                {
                    astOleDbDestinationNode.FastLoadOptions = astOleDbDestinationNode.FastLoadOptions.Remove(startIndex, nextComma - startIndex + 1);
                }
            }
        }
    }
}
