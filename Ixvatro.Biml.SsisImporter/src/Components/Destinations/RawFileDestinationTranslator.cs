/*
 * Translates a raw file destination component into a Biml raw file destination node. The local
 * CommonTranslate sets the standard properties, the input paths, the write option and the
 * destination resource. The write option it sets then decides whether an inline raw file format is
 * built from the input's external metadata columns. Input columns with names become column
 * mappings, and the external column mappings are processed last.
 */
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.FileFormat;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Languages.Biml.Transformation.Destination;
using Ixvatro.Flow.FlowFramework.Model;
using WriteOption = Ixvatro.Languages.Biml.Transformation.RawFileDestinationWriteOption;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Destinations
{
    internal static class RawFileDestinationTranslator
    {
        [ComponentTranslatorMapping("{E2568105-9550-4F71-A638-B7FE42E66933}")]
        [ComponentTranslatorMapping("{485E7329-8754-42B4-AA5B-29C5DA09CAD5}")]
        [ComponentTranslatorMapping("{04762BB6-892F-4EE6-AD46-9CEB0A7EC7A2}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateDestination(component, parentItem, context);
        }

        private static AstRawFileDestinationNode TranslateDestination(Component component, IFrameworkItem parentItem, Context context)
        {
            var rawFileDestinationNode = new AstRawFileDestinationNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            // This must run first, because the WriteOption check on the next line reads the value
            // it sets.
            CommonTranslate();

            // Only Append and Create get a format; any other write option leaves RawFileFormat
            // unset.
            if (rawFileDestinationNode.WriteOption == WriteOption.Append || rawFileDestinationNode.WriteOption == WriteOption.Create)
            {
                // The format name is the node's SSIS-safe scoped name plus "_Format", and it is
                // built from the external metadata of inputs[0], which therefore has to exist.
                rawFileDestinationNode.RawFileFormat = TranslateRawFileFormat(rawFileDestinationNode.SsisSafeScopedName + "_Format", component.inputs[0].ExternalMetadataColumns, context);
            }

            // Input columns with a null or empty name are skipped. Each mapping's source is the
            // upstream output column name found through the input column's lineage ID.
            foreach (InputColumn inputColumn in component.inputs[0].inputColumns)
            {
                if (!string.IsNullOrEmpty(inputColumn.Name))
                {
                    rawFileDestinationNode.Columns.Add(new AstDataflowColumnMappingNode(rawFileDestinationNode)
                    {
                        SourceColumn = context.DataflowIdManager.GetOutputColumnName(inputColumn.LineageId),
                        TargetColumn = inputColumn.Name,
                        ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                    });
                }
            }

            DestinationUtility.ProcessExternalColumnMappings(rawFileDestinationNode, rawFileDestinationNode.Columns, component, context);

            return rawFileDestinationNode;

            // This local function captures rawFileDestinationNode, component and context from the
            // enclosing method, so it can only be called after the node has been created.
            void CommonTranslate()
            {
                // Standard properties
                ComponentTranslator.Translate(context, component, rawFileDestinationNode);

                // Standard destination code
                Utility.RegisterInputPaths(rawFileDestinationNode, component, context);

                // WriteOption
                rawFileDestinationNode.WriteOption = Utility.ConvertSsisPropertyToBiml<WriteOption, SsisRawFileWriteOption>(component, "WriteOption", AstRawFileDestinationNode.WriteOptionDefaultValue);

                // Access mode 0 reads the path from FileName and 1 reads it through a variable.
                // Any other value leaves Destination unset.
                int accessMode = Utility.GetSsisPropertyValue(component, "AccessMode", 0);
                if (accessMode == 0) // File
                {
                    string fileName = Utility.GetSsisPropertyValue<string>(component, "FileName", null);
                    // When no file connection is found for the file name, the raw path is kept as
                    // an external file resource instead of a connection-backed file resource.
                    AstFileConnectionNode fileConnection = Utility.LookupFileConnection(context, fileName, typeof(AstFileResourceNode), "FileConnection");
                    if (fileConnection is null)
                    {
                        rawFileDestinationNode.Destination = new AstExternalFileResourceNode(rawFileDestinationNode) 
                            { 
                                ExternalFilePath = fileName ,
                                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                            };
                    }
                    else
                    {
                        rawFileDestinationNode.Destination = new AstFileResourceNode(rawFileDestinationNode)
                            { 
                                FileConnection = fileConnection,
                                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                            };
                    }
                }
                else if (accessMode == 1) // File name from variable
                {
                    string fileNameVariable = Utility.GetSsisPropertyValue<string>(component, "FileNameVariable", null);
                    // The variable named by FileNameVariable is resolved from the destination
                    // node's scope and wrapped as a variable resource.
                    AstVariableBaseNode variable = Utility.LookupVariable(context, rawFileDestinationNode, fileNameVariable);
                    var varRef = new AstVariableResourceNode(rawFileDestinationNode) 
                        { 
                            Variable = variable,
                            ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                        };
                    rawFileDestinationNode.Destination = varRef;
                }
            }
        }

        /// <summary>
        /// Builds a raw file format parented to the root node rather than to the destination. Each
        /// external metadata column is copied into a cache column, with its SSIS data type
        /// converted to a DB type.
        /// </summary>
        internal static AstRawFileFormatNode TranslateRawFileFormat(string name, ExternalMetadataColumns externalMetadataColumns, Context context)
        {
            AstRootNode root = context.SsisImportOptions.AstRootNode;

            var inlineRawFile = new AstRawFileFormatNode(root) 
                { 
                    Name = name,
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                };

            foreach (ExternalMetadataColumn externalMetadataColumn in externalMetadataColumns.Columns)
            {
                var newExternalDataColumn = new AstCacheColumnNode(inlineRawFile)
                {
                    Name = externalMetadataColumn.Name,
                    Precision = externalMetadataColumn.Precision,
                    Scale = externalMetadataColumn.Scale,
                    Length = externalMetadataColumn.Length,
                    DataType = Utility.ConvertToDbType(externalMetadataColumn.SsisDataType),
                    CodePage = externalMetadataColumn.CodePage,
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                };

                inlineRawFile.Columns.Add(newExternalDataColumn);
            }

            // Callers keep the value returned by RegisterFileFormat, not the local inlineRawFile.
            return context.SsisImportResults.RegisterFileFormat(inlineRawFile);
        }
    }
}
