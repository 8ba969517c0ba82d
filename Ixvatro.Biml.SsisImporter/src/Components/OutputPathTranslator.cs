/*
 * Translates SSIS outputs into Biml output path nodes, including their output columns, external
 * columns and, when asked, custom properties. TranslateDataflowOutputPath does the common work.
 * The conditional-split variant reuses it, skips custom properties and adds the split expression.
 * The component variant reuses it to add component-level settings and the synchronous input link.
 * Each output is registered with the context's DataflowIdManager first, so later lookups by the
 * output's key find the new node.
 */
using System;
using System.Collections.Generic;
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisEmitter.Translator;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Utility;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.SsisImporter.Translator.Components
{
  internal static class OutputPathTranslator
  {
    internal static AstDataflowOutputPathNode TranslateDataflowOutputPath(Output output, AstDataflowOutputPathNode astDataflowOutputPathNode, Context context, bool translateCustomProperties)
    {
      context.DataflowIdManager.RegisterOutputPath(context, output, astDataflowOutputPathNode);
      Utility.ApplyDescription(context, output, astDataflowOutputPathNode);
      astDataflowOutputPathNode.Name = output.Name;
      astDataflowOutputPathNode.IsErrorOutput = output.IsErrorOut;

      // Starts empty; any entries come from TranslateExternalColumns and are read below by each
      // output column's ExternalMetadataColumnId.
      var externalColumnIdManager = new Dictionary<string, AstDataflowExternalColumnNode>();
      ComponentTranslator.TranslateExternalColumns(context, output.ExternalMetadataColumns.Columns, astDataflowOutputPathNode.ExternalColumns, astDataflowOutputPathNode, externalColumnIdManager);

      foreach (var outputColumn in output.outputColumns)
      {
        // Skip translation of Error[Column] and ErrorCode columns for error outputs.
        if (output.IsErrorOut)
        {
          // Columns with SpecialFlags 1 or 2 are dropped only on error outputs; on other outputs
          // they are translated like any column.
          if (outputColumn.SpecialFlags == 1 || outputColumn.SpecialFlags == 2)
          {
            continue;
          }
        }

        AstDataflowOutputColumnNode astDataflowOutputColumnNode = new AstDataflowOutputColumnNode(astDataflowOutputPathNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
        Utility.ApplyDescription(context, outputColumn, astDataflowOutputColumnNode);
        astDataflowOutputColumnNode.CodePage = outputColumn.CodePage;
        Utility.ExpandComparisonFlags(outputColumn.ComparisonFlags, astDataflowOutputColumnNode.ComparisonFlags);
        astDataflowOutputColumnNode.DataType = Utility.ConvertToDbType(outputColumn.SsisDataType);
        astDataflowOutputColumnNode.ErrorOrTruncationOperation = outputColumn.ErrorOrTruncationOperation;
        astDataflowOutputColumnNode.ErrorRowDisposition = EnumTranslator.Convert<SsisRowDisposition, Ixvatro.Languages.Biml.Transformation.ErrorRowDisposition>(outputColumn.ErrorRowDisposition);

        // A column whose external ID is null or not in the map gets no ExternalMetadataColumn
        // link.
        if (outputColumn.ExternalMetadataColumnId != null && externalColumnIdManager.ContainsKey(outputColumn.ExternalMetadataColumnId))
        {
          astDataflowOutputColumnNode.ExternalMetadataColumn = externalColumnIdManager[outputColumn.ExternalMetadataColumnId];
        }

        astDataflowOutputColumnNode.Length = outputColumn.Length;
        astDataflowOutputColumnNode.Name = outputColumn.Name;
        astDataflowOutputColumnNode.Precision = outputColumn.Precision;
        astDataflowOutputColumnNode.Scale = outputColumn.Scale;
        // The sign of SortKeyPosition carries the direction. For example, -2 becomes Descending at
        // position 2, 3 becomes Ascending at 3, and 0 gives Ascending at position 0.
        astDataflowOutputColumnNode.SortOrder = outputColumn.SortKeyPosition >= 0 ? Ixvatro.Languages.Biml.SortOrder.Ascending : Ixvatro.Languages.Biml.SortOrder.Descending;
        astDataflowOutputColumnNode.SortPosition = Math.Abs(outputColumn.SortKeyPosition);
        astDataflowOutputColumnNode.TruncationRowDisposition = EnumTranslator.Convert<SsisRowDisposition, Ixvatro.Languages.Biml.Transformation.TruncationRowDisposition>(outputColumn.TruncationRowDisposition);

        // Column custom properties are translated for each column, before the column is added to
        // the path, and only when the caller asks.
        if (translateCustomProperties)
        {
          CustomPropertyTranslator.TransformCustomProperties(context, outputColumn.properties, astDataflowOutputColumnNode.CustomProperties, astDataflowOutputColumnNode);
        }

        astDataflowOutputPathNode.OutputColumns.Add(astDataflowOutputColumnNode);
      }

      if (translateCustomProperties)
      {
        // Output-level custom properties are added after all columns, again only when the flag is
        // set.
        CustomPropertyTranslator.TransformCustomProperties(context, output.properties, astDataflowOutputPathNode.CustomProperties, astDataflowOutputPathNode);
      }

      return astDataflowOutputPathNode;
    }

    internal static AstConditionalSplitOutputPathNode TranslateConditionalSplitOutputPath(Output output, AstConditionalSplitOutputPathNode astConditionalSplitOutputPathNode, Context context)
    {
      // Custom properties are not translated here. The split condition comes from the output's
      // "FriendlyExpression" property, falling back to the node's default expression, and is
      // XML-unescaped.
      TranslateDataflowOutputPath(output, astConditionalSplitOutputPathNode, context, false);
      astConditionalSplitOutputPathNode.Expression = UnencodedXml.UnescapeXml(Utility.GetSsisPropertyValue<string>(output, "FriendlyExpression", AstConditionalSplitOutputPathNode.ExpressionDefaultValue));
      return astConditionalSplitOutputPathNode;
    }

    internal static AstComponentOutputPathNode TranslateComponentOutputPath(Output output, AstComponentOutputPathNode astComponentOutputPathNode, Context context, Dictionary<string, string> inputIdentifiers)
    {
      TranslateDataflowOutputPath(output, astComponentOutputPathNode, context, true);
      astComponentOutputPathNode.HasSideEffects = output.HasSideEffects;
      astComponentOutputPathNode.ErrorOrTruncationOperation = output.ErrorOrTruncationOperation;
      astComponentOutputPathNode.ErrorRowDisposition = EnumTranslator.Convert<SsisRowDisposition, Ixvatro.Languages.Biml.Transformation.ErrorRowDisposition>(output.ErrorRowDisposition);
      astComponentOutputPathNode.TruncationRowDisposition = EnumTranslator.Convert<SsisRowDisposition, Ixvatro.Languages.Biml.Transformation.TruncationRowDisposition>(output.TruncationRowDisposition);

      // The link is set only when a map was passed, the output names a synchronous input, and that
      // key is in the map. The key must match the RefId-or-ID form the map was built with,
      // otherwise SynchronousInput stays unset.
      if (inputIdentifiers != null && output.SynchronousInputId != null)
      {
        if (inputIdentifiers.ContainsKey(output.SynchronousInputId))
        {
          astComponentOutputPathNode.SynchronousInput = inputIdentifiers[output.SynchronousInputId];
        }
      }

      astComponentOutputPathNode.ExclusionGroup = output.ExclusionGroup;
      astComponentOutputPathNode.DeleteOutputOnPathDetached = output.DeleteOutputOnPathDetached;
      return astComponentOutputPathNode;
    }
  }
}
