/*
 * Converts the error and truncation settings of an imported SSIS data flow component into override
 * nodes on its Biml transformation node. Translate walks the component's inputs, then its outputs,
 * and builds one path override for each. Each override is kept only when a setting differs from
 * the default for that transformation type. Column-level checks go through the SetColumnOverrides
 * overloads. Defaults come from GetDefaultErrorRowDisposition and
 * GetDefaultTruncationRowDisposition, which share rules through GetDefaultRowDisposition, fall
 * back from a path to its column kind, and end at IgnoreFailure.
 */
using System;
using System.Globalization;
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisEmitter.Translator;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Languages.Biml.Transformation.Destination;

namespace Ixvatro.Biml.SsisImporter.Translator.Components
{
	internal static class ErrorHandlingTranslator
	{
		/// <summary>
		/// Tells the default lookups which level a setting belongs to, because many rules apply
		/// only to paths or only to columns.
		/// </summary>
		private enum AssetType
		{
			Input,
			Output,
			InputColumn,
			OutputColumn
		}

		/// <summary>
		/// Returns nothing; its only effect is appending override nodes to
		/// transformationNode.DataflowOverrides.
		/// </summary>
		public static void Translate(Component component, AstTransformationNode transformationNode, Context context)
		{
			foreach (Input input in component.inputs)
			{
				// Dangling inputs are skipped before any id lookup, so they never produce an
				// override.
				if (input.Dangling)
				{
					continue;
				}

				// The input is resolved to a path through its id, and inputs whose path is missing
				// or has no upstream OutputPath are skipped.
				AstDataflowInputPathNode inputPath = context.DataflowIdManager.GetInputPath(context.DataflowIdManager.GetId(context, input));
				if (inputPath == null || inputPath.OutputPath == null)
				{
					continue;
				}

				var isOverrideNeeded = false;
				// The override is built up front but attached only if isOverrideNeeded becomes
				// true. The SSIS name is used only when ImportSsisNames is on and SsisName is
				// non-empty; otherwise the Biml path name is used.
				var inputPathOverride = new AstDataflowInputPathOverrideNode(transformationNode)
				{
					ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
					InputPathName = !context.SsisImportOptions.ImportSsisNames || string.IsNullOrEmpty(inputPath.SsisName) ? inputPath.Name : inputPath.SsisName
				};

				// This value is copied whenever it is non-empty, with no default comparison, so it
				// alone is enough to keep the override.
				if (!string.IsNullOrEmpty(input.ErrorOrTruncationOperation))
				{
					inputPathOverride.ErrorOrTruncationOperation = input.ErrorOrTruncationOperation;
					isOverrideNeeded = true;
				}

				// NotSet means unspecified, and a value equal to the type's default is left out.
				// For example, an OLE DB destination input set to FailComponent matches its
				// default and writes nothing.
				if (input.ErrorRowDisposition != SsisRowDisposition.NotSet && input.ErrorRowDisposition != GetDefaultErrorRowDisposition(transformationNode, input, AssetType.Input))
				{
					inputPathOverride.ErrorRowDisposition = EnumTranslator.Convert<SsisRowDisposition, ErrorRowDisposition>(input.ErrorRowDisposition);
					isOverrideNeeded = true;
				}

				if (input.TruncationRowDisposition != SsisRowDisposition.NotSet && input.TruncationRowDisposition != GetDefaultTruncationRowDisposition(transformationNode, AssetType.Input))
				{
					inputPathOverride.TruncationRowDisposition = EnumTranslator.Convert<SsisRowDisposition, TruncationRowDisposition>(input.TruncationRowDisposition);
					isOverrideNeeded = true;
				}

				// Every column gets a candidate override with its name filled in, but it is added
				// only when SetColumnOverrides reports a disposition that differs from the
				// default.
				foreach (InputColumn inputColumn in input.inputColumns)
				{
					var columnOverride = new AstDataflowColumnOverrideNode(inputPathOverride) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
					if (!SetColumnOverrides(context, transformationNode, columnOverride, input, inputColumn))
					{
						continue;
					}

					inputPathOverride.Columns.Add(columnOverride);
					isOverrideNeeded = true;
				}

				if (isOverrideNeeded)
				{
					transformationNode.DataflowOverrides.Add(inputPathOverride);
				}
			}

			// Unlike inputs, outputs are not filtered by Dangling; only a missing path skips them.
			foreach (Output output in component.outputs)
			{
				AstDataflowOutputPathNode outputPath = null;

				// The path key depends on the package version: 2012 and later use RefId, older
				// ones use the numeric ID. For example, ID 42 becomes "42" in any culture.
				if (context.SsisImportOptions.SsisVersion >= DtsVersion.SsisVersion2012)
				{
					outputPath = context.DataflowIdManager.GetOutputPath(output.RefId);
				}
				else
				{
					outputPath = context.DataflowIdManager.GetOutputPath(output.ID.ToString(CultureInfo.InvariantCulture));
				}

				if (outputPath == null)
				{
					continue;
				}

				var isOverrideNeeded = false;
				var outputPathOverride = new AstDataflowOutputPathOverrideNode(transformationNode)
				{
					ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
					OutputPath = outputPath
				};

				// The Output itself is passed as the asset so the Lookup rule can inspect its
				// ErrorOrTruncationOperation.
				if (output.ErrorRowDisposition != SsisRowDisposition.NotSet && output.ErrorRowDisposition != GetDefaultErrorRowDisposition(transformationNode, output, AssetType.Output))
				{
					outputPathOverride.ErrorRowDisposition = EnumTranslator.Convert<SsisRowDisposition, ErrorRowDisposition>(output.ErrorRowDisposition);
					isOverrideNeeded = true;
				}

				if (output.TruncationRowDisposition != SsisRowDisposition.NotSet && output.TruncationRowDisposition != GetDefaultTruncationRowDisposition(transformationNode, AssetType.Output))
				{
					outputPathOverride.TruncationRowDisposition = EnumTranslator.Convert<SsisRowDisposition, TruncationRowDisposition>(output.TruncationRowDisposition);
					isOverrideNeeded = true;
				}

				foreach (OutputColumn outputColumn in output.outputColumns)
				{
					var columnOverride = new AstDataflowColumnOverrideNode(outputPathOverride) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
					// isDirty starts from the disposition result, and the metadata comparisons
					// below can also set it.
					bool isDirty = SetColumnOverrides(context, transformationNode, columnOverride, output, outputColumn);

					// When no external metadata column is found for the id, only dispositions
					// decide whether the column override is kept.
					ExternalMetadataColumn externalMetadataColumn = context.DataflowIdManager.GetExternalMetadataColumn(outputColumn.ExternalMetadataColumnId);
					if (externalMetadataColumn != null)
					{
						// length is passed by ref to ConvertToDbType, so the comparison below sees
						// whatever length that conversion yields. When the types match, the
						// external column's length is compared unchanged.
						int length = externalMetadataColumn.Length;
						if (externalMetadataColumn.DataType != outputColumn.DataType)
						{
							columnOverride.DataType = Utility.ConvertToDbType(externalMetadataColumn.SsisDataType, ref length);
							isDirty = true;
						}

						if (length != outputColumn.Length)
						{
							columnOverride.Length = length;
							isDirty = true;
						}

						// Precision, scale and code page record the output column's own value when
						// it differs from the external column.
						if (externalMetadataColumn.Precision != outputColumn.Precision)
						{
							columnOverride.Precision = outputColumn.Precision;
							isDirty = true;
						}

						if (externalMetadataColumn.Scale != outputColumn.Scale)
						{
							columnOverride.Scale = outputColumn.Scale;
							isDirty = true;
						}

						if (externalMetadataColumn.CodePage != outputColumn.CodePage)
						{
							columnOverride.CodePage = outputColumn.CodePage;
							isDirty = true;
						}
					}

					if (!isDirty)
					{
						continue;
					}

					outputPathOverride.Columns.Add(columnOverride);
					isOverrideNeeded = true;
				}

				if (isOverrideNeeded)
				{
					transformationNode.DataflowOverrides.Add(outputPathOverride);
				}
			}
		}

