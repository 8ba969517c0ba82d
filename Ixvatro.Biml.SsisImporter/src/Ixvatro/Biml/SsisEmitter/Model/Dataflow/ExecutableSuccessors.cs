using System.Collections.Generic;
using System.Linq;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow
{
    /// <summary>The executables below a package or container, which the flat-file connection translator searches for the data flows using a connection.</summary>
    public static class ExecutableSuccessors
    {
        /// <summary>Every executable below the container: its tasks and containers, theirs, and those of the event handlers, in document order.</summary>
        public static IEnumerable<IFrameworkItem> AllDefinedSuccessors(this IExecutable executable)
        {
            var children = (executable as IContainer)?.Executables ?? Enumerable.Empty<IExecutable>();
            foreach (var child in children.Concat(executable.EventHandlers ?? Enumerable.Empty<IExecutable>()))
            {
                yield return child;
                foreach (var successor in child.AllDefinedSuccessors())
                {
                    yield return successor;
                }
            }
        }
    }
}
