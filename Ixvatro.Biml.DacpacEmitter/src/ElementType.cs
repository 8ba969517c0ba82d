/*
 * Represents one schema-model element as an editable node that stays in step with a bound XML
 * element. Parsing fills two string attributes and five wrapped child lists. Later list changes
 * are dispatched by name through NotifyCollectionPropertyChanged to a per-list handler, which
 * maintains symbol definitions and forwards the event. Engine actions come back through
 * EmitXmlForAction or EmitXmlForProperty, which patch the bound XML in place rather than
 * regenerating it. MergeFrom aligns the lists to another node, Duplicate copies a subtree through
 * a shared source-to-copy dictionary, and GetBimlFragment and GetJson serialize the whole node;
 * all XML edits read the shared XmlMapping and BimlFile.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Extensions;
using Ixvatro.Utility.Files;
using Ixvatro.Utility.Tuples;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.DacpacEmitter.Model
{
    /// <summary>
    /// Model node for one element of the schema model. It carries a required Type, an optional
    /// Disambiguator and five ordered child lists. Every list change both updates the symbol table
    /// and is echoed as an incremental edit to the bound XML element.
    /// </summary>
    public class ElementType : NamedItem
    {
        #region Private Fields
        /// <summary>
        /// Backing value for Type. It starts as null, which equals TypeDefaultValue, and in this
        /// class it is assigned only inside the setter, so the set counter and the change
        /// notifications stay in step with it.
        /// </summary>
        private string _type;
        /// <summary>
        /// This flag makes the first assignment to Type raise change notifications even when the
        /// value is unchanged, for example null assigned over the initial null.
        /// </summary>
        private bool __isNotFirstSet__type;
        /// <summary>
        /// This counts every accepted assignment to Type, including assignments of null. Validate
        /// treats a count of zero as "Type not supplied", so an explicit null still passes
        /// validation.
        /// </summary>
        private int _countSetType;
        /// <summary>
        /// The five list fields are created once by InitializeAstNode and never reassigned in this
        /// class. A reference taken from a getter therefore stays the live list for the node's
        /// lifetime. The PropertyName given to each list is the string that
        /// NotifyCollectionPropertyChanged matches when it dispatches a change.
        /// </summary>
        private VulcanCollection<PropertyType> _properties;
        /// <summary>
        /// Backing value for Disambiguator. Null means absent, so both
        /// Disambiguator_EmitSingletonXml and GetBimlAttributeFragment leave the attribute out
        /// while it is null.
        /// </summary>
        private string _disambiguator;
        /// <summary>
        /// This becomes true only when an assignment actually changed the value.
        /// Disambiguator_EmitSingletonXml writes the attribute only while this is true.
        /// </summary>
        private bool _isDisambiguatorExplicitlySet;
        private int _countSetDisambiguator;
        private VulcanCollection<AnnotationType> _annotations;
        private VulcanCollection<AnnotationReferenceType> _attachedAnnotations;
        private VulcanCollection<PositionType> _positions;
        private VulcanCollection<RelationshipType> _relationships;
        #endregion //Private Fields

        #region Constructors
        /// <summary>
        /// ParseChild and DuplicateHusk create nodes through this constructor, passing the owning
        /// node as parentItem, and only touch the lists after it returns.
        /// </summary>
        public ElementType(IFrameworkItem parentItem) : base(parentItem)
        {
            // The collections must exist before anything else runs, because the getters, the merge
            // code and the emit code index into them without null checks.
            InitializeAstNode();
        }
        #endregion //Constructors

        #region Properties

        /// <summary>
        /// The binding ties this property to the XML attribute named Type. Validate reports the
        /// node only when this setter has never accepted an assignment, so parsing the attribute,
        /// CopyFrom, MergeFrom and DuplicateInto all satisfy it, because each of them assigns
        /// through the setter rather than the field.
        /// </summary>
        [AstXNameBinding("Type", PropertyRole.Data, SchemaType.Attribute, false)]
        public string Type
        {
            get { return _type; }
            set
            {
                // Assignments to a read-only node are silently ignored unless the global override
                // is on. In that case neither the value nor the set counter changes.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // The counter moves before the disabled-infrastructure check, so assignments
                    // made while notifications are off still count for Validate. Example: with
                    // notifications disabled, assigning "Table" leaves _countSetType at 1, and
                    // Validate raises no P1003 report.
                    _countSetType++;
                    // If all change notifications are disabled then just assign and return
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // This early return leaves __isNotFirstSet__type false. The next
                        // assignment made with notifications enabled therefore still raises events
                        // even if it repeats the stored value. Example: set "Table" while
                        // disabled, enable notifications, set "Table" again, and one change event
                        // with old and new value both "Table" goes out.
                        _type = value;
                        return;
                    }
                    // The second condition forces a notification on the very first set, even if
                    // the new value equals the current one.
                    if (_type != value || !__isNotFirstSet__type)
                    {
                        __isNotFirstSet__type = true;
                        // The old value is captured before the field is overwritten, so the local
                        // event can report both sides of the change.
                        string oldValue = _type;
                        _type = value;
                        // The node's own event is raised first and the notification target is told
                        // second, so listeners on the node see the change before the target does.
                        VulcanOnPropertyChanged("Type", oldValue, _type);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            // The target receives only the property name, not the values. With no
                            // target set, only the local event is raised.
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Type"));
                        }
                    }
                }
            }
        }

        #region Default Property Values
        /// <summary>
        /// Static default reported by GetDefaultValue("Type"). It equals the initial field value,
        /// so a new node's Type already matches its default.
        /// </summary>
        public static string TypeDefaultValue
        {
            get
            {
                return null;
            }
        }
        #endregion // Default Property Values

        /// <summary>
        /// Returns the live list, not a copy. Callers add and remove items on it directly, and
        /// changes dispatched under the name Properties reach _properties_CollectionChanged, which
        /// keeps symbols and listeners up to date.
        /// </summary>
        [AstXNameBinding("Property", PropertyRole.Data, SchemaType.Element, true)]
        public VulcanCollection<PropertyType> Properties
        {
            get { return _properties; }
        }

        [AstXNameBinding("Disambiguator", PropertyRole.Data, SchemaType.Attribute, false)]
        public string Disambiguator
        {
            get { return _disambiguator; }
            set
            {
                // This is the same read-only gate as for Type. A rejected assignment changes
                // neither the value, nor the counter, nor the explicitly-set flag.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetDisambiguator++;
                    // If all change notifications are disabled then just assign and return
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // With notifications disabled, the explicitly-set flag is still kept up to
                        // date so that later XML emission behaves the same. Unlike Type, an equal
                        // value never marks the property as set.
                        if (_disambiguator != value)
                        {
                            _isDisambiguatorExplicitlySet = true;
                        }
                        _disambiguator = value;
                        return;
                    }
                    // Assigning an equal value is a no-op here. It raises no event and leaves the
                    // explicitly-set flag unchanged.
                    if (_disambiguator != value)
                    {
                        string oldValue = _disambiguator;
                        _disambiguator = value;
                        // The flag is raised before either notification is sent. Any XML emission
                        // that runs because of these notifications therefore already finds it true
                        // and writes the attribute.
                        _isDisambiguatorExplicitlySet = true;
                        VulcanOnPropertyChanged("Disambiguator", oldValue, _disambiguator);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Disambiguator"));
                        }
                    }
                }
            }
        }

        #region Default Property Values
        /// <summary>
        /// Static default for Disambiguator, returned by GetDefaultValue. Null here means the
        /// attribute is absent by default.
        /// </summary>
        public static string DisambiguatorDefaultValue
        {
            get
            {
                return null;
            }
        }
        #endregion // Default Property Values

        /// <summary>
        /// Like Properties, the list getters return the live instances created in
        /// InitializeAstNode. The name in each binding is the XML item element, which is the
        /// singular form (Annotation), while the property and wrapper use the plural (Annotations).
        /// </summary>
        [AstXNameBinding("Annotation", PropertyRole.Data, SchemaType.Element, true)]
        public VulcanCollection<AnnotationType> Annotations
        {
            get { return _annotations; }
        }

        [AstXNameBinding("AttachedAnnotation", PropertyRole.Data, SchemaType.Element, true)]
        public VulcanCollection<AnnotationReferenceType> AttachedAnnotations
        {
            get { return _attachedAnnotations; }
        }

        /// <summary>
        /// Positions is bound the same way as the other lists. Its change handler, however, only
        /// records the list name on added items and defines no symbols for them.
        /// </summary>
        [AstXNameBinding("Position", PropertyRole.Data, SchemaType.Element, true)]
        public VulcanCollection<PositionType> Positions
        {
            get { return _positions; }
        }

        [AstXNameBinding("Relationship", PropertyRole.Data, SchemaType.Element, true)]
        public VulcanCollection<RelationshipType> Relationships
        {
            get { return _relationships; }
        }

        #endregion //Properties

        // This method is used by the default Copy/Merge implementation to get the property value
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Lookup uses the exact, case-sensitive property name. For a list name the live
            // collection is returned, so a caller that stores the result shares it with this node
            // rather than holding a snapshot. Example: "type" matches nothing here and goes to the
            // base.
            if (propertyName == "Type")
            {
                return Type;
            }
            else if (propertyName == "Properties")
            {
                return Properties;
            }
            else if (propertyName == "Disambiguator")
            {
                return Disambiguator;
            }
            else if (propertyName == "Annotations")
            {
                return Annotations;
            }
            else if (propertyName == "AttachedAnnotations")
            {
                return AttachedAnnotations;
            }
            else if (propertyName == "Positions")
            {
                return Positions;
            }
            else if (propertyName == "Relationships")
            {
                return Relationships;
            }
            // Names not declared on this class are resolved by the base implementation.
            return base.GetPropertyValue(propertyName);
        }

        #region Notify/Helpers


        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
            // The checks are separate ifs rather than an else-if chain, but the five names are
            // distinct, so at most one handler runs. The base is called afterwards in every case,
            // including for the five names handled here.
            if (propertyName == "Properties")
            {
                _properties_CollectionChanged(sender, e);
            }
            if (propertyName == "Annotations")
            {
                _annotations_CollectionChanged(sender, e);
            }
            if (propertyName == "AttachedAnnotations")
            {
                _attachedAnnotations_CollectionChanged(sender, e);
            }
            if (propertyName == "Positions")
            {
                _positions_CollectionChanged(sender, e);
            }
            if (propertyName == "Relationships")
            {
                _relationships_CollectionChanged(sender, e);
            }
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }

        /// <summary>
        /// Keeps the symbol table in step with the Properties list and then re-raises the event.
        /// Move and Reset enter neither branch. A move keeps the same items, so their existing
        /// definitions remain, and for these actions only the propagation below happens.
        /// </summary>
        private void _properties_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Replace carries both old and new items. Old symbols are undefined before the new
            // ones are defined, so a replacement that reuses the same name does not collide with
            // itself.
            if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
            {
                // The foreach casts each entry to IReferenceableItem. An entry that does not
                // implement that interface would throw InvalidCastException here.
                foreach (IReferenceableItem oldItem in e.OldItems)
                {
                    oldItem.Undefine();
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem newItem in e.NewItems)
                {
                    // The property name is recorded before DefineSymbol, so the child's mapping
                    // already names its list when it registers.
                    newItem.XmlMapping.PropertyName = "Properties";
                    // Defining happens after the old items were undefined in the same call.
                    // Example: replacing item "Col1" with a new item also named "Col1" first
                    // undefines the old one and then defines the new one under the same name.
                    newItem.DefineSymbol();
                }
            }

            // Propagate notification to core AST node, if any
            VulcanOnCollectionPropertyChanged("Properties", e);
            if (PropertyChangeNotificationTarget != null)
            {
                // The target receives this node as sender, not the collection that raised the
                // change, together with the list name.
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Properties", e);
            }
        }

        /// <summary>
        /// Same symbol handling as for Properties, applied to annotations. Example: an Add of two
        /// annotations at once loops twice over NewItems, tagging each with the Annotations list
        /// name and defining it, while a Remove of one undefines just that item.
        /// </summary>
        private void _annotations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem oldItem in e.OldItems)
                {
                    oldItem.Undefine();
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem newItem in e.NewItems)
                {
                    // The list name is set before DefineSymbol, as in the Properties handler. The
                    // same name is used later when the add emitter rebinds the item's XML mapping.
                    newItem.XmlMapping.PropertyName = "Annotations";
                    newItem.DefineSymbol();
                }
            }

            // Propagate notification to core AST node, if any
            VulcanOnCollectionPropertyChanged("Annotations", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Annotations", e);
            }
        }

        /// <summary>
        /// Attached annotations follow the same lifecycle. They are undefined on Remove or Replace,
        /// tagged and defined on Add or Replace, and then the event is forwarded under the
        /// AttachedAnnotations name.
        /// </summary>
        private void _attachedAnnotations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem oldItem in e.OldItems)
                {
                    oldItem.Undefine();
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem newItem in e.NewItems)
                {
                    newItem.XmlMapping.PropertyName = "AttachedAnnotations";
                    newItem.DefineSymbol();
                }
            }

            // Propagate notification to core AST node, if any
            VulcanOnCollectionPropertyChanged("AttachedAnnotations", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "AttachedAnnotations", e);
            }
        }

        private void _positions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Positions are added to the list but, unlike the other four lists, are never defined
            // in or undefined from the symbol table.
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                // Added positions only need their XmlMapping, so entries are cast to
                // IFrameworkItem rather than IReferenceableItem. Removed positions need no
                // cleanup, because none were ever defined.
                foreach (IFrameworkItem newItem in e.NewItems)
                {
                    newItem.XmlMapping.PropertyName = "Positions";
                }
            }

            // Propagate notification to core AST node, if any
            VulcanOnCollectionPropertyChanged("Positions", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Positions", e);
            }
        }

        /// <summary>
        /// Relationships follow the symbol pattern of Properties. Example: a Replace at index 2
        /// undefines the relationship that was there and defines the incoming one before any
        /// listener is notified.
        /// </summary>
        private void _relationships_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem oldItem in e.OldItems)
                {
                    oldItem.Undefine();
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem newItem in e.NewItems)
                {
                    newItem.XmlMapping.PropertyName = "Relationships";
                    newItem.DefineSymbol();
                }
            }

            // Propagate notification to core AST node, if any
            VulcanOnCollectionPropertyChanged("Relationships", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Relationships", e);
            }
        }
        #endregion // Notify/Helpers
        #region Merge/Copy/Duplicate

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            base.CopyFrom(frameworkItem, unboundReferences);
            // A source of any other type receives only the base copy, and none of the members
            // below are touched.
            ElementType typedFrameworkItem = frameworkItem as ElementType;

            if (typedFrameworkItem != null)
            {
                // Scalars go through the setters, so the counters move and change notifications
                // fire. Type counts as supplied even when the source's Type is null.
                Type = typedFrameworkItem.Type;
                // Children are not cloned. Each source child is re-parented to this node and
                // appended after any items already here, and the Add runs the usual change
                // handler, which defines its symbol. The source's lists are not emptied here.
                foreach (PropertyType property in typedFrameworkItem.Properties)
                {
                    property.ParentItem = this;
                    Properties.Add(property);
                }
                Disambiguator = typedFrameworkItem.Disambiguator;
                foreach (AnnotationType annotation in typedFrameworkItem.Annotations)
                {
                    annotation.ParentItem = this;
                    Annotations.Add(annotation);
                }
                foreach (AnnotationReferenceType attachedAnnotation in typedFrameworkItem.AttachedAnnotations)
                {
                    attachedAnnotation.ParentItem = this;
                    AttachedAnnotations.Add(attachedAnnotation);
                }
                // Positions are appended the same way but, as in their change handler, no symbols
                // are defined for them.
                foreach (PositionType position in typedFrameworkItem.Positions)
                {
                    position.ParentItem = this;
                    Positions.Add(position);
                }
                foreach (RelationshipType relationship in typedFrameworkItem.Relationships)
                {
                    relationship.ParentItem = this;
                    Relationships.Add(relationship);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // The base merge runs first, then Type, Properties, Disambiguator and the four
            // remaining lists, in declared order. Each list merge edits this node's list in place,
            // so inserts and removals pass through the list like any other edit.
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
            ElementType typedFrameworkItem = frameworkItem as ElementType;

            if (typedFrameworkItem != null)
            {
                // The XML element is fetched once and reused for both attribute re-annotations. It
                // may be null when this node has no bound XML.
                XElement xElement = XmlMapping.GetXObject() as XElement;

                XName xName = XName.Get(@"Type");
                if (xElement != null)
                {
                    XAttribute xAttribute = xElement.Attribute(xName);
                    if (xAttribute != null)
                    {
                        // The attribute is re-pointed at this node, so the XML attribute maps back
                        // to the merge target rather than to any earlier owner.
                        xAttribute.RemoveAnnotations(typeof(IFrameworkItem));   // Remove any existing IFrameworkItem annotation
                        xAttribute.AddAnnotation(this);
                    }
                }
                // Scalars are merged before their neighbouring lists. This follows the declared
                // property order.
                Type = typedFrameworkItem.Type;
                Properties_MergeCollectionProperty(typedFrameworkItem.Properties, unboundReferences, mergeBoundXObjects);

                xName = XName.Get(@"Disambiguator");
                if (xElement != null)
                {
                    XAttribute xAttribute = xElement.Attribute(xName);
                    if (xAttribute != null)
                    {
                        xAttribute.RemoveAnnotations(typeof(IFrameworkItem));   // Remove any existing IFrameworkItem annotation
                        xAttribute.AddAnnotation(this);
                    }
                }
                // Disambiguator goes through its setter, so it marks the attribute as explicitly
                // set only if the merged value differs from the current one.
                Disambiguator = typedFrameworkItem.Disambiguator;
                Annotations_MergeCollectionProperty(typedFrameworkItem.Annotations, unboundReferences, mergeBoundXObjects);
                AttachedAnnotations_MergeCollectionProperty(typedFrameworkItem.AttachedAnnotations, unboundReferences, mergeBoundXObjects);
                // Positions use the index-only merge. The other four lists use name alignment.
                Positions_MergeCollectionProperty(typedFrameworkItem.Positions, unboundReferences, mergeBoundXObjects);
                Relationships_MergeCollectionProperty(typedFrameworkItem.Relationships, unboundReferences, mergeBoundXObjects);
            }
        }

        /// <summary>
        /// Aligns this list to sourceList by name and in place, so surviving items keep their
        /// identity and references.
        /// </summary>
        private void Properties_MergeCollectionProperty(VulcanCollection<PropertyType> sourceList, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Example for inserting: source [A,B,C] and target [A,C] give diff 1. At i=1, B does
            // not match C, so a husk is inserted at 1 and diff drops to 0. Position 2 then meets C
            // and merges into it.
            int diff = sourceList.Count - Properties.Count;

            // Example for removing: source [A,C] and target [A,B,C] give diff -1. At i=1, C does
            // not match B, so B is removed and diff becomes 0.
            int i = 0;
            // Iteration runs over the source list. The target list is edited in place at index i,
            // which points at the slot being filled for the current source item.
            foreach (PropertyType source in sourceList)
            {
                // Once diff reaches zero, no more realignment happens. Remaining items are merged
                // strictly by position, whatever their names.
                if (diff != 0)
                {
                    // The i >= Count test covers a target that has run out of items. A missing
                    // item at the end is then treated as a mismatch instead of being read past the
                    // end of the list.
                    if (i >= Properties.Count || Properties[i].Name != source.Name)
                    {
                        // Lists are not aligned, resolve difference with single Add/Remove step and continue
                        if (diff > 0)
                        {
                            // A new empty instance of the source's runtime type is inserted here.
                            // The MergeFrom call below fills it.
                            Properties.Insert(i, (PropertyType)InstantiateForMerge(source.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                            diff--;
                        }
                        else
                        {
                            // Mismatching items are removed until the names line up, or until the
                            // owed removals run out.
                            while (i >= Properties.Count || Properties[i].Name != source.Name)
                            {
                                // Each removal shifts the next target item into slot i, so the
                                // while test then examines that new occupant.
                                Properties.RemoveAt(i);
                                diff++;
                                // The break stops removing once the owed count is spent, even if
                                // the names still differ. The item left at i is then merged by
                                // position.
                                if (diff == 0) break;
                            }
                        }
                    }
                }

                // Items of the same runtime type are merged in place. Otherwise the item is
                // replaced by a fresh instance of the source's type.
                if (Properties[i].GetType() == source.GetType())
                {
                    // Items of the same type are merged recursively. This object keeps its
                    // identity, so references that already point at it stay valid.
                    Properties[i].MergeFrom(source, unboundReferences, mergeBoundXObjects);
                }
                else
                {
                    // The old item is kept so its inbound references can be moved after it has
                    // left the list.
                    PropertyType oldItem = Properties[i];
                    Properties.RemoveAt(i);
                    // The replacement is created with this node as parent and with this node's
                    // incremental-tracking setting, and the next line fills it from the source.
                    Properties.Insert(i, (PropertyType)InstantiateForMerge(source.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                    Properties[i].MergeFrom(source, unboundReferences, mergeBoundXObjects);

                    // References are redirected to the new item only when the names agree. The list
                    // is copied first because RedirectReference may change the References
                    // collection while it is being iterated.
                    if (oldItem.Name == source.Name)  // Redirect references if this AstNode isn't in an identified list
                    {
                        foreach (FrameworkItemReference reference in new List<FrameworkItemReference>(oldItem.References))
                        {
                            reference.RedirectReference(Properties[i]);
                        }
                    }
                }
                i++;
            }

            // Any surplus still owed is trailing. Example: source [A] and target [A,B,C] give diff
            // -2. After the loop i is 1, so RemoveAt(1) runs twice.
            if (diff < 0)   // There are more elements in our list than the source list
            {
                for (; diff < 0; diff++)    // Remove extra elements
                {
                    Properties.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// This is the same name-aligned merge as Properties_MergeCollectionProperty. When the
        /// counts are equal, no alignment happens at all. Example: source [X,Y] and target [Y,X]
        /// give diff 0, so the target's first item, named Y, takes X's content and the second,
        /// named X, takes Y's.
        /// </summary>
        private void Annotations_MergeCollectionProperty(VulcanCollection<AnnotationType> sourceList, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            int diff = sourceList.Count - Annotations.Count;

            int i = 0;
            foreach (AnnotationType source in sourceList)
            {
                if (diff != 0)
                {
                    if (i >= Annotations.Count || Annotations[i].Name != source.Name)
                    {
                        // Lists are not aligned, resolve difference with single Add/Remove step and continue
                        if (diff > 0)
                        {
                            Annotations.Insert(i, (AnnotationType)InstantiateForMerge(source.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                            diff--;
                        }
                        else
                        {
                            // Example where the break leaves a mismatch: source [A,Z] and target
                            // [A,B,C] give diff -1. At i=1, Z does not match B, so B is removed
                            // and diff reaches 0. C now sits at 1 and is merged with Z by
                            // position.
                            while (i >= Annotations.Count || Annotations[i].Name != source.Name)
                            {
                                Annotations.RemoveAt(i);
                                diff++;
                                if (diff == 0) break;
                            }
                        }
                    }
                }

                // Runtime types are compared exactly, so an instance of a subclass and one of its
                // base type count as different, and the item is rebuilt.
                if (Annotations[i].GetType() == source.GetType())
                {
                    Annotations[i].MergeFrom(source, unboundReferences, mergeBoundXObjects);
                }
                else
                {
                    AnnotationType oldItem = Annotations[i];
                    Annotations.RemoveAt(i);
                    Annotations.Insert(i, (AnnotationType)InstantiateForMerge(source.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                    Annotations[i].MergeFrom(source, unboundReferences, mergeBoundXObjects);

                    if (oldItem.Name == source.Name)  // Redirect references if this AstNode isn't in an identified list
                    {
                        foreach (FrameworkItemReference reference in new List<FrameworkItemReference>(oldItem.References))
                        {
                            reference.RedirectReference(Annotations[i]);
                        }
                    }
                }
                i++;
            }

            // Example with an empty source: the loop never runs, diff equals minus the target
            // count, and the loop below removes every item at index 0.
            if (diff < 0)   // There are more elements in our list than the source list
            {
                for (; diff < 0; diff++)    // Remove extra elements
                {
                    Annotations.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Name-aligned merge for attached annotations. Example with an empty target: source [A,B]
        /// gives diff 2. At i=0 the target is exhausted, so a husk is inserted and merged with A,
        /// and the same happens for B at i=1.
        /// </summary>
        private void AttachedAnnotations_MergeCollectionProperty(VulcanCollection<AnnotationReferenceType> sourceList, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            int diff = sourceList.Count - AttachedAnnotations.Count;

            int i = 0;
            foreach (AnnotationReferenceType source in sourceList)
            {
                if (diff != 0)
                {
                    if (i >= AttachedAnnotations.Count || AttachedAnnotations[i].Name != source.Name)
                    {
                        // Lists are not aligned, resolve difference with single Add/Remove step and continue
                        if (diff > 0)
                        {
                            AttachedAnnotations.Insert(i, (AnnotationReferenceType)InstantiateForMerge(source.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                            diff--;
                        }
                        else
                        {
                            while (i >= AttachedAnnotations.Count || AttachedAnnotations[i].Name != source.Name)
                            {
                                AttachedAnnotations.RemoveAt(i);
                                diff++;
                                if (diff == 0) break;
                            }
                        }
                    }
                }

                if (AttachedAnnotations[i].GetType() == source.GetType())
                {
                    AttachedAnnotations[i].MergeFrom(source, unboundReferences, mergeBoundXObjects);
                }
                else
                {
                    // The item is removed before its successor is inserted, so the list sees a
                    // removal followed by an insertion at the same index, not a single Replace.
                    AnnotationReferenceType oldItem = AttachedAnnotations[i];
                    AttachedAnnotations.RemoveAt(i);
                    AttachedAnnotations.Insert(i, (AnnotationReferenceType)InstantiateForMerge(source.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                    AttachedAnnotations[i].MergeFrom(source, unboundReferences, mergeBoundXObjects);

                    if (oldItem.Name == source.Name)  // Redirect references if this AstNode isn't in an identified list
                    {
                        foreach (FrameworkItemReference reference in new List<FrameworkItemReference>(oldItem.References))
                        {
                            reference.RedirectReference(AttachedAnnotations[i]);
                        }
                    }
                }
                i++;
            }

            if (diff < 0)   // There are more elements in our list than the source list
            {
                for (; diff < 0; diff++)    // Remove extra elements
                {
                    AttachedAnnotations.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Positions are aligned by index only, never by name. While diff is non-zero, each source
        /// item either triggers one insert at the current index, or triggers every owed removal at
        /// that index.
        /// </summary>
        private void Positions_MergeCollectionProperty(VulcanCollection<PositionType> sourceList, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            int diff = sourceList.Count - Positions.Count;

            int i = 0;
            foreach (PositionType source in sourceList)
            {
                // Example: source count 3 and target count 1 give diff 2. Husks are inserted at 0
                // and at 1, and the original item then merges with source item 2.
                if (diff != 0)
                {
                    // Lists are not aligned, resolve difference with single Add/Remove step and continue
                    if (diff > 0)
                    {
                        Positions.Insert(i, (PositionType)InstantiateForMerge(source.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                        diff--;
                    }
                    else
                    {
                        // This loop keeps removing at the current index until diff reaches zero,
                        // so every excess item is taken from this position.
                        while (true)
                        {
                            // Example: source count 2 and target count 4 give diff -2. At i=0 the
                            // loop removes the items at index 0 twice, so the former third item
                            // merges with source item 0 and the fourth with source item 1.
                            Positions.RemoveAt(i);
                            diff++;
                            if (diff == 0) break;
                        }
                    }
                }

                // Because alignment here ignores names, whichever item lands at i is merged with
                // the source item at i as long as the runtime types agree.
                if (Positions[i].GetType() == source.GetType())
                {
                    Positions[i].MergeFrom(source, unboundReferences, mergeBoundXObjects);
                }
                else
                {
                    Positions.RemoveAt(i);
                    Positions.Insert(i, (PositionType)InstantiateForMerge(source.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                    // No reference redirection is done for positions, unlike the name-keyed lists.
                    Positions[i].MergeFrom(source, unboundReferences, mergeBoundXObjects);

                }
                i++;
            }

            // For positions this is reached only when the source is empty, because any negative
            // diff is otherwise settled at the first source item. In that case all target
            // positions are removed at index 0.
            if (diff < 0)   // There are more elements in our list than the source list
            {
                for (; diff < 0; diff++)    // Remove extra elements
                {
                    Positions.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Name-aligned merge for relationships. Example with a repeated name: source [R,R] and
        /// target [R] give diff 1. At i=0 the names match and the existing R merges with the first
        /// source item. At i=1 the target is exhausted, so a husk is inserted for the second.
        /// </summary>
        private void Relationships_MergeCollectionProperty(VulcanCollection<RelationshipType> sourceList, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            int diff = sourceList.Count - Relationships.Count;

            int i = 0;
            foreach (RelationshipType source in sourceList)
            {
                if (diff != 0)
                {
                    if (i >= Relationships.Count || Relationships[i].Name != source.Name)
                    {
                        // Lists are not aligned, resolve difference with single Add/Remove step and continue
                        if (diff > 0)
                        {
                            Relationships.Insert(i, (RelationshipType)InstantiateForMerge(source.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                            diff--;
                        }
                        else
                        {
                            while (i >= Relationships.Count || Relationships[i].Name != source.Name)
                            {
                                Relationships.RemoveAt(i);
                                diff++;
                                if (diff == 0) break;
                            }
                        }
                    }
                }

                if (Relationships[i].GetType() == source.GetType())
                {
                    Relationships[i].MergeFrom(source, unboundReferences, mergeBoundXObjects);
                }
                else
                {
                    RelationshipType oldItem = Relationships[i];
                    Relationships.RemoveAt(i);
                    Relationships.Insert(i, (RelationshipType)InstantiateForMerge(source.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                    Relationships[i].MergeFrom(source, unboundReferences, mergeBoundXObjects);

                    if (oldItem.Name == source.Name)  // Redirect references if this AstNode isn't in an identified list
                    {
                        foreach (FrameworkItemReference reference in new List<FrameworkItemReference>(oldItem.References))
                        {
                            reference.RedirectReference(Relationships[i]);
                        }
                    }
                }
                i++;
            }

            if (diff < 0)   // There are more elements in our list than the source list
            {
                for (; diff < 0; diff++)    // Remove extra elements
                {
                    Relationships.RemoveAt(i);
                }
            }
        }
        #endregion //Merge

        #region XmlAction Handling
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            // The base handles inherited properties first. Each branch below handles at most one
            // of this type's own property names.
            base.EmitXmlForAction(action);
            // Scalars ignore the details of the action and rewrite their attribute from the
            // current value.
            if (action.PropertyName == "Type")
            {
                Type_EmitSingletonXml();
            }
            if (action.PropertyName == "Properties")
            {
                // The cast relies on actions for collection properties always being collection
                // actions.
                Properties_EmitCollectionXml((AstEngineCollectionAction)action);
            }
            if (action.PropertyName == "Disambiguator")
            {
                Disambiguator_EmitSingletonXml();
            }
            if (action.PropertyName == "Annotations")
            {
                Annotations_EmitCollectionXml((AstEngineCollectionAction)action);
            }
            if (action.PropertyName == "AttachedAnnotations")
            {
                AttachedAnnotations_EmitCollectionXml((AstEngineCollectionAction)action);
            }
            if (action.PropertyName == "Positions")
            {
                Positions_EmitCollectionXml((AstEngineCollectionAction)action);
            }
            if (action.PropertyName == "Relationships")
            {
                Relationships_EmitCollectionXml((AstEngineCollectionAction)action);
            }
        }

        /// <summary>
        /// Re-emits one property from the node's current state rather than from an action. For
        /// scalars index is unused. For lists it selects the single entry to rewrite.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            base.EmitXmlForProperty(propertyName, index);
            if (propertyName == "Type")
            {
                Type_EmitSingletonXml();
            }
            if (propertyName == "Properties")
            {
                // A property-level re-emit of a collection rewrites only the single entry at the
                // given index.
                Properties_EmitCollectionReplaceXml(index);
            }
            if (propertyName == "Disambiguator")
            {
                Disambiguator_EmitSingletonXml();
            }
            if (propertyName == "Annotations")
            {
                Annotations_EmitCollectionReplaceXml(index);
            }
            if (propertyName == "AttachedAnnotations")
            {
                AttachedAnnotations_EmitCollectionReplaceXml(index);
            }
            if (propertyName == "Positions")
            {
                Positions_EmitCollectionReplaceXml(index);
            }
            if (propertyName == "Relationships")
            {
                Relationships_EmitCollectionReplaceXml(index);
            }
        }

        /// <summary>
        /// Writes the current Type into the bound element's attribute. Nothing happens when the
        /// mapped object is not an XElement. Unlike Disambiguator, a non-null Type is rewritten
        /// whether or not it changed.
        /// </summary>
        private void Type_EmitSingletonXml()
        {
            XElement element = XmlMapping.GetXObject() as XElement;

            if (element != null)
            {
                // A null Type removes the attribute entirely rather than writing it as empty.
                if (Type == null)
                {
                    XAttribute attribute = element.Attribute(XName.Get(@"Type"));
                    if (attribute != null)
                    {
                        attribute.Remove();
                    }
                }
                else
                {
                    XName attributeName = XName.Get(@"Type");
                    element.SetAttributeValue(attributeName, Type == null ? string.Empty : Type.ToString());
                }
            }
        }
        /// <summary>
        /// Turns one engine collection action into the matching XML edit. Example: an Add with
        /// NewStartingIndex 1 and two NewItems writes the items now at indexes 1 and 2.
        /// </summary>
        private void Properties_EmitCollectionXml(AstEngineCollectionAction action)
        {
            if (action.ActionType == ActionType.Add)
            {
                Properties_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }
            if (action.ActionType == ActionType.Remove)
            {
                // Removal walks backwards from the last removed item, so the XML positions of the
                // items still to be removed do not shift. Example: two items removed from index 4
                // delete XML item 5 first, then item 4.
                for (int i = action.OldItems.Count - 1; i >= 0; i--)
                {
                    Properties_EmitCollectionRemoveXml(i, action);
                }
                // This check reads the model list after the removal. Once the list is empty, the
                // wrapper element and the text nodes in front of it are removed too.
                if (Properties.Count == 0)
                {
                    RemoveCollectionXmlElement(@"Properties");
                }
            }
            // Clear drops the whole wrapper element in one step instead of removing items one by
            // one.
            if (action.ActionType == ActionType.Clear)
            {
                Properties_EmitCollectionClearXml();
            }
            if (action.ActionType == ActionType.Move)
            {
                Properties_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }
            if (action.ActionType == ActionType.Replace)
            {
                // Replace rewrites only the single item at NewStartingIndex.
                Properties_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }

        /// <summary>
        /// Writes the XML for the list item at index into listElement, which may be a newly created
        /// wrapper.
        /// </summary>
        private void Properties_EmitCollectionAddXml(int index, XElement listElement)
        {
            // When this returns null, the wrapper has no element at index yet, so the item is
            // appended. Otherwise it is placed next to that element.
            XElement targetNode = XmlEmitter.GetTargetCollectionXElement(listElement, index, false);

            // The new item is read from the model list, so this relies on the list already holding
            // it at index when the action is emitted.
            PropertyType copiedItem = Properties[index];

            XName newName = XName.Get(@"Property", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            // The parent is set to this node before any markup is built. GetSchemaLocalName
            // implementations can depend on the parent, as this class's own does.
            copiedItem.ParentItem = this;
            XObject newItem = null;

            // An item that is already bound to XML reuses its existing node under the list's item
            // name. An unbound item is serialized to markup and parsed.
            if (copiedItem.XmlMapping.XPath != null)
            {
                // ChangeXObjectName receives the item's existing XObject and the list's item name.
                // Its result is what gets inserted and then becomes the item's new binding.
                newItem = XmlEmitter.ChangeXObjectName(copiedItem.XmlMapping.GetXObject(), newName);
            }
            else
            {
                CulturedStringBuilder sb = new CulturedStringBuilder();
                // The fragment is built at indent 0 and without the default namespace declaration,
                // then parsed into a standalone element.
                copiedItem.GetBimlFragment(sb, 0, false);
                XElement newElement = XElement.Parse(sb.ToString());
                // Fragments are produced without a namespace, so they are moved into the package
                // namespace to match their siblings.
                if (string.IsNullOrWhiteSpace(newElement.Name.NamespaceName))
                {
                    newElement.Name = XName.Get(newElement.Name.LocalName, @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                }
                newItem = newElement;
            }

            // When there is neither a target slot nor a wrapper, nothing is inserted, but the item
            // is still rebound below to the new node.
            if (targetNode == null && listElement != null)  // Need to create new element from wrapper
            {
                XElement listElement2 = (XElement)listElement;
                // Tab detection looks at the existing wrapper, so new padding uses the same kind
                // of indentation as the surrounding XML.
                bool usesTabSpacing = XmlEmitter.UsesTabSpacing(listElement2);
                // If the wrapper already has content, a single tab is used as the left padding.
                // Otherwise the padding is derived from the wrapper's own indentation one level
                // deeper.
                XText elementPaddingLeft = listElement2.Nodes().Count()>0? new XText("\t") : XmlEmitter.GetLeftPadding(listElement2, 1, true, usesTabSpacing);
                // The right padding is the wrapper's own indentation. It is placed after the new
                // item, in front of the wrapper's end tag.
                XText elementPaddingRight = XmlEmitter.GetLeftPadding(listElement2, 0, true, usesTabSpacing);
                if (elementPaddingLeft != null && elementPaddingRight != null)
                {
                    XElement newItemElement = newItem as XElement;
                    if (newItemElement != null && newItemElement.HasElements)
                    {
                        XText childElementPadding = listElement2.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(listElement2, 1, false, usesTabSpacing);
                        // Each nested element is given the same indentation text so that the
                        // inserted subtree lines up.
                        foreach (XElement descendant in newItemElement.Descendants())
                        {
                            // One XText is reused for every descendant. LINQ to XML copies a node
                            // that already has a parent when it is added again, so each insertion
                            // receives its own text node.
                            descendant.AddBeforeSelf(childElementPadding);
                        }
                        // HasElements guarantees a last child, so LastNode is not null here. The
                        // padding after it indents the closing tag of the new item.
                        newItemElement.LastNode.AddAfterSelf(childElementPadding);

                        listElement2.Add(elementPaddingLeft, newItemElement, elementPaddingRight);
                    }
                    else
                    {
                        listElement2.Add(elementPaddingLeft, newItem, elementPaddingRight);
                    }
                }
                else
                {
                    // Without derived padding, the item is appended bare. The XML stays
                    // well-formed, but no indentation is added.
                    listElement2.Add(newItem);
                }
            }
            else if (targetNode != null)
            {
                // At index 0 the item goes before the current first element, with no padding
                // added.
                if (index == 0)
                {
                    targetNode.AddBeforeSelf(newItem);
                }
                else
                {
                    // For later indexes, the padding is copied from the target element's own
                    // indentation. The new item goes directly after the target with that padding
                    // in front of it.
                    XText elementPadding = XmlEmitter.GetLeftPadding(targetNode, 0, true);
                    if (elementPadding != null)
                    {
                        XElement newItemElement = newItem as XElement;
                        if (newItemElement != null && newItemElement.HasElements)
                        {
                            XText childElementPadding = XmlEmitter.GetLeftPadding(targetNode, 0, false);
                            foreach (XElement descendant in newItemElement.Descendants())
                            {
                                descendant.AddBeforeSelf(childElementPadding);
                            }
                            newItemElement.LastNode.AddAfterSelf(childElementPadding);

                            // Padding and item are added in one call, so they land together
                            // immediately after the target, in that order.
                            targetNode.AddAfterSelf(elementPadding, newItemElement);
                        }
                        else
                        {
                            targetNode.AddAfterSelf(elementPadding, newItem);
                        }
                    }
                    else
                    {
                        // If no indentation can be derived, a bare newline is used to separate the
                        // new item from its neighbour.
                        targetNode.AddAfterSelf(new XText(Environment.NewLine), newItem);
                    }
                }
            }
            // The item is rebound to the node that was actually inserted, so later edits find it.
            copiedItem.XmlMapping = new XmlMapping(newItem, @"Properties", BimlFile);
        }

        private void Properties_EmitCollectionAddWithWrapperXml(int startingIndex, int count)
        {
            // The wrapper is located or created once for the whole batch. The counts let the
            // helper decide whether a new wrapper is needed.
            XElement listElement = XmlEmitter.GetListElement(XmlMapping, BimlFile, "Properties", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02", Properties.Count, count);
            // Items are emitted in ascending order, so each call finds its predecessor already in
            // the XML. Example: two items added at index 3 emit index 3 first, then index 4 next
            // to it.
            for (int i = 0; i < count; i++)
            {
                Properties_EmitCollectionAddXml(startingIndex + i, listElement);
            }
        }

        /// <summary>
        /// Removes the XML for one item of a Remove action. It does nothing unless the node is
        /// bound to an element that has a Properties wrapper holding an element at the computed
        /// position.
        /// </summary>
        private void Properties_EmitCollectionRemoveXml(int index, AstEngineCollectionAction action)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement OwnerXObject = XmlMapping.GetXObject() as XElement;
                if (OwnerXObject != null)
                {
                    XElement listElement = OwnerXObject.Element(XName.Get(@"Properties", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null)
                    {
                        // The XML position is the action's starting index plus this item's offset
                        // within the removed block.
                        XElement targetNode = XmlEmitter.GetTargetCollectionXElement(listElement, action.OldStartingIndex + index, true);

                        if (targetNode != null)
                        {
                            // Whitespace-only text nodes before the element are removed with it,
                            // so no blank line is left behind. Scanning stops at the first text
                            // node that contains anything.
                            XText elementPadding = targetNode.PreviousNode as XText;
                            // Example: if the element is preceded by a newline-and-tab text node
                            // and, before that, a comment, only the text node is removed. The scan
                            // stops at the first node that is not XText or that contains non-blank
                            // text.
                            while (elementPadding != null && elementPadding.ToString().Trim().Length == 0)
                            {
                                XText oldElementPadding = elementPadding;
                                elementPadding = elementPadding.PreviousNode as XText;
                                oldElementPadding.Remove();
                            }
                            targetNode.Remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This removes only the wrapper element. Unlike the emptying path in
        /// RemoveCollectionXmlElement, any text in front of the wrapper is left in place.
        /// </summary>
        private void Properties_EmitCollectionClearXml()
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement OwnerXObject = XmlMapping.GetXObject() as XElement;
                if (OwnerXObject != null)
                {
                    XElement listElement = OwnerXObject.Element(XName.Get(@"Properties", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null)
                    {
                        // Removing the wrapper detaches all item elements inside it in one
                        // operation.
                        listElement.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Example: with three items, a move from 0 to 2 detaches the first node and leaves two.
        /// Index 2 is the last slot, so the node goes after the element now at 1. A move from 2 to
        /// 0 instead goes before the element at 0.
        /// </summary>
        private void Properties_EmitCollectionMoveXml(int oldIndex, int newIndex)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement OwnerXObject = XmlMapping.GetXObject() as XElement;
                if (OwnerXObject != null)
                {
                    XElement listElement = OwnerXObject.Element(XName.Get(@"Properties", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    // Moves with fewer than two items, or with equal indexes, change nothing in
                    // the XML.
                    if (listElement != null && Properties.Count > 1 && oldIndex != newIndex)
                    {
                        XElement oldNode = XmlEmitter.GetTargetCollectionXElement(listElement, oldIndex, true);
                        // The node is detached before its new anchor is looked up, so the anchor
                        // indexes refer to the list without it.
                        oldNode.Remove();
                        // Moving to the last slot has no element at newIndex to insert before, so
                        // the node is placed after the element at newIndex - 1.
                        if (newIndex == Properties.Count - 1)
                        {
                            XmlEmitter.GetTargetCollectionXElement(listElement, newIndex - 1, true).AddAfterSelf(oldNode);
                        }
                        else
                        {
                            XmlEmitter.GetTargetCollectionXElement(listElement, newIndex, true).AddBeforeSelf(oldNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Swaps the XML of the item at index for the item's own bound node, renamed to the item
        /// element name. The mapping is rebound before the swap, so it already names the node that
        /// ends up in the tree.
        /// </summary>
        private void Properties_EmitCollectionReplaceXml(int index)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement OwnerXObject = XmlMapping.GetXObject() as XElement;
                if (OwnerXObject != null)
                {
                    XElement listElement = OwnerXObject.Element(XName.Get(@"Properties", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null)
                    {
                        XElement targetNode = XmlEmitter.GetTargetCollectionXElement(listElement, index, true);

                        PropertyType copiedItem = Properties[index];

                        XName newName = XName.Get(@"Property", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                        copiedItem.ParentItem = this;
                        // Replace assumes the item already has bound XML and reuses that node
                        // under the list's item name.
                        XObject newItem = XmlEmitter.ChangeXObjectName(copiedItem.XmlMapping.GetXObject(), newName);

                        copiedItem.XmlMapping = new XmlMapping(newItem, @"Properties", BimlFile);

                        targetNode.ReplaceWith(newItem);
                    }
                }
            }
        }

        /// <summary>
        /// Writes Disambiguator into the bound element. A null value removes the attribute whatever
        /// the flag says, while a non-null value is written only once the setter has seen a real
        /// change. Example: parsing Disambiguator="2" sets the flag, because "2" differs from the
        /// initial null, so a later emit rewrites it.
        /// </summary>
        private void Disambiguator_EmitSingletonXml()
        {
            XElement element = XmlMapping.GetXObject() as XElement;

            if (element != null)
            {
                if (Disambiguator == null)
                {
                    XAttribute attribute = element.Attribute(XName.Get(@"Disambiguator"));
                    if (attribute != null)
                    {
                        attribute.Remove();
                    }
                }
                else
                {
                    XName attributeName = XName.Get(@"Disambiguator");
                    // Even a non-null value is written only if it was explicitly changed. A value
                    // that never changed leaves the existing XML attribute as it is.
                    if (_isDisambiguatorExplicitlySet)
                    {
                        element.SetAttributeValue(attributeName, Disambiguator == null ? string.Empty : Disambiguator.ToString());
                    }
                }
            }
        }
        /// <summary>
        /// Annotation counterpart of Properties_EmitCollectionXml. Example: removing the last
        /// annotation leaves the list empty, so after the item's XML is deleted the Annotations
        /// wrapper is removed as well.
        /// </summary>
        private void Annotations_EmitCollectionXml(AstEngineCollectionAction action)
        {
            if (action.ActionType == ActionType.Add)
            {
                Annotations_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }
            if (action.ActionType == ActionType.Remove)
            {
                for (int i = action.OldItems.Count - 1; i >= 0; i--)
                {
                    Annotations_EmitCollectionRemoveXml(i, action);
                }
                if (Annotations.Count == 0)
                {
                    RemoveCollectionXmlElement(@"Annotations");
                }
            }
            if (action.ActionType == ActionType.Clear)
            {
                Annotations_EmitCollectionClearXml();
            }
            if (action.ActionType == ActionType.Move)
            {
                Annotations_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }
            if (action.ActionType == ActionType.Replace)
            {
                Annotations_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }

        /// <summary>
        /// Add emitter for annotations. The item is renamed or serialized to the Annotation element
        /// name and then rebound under the Annotations list name.
        /// </summary>
        private void Annotations_EmitCollectionAddXml(int index, XElement listElement)
        {
            XElement targetNode = XmlEmitter.GetTargetCollectionXElement(listElement, index, false);

            AnnotationType copiedItem = Annotations[index];

            XName newName = XName.Get(@"Annotation", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            copiedItem.ParentItem = this;
            XObject newItem = null;

            if (copiedItem.XmlMapping.XPath != null)
            {
                newItem = XmlEmitter.ChangeXObjectName(copiedItem.XmlMapping.GetXObject(), newName);
            }
            else
            {
                CulturedStringBuilder sb = new CulturedStringBuilder();
                copiedItem.GetBimlFragment(sb, 0, false);
                XElement newElement = XElement.Parse(sb.ToString());
                if (string.IsNullOrWhiteSpace(newElement.Name.NamespaceName))
                {
                    newElement.Name = XName.Get(newElement.Name.LocalName, @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                }
                newItem = newElement;
            }

            if (targetNode == null && listElement != null)  // Need to create new element from wrapper
            {
                XElement listElement2 = (XElement)listElement;
                bool usesTabSpacing = XmlEmitter.UsesTabSpacing(listElement2);
                // Example: into an empty wrapper, the left padding comes from the wrapper's
                // indentation one level deeper. Into a wrapper that already has nodes, a single
                // tab is used.
                XText elementPaddingLeft = listElement2.Nodes().Count()>0? new XText("\t") : XmlEmitter.GetLeftPadding(listElement2, 1, true, usesTabSpacing);
                XText elementPaddingRight = XmlEmitter.GetLeftPadding(listElement2, 0, true, usesTabSpacing);
                if (elementPaddingLeft != null && elementPaddingRight != null)
                {
                    XElement newItemElement = newItem as XElement;
                    if (newItemElement != null && newItemElement.HasElements)
                    {
                        XText childElementPadding = listElement2.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(listElement2, 1, false, usesTabSpacing);
                        foreach (XElement descendant in newItemElement.Descendants())
                        {
                            descendant.AddBeforeSelf(childElementPadding);
                        }
                        newItemElement.LastNode.AddAfterSelf(childElementPadding);

                        listElement2.Add(elementPaddingLeft, newItemElement, elementPaddingRight);
                    }
                    else
                    {
                        listElement2.Add(elementPaddingLeft, newItem, elementPaddingRight);
                    }
                }
                else
                {
                    listElement2.Add(newItem);
                }
            }
            else if (targetNode != null)
            {
                if (index == 0)
                {
                    targetNode.AddBeforeSelf(newItem);
                }
                else
                {
                    XText elementPadding = XmlEmitter.GetLeftPadding(targetNode, 0, true);
                    if (elementPadding != null)
                    {
                        XElement newItemElement = newItem as XElement;
                        if (newItemElement != null && newItemElement.HasElements)
                        {
                            XText childElementPadding = XmlEmitter.GetLeftPadding(targetNode, 0, false);
                            foreach (XElement descendant in newItemElement.Descendants())
                            {
                                descendant.AddBeforeSelf(childElementPadding);
                            }
                            newItemElement.LastNode.AddAfterSelf(childElementPadding);

                            targetNode.AddAfterSelf(elementPadding, newItemElement);
                        }
                        else
                        {
                            targetNode.AddAfterSelf(elementPadding, newItem);
                        }
                    }
                    else
                    {
                        targetNode.AddAfterSelf(new XText(Environment.NewLine), newItem);
                    }
                }
            }
            copiedItem.XmlMapping = new XmlMapping(newItem, @"Annotations", BimlFile);
        }

        /// <summary>
        /// Finds or creates the Annotations wrapper once, then emits each added annotation into it
        /// in index order.
        /// </summary>
        private void Annotations_EmitCollectionAddWithWrapperXml(int startingIndex, int count)
        {
            XElement listElement = XmlEmitter.GetListElement(XmlMapping, BimlFile, "Annotations", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02", Annotations.Count, count);
            for (int i = 0; i < count; i++)
            {
                Annotations_EmitCollectionAddXml(startingIndex + i, listElement);
            }
        }

        /// <summary>
        /// Removes one annotation's XML together with the blank text in front of it. The item is
        /// addressed by its index in the list as it was before the removal.
        /// </summary>
        private void Annotations_EmitCollectionRemoveXml(int index, AstEngineCollectionAction action)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement OwnerXObject = XmlMapping.GetXObject() as XElement;
                if (OwnerXObject != null)
                {
                    XElement listElement = OwnerXObject.Element(XName.Get(@"Annotations", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null)
                    {
                        XElement targetNode = XmlEmitter.GetTargetCollectionXElement(listElement, action.OldStartingIndex + index, true);

                        if (targetNode != null)
                        {
                            XText elementPadding = targetNode.PreviousNode as XText;
                            while (elementPadding != null && elementPadding.ToString().Trim().Length == 0)
                            {
                                XText oldElementPadding = elementPadding;
                                elementPadding = elementPadding.PreviousNode as XText;
                                oldElementPadding.Remove();
                            }
                            targetNode.Remove();
                        }
                    }
                }
            }
        }

        private void Annotations_EmitCollectionClearXml()
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement OwnerXObject = XmlMapping.GetXObject() as XElement;
                if (OwnerXObject != null)
                {
                    XElement listElement = OwnerXObject.Element(XName.Get(@"Annotations", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null)
                    {
                        listElement.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Example: with four annotations, a move from 1 to 3 detaches node 1 and leaves three.
        /// Index 3 is the last slot, so the node goes after the element at 2.
        /// </summary>
        private void Annotations_EmitCollectionMoveXml(int oldIndex, int newIndex)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement OwnerXObject = XmlMapping.GetXObject() as XElement;
                if (OwnerXObject != null)
                {
                    XElement listElement = OwnerXObject.Element(XName.Get(@"Annotations", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null && Annotations.Count > 1 && oldIndex != newIndex)
                    {
                        XElement oldNode = XmlEmitter.GetTargetCollectionXElement(listElement, oldIndex, true);
                        oldNode.Remove();
                        if (newIndex == Annotations.Count - 1)
                        {
                            XmlEmitter.GetTargetCollectionXElement(listElement, newIndex - 1, true).AddAfterSelf(oldNode);
                        }
                        else
                        {
                            XmlEmitter.GetTargetCollectionXElement(listElement, newIndex, true).AddBeforeSelf(oldNode);
                        }
                    }
                }
            }
        }

        private void Annotations_EmitCollectionReplaceXml(int index)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement OwnerXObject = XmlMapping.GetXObject() as XElement;
                if (OwnerXObject != null)
                {
                    XElement listElement = OwnerXObject.Element(XName.Get(@"Annotations", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null)
                    {
                        XElement targetNode = XmlEmitter.GetTargetCollectionXElement(listElement, index, true);

                        AnnotationType copiedItem = Annotations[index];

                        XName newName = XName.Get(@"Annotation", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                        copiedItem.ParentItem = this;
                        XObject newItem = XmlEmitter.ChangeXObjectName(copiedItem.XmlMapping.GetXObject(), newName);

                        copiedItem.XmlMapping = new XmlMapping(newItem, @"Annotations", BimlFile);

                        targetNode.ReplaceWith(newItem);
                    }
                }
            }
        }
        /// <summary>
        /// Attached-annotation counterpart of the Properties dispatcher. Each action type maps to
        /// one of the XML edits below.
        /// </summary>
        private void AttachedAnnotations_EmitCollectionXml(AstEngineCollectionAction action)
        {
            if (action.ActionType == ActionType.Add)
            {
                AttachedAnnotations_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }
            if (action.ActionType == ActionType.Remove)
            {
                for (int i = action.OldItems.Count - 1; i >= 0; i--)
                {
                    AttachedAnnotations_EmitCollectionRemoveXml(i, action);
                }
                if (AttachedAnnotations.Count == 0)
                {
                    RemoveCollectionXmlElement(@"AttachedAnnotations");
                }
            }
            if (action.ActionType == ActionType.Clear)
            {
                AttachedAnnotations_EmitCollectionClearXml();
            }
            if (action.ActionType == ActionType.Move)
            {
                AttachedAnnotations_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }
            if (action.ActionType == ActionType.Replace)
            {
                AttachedAnnotations_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }

        /// <summary>
        /// Add emitter for attached annotations. It uses AttachedAnnotation as the item element
        /// name and AttachedAnnotations as the list name for the rebinding.
        /// </summary>
        private void AttachedAnnotations_EmitCollectionAddXml(int index, XElement listElement)
        {
            XElement targetNode = XmlEmitter.GetTargetCollectionXElement(listElement, index, false);

            AnnotationReferenceType copiedItem = AttachedAnnotations[index];

            XName newName = XName.Get(@"AttachedAnnotation", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            copiedItem.ParentItem = this;
            XObject newItem = null;

            if (copiedItem.XmlMapping.XPath != null)
            {
                newItem = XmlEmitter.ChangeXObjectName(copiedItem.XmlMapping.GetXObject(), newName);
            }
            else
            {
                CulturedStringBuilder sb = new CulturedStringBuilder();
                copiedItem.GetBimlFragment(sb, 0, false);
                XElement newElement = XElement.Parse(sb.ToString());
                if (string.IsNullOrWhiteSpace(newElement.Name.NamespaceName))
                {
                    newElement.Name = XName.Get(newElement.Name.LocalName, @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                }
                newItem = newElement;
            }

            if (targetNode == null && listElement != null)  // Need to create new element from wrapper
            {
                XElement listElement2 = (XElement)listElement;
                bool usesTabSpacing = XmlEmitter.UsesTabSpacing(listElement2);
                XText elementPaddingLeft = listElement2.Nodes().Count()>0? new XText("\t") : XmlEmitter.GetLeftPadding(listElement2, 1, true, usesTabSpacing);
                XText elementPaddingRight = XmlEmitter.GetLeftPadding(listElement2, 0, true, usesTabSpacing);
                if (elementPaddingLeft != null && elementPaddingRight != null)
                {
                    XElement newItemElement = newItem as XElement;
                    if (newItemElement != null && newItemElement.HasElements)
                    {
                        XText childElementPadding = listElement2.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(listElement2, 1, false, usesTabSpacing);
                        foreach (XElement descendant in newItemElement.Descendants())
                        {
                            descendant.AddBeforeSelf(childElementPadding);
                        }
                        newItemElement.LastNode.AddAfterSelf(childElementPadding);

                        listElement2.Add(elementPaddingLeft, newItemElement, elementPaddingRight);
                    }
                    else
                    {
                        listElement2.Add(elementPaddingLeft, newItem, elementPaddingRight);
                    }
                }
                else
                {
                    listElement2.Add(newItem);
                }
            }
            else if (targetNode != null)
            {
                // Example: adding at index 0 puts the new node directly before the current first
                // element, with no padding of its own.
                if (index == 0)
                {
                    targetNode.AddBeforeSelf(newItem);
                }
                else
                {
                    XText elementPadding = XmlEmitter.GetLeftPadding(targetNode, 0, true);
                    if (elementPadding != null)
                    {
                        XElement newItemElement = newItem as XElement;
                        if (newItemElement != null && newItemElement.HasElements)
                        {
                            XText childElementPadding = XmlEmitter.GetLeftPadding(targetNode, 0, false);
                            foreach (XElement descendant in newItemElement.Descendants())
                            {
                                descendant.AddBeforeSelf(childElementPadding);
                            }
                            newItemElement.LastNode.AddAfterSelf(childElementPadding);

                            targetNode.AddAfterSelf(elementPadding, newItemElement);
                        }
                        else
                        {
                            targetNode.AddAfterSelf(elementPadding, newItem);
                        }
                    }
                    else
                    {
                        targetNode.AddAfterSelf(new XText(Environment.NewLine), newItem);
                    }
                }
            }
            copiedItem.XmlMapping = new XmlMapping(newItem, @"AttachedAnnotations", BimlFile);
        }

        private void AttachedAnnotations_EmitCollectionAddWithWrapperXml(int startingIndex, int count)
        {
            XElement listElement = XmlEmitter.GetListElement(XmlMapping, BimlFile, "AttachedAnnotations", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02", AttachedAnnotations.Count, count);
            for (int i = 0; i < count; i++)
            {
                AttachedAnnotations_EmitCollectionAddXml(startingIndex + i, listElement);
            }
        }

        /// <summary>
        /// Example: removing one attached annotation at index 0 deletes the first XML item and any
        /// blank text nodes directly in front of it.
        /// </summary>
        private void AttachedAnnotations_EmitCollectionRemoveXml(int index, AstEngineCollectionAction action)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement OwnerXObject = XmlMapping.GetXObject() as XElement;
                if (OwnerXObject != null)
                {
                    XElement listElement = OwnerXObject.Element(XName.Get(@"AttachedAnnotations", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null)
                    {
                        XElement targetNode = XmlEmitter.GetTargetCollectionXElement(listElement, action.OldStartingIndex + index, true);

                        if (targetNode != null)
                        {
                            XText elementPadding = targetNode.PreviousNode as XText;
                            while (elementPadding != null && elementPadding.ToString().Trim().Length == 0)
                            {
                                XText oldElementPadding = elementPadding;
                                elementPadding = elementPadding.PreviousNode as XText;
                                oldElementPadding.Remove();
                            }
                            targetNode.Remove();
                        }
                    }
                }
            }
        }

        private void AttachedAnnotations_EmitCollectionClearXml()
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement OwnerXObject = XmlMapping.GetXObject() as XElement;
                if (OwnerXObject != null)
                {
                    XElement listElement = OwnerXObject.Element(XName.Get(@"AttachedAnnotations", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null)
                    {
                        listElement.Remove();
                    }
                }
            }
        }

        private void AttachedAnnotations_EmitCollectionMoveXml(int oldIndex, int newIndex)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement OwnerXObject = XmlMapping.GetXObject() as XElement;
                if (OwnerXObject != null)
                {
                    XElement listElement = OwnerXObject.Element(XName.Get(@"AttachedAnnotations", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    // The XML is left unchanged when fewer than two items remain in the model or
                    // when the two indexes are equal.
                    if (listElement != null && AttachedAnnotations.Count > 1 && oldIndex != newIndex)
                    {
                        XElement oldNode = XmlEmitter.GetTargetCollectionXElement(listElement, oldIndex, true);
                        oldNode.Remove();
                        if (newIndex == AttachedAnnotations.Count - 1)
                        {
                            XmlEmitter.GetTargetCollectionXElement(listElement, newIndex - 1, true).AddAfterSelf(oldNode);
                        }
                        else
                        {
                            XmlEmitter.GetTargetCollectionXElement(listElement, newIndex, true).AddBeforeSelf(oldNode);
                        }
                    }
                }
            }
        }

        private void AttachedAnnotations_EmitCollectionReplaceXml(int index)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement OwnerXObject = XmlMapping.GetXObject() as XElement;
                if (OwnerXObject != null)
                {
                    XElement listElement = OwnerXObject.Element(XName.Get(@"AttachedAnnotations", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null)
                    {
                        XElement targetNode = XmlEmitter.GetTargetCollectionXElement(listElement, index, true);

                        AnnotationReferenceType copiedItem = AttachedAnnotations[index];

                        XName newName = XName.Get(@"AttachedAnnotation", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                        copiedItem.ParentItem = this;
                        XObject newItem = XmlEmitter.ChangeXObjectName(copiedItem.XmlMapping.GetXObject(), newName);

                        copiedItem.XmlMapping = new XmlMapping(newItem, @"AttachedAnnotations", BimlFile);

                        targetNode.ReplaceWith(newItem);
                    }
                }
            }
        }
        /// <summary>
        /// Position counterpart of the dispatcher. Although positions define no symbols, their XML
        /// is edited in the same way as the other lists.
        /// </summary>
        private void Positions_EmitCollectionXml(AstEngineCollectionAction action)
        {
            if (action.ActionType == ActionType.Add)
            {
                Positions_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }
            if (action.ActionType == ActionType.Remove)
            {
                for (int i = action.OldItems.Count - 1; i >= 0; i--)
                {
                    Positions_EmitCollectionRemoveXml(i, action);
                }
                if (Positions.Count == 0)
                {
                    RemoveCollectionXmlElement(@"Positions");
                }
            }
            if (action.ActionType == ActionType.Clear)
            {
                Positions_EmitCollectionClearXml();
            }
            if (action.ActionType == ActionType.Move)
            {
                Positions_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }
            if (action.ActionType == ActionType.Replace)
            {
                Positions_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }

        private void Positions_EmitCollectionAddXml(int index, XElement listElement)
        {
            XElement targetNode = XmlEmitter.GetTargetCollectionXElement(listElement, index, false);

            PositionType copiedItem = Positions[index];

            XName newName = XName.Get(@"Position", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            copiedItem.ParentItem = this;
            XObject newItem = null;

            if (copiedItem.XmlMapping.XPath != null)
            {
                newItem = XmlEmitter.ChangeXObjectName(copiedItem.XmlMapping.GetXObject(), newName);
            }
            else
            {
                CulturedStringBuilder sb = new CulturedStringBuilder();
                copiedItem.GetBimlFragment(sb, 0, false);
                XElement newElement = XElement.Parse(sb.ToString());
                if (string.IsNullOrWhiteSpace(newElement.Name.NamespaceName))
                {
                    newElement.Name = XName.Get(newElement.Name.LocalName, @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                }
                newItem = newElement;
            }

            // The wrapper path is taken when the wrapper has no element at the target index yet,
            // for example when appending past the last position.
            if (targetNode == null && listElement != null)  // Need to create new element from wrapper
            {
                XElement listElement2 = (XElement)listElement;
                bool usesTabSpacing = XmlEmitter.UsesTabSpacing(listElement2);
                XText elementPaddingLeft = listElement2.Nodes().Count()>0? new XText("\t") : XmlEmitter.GetLeftPadding(listElement2, 1, true, usesTabSpacing);
                XText elementPaddingRight = XmlEmitter.GetLeftPadding(listElement2, 0, true, usesTabSpacing);
                if (elementPaddingLeft != null && elementPaddingRight != null)
                {
                    XElement newItemElement = newItem as XElement;
                    if (newItemElement != null && newItemElement.HasElements)
                    {
                        XText childElementPadding = listElement2.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(listElement2, 1, false, usesTabSpacing);
                        foreach (XElement descendant in newItemElement.Descendants())
                        {
                            descendant.AddBeforeSelf(childElementPadding);
                        }
                        newItemElement.LastNode.AddAfterSelf(childElementPadding);

                        listElement2.Add(elementPaddingLeft, newItemElement, elementPaddingRight);
                    }
                    else
                    {
                        listElement2.Add(elementPaddingLeft, newItem, elementPaddingRight);
                    }
                }
                else
                {
                    listElement2.Add(newItem);
                }
            }
            else if (targetNode != null)
            {
                if (index == 0)
                {
                    targetNode.AddBeforeSelf(newItem);
                }
                else
                {
                    XText elementPadding = XmlEmitter.GetLeftPadding(targetNode, 0, true);
                    if (elementPadding != null)
                    {
                        XElement newItemElement = newItem as XElement;
                        if (newItemElement != null && newItemElement.HasElements)
                        {
                            XText childElementPadding = XmlEmitter.GetLeftPadding(targetNode, 0, false);
                            foreach (XElement descendant in newItemElement.Descendants())
                            {
                                descendant.AddBeforeSelf(childElementPadding);
                            }
                            newItemElement.LastNode.AddAfterSelf(childElementPadding);

                            targetNode.AddAfterSelf(elementPadding, newItemElement);
                        }
                        else
                        {
                            targetNode.AddAfterSelf(elementPadding, newItem);
                        }
                    }
                    else
                    {
                        targetNode.AddAfterSelf(new XText(Environment.NewLine), newItem);
                    }
                }
            }
            copiedItem.XmlMapping = new XmlMapping(newItem, @"Positions", BimlFile);
        }

        private void Positions_EmitCollectionAddWithWrapperXml(int startingIndex, int count)
        {
            XElement listElement = XmlEmitter.GetListElement(XmlMapping, BimlFile, "Positions", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02", Positions.Count, count);
            for (int i = 0; i < count; i++)
            {
                Positions_EmitCollectionAddXml(startingIndex + i, listElement);
            }
        }

        private void Positions_EmitCollectionRemoveXml(int index, AstEngineCollectionAction action)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement OwnerXObject = XmlMapping.GetXObject() as XElement;
                if (OwnerXObject != null)
                {
                    XElement listElement = OwnerXObject.Element(XName.Get(@"Positions", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null)
                    {
                        XElement targetNode = XmlEmitter.GetTargetCollectionXElement(listElement, action.OldStartingIndex + index, true);

                        if (targetNode != null)
                        {
                            XText elementPadding = targetNode.PreviousNode as XText;
                            while (elementPadding != null && elementPadding.ToString().Trim().Length == 0)
                            {
                                XText oldElementPadding = elementPadding;
                                elementPadding = elementPadding.PreviousNode as XText;
                                oldElementPadding.Remove();
                            }
                            targetNode.Remove();
                        }
                    }
                }
            }
        }

        private void Positions_EmitCollectionClearXml()
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement OwnerXObject = XmlMapping.GetXObject() as XElement;
                if (OwnerXObject != null)
                {
                    XElement listElement = OwnerXObject.Element(XName.Get(@"Positions", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null)
                    {
                        listElement.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Example: with two positions, a move from 1 to 0 detaches the second node. Index 0 is not
        /// the last slot, so the node goes before the element at 0.
        /// </summary>
        private void Positions_EmitCollectionMoveXml(int oldIndex, int newIndex)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement OwnerXObject = XmlMapping.GetXObject() as XElement;
                if (OwnerXObject != null)
                {
                    XElement listElement = OwnerXObject.Element(XName.Get(@"Positions", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null && Positions.Count > 1 && oldIndex != newIndex)
                    {
                        XElement oldNode = XmlEmitter.GetTargetCollectionXElement(listElement, oldIndex, true);
                        oldNode.Remove();
                        if (newIndex == Positions.Count - 1)
                        {
                            XmlEmitter.GetTargetCollectionXElement(listElement, newIndex - 1, true).AddAfterSelf(oldNode);
                        }
                        else
                        {
                            XmlEmitter.GetTargetCollectionXElement(listElement, newIndex, true).AddBeforeSelf(oldNode);
                        }
                    }
                }
            }
        }

        private void Positions_EmitCollectionReplaceXml(int index)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement OwnerXObject = XmlMapping.GetXObject() as XElement;
                if (OwnerXObject != null)
                {
                    XElement listElement = OwnerXObject.Element(XName.Get(@"Positions", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null)
                    {
                        XElement targetNode = XmlEmitter.GetTargetCollectionXElement(listElement, index, true);

                        PositionType copiedItem = Positions[index];

                        XName newName = XName.Get(@"Position", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                        copiedItem.ParentItem = this;
                        XObject newItem = XmlEmitter.ChangeXObjectName(copiedItem.XmlMapping.GetXObject(), newName);

                        copiedItem.XmlMapping = new XmlMapping(newItem, @"Positions", BimlFile);

                        targetNode.ReplaceWith(newItem);
                    }
                }
            }
        }
        /// <summary>
        /// Relationship counterpart of the dispatcher. Only the wrapper and item names differ from
        /// the Properties version.
        /// </summary>
        private void Relationships_EmitCollectionXml(AstEngineCollectionAction action)
        {
            if (action.ActionType == ActionType.Add)
            {
                Relationships_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }
            if (action.ActionType == ActionType.Remove)
            {
                for (int i = action.OldItems.Count - 1; i >= 0; i--)
                {
                    Relationships_EmitCollectionRemoveXml(i, action);
                }
                if (Relationships.Count == 0)
                {
                    RemoveCollectionXmlElement(@"Relationships");
                }
            }
            if (action.ActionType == ActionType.Clear)
            {
                Relationships_EmitCollectionClearXml();
            }
            if (action.ActionType == ActionType.Move)
            {
                Relationships_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }
            if (action.ActionType == ActionType.Replace)
            {
                Relationships_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }

        /// <summary>
        /// Add emitter for relationships. An item that already has an XPath keeps its node, renamed
        /// to Relationship. Otherwise fresh markup is generated, parsed and placed in the package
        /// namespace.
        /// </summary>
        private void Relationships_EmitCollectionAddXml(int index, XElement listElement)
        {
            XElement targetNode = XmlEmitter.GetTargetCollectionXElement(listElement, index, false);

            RelationshipType copiedItem = Relationships[index];

            XName newName = XName.Get(@"Relationship", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            copiedItem.ParentItem = this;
            XObject newItem = null;

            if (copiedItem.XmlMapping.XPath != null)
            {
                newItem = XmlEmitter.ChangeXObjectName(copiedItem.XmlMapping.GetXObject(), newName);
            }
            else
            {
                CulturedStringBuilder sb = new CulturedStringBuilder();
                copiedItem.GetBimlFragment(sb, 0, false);
                XElement newElement = XElement.Parse(sb.ToString());
                if (string.IsNullOrWhiteSpace(newElement.Name.NamespaceName))
                {
                    newElement.Name = XName.Get(newElement.Name.LocalName, @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                }
                newItem = newElement;
            }

            if (targetNode == null && listElement != null)  // Need to create new element from wrapper
            {
                XElement listElement2 = (XElement)listElement;
                bool usesTabSpacing = XmlEmitter.UsesTabSpacing(listElement2);
                XText elementPaddingLeft = listElement2.Nodes().Count()>0? new XText("\t") : XmlEmitter.GetLeftPadding(listElement2, 1, true, usesTabSpacing);
                XText elementPaddingRight = XmlEmitter.GetLeftPadding(listElement2, 0, true, usesTabSpacing);
                if (elementPaddingLeft != null && elementPaddingRight != null)
                {
                    XElement newItemElement = newItem as XElement;
                    if (newItemElement != null && newItemElement.HasElements)
                    {
                        XText childElementPadding = listElement2.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(listElement2, 1, false, usesTabSpacing);
                        foreach (XElement descendant in newItemElement.Descendants())
                        {
                            descendant.AddBeforeSelf(childElementPadding);
                        }
                        newItemElement.LastNode.AddAfterSelf(childElementPadding);

                        listElement2.Add(elementPaddingLeft, newItemElement, elementPaddingRight);
                    }
                    else
                    {
                        listElement2.Add(elementPaddingLeft, newItem, elementPaddingRight);
                    }
                }
                else
                {
                    listElement2.Add(newItem);
                }
            }
            else if (targetNode != null)
            {
                if (index == 0)
                {
                    targetNode.AddBeforeSelf(newItem);
                }
                else
                {
                    XText elementPadding = XmlEmitter.GetLeftPadding(targetNode, 0, true);
                    if (elementPadding != null)
                    {
                        XElement newItemElement = newItem as XElement;
                        if (newItemElement != null && newItemElement.HasElements)
                        {
                            XText childElementPadding = XmlEmitter.GetLeftPadding(targetNode, 0, false);
                            foreach (XElement descendant in newItemElement.Descendants())
                            {
                                descendant.AddBeforeSelf(childElementPadding);
                            }
                            newItemElement.LastNode.AddAfterSelf(childElementPadding);

                            targetNode.AddAfterSelf(elementPadding, newItemElement);
                        }
                        else
                        {
                            targetNode.AddAfterSelf(elementPadding, newItem);
                        }
                    }
                    else
                    {
                        targetNode.AddAfterSelf(new XText(Environment.NewLine), newItem);
                    }
                }
            }
            copiedItem.XmlMapping = new XmlMapping(newItem, @"Relationships", BimlFile);
        }

        private void Relationships_EmitCollectionAddWithWrapperXml(int startingIndex, int count)
        {
            XElement listElement = XmlEmitter.GetListElement(XmlMapping, BimlFile, "Relationships", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02", Relationships.Count, count);
            for (int i = 0; i < count; i++)
            {
                Relationships_EmitCollectionAddXml(startingIndex + i, listElement);
            }
        }

        private void Relationships_EmitCollectionRemoveXml(int index, AstEngineCollectionAction action)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement OwnerXObject = XmlMapping.GetXObject() as XElement;
                if (OwnerXObject != null)
                {
                    XElement listElement = OwnerXObject.Element(XName.Get(@"Relationships", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null)
                    {
                        XElement targetNode = XmlEmitter.GetTargetCollectionXElement(listElement, action.OldStartingIndex + index, true);

                        if (targetNode != null)
                        {
                            XText elementPadding = targetNode.PreviousNode as XText;
                            while (elementPadding != null && elementPadding.ToString().Trim().Length == 0)
                            {
                                XText oldElementPadding = elementPadding;
                                elementPadding = elementPadding.PreviousNode as XText;
                                oldElementPadding.Remove();
                            }
                            targetNode.Remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Example: clearing relationships removes the Relationships wrapper element, while the
        /// owner element itself stays in the tree.
        /// </summary>
        private void Relationships_EmitCollectionClearXml()
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement OwnerXObject = XmlMapping.GetXObject() as XElement;
                if (OwnerXObject != null)
                {
                    XElement listElement = OwnerXObject.Element(XName.Get(@"Relationships", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null)
                    {
                        listElement.Remove();
                    }
                }
            }
        }

        private void Relationships_EmitCollectionMoveXml(int oldIndex, int newIndex)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement OwnerXObject = XmlMapping.GetXObject() as XElement;
                if (OwnerXObject != null)
                {
                    XElement listElement = OwnerXObject.Element(XName.Get(@"Relationships", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null && Relationships.Count > 1 && oldIndex != newIndex)
                    {
                        XElement oldNode = XmlEmitter.GetTargetCollectionXElement(listElement, oldIndex, true);
                        oldNode.Remove();
                        if (newIndex == Relationships.Count - 1)
                        {
                            XmlEmitter.GetTargetCollectionXElement(listElement, newIndex - 1, true).AddAfterSelf(oldNode);
                        }
                        else
                        {
                            XmlEmitter.GetTargetCollectionXElement(listElement, newIndex, true).AddBeforeSelf(oldNode);
                        }
                    }
                }
            }
        }

        private void Relationships_EmitCollectionReplaceXml(int index)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement OwnerXObject = XmlMapping.GetXObject() as XElement;
                if (OwnerXObject != null)
                {
                    XElement listElement = OwnerXObject.Element(XName.Get(@"Relationships", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null)
                    {
                        XElement targetNode = XmlEmitter.GetTargetCollectionXElement(listElement, index, true);

                        RelationshipType copiedItem = Relationships[index];

                        XName newName = XName.Get(@"Relationship", @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                        copiedItem.ParentItem = this;
                        XObject newItem = XmlEmitter.ChangeXObjectName(copiedItem.XmlMapping.GetXObject(), newName);

                        copiedItem.XmlMapping = new XmlMapping(newItem, @"Relationships", BimlFile);

                        targetNode.ReplaceWith(newItem);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the wrapper for an emptied list, together with every text node directly before
        /// it, not only whitespace.
        /// </summary>
        private void RemoveCollectionXmlElement(string propertyName)
        {
            // Does nothing unless the node has both a mapping and a file and its mapped object is
            // an element.
            if (XmlMapping != null && BimlFile != null)
            {
                XElement OwnerXObject = XmlMapping.GetXObject() as XElement;
                if (OwnerXObject != null)
                {
                    // The wrapper name is the property name, so this one method serves all five
                    // lists. If no wrapper exists, the owner is still checked for leftover
                    // whitespace.
                    XElement listElement = OwnerXObject.Element(XName.Get(propertyName, @"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null)
                    {
                        XText elementPadding = listElement.PreviousNode as XText;
                        while (elementPadding != null)
                        {
                            XText oldElementPadding = elementPadding;
                            elementPadding = elementPadding.PreviousNode as XText;
                            oldElementPadding.Remove();
                        }
                        listElement.Remove();
                    }
                    // If the owner then has no child elements and only whitespace text, that text
                    // is cleared as well, so the owner element ends up empty.
                    if (!OwnerXObject.HasElements && OwnerXObject.Value.IsNullOrWhiteSpace())
                    {
                        // Example: an owner that contained only whitespace around the removed
                        // wrapper ends up as an element with no content.
                        OwnerXObject.RemoveNodes();
                    }
                }
            }
        }
        #endregion

        #region AstNode Specific Methods
        /// <summary>
        /// Each list gets this node as parent and the property name that the change dispatch and
        /// the list emitters match on.
        /// </summary>
        private void InitializeAstNode()
        {
            _properties = new VulcanCollection<PropertyType> { ParentItem = this, PropertyName = "Properties" };
            _annotations = new VulcanCollection<AnnotationType> { ParentItem = this, PropertyName = "Annotations" };
            _attachedAnnotations = new VulcanCollection<AnnotationReferenceType> { ParentItem = this, PropertyName = "AttachedAnnotations" };
            _positions = new VulcanCollection<PositionType> { ParentItem = this, PropertyName = "Positions" };
            _relationships = new VulcanCollection<RelationshipType> { ParentItem = this, PropertyName = "Relationships" };
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter)
        {
            // Base validation runs first, so the base's reports come before this node's own.
            base.Validate(validationReporter);
            // Any accepted assignment, including null, counts as supplied.
            if (_countSetType < 1)
            {
                // Only Type is required. Disambiguator and the lists are optional and produce no
                // report when they are empty.
                validationReporter.Report(this, "Type", Severity.Major, ValidationCode.P1003, @"Required property 'Type' was not supplied for '" + ItemLabel + @"'.", @"Supply a value for 'Type'.");
            }
        }

        /// <summary>
        /// Collects the base's nodes first, then the items of the five lists in declared order,
        /// positions included.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            VulcanCollection<IFrameworkItem> definedAstNodes = new VulcanCollection<IFrameworkItem>();
            definedAstNodes.AddRange(base.DefinedAstNodes());
            if (_properties != null)
            {
                foreach (PropertyType item in _properties)
                {
                    definedAstNodes.Add(item);
                }
            }
            if (_annotations != null)
            {
                foreach (AnnotationType item in _annotations)
                {
                    definedAstNodes.Add(item);
                }
            }
            if (_attachedAnnotations != null)
            {
                foreach (AnnotationReferenceType item in _attachedAnnotations)
                {
                    definedAstNodes.Add(item);
                }
            }
            if (_positions != null)
            {
                foreach (PositionType item in _positions)
                {
                    definedAstNodes.Add(item);
                }
            }
            if (_relationships != null)
            {
                foreach (RelationshipType item in _relationships)
                {
                    definedAstNodes.Add(item);
                }
            }
            return definedAstNodes;
        }

        /// <summary>
        /// Example: under a ModelType whose item mapping names the Elements list, this returns
        /// "Element". In any other list, or under any other parent type, the base decides.
        /// </summary>
        public override string GetSchemaLocalName()
        {
            // Under either parent, when the item sits in an Elements list, it is written as
            // "Element" rather than under its default schema name.
            if (ParentItem is Entry && XmlMapping.PropertyName == @"Elements")
            {
                return "Element";
            }

            if (ParentItem is ModelType && XmlMapping.PropertyName == @"Elements")
            {
                return "Element";
            }

            return base.GetSchemaLocalName();
        }

        /// <summary>
        /// The node's own ScopeBoundary is its only binding scope. The base's boundaries are not
        /// included.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary> { ScopeBoundary };
        }

        /// <summary>
        /// The overloads chain down to the four-argument form. No parent means the current parent,
        /// and no mapping means a fresh empty dictionary.
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            return Duplicate(ParentItem);
        }

        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Need to define the source and duplicate in the mapping so we can bind correctly
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // The mapping must now hold a copy for this node. DuplicateInto fills that copy, and
            // the same object is returned.
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base runs before the type check, so inherited state may already be copied when a
            // wrong target throws.
            base.DuplicateInto(targetItem, duplicateMapping);
            // IsAssignableFrom accepts ElementType or any subclass as the target. Null or any
            // other type throws.
            if (targetItem == null || !typeof(ElementType).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            ElementType typedTarget = (ElementType)targetItem;
            // Scalars go through the target's setters, so the target's counters move and Validate
            // treats its Type as supplied.
            typedTarget.Type = Type;
            foreach (PropertyType item in Properties)
            {
                // Every child must already be a key in duplicateMapping. A missing child makes the
                // dictionary indexer throw KeyNotFoundException.
                IFrameworkItem child = duplicateMapping[item];
                // The child is added to the target first and filled afterwards. Its parent list is
                // therefore set while its own contents are duplicated.
                typedTarget.Properties.Add((PropertyType)child);
                item.DuplicateInto(child, duplicateMapping);
            }
            typedTarget.Disambiguator = Disambiguator;
            foreach (AnnotationType item in Annotations)
            {
                IFrameworkItem child = duplicateMapping[item];
                typedTarget.Annotations.Add((AnnotationType)child);
                item.DuplicateInto(child, duplicateMapping);
            }
            foreach (AnnotationReferenceType item in AttachedAnnotations)
            {
                IFrameworkItem child = duplicateMapping[item];
                typedTarget.AttachedAnnotations.Add((AnnotationReferenceType)child);
                item.DuplicateInto(child, duplicateMapping);
            }
            foreach (PositionType item in Positions)
            {
                IFrameworkItem child = duplicateMapping[item];
                // Positions are duplicated in the same way as the other lists here, even though
                // their change handler defines no symbols for them.
                typedTarget.Positions.Add((PositionType)child);
                item.DuplicateInto(child, duplicateMapping);
            }
            foreach (RelationshipType item in Relationships)
            {
                IFrameworkItem child = duplicateMapping[item];
                typedTarget.Relationships.Add((RelationshipType)child);
                item.DuplicateInto(child, duplicateMapping);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // A husk is an empty node that keeps only the list name, so it can later be filled by
            // DuplicateInto.
            return new ElementType(parentItem) { XmlMapping = { PropertyName = XmlMapping.PropertyName } };
        }

        /// <summary>
        /// Example: with Type "T", one property, nothing else set and includeLeadingComma false on
        /// entry, the output starts with "Type": "T", then ,"Properties": [ followed by a line
        /// break, then { ... } for the item, and ends with ].
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // includeLeadingComma is shared with the base. It tells each field whether a comma
            // must come before it, and becomes true after any field is written.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            if (Type != null || includeNullValues)
            {
                // The value is escaped by JsonEscape before it is wrapped in quotes. A null Type
                // is written as the bare literal null, and only when includeNullValues asks for
                // it.
                builder.AppendFormat("{0}\"{1}\": {2}",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "type" : "Type",
                    Type == null ? "null" : "\"" + JsonExtensions.JsonEscape(Type.ToString()) + "\"");
                // Once a field has been written, the flag stays true for the rest of this call and
                // for whatever the caller writes next.
                includeLeadingComma = true;
            }
            // With includeEmptyCollections set and no items, this still writes the key with an
            // empty array spread over two lines.
            if (includeEmptyCollections || Properties.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "properties" : "Properties");
                builder.AppendLine();
                includeLeadingComma = true;
                bool firstIteration = true;
                foreach (PropertyType item in Properties)
                {
                    // Each child is written inside its own braces with a fresh comma flag. Commas
                    // go between children, never before the first one.
                    builder.AppendFormat("{0}{{ ", firstIteration ? string.Empty : ",");
                    bool subLeadingComma = false;
                    item.GetJson(builder, ref subLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                    builder.Append(" }");
                    firstIteration = false;
                }
                builder.AppendLine("]");
            }
            // Disambiguator follows the same rule as Type: it is omitted when null unless
            // includeNullValues is set.
            if (Disambiguator != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "disambiguator" : "Disambiguator",
                    Disambiguator == null ? "null" : "\"" + JsonExtensions.JsonEscape(Disambiguator.ToString()) + "\"");
                includeLeadingComma = true;
            }
            if (includeEmptyCollections || Annotations.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "annotations" : "Annotations");
                builder.AppendLine();
                includeLeadingComma = true;
                bool firstIteration = true;
                foreach (AnnotationType item in Annotations)
                {
                    builder.AppendFormat("{0}{{ ", firstIteration ? string.Empty : ",");
                    bool subLeadingComma = false;
                    item.GetJson(builder, ref subLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                    builder.Append(" }");
                    firstIteration = false;
                }
                builder.AppendLine("]");
            }
            if (includeEmptyCollections || AttachedAnnotations.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "attachedAnnotations" : "AttachedAnnotations");
                builder.AppendLine();
                includeLeadingComma = true;
                bool firstIteration = true;
                foreach (AnnotationReferenceType item in AttachedAnnotations)
                {
                    builder.AppendFormat("{0}{{ ", firstIteration ? string.Empty : ",");
                    bool subLeadingComma = false;
                    item.GetJson(builder, ref subLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                    builder.Append(" }");
                    firstIteration = false;
                }
                builder.AppendLine("]");
            }
            if (includeEmptyCollections || Positions.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "positions" : "Positions");
                builder.AppendLine();
                includeLeadingComma = true;
                bool firstIteration = true;
                foreach (PositionType item in Positions)
                {
                    builder.AppendFormat("{0}{{ ", firstIteration ? string.Empty : ",");
                    bool subLeadingComma = false;
                    item.GetJson(builder, ref subLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                    builder.Append(" }");
                    firstIteration = false;
                }
                builder.AppendLine("]");
            }
            if (includeEmptyCollections || Relationships.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "relationships" : "Relationships");
                builder.AppendLine();
                includeLeadingComma = true;
                bool firstIteration = true;
                foreach (RelationshipType item in Relationships)
                {
                    builder.AppendFormat("{0}{{ ", firstIteration ? string.Empty : ",");
                    bool subLeadingComma = false;
                    item.GetJson(builder, ref subLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                    builder.Append(" }");
                    firstIteration = false;
                }
                builder.AppendLine("]");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Parse paths look like "Properties/Property/Name". The first segment is a property,
            // the second is the item element name, and the rest is handed to the item type.
            int index = input.IndexOf(@"/", StringComparison.Ordinal);
            // Examples: "Type" returns the Type PropertyInfo, "Relationships/Relationship" returns
            // typeof(RelationshipType), and "Positions/Position/X" hands "X" to the position
            // type's resolver.
            if (index < 0)
            {
                if (input == "Type")
                {
                    return typeof(ElementType).GetProperty("Type");
                }
                else if (input == "Properties")
                {
                    return typeof(ElementType).GetProperty("Properties");
                }
                else if (input == "Disambiguator")
                {
                    return typeof(ElementType).GetProperty("Disambiguator");
                }
                else if (input == "Annotations")
                {
                    return typeof(ElementType).GetProperty("Annotations");
                }
                else if (input == "AttachedAnnotations")
                {
                    return typeof(ElementType).GetProperty("AttachedAnnotations");
                }
                else if (input == "Positions")
                {
                    return typeof(ElementType).GetProperty("Positions");
                }
                else if (input == "Relationships")
                {
                    return typeof(ElementType).GetProperty("Relationships");
                }
            }
            else
            {
                // The first segment is split off at the first slash. The remainder keeps
                // everything after that slash, including any further slashes.
                string propertyName = input.Substring(0, index);
                string remainder = input.Substring(index + 1);
                if (propertyName == "Properties")
                {
                    int index2 = remainder.IndexOf(@"/", StringComparison.Ordinal);
                    if (index2 < 0)
                    {
                        // A two-segment path such as "Properties/Property" resolves to the item
                        // type itself.
                        if (remainder == "Property")
                        {
                            return typeof(PropertyType);
                        }
                    }
                    else
                    {
                        propertyName = remainder.Substring(0, index2);
                        remainder = remainder.Substring(index2 + 1);
                        if (propertyName == "Property")
                        {
                            // Deeper segments are resolved by the item type's own static method,
                            // so the path goes down one node type for every two segments.
                            return PropertyType.GetReflectionInfoFromXmlParsePath(remainder);
                        }
                    }
                }
                if (propertyName == "Annotations")
                {
                    int index2 = remainder.IndexOf(@"/", StringComparison.Ordinal);
                    if (index2 < 0)
                    {
                        if (remainder == "Annotation")
                        {
                            return typeof(AnnotationType);
                        }
                    }
                    else
                    {
                        propertyName = remainder.Substring(0, index2);
                        remainder = remainder.Substring(index2 + 1);
                        if (propertyName == "Annotation")
                        {
                            return AnnotationType.GetReflectionInfoFromXmlParsePath(remainder);
                        }
                    }
                }
                if (propertyName == "AttachedAnnotations")
                {
                    int index2 = remainder.IndexOf(@"/", StringComparison.Ordinal);
                    if (index2 < 0)
                    {
                        if (remainder == "AttachedAnnotation")
                        {
                            return typeof(AnnotationReferenceType);
                        }
                    }
                    else
                    {
                        propertyName = remainder.Substring(0, index2);
                        remainder = remainder.Substring(index2 + 1);
                        if (propertyName == "AttachedAnnotation")
                        {
                            return AnnotationReferenceType.GetReflectionInfoFromXmlParsePath(remainder);
                        }
                    }
                }
                if (propertyName == "Positions")
                {
                    int index2 = remainder.IndexOf(@"/", StringComparison.Ordinal);
                    if (index2 < 0)
                    {
                        if (remainder == "Position")
                        {
                            return typeof(PositionType);
                        }
                    }
                    else
                    {
                        propertyName = remainder.Substring(0, index2);
                        remainder = remainder.Substring(index2 + 1);
                        if (propertyName == "Position")
                        {
                            return PositionType.GetReflectionInfoFromXmlParsePath(remainder);
                        }
                    }
                }
                if (propertyName == "Relationships")
                {
                    int index2 = remainder.IndexOf(@"/", StringComparison.Ordinal);
                    if (index2 < 0)
                    {
                        if (remainder == "Relationship")
                        {
                            return typeof(RelationshipType);
                        }
                    }
                    else
                    {
                        propertyName = remainder.Substring(0, index2);
                        remainder = remainder.Substring(index2 + 1);
                        if (propertyName == "Relationship")
                        {
                            return RelationshipType.GetReflectionInfoFromXmlParsePath(remainder);
                        }
                    }
                }
            }
            // Unmatched paths fall back to the base type, including collection paths with an
            // unknown item name.
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            // These are the two parent lists this node can belong to, matching the cases in
            // GetSchemaLocalName.
            return new List<System.Reflection.PropertyInfo> { typeof(Entry).GetProperty("Elements"), typeof(ModelType).GetProperty("Elements") };
        }
        #endregion //AstNode Specific Methods

        #region Structure Equals
        // Returns true if this item has the same structure as value
        public override bool StructureEquals(Object value)
        {
            // Returns false for null or for any object that is not an ElementType. Otherwise the
            // structure is compared through the typed overload.
            ElementType typedValue = value as ElementType;
            return typedValue != null && StructureEquals(typedValue);
        }

        // Returns true if this item has the same structure as value, strongly typed
        private bool StructureEquals(ElementType value)
        {
            if (!base.StructureEquals(value))
            {
                return false;
            }
            // Both operands are strings, so != compares contents rather than references, and two
            // null Types count as equal.
            if (Type != value.Type)
            {
                return false;
            }
            // Counts are compared first, so the loop below can index both lists without going out
            // of range.
            if (Properties.Count != value.Properties.Count)
            {
                return false;
            }
            for (int i = 0; i < Properties.Count; i++)
            {
                // A reference-equal pair counts as equal. Comparison is order-sensitive, so the
                // same items in a different order are not equal.
                if (Properties[i] != value.Properties[i])
                {
                    // A null item on this side fails the comparison unless the other side holds
                    // the same reference. Two nulls at the same index therefore count as equal.
                    if (Properties[i] == null || !Properties[i].StructureEquals(value.Properties[i]))
                    {
                        return false;
                    }
                }
            }
            if (Disambiguator != value.Disambiguator)
            {
                return false;
            }
            if (Annotations.Count != value.Annotations.Count)
            {
                return false;
            }
            for (int i = 0; i < Annotations.Count; i++)
            {
                if (Annotations[i] != value.Annotations[i])
                {
                    if (Annotations[i] == null || !Annotations[i].StructureEquals(value.Annotations[i]))
                    {
                        return false;
                    }
                }
            }
            if (AttachedAnnotations.Count != value.AttachedAnnotations.Count)
            {
                return false;
            }
            for (int i = 0; i < AttachedAnnotations.Count; i++)
            {
                if (AttachedAnnotations[i] != value.AttachedAnnotations[i])
                {
                    if (AttachedAnnotations[i] == null || !AttachedAnnotations[i].StructureEquals(value.AttachedAnnotations[i]))
                    {
                        return false;
                    }
                }
            }
            if (Positions.Count != value.Positions.Count)
            {
                return false;
            }
            for (int i = 0; i < Positions.Count; i++)
            {
                if (Positions[i] != value.Positions[i])
                {
                    if (Positions[i] == null || !Positions[i].StructureEquals(value.Positions[i]))
                    {
                        return false;
                    }
                }
            }
            if (Relationships.Count != value.Relationships.Count)
            {
                return false;
            }
            for (int i = 0; i < Relationships.Count; i++)
            {
                if (Relationships[i] != value.Relationships[i])
                {
                    if (Relationships[i] == null || !Relationships[i].StructureEquals(value.Relationships[i]))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion //Structure Equals

        #region Friendly Type Name
        /// <summary>
        /// The static name and the instance name return the same text, so code without an instance
        /// can still show it.
        /// </summary>
        public static string FriendlyTypeNameStatic { get { return "ElementType"; } }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }
        #endregion //Friendly Type Name

        /// <summary>
        /// Gathers the base's references first, then asks each child of the five lists, in declared
        /// order, for its own. The result is a flat list, and duplicates are kept.
        /// </summary>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> returnValue = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            returnValue.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            foreach (PropertyType item in Properties)
            {
                returnValue.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach (AnnotationType item in Annotations)
            {
                returnValue.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach (AnnotationReferenceType item in AttachedAnnotations)
            {
                returnValue.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach (PositionType item in Positions)
            {
                returnValue.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach (RelationshipType item in Relationships)
            {
                returnValue.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }
            return returnValue;
        }
        #region Xml Parsing
        protected override void ParseAttribute(XAttribute attribute, ParserContext context)
        {
            // The comparison uses an XName with no namespace, so only unprefixed attributes match
            // here. Anything else goes to the base.
            if (attribute.Name == @"Disambiguator")
            {
                // Assigning through the setter counts the attribute as supplied. For a value that
                // differs from the current one, it also marks Disambiguator as explicitly set, so
                // later emits rewrite it.
                Disambiguator = attribute.Value;
                // The attribute is annotated with both its owner node and its property name, so
                // that edits to the attribute can be traced back to the property.
                attribute.AddAnnotation(this);
                attribute.AddAnnotation(@"Disambiguator");
            }
            else if (attribute.Name == @"Type")
            {
                // Parsing Type through the setter is what satisfies Validate. An attribute with an
                // empty value still counts as supplied.
                Type = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation(@"Type");
            }
            else
            {
                base.ParseAttribute(attribute, context);
            }
        }

        protected override void ParseChild(XElement child, ParserContext context)
        {
            // Wrapper elements are matched in the language's default namespace. Grandchildren with
            // any other name are skipped without an error.
            if (child.Name == XName.Get(@"Annotations", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Grandchildren are processed in document order, so each list keeps the order of
                // the XML.
                foreach (XElement grandchild in child.Elements())
                {
                    if (grandchild.Name == XName.Get(@"Annotation", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        AnnotationType newNode = new AnnotationType(this);
                        newNode.BimlFile = context.BimlFile;
                        // When rebinding is disabled, the new node is not bound to the grandchild
                        // element. A freshly constructed node's own mapping is used instead, which
                        // may be null.
                        newNode.XmlMapping = new XmlMapping(context.DisableXObjectRebinding ? newNode.XmlMapping == null ? null : newNode.XmlMapping.GetXObject() : grandchild, @"Annotations", context.BimlFile);
                        // Each new child takes its incremental-tracking setting from the language
                        // settings, not from this node.
                        newNode.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;

                        // The sub-context pairs the grandchild element with its new node for the
                        // nested parse.
                        ParserContext newContext = context.CreateSubContext(grandchild, newNode);
                        newNode.ParseInto(newContext);
                        // The node is parsed completely before it is added, so the
                        // collection-changed handler defines its symbol with its name already set.
                        Annotations.Add(newNode);
                    }
                }
            }
            else if (child.Name == XName.Get(@"AttachedAnnotations", context.LanguageSettings.DefaultXmlNamespace))
            {
                foreach (XElement grandchild in child.Elements())
                {
                    if (grandchild.Name == XName.Get(@"AttachedAnnotation", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        AnnotationReferenceType newNode = new AnnotationReferenceType(this);
                        newNode.BimlFile = context.BimlFile;
                        newNode.XmlMapping = new XmlMapping(context.DisableXObjectRebinding ? newNode.XmlMapping == null ? null : newNode.XmlMapping.GetXObject() : grandchild, @"AttachedAnnotations", context.BimlFile);
                        newNode.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;

                        ParserContext newContext = context.CreateSubContext(grandchild, newNode);
                        newNode.ParseInto(newContext);
                        AttachedAnnotations.Add(newNode);
                    }
                }
            }
            else if (child.Name == XName.Get(@"Positions", context.LanguageSettings.DefaultXmlNamespace))
            {
                foreach (XElement grandchild in child.Elements())
                {
                    if (grandchild.Name == XName.Get(@"Position", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        PositionType newNode = new PositionType(this);
                        newNode.BimlFile = context.BimlFile;
                        newNode.XmlMapping = new XmlMapping(context.DisableXObjectRebinding ? newNode.XmlMapping == null ? null : newNode.XmlMapping.GetXObject() : grandchild, @"Positions", context.BimlFile);
                        newNode.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;

                        ParserContext newContext = context.CreateSubContext(grandchild, newNode);
                        newNode.ParseInto(newContext);
                        Positions.Add(newNode);
                    }
                }
            }
            else if (child.Name == XName.Get(@"Properties", context.LanguageSettings.DefaultXmlNamespace))
            {
                foreach (XElement grandchild in child.Elements())
                {
                    if (grandchild.Name == XName.Get(@"Property", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        PropertyType newNode = new PropertyType(this);
                        newNode.BimlFile = context.BimlFile;
                        newNode.XmlMapping = new XmlMapping(context.DisableXObjectRebinding ? newNode.XmlMapping == null ? null : newNode.XmlMapping.GetXObject() : grandchild, @"Properties", context.BimlFile);
                        newNode.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;

                        ParserContext newContext = context.CreateSubContext(grandchild, newNode);
                        newNode.ParseInto(newContext);
                        Properties.Add(newNode);
                    }
                }
            }
            else if (child.Name == XName.Get(@"Relationships", context.LanguageSettings.DefaultXmlNamespace))
            {
                foreach (XElement grandchild in child.Elements())
                {
                    if (grandchild.Name == XName.Get(@"Relationship", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        RelationshipType newNode = new RelationshipType(this);
                        newNode.BimlFile = context.BimlFile;
                        newNode.XmlMapping = new XmlMapping(context.DisableXObjectRebinding ? newNode.XmlMapping == null ? null : newNode.XmlMapping.GetXObject() : grandchild, @"Relationships", context.BimlFile);
                        newNode.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;

                        ParserContext newContext = context.CreateSubContext(grandchild, newNode);
                        newNode.ParseInto(newContext);
                        Relationships.Add(newNode);
                    }
                }
            }
            else
            {
                // Children that are not one of the five wrappers are handed to the base parser.
                base.ParseChild(child, context);
            }
        }
        #endregion //Xml Parsing

        #region Get Default Property Values
        /// <summary>
        /// Only the two scalar properties have defaults here. List names and unknown names fall
        /// through to NamedItem's defaults.
        /// </summary>
        public new static object GetDefaultValue(string propertyName)
        {
            if (propertyName == "Type")
            {
                return TypeDefaultValue;
            }
            if (propertyName == "Disambiguator")
            {
                return DisambiguatorDefaultValue;
            }
            return NamedItem.GetDefaultValue(propertyName);
        }

        public new static T GetDefaultValue<T>(string propertyName)
        {
            // The cast throws if the stored default does not fit T. For value types this includes
            // a null default.
            return (T)GetDefaultValue(propertyName);
        }
        #endregion //Get Default Property Values

        #region Biml Gen
        /// <summary>
        /// Example: in a ModelType Elements list, with Type "Table" and empty lists, this writes
        /// &lt;Element, then whatever attributes the base adds, then Type="Table", and closes with
        /// /&gt;, unless the base reports child nodes of its own.
        /// </summary>
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            string localName = GetSchemaLocalName();
            builder.Append(indentCount, @"<{0}", localName);
            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                // The namespace is declared only when it is asked for. The child fragments below
                // are always built without it and inherit it from this element.
                builder.Append(@" xmlns=""http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02""");
            }
            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(@" />");
            }
            else
            {
                builder.AppendLine(@">");
                // Children are written one level deeper, and the closing tag uses the same indent
                // as the opening tag.
                GetBimlChildFragment(builder, indentCount + 1);
                builder.AppendLine(indentCount, @"</{0}>", localName);
            }
        }

        public override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);
            // Type is always written, as an empty attribute when it is null. Disambiguator is
            // written only when it is non-null.
            builder.Append(@" Type=""{0}""", UnencodedXml.EscapeXmlAttribute(Type == null ? string.Empty : Type.ToString()));
            if (Disambiguator != null)
            {
                builder.Append(@" Disambiguator=""{0}""", UnencodedXml.EscapeXmlAttribute(Disambiguator == null ? string.Empty : Disambiguator.ToString()));
            }
        }

        public override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // The base reports whether it wrote anything. Each non-empty list written here also
            // counts as child content.
            bool hasChildren = base.GetBimlChildFragment(builder, indentCount);
            if (Properties.Count > 0)
            {
                hasChildren = true;
                // Wrapper tags are written without a namespace. In the output they take on
                // whatever default namespace is in scope, such as the one GetBimlFragment may
                // declare on the outer element.
                builder.AppendLine(indentCount, @"<Properties>");
                foreach (PropertyType item in Properties)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, @"</Properties>");
            }
            if (Annotations.Count > 0)
            {
                hasChildren = true;
                builder.AppendLine(indentCount, @"<Annotations>");
                foreach (AnnotationType item in Annotations)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, @"</Annotations>");
            }
            if (AttachedAnnotations.Count > 0)
            {
                hasChildren = true;
                builder.AppendLine(indentCount, @"<AttachedAnnotations>");
                foreach (AnnotationReferenceType item in AttachedAnnotations)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, @"</AttachedAnnotations>");
            }
            if (Positions.Count > 0)
            {
                hasChildren = true;
                builder.AppendLine(indentCount, @"<Positions>");
                foreach (PositionType item in Positions)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, @"</Positions>");
            }
            if (Relationships.Count > 0)
            {
                hasChildren = true;
                builder.AppendLine(indentCount, @"<Relationships>");
                foreach (RelationshipType item in Relationships)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, @"</Relationships>");
            }
            return hasChildren;
        }

        public override bool HasAnyBimlChildNodes()
        {
            // This must agree with GetBimlChildFragment. If it did not, GetBimlFragment would
            // self-close an element that has children, or open one that has none.
            return Properties.Count > 0 || Annotations.Count > 0 || AttachedAnnotations.Count > 0 || Positions.Count > 0 || Relationships.Count > 0 || base.HasAnyBimlChildNodes();
        }
        #endregion //Biml Gen
    }
}
