using Ixvatro.Flow.FlowFramework.Engine.Binding;

namespace Ixvatro.Flow.FlowFramework.Model
{
    /// <summary>An item whose named references are bound after parsing.</summary>
    public interface IBindableItem : IFrameworkItem
    {
        /// <summary>Looks the reference up in the symbol table and sets the property; false when it is not found.</summary>
        bool BindReference(SymbolTable symbolTable, BindingItem bindingItem);
    }
}
