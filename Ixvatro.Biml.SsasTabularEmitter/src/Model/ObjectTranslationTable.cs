/*
 * Models a table-level translation node that owns three ordered child collections, of column,
 * measure and hierarchy translations, on top of the TranslationBase content. The constructor
 * creates the three collections. Collection change events come in through
 * NotifyCollectionPropertyChanged, which routes each event by property name to a handler. That
 * handler stamps the owning property name on any new items, then passes the event along. Biml
 * markup, JSON, structural equality and gathered references all handle the base content first,
 * then Columns, Measures and Hierarchies in that order. Duplication first has SymbolTable build a
 * source-to-duplicate map, then fills the duplicates through DuplicateInto; CopyFrom and MergeFrom
 * throw instead.
 */
namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
    using Ixvatro.Flow.FlowFramework;
    using Ixvatro.Flow.FlowFramework.Attributes;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Logging.Interfaces;
    using Ixvatro.Utility.Collections;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.EF.Adapters.Serialization;
    using Ixvatro.Utility.Reporting;
    using Ixvatro.Utility.Tuples;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Reflection;
    using System.Text;

    /// <summary>
    /// Represents an ObjectTranslationTable in the Biml file format.
    /// </summary>
    public partial class ObjectTranslationTable : TranslationBase
    {
        /// <summary>
        /// Backing fields for the three child collections; InitializeAstNode assigns them once and
        /// the properties below expose them with no setter, so the shown code never swaps the
        /// instances after construction.
        /// </summary>
        private VulcanCollection<ObjectTranslationColumn> _columns;
        private VulcanCollection<ObjectTranslationMeasure> _measures;
        private VulcanCollection<ObjectTranslationHierarchy> _hierarchies;

        /// <summary>
        /// Initializes a new instance of the ObjectTranslationTable class.
        /// </summary>
        /// <param name="parentItem">Parent object,</param>
        public ObjectTranslationTable(IFrameworkItem parentItem) : 
                base(parentItem)
        {
            // The collections must exist before anything else runs, because the properties,
            // GetJson, DuplicateInto and StructureEquals use them without null checks.
            this.InitializeAstNode();
        }
        
        /// <summary>
        /// Read-only property: callers change the contents through the returned collection itself,
        /// which is the instance created in InitializeAstNode.
        /// </summary>
        [AstXNameBinding("Columns", PropertyRole.Collection, SchemaType.Xbim, true)]
        public VulcanCollection<ObjectTranslationColumn> Columns
        {
            get
            {
                return this._columns;
            }
        }
        
        [AstXNameBinding("Measures", PropertyRole.Collection, SchemaType.Xbim, true)]
        public VulcanCollection<ObjectTranslationMeasure> Measures
        {
            get
            {
                return this._measures;
            }
        }
        
        [AstXNameBinding("Hierarchies", PropertyRole.Collection, SchemaType.Xbim, true)]
        public VulcanCollection<ObjectTranslationHierarchy> Hierarchies
        {
            get
            {
                return this._hierarchies;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Name-based lookup for framework code that reads properties by string; "Columns",
            // "Measures" and "Hierarchies" return the live collection instances, and any other
            // name is resolved by TranslationBase.
            switch (propertyName)
            {
                case "Columns" :
                    return this.Columns;
                case "Measures" :
                    return this.Measures;
                case "Hierarchies" :
                    return this.Hierarchies;
            }
            return base.GetPropertyValue(propertyName);
        }        

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Dispatches on the same names InitializeAstNode gives the collections; any other name
            // skips the local handlers but still reaches the base call below, which runs after the
            // local handler has forwarded the event.
            switch (propertyName)
            {
                case "Columns" :
                    this._columns_CollectionChanged(sender, e);
                    break;
                case "Measures" :
                    this._measures_CollectionChanged(sender, e);
                    break;
                case "Hierarchies" :
                    this._hierarchies_CollectionChanged(sender, e);
                    break;
            }
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }
        
        private void _columns_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {        
            // Only Add and Replace events carry NewItems to stamp; Remove, Move and Reset events
            // skip stamping but are still forwarded below.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                foreach (IFrameworkItem item in e.NewItems)
                {
                    // The stamped property name is what GetSchemaLocalName switches on and what
                    // DuplicateHusk copies onto a husk, so an item's placement decides its element
                    // name.
                    item.XmlMapping.PropertyName = "Columns";
                }
            }

            // Local notification is raised before the event is passed up, so listeners on this
            // node see it before the notification target does.
            this.VulcanOnCollectionPropertyChanged("Columns", e);
            
            // The notification target is optional; when it is null the event goes no further than
            // this node.
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Columns", e);
            }
        }
        
        /// <summary>
        /// Same flow as the Columns handler, with "Measures" as the stamped name and the forwarded
        /// property name.
        /// </summary>
        private void _measures_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {        
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                foreach (IFrameworkItem item in e.NewItems)
                {
                    item.XmlMapping.PropertyName = "Measures";
                }
            }

            this.VulcanOnCollectionPropertyChanged("Measures", e);
            
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Measures", e);
            }
        }
        
        /// <summary>
        /// Same flow as the Columns handler, with "Hierarchies" as the stamped name and the
        /// forwarded property name.
        /// </summary>
        private void _hierarchies_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {        
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                foreach (IFrameworkItem item in e.NewItems)
                {
                    item.XmlMapping.PropertyName = "Hierarchies";
                }
            }

            this.VulcanOnCollectionPropertyChanged("Hierarchies", e);
            
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Hierarchies", e);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Copying in place is not supported; the Duplicate overloads below are the route that
            // produces a separate copy of this node.
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Merging is likewise not supported and throws for every input.
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        private void InitializeAstNode()
        {
            // The PropertyName strings given here match the case labels used by GetPropertyValue,
            // NotifyCollectionPropertyChanged and GetReflectionInfoFromXmlParsePath.
            this._columns = new VulcanCollection<ObjectTranslationColumn>() { ParentItem = this, PropertyName = "Columns" };
            this._measures = new VulcanCollection<ObjectTranslationMeasure>() { ParentItem = this, PropertyName = "Measures" };
            this._hierarchies = new VulcanCollection<ObjectTranslationHierarchy>() { ParentItem = this, PropertyName = "Hierarchies" };
        }
        
        /// <summary>
        /// Returns a list of IFrameworkItems that are members of a parent node.
        /// </summary>
        /// <returns>List of member items.</returns>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            // Builds a flat list that starts with the base nodes and then appends the direct
            // children of Columns, Measures and Hierarchies in collection order; it does not
            // recurse into the children's own members.
            VulcanCollection<IFrameworkItem> collection = new VulcanCollection<IFrameworkItem>();
            collection.AddRange(base.DefinedAstNodes());
            if (this._columns != null)
            {
                foreach (ObjectTranslationColumn node in this._columns)
                {
                    collection.Add(node);
                }
            }
            if (this._measures != null)
            {
                foreach (ObjectTranslationMeasure node in this._measures)
                {
                    collection.Add(node);
                }
            }
            if (this._hierarchies != null)
            {
                foreach (ObjectTranslationHierarchy node in this._hierarchies)
                {
                    collection.Add(node);
                }
            }
            return collection;
        }
        
        public override string GetSchemaLocalName()
        {
            // The element name depends on the property the node was stamped with: "Tables" yields
            // "Tables", and any other value, including an unset one, is resolved by the base
            // class.
            switch (this.XmlMapping.PropertyName)
            {
                case "Tables" :
                    return "Tables";
                default :
                    return base.GetSchemaLocalName();
            }
        }        

        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // Exposes exactly one binding scope, this node's own ScopeBoundary.
            return new List<IScopeBoundary>{this.ScopeBoundary};
        }
      
        public override IFrameworkItem Duplicate()
        {
            // The parameterless overloads keep the current parent; every overload ends in the
            // four-argument version.
            return this.Duplicate(this.ParentItem);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }
        
        /// <summary>
        /// Returns a deep copy of the the node that can be added to a new parent.
        /// </summary>
        /// <param name="parentItem">Parent item of the new node.</param>
        /// <returns>Duplicated node</returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            // A new, empty mapping is created here so that each top-level duplication starts
            // without entries from earlier copies.
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // SymbolTable fills the mapping first; DuplicateInto then reads the mapping for this
            // node and for every child in all three collections, so every one of them must have an
            // entry before the next line runs.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        /// <summary>
        /// Copies the properties of one node into another's.
        /// </summary>
        /// <param name="targetItem">The IFramework node which will receive the copied properties.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base part is copied before the type check; IsAssignableFrom also accepts targets
            // whose type derives from ObjectTranslationTable, and a null target raises
            // ArgumentException.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (targetItem == null || !(typeof(ObjectTranslationTable).IsAssignableFrom(targetItem.GetType())))
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            ObjectTranslationTable destination = ((ObjectTranslationTable)(targetItem));
            foreach (ObjectTranslationColumn entry in this.Columns)
            {
                // Each duplicate child is added to the destination collection before its own
                // content is copied in, and the loop order keeps the source order in the
                // destination.
                IFrameworkItem duplicateItem = duplicateMapping[entry];
                destination.Columns.Add(((ObjectTranslationColumn)(duplicateItem)));
                entry.DuplicateInto(duplicateItem, duplicateMapping);
            }
            foreach (ObjectTranslationMeasure entry in this.Measures)
            {
                IFrameworkItem duplicateItem = duplicateMapping[entry];
                destination.Measures.Add(((ObjectTranslationMeasure)(duplicateItem)));
                entry.DuplicateInto(duplicateItem, duplicateMapping);
            }
            foreach (ObjectTranslationHierarchy entry in this.Hierarchies)
            {
                IFrameworkItem duplicateItem = duplicateMapping[entry];
                destination.Hierarchies.Add(((ObjectTranslationHierarchy)(duplicateItem)));
                entry.DuplicateInto(duplicateItem, duplicateMapping);
            }
        }

        /// <summary>
        /// Returns a copy of the the node without its relationships.
        /// </summary>
        /// <param name="parentItem">Parent item of the new node.</param>
        /// <returns>Duplicated node</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Produces an empty shell that keeps the property and element names, so
            // GetSchemaLocalName on the shell gives the same answer; its collections start empty,
            // as the constructor creates them, until DuplicateInto fills them.
            return new ObjectTranslationTable(parentItem) { XmlMapping = { PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName } };
        }
        
        /// <summary>
        /// Appends the Json properties of this node and its child collections.
        /// </summary>
        /// <param name="builder">String builder.</param>
        /// <param name="overrideProperties">Optional property path to value map.</param>
        /// <param name="includeLeadingComma">Whether a comma must precede the next property; set once a property has been written.</param>
        /// <param name="includeGuid">Should the GUIDs be emitted.</param>
        /// <param name="includeScopedName">Should the scoped names be emitted.</param>
        /// <param name="camelCaseNames">Should the property names be camelCased.</param>
        /// <param name="includeObjectType">If object type should be included as a property for every object.</param>
        /// <param name="includeDefaultValues">Should default values be emitted.</param>
        /// <param name="includeNullValues">Should the properties with null values be included.</param>
        /// <param name="includeEmptyCollections">Should empty collections and collections that only contain empty objects be included.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // The base writes its properties first and may set includeLeadingComma; each
            // collection block below writes a comma prefix only when the flag is true and then
            // sets it. Example: if the base wrote nothing and Columns has items, "Columns": [ is
            // written without a comma and Measures then gets ,"Measures": [.
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // An empty collection is skipped unless includeEmptyCollections is set, in which case
            // an empty array is still written.
            if (includeEmptyCollections || this.Columns.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "columns" : "Columns"));
                builder.AppendLine();
                includeLeadingComma = true;
                // The shared emitter writes the collection's items between the brackets written
                // here, passing on every formatting flag unchanged.
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.Columns);
                builder.AppendLine("]");
            }
            if (includeEmptyCollections || this.Measures.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "measures" : "Measures"));
                builder.AppendLine();
                includeLeadingComma = true;
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.Measures);
                builder.AppendLine("]");
            }
            if (includeEmptyCollections || this.Hierarchies.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "hierarchies" : "Hierarchies"));
                builder.AppendLine();
                includeLeadingComma = true;
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.Hierarchies);
                builder.AppendLine("]");
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Resolves a slash-separated path. A single segment naming a collection returns that
            // property's PropertyInfo. Two equal segments return the item type, so
            // "Columns/Columns" gives typeof(ObjectTranslationColumn). A longer path such as
            // "Columns/Columns/Name" hands "Name" to the item type's resolver. Both PropertyInfo
            // and Type implement ICustomAttributeProvider.
            int index = input.IndexOf("/", System.StringComparison.Ordinal);
            if (index < 0)
            {
                if (input == "Columns")
                {
                    return typeof(ObjectTranslationTable).GetProperty("Columns");
                }
                if (input == "Measures")
                {
                    return typeof(ObjectTranslationTable).GetProperty("Measures");
                }
                if (input == "Hierarchies")
                {
                    return typeof(ObjectTranslationTable).GetProperty("Hierarchies");
                }
            }
            else
            {
                // The path is split at the first slash only; the part after it is split again
                // inside each branch.
                string element = input.Substring(0, index);
                string rest = input.Substring(index + 1);
                if (element == "Columns")
                {
                    index = rest.IndexOf("/", System.StringComparison.Ordinal);
                    if (index < 0)
                    {
                        if (rest == "Columns")
                        {
                            return typeof(ObjectTranslationColumn);
                        }

                    }
                    else
                    {
                        element = rest.Substring(0, index);
                        rest = rest.Substring(index + 1);
                        if (element == "Columns")
                        {
                            return ObjectTranslationColumn.GetReflectionInfoFromXmlParsePath(rest);
                        }

                    }

                }
                if (element == "Measures")
                {
                    index = rest.IndexOf("/", System.StringComparison.Ordinal);
                    if (index < 0)
                    {
                        if (rest == "Measures")
                        {
                            return typeof(ObjectTranslationMeasure);
                        }

                    }
                    else
                    {
                        element = rest.Substring(0, index);
                        rest = rest.Substring(index + 1);
                        if (element == "Measures")
                        {
                            return ObjectTranslationMeasure.GetReflectionInfoFromXmlParsePath(rest);
                        }

                    }

                }
                if (element == "Hierarchies")
                {
                    index = rest.IndexOf("/", System.StringComparison.Ordinal);
                    if (index < 0)
                    {
                        if (rest == "Hierarchies")
                        {
                            return typeof(ObjectTranslationHierarchy);
                        }

                    }
                    else
                    {
                        element = rest.Substring(0, index);
                        rest = rest.Substring(index + 1);
                        if (element == "Hierarchies")
                        {
                            return ObjectTranslationHierarchy.GetReflectionInfoFromXmlParsePath(rest);
                        }

                    }

                }
            }
            // Any path that matched nothing above, including a single unknown segment, goes to
            // TranslationBase with the original input, not the trimmed remainder.
            return TranslationBase.GetReflectionInfoFromXmlParsePath(input);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // The only parent property listed is ObjectTranslationModel.Tables, which matches the
            // "Tables" case in GetSchemaLocalName.
            return new List<PropertyInfo>(){typeof(ObjectTranslationModel).GetProperty("Tables")};
        }
        
        public override bool StructureEquals(object value)
        {
            // A null argument or one that is not an ObjectTranslationTable, including a subclass
            // check that fails the as-cast, yields false before any property is compared.
            ObjectTranslationTable structureEqualTo = value as ObjectTranslationTable;
            return structureEqualTo != null && this.StructureEquals(structureEqualTo);
        }
        
        private bool StructureEquals(ObjectTranslationTable value)
        {
            // The base comparison runs first; then each collection must match in count and,
            // position by position, in structure, so identical items in a different order compare
            // as unequal.
            if (!base.StructureEquals(value))
            {
                return false;
            }
            if (this.Columns.Count != value.Columns.Count)
            {
                return false;
            }
            for (int index = 0; (index < this.Columns.Count); index = (index + 1))
            {
                // Entries that are the same reference, or both null, are skipped without a deep
                // comparison.
                if (((object)(this.Columns[index]) != (object)(value.Columns[index])))
                {
                    // A null entry on this side facing a non-null entry on the other gives false;
                    // a null on the other side only is passed into the child's StructureEquals.
                    if (((object)(this.Columns[index]) == (object)(null)))
                    {
                        return false;
                    }

                    if ((this.Columns[index].StructureEquals(value.Columns[index]) == false))
                    {
                        return false;
                    }

                }

            }
            // Measures are compared in the same way as Columns: count first, then position by
            // position.
            if (this.Measures.Count != value.Measures.Count)
            {
                return false;
            }
            for (int index = 0; (index < this.Measures.Count); index = (index + 1))
            {
                if (((object)(this.Measures[index]) != (object)(value.Measures[index])))
                {
                    if (((object)(this.Measures[index]) == (object)(null)))
                    {
                        return false;
                    }

                    if ((this.Measures[index].StructureEquals(value.Measures[index]) == false))
                    {
                        return false;
                    }

                }

            }
            // Hierarchies are compared in the same way; reaching the final return means every
            // collection matched.
            if (this.Hierarchies.Count != value.Hierarchies.Count)
            {
                return false;
            }
            for (int index = 0; (index < this.Hierarchies.Count); index = (index + 1))
            {
                if (((object)(this.Hierarchies[index]) != (object)(value.Hierarchies[index])))
                {
                    if (((object)(this.Hierarchies[index]) == (object)(null)))
                    {
                        return false;
                    }

                    if ((this.Hierarchies[index].StructureEquals(value.Hierarchies[index]) == false))
                    {
                        return false;
                    }

                }

            }
            return true;
        }
        
        /// <summary>
        /// Gets a friendly name that represents the object type.
        /// </summary>
        public static new string FriendlyTypeNameStatic
        {
            get
            {
                // Fixed display name for this type; FriendlyTypeName below returns the same string
                // for instances.
                return "ObjectTranslationTable";
            }
        }
        
        /// <summary>
        /// Gets a friendly name that represents the object type.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return ObjectTranslationTable.FriendlyTypeNameStatic;
            }
        }
        
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            // Gathers the base class's references first, then each child's own references,
            // recursively through the child's override, in collection order; duplicate tuples are
            // kept.
            List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> itemsReferencedByDefinedSuccessors = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            itemsReferencedByDefinedSuccessors.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            foreach (ObjectTranslationColumn node in this.Columns)
            {
                itemsReferencedByDefinedSuccessors.AddRange(node.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach (ObjectTranslationMeasure node in this.Measures)
            {
                itemsReferencedByDefinedSuccessors.AddRange(node.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach (ObjectTranslationHierarchy node in this.Hierarchies)
            {
                itemsReferencedByDefinedSuccessors.AddRange(node.GetAllItemsReferencedByDefinedSuccessors());
            }
            return itemsReferencedByDefinedSuccessors;
        }

        /// <summary>
        /// Gets the default value associated with the specified property name.
        /// </summary>
        /// <param name="propertyName">The name of the property belonging to the current instance.</param>
        /// <returns>The default value</returns>
        public new static object GetDefaultValue(string propertyName)
        {            
            // No table-specific defaults are defined, so every property name resolves through
            // TranslationBase.
            return TranslationBase.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Gets the default value for the specified property.
        /// </summary>
        /// <typeparam name="T">The type that is returned.</typeparam>
        /// <param name="propertyName">The name of the property that is retrieved.</param>
        /// <returns>The default value.</returns>
        public new static T GetDefaultValue<T>(string propertyName)
        {
            // The object default is cast to T directly, so a T that does not match the stored
            // default raises InvalidCastException.
            return (T)ObjectTranslationTable.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Gets a Biml fragment for this object and all child objects.
        /// </summary>
        /// <param name="builder">Output StringBuilder.</param>
        /// <param name="indentCount">Number of indentation tabs to prepend to output.</param>
        /// <param name="includeDefaultNamespace">Should default ADOMD namespace be included.</param>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The element name comes from GetSchemaLocalName, so a node stamped under "Tables"
            // opens as <Tables followed by its attributes.
            string elementName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", new object[] {
                        elementName});
            this.GetBimlAttributeFragment(builder);
            // The namespace attribute is written only when requested; GetBimlChildFragment calls
            // children with false, so it appears at most on the outermost element written by this
            // call.
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            }
            // With no child content the element self-closes; for example, a table whose three
            // collections are empty, and whose base reports no children, produces a single line
            // ending in />.
            if ((this.HasAnyBimlChildNodes() == false))
            {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            // Children are indented one level deeper than the opening tag, and the closing tag
            // goes back to indentCount.
            this.GetBimlChildFragment(builder, (indentCount + 1));
            builder.AppendLine(indentCount, "</{0}>", new object[] {
                        elementName});
        }

        /// <summary>
        /// Gets an Xml fragment for this object's child nodes.
        /// </summary>
        /// <param name="builder">Output StringBuilder.</param>
        /// <param name="indentCount">Number of indentation tabs to prepend to output.</param>
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // Base child content is written first; wrapper elements are written only for non-empty
            // collections. Example: with indentCount 2 and two columns, <Columns> is at level 2,
            // each column at level 3, then </Columns> at level 2.
            bool hasChildren = base.GetBimlChildFragment(builder, indentCount);
            if (this.Columns.Count > 0)
            {
                // hasChildren becomes true as soon as any collection is written, even if the base
                // wrote nothing.
                hasChildren = true;
                builder.AppendLine(indentCount, "<Columns>");
                foreach (ObjectTranslationColumn node in this.Columns)
                {
                    node.GetBimlFragment(builder, (indentCount + 1), false);
                }
                builder.AppendLine(indentCount, "</Columns>");
            }
            if (this.Measures.Count > 0)
            {
                hasChildren = true;
                builder.AppendLine(indentCount, "<Measures>");
                foreach (ObjectTranslationMeasure node in this.Measures)
                {
                    node.GetBimlFragment(builder, (indentCount + 1), false);
                }
                builder.AppendLine(indentCount, "</Measures>");
            }
            if (this.Hierarchies.Count > 0)
            {
                hasChildren = true;
                builder.AppendLine(indentCount, "<Hierarchies>");
                foreach (ObjectTranslationHierarchy node in this.Hierarchies)
                {
                    node.GetBimlFragment(builder, (indentCount + 1), false);
                }
                builder.AppendLine(indentCount, "</Hierarchies>");
            }
            return hasChildren;
        }

        protected override bool HasAnyBimlChildNodes()
        {
            // Must agree with GetBimlChildFragment: if this returned false while a collection had
            // items, GetBimlFragment would self-close the element and those items would not be
            // written.
            return ((this.Columns.Count > 0) 
                        || ((this.Measures.Count > 0) 
                        || ((this.Hierarchies.Count > 0) 
                        || base.HasAnyBimlChildNodes())));
        }
    }
}
