/*
 * Builds a fuzzy grouping AST node from a component's properties, connections, input columns and
 * first output. Translate hands off to a private builder. The builder creates the node, lets the
 * shared component translator fill in common settings, and registers input and output paths. It
 * then makes one column mapping for each input column marked for cleaning and stores it by lineage
 * ID. A later pass over the output columns uses those IDs to attach the similarity, target and
 * group aliases to each mapping. The mapping pass must run first, because the output pass only
 * updates mappings that already exist.
 */
using System.Collections.Generic;

using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.Components.Destinations;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
	using System.Collections.Generic;

	using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
	using Ixvatro.Biml.SsisImporter.IR;
	using Ixvatro.Biml.SsisImporter.Translator.Components.Destinations;
	using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
	using Ixvatro.Flow.FlowFramework.Model;
	using Ixvatro.Languages.Biml.Transformation;

	internal class FuzzyGroupingTranslator
	{
		#region Component Translation

		/// <summary>
		/// The three attributes register Translate under three component identifiers, and each one
		/// goes through the same conversion.
		/// </summary>
		[ComponentTranslatorMapping("{30575856-AD5B-483D-92C5-5A36D11F0F75}")]
		[ComponentTranslatorMapping("{0A1BDBA0-9C6E-4AD7-97B1-E0E79E462629}")]
		[ComponentTranslatorMapping("{836E0D0B-0358-45B4-B888-4ADCE9356D4E}")]
		public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
		{
			return TranslateExportColumn(component, parentItem, context);
		}

		private static AstFuzzyGroupingNode TranslateExportColumn(Component component, IFrameworkItem parentItem, Context context)
		{
			AstFuzzyGroupingNode astNode = new AstFuzzyGroupingNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

			ComponentTranslator.Translate(context, component, astNode);

			Utility.RegisterInputPaths(astNode, component, context);
			Utility.RegisterOutputPaths(component, context, astNode.OutputPath);

			// The fractional similarity is scaled to a whole percentage and the remainder is cut
			// off, so 0.855 becomes 85.5 and then 85. An absent property gives 0.
			astNode.MinSimilarity = (int)((decimal)Utility.GetSsisPropertyValue(component, "MinSimilarity", 0.0) * 100);
			astNode.Delimiters = Utility.GetSsisPropertyValue(
				component,
				"Delimiters",
				AstFuzzyGroupingNode.DelimitersDefaultValue);
			astNode.MaxMemoryUsage = Utility.GetSsisPropertyValue(
				component,
				"MaxMemoryUsage",
				AstFuzzyGroupingNode.MaxMemoryUsageDefaultValue);
			astNode.Exhaustive = Utility.GetSsisPropertyValue(
				component,
				"Exhaustive",
				AstFuzzyGroupingNode.ExhaustiveDefaultValue);

			// Each connection overwrites the one before it, so with several connections the last
			// one translated wins. The result is cast to an OLE DB connection node, so any other
			// node type throws InvalidCastException.
			foreach (Connection connection in component.connections)
			{
				astNode.Connection = (Ixvatro.Languages.Biml.Connection.AstOleDbConnectionNode)context.ConnectionManagerTranslator.TranslateReference(context, connection, astNode);
			}

			// Mappings are keyed by input lineage ID so output columns can find them later through
			// their InputId property. Add throws if two inputs share a lineage ID among the
			// cleaned columns.
			Dictionary<string, AstFuzzyGroupingColumnMappingNode> similarityOutputMappings = new Dictionary<string, AstFuzzyGroupingColumnMappingNode>();
			foreach (Input input in component.inputs)
			{
				foreach (InputColumn inputColumn in input.inputColumns)
				{
					// Only columns whose ToBeCleaned property is true get a mapping. All other
					// columns are left for the unused-column processing after this loop.
					if (Utility.GetSsisPropertyValue(inputColumn, "ToBeCleaned", false))
					{
						// An ExactFuzzy value of 1 selects exact matching. Any other value,
						// including the default 0 when the property is absent, selects fuzzy
						// matching.
						bool fuzzyMatchType = Utility.GetSsisPropertyValue(inputColumn, "ExactFuzzy", 0) == 1;

						AstFuzzyGroupingColumnMappingNode fuzzyColumnMapping = new AstFuzzyGroupingColumnMappingNode(astNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

						fuzzyColumnMapping.MinSimilarity = (int)((decimal)Utility.GetSsisPropertyValue(inputColumn, "MinSimilarity", 0.0) * 100);
						// The raw integer is cast straight to the enum, so any value the enum
						// lacks still passes through unchanged.
						fuzzyColumnMapping.Numerals = (FuzzyGroupingTransformNumeralOption)Utility.GetSsisPropertyValue(inputColumn, "LeadingTrailingNumeralsSignificant", 0);

						// The column's comparison flags are read and expanded into the mapping's
						// own ComparisonFlags list.
						ExpandComparisonFlags(Utility.GetSsisPropertyValue(inputColumn, "FuzzyComparisonFlags", 0), fuzzyColumnMapping.ComparisonFlags);

						fuzzyColumnMapping.MatchType = fuzzyMatchType ? FuzzyGroupingMatchType.Exact : FuzzyGroupingMatchType.Fuzzy;

						fuzzyColumnMapping.SourceColumn = context.DataflowIdManager.GetOutputColumnName(inputColumn.LineageId);

						similarityOutputMappings.Add(inputColumn.LineageId, fuzzyColumnMapping);

						astNode.Columns.Add(fuzzyColumnMapping);
					}
				}

				//Register Unused Column Transforms
				DestinationUtility.ProcessUnusedColumns(astNode, astNode.Columns, input, context, typeof(AstFuzzyGroupingColumnMappingNode));
			}


			// Only the first output is read. ColumnType 1, 2 and 3 set the key and score column
			// names on the node. Types 4, 5 and 6 update the mapping whose lineage ID equals
			// InputId. An absent type (-1), any other type, or an InputId with no mapping leaves
			// everything unchanged.
			foreach (OutputColumn outputColumn in component.outputs[0].outputColumns)
			{
				int outputType = Utility.GetSsisPropertyValue(outputColumn, "ColumnType", -1);
				string similarityOutputBaseId = Utility.GetSsisPropertyValue(outputColumn, "InputId", "-1");

				if (outputType == 1)
				{
					astNode.InputKeyColumnName = outputColumn.Name;
				}
				else if (outputType == 2)
				{
					astNode.OutputKeyColumnName = outputColumn.Name;
				}
				else if (outputType == 3)
				{
					astNode.SimilarityScoreColumnName = outputColumn.Name;
				}
				else if (outputType == 4)
				{
					if (similarityOutputMappings.ContainsKey(similarityOutputBaseId))
					{
						similarityOutputMappings[similarityOutputBaseId].SimilarityOutputAlias = outputColumn.Name;
					}
				}
				else if (outputType == 5)
				{
					// The target is set only when the output name differs from the mapping's
					// source name. For example, source "City" with output "City" keeps the current
					// TargetColumn, while output "City_clean" becomes the target.
					if (similarityOutputMappings.ContainsKey(similarityOutputBaseId) && similarityOutputMappings[similarityOutputBaseId].SourceColumn != outputColumn.Name)
					{
						similarityOutputMappings[similarityOutputBaseId].TargetColumn = outputColumn.Name;
					}
				}
				else if (outputType == 6)
				{
					if (similarityOutputMappings.ContainsKey(similarityOutputBaseId))
					{
						similarityOutputMappings[similarityOutputBaseId].GroupOutputAlias = outputColumn.Name;
					}
				}
			}

			return astNode;
		}

		/// <summary>
		/// When the whole value equals the one number checked here, nothing is added to the list.
		/// Any other value is expanded by the shared Utility routine.
		/// </summary>
		internal static void ExpandComparisonFlags(int comparisonFlags, IList<ComparisonFlags> comparisonFlagsList)
		{
			if (comparisonFlags == 196611)
			{
				return;
			}

			Utility.ExpandComparisonFlags(comparisonFlags, comparisonFlagsList);
		}

		#endregion
	}
}
