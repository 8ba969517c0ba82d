/*
 * Converts an SSIS OLE DB Command component into an AstOleDbCommandNode. It copies the SQL text,
 * timeout, code page and connection, and registers both the output and the error path. Each input
 * column bound to an external metadata column becomes a command parameter. The parameter's type,
 * direction and size come from that column and its DBParamInfoFlags bitmask.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Biml.SsisEmitter.Translator;
using Ixvatro.Biml.SsisEmitter.Translator.Components.Transforms;
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Platform;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
    static class OleDbCommandTranslator
    {
        [ComponentTranslatorMapping("{C60ACAD1-9BE8-46B3-87DA-70E59EADEA46}")] //SQLServer 2008
        [ComponentTranslatorMapping("{8E61C8F6-C91D-43B6-97EB-3423C06571CC}")] //SQLServer 2012
        [ComponentTranslatorMapping("{93FFEC66-CBC8-4C7F-9C6A-CB1C17A7567D}")] //Added for SsisToDag
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateOleDbCommand(component, parentItem, context);
        }

        private static AstOleDbCommandNode TranslateOleDbCommand(Component component, IFrameworkItem parentItem, Context context)
        {
            AstOleDbCommandNode child = new AstOleDbCommandNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            ComponentTranslator.Translate(context, component, child);

            Utility.RegisterInputPaths(child, component, context);

            Utility.RegisterOutputPaths(component, context, child.OutputPath, child.ErrorPath);

            // The query body is null when the component has no SqlCommand property.
            child.Query = new AstDirectResourceNode(child) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, Body = Utility.GetSsisPropertyValue<string>(component, "SqlCommand", null) };

            child.Timeout = Utility.GetSsisPropertyValue(component, "CommandTimeout", AstOleDbCommandNode.TimeoutDefaultValue);

            int codePage = Utility.GetSsisPropertyValue<int>(component, "DefaultCodePage", 0);
            // The code page is kept only when it is set and differs from Encoding.Default.CodePage
            // of the running process. For example, 1252 on a process whose default is also 1252
            // leaves DefaultCodePage unset.
            if (codePage != 0 && codePage != Encoding.Default.CodePage)
            {
                child.DefaultCodePage = codePage;
            }


            // Each connection overwrites the last, so the final one wins. The `as` cast gives null
            // for a reference that is not an OLE DB connection node.
            foreach (var connection in component.connections)
            {
                child.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, child) as Ixvatro.Languages.Biml.Connection.AstOleDbConnectionNode;
            }


            foreach (var inputColumn in component.inputs[0].inputColumns)
            {
                ExternalMetadataColumn externalColumn = null;

                // in ssis 2012 the pipeline column lineage id and input's column likage id are different
                if (context.SsisImportOptions.SsisVersion >= SsisVersion.v2012)
                {
                    externalColumn = component.inputs[0].ExternalMetadataColumns.Columns.FirstOrDefault(item => item.RefId.ToString(CultureInfo.InvariantCulture) == inputColumn.ExternalMetadataColumnId);

                }
                else
                {
                    externalColumn = component.inputs[0].ExternalMetadataColumns.Columns.FirstOrDefault(item => item.ID.ToString(CultureInfo.InvariantCulture) == inputColumn.ExternalMetadataColumnId);

                }

                // Input columns with no matching external column produce no parameter.
                if (externalColumn != null)
                {
                    var parameter = new AstOleDbCommandParameterNode(child) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                    parameter.SourceColumn = context.DataflowIdManager.GetOutputColumnName(inputColumn.LineageId);
                    parameter.TargetColumn = externalColumn.Name;

                    parameter.DataType = Utility.ConvertToDbType(externalColumn.SsisDataType);

                    parameter.Length = externalColumn.Length;

                    // Flags default to 0 when absent, which counts as every flag clear.
                    DbParamFlagsEnum flags = (DbParamFlagsEnum)Utility.GetSsisPropertyValue<int>(externalColumn, "DBParamInfoFlags", 0);
                    // Only the first matching branch applies, so NText flagged both long and
                    // binary ends as String rather than Xml. For example, Binary with length 0 and
                    // no ISBINARY flag becomes VarNumeric.
                    if (parameter.DataType == DbType.Binary && parameter.Length == 0 && (flags & DbParamFlagsEnum.DBPARAMFLAGS_ISBINARY) == 0)
                    {
                        parameter.DataType = DbType.VarNumeric; // SSIS DT_NUMERIC
                    }
                    else if (parameter.DataType == DbType.Object && externalColumn.SsisDataType == SsisDataType.NText && parameter.Length == 0 && (flags & DbParamFlagsEnum.DBPARAMFLAGS_ISLONG) == 0 && (flags & DbParamFlagsEnum.DBPARAMFLAGS_ISBINARY) != 0)
                    {
                        parameter.DataType = DbType.String; // SSIS DT_NTEXT
                    }
                    else if (externalColumn.SsisDataType == SsisDataType.NText && (flags & DbParamFlagsEnum.DBPARAMFLAGS_ISLONG) != 0 && (flags & DbParamFlagsEnum.DBPARAMFLAGS_ISBINARY) != 0)
                    {
                        parameter.DataType = DbType.String; // SSIS DT_NTEXT
                    }
                    else if (externalColumn.SsisDataType == SsisDataType.NText && (flags & DbParamFlagsEnum.DBPARAMFLAGS_ISLONG) != 0)
                    {
                        parameter.DataType = DbType.Xml; // SSIS DT_XML
                    }

                    parameter.Precision = externalColumn.Precision;
                    parameter.Scale = externalColumn.Scale;
                    parameter.CodePage = externalColumn.CodePage;

                    // Both flags give InputOutput, and either flag alone gives Input or Output.
                    // With neither flag, Direction is left unchanged.
                    bool isInput = (flags & DbParamFlagsEnum.DBPARAMFLAGS_ISINPUT) > 0;
                    bool isOutput = (flags & DbParamFlagsEnum.DBPARAMFLAGS_ISOUTPUT) > 0;
                    if (isInput)
                    {
                        parameter.Direction = isOutput ? Direction.InputOutput : Direction.Input;
                    }
                    else if (isOutput)
                    {
                        parameter.Direction = Direction.Output;
                    }

                    // With ISBINARY clear, String becomes StringFixedLength and AnsiString becomes
                    // AnsiStringFixedLength. The String results from the branches above all need
                    // ISBINARY set, so they are never changed here.
                    if ((flags & DbParamFlagsEnum.DBPARAMFLAGS_ISBINARY) == 0)  // ansi string
                    {
                        if (parameter.DataType == DbType.String)
                        {
                            parameter.DataType = DbType.StringFixedLength;
                        }
                        else if (parameter.DataType == DbType.AnsiString)
                        {
                            parameter.DataType = DbType.AnsiStringFixedLength;
                        }
                    }

                    child.Parameters.Add(parameter);
                }

            }

            return child;
        }

    }
}
