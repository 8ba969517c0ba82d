using System;

namespace Ixvatro.Flow.FlowFramework.Validation
{
    /// <summary>Writes each reported item to the console as it arrives.</summary>
    public class ConsoleTracer : IValidatorTracer
    {
        public void TraceAll(ValidationReporter validationReporter)
        {
            foreach (var item in validationReporter.ValidationItems)
            {
                Trace(item);
            }
        }

        public void Trace(ValidationItem item)
        {
            Console.WriteLine(item.ToString(true));
        }
    }
}
