using System;
using System.Collections.Generic;
using System.Linq;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Flow.FlowFramework.Engine.Binding
{
    /// <summary>
    /// The referenceable items of one model tree, looked up by scoped name (case-insensitive). Scoped
    /// names are read when a search needs them, so the index is rebuilt after Invalidate.
    /// </summary>
    public class SymbolTable
    {
        private readonly List<IReferenceableItem> _items = new List<IReferenceableItem>();
        private ILookup<string, IReferenceableItem> _index;

        public SymbolTable(IRootItem rootItem)
        {
            RootItem = rootItem;
        }

        public IRootItem RootItem { get; private set; }

        public IEnumerable<IReferenceableItem> Items
        {
            get { return _items; }
        }

        public static void GetSourceToDuplicateDefinitionMappings(IFrameworkItem source, IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            if (!duplicateMapping.ContainsKey(source))
            {
                var husk = source.GetType().GetMethod("DuplicateHusk", new[] { typeof(IFrameworkItem) });
                duplicateMapping[source] = (IFrameworkItem)husk.Invoke(source, new object[] { parentItem });
            }
        }

        public void Add(IReferenceableItem item)
        {
            _items.Add(item);
            _index = null;
        }

        public bool Remove(IReferenceableItem item)
        {
            _index = null;
            return _items.Remove(item);
        }

        public void Invalidate()
        {
            _index = null;
        }

        public void NotifyScopedNameChanged(IReferenceableItem item)
        {
            _index = null;
        }

        public void NotifyItemLabelChanged(IReferenceableItem item)
        {
        }

        public IReferenceableItem ScopedSearch(string name, IFrameworkItem from, Type type)
        {
            return ScopedSearch(name, from, type, false);
        }

        /// <summary>
        /// Finds the item of the given type named by a reference written in <paramref name="from"/>:
        /// the name is tried below each scope boundary from <paramref name="from"/> itself up to the
        /// root, then as a full scoped name. With exactTypeMatch, only items of exactly that type count.
        /// </summary>
        public IReferenceableItem ScopedSearch(string name, IFrameworkItem from, Type type, bool exactTypeMatch)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            _index = _index ?? _items.Where(i => !string.IsNullOrEmpty(i.ScopedName)).ToLookup(i => i.ScopedName, StringComparer.OrdinalIgnoreCase);
            for (var item = from; item != null; item = item.ParentItem)
            {
                var scope = item as IScopeBoundary;
                if (scope != null && !string.IsNullOrEmpty(scope.ScopedName))
                {
                    var found = Find(scope.ScopedName + "." + name, type, exactTypeMatch);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }

            return Find(name, type, exactTypeMatch);
        }

        private IReferenceableItem Find(string scopedName, Type type, bool exactTypeMatch)
        {
            return _index[scopedName].FirstOrDefault(i => type == null || (exactTypeMatch ? i.GetType() == type : type.IsInstanceOfType(i)));
        }
    }
}
