using System.Collections.Generic;

namespace Ixvatro.Flow.FlowFramework.Model
{
    /// <summary>
    /// An item whose scoped name prefixes the scoped names of the named items below it (and of the
    /// items that import it as their scope, listed in ImportedScopeChildren).
    /// </summary>
    public interface IScopeBoundary : IFrameworkItem
    {
        string ScopedName { get; }

        IEnumerable<IReferenceableItem> ImportedScopeChildren { get; }
    }
}
