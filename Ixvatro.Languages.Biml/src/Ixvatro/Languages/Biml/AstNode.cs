/*
 * The base of every Biml node, holding the parent, Guid, XmlMapping and file state shared by every
 * node. It provides tree walking, labels, property access by name, copy, merge, duplication,
 * structural equality and JSON output, all driven by reflection over NodeBindings for the runtime
 * type. The constructor creates every list property, so later code casts lists without null
 * checks. Duplicate first has the symbol table build a map from each source item to its duplicate.
 * DuplicateInto then copies values into the mapped node and duplicates child nodes through that
 * same map.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Languages.Biml
{
    /// <summary>
    /// The base of every Biml AST node. A node class declares its markup with [AstXNameBinding] on
    /// its properties; this base parses, binds, duplicates and writes those properties by
    /// reflection (AstNode.Parsing.cs, AstNode.Biml.cs), so a node class only declares them. A
    /// generated node class overrides the members for its own properties and calls the base for
    /// the rest; the base then leaves the properties of every class that overrides the member alone.
    /// A compact node class:
    /// <code>
    /// [AstXNameBinding("AzureSqlTable")]                       // element name (default: class name without Ast/Node)
    /// public class AstAdfAzureSqlTableDatasetNode : AstAdfRelationalDatasetBaseNode
    /// {
    ///     public AstAdfAzureSqlTableDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    ///     public const string TableDefaultValue = null;
    ///     [AstXNameBinding("Table")] public string Table { get; set; } = TableDefaultValue;              // attribute
    ///     [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; } // reference by scoped name
    ///     [AstXNameBinding("Schedule")] public AstAdfScheduleNode Schedule { get; set; }                 // child element
    ///     [AstXNameBinding("Parameter")] public VulcanCollection&lt;AstAdfParameterNode&gt; Parameters { get; private set; } // &lt;Parameters&gt;&lt;Parameter/&gt;...
    ///     [AstXNameBinding("__self")] public string Text { get; set; }                                  // element text
    /// }
    /// </code>
    /// </summary>
    public abstract partial class AstNode : VulcanNotifyPropertyChanged, IBindableItem, IPropertyChangeNotificationTarget
    {
        /// <summary>
        /// Stays null unless a derived node sets it, in which case the parent chain is no longer
        /// searched.
        /// </summary>
        private IScopeBoundary _scopeBoundary;

        protected AstNode(IFrameworkItem parentItem)
        {
            ParentItem = parentItem;
            // Every instance gets a new Guid, so a duplicate or husk never shares the source's
            // Guid.
            Guid = Guid.NewGuid();
            // Index -1 marks a node that is not a list item until ParseChildNode or a caller sets
            // it.
            XmlMapping = new XmlMapping(this, null, -1);
            // NodeBindings uses the runtime type, so a derived class's lists already exist before
            // its own constructor body runs.
            foreach (var binding in NodeBindings.Get(GetType()).Lists)
            {
                binding.CreateList(this);
            }
        }

        #region Properties

        [Browsable(false)]
        public IFrameworkItem ParentItem { get; set; }

        public Guid Guid { get; private set; }

        [Browsable(false)]
        public XmlMapping XmlMapping { get; set; }

        [Browsable(false)]
        public BimlFile BimlFile { get; set; }

        [Browsable(false)]
        public bool ForceDisableIncrementalChangeTracking { get; set; }

        [Browsable(false)]
        public IPropertyChangeNotificationTarget PropertyChangeNotificationTarget { get; set; }

        /// <summary>The Tag, Description and other annotations of the node.</summary>
        [AstXNameBinding("Annotation")]
        public VulcanCollection<AstAnnotationNode> Annotations { get; private set; }

        /// <summary>The nearest scope boundary above the node, unless a node sets another one (an imported scope).</summary>
        [Browsable(false)]
        public virtual IScopeBoundary ScopeBoundary
        {
            // Computed on every read, so moving a node under another parent changes its boundary
            // unless one was set.
            get { return _scopeBoundary ?? this.FirstParent<IScopeBoundary>(); }
            protected set { _scopeBoundary = value; }
        }

        /// <summary>The scoped name of the nearest named node (itself included) plus the unnamed steps below it.</summary>
        [Browsable(false)]
        public string ItemLabel
        {
            get
            {
                var named = this as IReferenceableItem;
                if (named != null && !string.IsNullOrEmpty(named.ScopedName))
                {
                    return named.ScopedName;
                }

                var label = "<Unnamed " + FriendlyTypeName + ">";
                // An unnamed AstAdfScheduleNode under a node whose ScopedName is P.D gives
                // "P.D.<Unnamed AdfSchedule>". Directly under a root item, or with no parent, only
                // "<Unnamed AdfSchedule>" is returned.
                return ParentItem == null || ParentItem is IRootItem ? label : ParentItem.ItemLabel + "." + label;
            }
        }

        public int TreeDepth
        {
            // A node without a parent has depth 0, and its child has depth 1.
            get { return ParentItem == null ? 0 : ParentItem.TreeDepth + 1; }
        }

        public static string FriendlyTypeNameStatic
        {
            get { return "Node"; }
        }

        /// <summary>The class name without its "Ast" prefix and "Node" suffix (AstAdfLogSettingsNode: AdfLogSettings).</summary>
        [Browsable(false)]
        public virtual string FriendlyTypeName
        {
            // The runtime type is used, so each subclass gets its own friendly name.
            get { return StripAstNode(GetType().Name); }
        }

        #endregion

        #region Tree

        public TAstNode FirstParent<TAstNode>() where TAstNode : class
        {
            return FrameworkItemExtensions.FirstParent<TAstNode>(this);
        }

        public TAstNode FirstThisOrParent<TAstNode>() where TAstNode : class
        {
            return FrameworkItemExtensions.FirstThisOrParent<TAstNode>(this);
        }

        /// <summary>The text of the node's Tag annotation named <paramref name="tag"/>; null when there is none.</summary>
        public string GetTag(string tag)
        {
            // The first Tag annotation with that tag wins. The ?. operator yields null when none
            // matches.
            return Annotations.FirstOrDefault(i => i.AnnotationType == AnnotationType.Tag && i.Tag == tag)?.Text;
        }

        /// <summary>The nodes directly below this one: singleton nodes and list items.</summary>
        public virtual VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            var nodes = new VulcanCollection<IFrameworkItem>();
            // Children are gathered in binding order, singleton nodes and then list items as they
            // come. List items that are not IFrameworkItem are skipped by OfType.
            foreach (var binding in NodeBindings.Get(GetType()).Compact("DefinedAstNodes"))
            {
                if (binding.Kind == BindingKind.Node && binding.Property.GetValue(this) is IFrameworkItem node)
                {
                    nodes.Add(node);
                }
                else if (binding.Kind == BindingKind.List)
                {
                    nodes.AddRange(((IEnumerable<object>)binding.Property.GetValue(this)).OfType<IFrameworkItem>());
                }
            }

            return nodes;
        }

        public virtual IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // Binding looks in one scope, the node's current boundary.
            return new List<IScopeBoundary> { ScopeBoundary };
        }

        public virtual IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            var references = NodeBindings.Get(GetType()).Compact("GetAllItemsReferencedByDefinedSuccessors")
                .Where(i => i.Kind == BindingKind.Reference && i.Property.GetValue(this) != null)
                .Select(i => new Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>(this, i.Property.Name, (IReferenceableItem)i.Property.GetValue(this)));
            // This node's own non-null references come first, followed by those of each child
            // found by DefinedAstNodes, depth first. Each tuple holds the referring node, the
            // property name and the target.
            return references.Concat(DefinedAstNodes().OfType<AstNode>().SelectMany(i => i.GetAllItemsReferencedByDefinedSuccessors())).ToList();
        }

        #endregion

        #region Properties by name

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual object GetPropertyValue(string propertyName)
        {
            // Looks up a public property by name through reflection. An unknown name yields null
            // instead of throwing.
            return GetType().GetProperty(propertyName)?.GetValue(this);
        }

        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            return null;
        }

        public static object GetDefaultValue(string propertyName)
        {
            return null;
        }

        public static T GetDefaultValue<T>(string propertyName)
        {
            return (T)GetDefaultValue(propertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual void ForceNull(string propertyName, int collectionIndex)
        {
            // List properties are excluded, and a name with no matching binding changes nothing.
            var binding = NodeBindings.Get(GetType()).Compact("ForceNull").FirstOrDefault(i => i.Property.Name == propertyName && i.Kind != BindingKind.List);
            binding?.Property.SetValue(this, null);
        }

        #endregion

        #region Validation

        public virtual void Validate(ValidationReporter validationReporter)
        {
            // Validation consists only of the CustomValidate hook, which subclasses override.
            CustomValidate(validationReporter);
        }

        public virtual void CustomValidate(ValidationReporter validationReporter)
        {
        }

        #endregion

        #region Change notification

        // Writing edits back into the XML is not part of a build: XmlMapping.IsMappingComplete stays
        // false, so the generated nodes never call these.
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual void EmitXmlForAction(AstEnginePropertyAction action)
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual void EmitXmlForProperty(string propertyName, int index)
        {
        }

        void IFrameworkItem.ForceNotifyPropertyChanged(string propertyName)
        {
            // The old value is passed as null, and the current value is read by name.
            VulcanOnPropertyChanged(propertyName, null, GetPropertyValue(propertyName));
        }

        public void NotifySingletonPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Notifications are forwarded only when a target has been set and are dropped
            // otherwise.
            PropertyChangeNotificationTarget?.NotifySingletonPropertyChanged(sender, e);
        }

        public virtual void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
            PropertyChangeNotificationTarget?.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }

        #endregion

        #region Copy, merge and duplication

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // A shallow copy: child nodes and list items end up as the same instances in both
            // nodes.
            CopyCompactProperties(frameworkItem, "CopyFrom", false, null);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            CopyCompactProperties(frameworkItem, "MergeFrom", false, null);
        }

        public virtual IFrameworkItem Duplicate()
        {
            // The duplicate keeps the source's parent.
            return Duplicate(ParentItem);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }

        public virtual IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The symbol table fills the map with an entry for this node and its definitions
            // before any values are copied.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // Values are copied into the mapped duplicate, and child nodes are duplicated through
            // the same map.
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        /// <summary>Copies the values into <paramref name="targetItem"/>; child nodes are duplicated under it.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            ((AstNode)targetItem).CopyCompactProperties(this, "DuplicateInto", true, duplicateMapping);
        }

        /// <summary>A new node of the same type and element name, without values.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // The node class must have a constructor that takes the parent. Only the property and
            // element names carry over, so the husk writes back under the same element.
            var husk = (AstNode)Activator.CreateInstance(GetType(), parentItem);
            husk.XmlMapping.PropertyName = XmlMapping.PropertyName;
            husk.XmlMapping.XmlElementName = XmlMapping.XmlElementName;
            return husk;
        }

        protected static AstNode InstantiateForMerge(Type type, IFrameworkItem parentItem, BimlFile bimlFile, bool forceDisableIncrementalChangeTracking)
        {
            var node = (AstNode)Activator.CreateInstance(type, parentItem);
            node.BimlFile = bimlFile;
            node.ForceDisableIncrementalChangeTracking = forceDisableIncrementalChangeTracking;
            return node;
        }

        /// <summary>Copies the bound properties the base handles for <paramref name="memberName"/> from <paramref name="source"/>.</summary>
        private void CopyCompactProperties(IFrameworkItem source, string memberName, bool duplicateChildren, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            var sourceNode = source as AstNode;
            if (sourceNode == null)
            {
                return;
            }

            // Bindings come from the source type and are filtered to properties declared on this
            // node's type or its bases. Copying from a subtype into a base type therefore
            // transfers only the shared properties.
            foreach (var binding in NodeBindings.Get(sourceNode.GetType()).Compact(memberName).Where(i => i.Property.DeclaringType.IsInstanceOfType(this)))
            {
                var value = binding.Property.GetValue(sourceNode);
                if (binding.Kind == BindingKind.List)
                {
                    var list = (System.Collections.IList)binding.Property.GetValue(this);
                    // The target list is cleared first, so it ends up matching the source instead
                    // of accumulating items.
                    list.Clear();
                    foreach (var item in (System.Collections.IList)value)
                    {
                        // When duplicating, child nodes are duplicated under this node. Scalar
                        // items are copied as they are.
                        list.Add(item is AstNode child ? (duplicateChildren ? child.Duplicate(this, duplicateMapping) : child) : item);
                    }
                }
                else if (binding.Property.CanWrite)
                {
                    // Only Node bindings are duplicated, so a reference still points at the
                    // original target. Read-only singleton properties are skipped.
                    binding.Property.SetValue(this, binding.Kind == BindingKind.Node && duplicateChildren && value is AstNode node ? node.Duplicate(this, duplicateMapping) : value);
                }
            }
        }

        public virtual bool StructureEquals(object value)
        {
            var other = value as AstNode;
            // Both nodes must have exactly the same type, and only scalar and element-text values
            // are compared, with Equals. Name, references, child nodes and lists are ignored, so
            // two nodes differing only in Name compare equal.
            return other != null && other.GetType() == GetType()
                && NodeBindings.Get(GetType()).Compact("StructureEquals").Where(i => (i.Kind == BindingKind.Scalar || i.Kind == BindingKind.Self) && i.Property.Name != "Name").All(i => Equals(i.Property.GetValue(this), i.Property.GetValue(other)));
        }

        #endregion

        #region JSON

        /// <summary>Writes the node's properties as JSON members; generated nodes override one of the two forms and call the base, which hands on to the other form once.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // Members are written in a fixed order: ObjectType, Guid and ScopedName when
            // requested, then the bound scalar, reference and text values.
            var values = new List<KeyValuePair<string, object>>();
            if (includeObjectType)
            {
                values.Add(new KeyValuePair<string, object>("ObjectType", FriendlyTypeName));
            }

            if (includeGuid)
            {
                values.Add(new KeyValuePair<string, object>("Guid", Guid.ToString()));
            }

            if (includeScopedName && this is IReferenceableItem referenceable)
            {
                values.Add(new KeyValuePair<string, object>("ScopedName", referenceable.ScopedName));
            }

            foreach (var binding in NodeBindings.Get(GetType()).Compact("GetJson").Where(i => i.Kind != BindingKind.List && i.Kind != BindingKind.Node))
            {
                var value = binding.Property.GetValue(this);
                // A referenced item is written as its scoped name, not as a nested object.
                value = value is IReferenceableItem item ? item.ScopedName : value;
                // A null value is written only when includeNullValues is set, and a default value
                // only when includeDefaultValues is set.
                if ((value != null || includeNullValues) && (includeDefaultValues || !binding.IsDefault(value)))
                {
                    values.Add(new KeyValuePair<string, object>(binding.Property.Name, value));
                }
            }

            foreach (var pair in values)
            {
                // Only the first character is lowered, so ScopedName becomes scopedName.
                var name = camelCaseNames ? char.ToLowerInvariant(pair.Key[0]) + pair.Key.Substring(1) : pair.Key;
                // Null becomes null and a bool becomes true or false. Every other value is written
                // as a quoted string in the invariant culture, so the number 3.5 comes out as
                // "3.5".
                var text = pair.Value == null ? "null" : pair.Value is bool flag ? (flag ? "true" : "false") : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(Convert.ToString(pair.Value, System.Globalization.CultureInfo.InvariantCulture)) + "\"";
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, name, text);
                // The ref flag is left true, so members the caller appends afterwards start with a
                // comma.
                includeLeadingComma = true;
            }
        }

        #endregion

        internal static string StripAstNode(string name)
        {
            var start = name.StartsWith("Ast", StringComparison.Ordinal) ? 3 : 0;
            var end = name.EndsWith("Node", StringComparison.Ordinal) ? name.Length - 4 : name.Length;
            // For AstAdfLogSettingsNode, start is 3 and end is 21 - 4 = 17, giving AdfLogSettings.
            // For AstNode, start and end are both 3, so the name is returned unchanged.
            return end > start ? name.Substring(start, end - start) : name;
        }
    }
}