		/// <summary>
		/// Fills in the column name, falling back to the name found by LineageId when the column
		/// has none. Returns true only if a disposition differs from the default; setting the name
		/// alone does not count.
		/// </summary>
		private static bool SetColumnOverrides(Context context, AstTransformationNode transformationNode, AstDataflowColumnOverrideNode columnOverride, InputOutputBase path, InputColumn column)
		{
			var isOverrideNeeded = false;

			columnOverride.ColumnName = string.IsNullOrEmpty(column.Name) ? context.DataflowIdManager.GetOutputColumnName(column.LineageId) : column.Name;

			if (column.ErrorRowDisposition != SsisRowDisposition.NotSet && column.ErrorRowDisposition != GetDefaultErrorRowDisposition(transformationNode, path, AssetType.InputColumn))
			{
				columnOverride.ErrorRowDisposition = EnumTranslator.Convert<SsisRowDisposition, ErrorRowDisposition>(column.ErrorRowDisposition);
				isOverrideNeeded = true;
			}

			if (column.TruncationRowDisposition != SsisRowDisposition.NotSet && column.TruncationRowDisposition != GetDefaultTruncationRowDisposition(transformationNode, AssetType.InputColumn))
			{
				columnOverride.TruncationRowDisposition = EnumTranslator.Convert<SsisRowDisposition, TruncationRowDisposition>(column.TruncationRowDisposition);
				isOverrideNeeded = true;
			}

			return isOverrideNeeded;
		}

