/*
 * Copies the settings common to SSIS executables onto a task node the caller has already created,
 * and returns that same node. It registers the node in the context under its DTSID, fills
 * execution, failure, transaction, language and logging settings, and adds variables, property
 * expressions and event handlers. For each event handler it calls EventHandlerTranslator, which
 * calls back into this method, so nested handlers are translated recursively and each one is
 * registered in IdToTaskMapping too.
 */
using System;
using System.Linq;
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Utility.Extensions;

namespace Ixvatro.Biml.SsisImporter.Translator
{
    internal static class ExecutableTranslator
    {
        public static AstTaskNode Translate(IExecutable executable, AstTaskNode taskNode, IR.Context context)
        {
            Guid taskGuid = Utility.GetSsisPropertyValue(executable, "DTSID", AstTaskNode.IdDefaultValue);
            // The mapping is written whether or not ImportSsisIds is set, so lookups by id work
            // either way; a repeated DTSID replaces the earlier node.
            context.IdToTaskMapping[taskGuid] = taskNode;

            if (context.SsisImportOptions.ImportSsisIds)
            {
                taskNode.Id = taskGuid;
            }

            taskNode.DelayValidation = Utility.GetSsisPropertyValue(executable, "DelayValidation", AstTaskNode.DelayValidationDefaultValue);
            taskNode.Disabled = Utility.GetSsisPropertyValue(executable, "Disabled", AstTaskNode.DisabledDefaultValue);

            string forcedExecutionValue = Utility.GetSsisPropertyValue(executable, "ExecValue", AstTaskNode.ForcedExecutionValueDefaultValue);
            // A blank ExecValue leaves the node's existing value, so only non-blank text replaces
            // it.
            if (!forcedExecutionValue.IsNullOrWhiteSpace())
            {
                taskNode.ForcedExecutionValue = forcedExecutionValue;
            }

            // The data type is read only when the forced value differs from the default, for
            // example after a non-blank ExecValue was copied above; otherwise
            // ForcedExecutionValueDataType is left as it was.
            if (taskNode.ForcedExecutionValue != AstTaskNode.ForcedExecutionValueDefaultValue)
            {
                taskNode.ForcedExecutionValueDataType = Utility.GetSsisPropertyDataType(executable, "ExecValueType", TypeCode.Empty);
            }

            taskNode.ForceExecutionValue = Utility.GetSsisPropertyValue(executable, "ForceExecValue", AstTaskNode.ForceExecutionValueDefaultValue);
            taskNode.ForceExecutionResult = Utility.ConvertSsisPropertyToBiml<ForceExecutionResult, SsisForceExecutionResult>(executable, "ForceExecutionResult", AstTaskNode.ForceExecutionResultDefaultValue);
            taskNode.FailPackageOnFailure = Utility.GetSsisPropertyValue(executable, "FailPackageOnFailure", AstTaskNode.FailPackageOnFailureDefaultValue);
            taskNode.FailParentOnFailure = Utility.GetSsisPropertyValue(executable, "FailParentOnFailure", AstTaskNode.FailParentOnFailureDefaultValue);
            taskNode.MaximumErrorCount = Utility.GetSsisPropertyValue(executable, "MaxErrorCount", AstTaskNode.MaximumErrorCountDefaultValue);
            taskNode.IsolationLevel = Utility.ConvertSsisPropertyToBiml<IsolationLevel, SsisIsolationLevel>(executable, "ISOLevel", AstTaskNode.IsolationLevelDefaultValue);
            taskNode.TransactionMode = Utility.ConvertSsisPropertyToBiml<ContainerTransactionMode, SsisTransactionOption>(executable, "TransactionOption", AstTaskNode.TransactionModeDefaultValue);

            if (executable.LoggingOptions != null)
            {
                LoggingOptionsTranslator.TranslateTaskNode(taskNode, executable.LoggingOptions, context);
            }

            Utility.ApplyDescription(context, executable, taskNode);
            // Event handlers are skipped here because EventHandlerTranslator names them by event
            // type after this call, and their DisableEventHandlers setting is not read.
            if (!(executable is SsisEmitter.Model.ControlFlow.EventHandler))
            {
                // We do this here as opposed to the Container Translator because Package doesn't inherit from Container.
                taskNode.Name = Utility.GetSsisPropertyValue(executable, "ObjectName", AstNamedNode.NameDefaultValue);
                taskNode.DisableEventHandlers = Utility.GetSsisPropertyValue(executable, "DisableEventHandlers", AstTaskNode.DisableEventHandlersDefaultValue);
            }

            // LanguageTranslator turns the current culture's LCID into Language.Default and -1
            // into Language.Unknown.
            taskNode.Language = LanguageTranslator.Translate(Utility.GetSsisPropertyValue(executable, "LocaleID", (int)AstTaskNode.LanguageDefaultValue));

            // Ouch, our default really should be the default value from the .NET framework...
            if (taskNode is AstPackageNode && taskNode.Language == Languages.Biml.Cube.Language.Unknown)
            {
                taskNode.Language = Languages.Biml.Cube.Language.Default;
            }

            // Variables are translated onto the node before the ExecValueVariable lookup below,
            // which is passed this node.
            VariableTranslator.ProcessCollection(executable.Variables.Cast<IVariable>(), taskNode, context);

            if (taskNode is AstTaskBaseNode taskBase)
            {
                // When ExecValueVariable is absent, null is passed as the variable name.
                taskBase.ExecutionValueVariable = Utility.LookupVariable(context, taskBase, Utility.GetSsisPropertyValue(executable, "ExecValueVariable", (string)null));
            }

            foreach (PropertyExpression propertyExpression in executable.Expressions)
            {
                taskNode.Expressions.Add(PropertyExpressionTranslator.Translate(taskNode, propertyExpression, taskNode.ExpressionProperties));
            }

            foreach (IEventHandler eventHandler in executable.EventHandlers)
            {
                taskNode.Events.Add(EventHandlerTranslator.Translate(eventHandler, taskNode, context));
            }

            if (executable.LoggingOptions != null)
            {
                // Logging configurations are a little bit different, since the task level LoggingMode determines whether or not they're enabled.
                taskNode.LoggingMode = (LoggingMode)Utility.GetSsisPropertyValue(executable.LoggingOptions, "LoggingMode", 0);
            }

            return taskNode;
        }
    }
}
