namespace Ixvatro.Flow.FlowFramework.Model
{
    /// <summary>An item other items can refer to by its scoped name.</summary>
    public interface IReferenceableItem : IFrameworkItem
    {
        string ScopedName { get; }

        /// <summary>Enters the item in the symbol table of its root.</summary>
        void DefineSymbol();

        /// <summary>Removes the item from the symbol table of its root.</summary>
        void Undefine();

        void NotifyScopeBoundaryScopedNameChanged(string oldScopedName, string newScopedName);

        void NotifyScopeBoundaryItemLabelChanged(string oldItemLabel, string newItemLabel);
    }
}
