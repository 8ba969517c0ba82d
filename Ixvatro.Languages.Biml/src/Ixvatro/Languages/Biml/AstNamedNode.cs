/*
 * Gives named nodes a Name, a dotted ScopedName built from the enclosing scope, and a list of
 * References from other nodes. Name changes and scope renames are forwarded to the nearest symbol
 * table provider, so lookups by scoped name can follow them.
 */
using System.Collections.Generic;
using System.Linq;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml
{
    /// <summary>
    /// A node with a Name. Its ScopedName is its scope boundary's scoped name, a dot and its Name
    /// (just its Name at the root), and it is itself the scope of the named nodes below it.
    /// </summary>
    public abstract class AstNamedNode : AstNode, IReferenceableItem, IScopeBoundary, INamedItem
    {
        private string _name;

        protected AstNamedNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // The References collection is owned by this node and carries a property name, so it
            // reports itself as a property of this node.
            References = new VulcanCollection<FrameworkItemReference> { ParentItem = this, PropertyName = "References" };
        }

        public static string NameDefaultValue => null;

        [AstXNameBinding("Name")]
        public virtual string Name
        {
            get
            {
                return _name;
            }

            set
            {
                // Only a real change does anything, and there is no read-only check. After the
                // change event the symbol table is notified, and a node with no provider above it
                // skips that step.
                if (_name != value)
                {
                    var old = _name;
                    _name = value;
                    VulcanOnPropertyChanged("Name", old, value);
                    SymbolTableProvider?.SymbolTable?.NotifyScopedNameChanged(this);
                }
            }
        }

        public string ScopedName
        {
            get
            {
                var scope = ScopeBoundary;
                // Example: scope "Root.Db" and Name "Src" give "Root.Db.Src", while no scope or an
                // empty scoped name gives just "Src".
                return scope == null || string.IsNullOrEmpty(scope.ScopedName) ? Name : scope.ScopedName + "." + Name;
            }
        }

        /// <summary>The uses of this node by reference properties of other nodes.</summary>
        public VulcanCollection<FrameworkItemReference> References { get; private set; }

        public virtual IEnumerable<IReferenceableItem> ImportedScopeChildren
        {
            get { return null; }
        }

        private ISymbolTableProvider SymbolTableProvider
        {
            // Looked up on every access, so moving the node under another parent changes which
            // symbol table it uses.
            get { return this.FirstThisOrParent<ISymbolTableProvider>(); }
        }

        public void Reference(IFrameworkItem referrer, string propertyName)
        {
            References.Add(new FrameworkItemReference(referrer, propertyName, this));
        }

        public void Unreference(IFrameworkItem referrer, string propertyName)
        {
            // ToList copies the matches first so the collection is not modified while it is
            // enumerated. Every matching entry is removed, duplicates included.
            foreach (var reference in References.Where(i => i.ReferencingItem == referrer && i.PropertyName == propertyName).ToList())
            {
                References.Remove(reference);
            }
        }

        public void DefineSymbol()
        {
            SymbolTableProvider?.SymbolTable?.Add(this);
        }

        public void Undefine()
        {
            SymbolTableProvider?.SymbolTable?.Remove(this);
        }

        /// <summary>
        /// The old and new names are unused, and only the node itself is passed to the symbol
        /// table.
        /// </summary>
        public void NotifyScopeBoundaryScopedNameChanged(string oldScopedName, string newScopedName)
        {
            SymbolTableProvider?.SymbolTable?.NotifyScopedNameChanged(this);
        }

        public void NotifyScopeBoundaryItemLabelChanged(string oldItemLabel, string newItemLabel)
        {
        }
    }
}
