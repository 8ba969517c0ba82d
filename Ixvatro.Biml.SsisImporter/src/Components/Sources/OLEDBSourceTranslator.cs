/*
 * Turns an imported OLE DB source component into an AstOleDbSourceNode. Translate creates a fresh
 * node and passes it to the internal overload, which can also be called with a node built
 * elsewhere. The overload applies generic component properties, registers the output and error
 * paths, resolves the connection and copies the timeout and code-page settings. It then builds the
 * query resource from the access mode and, in SQL command mode, parses the ParameterMapping string
 * into parameter nodes. Finally it maps columns from the registered output.
 */
using System.Linq;
using System;
using System.Text;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisEmitter.X2Translator;
using Ixvatro.Biml.SsisEmitter.Translator;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Transformation.Destination;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Sources
{
    internal static class OleDbSourceTranslator
    {
        /// <summary>
        /// OLE DB Source Component
        /// </summary>
        [ComponentTranslatorMapping("{2C0A8BE5-1EDC-4353-A0EF-B778599C65A0}")]
        // OLE DB Source SSIS 2012
        [ComponentTranslatorMapping("{BCEFE59B-6819-47F7-A125-63753B33ABB7}")]
        // OLE DB Source SSDT 2015
        [ComponentTranslatorMapping("{165A526D-D5DE-47FF-96A6-F8274C19826B}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem,
            IR.Context context)
        {
            return TranslateOleDbSourceComponent(component, parentItem, context);
        }

        private static AstOleDbSourceNode TranslateOleDbSourceComponent(Component component,
            IFrameworkItem parentItem, IR.Context context)
        {
            var astOleDbSourceNode = new AstOleDbSourceNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            return TranslateOleDbSourceComponent(component, context, astOleDbSourceNode);
        }

        internal static AstOleDbSourceNode TranslateOleDbSourceComponent(Component component,
            IR.Context context, AstOleDbSourceNode astOleDbSourceNode)
        {
            // Process generic component properties.
            ComponentTranslator.Translate(context, component, astOleDbSourceNode);

            //RegisterInputAndOutputPaths
            var output = component.RegisterOutputPaths(context, astOleDbSourceNode.OutputPath,
                astOleDbSourceNode.ErrorPath);

            // Extract component properties
            // Retrieve Connection node.

            foreach (var connection in component.connections)
            {
                // Each connection overwrites the previous assignment, so the last one is kept; a
                // reference that is not an OLE DB connection node becomes null.
                astOleDbSourceNode.Connection =
                    context.ConnectionManagerTranslator.TranslateReference(context, connection, astOleDbSourceNode) 
                        as AstOleDbConnectionNode;
            }

            astOleDbSourceNode.CommandTimeout = component.GetSsisPropertyValue("CommandTimeout", AstOleDbSourceNode.CommandTimeoutDefaultValue);
            // The fallback is the node's current value, so when the property is absent the
            // constructor's value stays.
            astOleDbSourceNode.AlwaysUseDefaultCodePage = component.GetSsisPropertyValue("AlwaysUseDefaultCodePage", astOleDbSourceNode.AlwaysUseDefaultCodePage);
            var defaultCodePage = component.GetSsisPropertyValue("DefaultCodePage", 0);
            // Example: a stored 0, or a value equal to the running machine's Encoding.Default code
            // page, leaves DefaultCodePage untouched; any other value is assigned.
            if (defaultCodePage != 0 && defaultCodePage != Encoding.Default.CodePage)
            {
                // Only set the value if the value does not match the OleDb source's
                // default/initial value. This is important because it affects the `Estimate`
                // enum value selection below.
                astOleDbSourceNode.DefaultCodePage = defaultCodePage;
            }

            // Access Mode specific properties
            var accessMode = (AccessMode)component.GetSsisPropertyValue("AccessMode", 0);
            // All four query inputs are read whatever the access mode. GetQueryResource receives
            // them together with the mode, which falls back to 0 when AccessMode is absent.
            var openRowSet = component.GetSsisPropertyValue<string>("OpenRowset");
            var openRowSetVariable = component.GetSsisPropertyValue<string>("OpenRowsetVariable");
            var sqlCommand = component.GetSsisPropertyValue<string>("SqlCommand");
            var sqlCommandVariable = component.GetSsisPropertyValue<string>("SqlCommandVariable");
            astOleDbSourceNode.Query = TaskResourceTranslator.GetQueryResource(context, astOleDbSourceNode, accessMode,
                                            openRowSet, openRowSetVariable, sqlCommand, sqlCommandVariable);
            
            // Translate Parameters
            var parameterMapping = component.GetSsisPropertyValue<string>("ParameterMapping");
            // Parameters are parsed only in SqlCommand mode and only when a mapping string exists.
            if (accessMode == AccessMode.SqlCommand && parameterMapping != null)
            {
                // Computed once over the whole string: if any entry carries a quoted direction
                // suffix, every parameter gets an explicit Direction, and entries without a suffix
                // get Input.
                var directionSupported = parameterMapping.Contains(":Input\"") || parameterMapping.Contains(":Output\"") || parameterMapping.Contains(":InputOutput\"");

                // Entries are separated by semicolons, and empty ones are dropped. An entry that
                // does not split into exactly two comma-separated parts is skipped without error;
                // for example, "P0:Output",V gives the quoted name "P0:Output" and the variable
                // text V.
                foreach (var parameter in parameterMapping.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var variableAndParameter = parameter.Split(',');
                    if (variableAndParameter.Length == 2)
                    {
                        // Check for Name:Type enum suffix and removed if found and set the Direction enum
                        var direction = OleDbSourceParameterDirection.Input;
                        var parameterName = variableAndParameter[0];
                        // Surrounding quotes are removed only when the name starts and ends with
                        // one and is longer than one character, so "P0:Output" becomes P0:Output
                        // while a lone quote is kept.
                        if (parameterName.Length > 1 && parameterName.StartsWith("\"", StringComparison.OrdinalIgnoreCase) && parameterName.EndsWith("\"", StringComparison.OrdinalIgnoreCase))
                        {
                            parameterName = parameterName.Substring(1, parameterName.Length - 2);
                        }

                        // Only the first colon splits the name, and the suffix keeps its colon, so
                        // P0:Output gives the name P0 and the suffix :Output. An unrecognized
                        // suffix is still cut from the name but leaves the direction at Input.
                        var index = parameterName.IndexOf(':');
                        if (index > -1)
                        {
                            var enumName = parameterName.Substring(index);
                            parameterName = parameterName.Substring(0, index);

                            if (enumName == ":Input")
                            {
                                direction = OleDbSourceParameterDirection.Input;
                            }
                            else if (enumName == ":Output")
                            {
                                direction = OleDbSourceParameterDirection.Output;
                            }
                            else if (enumName == ":InputOutput")
                            {
                                direction = OleDbSourceParameterDirection.InputOutput;
                            }
                        }

                        // The variable is looked up from the second comma-separated part exactly
                        // as split, without trimming.
                        var parameterMap = new AstOleDbSourceParameterMappingTypeNode(astOleDbSourceNode) {
                            ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                            Name = parameterName,
                            Variable = Utility.LookupVariable(context, astOleDbSourceNode, variableAndParameter[1])
                        };

                        // When no entry had a suffix, Direction is not assigned, so the node keeps
                        // its own default.
                        if (directionSupported)
                        {
                            parameterMap.Direction = direction;
                        }

                        astOleDbSourceNode.Parameters.Add(parameterMap);
                    }
                }
            }

        // Process Column Mappings
        ComponentTranslator.ProcessColumnMappings(context, astOleDbSourceNode, output, astOleDbSourceNode.Columns);

            // The same node that was passed in is returned, now holding the connection, query,
            // parameters and column mappings.
            return astOleDbSourceNode;
        }
    }
}
