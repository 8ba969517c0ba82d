/*
 * Builds an AstTheobaldXtractSapSourceNode from an imported SSIS component. Translate creates the
 * node and passes it to an internal overload, which code in the same assembly can also call with a
 * node of its own. That overload runs the shared component translation, registers only the output
 * path, and picks up the connection and extraction settings. It then parses the InternalXML
 * property, creating a column mapping for each described table column that also exists on the
 * first output. Two helpers turn the XML's text values into bool and int, falling back to false
 * and 0.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Sources
{
    internal static class TheobaldXtractSapSourceTranslator
    {
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateTheobaldXtractSapSourceComponent(component, parentItem, context);
        }

        private static AstTheobaldXtractSapSourceNode TranslateTheobaldXtractSapSourceComponent(Component component, IFrameworkItem parentItem, Context context)
        {
            var astTheobaldXtractSapSourceNode = new AstTheobaldXtractSapSourceNode(parentItem)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
            };

            return TranslateTheobaldXtractSapSourceComponent(component, context, astTheobaldXtractSapSourceNode);
        }

        /// <summary>
        /// Unlike the other source translators here, this overload registers no error path,
        /// discards the RegisterOutputPaths result and never calls ProcessColumnMappings. Its
        /// mappings come only from the InternalXML column list.
        /// </summary>
        internal static AstTheobaldXtractSapSourceNode TranslateTheobaldXtractSapSourceComponent(Component component, 
            Context context, AstTheobaldXtractSapSourceNode astTheobaldXtractSapSourceNode)
        {
            ComponentTranslator.Translate(context, component, astTheobaldXtractSapSourceNode);
            Utility.RegisterOutputPaths(component, context, astTheobaldXtractSapSourceNode.OutputPath);

            foreach (Connection connection in component.connections)
            {
                // The last connection wins, and a reference that is not an
                // AstTheobaldXtractSapConnectionNode is stored as null.
                astTheobaldXtractSapSourceNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, astTheobaldXtractSapSourceNode) as AstTheobaldXtractSapConnectionNode;
            }

            // Delimiter, WhereClause and OrderBy are assigned only when non-blank, so an empty or
            // whitespace-only value leaves the node's own value in place.
            var delimiter = Utility.GetSsisPropertyValue(component, "Delimiter", AstTheobaldXtractSapSourceNode.DelimiterDefaultValue);
            if (!string.IsNullOrWhiteSpace(delimiter))
            {
                astTheobaldXtractSapSourceNode.Delimiter = delimiter;
            }

            astTheobaldXtractSapSourceNode.MaxRows = Utility.GetSsisPropertyValue(component, "MaxRows", AstTheobaldXtractSapSourceNode.MaxRowsDefaultValue);
            astTheobaldXtractSapSourceNode.StringConversion = Utility.GetSsisPropertyValue(component, "StringConversion", AstTheobaldXtractSapSourceNode.StringConversionDefaultValue);
            astTheobaldXtractSapSourceNode.CustomFunction = Utility.GetSsisPropertyValue(component, "CustomFunctionName", AstTheobaldXtractSapSourceNode.CustomFunctionDefaultValue);
            astTheobaldXtractSapSourceNode.Table = Utility.GetSsisPropertyValue(component, "TableName", AstTheobaldXtractSapSourceNode.TableDefaultValue);

            var whereClause = Utility.GetSsisPropertyValue(component, "WhereClause", AstTheobaldXtractSapSourceNode.WhereClauseDefaultValue);
            if (!string.IsNullOrWhiteSpace(whereClause))
            {
                astTheobaldXtractSapSourceNode.WhereClause = whereClause;
            }

            var orderBy = Utility.GetSsisPropertyValue(component, "OrderBy", AstTheobaldXtractSapSourceNode.OrderByClauseDefaultValue);
            if (!string.IsNullOrWhiteSpace(orderBy))
            {
                astTheobaldXtractSapSourceNode.OrderByClause = orderBy;
            }

            // When InternalXML is absent, the fallback is an empty StorageTableBase element in the
            // same namespace as ns, which has no TableColumns and so yields no mappings.
            var internalXml = Utility.GetSsisPropertyValue(component, "InternalXML", "<StorageTableBase xmlns=\"http://tempuri.org/StorageTableBase.xsd\"/>");
            XElement element = Utility.GetObjectDataElement(internalXml, out XmlNamespaceManager nsmgr);
            XNamespace ns = "http://tempuri.org/StorageTableBase.xsd";

            // If no element comes back, or the component has no output, the node is returned
            // without any column mappings.
            if (element != null)
            {
                Output output = component.outputs.FirstOrDefault();

                if (output != null)
                {
                    // Each TableColumns child is matched to an output column by exact,
                    // case-sensitive name, and entries with no match are skipped, so mappings
                    // follow XML order. For example, ColName ID with an output column ID becomes
                    // one mapping, with SsisDataType taken from the output and selection, length
                    // and decimals parsed from text.
                    foreach (XElement tableColumn in element.Elements(ns + "TableColumns"))
                    {
                        // A missing ColName gives null, which matches only an output column whose
                        // Name is null.
                        string columnName = tableColumn.Element(ns + "ColName")?.Value?.ToString();
                        var outputColumn = output.outputColumns.FirstOrDefault(i => i.Name == columnName);
                        if (outputColumn != null)
                        {
                            AstTheobaldXtractSourceColumnMappingNode columnMappingNode = new AstTheobaldXtractSourceColumnMappingNode(astTheobaldXtractSapSourceNode)
                            {
                                SourceColumn = columnName,
                                Description = tableColumn.Element(ns + "ColDescription")?.Value?.ToString(),
                                SsisDataType = outputColumn.SsisDataType,
                                IsColumnSelected = ConvertBool(tableColumn.Element(ns + "ColSelected")?.Value?.ToString()),
                                AbapType = tableColumn.Element(ns + "ABAPType")?.Value?.ToString(),
                                Length = ConvertInt32(tableColumn.Element(ns + "ColLength")?.Value?.ToString()),
                                Decimals = ConvertInt32(tableColumn.Element(ns + "Decimals")?.Value?.ToString())
                            };
                            astTheobaldXtractSapSourceNode.Columns.Add(columnMappingNode);
                        }
                    }
                }
            }

            return astTheobaldXtractSapSourceNode;
        }

        /// <summary>
        /// Returns false for null and for any text bool.TryParse rejects: "1" gives false, while
        /// "TRUE" gives true.
        /// </summary>
        private static bool ConvertBool(string value)
        {
            bool result = default(bool);

            if (value != null)
            {
                bool.TryParse(value, out result);
            }

            return result;
        }

        /// <summary>
        /// Returns 0 for null, non-integer or out-of-range text: "12" gives 12, "12.5" gives 0, and
        /// "3000000000" overflows Int32 and gives 0.
        /// </summary>
        private static int ConvertInt32(string value)
        {
            int result = default(int);

            if (value != null)
            {
                Int32.TryParse(value, out result);
            }

            return result;
        }
    }
}
