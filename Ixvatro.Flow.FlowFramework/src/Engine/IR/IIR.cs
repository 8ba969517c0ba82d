using System.Collections.Generic;

namespace Ixvatro.Flow.FlowFramework.Engine.IR
{
    /// <summary>An intermediate representation handed from one phase to the next.</summary>
    public interface IIR
    {
        IDictionary<string, object> CompilerSettings { get; }
    }
}
