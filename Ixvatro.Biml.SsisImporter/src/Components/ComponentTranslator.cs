/*
 * Copies values from parsed SSIS dataflow objects onto Biml AST nodes: the component's name,
 * locale, validation flag and description, then output paths, external metadata columns and column
 * mappings. On SQL 2012 and later, external columns are keyed and matched by RefId; on older
 * versions, by their numeric ID in invariant culture. ProcessColumnMappings adds a mapping only
 * for renamed or sorted columns. It then calls ProcessUnusedColumns, which appends mappings marked
 * unused for external columns that no output column refers to.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisEmitter.Model.PackageFormat.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Platform;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Biml.SsisImporter.Translator.Components
{
    static class ComponentTranslator
    {
        /// <summary>
        /// Fills the node that is passed in and returns that same node, so the caller picks the
        /// concrete transformation type.
        /// </summary>
        public static AstTransformationNode Translate(Context context, Component component, AstTransformationNode transformationNode)
        {
            transformationNode.Name = component.Name;
            transformationNode.LocaleId = LanguageTranslator.Translate(component.LocaleId);

            bool validateExternalMetadata;
            // Any value that bool.TryParse rejects, including null or empty text, leaves
            // validation switched on.
            if (!bool.TryParse(component.ValidateExternalMetadata, out validateExternalMetadata))
            {
                validateExternalMetadata = true;
            }
            transformationNode.ValidateExternalMetadata = validateExternalMetadata;
            Utility.ApplyDescription(context, component, transformationNode);

            return transformationNode;
        }

        /// <summary>
        /// Fills the passed path node in place; IsErrorOutput is copied straight from the output's
        /// error flag.
        /// </summary>
        internal static AstDataflowOutputPathNode TranslateDataflowOutputPath(
            Context context,
            Ixvatro.Biml.SsisEmitter.Model.Dataflow.Output output,
            AstDataflowOutputPathNode astDataflowOutputPathNode)
        {
            astDataflowOutputPathNode.Name = output.Name;
            astDataflowOutputPathNode.IsErrorOutput = output.IsErrorOut;

            Utility.ApplyDescription(context, output, astDataflowOutputPathNode);

            return astDataflowOutputPathNode;
        }

        /// <summary>
        /// Builds one AST external column per metadata column, in input order, and appends each to
        /// the target collection.
        /// </summary>
        internal static void TranslateExternalColumns(
            Context context,
            IEnumerable<ExternalMetadataColumn> externalMetadataColumns,
            VulcanCollection<AstDataflowExternalColumnNode> astDataflowExternalColumnNodes,
            Flow.FlowFramework.Model.IFrameworkItem parentItem,
            Dictionary<string, AstDataflowExternalColumnNode> externalColumnDictionary)
        {
            foreach (var externalMetadataColumn in externalMetadataColumns)
            {
                var astDataflowExternalColumnNode = new AstDataflowExternalColumnNode(parentItem)
                {
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                };

                Utility.ApplyDescription(context, externalMetadataColumn, astDataflowExternalColumnNode);
                astDataflowExternalColumnNode.CodePage = externalMetadataColumn.CodePage;
                astDataflowExternalColumnNode.DataType = Utility.ConvertToDbType(externalMetadataColumn.SsisDataType);
                astDataflowExternalColumnNode.Length = externalMetadataColumn.Length;
                astDataflowExternalColumnNode.Name = externalMetadataColumn.Name;
                astDataflowExternalColumnNode.Precision = externalMetadataColumn.Precision;
                astDataflowExternalColumnNode.Scale = externalMetadataColumn.Scale;
                CustomPropertyTranslator.TransformCustomProperties(context, externalMetadataColumn.properties, astDataflowExternalColumnNode.CustomProperties, astDataflowExternalColumnNode);

                astDataflowExternalColumnNodes.Add(astDataflowExternalColumnNode);

                // A null dictionary skips indexing. Dictionary.Add throws on a repeated key, so
                // two columns that share a RefId (or ID on older versions) stop the loop partway.
                if (externalColumnDictionary != null)
                {
                    if (context.SsisImportOptions.SsisVersion >= SsisVersion.Sql2012)
                    {
                        externalColumnDictionary.Add(externalMetadataColumn.RefId, astDataflowExternalColumnNode);
                    }
                    else
                    {
                        externalColumnDictionary.Add(externalMetadataColumn.ID.ToString(CultureInfo.InvariantCulture), astDataflowExternalColumnNode);
                    }
                }
            }
        }

        /// <summary>
        /// Scans each output column for the external column it points at and records only the
        /// differences as mappings.
        /// </summary>
        internal static void ProcessColumnMappings(Context context, Flow.FlowFramework.Model.IFrameworkItem parentItem, Output output, IList<AstDataflowColumnMappingNode> columnMappings)
        {
            foreach (var outputColumn in output.outputColumns)
            {
                ExternalMetadataColumn extColumn;
                if (context.SsisImportOptions.SsisVersion >= SsisVersion.Sql2012)
                {
                    // FirstOrDefault takes the first match, and an output column that matches
                    // nothing yields no mapping.
                    extColumn = output.ExternalMetadataColumns.Columns.FirstOrDefault(item => item.RefId.ToString(CultureInfo.InvariantCulture) == outputColumn.ExternalMetadataColumnId);
                }
                else
                {
                    extColumn = output.ExternalMetadataColumns.Columns.FirstOrDefault(item => item.ID.ToString(CultureInfo.InvariantCulture) == outputColumn.ExternalMetadataColumnId);
                }

                if (extColumn != null)
                {
                    var extColumnName = extColumn.Name;
                    // An empty output name is treated as the external name, so it never counts as
                    // a rename.
                    var outputColumnName = string.IsNullOrEmpty(outputColumn.Name) ? extColumn.Name : outputColumn.Name;
                    // Example: external "CustId" with output "CustomerId" at sort position 0 gives
                    // a mapping whose TargetColumn is "CustomerId". Equal names at sort position 1
                    // give a mapping with only SourceColumn and SortKeyPosition 1. Equal names
                    // that are not sorted give nothing.
                    if (extColumnName != outputColumnName ||
                        outputColumn.SortKeyPosition != 0)
                    {
                        var astDataflowColumnMappingNode = new AstDataflowColumnMappingNode(parentItem)
                        {
                            ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                            SourceColumn = extColumnName
                        };
                        // TargetColumn stays unset when only the sort position differs.
                        if (extColumnName != outputColumnName)
                        {
                            astDataflowColumnMappingNode.TargetColumn = outputColumnName;
                        }
                        astDataflowColumnMappingNode.SortKeyPosition = outputColumn.SortKeyPosition;
                        columnMappings.Add(astDataflowColumnMappingNode);
                    }
                }
            }

            // Runs after the loop, so unused-column mappings always follow the rename and sort
            // mappings in the list.
            ProcessUnusedColumns(context, parentItem, columnMappings, output);
        }

        private static void ProcessUnusedColumns(Context context, Flow.FlowFramework.Model.IFrameworkItem parentItem, IList<AstDataflowColumnMappingNode> columnMappingNodes, Output output)
        {
            // Every IsUsed value except "False", in any letter case, lets the scan run; this
            // includes null.
            if (!"False".Equals(output.ExternalMetadataColumns.IsUsed, StringComparison.OrdinalIgnoreCase))
            {
                foreach (var externalColumn in output.ExternalMetadataColumns.Columns)
                {
                    var id = string.Empty;
                    // On 2012 and later the key compared is EmitRefId; on older versions it is the
                    // invariant-culture ID, as in TranslateExternalColumns.
                    if (context.SsisImportOptions.SsisVersion >= SsisVersion.Sql2012)
                    {
                        id = externalColumn.EmitRefId;
                    }
                    else
                    {
                        id = externalColumn.ID.ToString(CultureInfo.InvariantCulture);
                    }

                    // An external column that no output column references becomes a mapping with
                    // IsUsed false and no TargetColumn.
                    if (!output.outputColumns.Any(outputColumn => outputColumn.ExternalMetadataColumnId == id))
                    {
                        var columnMappingNode = new AstDataflowColumnMappingNode(parentItem)
                        {
                            ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                            SourceColumn = externalColumn.Name,
                            IsUsed = false
                        };

                        columnMappingNodes.Add(columnMappingNode);
                    }
                }
            }
        }
    }
}
