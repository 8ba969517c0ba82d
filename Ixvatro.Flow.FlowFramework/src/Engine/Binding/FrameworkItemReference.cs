/*
 * Records one edge from a referencing item to a referenced item, keyed by property name and an
 * optional collection index, and can retarget that edge through reflection.
 */
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Flow.FlowFramework.Engine.Binding
{
    /// <summary>One use of a referenceable item: which item refers to it, through which property.</summary>
    public class FrameworkItemReference
    {
        public FrameworkItemReference(IFrameworkItem referencingItem, string propertyName, IReferenceableItem referencedItem, int collectionIndex = -1)
        {
            ReferencingItem = referencingItem;
            PropertyName = propertyName;
            ReferencedItem = referencedItem;
            CollectionIndex = collectionIndex;
        }

        public IFrameworkItem ReferencingItem { get; private set; }

        public string PropertyName { get; private set; }

        public IReferenceableItem ReferencedItem { get; private set; }

        public int CollectionIndex { get; private set; }

        /// <summary>Points the referencing property at another item.</summary>
        public void RedirectReference(IReferenceableItem newItem)
        {
            // GetProperty with just a name finds only public properties and matches the name
            // case-sensitively.
            var property = ReferencingItem.GetType().GetProperty(PropertyName);
            // Nothing changes, ReferencedItem included, when the property is missing, read-only,
            // or of a type that newItem does not fit; IsInstanceOfType is false for null, so a
            // null newItem is ignored too.
            if (property != null && property.CanWrite && property.PropertyType.IsInstanceOfType(newItem))
            {
                property.SetValue(ReferencingItem, newItem);
                ReferencedItem = newItem;
            }
        }
    }
}
