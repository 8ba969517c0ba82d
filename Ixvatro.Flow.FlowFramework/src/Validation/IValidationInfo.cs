namespace Ixvatro.Flow.FlowFramework.Validation
{
    /// <summary>An item that counts the validation messages reported against its properties.</summary>
    public interface IValidationInfo
    {
        int ErrorCount { get; }

        int WarningCount { get; }

        int MessageCount { get; }

        void IncrementValidationSeverityCount(string propertyName, Severity severity);

        void DecrementValidationSeverityCount(string propertyName, Severity severity);
    }
}
