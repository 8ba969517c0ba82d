/*
 * Supplies the common base for the Data Factory model nodes: a tree node tied to its parent, which
 * fills the framework item contract mostly with empty defaults, duplicates itself through the
 * symbol table, and renders itself as JSON members and as Biml XML. JSON goes into a shared
 * StringBuilder together with a ref flag that says whether a comma must come before the next
 * member. Every helper sets the flag after it writes, so members can be chained in any order and
 * skipped values leave no stray commas. Derived nodes override GetJson, call the base first so
 * that override properties lead, and then append their own members. NamedItem adds the name
 * member, copies the name on duplication and compares nodes by name.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Text;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.AdfEmitter.Model
{
    /// <summary>
    /// Base of the Data Factory JSON model: a tree of nodes, each knowing its parent, that write
    /// themselves as JSON members (GetJson appends "name": value pairs without the outer braces)
    /// and as Biml fragments. The generated model classes override the virtual members for their
    /// own properties and call the base first.
    /// </summary>
    public abstract class AstNode : VulcanNotifyPropertyChanged, IFrameworkItem, IPropertyChangeNotificationTarget
    {
        /// <summary>
        /// Fixed at construction, so a node cannot be moved to another parent; BimlFile and
        /// TreeDepth are both derived from it.
        /// </summary>
        private readonly IFrameworkItem _parentItem;

        protected AstNode(IFrameworkItem parentItem)
        {
            _parentItem = parentItem;
            // Both are set here so that later code can read XmlMapping and write into ObjectTag
            // without null checks.
            XmlMapping = new XmlMapping(null, null, null);
            ObjectTag = new Dictionary<string, object>();
        }

        #region Tree

        public IFrameworkItem ParentItem
        {
            get { return _parentItem; }
        }

        public XmlMapping XmlMapping { get; set; }

        public BimlFile BimlFile
        {
            // Null for a node without a parent; otherwise the parent's answer, so a whole subtree
            // reports the file of its ancestors.
            get { return _parentItem?.BimlFile; }
        }

        /// <summary>Values kept beside the node for later steps (e.g. the raw URL of a Key Vault).</summary>
        public Dictionary<string, object> ObjectTag { get; private set; }

        public IPropertyChangeNotificationTarget PropertyChangeNotificationTarget { get; set; }

        public virtual IScopeBoundary ScopeBoundary
        {
            get { return this.FirstParent<IScopeBoundary>(); }
        }

        public string ItemLabel
        {
            get
            {
                // Uses the nearest named item, starting with this node, so an unnamed child is
                // labelled with the name of its closest named ancestor. The type name is used only
                // when there is none.
                var named = this.FirstThisOrParent<INamedItem>();
                return named == null ? FriendlyTypeName : named.Name;
            }
        }

        public int TreeDepth
        {
            // A node without a parent is at depth 0, its child at 1, a grandchild at 2, and so on
            // up the parent chain.
            get { return _parentItem == null ? 0 : _parentItem.TreeDepth + 1; }
        }

        public static string FriendlyTypeNameStatic
        {
            get { return "AstNode"; }
        }

        public virtual string FriendlyTypeName
        {
            get { return GetType().Name; }
        }

        /// <summary>
        /// The base exposes no properties by name, so ForceNotifyPropertyChanged sends null as the
        /// new value unless a derived node overrides this.
        /// </summary>
        public virtual object GetPropertyValue(string propertyName)
        {
            return null;
        }

        public virtual VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            return new VulcanCollection<IFrameworkItem>();
        }

        public virtual IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary>();
        }

        public virtual IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            return new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
        }

        void IFrameworkItem.ForceNotifyPropertyChanged(string propertyName)
        {
            // Raises the change with null as the old value and the current value from
            // GetPropertyValue as the new one.
            VulcanOnPropertyChanged(propertyName, null, GetPropertyValue(propertyName));
        }

        public virtual void NotifySingletonPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            PropertyChangeNotificationTarget?.NotifySingletonPropertyChanged(sender, e);
        }

        public virtual void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
            // Raises the collection change on this node first, then forwards it to the
            // notification target when one is set.
            VulcanOnCollectionPropertyChanged(propertyName, e);
            PropertyChangeNotificationTarget?.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }

        public virtual void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Copying and merging always throw for this model, whatever item is passed.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        public virtual void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        public virtual bool StructureEquals(object value)
        {
            // At this level, two nodes are structurally equal only when both have exactly the same
            // runtime type; null never matches.
            return value != null && value.GetType() == GetType();
        }

        public static object GetDefaultValue(string propertyName)
        {
            return null;
        }

        public static T GetDefaultValue<T>(string propertyName)
        {
            // The base default is always null, which casts to null for reference and nullable
            // types.
            return (T)GetDefaultValue(propertyName);
        }

        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            return null;
        }

        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            return new List<PropertyInfo>();
        }

        #endregion

        #region Duplicate

        public virtual IFrameworkItem Duplicate()
        {
            // All overloads funnel into Duplicate(parentItem, mapping). Without arguments, the
            // copy keeps this node's parent and starts from a new, empty mapping.
            return Duplicate(ParentItem);
        }

        public virtual IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }

        public virtual IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        public virtual IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The symbol table fills the mapping from each source item to its duplicate, so the
            // copy of this node already exists when DuplicateInto runs and is found with this node
            // as the key.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        public virtual void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Only AstNode targets receive tags. Keys are set one by one and overwrite tags the
            // target already has, and the copy holds the same value objects as the source.
            var target = targetItem as AstNode;
            if (target != null)
            {
                foreach (var pair in ObjectTag)
                {
                    target.ObjectTag[pair.Key] = pair.Value;
                }
            }
        }

        public virtual IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Creates an empty instance of the same runtime type through a constructor that takes
            // the parent. A derived type without such a constructor makes Activator throw.
            return (IFrameworkItem)Activator.CreateInstance(GetType(), parentItem);
        }

        #endregion

        #region JSON Export

        /// <summary>
        /// The Data Factory form: camel-case names, no Biml bookkeeping, and nothing left at its
        /// default, null or empty.
        /// </summary>
        public void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma)
        {
            // Only camelCaseNames is true. The comma flag is shared with the caller, so after this
            // call it tells the next member whether anything was written.
            GetJson(builder, overrideProperties, ref includeLeadingComma, false, false, true, false, false, false, false);
        }

        /// <summary>
        /// Writes the override properties (raw JSON values keyed by member name, e.g. an ARM
        /// wrapper's type and dependsOn) and, when asked, the object type; derived nodes add theirs.
        /// </summary>
        public virtual void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // The base itself ignores includeGuid, includeScopedName, includeDefaultValues,
            // includeNullValues and includeEmptyCollections; it only passes them on for derived
            // nodes to use.
            if (includeObjectType)
            {
                builder.AppendFormat("{0}\"bimlObjectType\": \"{1}\"", includeLeadingComma ? "," : string.Empty, GetType().Name);
                includeLeadingComma = true;
            }

            if (overrideProperties != null)
            {
                // Override values are inserted verbatim as JSON, so a string value must already
                // carry its quotes. Entries with a null value are skipped entirely, and keys are
                // written unescaped.
                foreach (var pair in overrideProperties.Where(p => p.Value != null))
                {
                    builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, pair.Key, pair.Value);
                    includeLeadingComma = true;
                }
            }
        }

        /// <summary>"name": "value", left out when the value is null.</summary>
        protected static void WriteString(StringBuilder builder, string name, string value, ref bool includeLeadingComma)
        {
            if (value != null)
            {
                // Example: name "type" and value Copy, with a comma pending, append ,"type":
                // "Copy". The value is escaped but the name is not, so names must be plain text.
                builder.AppendFormat("{0}\"{1}\": \"{2}\"", includeLeadingComma ? "," : string.Empty, name, value.JsonEscape());
                includeLeadingComma = true;
            }
        }

        /// <summary>"name": { members of the node }, left out when the node is null.</summary>
        protected static void WriteObject(StringBuilder builder, string name, AstNode node, ref bool includeLeadingComma)
        {
            if (node != null)
            {
                // The nested object starts its own comma chain, so its first member gets no
                // leading comma; the outer flag is set only after the closing brace.
                var inner = false;
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, name);
                // The short overload is used, so nested nodes always get camel-case names and no
                // override properties.
                node.GetJson(builder, null, ref inner);
                builder.Append(" }");
                includeLeadingComma = true;
            }
        }

        /// <summary>"name": [ items ], left out when there are none. Type properties write their value, other nodes an object.</summary>
        protected static void WriteArray<T>(StringBuilder builder, string name, IEnumerable<T> items, ref bool includeLeadingComma) where T : AstNode
        {
            // A null or empty collection writes nothing at all, not an empty array.
            if (items != null && items.Any())
            {
                builder.AppendFormat("{0}\"{1}\": [ ", includeLeadingComma ? "," : string.Empty, name);
                var first = true;
                foreach (var item in items)
                {
                    builder.Append(first ? string.Empty : ",");
                    first = false;
                    // A type property writes itself through WriteValue instead of being wrapped in
                    // braces; any other node becomes an object of its members.
                    if (item is TypePropertyBase typeProperty)
                    {
                        typeProperty.WriteValue(builder);
                    }
                    else
                    {
                        var inner = false;
                        builder.Append("{ ");
                        item.GetJson(builder, null, ref inner);
                        builder.Append(" }");
                    }
                }

                builder.Append(" ]");
                includeLeadingComma = true;
            }
        }

        /// <summary>"typeProperties": { members, then the raw ones }, left out when there are neither.</summary>
        protected static void WriteTypeProperties(StringBuilder builder, TypeProperties typeProperties, string rawJsonTypeProperties, ref bool includeLeadingComma)
        {
            // A TypeProperties that is set but empty still writes an empty typeProperties object.
            // A blank raw string with no TypeProperties writes nothing.
            if (typeProperties != null || !string.IsNullOrWhiteSpace(rawJsonTypeProperties))
            {
                var inner = false;
                builder.AppendFormat("{0}\"typeProperties\": {{ ", includeLeadingComma ? "," : string.Empty);
                typeProperties?.GetJson(builder, null, ref inner);
                AppendRawJson(builder, rawJsonTypeProperties, ref inner);
                builder.Append(" }");
                includeLeadingComma = true;
            }
        }

        /// <summary>
        /// Appends raw JSON members given by the user ("a": 1, "b": 2, with or without the braces
        /// of an object) after the generated ones, so the parse that follows lets them win.
        /// </summary>
        protected static void AppendRawJson(StringBuilder builder, string rawJson, ref bool includeLeadingComma)
        {
            // Example: { "a": 1 } is trimmed to "a": 1 and appended after a comma when members
            // were already written. Null or blank text appends nothing. Only one pair of outer
            // braces is stripped, and the text is not checked as JSON.
            var members = rawJson == null ? string.Empty : rawJson.Trim();
            if (members.StartsWith("{") && members.EndsWith("}"))
            {
                members = members.Substring(1, members.Length - 2).Trim();
            }

            if (members.Length > 0)
            {
                builder.Append(includeLeadingComma ? "," : string.Empty).Append(members);
                includeLeadingComma = true;
            }
        }

        #endregion

        #region BIML Fragments

        public virtual string GetSchemaLocalName()
        {
            // Uses the mapping's XML element name when it has one, otherwise the runtime type
            // name.
            return XmlMapping.XmlElementName ?? GetType().Name;
        }

        /// <summary>
        /// Writes the element with its attributes and self-closes it when the node reports no
        /// children. Otherwise the children are written one indent level deeper, and the closing
        /// tag goes at the original indent.
        /// </summary>
        public virtual void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            string localName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", localName);
            GetBimlAttributeFragment(builder);
            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }

            builder.AppendLine(">");
            GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", localName);
        }

        protected virtual void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
        }

        /// <summary>
        /// GetBimlFragment ignores this return value; HasAnyBimlChildNodes alone chooses between
        /// the self-closing and the open form, so a derived node must override both together.
        /// </summary>
        protected virtual bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            return false;
        }

        protected virtual bool HasAnyBimlChildNodes()
        {
            return false;
        }

        #endregion
    }

    /// <summary>A model node with a name.</summary>
    public abstract class NamedItem : AstNode, INamedItem
    {
        protected NamedItem(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public virtual string Name { get; set; }

        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // The name is written after the override properties. With includeNullValues, a missing
            // name is written as the JSON literal null, and camelCaseNames chooses between name
            // and Name.
            if (Name != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "name" : "Name", Name == null ? "null" : "\"" + Name.JsonEscape() + "\"");
                includeLeadingComma = true;
            }
        }

        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base copies the tags first, then the name is copied; the cast throws if the
            // target is not a NamedItem.
            base.DuplicateInto(targetItem, duplicateMapping);
            ((NamedItem)targetItem).Name = Name;
        }

        public override bool StructureEquals(object value)
        {
            // The base check requires the same runtime type, so the cast always succeeds here.
            // Names are compared with ordinal string equality, so two null names are equal.
            return base.StructureEquals(value) && ((NamedItem)value).Name == Name;
        }

        public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Maps the lower-case XML path name to the Name property and passes every other path
            // to the base, which returns null.
            return input == "name" ? typeof(NamedItem).GetProperty("Name") : AstNode.GetReflectionInfoFromXmlParsePath(input);
        }
    }
}
