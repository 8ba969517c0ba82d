/*
 * Turns a file-based dataset node into a Dataset model whose type and type properties describe its
 * file format and storage location. GetDataset starts from the shared dataset built by
 * DatasetBaseTranslator. It then calls AddFormat, which sets the format type name and adds format
 * settings to the same TypeProperties collection. Only after that does it append the nested
 * location object. AddFormat tests the format node against each known format class in turn and
 * writes the property names that format expects, so the order of properties in the result follows
 * the order of these calls.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class FormatDatasetBaseTranslator
    {
        /// <summary>
        /// Returns the base dataset, enriched in place. Format properties are added before the
        /// location object, so location comes last among the type properties. datasetNode must not
        /// be null, because its Format, FolderPath and File members are read directly.
        /// </summary>
        internal static Dataset GetDataset(IR.Context context, AstAdfFormatDatasetBaseNode datasetNode, AstAdfLinkedServiceBaseNode linkedServiceNode)
        {
            var result = DatasetBaseTranslator.GetDataset(context, datasetNode, linkedServiceNode);

            AddFormat(context, result, datasetNode.Format);

            NestedTypeProperty location = new NestedTypeProperty(result.Properties.TypeProperties)
            {
                Name = "location"
            };

            // The location type string is looked up in the version resources under the node's
            // runtime class name plus "_Type". For a node class named X the key is "X_Type", so
            // each new dataset node class needs a matching resource entry.
            location.Properties.AddSimple(context, "type", context.VersionResource.GetString(datasetNode.GetType().Name + "_Type"), null, true, typeof(string));

            // FolderPath and File each go into location together with their class default values,
            // under the node property names given as the last argument.
            location.Properties.AddSimple(context, "folderPath", datasetNode.FolderPath, AstAdfFormatDatasetBaseNode.FolderPathDefaultValue, false, datasetNode?.GetType(), "FolderPath");

            location.Properties.AddSimple(context, "fileName", datasetNode.File, AstAdfFormatDatasetBaseNode.FileDefaultValue, false, datasetNode?.GetType(), "File");

            result.Properties.TypeProperties.Properties.Add(location);

            return result;
        }

        /// <summary>
        /// Without a format node, the dataset keeps whatever Type the base translator gave it and
        /// gains no format properties. Every check below is a separate if rather than else-if, so a
        /// node matching several classes ends up with the Type of the last match.
        /// </summary>
        internal static void AddFormat(IR.Context context, Dataset dataset, AstAdfFormatBaseNode formatNode)
        {
            if (formatNode == null)
            {
                return;
            }

            var typeProperties = dataset.Properties.TypeProperties;

            if (formatNode is AstAdfDelimitedTextFormatNode delimitedTextNode)
            {
                dataset.Properties.Type = "DelimitedText";

                // Delimited text writes its compression codec and level as flat type properties,
                // next to its delimiter, quoting, encoding and header settings.
                typeProperties.AddSimple(context, "columnDelimiter", delimitedTextNode.ColumnDelimiter, AstAdfDelimitedTextFormatNode.ColumnDelimiterDefaultValue, false, delimitedTextNode?.GetType(), "ColumnDelimiter");
                typeProperties.AddSimple(context, "rowDelimiter", delimitedTextNode.RowDelimiter, AstAdfDelimitedTextFormatNode.RowDelimiterDefaultValue, false, delimitedTextNode?.GetType(), "RowDelimiter");
                typeProperties.AddSimple(context, "escapeChar", delimitedTextNode.EscapeChar, AstAdfDelimitedTextFormatNode.EscapeCharDefaultValue, false, delimitedTextNode?.GetType(), "EscapeChar");
                typeProperties.AddSimple(context, "quoteChar", delimitedTextNode.QuoteChar, AstAdfDelimitedTextFormatNode.QuoteCharDefaultValue, false, delimitedTextNode?.GetType(), "QuoteChar");
                typeProperties.AddSimple(context, "nullValue", delimitedTextNode.NullValue, AstAdfDelimitedTextFormatNode.NullValueDefaultValue, false, delimitedTextNode?.GetType(), "NullValue");
                typeProperties.AddSimple(context, "encodingName", delimitedTextNode.Encoding, AstAdfDelimitedTextFormatNode.EncodingDefaultValue, false, delimitedTextNode?.GetType(), "Encoding");
                typeProperties.AddSimple(context, "firstRowAsHeader", delimitedTextNode.FirstRowAsHeader, AstAdfDelimitedTextFormatNode.FirstRowAsHeaderDefaultValue, false, delimitedTextNode?.GetType(), "FirstRowAsHeader");
                typeProperties.AddSimple(context, "skipLineCount", delimitedTextNode.SkipLineCount, AstAdfDelimitedTextFormatNode.SkipLineCountDefaultValue, false, delimitedTextNode?.GetType(), "SkipLineCount");
                typeProperties.AddSimple(context, "treatEmptyAsNull", delimitedTextNode.TreatEmptyAsNull, AstAdfDelimitedTextFormatNode.TreatEmptyAsNullDefaultValue, false, delimitedTextNode?.GetType(), "TreatEmptyAsNull");

                typeProperties.AddSimple(context, "compressionCodec", delimitedTextNode.CompressionCodec, AstAdfDelimitedTextFormatNode.CompressionCodecDefaultValue, false, delimitedTextNode?.GetType(), "CompressionCodec");
                typeProperties.AddSimple(context, "compressionLevel", delimitedTextNode.CompressionLevel, AstAdfDelimitedTextFormatNode.CompressionLevelDefaultValue, false, delimitedTextNode?.GetType(), "CompressionLevel");
            }

            if (formatNode is AstAdfGeneralCompressionBaseNode compressedNode)
            {
                // Compression is needed when either value differs from its default. Worked case:
                // with the codec at its default but the level changed, this is still true, and
                // both type and level are then written into the nested compression object. With
                // both values at their defaults, no compression object is added at all.
                bool needsCompression = compressedNode.CompressionCodec != AstAdfGeneralCompressionBaseNode.CompressionCodecDefaultValue || compressedNode.CompressionLevel != AstAdfGeneralCompressionBaseNode.CompressionLevelDefaultValue;

                if (needsCompression)
                {
                    NestedTypeProperty compression = new NestedTypeProperty(typeProperties)
                    {
                        Name = "compression"
                    };

                    compression.Properties.AddSimple(context, "type", compressedNode.CompressionCodec, AstAdfGeneralCompressionBaseNode.CompressionCodecDefaultValue, false, compressedNode?.GetType(), "CompressionCodec");
                    compression.Properties.AddSimple(context, "level", compressedNode.CompressionLevel, AstAdfGeneralCompressionBaseNode.CompressionLevelDefaultValue, false, compressedNode?.GetType(), "CompressionLevel");

                    typeProperties.Properties.Add(compression);
                }

                // Binary only sets the type name; its only settings here are the compression
                // values handled above.
                if (compressedNode is AstAdfBinaryFormatNode)
                {
                    dataset.Properties.Type = "Binary";
                }

                if (compressedNode is AstAdfJsonFormatNode jsonNode)
                {
                    dataset.Properties.Type = "Json";

                    typeProperties.AddSimple(context, "encodingName", jsonNode.Encoding, AstAdfJsonFormatNode.EncodingDefaultValue, false, jsonNode?.GetType(), "Encoding");
                }

                if (compressedNode is AstAdfXmlFormatNode xmlNode)
                {
                    dataset.Properties.Type = "Xml";

                    typeProperties.AddSimple(context, "encodingName", xmlNode.Encoding, AstAdfXmlFormatNode.EncodingDefaultValue, false, xmlNode?.GetType(), "Encoding");
                    typeProperties.AddSimple(context, "nullValue", xmlNode.NullValue, AstAdfXmlFormatNode.NullValueDefaultValue, false, xmlNode?.GetType(), "NullValue");
                }

                // This test sits inside the general compression block and checks formatNode. An
                // Excel node therefore gets its Type and its sheet, range, header and null-value
                // settings only when it also derives from the general compression base.
                if (formatNode is AstAdfExcelFormatNode excelNode)
                {
                    dataset.Properties.Type = "Excel";

                    // Sheet is the only setting in this method passed true as the fifth argument,
                    // the same flag given to the location type entry.
                    typeProperties.AddSimple(context, "sheetName", excelNode.Sheet, AstAdfExcelFormatNode.SheetDefaultValue, true, excelNode?.GetType(), "Sheet");
                    typeProperties.AddSimple(context, "range", excelNode.Range, AstAdfExcelFormatNode.RangeDefaultValue, false, excelNode?.GetType(), "Range");
                    typeProperties.AddSimple(context, "firstRowAsHeader", excelNode.FirstRowAsHeader, AstAdfExcelFormatNode.FirstRowAsHeaderDefaultValue, false, excelNode?.GetType(), "FirstRowAsHeader");
                    typeProperties.AddSimple(context, "nullValue", excelNode.NullValue, AstAdfExcelFormatNode.NullValueDefaultValue, false, excelNode?.GetType(), "NullValue");
                }
            }

            // Avro, Orc and Parquet are checked outside the general compression block and write
            // compression as flat properties with format-specific names: avroCompressionCodec and
            // avroCompressionLevel, orcCompressionCodec, and plain compressionCodec for Parquet.
            if (formatNode is AstAdfAvroFormatNode avroNode)
            {
                dataset.Properties.Type = "Avro";

                typeProperties.AddSimple(context, "avroCompressionCodec", avroNode.CompressionCodec, AstAdfAvroFormatNode.CompressionCodecDefaultValue, false, avroNode?.GetType(), "CompressionCodec");
                typeProperties.AddSimple(context, "avroCompressionLevel", avroNode.CompressionLevel, AstAdfAvroFormatNode.CompressionLevelDefaultValue, false, avroNode?.GetType(), "CompressionLevel");
            }

            if (formatNode is AstAdfOrcFormatNode orcNode)
            {
                dataset.Properties.Type = "Orc";

                typeProperties.AddSimple(context, "orcCompressionCodec", orcNode.CompressionCodec, AstAdfOrcFormatNode.CompressionCodecDefaultValue, false, orcNode?.GetType(), "CompressionCodec");
            }

            if (formatNode is AstAdfParquetFormatNode parquetNode)
            {
                dataset.Properties.Type = "Parquet";

                // Parquet writes only its codec, without a level, under the same compressionCodec
                // name that delimited text uses.
                typeProperties.AddSimple(context, "compressionCodec", parquetNode.CompressionCodec, AstAdfParquetFormatNode.CompressionCodecDefaultValue, false, parquetNode?.GetType(), "CompressionCodec");
            }
        }
    }
}
