/*
 * Converts an ODBC source component into a Biml ODBC source node. The shared component settings,
 * the output and error paths and the connection are set up first. Each ODBC property is then read
 * with a default, and some of them are turned from integer codes into flags or enums. The access
 * mode, table name and SQL command go together to the query resource helper. Column mappings run
 * last, against the registered output.
 */
using System;
using System.Text;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisEmitter.Translator;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Sources
{
  internal static class OdbcSourceTranslator
  {
    [ComponentTranslatorMapping("{A77F5655-A006-443A-9B7E-90B6BD55CB84}")]
    public static AstTransformationNode Translate(
      Component component,
      IFrameworkItem parentItem,
      Context context)
    {
      return (AstTransformationNode) OdbcSourceTranslator.TranslateOdbcSourceComponent(component, parentItem, context);
    }

    private static AstOdbcSourceNode TranslateOdbcSourceComponent(
      Component component,
      IFrameworkItem parentItem,
      Context context)
    {
      AstOdbcSourceNode odbcSourceNode = new AstOdbcSourceNode(parentItem);
      odbcSourceNode.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
      AstOdbcSourceNode ast = odbcSourceNode;
      ComponentTranslator.Translate(context, component, ast);
      Output output = Utility.RegisterOutputPaths(component, context, ast.OutputPath, ast.ErrorPath);
      // The last connection translated is kept, and a reference that is not an ODBC connection
      // node yields null.
      foreach (Connection connection in component.connections)
        ast.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, (AstNode) ast) as AstOdbcConnectionNode;
      ast.BatchSize = Utility.GetSsisPropertyValue<int>((PipelinePropertyProvider) component, "BatchSize", AstOdbcSourceNode.BatchSizeDefaultValue);
      ast.LobChunkSize = Utility.GetSsisPropertyValue<int>((PipelinePropertyProvider) component, "LobChunkSize", AstOdbcSourceNode.LobChunkSizeDefaultValue);
      ast.ExposeCharColumnsAsUnicode = Utility.GetSsisPropertyValue<bool>((PipelinePropertyProvider) component, "ExposeCharColumnsAsUnicode", AstOdbcSourceNode.ExposeCharColumnsAsUnicodeDefaultValue);
      // The SSIS property is named StatementTimeout but is stored as the node's CommandTimeout.
      ast.CommandTimeout = Utility.GetSsisPropertyValue<int>((PipelinePropertyProvider) component, "StatementTimeout", AstOdbcSourceNode.CommandTimeoutDefaultValue);
      // A missing code page reads as 0. The node's code page is set only when the value is nonzero
      // and differs from Encoding.Default.CodePage. For example, 1252 on a host whose default is
      // also 1252 leaves it unset, while 65001 on that host sets it.
      int defaultCodePage = Utility.GetSsisPropertyValue<int>((PipelinePropertyProvider) component, "DefaultCodePage", 0);
      if (defaultCodePage != 0 && defaultCodePage != Encoding.Default.CodePage)
        ast.DefaultCodePage = defaultCodePage;
      // Only a FetchMethod of 1 turns batching on. A value of 0, a missing property or any other
      // value leaves UseBatch false.
      ast.UseBatch = Utility.GetSsisPropertyValue<int>((PipelinePropertyProvider) component, "FetchMethod", 0) == 1;
      // A value of 0 or a missing value binds numerics as decimal strings, and any nonzero value
      // selects double float. BindCharColumnsAs follows the same rule, with 0 giving WChar and any
      // other value giving Char.
      ast.BindNumericAs = Utility.GetSsisPropertyValue<int>((PipelinePropertyProvider) component, "BindNumericAs", 0) == 0 ? OdbcNumericMapping.DecimalString : OdbcNumericMapping.DoubleFloat;
      ast.BindCharColumnAs = Utility.GetSsisPropertyValue<int>((PipelinePropertyProvider) component, "BindCharColumnsAs", 0) == 0 ? OdbcCharColumnMapping.WChar : OdbcCharColumnMapping.Char;
      OdbcAccessMode accessMode = (OdbcAccessMode) Utility.GetSsisPropertyValue<int>((PipelinePropertyProvider) component, "AccessMode", 0);
      string tableName = Utility.GetSsisPropertyValue<string>((PipelinePropertyProvider) component, "TableName", (string) null);
      string sqlCommand = Utility.GetSsisPropertyValue<string>((PipelinePropertyProvider) component, "SqlCommand", (string) null);
      ast.Query = TaskResourceTranslator.GetQueryResource(context, (AstTransformationNode) ast, accessMode, tableName, sqlCommand);
      ComponentTranslator.ProcessColumnMappings(context, ast, output, ast.Columns);
      return ast;
    }
  }
}
