/*
 * Hands the build's validation reporter to the phases; XmlIR, for one, reports its load errors
 * through it.
 */
using Ixvatro.Flow.FlowFramework.Validation;

namespace Ixvatro.Flow.FlowFramework.Engine.Kernel
{
    public class RunnableContext
    {
        public RunnableContext(ValidationReporter validationReporter)
        {
            ValidationReporter = validationReporter;
        }

        public ValidationReporter ValidationReporter { get; private set; }
    }
}
