/*
 * Represents a translation model node in the framework's item tree, and it owns two child
 * collections: tables and perspectives. Both collections are created at construction with this
 * node as their parent. Changes to them reach NotifyCollectionPropertyChanged, which routes each
 * change to a per-collection handler that stamps the owning property name on new items and
 * forwards the event upward. Duplication takes two phases: the symbol table first builds a
 * source-to-copy mapping, then DuplicateInto attaches each prepared copy to the new node's
 * collections. JSON and Biml output, structural comparison, reference gathering and defined-node
 * listing all handle base data first, then Tables, then Perspectives.
 */
namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Xml.Serialization;
    using Ixvatro.Biml.CoreLowerer.SchemaManagement;
    using Ixvatro.Biml.Extensions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Utility;
    using Ixvatro.Utility.Collections;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.Tuples;
    using Ixvatro.Utility.Xml;
    
    public class ObjectTranslationModel : TranslationBase
    {
        /// <summary>
        /// Created once in InitializeAstNode and never reassigned, so the Tables getter does not
        /// return null after construction.
        /// </summary>
        private VulcanCollection<ObjectTranslationTable> _tables;
        /// <summary>
        /// Same lifecycle as _tables; it backs the Perspectives property.
        /// </summary>
        private VulcanCollection<ObjectTranslationPerspective> _perspectives;
        
        public ObjectTranslationModel(IFrameworkItem parentItem) : 
                base(parentItem)
        {
            // The collections must exist before any getter or override reads them, so every
            // instance starts with empty, parented lists. This includes husks made by
            // DuplicateHusk.
            this.InitializeAstNode();
        }
        
        [AstXNameBinding("Tables", PropertyRole.Implicit, SchemaType.Collection, true)]
        public VulcanCollection<ObjectTranslationTable> Tables
        {
            get
            {
                return this._tables;
            }
        }
        
        /// <summary>
        /// The bound XML name here is the singular "Perspective", which is the element segment
        /// GetReflectionInfoFromXmlParsePath expects under "Perspectives".
        /// </summary>
        [AstXNameBinding("Perspective", PropertyRole.Implicit, SchemaType.Collection, true)]
        public VulcanCollection<ObjectTranslationPerspective> Perspectives
        {
            get
            {
                return this._perspectives;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Any name not matched here falls through to the base lookup, so a new collection
            // property needs its own branch here to be reachable by name.
            if ((propertyName == "Tables"))
            {
                return this.Tables;
            }
            if ((propertyName == "Perspectives"))
            {
                return this.Perspectives;
            }
            return base.GetPropertyValue(propertyName);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
            // These are independent ifs rather than else-if. A name matches at most one of them,
            // and the base is notified in every case after the local handler runs.
            if ((propertyName == "Tables"))
            {
                this._tables_CollectionChanged(sender, e);
            }
            if ((propertyName == "Perspectives"))
            {
                this._perspectives_CollectionChanged(sender, e);
            }
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }
        
        private void _tables_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Replace carry new items. Remove, Move and Reset skip the loop, so a
            // Reset, whose NewItems is null, never iterates it.
            if (((e.Action == NotifyCollectionChangedAction.Add) 
                        || (e.Action == NotifyCollectionChangedAction.Replace)))
            {
                foreach (IFrameworkItem item in e.NewItems)
                {
                    // Stamps the owning property name into each new item's XmlMapping, the same
                    // field this class's GetSchemaLocalName reads for itself.
                    item.XmlMapping.PropertyName = "Tables";
                }
            }
            // The local hook runs before the event is forwarded, so listeners on this node see the
            // change before the notification target does.
            this.VulcanOnCollectionPropertyChanged("Tables", e);
            // The target may be absent. When it is present, this node, not the collection, is
            // passed as the sender.
            if ((this.PropertyChangeNotificationTarget != null))
            {
                this.PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Tables", e);
            }
        }
        
        private void _perspectives_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (((e.Action == NotifyCollectionChangedAction.Add) 
                        || (e.Action == NotifyCollectionChangedAction.Replace)))
            {
                foreach (IFrameworkItem item in e.NewItems)
                {
                    // The name written here is the plural property name, not the singular element
                    // name used in the binding attribute.
                    item.XmlMapping.PropertyName = "Perspectives";
                }
            }
            this.VulcanOnCollectionPropertyChanged("Perspectives", e);
            if ((this.PropertyChangeNotificationTarget != null))
            {
                this.PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Perspectives", e);
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Throws on every call, whatever the arguments. Callers wanting a copy can use
            // Duplicate, which builds new nodes instead of filling an existing one.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }
        
        private void InitializeAstNode()
        {
            this._tables = new VulcanCollection<ObjectTranslationTable>();
            // ParentItem and PropertyName tie each collection to this node under the same names
            // the change handlers stamp onto items.
            this._tables.ParentItem = this;
            this._tables.PropertyName = "Tables";
            this._perspectives = new VulcanCollection<ObjectTranslationPerspective>();
            this._perspectives.ParentItem = this;
            this._perspectives.PropertyName = "Perspectives";
        }
        
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            // Builds a fresh list on each call: base nodes first, then tables, then perspectives.
            // The null checks skip a collection that has not been created.
            VulcanCollection<IFrameworkItem> definedNodes = new VulcanCollection<IFrameworkItem>();
            definedNodes.AddRange(base.DefinedAstNodes());
            if ((this._tables != null))
            {
                foreach (IFrameworkItem n in this._tables)
                {
                    definedNodes.Add(n);
                }
            }
            if ((this._perspectives != null))
            {
                foreach (IFrameworkItem n in this._perspectives)
                {
                    definedNodes.Add(n);
                }
            }
            return definedNodes;
        }
        
        public override string GetSchemaLocalName()
        {
            // Yields the element name "Model" only when this node is mapped under a property named
            // "Model"; any other mapping defers to the base. The same type can therefore serialize
            // under different element names.
            if ((this.XmlMapping.PropertyName == "Model"))
            {
                return "Model";
            }
            return base.GetSchemaLocalName();
        }
        
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            List<IScopeBoundary> boundaries = new List<IScopeBoundary>();
            // Returns exactly one boundary, this node's own scope.
            boundaries.Add(this.ScopeBoundary);
            return boundaries;
        }
        
        public override IFrameworkItem Duplicate()
        {
            // All four overloads end in the two-argument form. This one keeps the current parent,
            // so the copy gets the same parent item.
            return this.Duplicate(this.ParentItem);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }
        
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            // A fresh mapping starts an independent duplication, while the overloads taking a
            // mapping let one dictionary collect source-to-copy pairs across calls.
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // DuplicateInto indexes the dictionary directly for this node and each child, so those
            // entries must be present after this call; a missing key makes the indexer throw
            // KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Base state is copied before the target checks below run.
            base.DuplicateInto(targetItem, duplicateMapping);
            if ((targetItem == null))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }
            // IsAssignableFrom also accepts a subclass of this model as the target.
            if (!typeof(ObjectTranslationModel).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }
            ObjectTranslationModel newItem = ((ObjectTranslationModel)(targetItem));
            foreach (ObjectTranslationTable item in this.Tables)
            {
                // Example: for two source tables, copies T1' and T2' are added in source order,
                // and each source table then fills its copy recursively. Each copy is attached
                // before it is filled, so the add handler stamps its mapping name first.
                IFrameworkItem value = duplicateMapping[item];
                newItem.Tables.Add(((ObjectTranslationTable)(value)));
                item.DuplicateInto(value, duplicateMapping);
            }
            foreach (ObjectTranslationPerspective item in this.Perspectives)
            {
                IFrameworkItem value = duplicateMapping[item];
                newItem.Perspectives.Add(((ObjectTranslationPerspective)(value)));
                item.DuplicateInto(value, duplicateMapping);
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // The husk is an empty shell with new, empty collections. Only the mapping names carry
            // over, and the contents are left to DuplicateInto.
            ObjectTranslationModel huskItem = new ObjectTranslationModel(parentItem);
            huskItem.XmlMapping.PropertyName = this.XmlMapping.PropertyName;
            huskItem.XmlMapping.XmlElementName = this.XmlMapping.XmlElementName;
            return huskItem;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // A collection is written when it is non-empty or when empty collections are
            // requested. For example, zero tables with includeEmptyCollections false emits no
            // "tables" key at all.
            if (((includeEmptyCollections || (this.Tables.Count > 0)) 
                        == true))
            {
                // A comma goes before the key only if an earlier property was written. The flag is
                // then set to true so the following property is comma-prefixed.
                builder.AppendFormat("{0}\"{1}\": [", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "tables" : "Tables"));
                builder.AppendLine();
                includeLeadingComma = true;
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.Tables);
                builder.AppendLine("]");
            }
            if (((includeEmptyCollections || (this.Perspectives.Count > 0)) 
                        == true))
            {
                builder.AppendFormat("{0}\"{1}\": [", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "perspectives" : "Perspectives"));
                builder.AppendLine();
                includeLeadingComma = true;
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.Perspectives);
                builder.AppendLine("]");
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Splits on the first slash. A bare name returns the PropertyInfo,
            // "Collection/Element" returns the child type, and a longer path recurses into the
            // child type's own resolver. Example: "Tables/Tables/Name" gives "Tables" and
            // "Tables/Name", then "Tables" and "Name", and "Name" is handed to
            // ObjectTranslationTable.
            int indexOf = input.IndexOf("/", System.StringComparison.Ordinal);
            if ((indexOf < 0))
            {
                if ((input == "Tables"))
                {
                    return typeof(ObjectTranslationModel).GetProperty("Tables");
                }
                if ((input == "Perspectives"))
                {
                    return typeof(ObjectTranslationModel).GetProperty("Perspectives");
                }
            }
            else
            {
                string currentPath = input.Substring(0, indexOf);
                string nextPath = input.Substring((indexOf + 1));
                if ((currentPath == "Tables"))
                {
                    int indexOfTablesPath = nextPath.IndexOf("/", StringComparison.Ordinal);
                    if ((indexOfTablesPath < 0))
                    {
                        if ((nextPath == "Tables"))
                        {
                            return typeof(ObjectTranslationTable);
                        }
                    }
                    else
                    {
                        currentPath = nextPath.Substring(0, indexOfTablesPath);
                        nextPath = nextPath.Substring((indexOfTablesPath + 1));
                        if ((currentPath == "Tables"))
                        {
                            return ObjectTranslationTable.GetReflectionInfoFromXmlParsePath(nextPath);
                        }
                    }
                }
                if ((currentPath == "Perspectives"))
                {
                    int indexOfPerspectivePath = nextPath.IndexOf("/", StringComparison.Ordinal);
                    if ((indexOfPerspectivePath < 0))
                    {
                        // "Perspectives/Perspective" returns the perspective type, and
                        // "Perspectives/Perspective/X" passes "X" to that type's resolver.
                        if ((nextPath == "Perspective"))
                        {
                            return typeof(ObjectTranslationPerspective);
                        }
                    }
                    else
                    {
                        currentPath = nextPath.Substring(0, indexOfPerspectivePath);
                        nextPath = nextPath.Substring((indexOfPerspectivePath + 1));
                        if ((currentPath == "Perspective"))
                        {
                            return ObjectTranslationPerspective.GetReflectionInfoFromXmlParsePath(nextPath);
                        }
                    }
                }
            }
            // Any unmatched path, including unknown segments, falls back to the base resolver with
            // the full input.
            return TranslationBase.GetReflectionInfoFromXmlParsePath(input);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // Always returns an empty list. "new" hides the base static method, so a call made
            // through the base type gets the base result.
            List<PropertyInfo> properties = new List<PropertyInfo>();
            return properties;
        }
        
        public override bool StructureEquals(object value)
        {
            // The as cast makes any non-model value, including null, compare unequal instead of
            // throwing.
            ObjectTranslationModel item = (value as ObjectTranslationModel);
            if ((item == null))
            {
                return false;
            }
            return this.StructureEquals(item);
        }
        
        private bool StructureEquals(ObjectTranslationModel value)
        {
            if ((base.StructureEquals(value) == false))
            {
                return false;
            }
            if ((this.Tables.Count != value.Tables.Count))
            {
                return false;
            }
            for (int i = 0; (i < this.Tables.Count); i = (i + 1))
            {
                // A reference-equal pair, including two nulls, counts as equal without a call.
                // Otherwise a null on this side fails, and a null on the other side is left to the
                // item's own StructureEquals. Order matters: the same items in a different order
                // are unequal.
                if ((object.ReferenceEquals(this.Tables[i], value.Tables[i]) == false))
                {
                    if (((this.Tables[i] == null) 
                                || (this.Tables[i].StructureEquals(value.Tables[i]) == false)))
                    {
                        return false;
                    }
                }
            }
            // Counts are compared before the loop, so indexing value.Perspectives[i] stays in
            // range.
            if ((this.Perspectives.Count != value.Perspectives.Count))
            {
                return false;
            }
            for (int i = 0; (i < this.Perspectives.Count); i = (i + 1))
            {
                if ((object.ReferenceEquals(this.Perspectives[i], value.Perspectives[i]) == false))
                {
                    if (((this.Perspectives[i] == null) 
                                || (this.Perspectives[i].StructureEquals(value.Perspectives[i]) == false)))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        
        public static string FriendlyTypeNameStatic
        {
            get
            {
                // Fixed string, identical to the instance FriendlyTypeName, so it is available
                // without an instance.
                return "ObjectTranslationModel";
            }
        }
        
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return "ObjectTranslationModel";
            }
        }
        
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            // Starts with the base references, then appends each table's and each perspective's
            // lists in order; duplicates are kept.
            List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> thisList = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>(base.GetAllItemsReferencedByDefinedSuccessors());
            foreach (ObjectTranslationTable item in this.Tables)
            {
                thisList.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach (ObjectTranslationPerspective item in this.Perspectives)
            {
                thisList.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }
            return thisList;
        }
        
        public static object GetDefaultValue(string propertyName)
        {
            // This class adds no defaults of its own, so every name goes to the base.
            return TranslationBase.GetDefaultValue(propertyName);
        }
        
        public static T GetDefaultValue<T>(string propertyName)
        {
            // The cast throws InvalidCastException when the stored default is not a T, and
            // NullReferenceException when it is null and T is a value type.
            return ((T)(GetDefaultValue(propertyName)));
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The element name follows the mapping; see GetSchemaLocalName.
            string elementName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", elementName);
            this.GetBimlAttributeFragment(builder);
            // The namespace attribute is written only on request. Children are called with false,
            // so it appears at most once, on the outermost element.
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            }

            // This choice is made before any child is written, so HasAnyBimlChildNodes must check
            // the same collections that GetBimlChildFragment writes.
            if ((this.HasAnyBimlChildNodes() == false))
            {
                builder.AppendLine(" />");
            }
            else
            {
                builder.AppendLine(">");
                this.GetBimlChildFragment(builder, indentCount + 1);
                builder.AppendLine(indentCount, "</{0}>", elementName);
            }
        }
        
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // Base children come first. The result is true if the base or either collection wrote
            // anything.
            bool hasBimlChildFragment = base.GetBimlChildFragment(builder, indentCount);
            if ((this.Tables.Count > 0))
            {
                hasBimlChildFragment = true;
                // Each non-empty collection is wrapped in a container element, with its items one
                // indent level deeper. An empty collection produces no wrapper.
                builder.AppendLine(indentCount, "<Tables>");
                foreach (ObjectTranslationTable childItem in this.Tables)
                {
                    childItem.GetBimlFragment(builder, (indentCount + 1), false);
                }
                builder.AppendLine(indentCount, "</Tables>");
            }
            if ((this.Perspectives.Count > 0))
            {
                hasBimlChildFragment = true;
                builder.AppendLine(indentCount, "<Perspectives>");
                foreach (ObjectTranslationPerspective childItem in this.Perspectives)
                {
                    childItem.GetBimlFragment(builder, (indentCount + 1), false);
                }
                builder.AppendLine(indentCount, "</Perspectives>");
            }
            return hasBimlChildFragment;
        }
        
        protected override bool HasAnyBimlChildNodes()
        {
            // Returns true as soon as either collection has items, and only asks the base when
            // both are empty.
            if ((this.Tables.Count > 0))
            {
                return true;
            }
            if ((this.Perspectives.Count > 0))
            {
                return true;
            }
            return base.HasAnyBimlChildNodes();
        }
    }
}
