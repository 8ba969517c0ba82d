/*
 * Turns one SSIS precedence constraint into a Biml input path on its target task, linked to the
 * source task's output path. Both ends are resolved first: by RefId for 2012-and-later packages,
 * or through executable references for older ones. If either end cannot be found, nothing is added
 * and no error is raised. The target task's constraints container is created on first use and
 * shared by every constraint translated into that task.
 */
using System;
using System.Linq;
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter.Translator
{
    internal static class PrecedenceConstraintTranslator
    {
        public static void Translate(AstContainerTaskBaseNode astContainerTaskBaseNode, IPrecedenceConstraint precedenceConstraint, Context context)
        {
            AstTaskNode fromTaskNode = null;
            AstTaskNode toTaskNode = null;

            // Only the container's direct Tasks are searched by RefId, so a constraint naming a
            // task outside this container leaves that end null.
            if (context.SsisImportOptions.SsisVersion >= Ixvatro.SsisImportOptions.SsisVersionNumber.Version2012)
            {
                fromTaskNode = astContainerTaskBaseNode.Tasks.FirstOrDefault(item => item.RefId == precedenceConstraint.From);
                toTaskNode = astContainerTaskBaseNode.Tasks.FirstOrDefault(item => item.RefId == precedenceConstraint.To);
            }
            else
            {
                // Each reference is flagged as from or to. Its IDREF is parsed as a GUID and
                // looked up in the context's id-to-task mapping, falling back to a direct child
                // task whose Name equals the raw IDREF. A later reference found in the mapping
                // replaces an earlier result, while the name fallback runs only while that end is
                // still unresolved.
                foreach (ExecutableReference reference in precedenceConstraint.ExecutableReferences)
                {
                    if (reference.IsFrom == BimlBoolean.True)
                    {
                        Guid guid = new Guid(reference.IDREF);
                        if (context.IdToTaskMapping.ContainsKey(guid))
                        {
                            fromTaskNode = context.IdToTaskMapping[guid];
                        }


                        if (fromTaskNode == null)
                        {
                            fromTaskNode = astContainerTaskBaseNode.Tasks.FirstOrDefault(item => item.Name == reference.IDREF);
                        }
                    }
                    else
                    {
                        Guid guid = new Guid(reference.IDREF);
                        if (context.IdToTaskMapping.ContainsKey(guid))
                        {
                            toTaskNode = context.IdToTaskMapping[guid];
                        }

                        if (toTaskNode == null)
                        {
                            toTaskNode = astContainerTaskBaseNode.Tasks.FirstOrDefault(item => item.Name == reference.IDREF);
                        }
                    }
                }
            }

            if (fromTaskNode != null && toTaskNode != null)
            {
                if (toTaskNode.PrecedenceConstraints == null)
                {
                    toTaskNode.PrecedenceConstraints = new AstTaskflowPrecedenceConstraintsNode(toTaskNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                }

                AstTaskflowInputPathNode inputPath = new AstTaskflowInputPathNode(toTaskNode.PrecedenceConstraints)
                {
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                    OutputPath = fromTaskNode.OutputPath,
                    EvaluationOperation = Utility.ConvertSsisPropertyToBiml<TaskEvaluationOperationType, SsisPrecedenceEvaluationOperation>(precedenceConstraint, "EvalOp", AstTaskflowInputPathNode.EvaluationOperationDefaultValue),
                    EvaluationValue = Utility.ConvertSsisPropertyToBiml<TaskEvaluationOperationValue, SsisExecResult>(precedenceConstraint, "Value", AstTaskflowInputPathNode.EvaluationValueDefaultValue),
                    Expression = Utility.GetSsisPropertyValue(precedenceConstraint, "Expression", AstTaskflowInputPathNode.ExpressionDefaultValue)
                };

                if (context.SsisImportOptions.ImportSsisNames)
                {
                    inputPath.SsisName = Utility.GetSsisPropertyValue(precedenceConstraint, "ObjectName", AstTaskflowInputPathNode.SsisNameDefaultValue);
                }

                // LogicalType lives on the shared container, so each call overwrites it. The last
                // constraint translated into a task decides And or Or for all of that task's
                // inputs, and a missing LogicalAnd property counts as And.
                toTaskNode.PrecedenceConstraints.LogicalType = Utility.GetSsisPropertyValue(precedenceConstraint, "LogicalAnd", true) ? LogicalOperationType.And : LogicalOperationType.Or;
                toTaskNode.PrecedenceConstraints.Inputs.Add(inputPath);
            }
        }
    }
}
