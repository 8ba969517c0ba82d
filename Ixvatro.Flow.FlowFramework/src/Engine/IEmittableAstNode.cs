using Ixvatro.Flow.FlowFramework.Files;

namespace Ixvatro.Flow.FlowFramework.Engine
{
    /// <summary>A node that is written out only when its file is one whose items are emitted (Emit follows the file's EmitType).</summary>
    public interface IEmittableAstNode
    {
        bool Emit { get; set; }

        BimlFile BimlFile { get; }
    }
}
