/*
 * Converts SSIS package variables into Biml variable nodes attached to a task. ProcessCollection
 * walks a task's variables and adds each translated node to the task. Translate copies properties,
 * using Biml defaults where SSIS omits them, and picks between an expression and a literal value.
 * It also records the node in the context's id-to-variable mapping under its DTSID.
 */
using System;
using System.Collections.Generic;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter.Translator
{
    internal static class VariableTranslator
    {
        /// <summary>
        /// Variables are translated in input order and appended to the task's Variables. The System
        /// namespace check ignores case, so "system" or "SYSTEM" variables are skipped too.
        /// </summary>
        public static void ProcessCollection(IEnumerable<IVariable> variables, AstTaskNode astTaskNode, Context context)
        {
            List<string> addedVariableFullyQualifiedNames = new List<string>();
            foreach (IVariable variable in variables)
            {
                // Skip variables in the "System" namespace
                if ("System".Equals(
                        Utility.GetSsisPropertyValue(variable, "Namespace", AstVariableNode.NamespaceDefaultValue),
                        StringComparison.OrdinalIgnoreCase)) continue;

                AstVariableNode newVariable = Translate(variable, astTaskNode, context);
                astTaskNode.Variables.Add(newVariable);
                addedVariableFullyQualifiedNames.Add(newVariable.QualifiedName);
            }
        }

        public static AstVariableNode Translate(IVariable variable, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, Context context)
        {
            try
            {
                AstVariableNode astVariableNode = new AstVariableNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                astVariableNode.EvaluateAsExpression = Utility.GetSsisPropertyValue(variable, "EvaluateAsExpression", AstVariableNode.EvaluateAsExpressionDefaultValue);
                astVariableNode.Namespace = Utility.GetSsisPropertyValue(variable, "Namespace", AstVariableNode.NamespaceDefaultValue);
                astVariableNode.ReadOnly = Utility.GetSsisPropertyValue(variable, "ReadOnly", AstVariableNode.ReadOnlyDefaultValue);
                astVariableNode.RaiseChangedEvent = Utility.GetSsisPropertyValue(variable, "RaiseChangedEvent", AstVariableNode.RaiseChangedEventDefaultValue);
                // DataType is set only when the SSIS variable carries a value element; otherwise
                // it keeps the node's default, which then decides whether a literal value is
                // copied below.
                if (variable.VariableValue != null)
                {
                    astVariableNode.DataType = Utility.ConvertToTypeCode(variable.VariableValue.DataType);
                }
                // An expression variable takes its Value from the Expression property. A literal
                // is copied only for types other than DBNull, Empty and Object when a value is
                // present; otherwise Value keeps its default.
                if (astVariableNode.EvaluateAsExpression)
                {
                    astVariableNode.Value = Utility.GetSsisPropertyValue(variable, "Expression", AstVariableNode.GetDefaultValue<string>("Value"));
                }
                else if (astVariableNode.DataType != TypeCode.DBNull && astVariableNode.DataType != TypeCode.Empty && astVariableNode.DataType != TypeCode.Object && variable.VariableValue != null && variable.VariableValue.Value != null)
                {
                    if (astVariableNode.DataType == TypeCode.Char)
                    {
                        astVariableNode.Value = variable.VariableValue.Value.Xml;
                    }
                    else if (astVariableNode.DataType == TypeCode.Boolean)
                    {
                        // Stored text "0" becomes "False", and any other text, such as "1" or
                        // "-1", becomes "True".
                        astVariableNode.Value = (variable.VariableValue.Value.Xml != "0").ToString();
                    }
                    else
                    {
                        astVariableNode.Value = variable.VariableValue.Value.Xml;
                    }
                }

                int debugDumpProperty = (int)Utility.GetSsisPropertyValue(variable, "IncludeInDebugDump", AstVariableBaseNode.IncludeInDebugDumpDefaultValue);
                // Only the exact value 6789 maps to Exclude; every other value maps to Include.
                astVariableNode.IncludeInDebugDump = debugDumpProperty == 6789 ? IncludeInDebugDump.Exclude : IncludeInDebugDump.Include;
                astVariableNode.Name = Utility.GetSsisPropertyValue(variable, "ObjectName", AstNamedNode.NameDefaultValue);
                Guid id = Utility.GetSsisPropertyValue(variable, "DTSID", AstVariableBaseNode.IdDefaultValue);
                // The mapping is written whether or not ImportSsisIds is set. The indexer
                // assignment lets a later variable with the same DTSID replace an earlier entry.
                context.IdToVariableBaseMapping[id] = astVariableNode;
                if (context.SsisImportOptions.ImportSsisIds)
                {
                    astVariableNode.Id = id;
                }

                Utility.ApplyDescription(context, variable, astVariableNode);

                return astVariableNode;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
