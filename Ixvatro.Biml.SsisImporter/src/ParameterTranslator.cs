/*
 * Converts an SSIS package parameter into a Biml parameter node. The SSIS data type becomes a
 * TypeCode, the raw value text is normalised for that type by GetParameterValue, and the flags and
 * name are copied. The parameter is then registered in the context by its DTSID so lookups by id
 * reach this node.
 */
using System;
using System.Globalization;
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter.Translator
{
    internal static class ParameterTranslator
    {
        public static AstParameterNode Translate(PackageParameter parameter, IFrameworkItem parentItem, IR.Context context)
        {
            try
            {
                AstParameterNode astParameter = new AstParameterNode(parentItem);
                astParameter.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;

                // When DataType is absent, Int32 is used before conversion to a TypeCode.
                astParameter.DataType = Utility.ConvertToTypeCode(Utility.GetSsisPropertyValue(parameter, "DataType", SsisVariableDataType.Int32));
                // The null-conditional chain gives null when the parameter has no value or no
                // value element, and GetParameterValue passes null through.
                string parameterValueXml = parameter.ParameterValue?.Value?.Xml;
                astParameter.Value = GetParameterValue(parameterValueXml, astParameter.DataType);

                // Only the raw value 100 sets Include; any other value leaves the node's default.
                if (Utility.GetSsisPropertyValue(parameter, "IncludeInDebugDump", (int)AstVariableBaseNode.IncludeInDebugDumpDefaultValue) == 100)
                {
                    astParameter.IncludeInDebugDump = IncludeInDebugDump.Include;
                }
                
                astParameter.Name = Utility.GetSsisPropertyValue(parameter, "ObjectName", AstNamedNode.NameDefaultValue);
                astParameter.IsRequired = Utility.GetSsisPropertyValue(parameter, "Required", AstParameterNode.IsRequiredDefaultValue);
                astParameter.IsSensitive = Utility.GetSsisPropertyValue(parameter, "Sensitive", AstParameterNode.IsSensitiveDefaultValue);
                Utility.ApplyDescription(context, parameter, astParameter);

                Guid parameterGuid = Utility.GetSsisPropertyValue(parameter, "DTSID", AstVariableBaseNode.IdDefaultValue);
                // The mapping is written whether or not ImportSsisIds is set; a repeated DTSID
                // replaces the earlier entry.
                context.IdToVariableBaseMapping[parameterGuid] = astParameter;
                
                if (context.SsisImportOptions.ImportSsisIds)
                {
                    astParameter.Id = parameterGuid;
                }

                return astParameter;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Text is returned unchanged for DBNull, Empty and Object types, for null input, and for
        /// every type except Char and Boolean.
        /// </summary>
        internal static string GetParameterValue(string parameterValueXml, TypeCode dataType)
        {
            if (dataType == TypeCode.DBNull ||
                dataType == TypeCode.Empty ||
                dataType == TypeCode.Object ||
                parameterValueXml == null)
            {
                return parameterValueXml;
            }

            if (dataType == TypeCode.Char)
            {
                // A Char is stored as a code point number, so "65" becomes "A"; non-numeric text
                // makes int.Parse throw.
                return char.ConvertFromUtf32(int.Parse(parameterValueXml, CultureInfo.InvariantCulture));
            }

            if (dataType == TypeCode.Boolean)
            {
                // Any text except "0" counts as true, so "1" gives "True" and "0" gives "False",
                // capitalised as bool.ToString writes them.
                return (parameterValueXml != "0").ToString();
            }
            
            return parameterValueXml;
        }
    }
}
