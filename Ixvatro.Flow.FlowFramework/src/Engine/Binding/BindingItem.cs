/*
 * Holds what is needed to resolve one name reference later: the markup node it came from, the item
 * and property to set, its file and its positions. XValue, LineNumber and LinePosition are read
 * from that node each time they are asked for, so they follow edits to it.
 */
using System.Xml;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Flow.FlowFramework.Engine.Binding
{
    /// <summary>
    /// A reference by name read from the markup (XObject, usually a "...Name" attribute), waiting to
    /// be bound to the property PropertyName of ParentItem.
    /// </summary>
    public class BindingItem
    {
        public BindingItem(string propertyName, string friendlyTypeName, bool addToHeadOfCollectionByDefault, bool disableXObjectRebinding, XObject xObject, IFrameworkItem parentItem, BimlFile file, int index = 0, int collectionIndex = -1)
        {
            PropertyName = propertyName;
            FriendlyTypeName = friendlyTypeName;
            AddToHeadOfCollectionByDefault = addToHeadOfCollectionByDefault;
            DisableXObjectRebinding = disableXObjectRebinding;
            XObject = xObject;
            ParentItem = parentItem;
            File = file;
            // Index defaults to 0 and CollectionIndex to -1; the constructor stores both without
            // checking them.
            Index = index;
            CollectionIndex = collectionIndex;
        }

        public string PropertyName { get; private set; }

        public string FriendlyTypeName { get; private set; }

        public bool AddToHeadOfCollectionByDefault { get; private set; }

        public bool DisableXObjectRebinding { get; private set; }

        public XObject XObject { get; private set; }

        /// <summary>The name the reference gives: the attribute's value or the element's text.</summary>
        public string XValue
        {
            // An element yields the concatenated text of all its descendants; any other node kind,
            // or a null XObject, yields null.
            get { return XObject is XAttribute attribute ? attribute.Value : (XObject as XElement)?.Value; }
        }

        /// <summary>
        /// The only settable member, so the target item can be changed after the reference is
        /// recorded.
        /// </summary>
        public IFrameworkItem ParentItem { get; set; }

        public BimlFile File { get; private set; }

        public int Index { get; private set; }

        public int CollectionIndex { get; private set; }

        public int LineNumber
        {
            // Every XObject implements IXmlLineInfo, so this gives 0 only for a null XObject or
            // for a node loaded without line information.
            get { return (XObject as IXmlLineInfo)?.LineNumber ?? 0; }
        }

        public int LinePosition
        {
            get { return (XObject as IXmlLineInfo)?.LinePosition ?? 0; }
        }
    }
}
