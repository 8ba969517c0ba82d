namespace Ixvatro.Flow.FlowFramework
{
    /// <summary>
    /// How serious a reported item is. Names used by different parts for the same level share a value.
    /// </summary>
    public enum Severity
    {
        Debug = 0,
        Info = 1,
        Information = 1,
        Message = 1,
        Warning = 2,
        Error = 3,
        CompileError = 3,
        MustFix = 3,
        Major = 3,
        Fail = 4,
        FatalError = 4,
    }
}
