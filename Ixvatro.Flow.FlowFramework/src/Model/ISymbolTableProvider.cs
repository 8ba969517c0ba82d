using Ixvatro.Flow.FlowFramework.Engine.Binding;

namespace Ixvatro.Flow.FlowFramework.Model
{
    /// <summary>An item (usually the root) that holds the symbol table of the items below it.</summary>
    public interface ISymbolTableProvider
    {
        SymbolTable SymbolTable { get; }
    }
}
