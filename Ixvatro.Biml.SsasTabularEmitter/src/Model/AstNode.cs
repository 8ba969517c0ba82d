/*
 * Gives every tabular model node its shared base: a parent link, a new Guid for each instance, an
 * Annotations collection, and the base steps for property lookup, duplication, and JSON and Biml
 * writing. The Biml file, scope boundary, item label and tree depth are not stored; each is worked
 * out by walking up the parent chain. Subclasses override each virtual by calling the base first
 * and then adding their own parts, so annotations always come before other properties in the JSON.
 * Duplication takes two passes: the symbol table first fills a source-to-duplicate mapping, then
 * each source node copies its content into its mapped twin.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
    /// <summary>
    /// Base of the tabular (BIM) model nodes: parent link, XML mapping, annotations, and the
    /// virtual JSON/Biml writers, duplication and binding hooks the generated nodes override. The
    /// model is built by the translators, never parsed, so the hooks only give the base answers.
    /// </summary>
    public abstract class AstNode : VulcanNotifyPropertyChanged, IFrameworkItem
    {
        protected AstNode(IFrameworkItem parentItem)
        {
            // The parent link is set only here, because the setter is private, so a node never
            // moves to another parent after it is built.
            ParentItem = parentItem;
            Guid = Guid.NewGuid();
            // The mapping starts with no values; DuplicateHusk copies its property and element
            // names, and GetSchemaLocalName falls back to the type name while the element name is
            // unset.
            XmlMapping = new XmlMapping(null, null, null);
            // The collection is parented to this node under "Annotations", the same name that
            // GetPropertyValue and GetReflectionInfoFromXmlParsePath answer to.
            Annotations = new VulcanCollection<Annotation>() { ParentItem = this, PropertyName = "Annotations" };
        }

        #region Properties

        public IFrameworkItem ParentItem { get; private set; }

        public XmlMapping XmlMapping { get; private set; }

        public Guid Guid { get; private set; }

        public IPropertyChangeNotificationTarget PropertyChangeNotificationTarget { get; set; }

        public VulcanCollection<Annotation> Annotations { get; private set; }

        public BimlFile BimlFile
        {
            // A root node, with no parent, has no Biml file and returns null.
            get { return ParentItem == null ? null : ParentItem.BimlFile; }
        }

        public virtual IScopeBoundary ScopeBoundary
        {
            get { return ParentItem == null ? null : ParentItem.FirstThisOrParent<IScopeBoundary>(); }
        }

        public string ItemLabel
        {
            // The label joins the parent's label and this node's friendly name with a slash; for
            // example, a parent labelled "Model" gives "Model/AstNode" unless the subclass
            // overrides FriendlyTypeName.
            get { return ParentItem == null ? FriendlyTypeName : ParentItem.ItemLabel + "/" + FriendlyTypeName; }
        }

        public int TreeDepth
        {
            // A root is at depth 0, its child at 1 and a grandchild at 2; each level adds one to
            // its parent's depth.
            get { return ParentItem == null ? 0 : ParentItem.TreeDepth + 1; }
        }

        public static string FriendlyTypeNameStatic
        {
            get { return "AstNode"; }
        }

        public virtual string FriendlyTypeName
        {
            get { return FriendlyTypeNameStatic; }
        }

        public virtual bool IsInBrokenLiveBimlScript
        {
            get { return false; }
            // The setter throws the value away, so the getter always reports false.
            set { }
        }

        #endregion

        #region Framework item members

        public virtual object GetPropertyValue(string propertyName)
        {
            // "Annotations" is the only name known at this level and any other name gives null;
            // subclasses check their own names first and then fall back here, as NamedItem does
            // for "Name".
            return propertyName == "Annotations" ? Annotations : null;
        }

        void IFrameworkItem.ForceNotifyPropertyChanged(string propertyName)
        {
            // The old value is passed as null, so listeners see a change from null to the current
            // value even when nothing changed.
            VulcanOnPropertyChanged(propertyName, null, GetPropertyValue(propertyName));
        }

        public virtual void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
        }

        public virtual void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
        }

        public virtual void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
        }

        public virtual void Validate(ValidationReporter validationReporter)
        {
        }

        public virtual VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            var nodes = new VulcanCollection<IFrameworkItem>();
            // At this level the defined nodes are just the annotations, added to a new collection
            // in their current order.
            foreach (var annotation in Annotations)
            {
                nodes.Add(annotation);
            }

            return nodes;
        }

        public virtual string GetSchemaLocalName()
        {
            // With no element name set, the runtime type name is used; for example, a Table node
            // writes a <Table element.
            return XmlMapping.XmlElementName ?? GetType().Name;
        }

        public virtual IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // The list always has one entry, and that entry is null when the node has no parent.
            return new List<IScopeBoundary> { ScopeBoundary };
        }

        public virtual IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            return new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
        }

        public virtual bool StructureEquals(object value)
        {
            var node = value as AstNode;
            // Only the annotation counts are compared, not the annotations themselves, so two
            // nodes with one different annotation each still compare equal at this level.
            return node != null && node.Annotations.Count == Annotations.Count;
        }

        public virtual void ForceNull(string propertyName, int collectionIndex)
        {
        }

        protected virtual bool BindReference(SymbolTable symbolTable, string propertyName, bool addToHeadOfCollectionByDefault, string value, int index, bool disableXObjectRebinding)
        {
            // Nothing binds at this level; false tells the caller the reference was not bound.
            return false;
        }

        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            return input == "Annotations" ? typeof(AstNode).GetProperty("Annotations") : null;
        }

        public static object GetDefaultValue(string propertyName)
        {
            return null;
        }

        #endregion

        #region Duplication

        public virtual IFrameworkItem Duplicate()
        {
            // Each overload fills in a missing argument and hands on, and all of them end at the
            // four-argument form; this one keeps the node's own parent.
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
            // This call fills the mapping for this node; the next two lines need an entry for this
            // node in it, because Dictionary's indexer throws when the key is absent.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // The content goes into the twin only after the mapping holds the whole subtree, so
            // every nested duplicate can find its own target.
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        public virtual void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            var target = targetItem as AstNode;
            if (target == null)
            {
                // The target must be an AstNode, because its Annotations collection is filled
                // next.
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            foreach (var annotation in Annotations)
            {
                // Each annotation is duplicated under the target and shares the same mapping, so
                // the whole subtree is recorded in one dictionary.
                target.Annotations.Add((Annotation)annotation.Duplicate(target, duplicateMapping));
            }
        }

        public virtual IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // The concrete type needs a public constructor that takes the parent item, as every
            // node shown here has; otherwise creation fails.
            var husk = (AstNode)Activator.CreateInstance(GetType(), parentItem);
            // The husk gets only its XML mapping names and no content; DuplicateInto fills in the
            // rest later.
            husk.XmlMapping.PropertyName = XmlMapping.PropertyName;
            husk.XmlMapping.XmlElementName = XmlMapping.XmlElementName;
            return husk;
        }

        #endregion

        #region Emitters

        /// <summary>
        /// Writes the node's JSON properties (no braces) after whatever the builder holds; a
        /// non-empty annotation list is written as "annotations".
        /// </summary>
        public virtual void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // Annotations are the first property any node writes; the call passes the comma flag
            // on by reference, so later properties know whether a comma is needed.
            AppendJsonList(builder, ref includeLeadingComma, "Annotations", Annotations, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
        }

        /// <summary>Writes one property whose value is already JSON text, camel-casing its name when asked.</summary>
        protected static void AppendJsonValue(StringBuilder builder, ref bool includeLeadingComma, bool camelCaseNames, string name, string jsonValue)
        {
            // The comma goes before the property only when something was already written; for
            // example, with the flag true, "Ordinal", value "2" and camel casing, the output is
            // ,"ordinal": 2.
            builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? char.ToLowerInvariant(name[0]) + name.Substring(1) : name, jsonValue);
            // After any property is written, every later one gets a leading comma.
            includeLeadingComma = true;
        }

        /// <summary>Writes a list property unless it is empty (and empty lists are not asked for).</summary>
        protected static void AppendJsonList<T>(StringBuilder builder, ref bool includeLeadingComma, string name, VulcanCollection<T> items, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // An empty list is skipped unless empty collections are requested; a skipped list
            // leaves the comma flag unchanged.
            if (includeEmptyCollections || items.Count > 0)
            {
                // The bracket is passed as the value so that the list's name and comma are handled
                // like any other property, giving for example "annotations": [.
                AppendJsonValue(builder, ref includeLeadingComma, camelCaseNames, name, "[");
                builder.AppendLine();
                // The shared list writer writes the entries; each call here passes the same output
                // options on to it.
                builder.ProcessJsonPropertyList(false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, items);
                builder.AppendLine("]");
            }
        }

        public virtual void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            var name = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", name);
            GetBimlAttributeFragment(builder);
            // Whether the element has children is decided here; GetBimlChildFragment's return
            // value is ignored, so a subclass that adds child elements must override both methods
            // to agree.
            if (!HasAnyBimlChildNodes())
            {
                // With no children, the element closes itself, for example <Table Name="Sales" />.
                builder.AppendLine(" />");
                return;
            }

            builder.AppendLine(">");
            // Children are indented one level deeper than the element's own tag.
            GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", name);
        }

        protected virtual void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
        }

        protected virtual bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // With no annotations, nothing is written and false is returned, which matches
            // HasAnyBimlChildNodes.
            if (Annotations.Count == 0)
            {
                return false;
            }

            builder.AppendLine(indentCount, "<Annotations>");
            foreach (var annotation in Annotations)
            {
                annotation.GetBimlFragment(builder, indentCount + 1, false);
            }

            builder.AppendLine(indentCount, "</Annotations>");
            return true;
        }

        protected virtual bool HasAnyBimlChildNodes()
        {
            // This must stay true exactly when GetBimlChildFragment writes something, or the
            // closing tag and child elements will not match.
            return Annotations.Count > 0;
        }

        #endregion
    }
}