		/// <summary>
		/// Same logic as the InputColumn overload, but defaults are asked for with
		/// AssetType.OutputColumn.
		/// </summary>
		private static bool SetColumnOverrides(Context context, AstTransformationNode transformationNode, AstDataflowColumnOverrideNode columnOverride, InputOutputBase path, OutputColumn column)
		{
			var isOverrideNeeded = false;

			columnOverride.ColumnName = string.IsNullOrEmpty(column.Name) ? context.DataflowIdManager.GetOutputColumnName(column.LineageId) : column.Name;

			if (column.ErrorRowDisposition != SsisRowDisposition.NotSet && column.ErrorRowDisposition != GetDefaultErrorRowDisposition(transformationNode, path, AssetType.OutputColumn))
			{
				columnOverride.ErrorRowDisposition = EnumTranslator.Convert<SsisRowDisposition, ErrorRowDisposition>(column.ErrorRowDisposition);
				isOverrideNeeded = true;
			}

			if (column.TruncationRowDisposition != SsisRowDisposition.NotSet && column.TruncationRowDisposition != GetDefaultTruncationRowDisposition(transformationNode, AssetType.OutputColumn))
			{
				columnOverride.TruncationRowDisposition = EnumTranslator.Convert<SsisRowDisposition, TruncationRowDisposition>(column.TruncationRowDisposition);
				isOverrideNeeded = true;
			}

			return isOverrideNeeded;
		}

		/// <summary>
		/// Rules are checked in order and the first match wins; Azure Blob, Data Lake Store and
		/// HDFS sources answer FailComponent at every level. All calls in this class leave
		/// isErrorOutput and isDefaultOutput false.
		/// </summary>
		private static SsisRowDisposition GetDefaultErrorRowDisposition(AstTransformationNode parent, object asset, AssetType assetType, bool isErrorOutput = false, bool isDefaultOutput = false)
		{
			if (parent is AstAzureBlobSourceNode || parent is AstAzureDataLakeStoreSourceNode || parent is AstHdfsFileSourceNode)
			{
				return SsisRowDisposition.FailComponent;
			}

			if (parent is AstAdoNetDestinationNode || parent is AstOleDbDestinationNode)
			{
				if (assetType == AssetType.Input)
				{
					return SsisRowDisposition.FailComponent;
				}
			}

			if (parent is AstExportColumnNode && assetType == AssetType.InputColumn)
			{
				return SsisRowDisposition.FailComponent;
			}

			if (parent is AstImportColumnNode && (assetType == AssetType.InputColumn || assetType == AssetType.OutputColumn) && !isErrorOutput)
			{
			    return SsisRowDisposition.FailComponent;
			}

			if (parent is AstOleDbCommandNode && assetType == AssetType.Input)
			{
				return SsisRowDisposition.FailComponent;
			}

			if (parent is AstPivotNode && assetType == AssetType.InputColumn)
			{
				return SsisRowDisposition.FailComponent;
			}

			if ((parent is AstTermExtractionNode || parent is AstTermLookupNode) && assetType == AssetType.Output && !isErrorOutput)
			{
				return SsisRowDisposition.FailComponent;
			}

			// Applies only to a Lookup output whose operation is "Lookup". A NoMatchBehavior value
			// outside the three cases falls through to the shared rules.
			var lookup = parent as AstLookupNode;
			var output = asset as Output;
			if (lookup != null && assetType == AssetType.Output && output != null && output.ErrorOrTruncationOperation == "Lookup")
			{
				switch (lookup.NoMatchBehavior)
				{
					case LookupNoMatchBehavior.FailComponent:
						return SsisRowDisposition.FailComponent;
					case LookupNoMatchBehavior.IgnoreFailure:
						return SsisRowDisposition.IgnoreFailure;
					case LookupNoMatchBehavior.RedirectRowsToErrorOutput:
						return SsisRowDisposition.RedirectRow;
				}
			}

			// Shared rules for sources, conditional split, data conversion and derived columns;
			// null means none matched.
			SsisRowDisposition? rowDisposition = GetDefaultRowDisposition(parent, assetType, isErrorOutput, isDefaultOutput);
			if (rowDisposition != null)
			{
				return rowDisposition.Value;
			}

			// A path with no rule of its own takes its column default. For example, a Pivot input
			// matches nothing here, recurses as InputColumn and gets FailComponent. The recursion
			// ends because column kinds never recurse.
			if (assetType == AssetType.Input)
			{
				return GetDefaultErrorRowDisposition(parent, null, AssetType.InputColumn, isErrorOutput, isDefaultOutput);
			}
			
			if (assetType == AssetType.Output)
			{
				return GetDefaultErrorRowDisposition(parent, null, AssetType.OutputColumn, isErrorOutput, isDefaultOutput);
			}
			
			// Anything no rule covers defaults to IgnoreFailure.
			return SsisRowDisposition.IgnoreFailure;
		}

