using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ixvatro.Utility.Collections
{
    /// <summary>
    /// The observable list that holds a model object's child items. ParentItem and PropertyName say
    /// which object and property own the list; IndexerPropertyName names the item property the
    /// string indexer looks items up by.
    /// </summary>
    public class VulcanCollection<T> : ObservableCollection<T>
    {
        public VulcanCollection()
        {
        }

        public VulcanCollection(IEnumerable<T> items)
            : base(items)
        {
        }

        public object ParentItem { get; set; }

        public string PropertyName { get; set; }

        public string IndexerPropertyName { get; set; }

        public T this[string key]
        {
            get
            {
                var property = typeof(T).GetProperty(IndexerPropertyName ?? "Name");
                foreach (var item in this)
                {
                    if (item != null && Equals(property.GetValue(item), key))
                    {
                        return item;
                    }
                }

                return default(T);
            }
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }
    }
}
