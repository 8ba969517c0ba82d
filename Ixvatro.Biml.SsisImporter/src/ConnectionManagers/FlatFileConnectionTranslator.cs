/*
 * Builds a Biml flat file format and flat file connection from one SSIS flat file connection
 * manager. Format settings and each FlatFileColumn are read from the connection manager's object
 * data XML, and the Ast node defaults are used where an entry is absent. For each column, the
 * pipelines of the current package are parsed to find a component that uses this connection, and
 * that component's non-error output refines the column's length and parse flags. The format is
 * registered first, and the connection, pointing at the registered format, is registered last and
 * returned.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.FileFormat;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.DataType;
using Ixvatro.Utility.Extensions;

namespace Ixvatro.Biml.SsisImporter.Translator.ConnectionManagers
{
    internal static class FlatFileConnectionTranslator
    {
        public static AstFlatFileConnectionNode TranslateConnection(IConnectionManager connectionManager, IFrameworkItem parentItem, Context context)
        {
            // The namespace manager returned here is reused for every property lookup below,
            // including those on the column elements.
            var dataElement = Utility.GetObjectDataElement(connectionManager.ObjectData.Xml, out var namespaceManager);
            var ssisConnectionData = dataElement.Element(XName.Get("ConnectionManager", "www.microsoft.com/SqlServer/Dts"));

            // The format node takes the connection manager's name, and the connection built later
            // copies its name from the registered format.
            var connectionResult = new AstFlatFileFormatNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            connectionResult.Name = connectionManager.Name;

            connectionResult.CodePage = Utility.ConvertObjectDataToBiml<int>(context.SsisImportOptions.SsisVersion, ssisConnectionData, namespaceManager, "CodePage", AstFlatFileFormatNode.CodePageDefaultValue);
            connectionResult.ColumnNamesInFirstDataRow = Utility.ConvertObjectDataToBiml<bool>(context.SsisImportOptions.SsisVersion, ssisConnectionData, namespaceManager, "ColumnNamesInFirstDataRow", AstFlatFileFormatNode.ColumnNamesInFirstDataRowDefaultValue);
            connectionResult.DataRowsToSkip = Utility.ConvertObjectDataToBiml<int>(context.SsisImportOptions.SsisVersion, ssisConnectionData, namespaceManager, "DataRowsToSkip", AstFlatFileFormatNode.DataRowsToSkipDefaultValue);

            // Format has no default, so when it is missing or names no FlatFileType member,
            // FlatFileType keeps the node's own value.
            var flatFileType = Utility.GetObjectDataValue<string>(context, ssisConnectionData, namespaceManager, "Format");

            if (EnumChecker.TryParse<FlatFileType>(flatFileType, out var flatFileTypeResult))
            {
                connectionResult.FlatFileType = flatFileTypeResult;
            }

            // SSIS stores delimiters as hex strings, so both the stored value and the default go
            // through the same conversion to delimiter text.
            connectionResult.HeaderRowDelimiter = Utility.ConvertHexStringToDelimiter(Utility.ConvertObjectDataToBiml<string>(context.SsisImportOptions.SsisVersion, ssisConnectionData, namespaceManager, "HeaderRowDelimiter", AstFlatFileFormatNode.HeaderRowDelimiterDefaultValue));
            connectionResult.HeaderRowsToSkip = Utility.ConvertObjectDataToBiml<int>(context.SsisImportOptions.SsisVersion, ssisConnectionData, namespaceManager, "HeaderRowsToSkip", AstFlatFileFormatNode.HeaderRowsToSkipDefaultValue);
            connectionResult.IsUnicode = Utility.ConvertObjectDataToBiml<bool>(context.SsisImportOptions.SsisVersion, ssisConnectionData, namespaceManager, "Unicode", AstFlatFileFormatNode.IsUnicodeDefaultValue);
            // LocaleID is read as an integer and then translated to a Biml locale, which is why
            // the default is cast to int first.
            connectionResult.Locale = LanguageTranslator.Translate(Utility.ConvertObjectDataToBiml<int>(context.SsisImportOptions.SsisVersion, ssisConnectionData, namespaceManager, "LocaleID", (int)AstFlatFileFormatNode.LocaleDefaultValue));
            connectionResult.RowDelimiter = Utility.ConvertHexStringToDelimiter(Utility.ConvertObjectDataToBiml<string>(context.SsisImportOptions.SsisVersion, ssisConnectionData, namespaceManager, "RowDelimiter", AstFlatFileFormatNode.RowDelimiterDefaultValue));
            connectionResult.TextQualifier = Utility.ConvertObjectDataToBiml<string>(context.SsisImportOptions.SsisVersion, ssisConnectionData, namespaceManager, "TextQualifier", AstFlatFileFormatNode.TextQualifierDefaultValue);

            // DTSID identifies this manager in pipeline component connections and is null when
            // absent.
            var dtsId = Utility.GetSsisPropertyValue<string>(connectionManager, "DTSID", null);

            #region Column Population

            // Descendants finds columns at any depth under the ConnectionManager element in
            // document order, and that order becomes the column order of the format.
            foreach (var flatFileColumn in ssisConnectionData.Descendants(XName.Get("FlatFileColumn", "www.microsoft.com/SqlServer/Dts")))
            {
                var columnResult = new AstFlatFileColumnNode(connectionResult) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                columnResult.Name = Utility.ConvertObjectDataToBiml<string>(context.SsisImportOptions.SsisVersion, flatFileColumn, namespaceManager, "ObjectName", AstNamedNode.NameDefaultValue);

                // A column with no ColumnType is treated as FixedWidth, and an unparsable value
                // leaves the node's own ColumnType.
                var columnType = Utility.GetObjectDataValue<string>(context, flatFileColumn, namespaceManager, "ColumnType", "FixedWidth");
                if (EnumChecker.TryParse<FlatFileColumnType>(columnType, out var columnTypeResult))
                {
                    columnResult.ColumnType = columnTypeResult;
                }

                // DataType is stored as an integer SSIS type code, which is cast to SsisDataType
                // and then mapped to a DbType.
                var typeValue = (SsisDataType)Utility.GetObjectDataValue<int>(context, flatFileColumn, namespaceManager, "DataType");

                columnResult.DataType = Utility.ConvertToDbType(typeValue);

                var columnWidth = Utility.GetObjectDataValue<int>(context, flatFileColumn, namespaceManager, "ColumnWidth");
                var maxWidth = Utility.GetObjectDataValue<int>(context, flatFileColumn, namespaceManager, "MaximumWidth");

                // Delimited columns get no input length. For example, a delimited column with
                // ColumnWidth 0 and MaximumWidth 50 gets InputLength 0, Length 0 and MaximumWidth
                // 50, while a fixed-width column with ColumnWidth 10 and MaximumWidth 0 gets
                // InputLength 10, Length 10 and MaximumWidth 10.
                columnResult.InputLength = columnResult.ColumnType == FlatFileColumnType.Delimited ? 0 : columnWidth;

                if (typeValue == SsisDataType.DT_NTEXT || typeValue == SsisDataType.DT_TEXT)
                {
                    // Text and ntext columns are marked as long types with length -1, whatever the
                    // widths are.
                    columnResult.Length = -1;
                }
                else
                {
                    // Non-delimited columns use MaximumWidth when it is non-zero, so ColumnWidth
                    // 10 with MaximumWidth 20 gives Length 20, while delimited columns always take
                    // ColumnWidth.
                    columnResult.Length = maxWidth == 0 || columnResult.ColumnType == FlatFileColumnType.Delimited ? columnWidth : maxWidth;
                }

                // MaximumWidth is the larger of the two widths.
                columnResult.MaximumWidth = maxWidth > columnWidth ? maxWidth : columnWidth;

                columnResult.Delimiter = Utility.ConvertHexStringToDelimiter(Utility.ConvertObjectDataToBiml<string>(context.SsisImportOptions.SsisVersion, flatFileColumn, namespaceManager, "ColumnDelimiter", AstFlatFileColumnNode.DelimiterDefaultValue));
                columnResult.Precision = Utility.ConvertObjectDataToBiml<int>(context.SsisImportOptions.SsisVersion, flatFileColumn, namespaceManager, "DataPrecision", AstFlatFileColumnNode.PrecisionDefaultValue);
                columnResult.Scale = Utility.ConvertObjectDataToBiml<int>(context.SsisImportOptions.SsisVersion, flatFileColumn, namespaceManager, "DataScale", AstFlatFileColumnNode.ScaleDefaultValue);
                columnResult.TextQualified = Utility.ConvertObjectDataToBiml<bool>(context.SsisImportOptions.SsisVersion, flatFileColumn, namespaceManager, "TextQualified", AstFlatFileColumnNode.TextQualifiedDefaultValue, false);

                // Stays null when no pipeline in the package uses this connection, in which case
                // the width-based values above are kept.
                Component pipelineComponent = null;

                #region Find Pipeline Component for External Metadata Column

                // Every executable under the current package is scanned again for each column, and
                // each pipeline's XML is parsed anew. When several components use this connection,
                // the last one found in the scan wins.
                foreach (IFrameworkItem successor in context.CurrentPackage.AllDefinedSuccessors())
                {
                    if (successor is Executable executable && !string.IsNullOrEmpty(executable.ExecutableType))
                    {
                        // Data flow tasks are recognised by any of three ExecutableType prefixes,
                        // compared case-insensitively.
                        if (executable.ExecutableType.StartsWith("SSIS.Pipeline", StringComparison.OrdinalIgnoreCase) ||
                            executable.ExecutableType.StartsWith("Microsoft.Pipeline", StringComparison.OrdinalIgnoreCase) ||
                            executable.ExecutableType.StartsWith("DTS.Pipeline", StringComparison.OrdinalIgnoreCase))
                        {
                            var xml = XmlReader.Create(new System.IO.StringReader(executable.ObjectData.Xml));
                            // The first pipeline element found anywhere in the task's object data
                            // is taken.
                            var element = XElement.Load(xml).XPathSelectElement("//pipeline");

                            Pipeline pipeline = new Pipeline(null) { ForceDisableIncrementalChangeTracking = true };

                            // The pipeline is parsed into a detached Pipeline model with its own
                            // reference table so its components, connections and outputs can be
                            // queried. Nothing from it is kept except the matched component.
                            AstParser.ParseElement(element, pipeline, null, new UnboundReferences(), new LanguageSettings("www.microsoft.com/SqlServer/Dts", typeof(Ixvatro.Biml.SsisEmitter.Model.Package)) { ForceDisableIncrementalChangeTracking = true }, false);

                            foreach (Component component in pipeline.components)
                            {
                                // From the 2012 format on, components name the connection manager by its refId.
                                if (component.connections.Any(item => item.ConnectionManagerId == dtsId || item.ConnectionManagerId == Utility.GetSsisPropertyValue<string>(connectionManager, "refId", dtsId)))
                                {
                                    pipelineComponent = component;
                                }
                            }
                        }
                    }
                }

                #endregion

                if (pipelineComponent != null)
                {
                    // Only the first output that is not an error output is consulted.
                    var outputNode = pipelineComponent.outputs.FirstOrDefault(item => !item.IsErrorOut);

                    if (outputNode != null)
                    {
                        // External metadata columns are matched to the flat file column by exact
                        // name.
                        var externalColumn = outputNode.ExternalMetadataColumns.Columns.FirstOrDefault(item => item.Name == columnResult.Name);

                        if (externalColumn != null)
                        {
                            // As in ComponentTranslator.ProcessColumnMappings, 2012 and later formats name external columns by refId.
                            var columnNode = outputNode.outputColumns.FirstOrDefault(item => item.ExternalMetadataColumnId == (context.SsisImportOptions.SsisVersion >= Ixvatro.Languages.Biml.Platform.SsisVersion.Sql2012 ? externalColumn.RefId : externalColumn.ID.ToString(System.Globalization.CultureInfo.InvariantCulture)));

                            if (columnNode != null)
                            {
                                // A matching output column's length overrides the width-based
                                // length computed above, including the -1 set for text types.
                                columnResult.Length = columnNode.Length;
                                columnResult.FastParse = Utility.GetSsisPropertyValue<bool>(columnNode, "FastParse", AstFlatFileColumnNode.FastParseDefaultValue);
                                columnResult.UseBinaryFormat = Utility.GetSsisPropertyValue<bool>(columnNode, "UseBinaryFormat", AstFlatFileColumnNode.UseBinaryFormatDefaultValue);
                            }
                        }
                    }
                }

                connectionResult.Columns.Add(columnResult);
            }

            #endregion

            // The instance returned by RegisterFileFormat is used from here on, so the
            // connection's name and FileFormat come from the registered format.
            connectionResult = context.SsisImportResults.RegisterFileFormat(connectionResult);

            var result = new AstFlatFileConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            result.Name = connectionResult.Name;
            result.DelayValidation = Utility.GetSsisPropertyValue(connectionManager, "DelayValidation", AstConnectionBaseNode.DelayValidationDefaultValue);
            // The file path is read from the ConnectionString entry of the same ConnectionManager
            // element.
            result.FilePath = Utility.ConvertObjectDataToBiml<string>(context.SsisImportOptions.SsisVersion, ssisConnectionData, namespaceManager, "ConnectionString", AstFlatFileConnectionNode.FilePathDefaultValue);
            result.FileFormat = connectionResult;

            // Only a CreationName of exactly MULTIFLATFILE marks a multiple-file connection, and
            // any other value or none leaves HasMultipleFiles at its default.
            if (Utility.GetSsisPropertyValue<string>(connectionManager, "CreationName", null) == "MULTIFLATFILE")
            {
                result.HasMultipleFiles = true;
            }

            return context.SsisImportResults.RegisterConnection(result, false);
        }
    }
}
