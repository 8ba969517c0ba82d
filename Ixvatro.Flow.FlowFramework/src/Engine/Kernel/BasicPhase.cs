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

        /// <summary>
        /// The workflow file's condition: the name of a compiler setting, true when that setting is
        /// set and true (a bool, a non-zero enum, a string other than blank or "false"); a leading
        /// '!' negates it. An empty condition is always true.
        /// </summary>
        public virtual bool EvaluateCondition(IIR predecessorIR)
        {
            if (string.IsNullOrWhiteSpace(Condition))
            {
                return true;
            }

            var name = Condition.Trim();
            bool negate = name.StartsWith("!", StringComparison.Ordinal);
            if (negate)
            {
                name = name.Substring(1).Trim();
            }

            object value;
            bool isSet = predecessorIR != null && predecessorIR.CompilerSettings.TryGetValue(name, out value) && IsTrue(value);
            return isSet != negate;
        }

        /// <summary>
        /// A phase is disabled when the compiler setting DisabledPhases (names separated by ',' or
        /// ';', e.g. -o DisabledPhases=RelationalEmitterPhase) names it or its workflow entry.
        /// </summary>
        public virtual bool IsPhaseDisabled(IDictionary<string, object> compilerSettings)
        {
            object value;
            if (compilerSettings == null || !compilerSettings.TryGetValue("DisabledPhases", out value) || value == null)
            {
                return false;
            }

            foreach (var disabled in value.ToString().Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (string.Equals(disabled.Trim(), Name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(disabled.Trim(), WorkflowUniqueName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsTrue(object value)
        {
            if (value == null)
            {
                return false;
            }

            if (value is bool)
            {
                return (bool)value;
            }

            if (value is Enum)
            {
                return Convert.ToInt64(value, System.Globalization.CultureInfo.InvariantCulture) != 0;
            }

            var text = value as string;
            bool parsed;
            return text == null || (bool.TryParse(text, out parsed) ? parsed : !string.IsNullOrWhiteSpace(text));
        }
    }
}
