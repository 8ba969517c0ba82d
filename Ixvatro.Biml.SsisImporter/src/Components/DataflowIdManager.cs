/*
 * Indexes the inputs, outputs, output columns and external metadata columns found among a
 * pipeline's defined successors. Keys are the RefId from SSIS 2012 on, and before that the numeric
 * ID as an invariant-culture string. Translators then register the AST input and output path nodes
 * they create under the same keys. Later steps can thus turn an SSIS reference into either the
 * SSIS object or its translated node. Which key form applies depends on the SSIS version in the
 * context, and each lookup returns null when no entry matches.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Languages.Biml.Platform;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components
{
  public class DataflowIdManager
  {
    /// <summary>
    /// Output columns by key, used to turn lineage IDs into column objects and names.
    /// </summary>
    private readonly Dictionary<string, OutputColumn> _outputColumnMapping;
    private readonly Dictionary<string, ExternalMetadataColumn> _externalMetadataColumnMapping;
    /// <summary>
    /// The path-node maps are empty after construction and are filled only through
    /// RegisterInputPath and RegisterOutputPath.
    /// </summary>
    private readonly Dictionary<string, AstDataflowInputPathNode> _inputPathNodeMapping;
    private readonly Dictionary<string, AstDataflowOutputPathNode> _outputPathNodeMapping;
    /// <summary>
    /// SSIS outputs by key; GetOutput returns the SSIS object, not the translated node.
    /// </summary>
    private readonly Dictionary<string, Output> _outputMapping;
    private readonly Dictionary<string, Input> _inputMapping;

    public DataflowIdManager(Pipeline pipeline, Context context)
    {
      _outputColumnMapping = new Dictionary<string, OutputColumn>();
      _externalMetadataColumnMapping = new Dictionary<string, ExternalMetadataColumn>();
      _inputPathNodeMapping = new Dictionary<string, AstDataflowInputPathNode>();
      _outputPathNodeMapping = new Dictionary<string, AstDataflowOutputPathNode>();
      _outputMapping = new Dictionary<string, Output>();
      _inputMapping = new Dictionary<string, Input>();

      // Each successor is tested against all four types independently, and Add throws if two
      // objects of the same type share a key.
      foreach (var item in pipeline.AllDefinedSuccessors())
      {
        var outputItem = item as Output;
        if (outputItem != null)
        {
          // ID's in outputs are integers, convert to string
          if (context.SsisImportOptions.SsisVersion >= SsisVersion.Ssis2012)
          {
            _outputMapping.Add(outputItem.RefId, outputItem);
          }
          else
          {
            _outputMapping.Add(outputItem.ID.ToString(CultureInfo.InvariantCulture), outputItem);
          }
        }

        var inputItem = item as Input;
        if (inputItem != null)
        {
          // ID's in inputs are integers, convert to string
          if (context.SsisImportOptions.SsisVersion >= SsisVersion.Ssis2012)
          {
            _inputMapping.Add(inputItem.RefId, inputItem);
          }
          else
          {
            _inputMapping.Add(inputItem.ID.ToString(CultureInfo.InvariantCulture), inputItem);
          }
        }

        var outputColumn = item as OutputColumn;
        if (outputColumn != null)
        {
          // ID's in outputs are integers, convert to string
          if (context.SsisImportOptions.SsisVersion >= SsisVersion.Ssis2012)
          {
            _outputColumnMapping.Add(outputColumn.RefId, outputColumn);
          }
          else
          {
            _outputColumnMapping.Add(outputColumn.ID.ToString(CultureInfo.InvariantCulture), outputColumn);
          }
        }

        var externalMetadataColumn = item as ExternalMetadataColumn;
        if (externalMetadataColumn != null)
        {
          if (context.SsisImportOptions.SsisVersion >= SsisVersion.Ssis2012)
          {
            _externalMetadataColumnMapping.Add(externalMetadataColumn.RefId, externalMetadataColumn);
          }
          else
          {
            _externalMetadataColumnMapping.Add(externalMetadataColumn.ID.ToString(CultureInfo.InvariantCulture), externalMetadataColumn);
          }
        }
      }
    }

    /// <summary>The id paths and references name the object by: its RefId from SSIS 2012 on, else its numeric ID.</summary>
    public string GetId(Context context, PipelinePropertyProvider item)
    {
      return context.SsisImportOptions.SsisVersion >= SsisVersion.Ssis2012 ? item.RefId : item.ID.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Uses the indexer, so registering the same input twice keeps the later node instead of
    /// throwing.
    /// </summary>
    public void RegisterInputPath(Context context, Input input, AstDataflowInputPathNode astDataflowInputPathNode)
    {
      if (context.SsisImportOptions.SsisVersion >= SsisVersion.Ssis2012)
      {
        _inputPathNodeMapping[input.RefId] = astDataflowInputPathNode;
      }
      else
      {
        _inputPathNodeMapping[input.ID.ToString(CultureInfo.InvariantCulture)] = astDataflowInputPathNode;
      }
    }

    public void RegisterOutputPath(Context context, Output output, AstDataflowOutputPathNode astDataflowOutputPathNode)
    {
      if (context.SsisImportOptions.SsisVersion >= SsisVersion.Ssis2012)
      {
        _outputPathNodeMapping[output.RefId] = astDataflowOutputPathNode;
      }
      else
      {
        _outputPathNodeMapping[output.ID.ToString(CultureInfo.InvariantCulture)] = astDataflowOutputPathNode;
      }
    }

    public OutputColumn GetOutputColumn(string id)
    {
      // Strips a "#{...}" wrapper, which is not part of the stored key: for "#{A}", of length 4,
      // Substring(2, 1) yields "A". An id without the wrapper is looked up unchanged.
      if (id.StartsWith("#{", StringComparison.OrdinalIgnoreCase) && id.EndsWith("}", StringComparison.OrdinalIgnoreCase))
      {
        id = id.Substring(2, id.Length - 3);
      }

      if (_outputColumnMapping.ContainsKey(id))
      {
        return _outputColumnMapping[id];
      }

      return null;
    }

    /// <summary>
    /// Unwraps the id the same way as GetOutputColumn but returns only the column's Name.
    /// CustomPropertyTranslator treats a null or empty result as an unresolved lineage ID.
    /// </summary>
    public string GetOutputColumnName(string id)
    {
      if (id.StartsWith("#{", StringComparison.OrdinalIgnoreCase) && id.EndsWith("}", StringComparison.OrdinalIgnoreCase))
      {
        id = id.Substring(2, id.Length - 3);
      }

      if (_outputColumnMapping.ContainsKey(id))
      {
        return _outputColumnMapping[id].Name;
      }

      return null;
    }

    public ExternalMetadataColumn GetExternalMetadataColumn(string id)
    {
      // A null or empty id returns null without any lookup.
      if (string.IsNullOrEmpty(id) == false)
      {
        if (id.StartsWith("#{", StringComparison.OrdinalIgnoreCase) && id.EndsWith("}", StringComparison.OrdinalIgnoreCase))
        {
          id = id.Substring(2, id.Length - 3);
        }

        if (_externalMetadataColumnMapping.ContainsKey(id))
        {
          return _externalMetadataColumnMapping[id];
        }
      }

      return null;
    }

    /// <summary>
    /// Tries the registration key first, then scans the registered nodes for one whose own RefId
    /// equals the id, and returns null if neither matches.
    /// </summary>
    public AstDataflowInputPathNode GetInputPath(string id)
    {
      if (_inputPathNodeMapping.ContainsKey(id))
      {
        return _inputPathNodeMapping[id];
      }

      // Check to see if lineageId is a string reference.  If it is, look within _inputPathNodeMapping.RefId
      return _inputPathNodeMapping.Values.FirstOrDefault(x => x.RefId == id);
    }

    /// <summary>
    /// Exact key match only; unlike the column lookups, a "#{...}" wrapper is not stripped.
    /// </summary>
    public Output GetOutput(string id)
    {
      if (_outputMapping.ContainsKey(id))
      {
        return _outputMapping[id];
      }

      return null;
    }

    /// <summary>
    /// Uses the same two-step lookup as GetInputPath, over the registered output path nodes.
    /// </summary>
    public AstDataflowOutputPathNode GetOutputPath(string id)
    {
      if (_outputPathNodeMapping.ContainsKey(id))
      {
        return _outputPathNodeMapping[id];
      }

      // Check to see if lineageId is a string reference.  If it is, look within _outputPathNodeMapping.RefId
      return _outputPathNodeMapping.Values.FirstOrDefault(x => x.RefId == id);
    }

    /// <summary>
    /// Exact key match only, like GetOutput.
    /// </summary>
    public Input GetInput(string id)
    {
      if (_inputMapping.ContainsKey(id))
      {
        return _inputMapping[id];
      }

      return null;
    }
  }
}
