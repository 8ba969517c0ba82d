/*
 * Converts an SSIS slowly changing dimension component into an AstSlowlyChangingDimensionNode.
 * After the shared component translation and input path registration, it binds the six outputs by
 * fixed position and copies scalar settings with node defaults as fallbacks. It stores the default
 * code page only when that page is meaningful, and wraps the SQL command text in a direct resource
 * node. It then resolves the connection and builds one column mapping for each column of the first
 * input. Each mapping takes its source name and sort position from the upstream column found by
 * lineage id, and its target name from the matching external metadata column.
 */
#region Imports
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Xml.XPath;

    using Ixvatro.Biml.SsisEmitter.Model;
    using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
    using Ixvatro.Biml.SsisImporter.IR;
    using Ixvatro.Biml.SsisImporter.Translator.Components.Destinations;
    using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
    using Ixvatro.Biml.SsisImporter.Translator.Tasks;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Languages.Biml.Connection;
    using Ixvatro.Languages.Biml.Task;
    using Ixvatro.Languages.Biml.Platform;
    using Ixvatro.Languages.Biml.Transformation;
    using Ixvatro.Utility.DataType;
    using Ixvatro.Utility.Logging;
    using Ixvatro.Languages.Biml.CustomSsisConversion;
#endregion

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
    internal static class SlowlyChangingDimensionTranslator
    {
        #region Transform
        [ComponentTranslatorMapping("{7C0CACA3-B152-40B1-8379-E37AE8E1DD5A}")]
        [ComponentTranslatorMapping("{70909A92-ECE9-486D-B17E-30EDE908849E}")]
        [ComponentTranslatorMapping("{25BBB0C5-369B-4303-B3DF-D0DC741DEE58}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateSlowlyChangingDimension(component, parentItem, context);
        }

        private static AstSlowlyChangingDimensionNode TranslateSlowlyChangingDimension(Component component, IFrameworkItem parentItem, Context context)
        {
            var scd = new AstSlowlyChangingDimensionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            ComponentTranslator.Translate(context, component, scd);
            Utility.RegisterInputPaths(scd, component, context);
          
            // Outputs are bound by index, so the code expects at least six outputs in this exact
            // order: unchanged, new, fixed attribute, changing attribute, historical attribute,
            // inferred member. A reordered output list would bind rows to the wrong paths.
            context.DataflowIdManager.RegisterOutputPath(context, component.outputs[0], scd.UnchangedPath);
            context.DataflowIdManager.RegisterOutputPath(context, component.outputs[1], scd.NewPath);
            context.DataflowIdManager.RegisterOutputPath(context, component.outputs[2], scd.FixedAttributePath);
            context.DataflowIdManager.RegisterOutputPath(context, component.outputs[3], scd.ChangingAttributePath);
            context.DataflowIdManager.RegisterOutputPath(context, component.outputs[4], scd.HistoricalAttributePath);
            context.DataflowIdManager.RegisterOutputPath(context, component.outputs[5], scd.InferredMemberPath);

            scd.CurrentRowWhere = Utility.GetSsisPropertyValue(component, "CurrentRowWhere", AstSlowlyChangingDimensionNode.CurrentRowWhereDefaultValue);
            scd.EnableInferredMember = Utility.GetSsisPropertyValue(component, "EnableInferredMember", AstSlowlyChangingDimensionNode.EnableInferredMemberDefaultValue);
            scd.FailOnFixedAttributeChange = Utility.GetSsisPropertyValue(component, "FailOnFixedAttributeChange", AstSlowlyChangingDimensionNode.FailOnFixedAttributeChangeDefaultValue);
            scd.FailOnLookupFailure = Utility.GetSsisPropertyValue(component, "FailOnLookupFailure", AstSlowlyChangingDimensionNode.FailOnLookupFailureDefaultValue);
            scd.IncomingRowChangeType = Utility.GetSsisPropertyValue(component, "IncomingRowChangeType", AstSlowlyChangingDimensionNode.IncomingRowChangeTypeDefaultValue);
            scd.InferredMemberIndicator = Utility.GetSsisPropertyValue(component, "InferredMemberIndicator", AstSlowlyChangingDimensionNode.InferredMemberIndicatorDefaultValue);
            scd.UpdateChangingAttributeHistory = Utility.GetSsisPropertyValue(component, "UpdateChangingAttributeHistory", AstSlowlyChangingDimensionNode.UpdateChangingAttributeHistoryDefaultValue);

            // Zero is the fallback for an absent property. The code page is stored only when it is
            // nonzero and differs from Encoding.Default.CodePage. For example, where
            // Encoding.Default.CodePage is 1252, a value of 1252 leaves DefaultCodePage unset,
            // while 65001 is stored.
            int codePage = Utility.GetSsisPropertyValue(component, "DefaultCodePage", 0); 
            if (codePage != 0 && codePage != Encoding.Default.CodePage)
            {
                scd.DefaultCodePage = codePage;
            }

            // A missing SqlCommand yields an empty body, but the Query resource node is still
            // always created.
            var sqlCommand = Utility.GetSsisPropertyValue(component, "SqlCommand", string.Empty);
            scd.Query = new AstDirectResourceNode(scd)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                Body = sqlCommand
            };
           
            // Each iteration overwrites Connection, so with several connections only the last one
            // is kept. The "as" cast leaves null when the translated reference is not an OLE DB
            // connection node.
            foreach (Connection connection in component.connections)
            {
                scd.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, scd) as AstOleDbConnectionNode;              
            }

            // Only the first input's columns become mappings.
            foreach (InputColumn inputColumn in component.inputs[0].inputColumns)
            {
                AstScdTypeColumnMappingNode column = new AstScdTypeColumnMappingNode(scd) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                Utility.ApplyDescription(context, inputColumn, column);

                // The lineage id locates the upstream output column, which supplies both the
                // source name and the sort key position.
                var outputColumn = context.DataflowIdManager.GetOutputColumn(inputColumn.LineageId);
                column.SourceColumn = outputColumn.Name;

                ExternalMetadataColumn externalMetadataColumn;
                // From SSIS 2012 onward, ExternalMetadataColumnId is compared with each metadata
                // column's RefId. Earlier versions compare it with the numeric ID. Both are
                // formatted with the invariant culture so the string match does not depend on
                // locale.
                if (context.SsisImportOptions.SsisVersion >= SsisVersion.Ssis2012)
                {
                    externalMetadataColumn = component.inputs[0].ExternalMetadataColumns.Columns.FirstOrDefault(
                        item => item.RefId.ToString(CultureInfo.InvariantCulture) == inputColumn.ExternalMetadataColumnId);
                }
                else
                {
                    externalMetadataColumn = component.inputs[0].ExternalMetadataColumns.Columns.FirstOrDefault(
                        item => item.ID.ToString(CultureInfo.InvariantCulture) == inputColumn.ExternalMetadataColumnId);
                }

                // When no metadata column matches, TargetColumn stays unset and the mapping keeps
                // only its source side.
                if (externalMetadataColumn != null)
                {
                    column.TargetColumn = externalMetadataColumn.Name;
                }
                
                column.SortKeyPosition = outputColumn.SortKeyPosition;
                // The raw integer is cast to ScdColumnMappingType without a range check. An absent
                // property becomes enum value 0, and any other number passes through unchanged.
                int columnType = Utility.GetSsisPropertyValue(inputColumn, "ColumnType", 0);

                column.MappingType = (ScdColumnMappingType) columnType;

                scd.Columns.Add(column);
            }

            return scd;
        }
        #endregion
    }
}
