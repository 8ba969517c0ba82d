using System;
using System.Collections.Generic;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine.IR;
using Ixvatro.Flow.FlowFramework.Engine.Kernel;

namespace Ixvatro.Languages.Biml.Validation.PhaseWorkflows
{
    /// <summary>One named workflow: its phases in the order they run.</summary>
    public class PhaseWorkflow
    {
        public PhaseWorkflow(string name, RunnableContext runnableContext)
        {
            Name = name;
            RunnableContext = runnableContext;
            Phases = new List<PhaseWorkflowStep>();
        }

        public string Name { get; private set; }

        public RunnableContext RunnableContext { get; private set; }

        public IList<PhaseWorkflowStep> Phases { get; private set; }

        /// <summary>
        /// Runs the phases in order, each on the IR the one before returned. A phase that gets an
        /// IR of another kind than it takes is reported as an error and the workflow stops there.
        /// </summary>
        public IIR ExecutePhaseWorkflowGraph(IIR ir)
        {
            foreach (var step in Phases)
            {
                var phase = step.CreatePhase(RunnableContext);
                if (ir == null || !phase.InputIRType.IsInstanceOfType(ir))
                {
                    RunnableContext.ValidationReporter.Report(
                        null,
                        phase.Name,
                        0,
                        0,
                        Severity.Error,
                        null,
                        string.Format("Phase '{0}' of workflow '{1}' takes {2}, but the phase before it produced {3}.", step.WorkflowUniqueName, Name, phase.InputIRType.Name, ir == null ? "nothing" : ir.GetType().Name));
                    return ir;
                }

                ir = phase.Execute(ir);
            }

            return ir;
        }
    }

    /// <summary>A phase entry of a workflow: the phase class and how it is to be created.</summary>
    public class PhaseWorkflowStep
    {
        public PhaseWorkflowStep(string workflowUniqueName, Type phaseType, string condition)
        {
            WorkflowUniqueName = workflowUniqueName;
            PhaseType = phaseType;
            Condition = condition;
        }

        public string WorkflowUniqueName { get; private set; }

        public Type PhaseType { get; private set; }

        public string Condition { get; private set; }

        /// <summary>A fresh phase for each run, through its (name, context, condition) or (name, context) constructor.</summary>
        public BasicPhase CreatePhase(RunnableContext runnableContext)
        {
            if (PhaseType.GetConstructor(new[] { typeof(string), typeof(RunnableContext), typeof(string) }) != null)
            {
                return (BasicPhase)Activator.CreateInstance(PhaseType, WorkflowUniqueName, runnableContext, Condition);
            }

            return (BasicPhase)Activator.CreateInstance(PhaseType, WorkflowUniqueName, runnableContext);
        }
    }
}
