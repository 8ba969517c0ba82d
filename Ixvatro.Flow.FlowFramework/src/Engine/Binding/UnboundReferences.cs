using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Flow.FlowFramework.Engine.Binding
{
    /// <summary>The references by name read while parsing, grouped by the item that holds them, waiting to be bound.</summary>
    public class UnboundReferences : IEnumerable<BindingItem>
    {
        private readonly Dictionary<IFrameworkItem, HashSet<BindingItem>> _items = new Dictionary<IFrameworkItem, HashSet<BindingItem>>();

        public HashSet<BindingItem> this[IFrameworkItem item]
        {
            get
            {
                if (!_items.TryGetValue(item, out var set))
                {
                    set = new HashSet<BindingItem>();
                    _items.Add(item, set);
                }

                return set;
            }
        }

        public int Count
        {
            get { return _items.Values.Sum(i => i.Count); }
        }

        public void Add(BindingItem bindingItem)
        {
            this[bindingItem.ParentItem].Add(bindingItem);
        }

        public bool Remove(BindingItem bindingItem)
        {
            return _items.TryGetValue(bindingItem.ParentItem, out var set) && set.Remove(bindingItem);
        }

        /// <summary>
        /// Binds every reference it can and keeps the others. Binding runs in rounds, since a bound
        /// reference may give another item the scope the next reference is looked up in; it stops
        /// when a round binds nothing. Returns the references left unbound.
        /// </summary>
        public IList<BindingItem> ResolveAll(SymbolTable symbolTable)
        {
            bool boundAny = true;
            while (boundAny && Count > 0)
            {
                boundAny = false;
                symbolTable.Invalidate();
                foreach (var bindingItem in this.ToList())
                {
                    if (bindingItem.ParentItem is IBindableItem bindable && bindable.BindReference(symbolTable, bindingItem))
                    {
                        Remove(bindingItem);
                        boundAny = true;
                    }
                }
            }

            return this.ToList();
        }

        public IEnumerator<BindingItem> GetEnumerator()
        {
            return _items.Values.SelectMany(i => i).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
