/*
 * Adds a name to a model node and keeps track of the other nodes that point at it. The name is
 * written into JSON right after the annotations and into Biml as a Name attribute, is copied into
 * duplicates, and takes part in structural comparison. Referrers are stored as pairs of item and
 * property name, added by Reference and removed by Unreference; the symbol and scope hooks here do
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
    /// <summary>
    /// A tabular model node with a name, written as "name" in JSON and Name in Biml. Other nodes
    /// point at it by reference; the referrers are counted per property.
    /// </summary>
    public abstract class NamedItem : AstNode, IReferenceableItem, INamedItem
    {
        private string _name;
        /// <summary>
        /// The list allows repeats: if the same item and property refer here twice, the pair is
        /// stored twice, and each Unreference removes only one copy.
        /// </summary>
        private readonly List<Tuple<IFrameworkItem, string>> _referrers = new List<Tuple<IFrameworkItem, string>>();

        protected NamedItem(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Name", PropertyRole.Default, SchemaType.Attribute, false)]
        public string Name
        {
            get { return _name; }
            set
            {
                // The name changes only when the node is writable, or when writes to read-only
                // nodes are allowed globally, and the new value differs; setting the same name
                // raises no event.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) && _name != value)
                {
                    var oldValue = _name;
                    _name = value;
                    // The change event is raised before the notification target is told, and the
                    // target is told only when one is set.
                    VulcanOnPropertyChanged("Name", oldValue, _name);
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Name"));
                    }
                }
            }
        }

        public string ScopedName
        {
            // The scoped name is the plain name with no parent prefix, so two items with the same
            // name under different parents have the same scoped name.
            get { return Name; }
        }

        /// <summary>The items that point at this one, with the property they point from.</summary>
        public IEnumerable<Tuple<IFrameworkItem, string>> Referrers
        {
            get { return _referrers; }
        }

        public bool Reference(IFrameworkItem frameworkItem, string propertyName)
        {
            // Adding a pair always succeeds, even when the same pair is already in the list.
            _referrers.Add(Tuple.Create(frameworkItem, propertyName));
            return true;
        }

        public bool Unreference(IFrameworkItem frameworkItem, string propertyName)
        {
            // A new tuple with the same item and property matches a stored pair, because
            // System.Tuple compares its parts; the result is false when no such pair is stored.
            return _referrers.Remove(Tuple.Create(frameworkItem, propertyName));
        }

        public void DefineSymbol()
        {
        }

        public void Undefine()
        {
        }

        public void NotifyScopeBoundaryScopedNameChanged(string oldScopedName, string newScopedName)
        {
        }

        public void NotifyScopeBoundaryItemLabelChanged(string oldItemLabel, string newItemLabel)
        {
        }

        public override object GetPropertyValue(string propertyName)
        {
            // "Name" is handled here; any other name goes to the base, which knows only
            // "Annotations".
            return propertyName == "Name" ? Name : base.GetPropertyValue(propertyName);
        }

        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Annotations are copied first and the name after; the name is assigned through the
            // setter, so it does not reach a read-only target.
            base.DuplicateInto(targetItem, duplicateMapping);
            ((NamedItem)targetItem).Name = Name;
        }

        public override bool StructureEquals(object value)
        {
            var item = value as NamedItem;
            // Items match only if both the annotation counts and the names agree; null names count
            // as equal.
            return item != null && base.StructureEquals(item) && item.Name == Name;
        }

        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // A null name is skipped unless null values are requested, in which case it is written
            // as "name": null; for example, "Sales" gives ,"name": "Sales" when something was
            // written before it.
            if (Name != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "name" : "Name", Name == null ? "null" : "\"" + Name.JsonEscape() + "\"");
                includeLeadingComma = true;
            }
        }

        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);
            // A null name leaves out the attribute altogether; Biml output has no option for
            // writing null values.
            if (Name != null)
            {
                builder.Append(" Name=\"{0}\"", Name.EscapeXmlAttribute());
            }
        }

        public new static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // "Name" is resolved here and any other path is passed to the base lookup.
            return input == "Name" ? typeof(NamedItem).GetProperty("Name") : AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        public new static object GetDefaultValue(string propertyName)
        {
            return AstNode.GetDefaultValue(propertyName);
        }
    }
}
