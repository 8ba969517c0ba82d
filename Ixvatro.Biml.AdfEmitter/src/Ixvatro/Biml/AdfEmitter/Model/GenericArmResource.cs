/*
 * Models one generic ARM template resource as a node in the Biml AST. It holds scalar settings
 * (kind, comments, location, scale, type), nested object settings (properties, sku, tags,
 * identity) and an ordered DependsOn collection. Every setter first checks the node's read-only
 * state, and unless the global change infrastructure is switched off it also raises change
 * notifications and stamps nested values with their XML property name. Duplication runs in two
 * steps: DuplicateHusk builds an empty shell, then DuplicateInto fills it from a source-to-copy
 * mapping that must already hold the children. The same fields feed three outputs: JSON through
 * GetJson, Biml XML through GetBimlFragment, and ARM expression strings through the ArmTemplate
 * properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using System.Security;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Ixvatro.Flow;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Serialization;
using Ixvatro.Flow.FlowFramework.Xml;
using Ixvatro.Flow.FlowFramework.Model.Design;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Engine.Compiler;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Locators;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Tuples;
using Ixvatro.Utility.Licensing;
using Ixvatro.Utility.Xml.Serialization;
using Ixvatro.Utility.Licensing.Extensions;
using Ixvatro.Utility.Pathing;
using Ixvatro.Utility.Common.Licensing;
using Ixvatro.Linq;
using Ixvatro.Services;
using Newtonsoft.Json;
using Ixvatro.Framework.Core.Serialization;
using Ixvatro.Languages.Biml.Expression;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Factory;
using Ixvatro.Utility.Online;

namespace Ixvatro.Biml.AdfEmitter.Model
{
    public class GenericArmResource : RootArmTemplateResourceBase
    {
        #region Class ChildObjects

        /// <summary>
        /// Nested object for the resource's properties block; null means absent, and then JSON
        /// omits it unless null values are requested.
        /// </summary>
        private NestedTypeProperty _properties;
        
        /// <summary>
        /// Nested object for the sku block. Setting it stamps its XmlMapping.PropertyName with
        /// "Sku".
        /// </summary>
        private NestedTypeProperty _sku;
        
        /// <summary>
        /// Gets or sets the kind for this GenericArmResource.
        /// </summary>
        private string _kind;
        /// <summary>
        /// Becomes true only when an assignment actually changes Kind; in the shown code nothing
        /// resets it to false.
        /// </summary>
        private bool _isKindExplicitlySet;
        /// <summary>
        /// Counts every permitted assignment to Kind, including ones that repeat the current value,
        /// so it can exceed the number of real changes.
        /// </summary>
        private int _countSetKind;
        
        /// <summary>
        /// Nested object for the tags block, handled the same way as Properties and Sku.
        /// </summary>
        private NestedTypeProperty _tags;
        
        /// <summary>
        /// Gets or sets the comments for this GenericArmResource.
        /// </summary>
        private string _comments;
        /// <summary>
        /// Tracks real changes to Comments in the same way _isKindExplicitlySet tracks Kind.
        /// </summary>
        private bool _isCommentsExplicitlySet;
        /// <summary>
        /// Counts permitted Comments assignments, whether or not the value changed.
        /// </summary>
        private int _countSetComments;
        
        /// <summary>
        /// Gets or sets the location for this GenericArmResource.
        /// </summary>
        private string _location;
        /// <summary>
        /// Tracks real changes to Location; it is set in both the notifying and the non-notifying
        /// setter paths.
        /// </summary>
        private bool _isLocationExplicitlySet;
        /// <summary>
        /// Counts permitted Location assignments; assignments blocked by the read-only check are
        /// not counted.
        /// </summary>
        private int _countSetLocation;

        /// <summary>
        /// Gets or sets the scale for this GenericArmResource.
        /// </summary>
        private string _scale;
        /// <summary>
        /// Tracks real changes to Scale, following the same pattern as the other scalar flags.
        /// </summary>
        private bool _isScaleExplicitlySet;
        /// <summary>
        /// Counts permitted Scale assignments.
        /// </summary>
        private int _countSetScale;
        
        /// <summary>
        /// Created once in InitializeAstNode and exposed without a setter, so only its contents
        /// change over the node's lifetime.
        /// </summary>
        private VulcanCollection<TypePropertyBase> _dependsOn;
        
        /// <summary>
        /// Gets or sets the type for this GenericArmResource.
        /// </summary>
        private string _type;
        /// <summary>
        /// Tracks real changes to Type, which ArmTemplateResourceId embeds in its expression.
        /// </summary>
        private bool _isTypeExplicitlySet;
        /// <summary>
        /// Counts permitted Type assignments.
        /// </summary>
        private int _countSetType;
        
        /// <summary>
        /// Nested identity block, stamped with the property name "Identity" when assigned.
        /// </summary>
        private NestedTypeProperty _identity;

        /// <summary />
        public GenericArmResource(global::Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) : base(parentItem)
        {
            // The DependsOn collection has to exist before anything reads it, because GetJson,
            // StructureEquals and the Biml methods dereference DependsOn without a null check.
            InitializeAstNode();
        }

        #endregion

        #region Class ArmTemplate members

        /// <summary>
        /// Builds an ARM expression that prefixes RawName with the factory parameter; for example,
        /// a RawName of ls1 gives [concat(parameters('factoryName'), '/ls1')].
        /// </summary>
        public override String ArmTemplateName
        {
            get
            {
                return "[concat(parameters('factoryName'), '/" + this.RawName + "')]";
            }
        }

        /// <summary>
        /// This resource type contributes no template id and returns an empty string instead of
        /// null.
        /// </summary>
        public override String ArmTemplateId
        {
            get
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Removes the first and last character of Name and uses the rest unquoted as the second
        /// argument; for example, Name "[abc]" with Type "T" gives [resourceId('T', abc)]. Name
        /// must have at least two characters, or Substring throws.
        /// </summary>
        public override String ArmTemplateResourceId
        {
            get
            {
                return "[resourceId('" + Type + "', " + this.Name.Substring(1, this.Name.Length - 2) + ")]";
            }
        }

        #endregion

        #region Model properties

        [AstXNameBinding ("properties", PropertyRole.Value, SchemaType.ObjectType, false)]
        public NestedTypeProperty Properties
        {
            get
            {
                return _properties;
            }
            // Assignments are ignored silently while the node is read-only, unless the global
            // override allows writes to read-only items.
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // With the change infrastructure off, the value is stored with no equality
                    // check, no property-name stamp and no notification.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _properties = value;
                        return;
                    }

                    if (_properties != value)
                    {
                        var oldVal = _properties;
                        _properties = value;
                        
                        // Stamping tells the nested node which property holds it; a null value has
                        // nothing to stamp.
                        if (_properties != null)
                        {
                            _properties.XmlMapping.PropertyName = "Properties";
                        }

                        // The local handler is given the old value before the external
                        // notification target is told, so the handler always runs first.
                        VulcanOnPropertyChanged("Properties", oldVal, _properties);

                        // The notification target is optional; when it is null only the local
                        // handler above is informed.
                        PropertyChangeNotificationTarget?.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Properties"));
                    }
                }
            }
        }
        
        [AstXNameBinding ("sku", PropertyRole.Value, SchemaType.ObjectType, false)]
        public NestedTypeProperty Sku
        {
            get
            {
                return _sku;
            }
            // Follows the same gating, stamping and notification order as the Properties setter,
            // using the name "Sku".
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _sku = value;
                        return;
                    }

                    if (_sku != value)
                    {
                        var oldVal = _sku;
                        _sku = value;
                        
                        if (_sku != null)
                        {
                            _sku.XmlMapping.PropertyName = "Sku";
                        }

                        VulcanOnPropertyChanged("Sku", oldVal, _sku);

                        PropertyChangeNotificationTarget?.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Sku"));
                    }
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the kind for this GenericArmResource.
        /// </summary>
        [AstXNameBinding ("kind", PropertyRole.Value, SchemaType.ScalarType, false)]
        public string Kind
        {
            get
            {
                return _kind;
            }
            // Scalar setters differ from the nested ones: they count every allowed assignment and
            // record whether the value really changed, and a string has no property name to stamp.
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // The counter is incremented before the equality test, so assigning the same
                    // value again still raises the count.
                    _countSetKind++;

                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // In this fast path the explicit-set flag still follows real changes, even
                        // though no event is raised.
                        if (_kind != value)
                        {
                            _isKindExplicitlySet = true;
                        }

                        _kind = value;
                        return;
                    }

                    // Comparison uses string equality, so a case-only change such as "a" to "A"
                    // counts as a change and raises notifications.
                    if (_kind != value) 
                    {
                        var oldVal = _kind;
                        _kind = value; 
                        _isKindExplicitlySet = true;

                        VulcanOnPropertyChanged("Kind", oldVal, _kind);

                       PropertyChangeNotificationTarget?.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Kind"));
                    } 
                }
            }
        }
        
        [AstXNameBinding ("tags", PropertyRole.Value, SchemaType.ObjectType, false)]
        public NestedTypeProperty Tags
        {
            get
            {
                return _tags;
            }
            // Same gating and notification flow as the other nested setters, with the property
            // name "Tags".
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _tags = value;
                        return;
                    }

                    if (_tags != value)
                    {
                        var oldVal = _tags;
                        _tags = value;
                        
                        if (_tags != null)
                        {
                            _tags.XmlMapping.PropertyName = "Tags";
                        }

                        VulcanOnPropertyChanged("Tags", oldVal, _tags);

                        PropertyChangeNotificationTarget?.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Tags"));
                    }
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the comments for this GenericArmResource.
        /// </summary>
        [AstXNameBinding ("comments", PropertyRole.Value, SchemaType.ScalarType, false)]
        public string Comments
        {
            get
            {
                return _comments;
            }
            // Same scalar pattern as Kind: count the assignment, then set the flag and notify only
            // when the string differs.
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetComments++;

                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_comments != value)
                        {
                            _isCommentsExplicitlySet = true;
                        }

                        _comments = value;
                        return;
                    }

                    if (_comments != value) 
                    {
                        var oldVal = _comments;
                        _comments = value; 
                        _isCommentsExplicitlySet = true;

                        VulcanOnPropertyChanged("Comments", oldVal, _comments);

                       PropertyChangeNotificationTarget?.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Comments"));
                    } 
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the location for this GenericArmResource.
        /// </summary>
        [AstXNameBinding ("location", PropertyRole.Value, SchemaType.ScalarType, false)]
        public string Location
        {
            get
            {
                return _location;
            }
            // Same scalar pattern as Kind, under the property name "Location".
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetLocation++;

                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_location != value)
                        {
                            _isLocationExplicitlySet = true;
                        }

                        _location = value;
                        return;
                    }

                    if (_location != value) 
                    {
                        var oldVal = _location;
                        _location = value; 
                        _isLocationExplicitlySet = true;

                        VulcanOnPropertyChanged("Location", oldVal, _location);

                       PropertyChangeNotificationTarget?.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Location"));
                    } 
                }
            }
        }

        /// <summary>
        /// Gets or sets the scale for this GenericArmResource.
        /// </summary>
        [AstXNameBinding ("scale", PropertyRole.Value, SchemaType.ScalarType, false)]
        public string Scale
        {
            get
            {
                return _scale;
            }
            // Same scalar pattern as Kind, under the property name "Scale".
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetScale++;

                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_scale != value)
                        {
                            _isScaleExplicitlySet = true;
                        }

                        _scale = value;
                        return;
                    }

                    if (_scale != value) 
                    {
                        var oldVal = _scale;
                        _scale = value; 
                        _isScaleExplicitlySet = true;

                        VulcanOnPropertyChanged("Scale", oldVal, _scale);

                       PropertyChangeNotificationTarget?.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Scale"));
                    } 
                }
            }
        }
        
        [AstXNameBinding ("dependsOn", PropertyRole.Value, SchemaType.ObjectType, true)]
        public VulcanCollection<TypePropertyBase> DependsOn
        {
            // Returns the live collection, so callers add and remove dependencies directly and the
            // change handler below runs on each change.
            get
            {
                return _dependsOn;
            }
        }
        
        /// <summary>
        /// Gets or sets the type for this GenericArmResource.
        /// </summary>
        [AstXNameBinding ("type", PropertyRole.Value, SchemaType.ScalarType, false)]
        public string Type
        {
            get
            {
                return _type;
            }
            // Same scalar pattern as Kind; changing Type also changes the output of
            // ArmTemplateResourceId.
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetType++;

                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_type != value)
                        {
                            _isTypeExplicitlySet = true;
                        }

                        _type = value;
                        return;
                    }

                    if (_type != value) 
                    {
                        var oldVal = _type;
                        _type = value; 
                        _isTypeExplicitlySet = true;

                        VulcanOnPropertyChanged("Type", oldVal, _type);

                       PropertyChangeNotificationTarget?.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Type"));
                    } 
                }
            }
        }
        
        [AstXNameBinding ("identity", PropertyRole.Value, SchemaType.ObjectType, false)]
        public NestedTypeProperty Identity
        {
            get
            {
                return _identity;
            }
            // Same gating and notification flow as the other nested setters, with the property
            // name "Identity".
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _identity = value;
                        return;
                    }

                    if (_identity != value)
                    {
                        var oldVal = _identity;
                        _identity = value;
                        
                        if (_identity != null)
                        {
                            _identity.XmlMapping.PropertyName = "Identity";
                        }

                        VulcanOnPropertyChanged("Identity", oldVal, _identity);

                        PropertyChangeNotificationTarget?.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Identity"));
                    }
                }
            }
        }

        #endregion

        #region Methods

        #region Vulcan binding helpers


        /// <summary>
        /// Name-based property lookup for the binding engine; names must match the C# property
        /// names exactly, and any other name goes to the base class.
        /// </summary>
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {

            switch (propertyName)
            {
                case "Properties":
                    return Properties;
                case "Sku":
                    return Sku;
                case "Kind":
                    return Kind;
                case "Tags":
                    return Tags;
                case "Comments":
                    return Comments;
                case "Location":
                    return Location;
                case "Scale":
                    return Scale;
                case "DependsOn":
                    return DependsOn;
                case "Type":
                    return Type;
                case "Identity":
                    return Identity;
                default:
                    return base.GetPropertyValue(propertyName);
            }
        }

        /// <summary>
        /// Collection change events arrive here by property name; the DependsOn handler runs first,
        /// and then the event is passed to the base whatever the name.
        /// </summary>
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(
            object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
            switch (propertyName)
            {
                case "DependsOn":
                    _dependsOn_CollectionChanged(sender, e);
                    break;
            }
            
            // Make sure event is raised to parent
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }
            
        /// <summary>
        /// Keeps DependsOn items consistent with the model: a removed or replaced item is undefined
        /// if it is referenceable, and an added or replacing item is stamped with the property
        /// name. A Replace action does both. Reset and Move do neither but still raise the
        /// notifications at the end.
        /// </summary>
        private void _dependsOn_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
            {
                // OldItems is only read for Remove and Replace; for these actions the event
                // arguments hold the removed items.
                foreach (var oldItem in e.OldItems)
                {
                    var iri = oldItem as IReferenceableItem;

                    if (iri != null)
                    {
                        iri.Undefine();
                    }
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                // The foreach casts each new item to IFrameworkItem, so adding something that does
                // not implement it throws InvalidCastException here.
                foreach (IFrameworkItem newItem in e.NewItems)
                {
                    newItem.XmlMapping.PropertyName = "DependsOn";
                }
            }

            // The local handler runs before the external notification target, as in the property
            // setters.
            VulcanOnCollectionPropertyChanged("DependsOn", e);

            PropertyChangeNotificationTarget?.NotifyCollectionPropertyChanged(this, "DependsOn", e);
        }

        #endregion

        #region AstNode object lifecycle management

        /// <summary>
        /// Copying is not supported for this type; every call throws, so callers must use Duplicate
        /// instead.
        /// </summary>
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, 
            UnboundReferences unboundReferences)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        /// <summary>
        /// Copies the values of all properties of the frameworkItem 
        /// parameter to this instance.
        /// </summary>
        /// <param name="frameworkItem" />
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        public override void MergeFrom(
            IFrameworkItem frameworkItem, 
            UnboundReferences unboundReferences, 
            bool mergeBoundXObjects)
        {
            // Merging is not supported either and always throws, whatever the arguments.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        /// <summary>
        /// Gives the collection this node as parent and the name "DependsOn", the same name
        /// NotifyCollectionPropertyChanged switches on.
        /// </summary>
        private void InitializeAstNode()
        {
            _dependsOn = new VulcanCollection<TypePropertyBase> { ParentItem = this, PropertyName = "DependsOn" };
        }

        #endregion

        #region Binding helpers

        /// <summary>
        /// Lists the AST nodes this resource defines: the base's nodes first, then each non-null
        /// nested object and every DependsOn entry. Scalar strings are not nodes and are left out.
        /// For example, a resource with only Sku set and two dependencies adds three items after
        /// the base's.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            VulcanCollection<IFrameworkItem> itemsDefined = new VulcanCollection<IFrameworkItem>();
            itemsDefined.AddRange(base.DefinedAstNodes());
            if(_properties != null)
                itemsDefined.Add(_properties);
            if(_sku != null)
                itemsDefined.Add(_sku);
            if(_tags != null)
                itemsDefined.Add(_tags);
            if (_dependsOn != null)
            {
                foreach(var item in _dependsOn)
                    itemsDefined.Add(item);
            }

            if(_identity != null)
                itemsDefined.Add(_identity);
            return itemsDefined;
        }
        /// <summary>
        /// Returns only this node's own scope boundary in a new list; base boundaries are not
        /// added.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary> {ScopeBoundary};
        }
        
        /// <summary>
        /// Keeps the current parent and starts with an empty mapping, through the overload chain
        /// that ends in Duplicate(parentItem, duplicateMapping).
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            return Duplicate(ParentItem);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }

        /// <summary>
        /// Starts with a fresh mapping, so nothing from an earlier duplication is reused.
        /// </summary>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // This call has to fill duplicateMapping with an entry for this node before the next
            // line runs; otherwise the indexer throws KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);

            // Fills the mapped copy in place; the copy itself is what is returned.
            DuplicateInto(duplicateMapping[this], duplicateMapping);

            return duplicateMapping[this];
        }

        [EditorBrowsable (EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base copies its own state before the type check below, so a wrong target type
            // can already be partly written when the exception is thrown.
            base.DuplicateInto(targetItem, duplicateMapping);

            if (targetItem == null || !typeof(GenericArmResource).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            var duplicateTarget = ((GenericArmResource)targetItem);

            // Each nested value is handled in one of three ways: null stays null; a mapped value
            // is replaced by its copy, which is then filled recursively; an unmapped value is
            // shared by reference between source and copy.
            if (this.Properties == null)
            {
                duplicateTarget.Properties = null;
            }
            else if (duplicateMapping.ContainsKey(this.Properties))
            {
                duplicateTarget.Properties = (NestedTypeProperty) duplicateMapping[this.Properties];
                this.Properties.DuplicateInto(duplicateMapping[this.Properties], duplicateMapping);
            }
            else
            {
                // External reference that wasn't in the collection; fallback to just 
                // copying the value
                duplicateTarget.Properties = this.Properties;
            }
            // Same three-way handling as Properties.
            if (Sku == null)
            {
                duplicateTarget.Sku = null;
            }
            else if (duplicateMapping.ContainsKey(Sku))
            {
                duplicateTarget.Sku = (NestedTypeProperty) duplicateMapping[Sku];
                Sku.DuplicateInto(duplicateMapping[Sku], duplicateMapping);
            }
            else
            {
                // External reference that wasn't in the collection; fallback to just 
                // copying the value
                duplicateTarget.Sku = Sku;
            }
            // Strings are immutable, so assigning the same reference is enough; the target's
            // setter still runs its own notification and counting.
            duplicateTarget.Kind = this.Kind;
            // Same three-way handling as Properties.
            if (Tags == null)
            {
                duplicateTarget.Tags = null;
            }
            else if (duplicateMapping.ContainsKey(Tags))
            {
                duplicateTarget.Tags = (NestedTypeProperty) duplicateMapping[Tags];
                Tags.DuplicateInto(duplicateMapping[Tags], duplicateMapping);
            }
            else
            {
                // External reference that wasn't in the collection; fallback to just 
                // copying the value
                duplicateTarget.Tags = Tags;
            }
            // Assigned through the public setters, so a read-only target drops these values
            // silently.
            duplicateTarget.Comments = this.Comments;
            duplicateTarget.Location = this.Location;
            duplicateTarget.Scale = this.Scale;
            // Unlike the nested properties, DependsOn has no fallback: every item must already be
            // in the mapping, or the indexer throws. Copies are appended to the target's
            // collection, so entries the target already has are kept.
            foreach (var dependsOnItem in DependsOn)
            {
                IFrameworkItem remappedDependsOnItem = duplicateMapping[dependsOnItem];
                // The copy is added before it is filled, so the target's DependsOn change handler
                // sees the item while it is still empty.
                duplicateTarget.DependsOn.Add((TypePropertyBase) remappedDependsOnItem);
                dependsOnItem.DuplicateInto(remappedDependsOnItem, duplicateMapping);
            }
            // Type is copied after DependsOn; no later step depends on this order.
            duplicateTarget.Type = Type;
            // Same three-way handling as Properties.
            if (Identity == null)
            {
                duplicateTarget.Identity = null;
            }
            else if (duplicateMapping.ContainsKey(Identity))
            {
                duplicateTarget.Identity = (NestedTypeProperty) duplicateMapping[Identity];
                Identity.DuplicateInto(duplicateMapping[Identity], duplicateMapping);
            }
            else
            {
                // External reference that wasn't in the collection; fallback to just 
                // copying the value
                duplicateTarget.Identity = Identity;
            }
        }

        /// <summary>
        /// Builds an empty node under the given parent with only the XML mapping names copied;
        /// DuplicateInto fills in the values afterwards.
        /// </summary>
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            var newFrameworkItem = new GenericArmResource(parentItem);

            // Copy the XmlParseOptions
            newFrameworkItem.XmlMapping.PropertyName = XmlMapping.PropertyName;
            newFrameworkItem.XmlMapping.XmlElementName = XmlMapping.XmlElementName;

            return newFrameworkItem;
        }

        /// <summary>
        /// Appends this node's members to a JSON object body that is already open.
        /// includeLeadingComma carries the state "something was already written", so each member
        /// that is written starts with a comma only when needed and then sets the flag. Members
        /// that are skipped leave the flag unchanged.
        /// </summary>
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        public override void GetJson(
                StringBuilder builder, 
                Dictionary<string, string> overrideProperties,
                ref bool includeLeadingComma, 
                bool includeGuid, 
                bool includeScopedName, 
                bool camelCaseNames,
                bool includeObjectType,
                bool includeDefaultValues, 
                bool includeNullValues,
                bool includeEmptyCollections)
        {
            // The base writes its members first and updates includeLeadingComma for the members
            // written here.
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            #region Json Properties

            
            // A null nested value is written as null only when includeNullValues is set; otherwise
            // it is left out entirely.
            if (this.Properties == null)
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null",
                        includeLeadingComma ? "," : string.Empty,
                        camelCaseNames ? "properties" : "Properties");
                    includeLeadingComma = true;
                }
            }
            else
            {
                // For example, with camelCaseNames on and a member already written, this emits
                // ,"properties": { and the nested members follow.
                builder.AppendFormat("{0}\"{1}\": {{ ",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "properties" : "Properties");

                // The nested object opens a new brace, so its own comma state starts at false and
                // does not touch the outer flag.
                var localIncludeLeadingComma = false;
                this.Properties.GetJson(builder, null, ref localIncludeLeadingComma, includeGuid, includeScopedName,camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine( " } ");
                // After the closing brace the outer object has content, so any following member
                // needs a comma.
                includeLeadingComma = true;

            }


            if (Sku == null)
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null",
                        includeLeadingComma ? "," : string.Empty,
                        camelCaseNames ? "sku" : "Sku");
                    includeLeadingComma = true;
                }
            }
            else
            {
                builder.AppendFormat("{0}\"{1}\": {{ ",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "sku" : "Sku");

                var localIncludeLeadingComma = false;
                Sku.GetJson(builder, null, ref localIncludeLeadingComma, includeGuid, includeScopedName,camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine( " } ");
                includeLeadingComma = true;

            }


            // A scalar is written when it has a value or when nulls are requested; for example,
            // Kind "V2" with a comma pending and camelCase gives ,"kind": "V2".
            if(Kind != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "kind" : "Kind",
                    Kind == null ? "null" : "\"" + Kind.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }               

            // Same null and nested handling as Properties.
            if (Tags == null)
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null",
                        includeLeadingComma ? "," : string.Empty,
                        camelCaseNames ? "tags" : "Tags");
                    includeLeadingComma = true;
                }
            }
            else
            {
                builder.AppendFormat("{0}\"{1}\": {{ ",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "tags" : "Tags");

                var localIncludeLeadingComma = false;
                Tags.GetJson(builder, null, ref localIncludeLeadingComma, includeGuid, includeScopedName,camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine( " } ");
                includeLeadingComma = true;

            }


            // Same scalar rule as Kind.
            if(Comments != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "comments" : "Comments",
                    Comments == null ? "null" : "\"" + Comments.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }               

            // Same scalar rule as Kind, with the name "location".
            if(Location != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "location" : "Location",
                    Location == null ? "null" : "\"" + Location.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            // Same scalar rule as Kind, with the name "scale".
            if (Scale != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "scale" : "Scale",
                    Scale == null ? "null" : "\"" + Scale.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }               


            // An empty DependsOn is left out unless empty collections are requested; when it is
            // written, the array is opened here and closed after the list.
            if (includeEmptyCollections || DependsOn.Count > 0) 
            {   
                builder.AppendFormat("{0}\"{1}\": [",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "dependsOn" : "DependsOn");
                builder.AppendLine();
                // The flag is set before the items are written, so whatever follows the array gets
                // a comma even when the array is empty.
                includeLeadingComma =true;
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, DependsOn);
                builder.AppendLine("]");
            }



            // Same scalar rule as Kind; when Type is null and nulls are not requested, no type
            // member is written.
            if(Type != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "type" : "Type",
                    Type == null ? "null" : "\"" + Type.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }               
            
            // Same null and nested handling as Properties.
            if (Identity == null)
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null",
                        includeLeadingComma ? "," : string.Empty,
                        camelCaseNames ? "identity" : "Identity");
                    includeLeadingComma = true;
                }
            }
            else
            {
                builder.AppendFormat("{0}\"{1}\": {{ ",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "identity" : "Identity");

                var localIncludeLeadingComma = false;
                Identity.GetJson(builder, null, ref localIncludeLeadingComma, includeGuid, includeScopedName,camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine( " } ");
                includeLeadingComma = true;

            }

#endregion

        }
        
            #endregion

        #region Binding methods

        /// <summary>
        /// Returns the corresponding ReflectionInfo for the requested xml parse path,
        /// which can either be &quot;.&quot; or &quot;a/b/c/d&quot;
        /// </summary>
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Splits the path at the first slash using ordinal matching; the head picks a member,
            // and the rest is resolved by that member's type.
            int slashIndex = input.IndexOf("/", StringComparison.Ordinal);

            // End path
            if (slashIndex < 0)
            {
                switch (input)
                {
                    case "properties":
                        return typeof(GenericArmResource).GetProperty("Properties");
                    case "sku":
                        return typeof(GenericArmResource).GetProperty("Sku");
                    case "kind":
                        return typeof(GenericArmResource).GetProperty("Kind");
                    case "tags":
                        return typeof(GenericArmResource).GetProperty("Tags");
                    case "comments":
                        return typeof(GenericArmResource).GetProperty("Comments");
                    case "location":
                        return typeof(GenericArmResource).GetProperty("Location");
                    case "scale":
                        return typeof(GenericArmResource).GetProperty("Scale");
                    // Case labels are compared exactly, and this entry is keyed "DependsOn" while
                    // the others are lower case.
                    case "DependsOn":
                        return typeof(GenericArmResource).GetProperty("DependsOn");
                    case "type":
                        return typeof(GenericArmResource).GetProperty("Type");
                    case "identity":
                        return typeof(GenericArmResource).GetProperty("Identity");
                }
            }
            else
            {
                // For example, "sku/name" splits into "sku" and "name", and "name" is then
                // resolved by NestedTypeProperty.
                string first = input.Substring(0, slashIndex);
                string reminder = input.Substring(slashIndex + 1);

                switch (first)
                {
                    case "properties":
                        return NestedTypeProperty.GetReflectionInfoFromXmlParsePath(reminder);
                    case "sku":
                        return NestedTypeProperty.GetReflectionInfoFromXmlParsePath(reminder);
                    case "tags":
                        return NestedTypeProperty.GetReflectionInfoFromXmlParsePath(reminder);
                    // DependsOn paths have one more level: the next segment must be "dependsOn".
                    // Alone it returns the item type; followed by more path, the rest is resolved
                    // by TypePropertyBase.
                    case "DependsOn":
                        int tempSlashIndex = reminder.IndexOf("/", StringComparison.Ordinal);

                        if (tempSlashIndex < 0)
                        {
                            switch (reminder)
                            {
                                case "dependsOn":
                                    return typeof(TypePropertyBase);
                            }
                        }
                        else
                        {
                            first = reminder.Substring(0, tempSlashIndex);
                            reminder = reminder.Substring(tempSlashIndex + 1);

                            switch (first)
                            {
                                case "dependsOn":
                                    return TypePropertyBase.GetReflectionInfoFromXmlParsePath(reminder);
                            }
                        }
                        // An unmatched DependsOn path leaves the switch and falls through to the
                        // base lookup below.
                        break;
                    case "identity":
                        return NestedTypeProperty.GetReflectionInfoFromXmlParsePath(reminder);
                }
            }

            // Any path not matched above, including an unknown single segment, is handed to the
            // base class with the full original input.
            return RootArmTemplateResourceBase.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <summary>
        /// Returns the property reflection info for properties that could have this type as a child
        /// </summary>
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        public new static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // No property is listed as a possible parent of this type; this static method hides
            // the base version rather than overriding it.
            var propertiesArray = new List<PropertyInfo> {};
            return propertiesArray;
        }

        /// <summary>
        /// Any object that is not a GenericArmResource, including null, is structurally unequal.
        /// </summary>
        public override bool StructureEquals(object value)
        {
            var other = value as GenericArmResource;
            return other != null && StructureEquals(other);
        }

        /// <summary>
        /// Compares member by member and stops at the first difference. Nested objects count as
        /// equal when they are the same reference or when this side is non-null and StructureEquals
        /// the other; scalars are compared as strings, case-sensitive.
        /// </summary>
        private bool StructureEquals(GenericArmResource value)
        {
            if (!base.StructureEquals(value))
            {
                return false;
            }

            // When both values are null, ReferenceEquals is true and the check passes; when only
            // this side is null, the comparison fails.
            if (!ReferenceEquals(this.Properties, value.Properties))
            {
                if (this.Properties == null || !this.Properties.StructureEquals(value.Properties))
                {
                    return false;
                }
            }

            if (!ReferenceEquals(Sku, value.Sku))
            {
                if (Sku == null || !Sku.StructureEquals(value.Sku))
                {
                    return false;
                }
            }

            if(Kind != value.Kind)
            {
                return false;
            }

            if (!ReferenceEquals(Tags, value.Tags))
            {
                if (Tags == null || !Tags.StructureEquals(value.Tags))
                {
                    return false;
                }
            }

            if(Comments != value.Comments)
            {
                return false;
            }

            if(Location != value.Location)
            {
                return false;
            }

            if (Scale != value.Scale)
            {
                return false;
            }

            // DependsOn is compared in order, so the same items in a different order are not
            // equal.
            if (DependsOn.Count != value.DependsOn.Count)
            {
                return false;
            }

            for (int i = 0; i < DependsOn.Count; i++)
            {
                // Each position is compared one to one; for example, [A, B] against [A, C] fails
                // at index 1 when B does not structurally equal C.
                if (!ReferenceEquals(DependsOn[i], value.DependsOn[i]))
                {
                    if (DependsOn[i] == null || !DependsOn[i].StructureEquals(value.DependsOn[i]))
                    {
                        return false;
                    }
                }
            }

            if(Type != value.Type)
            {
                return false;
            }

            if (!ReferenceEquals(Identity, value.Identity))
            {
                if (Identity == null || !Identity.StructureEquals(value.Identity))
                {
                    return false;
                }
            }


            return true;
        }
        #endregion

        #region Class model metadata 

        /// <summary>
        /// Static form of the type name, so it can be read without an instance.
        /// </summary>
        public static string FriendlyTypeNameStatic
        {
            get
            {
				return "GenericArmResource";
            }
        }


        /// <summary>
        /// The instance property returns the static name and is hidden from normal property
        /// browsers.
        /// </summary>
        [Browsable (false)]
        [EditorBrowsable (EditorBrowsableState.Advanced)] // Only show in advanced editors
        public override string FriendlyTypeName
        {
            get
            {
                return FriendlyTypeNameStatic;
            }
        }


        #endregion

        #region Redirect helpers

        /// <summary>
        /// Collects references made anywhere below this node: the base's results first, then each
        /// non-null nested object and every DependsOn item, each asked recursively.
        /// </summary>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            var retVal = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();

            retVal.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            if(this.Properties != null)
                retVal.AddRange(this.Properties.GetAllItemsReferencedByDefinedSuccessors());
            if(Sku != null)
                retVal.AddRange(Sku.GetAllItemsReferencedByDefinedSuccessors());
            if(Tags != null)
                retVal.AddRange(Tags.GetAllItemsReferencedByDefinedSuccessors());
            foreach (var item in DependsOn)
                retVal.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            if(Identity != null)
                retVal.AddRange(Identity.GetAllItemsReferencedByDefinedSuccessors());

            return retVal;
        }

        #endregion

#region Template Default Values


                    /// <summary>
        /// Gets the default value for Kind
        /// </summary>
        public static string KindDefaultValue
        {
            // Every scalar default on this type is null, which is also the value the backing
            // fields start with.
            get
            {
                                            return null;
                        }
        }
    
                    /// <summary>
        /// Gets the default value for Comments
        /// </summary>
        public static string CommentsDefaultValue
        {
            get
            {
                                            return null;
                        }
        }
    
                    /// <summary>
        /// Gets the default value for Location
        /// </summary>
        public static string LocationDefaultValue
        {
            get
            {
                                            return null;
                        }
        }

        /// <summary>
        /// Gets the default value for Scale
        /// </summary>
        public static string ScaleDefaultValue
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the default value for Type
        /// </summary>
        public static string TypeDefaultValue
        {
            get
            {
                                            return null;
                        }
        }
    
            /// <summary>
            /// Maps a property name to its default; names not listed here, including nested ones,
            /// are answered by the base class.
            /// </summary>
            [EditorBrowsable (EditorBrowsableState.Advanced)]
        public static object GetDefaultValue(string propertyName)
        {
            switch (propertyName)
            {
                case "Kind":
                    return KindDefaultValue;
                case "Comments":
                    return CommentsDefaultValue;
                case "Location":
                    return LocationDefaultValue;
                case "Scale":
                    return ScaleDefaultValue;
                case "Type":
                    return TypeDefaultValue;
                default:
                    return RootArmTemplateResourceBase.GetDefaultValue(propertyName);
            }
        }
        
        /// <summary>
        /// The cast is unchecked against the name: unboxing a null default into a value type throws
        /// NullReferenceException, and a wrong reference type throws InvalidCastException.
        /// </summary>
        public static T GetDefaultValue<T>(string propertyName)
        {
            return (T)GetDefaultValue(propertyName);
        }

#endregion


        #region Biml Generation

        /// <summary>
        /// Emits the current AST node as a Biml fragment
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // Writes this node as one element: the attributes go on the opening tag, and the
            // element self-closes when there are no children.
            var elementName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", elementName);

            this.GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                // The namespace attribute is added only for the outermost fragment; nested
                // fragments are called with false.
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            }

            // Only emit the closing "angle bracket + newline" if we have child fragments to emit.
            if (!this.HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }

            // For example, with indentCount 0 and one DependsOn item, this writes the open tag,
            // then a DependsOn wrapper at depth 1 with the item at depth 2, then the close tag at
            // depth 0.
            builder.AppendLine(">");
            this.GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", elementName);
        }

        /// <summary>
        /// Only non-null scalars become attributes; each value is XML-escaped, and the base's
        /// attributes come first.
        /// </summary>
        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);
            if(Kind != null)
                builder.Append(" kind=\"{0}\"", global::Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(Kind == null ? string.Empty : Kind.ToString()));
            if(Comments != null)
                builder.Append(" comments=\"{0}\"", global::Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(Comments == null ? string.Empty : Comments.ToString()));
            if(Location != null)
                builder.Append(" location=\"{0}\"", global::Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(Location == null ? string.Empty : Location.ToString()));
            if (Scale != null)
                builder.Append(" scale=\"{0}\"", global::Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(Scale == null ? string.Empty : Scale.ToString()));
            if(Type != null)
                builder.Append(" type=\"{0}\"", global::Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(Type == null ? string.Empty : Type.ToString()));
        }

        /// <summary>
        /// Returns whether anything was written, combining the base's result with this node's
        /// children. DependsOn items are wrapped in a DependsOn element one level deeper, while
        /// nested objects write their own elements at this level.
        /// </summary>
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            var retVal =  base.GetBimlChildFragment(builder, indentCount);
            if( DependsOn.Count > 0)
            {
                retVal = true;
                builder.AppendLine(indentCount, "<DependsOn>");
                foreach(var item in DependsOn)
                {
                    // Each item is written without the namespace, which is declared once on the
                    // outer element.
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</DependsOn>");
            }
            // Nested objects are written after DependsOn, so this order is the one that appears in
            // the generated Biml.
            if(this.Properties != null)
            {
                retVal = true;
                this.Properties.GetBimlFragment(builder, indentCount, false);
            }
            if(Sku != null)
            {
                retVal = true;
                Sku.GetBimlFragment(builder, indentCount, false);
            }
            if(Tags != null)
            {
                retVal = true;
                Tags.GetBimlFragment(builder, indentCount, false);
            }
            if(Identity != null)
            {
                retVal = true;
                Identity.GetBimlFragment(builder, indentCount, false);
            }
            return retVal;
        }

        /// <summary>
        /// Checks the same conditions that GetBimlChildFragment uses to write children, plus the
        /// base's own test.
        /// </summary>
        protected override bool HasAnyBimlChildNodes()
        {
            return this.DependsOn.Count > 0
            || this.Properties != null
            || Sku != null
            || Tags != null
            || Identity != null
                || base.HasAnyBimlChildNodes();
        }
#endregion
        #endregion
    }
}
