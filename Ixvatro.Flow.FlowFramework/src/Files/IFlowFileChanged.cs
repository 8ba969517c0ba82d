using System;

namespace Ixvatro.Flow.FlowFramework.Files
{
    /// <summary>A source file that tells when it becomes (un)parseable, gets a parse pending, or starts or stops coming from a template.</summary>
    public interface IFlowFileChanged : Ixvatro.Utility.Files.IFlowFile
    {
        event EventHandler<EventArgs> ParseableChanged;

        event EventHandler<EventArgs> ParsePendingChanged;

        event EventHandler<EventArgs> FromTemplateChanged;
    }
}