		/// <summary>
		/// Returns null instead of a value so each caller can apply its own path-to-column fallback
		/// afterwards.
		/// </summary>
		private static SsisRowDisposition? GetDefaultRowDisposition(AstTransformationNode parent, AssetType assetType, bool isErrorOutput = false, bool isDefaultOutput = false)
		{
			if ((parent is AstFlatFileSourceNode || parent is AstAdoNetSourceNode || parent is AstOleDbSourceNode || parent is AstXmlSourceNode) && assetType == AssetType.OutputColumn && !isErrorOutput)
			{
				return SsisRowDisposition.FailComponent;
			}

			// Only a conditional split's non-default outputs default to FailComponent.
			if (parent is AstConditionalSplitNode && assetType == AssetType.Output && !isErrorOutput && !isDefaultOutput)
			{
				return SsisRowDisposition.FailComponent;
			}

			if (parent is AstDataConversionNode && assetType == AssetType.OutputColumn && !isErrorOutput)
			{
				return SsisRowDisposition.FailComponent;
			}

			if (parent is AstDerivedColumnListNode && (assetType == AssetType.InputColumn || assetType == AssetType.OutputColumn) && !isErrorOutput)
			{
				return SsisRowDisposition.FailComponent;
			}

			return null;
		}

		/// <summary>
		/// Truncation defaults follow the same shape: rules specific to truncation, then the shared
		/// rules, then the path-to-column fallback. For example, a Lookup input finds no Input
		/// rule, recurses as InputColumn and hits the Lookup column rule, giving FailComponent.
		/// </summary>
		private static SsisRowDisposition GetDefaultTruncationRowDisposition(AstTransformationNode parent, AssetType assetType, bool isErrorOutput = false, bool isDefaultOutput = false)
		{
			if (parent is AstAzureBlobSourceNode || parent is AstAzureDataLakeStoreSourceNode || parent is AstHdfsFileSourceNode)
			{
				return SsisRowDisposition.FailComponent;
			}

			if (parent is AstCharacterMapNode && (assetType == AssetType.InputColumn || assetType == AssetType.OutputColumn) && !isErrorOutput)
			{
				return SsisRowDisposition.FailComponent;
			}

			if (parent is AstLookupNode && (assetType == AssetType.InputColumn || assetType == AssetType.OutputColumn) && !isErrorOutput)
			{
				return SsisRowDisposition.FailComponent;
			}

			SsisRowDisposition? rowDisposition = GetDefaultRowDisposition(parent, assetType, isErrorOutput, isDefaultOutput);
			if (rowDisposition != null)
			{
				return rowDisposition.Value;
			}

			if (assetType == AssetType.Input)
			{
				return GetDefaultTruncationRowDisposition(parent, AssetType.InputColumn, isErrorOutput, isDefaultOutput);
			}

			if (assetType == AssetType.Output)
			{
				return GetDefaultTruncationRowDisposition(parent, AssetType.OutputColumn, isErrorOutput, isDefaultOutput);
			}

			// Reached only for column kinds that no rule matched, and for paths whose column
			// fallback also ends here.
			return SsisRowDisposition.IgnoreFailure;
		}
	}
}
