using System;

namespace Ixvatro.Flow.FlowFramework.Model
{
    /// <summary>Walks of the model tree upward from an item.</summary>
    public static class FrameworkItemExtensions
    {
        /// <summary>
        /// The item itself or its nearest ancestor that is a <typeparamref name="T"/> (and, when
        /// attributeType is given, whose type carries that attribute); null when there is none.
        /// </summary>
        public static T FirstThisOrParent<T>(this IFrameworkItem item, Type attributeType = null) where T : class
        {
            for (var current = item; current != null; current = current.ParentItem)
            {
                if (current is T match && (attributeType == null || Attribute.IsDefined(current.GetType(), attributeType)))
                {
                    return match;
                }
            }

            return null;
        }

        public static T FirstParent<T>(this IFrameworkItem item, Type attributeType = null) where T : class
        {
            return item?.ParentItem?.FirstThisOrParent<T>(attributeType);
        }
    }
}
