/*
 * Turns SSIS pipeline properties into Biml dataflow property nodes, one for each property not
 * named in the exclusion list, copying metadata and the value. Some properties are flagged as
 * holding IDs. For these, it tries to rewrite the value from lineage IDs to the names of the
 * output columns they refer to, looked up through the context's DataflowIdManager. If any ID
 * cannot be resolved, the raw unescaped value is kept instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Platform;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Biml.SsisImporter.Translator.Components
{
  internal static class CustomPropertyTranslator
  {
    internal static void TransformCustomProperties(Context context, IEnumerable<PipelineProperty> pipelineProperties, VulcanCollection<AstDataflowPropertyNode> dataflowProperties, IFrameworkItem parentItem)
    {
      TransformCustomProperties(context, pipelineProperties, dataflowProperties, parentItem, null);
    }

    internal static void TransformCustomProperties(Context context, IEnumerable<PipelineProperty> pipelineProperties, VulcanCollection<AstDataflowPropertyNode> dataflowProperties, IFrameworkItem parentItem, IEnumerable<string> exclusions)
    {
      foreach (var property in pipelineProperties)
      {
        // Exclusions are matched by exact property name, and a null list excludes nothing.
        if (exclusions == null || !exclusions.Contains(property.Name))
        {
          AstDataflowPropertyNode astDataflowPropertyNode = new AstDataflowPropertyNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
          astDataflowPropertyNode.Description = property.Description;
          astDataflowPropertyNode.ContainsId = property.ContainsId;
          astDataflowPropertyNode.IsArray = property.IsArray;
          astDataflowPropertyNode.Name = property.Name;
          astDataflowPropertyNode.SupportsExpression = property.ExpressionType != DataflowPropertyExpressionType.None;
          astDataflowPropertyNode.TypeConverter = property.TypeConverter;
          astDataflowPropertyNode.UITypeEditor = property.UITypeEditor;

          // The value is taken verbatim only when lineage inference fails; on success the
          // inference has already set Value to column names.
          if (!InferLineageIdTranslationSettings(context, property, astDataflowPropertyNode))
          {
            astDataflowPropertyNode.Value = property.Value == null ? (string)null : property.Value.UnescapedValue;
          }

          astDataflowPropertyNode.DataType = property.DataType;
          dataflowProperties.Add(astDataflowPropertyNode);
        }
      }
    }

    /// <summary>
    /// Returns true only when the property is flagged ContainsId, has a value, splits into at least
    /// one entry, and every entry resolves to a non-empty output column name. On failure nothing on
    /// the node is changed.
    /// </summary>
    private static bool InferLineageIdTranslationSettings(Context context, PipelineProperty property, AstDataflowPropertyNode astDataflowPropertyNode)
    {
      bool failedInference = false;

      if (property.ContainsId && property.Value != null)
      {
        List<string> lineageIdValueSet = new List<string>();

        // Handles {} embedded in lineage id properties
        string lineageIdListSeparator = ",";
        string[] lineageIds;

        if (context.SsisImportOptions.SsisVersion >= SsisVersion.Ssis2012)
        {
          // From SSIS 2012 on, entries are "#{...}" joined by commas. Splitting on the joint
          // "},#{" leaves the first entry without its closing brace and later ones without their
          // opening "#{": "#{A},#{B}" gives "#{A" and "B}", which the loop below repairs, while a
          // single "#{A}" stays whole.
          lineageIds = property.Value.UnescapedValue.Split(new[] { @"},#{" }, StringSplitOptions.RemoveEmptyEntries);

          // Backup solution to handle legacy SSIS lineage properties
          if (lineageIds.Length == 0)
          {
            // This retry, which also switches the separator to ";", runs only when the first split
            // produced no entries.
            lineageIds = property.Value.UnescapedValue.Split(new[] { @"};#{" }, StringSplitOptions.RemoveEmptyEntries);
            lineageIdListSeparator = ";";
          }
        }
        else
        {
          // Before 2012 the entries are bare numeric IDs, so "12,15" splits into "12" and "15",
          // and each is looked up as is.
          lineageIds = property.Value.UnescapedValue.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);

          if (lineageIds.Length == 0)
          {
            lineageIds = property.Value.UnescapedValue.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            lineageIdListSeparator = ";";
          }
        }

        if (lineageIds.Length > 0)
        {
          foreach (var value in lineageIds)
          {
            string matchedOutputColumnName;

            if (context.SsisImportOptions.SsisVersion >= SsisVersion.Ssis2012)
            {
              var cleanedLineageId = value;

              // Backup solution to handle legacy SSIS lineage properties * beginning of the lineage value is read but the end } is truncated. * and all subsequent lineage ids are read but the end } is truncated

              if (!cleanedLineageId.StartsWith("#{", StringComparison.OrdinalIgnoreCase))
              {
                cleanedLineageId = "#{" + cleanedLineageId;
              }

              if (!cleanedLineageId.EndsWith("}", StringComparison.OrdinalIgnoreCase))
              {
                cleanedLineageId = cleanedLineageId + "}";
              }

              // Rebuilt as "#{A}" so that GetOutputColumnName can strip the wrapper and look up
              // "A".
              matchedOutputColumnName = context.DataflowIdManager.GetOutputColumnName(cleanedLineageId);
            }
            else
            {
              matchedOutputColumnName = context.DataflowIdManager.GetOutputColumnName(value);
            }

            if (string.IsNullOrEmpty(matchedOutputColumnName))
            {
              failedInference = true;
              // Stops at the first unresolved ID; the partial list is dropped and the caller keeps
              // the raw value.
              break;
            }

            lineageIdValueSet.Add(matchedOutputColumnName);
          }

          if (failedInference == false)
          {
            // If A and B are columns named ColA and ColB, the value becomes "ColA,ColB", joined
            // with the separator chosen during splitting.
            astDataflowPropertyNode.Value = string.Join(lineageIdListSeparator, lineageIdValueSet.ToArray());
            astDataflowPropertyNode.TranslateValueToLineageId = true;

            if (lineageIdValueSet.Count > 0)
            {
              astDataflowPropertyNode.LineageIdListSeparator = lineageIdListSeparator;
            }
          }
        }
        else
        {
          failedInference = true;
        }
      }
      else
      {
        failedInference = true;
      }

      return !failedInference;
    }
  }
}
