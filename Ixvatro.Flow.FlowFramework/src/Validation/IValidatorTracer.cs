namespace Ixvatro.Flow.FlowFramework.Validation
{
    /// <summary>Receives every item a <see cref="ValidationReporter"/> records.</summary>
    public interface IValidatorTracer
    {
        void TraceAll(ValidationReporter validationReporter);

        void Trace(ValidationItem item);
    }
}
