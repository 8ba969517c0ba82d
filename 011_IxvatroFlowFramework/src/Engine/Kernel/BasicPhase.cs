using System;
using System.Collections.Generic;
using Ixvatro.Flow.FlowFramework.Engine.IR;

namespace Ixvatro.Flow.FlowFramework.Engine.Kernel
{
    /// <summary>
    /// A step of a phase workflow: takes the IR of the step before it and returns the IR for the next.
    /// </summary>
    public abstract class BasicPhase
    {
        protected BasicPhase(string workflowUniqueName, RunnableContext runnableContext, string condition)
        {
            WorkflowUniqueName = workflowUniqueName;
            RunnableContext = runnableContext;
            Condition = condition;
        }

        public string WorkflowUniqueName { get; private set; }

        public RunnableContext RunnableContext { get; private set; }

        public string Condition { get; private set; }

        public abstract string Name { get; }

        public abstract Type InputIRType { get; }

        public abstract IIR Execute(IIR predecessorIR);

        // TODO(issue 2): condition syntax of the workflow file; an empty condition is always true.
        public virtual bool EvaluateCondition(IIR predecessorIR)
        {
            return true;
        }

        // TODO(issue 2): a phase is disabled by a compiler setting naming it.
        public virtual bool IsPhaseDisabled(IDictionary<string, object> compilerSettings)
        {
            return false;
        }
    }
}
