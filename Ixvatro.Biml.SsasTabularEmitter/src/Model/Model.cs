/*
 * Model is a node in a tree of framework items that holds a tabular model's top-level settings as
 * eight bound scalar properties, and its Roles, DataSources, Tables, Relationships, Cultures and
 * Perspectives as six owned collections. Each of the eight bound setters respects the node's
 * read-only state, records whether the value was explicitly set, and raises change notifications
 * on the base and on the notification target. NotifyCollectionPropertyChanged sends collection
 * changes to a per-collection handler, which undefines the symbols of removed children and defines
 * the symbols of added ones. Duplicate fills a source-to-duplicate map through the symbol table,
 * then DuplicateInto copies the scalars and adds the mapped children. GetJson, the Biml writers
 * and StructureEquals all walk the members in one fixed order, and both serializers omit values
 * equal to the defaults set by InitializeAstNode.
 */
using Ixvatro.Flow.FlowFramework.Model;using Ixvatro.Utility.Collections;using Ixvatro.Flow.FlowFramework.Markup;using System;using System.Collections.Generic;using System.Collections.ObjectModel;using System.ComponentModel;using System.Collections.Specialized;using System.Diagnostics;using System.Reflection;using Ixvatro.Biml.SsasTabularEmitter.Model;using Ixvatro.Utility.ComponentModel;using System.Runtime.Serialization;using Ixvatro.Utility.Common;using Ixvatro.Utility.Xml;using Ixvatro.Flow.FlowFramework.Engine;using System.Linq;using System.Xml.Serialization;using System.Xml;using System.Text;using Ixvatro.Utility.Online;using Ixvatro.Utility.Tuples;using Ixvatro.Flow.FlowFramework.Engine.Binding;

namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
    /// <summary>
    /// Model
    /// </summary>
    public partial class Model : MetadataObject
    {
        /// <summary>
        /// InitializeAstNode creates every collection, so none is null after construction. Defaults
        /// are assigned to the fields directly, which raises no change events and leaves the
        /// explicit-set flags false.
        /// </summary>
        public Model(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // The base constructor has already run with parentItem when this call starts. Until
            // the call returns, every collection field is still null, which is why DefinedAstNodes
            // tests each field before reading it.
            InitializeAstNode();
        }
            
        /// <summary>
        /// The explicit-set flag turns true the first time a write changes the value and is never
        /// reset in this class. The counter counts accepted writes. Every scalar property below
        /// uses the same pair with the same setter rules.
        /// </summary>
        private bool _discourageImplicitMeasures;
        private bool _isDiscourageImplicitMeasuresExplicitlySet;
        /// <summary>
        /// The counter is a plain int with no checked arithmetic, so under the default unchecked
        /// context it would wrap negative after int.MaxValue accepted writes rather than throw.
        /// </summary>
        private int _countSetDiscourageImplicitMeasures;

        /// <summary>
        /// DiscourageImplicitMeasures
        /// </summary>
        [AstXNameBindingAttribute("DiscourageImplicitMeasures", (PropertyRole)0, (SchemaType)0, false)]
        public bool DiscourageImplicitMeasures
        {
            // The getter returns the stored field as it is, with no default substitution. Before
            // any write it yields false, the value assigned in InitializeAstNode.
            get
            {
                return this._discourageImplicitMeasures;
            }
            set
            {
                // On a read-only node the write is dropped silently, with no exception, unless the
                // global override flag is set.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    // Every accepted write is counted, including one that stores the same value
                    // again.
                    _countSetDiscourageImplicitMeasures++;

                    // With the change infrastructure disabled, the value is stored and no events
                    // are raised. Even here the explicit-set flag turns on only for a value that
                    // differs.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._discourageImplicitMeasures != value)
                        {
                            this._isDiscourageImplicitMeasuresExplicitlySet = true;
                        }
                        this._discourageImplicitMeasures = value;
                        return;
                    }

                    // Writing an equal value raises nothing and leaves the explicit-set flag
                    // unchanged.
                    if (this._discourageImplicitMeasures != value)
                    {
                        // The previous value is captured before the field is overwritten, so the
                        // base notification can report both sides of the change, for example false
                        // to true.
                        System.Boolean oldValue = this._discourageImplicitMeasures;

                        this._discourageImplicitMeasures = value;
                        this._isDiscourageImplicitMeasuresExplicitlySet = true;
                        
                        // The base notification receives the old and the new value, but the
                        // notification target receives only the property name.
                        base.VulcanOnPropertyChanged(
                            "DiscourageImplicitMeasures", 
                            oldValue, 
                            _discourageImplicitMeasures);

                        // The target is optional. When it is null, only the base notification is
                        // raised, and the value and explicit-set flag are still updated.
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DiscourageImplicitMeasures"));
                        }
                    }
                }
            }
        }
            
        /// <summary>
        /// Culture holds a single string value and is unrelated to the Cultures collection of
        /// Culture elements. It starts null, and CultureDefaultValue is also null, so a fresh model
        /// omits it from both JSON and Biml.
        /// </summary>
        private string _culture;
        private bool _isCultureExplicitlySet;
        private int _countSetCulture;

        /// <summary>
        /// Culture
        /// </summary>
        [AstXNameBindingAttribute("Culture", (PropertyRole)0, (SchemaType)0, false)]
        public string Culture
        {
            get
            {
                return this._culture;
            }
            set
            {
                // A write rejected by this guard also leaves the counter untouched, so
                // _countSetCulture counts only writes the node accepted.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetCulture++;

                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // String != compares content ordinally, not references. Assigning a
                        // different string instance with the same text, for example a second
                        // "en-US", therefore counts as no change here.
                        if (this._culture != value)
                        {
                            this._isCultureExplicitlySet = true;
                        }
                        this._culture = value;
                        return;
                    }

                    if (this._culture != value)
                    {
                        System.String oldValue = this._culture;

                        this._culture = value;
                        this._isCultureExplicitlySet = true;
                        
                        // The base is notified before the notification target, so base listeners
                        // always see the new value first. By the time either is called, the field
                        // and the explicit-set flag are already updated.
                        base.VulcanOnPropertyChanged(
                            "Culture", 
                            oldValue, 
                            _culture);

                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Culture"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The property has no setter, so the collection instance created in InitializeAstNode
        /// stays for the life of the model. Callers change its contents and never replace the
        /// reference.
        /// </summary>
        private VulcanCollection<Role> _roles;

        /// <summary>
        /// Roles
        /// </summary>
        [AstXNameBindingAttribute("Roles", (PropertyRole)0, (SchemaType)1, true)]
        public VulcanCollection<Role> Roles
        {
            get
            {
                return this._roles;
            }
        }

        /// <summary>
        /// The binding name on this property is the singular "DataSource", while the property name
        /// and the collection's PropertyName are "DataSources". The parse-path lookup expects the
        /// plural as the first segment and the singular as the second.
        /// </summary>
        private VulcanCollection<DataSource> _dataSources;

        /// <summary>
        /// DataSources
        /// </summary>
        [AstXNameBindingAttribute("DataSource", (PropertyRole)0, (SchemaType)1, true)]
        public VulcanCollection<DataSource> DataSources
        {
            get
            {
                return this._dataSources;
            }
        }

        /// <summary>
        /// Tables are written under a &lt;Tables&gt; wrapper in Biml and a "Tables" array in JSON.
        /// Both appear only when the collection is non-empty, unless includeEmptyCollections is set
        /// for JSON.
        /// </summary>
        private VulcanCollection<Table> _tables;

        /// <summary>
        /// Tables
        /// </summary>
        [AstXNameBindingAttribute("Table", (PropertyRole)0, (SchemaType)1, true)]
        public VulcanCollection<Table> Tables
        {
            get
            {
                return this._tables;
            }
        }

        /// <summary>
        /// Relationships keep insertion order, and StructureEquals, GetJson and
        /// GetBimlChildFragment all walk them by position. Reordering two relationships therefore
        /// changes both equality and output order.
        /// </summary>
        private VulcanCollection<Relationship> _relationships;

        /// <summary>
        /// Relationships
        /// </summary>
        [AstXNameBindingAttribute("Relationship", (PropertyRole)0, (SchemaType)1, true)]
        public VulcanCollection<Relationship> Relationships
        {
            get
            {
                return this._relationships;
            }
        }
            
        /// <summary>
        /// Collation has no default other than null. It is written to Biml once set, and to JSON
        /// once set or when includeNullValues is true.
        /// </summary>
        private string _collation;
        private bool _isCollationExplicitlySet;
        private int _countSetCollation;

        /// <summary>
        /// Collation
        /// </summary>
        [AstXNameBindingAttribute("Collation", (PropertyRole)0, (SchemaType)0, false)]
        public string Collation
        {
            get
            {
                return this._collation;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetCollation++;

                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._collation != value)
                        {
                            this._isCollationExplicitlySet = true;
                        }
                        this._collation = value;
                        return;
                    }

                    if (this._collation != value)
                    {
                        System.String oldValue = this._collation;

                        this._collation = value;
                        this._isCollationExplicitlySet = true;
                        
                        base.VulcanOnPropertyChanged(
                            "Collation", 
                            oldValue, 
                            _collation);

                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Collation"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Here Culture in a type position, as in VulcanCollection&lt;Culture&gt;, resolves to the
        /// Culture element type. In an expression inside this class the same bare name refers to
        /// the Culture string property.
        /// </summary>
        private VulcanCollection<Culture> _cultures;

        /// <summary>
        /// Cultures
        /// </summary>
        [AstXNameBindingAttribute("Culture", (PropertyRole)0, (SchemaType)1, true)]
        public VulcanCollection<Culture> Cultures
        {
            get
            {
                return this._cultures;
            }
        }
            
        /// <summary>
        /// The starting value "full" comes from InitializeAstNode, not from a setter. Writing
        /// "full" back later counts as no change, so the explicit-set flag stays false and nothing
        /// is raised.
        /// </summary>
        private string _defaultDataView;
        private bool _isDefaultDataViewExplicitlySet;
        private int _countSetDefaultDataView;

        /// <summary>
        /// DefaultDataView
        /// </summary>
        [AstXNameBindingAttribute("DefaultDataView", (PropertyRole)0, (SchemaType)0, false)]
        public string DefaultDataView
        {
            get
            {
                return this._defaultDataView;
            }
            // A write that leaves the value equal to the default "full" is still counted by
            // _countSetDefaultDataView, even though it changes nothing else.
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetDefaultDataView++;

                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._defaultDataView != value)
                        {
                            this._isDefaultDataViewExplicitlySet = true;
                        }
                        this._defaultDataView = value;
                        return;
                    }

                    if (this._defaultDataView != value)
                    {
                        System.String oldValue = this._defaultDataView;

                        this._defaultDataView = value;
                        this._isDefaultDataViewExplicitlySet = true;
                        
                        base.VulcanOnPropertyChanged(
                            "DefaultDataView", 
                            oldValue, 
                            _defaultDataView);

                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DefaultDataView"));
                        }
                    }
                }
            }
        }
            
        /// <summary>
        /// DefaultMode starts at "import". Assigning null is a real change: it sets the
        /// explicit-set flag and makes both serializers emit the property, as null in JSON and as
        /// an empty attribute in Biml.
        /// </summary>
        private string _defaultMode;
        private bool _isDefaultModeExplicitlySet;
        private int _countSetDefaultMode;

        /// <summary>
        /// DefaultMode
        /// </summary>
        [AstXNameBindingAttribute("DefaultMode", (PropertyRole)0, (SchemaType)0, false)]
        public string DefaultMode
        {
            get
            {
                return this._defaultMode;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetDefaultMode++;

                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._defaultMode != value)
                        {
                            this._isDefaultModeExplicitlySet = true;
                        }
                        this._defaultMode = value;
                        return;
                    }

                    // The comparison is ordinal and case-sensitive, so changing "import" to
                    // "Import" is treated as a change and raises notifications.
                    if (this._defaultMode != value)
                    {
                        System.String oldValue = this._defaultMode;

                        this._defaultMode = value;
                        this._isDefaultModeExplicitlySet = true;
                        
                        base.VulcanOnPropertyChanged(
                            "DefaultMode", 
                            oldValue, 
                            _defaultMode);

                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DefaultMode"));
                        }
                    }
                }
            }
        }
            
        /// <summary>
        /// Description is a free-form string. Null and the empty string are different values here,
        /// and only null is omitted from the serialized output.
        /// </summary>
        private string _description;
        private bool _isDescriptionExplicitlySet;
        private int _countSetDescription;

        /// <summary>
        /// Description
        /// </summary>
        [AstXNameBindingAttribute("Description", (PropertyRole)0, (SchemaType)0, false)]
        public string Description
        {
            get
            {
                return this._description;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetDescription++;

                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._description != value)
                        {
                            this._isDescriptionExplicitlySet = true;
                        }
                        this._description = value;
                        return;
                    }

                    if (this._description != value)
                    {
                        System.String oldValue = this._description;

                        this._description = value;
                        this._isDescriptionExplicitlySet = true;
                        
                        base.VulcanOnPropertyChanged(
                            "Description", 
                            oldValue, 
                            _description);

                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Description"));
                        }
                    }
                }
            }
        }
            
        /// <summary>
        /// The setter stores any string, including null or an empty string. Nothing here checks the
        /// name for uniqueness among sibling models.
        /// </summary>
        private string _name;
        private bool _isNameExplicitlySet;
        private int _countSetName;

        /// <summary>
        /// Name
        /// </summary>
        [AstXNameBindingAttribute("Name", (PropertyRole)0, (SchemaType)0, false)]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetName++;

                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._name != value)
                        {
                            this._isNameExplicitlySet = true;
                        }
                        this._name = value;
                        return;
                    }

                    if (this._name != value)
                    {
                        System.String oldValue = this._name;

                        this._name = value;
                        this._isNameExplicitlySet = true;
                        
                        // The base hears only about Name. The extra ScopedName and ItemLabel
                        // notifications below exist only on the notification target and are
                        // skipped entirely when the target is null.
                        base.VulcanOnPropertyChanged(
                            "Name", 
                            oldValue, 
                            _name);

                        if (PropertyChangeNotificationTarget != null)
                        {
                            // A name change also raises ScopedName and ItemLabel, but only on the
                            // notification target. The base notification above carries Name alone.
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Name"));
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ScopedName"));
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ItemLabel"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Perspectives is the last collection declared, and every ordered walk in this class
        /// (DefinedAstNodes, reference gathering, equality, JSON and Biml) visits it after
        /// Cultures.
        /// </summary>
        private VulcanCollection<Perspective> _perspectives;

        /// <summary>
        /// Perspectives
        /// </summary>
        [AstXNameBindingAttribute("Perspective", (PropertyRole)0, (SchemaType)1, true)]
        public VulcanCollection<Perspective> Perspectives
        {
            get
            {
                return this._perspectives;
            }
        }

        /// <summary>
        /// StorageLocation is the last scalar in every ordered walk. Like the other nullable
        /// strings, it is omitted from output while null.
        /// </summary>
        private string _storageLocation;
        private bool _isStorageLocationExplicitlySet;
        private int _countSetStorageLocation;

        /// <summary>
        /// StorageLocation
        /// </summary>
        [AstXNameBindingAttribute("StorageLocation", (PropertyRole)0, (SchemaType)0, false)]
        public string StorageLocation
        {
            get
            {
                return this._storageLocation;
            }
            // The setter follows the same guard, counting, comparison and notification sequence as
            // the other bound string properties, with "StorageLocation" as the only name raised.
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetStorageLocation++;

                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._storageLocation != value)
                        {
                            this._isStorageLocationExplicitlySet = true;
                        }
                        this._storageLocation = value;
                        return;
                    }

                    if (this._storageLocation != value)
                    {
                        System.String oldValue = this._storageLocation;

                        this._storageLocation = value;
                        this._isStorageLocationExplicitlySet = true;
                        
                        base.VulcanOnPropertyChanged(
                            "StorageLocation", 
                            oldValue, 
                            _storageLocation);

                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("StorageLocation"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Names are matched ordinally and case-sensitively, so "name" or "tables" are not
        /// recognized here and go to the base. The boolean comes back boxed as object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Lookup is by the C# property name, for example "DataSources" rather than the binding
            // name "DataSource". Unknown names go to the base.
            if (propertyName == "DiscourageImplicitMeasures") return this.DiscourageImplicitMeasures;
            // "Culture" returns the string property. The collection of Culture elements is reached
            // only through "Cultures".
            if (propertyName == "Culture") return this.Culture;
            if (propertyName == "Roles") return this.Roles;
            if (propertyName == "DataSources") return this.DataSources;
            if (propertyName == "Tables") return this.Tables;
            if (propertyName == "Relationships") return this.Relationships;
            if (propertyName == "Collation") return this.Collation;
            if (propertyName == "Cultures") return this.Cultures;
            if (propertyName == "DefaultDataView") return this.DefaultDataView;
            if (propertyName == "DefaultMode") return this.DefaultMode;
            if (propertyName == "Description") return this.Description;
            if (propertyName == "Name") return this.Name;
            if (propertyName == "Perspectives") return this.Perspectives;
            if (propertyName == "StorageLocation") return this.StorageLocation;
            return base.GetPropertyValue(propertyName);
        }

        /// <summary>
        /// The sender is passed on unchanged to the matching handler, and the event args are
        /// forwarded to both the handler and the base.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(
            object sender,
            string propertyName,
            NotifyCollectionChangedEventArgs e)
        {


            // Each name is dispatched to its handler, and the base is called for every name,
            // including those not listed.
            if (propertyName == "Roles")
            {
                // The handler itself reports to base.VulcanOnCollectionPropertyChanged, and the
                // base call at the end of this method runs as well. One "Roles" change therefore
                // reaches the base class through two different methods.
                _roles_CollectionChanged(sender, e);
            }
            if (propertyName == "DataSources")
            {
                _dataSources_CollectionChanged(sender, e);
            }
            if (propertyName == "Tables")
            {
                _tables_CollectionChanged(sender, e);
            }
            if (propertyName == "Relationships")
            {
                _relationships_CollectionChanged(sender, e);
            }
            if (propertyName == "Cultures")
            {
                _cultures_CollectionChanged(sender, e);
            }
            if (propertyName == "Perspectives")
            {
                _perspectives_CollectionChanged(sender, e);
            }
            // The base call runs for every name after any handler has finished, so base logic sees
            // symbols already defined or undefined for the six listed collections.
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }

        void _roles_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Old items are undefined before new ones are defined, so in a Replace the outgoing
            // item's symbol is released first. Reset and Move match neither branch, so they define
            // and undefine nothing but are still forwarded below. Every old or new item must
            // implement IReferenceableItem, or the foreach cast throws InvalidCastException.
            if (e.Action == NotifyCollectionChangedAction.Remove ||
                e.Action == NotifyCollectionChangedAction.Replace)
            {
                // With the standard NotifyCollectionChangedEventArgs constructors, OldItems is
                // populated for Remove and Replace. Every removed role is undefined, one at a
                // time, in list order.
                foreach (IReferenceableItem item in e.OldItems)
                {
                    item.Undefine();
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Add ||
                e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem item in e.NewItems)
                {
                    ((IXObjectMappingProvider)item).XmlMapping.PropertyName = "Roles";
                    // The XML mapping property name is set before the symbol is defined. The cast
                    // above throws InvalidCastException for an item that does not implement
                    // IXObjectMappingProvider.
                    item.DefineSymbol();
                }
            }

            // The base is notified only after all symbol work is done. A throwing cast above
            // therefore stops the notifications as well as the remaining items.
            base.VulcanOnCollectionPropertyChanged(
                "Roles",
                 e);

            if (PropertyChangeNotificationTarget != null)
            {
                // The target receives the same event args object that was handled above, under the
                // collection's property name.
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Roles", e);
            }
        }
        /// <summary>
        /// Same sequence as the Roles handler, with "DataSources" as the mapping name. That string
        /// matches the collection's PropertyName set in InitializeAstNode and the key used by
        /// GetPropertyValue.
        /// </summary>
        void _dataSources_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove ||
                e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem item in e.OldItems)
                {
                    item.Undefine();
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Add ||
                e.Action == NotifyCollectionChangedAction.Replace)
            {
                // In a Replace, the incoming data source is defined only after the outgoing one
                // has been undefined above, so the two can share a symbol without overlapping.
                foreach (IReferenceableItem item in e.NewItems)
                {
                    ((IXObjectMappingProvider)item).XmlMapping.PropertyName = "DataSources";
                    item.DefineSymbol();
                }
            }

            base.VulcanOnCollectionPropertyChanged(
                "DataSources",
                 e);

            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "DataSources", e);
            }
        }
        /// <summary>
        /// Tables follow the same Remove, Replace and Add handling, and each added table is tagged
        /// with the mapping name "Tables".
        /// </summary>
        void _tables_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove ||
                e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem item in e.OldItems)
                {
                    item.Undefine();
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Add ||
                e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem item in e.NewItems)
                {
                    ((IXObjectMappingProvider)item).XmlMapping.PropertyName = "Tables";
                    item.DefineSymbol();
                }
            }

            base.VulcanOnCollectionPropertyChanged(
                "Tables",
                 e);

            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Tables", e);
            }
        }
        /// <summary>
        /// Relationships follow the same pattern. Each added relationship gets "Relationships" as
        /// its mapping name before its symbol is defined.
        /// </summary>
        void _relationships_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove ||
                e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem item in e.OldItems)
                {
                    item.Undefine();
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Add ||
                e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem item in e.NewItems)
                {
                    ((IXObjectMappingProvider)item).XmlMapping.PropertyName = "Relationships";
                    item.DefineSymbol();
                }
            }

            base.VulcanOnCollectionPropertyChanged(
                "Relationships",
                 e);

            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Relationships", e);
            }
        }
        /// <summary>
        /// Culture elements added here get the mapping name "Cultures". This does not affect the
        /// Culture string property, which has its own setter.
        /// </summary>
        void _cultures_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove ||
                e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem item in e.OldItems)
                {
                    item.Undefine();
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Add ||
                e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem item in e.NewItems)
                {
                    ((IXObjectMappingProvider)item).XmlMapping.PropertyName = "Cultures";
                    item.DefineSymbol();
                }
            }

            base.VulcanOnCollectionPropertyChanged(
                "Cultures",
                 e);

            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Cultures", e);
            }
        }
        /// <summary>
        /// Perspectives follow the same pattern under the mapping name "Perspectives". This handler
        /// closes the set of six collection handlers dispatched by NotifyCollectionPropertyChanged.
        /// </summary>
        void _perspectives_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove ||
                e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem item in e.OldItems)
                {
                    item.Undefine();
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Add ||
                e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem item in e.NewItems)
                {
                    ((IXObjectMappingProvider)item).XmlMapping.PropertyName = "Perspectives";
                    item.DefineSymbol();
                }
            }

            base.VulcanOnCollectionPropertyChanged(
                "Perspectives",
                 e);

            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Perspectives", e);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(
            IFrameworkItem frameworkItem,
            Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
        {
            // This always throws. Model supports neither CopyFrom nor MergeFrom.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }
        /// <summary>
        /// Like CopyFrom, this throws before reading frameworkItem or unboundReferences, so neither
        /// the source nor this model is changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(
            IFrameworkItem frameworkItem,
            UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        /// <summary>
        /// Every field is assigned directly, bypassing the setters. The counters therefore stay at
        /// zero and no change notification is raised during construction.
        /// </summary>
        void InitializeAstNode()
        {
            this._discourageImplicitMeasures = false;
            // Each collection records its parent and the C# property name it belongs to.
            this._roles = new VulcanCollection<Role>() { ParentItem = this, PropertyName = "Roles" };
            this._dataSources = new VulcanCollection<DataSource>() { ParentItem = this, PropertyName = "DataSources" };
            this._tables = new VulcanCollection<Table>() { ParentItem = this, PropertyName = "Tables" };
            this._relationships = new VulcanCollection<Relationship>() { ParentItem = this, PropertyName = "Relationships" };
            this._cultures = new VulcanCollection<Culture>() { ParentItem = this, PropertyName = "Cultures" };
            // The values "full" and "import" must match DefaultDataViewDefaultValue,
            // DefaultModeDefaultValue and the omission checks in GetJson and
            // GetBimlAttributeFragment. Otherwise a freshly built model would write these values
            // out as if they had been set.
            this._defaultDataView = "full";
            this._defaultMode = "import";
            // Perspectives is created last. None of the six collections has a setter, so these
            // instances are permanent for the model.
            this._perspectives = new VulcanCollection<Perspective>() { ParentItem = this, PropertyName = "Perspectives" };
        }

        /// <summary>
        /// StructureEquals, DuplicateInto, GetJson and the Biml writers never read this flag, so it
        /// plays no part in equality, copying or serialization.
        /// </summary>
        private bool _isInBrokenLiveBimlScript;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public override bool IsInBrokenLiveBimlScript
        {
            get { return _isInBrokenLiveBimlScript; }
            set
            {
                // Notifications are raised only on a real change. Unlike the other setters there
                // is no read-only guard, and the notification target is told about TemplateIcon16
                // rather than this property.
                if (_isInBrokenLiveBimlScript != value)
                {
                    var oldValue = _isInBrokenLiveBimlScript;

                    _isInBrokenLiveBimlScript = value;
                    // The base is given the real property name with the old and new values, even
                    // though the target hears about TemplateIcon16 instead.
                    base.VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", oldValue, _isInBrokenLiveBimlScript);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TemplateIcon16"));
                    }
                }
            }
        }

        
        /// <summary>
        /// The result is a new collection on each call, holding the base nodes followed by the
        /// direct children in a fixed order: Roles, DataSources, Tables, Relationships, Cultures,
        /// Perspectives.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            // A fresh collection is built on every call, so callers can modify the result without
            // touching the model's own collections.
            VulcanCollection<IFrameworkItem> nodes = new VulcanCollection<IFrameworkItem>();
            nodes.AddRange(base.DefinedAstNodes());
            // The null tests matter only before InitializeAstNode has run. After construction
            // every field is non-null and each loop runs over the live collection.
            if (_roles != null)
            {
                foreach(Role v in Roles)
                {
                    nodes.Add(v);
                }
            }
            if (_dataSources != null)
            {
                foreach(DataSource v in DataSources)
                {
                    nodes.Add(v);
                }
            }
            if (_tables != null)
            {
                foreach(Table v in Tables)
                {
                    nodes.Add(v);
                }
            }
            if (_relationships != null)
            {
                foreach(Relationship v in Relationships)
                {
                    nodes.Add(v);
                }
            }
            if (_cultures != null)
            {
                foreach(Culture v in Cultures)
                {
                    nodes.Add(v);
                }
            }
            if (_perspectives != null)
            {
                foreach(Perspective v in Perspectives)
                {
                    nodes.Add(v);
                }
            }
            return nodes;
        }


        #region XParent

        /// <summary>
        /// Gets the schema local name.
        /// </summary>
        public override string GetSchemaLocalName()
        {
            // Reading PropertyName dereferences XmlMapping directly, so this relies on the base
            // supplying a mapping object for every node.
            var xmlMapping = this.XmlMapping;
            // A null or "Model" mapping name gives the element name "Model". Any other mapping
            // name defers to the base.
            if (xmlMapping.PropertyName == "Model" || xmlMapping.PropertyName == null) return "Model"; 
            return base.GetSchemaLocalName();
        }

        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // The model's own ScopeBoundary is its only binding scope boundary.
            return new List<IScopeBoundary> { ScopeBoundary };
        }


        #endregion // XParent

        #region IFrameworkItem interface

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>The duplicated item.</returns>
        public override IFrameworkItem Duplicate()
        {
            // The duplicate keeps the current parent, and a fresh mapping dictionary is used on
            // each call.
            return Duplicate(this.ParentItem);
        }

        /// <summary>
        /// The caller's dictionary is used as is, so the caller can read the source-to-duplicate
        /// pairs for every copied node once the call returns.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(this.ParentItem, duplicateMapping);
        }

        /// <summary>
        /// All four Duplicate overloads end in the two-argument version below. This one supplies a
        /// new, empty mapping.
        /// </summary>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(
            IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // This fills duplicateMapping with a new definition for this node and its defined
            // descendants. The indexer lookups here and in DuplicateInto throw
            // KeyNotFoundException for any node that is missing from the map.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // The duplicate for this model is looked up in the freshly filled map and filled in
            // place. Children are not created here either; DuplicateInto takes their duplicates
            // from the same map.
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);
            // base.DuplicateInto has already run on the target by the time this check rejects a
            // null or non-Model target with ArgumentException. Subclasses of Model pass the check.
            if (targetItem == null || !typeof(Model).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            // The cast cannot fail here, because the check above has already rejected any target
            // that is not a Model.
            Model castItem = (Model)targetItem;
            // Scalar values are copied through the public setters. On a read-only target without
            // the override flag they are silently dropped, and the target's explicit-set flags
            // turn on only where the copied value differs from the target's own.
            castItem.DiscourageImplicitMeasures = DiscourageImplicitMeasures;
            castItem.Culture = this.Culture;
            // Each source child must already have an entry in duplicateMapping, as filled by
            // GetSourceToDuplicateDefinitionMappings. A child added after that map was built would
            // throw KeyNotFoundException on this lookup.
            foreach (Role item in Roles)
            {
                var newItem = duplicateMapping[item];
                // Each duplicate child is added to the target collection before its own contents
                // are copied into it.
                castItem.Roles.Add((Role)newItem);
                item.DuplicateInto(newItem, duplicateMapping);
            }
            foreach (DataSource item in DataSources)
            {
                var newItem = duplicateMapping[item];
                castItem.DataSources.Add((DataSource)newItem);
                item.DuplicateInto(newItem, duplicateMapping);
            }
            foreach (Table item in Tables)
            {
                var newItem = duplicateMapping[item];
                castItem.Tables.Add((Table)newItem);
                item.DuplicateInto(newItem, duplicateMapping);
            }
            foreach (Relationship item in Relationships)
            {
                var newItem = duplicateMapping[item];
                castItem.Relationships.Add((Relationship)newItem);
                item.DuplicateInto(newItem, duplicateMapping);
            }
            // Scalars and collections are copied in declaration order, so the target's scalar
            // change notifications arrive interleaved with the child additions in that same order.
            castItem.Collation = Collation;
            foreach (Culture item in Cultures)
            {
                var newItem = duplicateMapping[item];
                castItem.Cultures.Add((Culture)newItem);
                item.DuplicateInto(newItem, duplicateMapping);
            }
            castItem.DefaultDataView = DefaultDataView;
            castItem.DefaultMode = DefaultMode;
            castItem.Description = Description;
            // Setting Name through the public setter means a changed name also raises ScopedName
            // and ItemLabel on the target's notification target.
            castItem.Name = Name;
            foreach (Perspective item in Perspectives)
            {
                var newItem = duplicateMapping[item];
                castItem.Perspectives.Add((Perspective)newItem);
                item.DuplicateInto(newItem, duplicateMapping);
            }
            castItem.StorageLocation = StorageLocation;

        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // The husk is a new Model with constructor defaults and empty collections. Only the
            // two mapping names are copied here, and its contents come from DuplicateInto.
            Model husk = new Model(parentItem);
            // Copying PropertyName matters for the element name. GetSchemaLocalName on the husk
            // returns "Model" only while this value is null or "Model", and otherwise falls back
            // to the base.
            husk.XmlMapping.PropertyName = this.XmlMapping.PropertyName;
            husk.XmlMapping.XmlElementName = this.XmlMapping.XmlElementName;
            return husk;
        }
        #endregion

        #region Serialization

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(
            StringBuilder builder, 
            Dictionary<string, string> overrideProperties, 
            ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // includeLeadingComma is shared by ref with the base and with each property written
            // here. The first property written gets no comma, and every written property sets the
            // flag. For example, if the base writes nothing and only Name is set, the output is
            // "Name": "x" with no leading comma.
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // This is written only when true, unless includeDefaultValues is set.
            if (DiscourageImplicitMeasures || includeDefaultValues)
            {
                // For example, with camelCaseNames set, a comma pending and the value true, this
                // writes ,"discourageImplicitMeasures": true. With includeDefaultValues and the
                // value false, it writes false the same way.
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "discourageImplicitMeasures" : "DiscourageImplicitMeasures"), (DiscourageImplicitMeasures).ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }
            // Null strings are skipped unless includeNullValues is set. Non-null strings are
            // JSON-escaped and quoted.
            if (this.Culture != null || includeNullValues)
            {
                // For example, a Culture of "en-US" written after another property, without
                // camelCase, becomes ,"Culture": "en-US". A null value with includeNullValues
                // becomes ,"Culture": null.
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "culture" : "Culture"), (this.Culture == null ? "null" : "\"" + ((this.Culture)).JsonEscape() + "\""));
                includeLeadingComma = true;
            }
            // A collection is written when it is non-empty or includeEmptyCollections is set. The
            // "[" ends its line and "]" gets its own line, so the next property's comma starts a
            // new line.
            if (includeEmptyCollections || Roles.Count > 0)
            {
                // The shared flag is set to true before the elements are written and is not passed
                // to ProcessJsonPropertyList. The list's contents therefore cannot affect whether
                // the next property gets a comma.
                builder.AppendFormat("{0}\"{1}\": [", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "roles" : "Roles"));
                builder.AppendLine();
                includeLeadingComma = true;
                builder.ProcessJsonPropertyList(false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Roles);
                builder.AppendLine("]");
            }
            // DataSources uses the same layout as Roles: an opening line ending in "[", the
            // elements, then "]" on its own line.
            if (includeEmptyCollections || DataSources.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "dataSources" : "DataSources"));
                builder.AppendLine();
                includeLeadingComma = true;
                builder.ProcessJsonPropertyList(false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, DataSources);
                builder.AppendLine("]");
            }
            if (includeEmptyCollections || Tables.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "tables" : "Tables"));
                builder.AppendLine();
                includeLeadingComma = true;
                builder.ProcessJsonPropertyList(false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Tables);
                builder.AppendLine("]");
            }
            if (includeEmptyCollections || Relationships.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "relationships" : "Relationships"));
                builder.AppendLine();
                includeLeadingComma = true;
                builder.ProcessJsonPropertyList(false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Relationships);
                builder.AppendLine("]");
            }
            // A null Collation is skipped unless includeNullValues is set. With it set, the output
            // is "Collation": null, not an empty string.
            if (Collation != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "collation" : "Collation"), (Collation == null ? "null" : "\"" + ((Collation)).JsonEscape() + "\""));
                includeLeadingComma = true;
            }
            // The Cultures array is the collection of Culture elements. The Culture string
            // property was already written earlier, under a different key.
            if (includeEmptyCollections || Cultures.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "cultures" : "Cultures"));
                builder.AppendLine();
                includeLeadingComma = true;
                builder.ProcessJsonPropertyList(false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Cultures);
                builder.AppendLine("]");
            }
            // Only the exact default "full" is skipped. A null DefaultDataView is not "full", so
            // it is written as "DefaultDataView": null even when includeNullValues is false.
            if (DefaultDataView != "full" || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "defaultDataView" : "DefaultDataView"), (DefaultDataView == null ? "null" : "\"" + ((DefaultDataView)).JsonEscape() + "\""));
                includeLeadingComma = true;
            }
            // DefaultMode mirrors DefaultDataView, with "import" as the only skipped value.
            // "Import" differs by case and is therefore written, and so is null.
            if (DefaultMode != "import" || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "defaultMode" : "DefaultMode"), (DefaultMode == null ? "null" : "\"" + ((DefaultMode)).JsonEscape() + "\""));
                includeLeadingComma = true;
            }
            if (Description != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "description" : "Description"), (Description == null ? "null" : "\"" + ((Description)).JsonEscape() + "\""));
                includeLeadingComma = true;
            }
            // A null Name is treated like any other nullable string and omitted unless
            // includeNullValues is set. No placeholder name is substituted.
            if (Name != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "name" : "Name"), (Name == null ? "null" : "\"" + ((Name)).JsonEscape() + "\""));
                includeLeadingComma = true;
            }
            if (includeEmptyCollections || Perspectives.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "perspectives" : "Perspectives"));
                builder.AppendLine();
                includeLeadingComma = true;
                builder.ProcessJsonPropertyList(false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Perspectives);
                builder.AppendLine("]");
            }
            // StorageLocation is the last property written. The flag is left true if anything was
            // written, so whatever the caller appends next starts with a comma.
            if (StorageLocation != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "storageLocation" : "StorageLocation"), (StorageLocation == null ? "null" : "\"" + ((StorageLocation)).JsonEscape() + "\""));
                includeLeadingComma = true;
            }
        }

        #endregion

        #region Parse

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // The path is split at the first "/". For example, "Tables" returns the Tables
            // PropertyInfo, "Tables/Table" returns typeof(Table), and "Tables/Table/Name" is
            // passed on as Table.GetReflectionInfoFromXmlParsePath("Name"). A null input throws at
            // IndexOf.
            int splitIndex = input.IndexOf("/", StringComparison.Ordinal);
            // A path without "/" names a Model property directly by its C# name. An unmatched
            // single segment falls to the base lookup at the end of the method.
            if (splitIndex < 0)
            {
            if (input == "DiscourageImplicitMeasures") return typeof(Model).GetProperty("DiscourageImplicitMeasures");
            if (input == "Culture") return typeof(Model).GetProperty("Culture");
            if (input == "Roles") return typeof(Model).GetProperty("Roles");
            if (input == "DataSources") return typeof(Model).GetProperty("DataSources");
            if (input == "Tables") return typeof(Model).GetProperty("Tables");
            if (input == "Relationships") return typeof(Model).GetProperty("Relationships");
            if (input == "Collation") return typeof(Model).GetProperty("Collation");
            if (input == "Cultures") return typeof(Model).GetProperty("Cultures");
            if (input == "DefaultDataView") return typeof(Model).GetProperty("DefaultDataView");
            if (input == "DefaultMode") return typeof(Model).GetProperty("DefaultMode");
            if (input == "Description") return typeof(Model).GetProperty("Description");
            if (input == "Name") return typeof(Model).GetProperty("Name");
            if (input == "Perspectives") return typeof(Model).GetProperty("Perspectives");
            if (input == "StorageLocation") return typeof(Model).GetProperty("StorageLocation");
            }
            else
            {
                // For "Tables/Table/Name", item becomes "Tables" and remainder becomes
                // "Table/Name", which the Tables branch below splits again.
                string item = input.Substring(0, splitIndex);
                string remainder = input.Substring(splitIndex + 1);
                if (item == "Roles")
                {
                    int splitIndex2 = remainder.IndexOf("/", StringComparison.Ordinal);
                    if (splitIndex2 < 0)
                    {
                        // For roles the middle segment is "Roles", matching the binding name on
                        // the Roles property. The other collections use their singular element
                        // name here.
                        if (remainder == "Roles") return typeof(Role);
                    }
                    else
                    {
                        item = remainder.Substring(0, splitIndex2);
                        remainder= remainder.Substring(splitIndex2 + 1);
                        if (item == "Roles") return Role.GetReflectionInfoFromXmlParsePath(remainder);
                    }
                }
                // The second segment must be the singular "DataSource". "DataSources/DataSources"
                // matches no branch and ends at the base lookup with the full input.
                if (item == "DataSources")
                {
                    int splitIndex2 = remainder.IndexOf("/", StringComparison.Ordinal);
                    if (splitIndex2 < 0)
                    {
                        if (remainder == "DataSource") return typeof(DataSource);
                    }
                    else
                    {
                        item = remainder.Substring(0, splitIndex2);
                        remainder= remainder.Substring(splitIndex2 + 1);
                        if (item == "DataSource") return DataSource.GetReflectionInfoFromXmlParsePath(remainder);
                    }
                }
                // A deeper path such as "Tables/Table/Columns/Column" passes "Columns/Column" to
                // Table's own parser, which resolves the rest.
                if (item == "Tables")
                {
                    int splitIndex2 = remainder.IndexOf("/", StringComparison.Ordinal);
                    if (splitIndex2 < 0)
                    {
                        if (remainder == "Table") return typeof(Table);
                    }
                    else
                    {
                        item = remainder.Substring(0, splitIndex2);
                        remainder= remainder.Substring(splitIndex2 + 1);
                        if (item == "Table") return Table.GetReflectionInfoFromXmlParsePath(remainder);
                    }
                }
                // Relationships use the singular "Relationship" as the second segment, like the
                // other collections apart from Roles.
                if (item == "Relationships")
                {
                    int splitIndex2 = remainder.IndexOf("/", StringComparison.Ordinal);
                    if (splitIndex2 < 0)
                    {
                        if (remainder == "Relationship") return typeof(Relationship);
                    }
                    else
                    {
                        item = remainder.Substring(0, splitIndex2);
                        remainder= remainder.Substring(splitIndex2 + 1);
                        if (item == "Relationship") return Relationship.GetReflectionInfoFromXmlParsePath(remainder);
                    }
                }
                if (item == "Cultures")
                {
                    int splitIndex2 = remainder.IndexOf("/", StringComparison.Ordinal);
                    if (splitIndex2 < 0)
                    {
                        if (remainder == "Culture") return typeof(Culture);
                    }
                    else
                    {
                        item = remainder.Substring(0, splitIndex2);
                        remainder= remainder.Substring(splitIndex2 + 1);
                        // The type name is spelled out in full because, inside Model, the simple
                        // name Culture binds to the string property and not to the Culture type.
                        if (item == "Culture") return Ixvatro.Biml.SsasTabularEmitter.Model.Culture.GetReflectionInfoFromXmlParsePath(remainder);
                    }
                }
                // "Perspectives/Perspective" returns the Perspective type itself, while
                // "Perspectives/Perspective/Name" returns whatever Perspective's parser finds for
                // "Name".
                if (item == "Perspectives")
                {
                    int splitIndex2 = remainder.IndexOf("/", StringComparison.Ordinal);
                    if (splitIndex2 < 0)
                    {
                        if (remainder == "Perspective") return typeof(Perspective);
                    }
                    else
                    {
                        item = remainder.Substring(0, splitIndex2);
                        remainder= remainder.Substring(splitIndex2 + 1);
                        if (item == "Perspective") return Perspective.GetReflectionInfoFromXmlParsePath(remainder);
                    }
                }
            }
            // Any path not matched above falls back to the base lookup with the original, unsplit
            // input.
            return MetadataObject.GetReflectionInfoFromXmlParsePath(input);
        }

        #endregion

        #region Dependency Analysis

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // This is always empty, so no property is listed as a potential parent of a Model.
            return new List<PropertyInfo> { };
        }

        /// <summary>
        /// Base references come first, then those of each child, following the collection order
        /// used throughout this class.
        /// </summary>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            var references = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            references.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            // Each child's result is appended whole, in child order. The combined list keeps
            // duplicate entries, since nothing here removes them.
            foreach (Role child in Roles)
            {
                references.AddRange(child.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach (DataSource child in DataSources)
            {
                references.AddRange(child.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach (Table child in Tables)
            {
                references.AddRange(child.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach (Relationship child in Relationships)
            {
                references.AddRange(child.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach (Culture child in Cultures)
            {
                references.AddRange(child.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach (Perspective child in Perspectives)
            {
                references.AddRange(child.GetAllItemsReferencedByDefinedSuccessors());
            }
            return references;
        }


        #endregion

        #region Structure Equals

        /// <summary>
        /// Null or a non-Model value gives false. A subclass instance is compared on the Model
        /// members only.
        /// </summary>
        public override bool StructureEquals(object value)
        {
            // The as-cast gives null for a non-Model, and the && short-circuits so the typed
            // overload is never called in that case.
            Model castValue = value as Model;
            return castValue != null && StructureEquals(castValue);
        }

        bool StructureEquals(Model value)
        {
            // The base is compared first, then each member in declaration order, stopping at the
            // first difference. Strings use ==, which is ordinal and case-sensitive, so "en-US"
            // and "en-us" differ.
            if (!base.StructureEquals(value))
            {
                return false;
            }
            // Members are compared in the same order in which they are declared and serialized.
            // The first mismatch returns false without examining the rest.
            if (DiscourageImplicitMeasures != value.DiscourageImplicitMeasures)
            {
                return false;
            }
            if(this.Culture != value.Culture)
            {
                return false;
            }
            // Counts are compared before any element is visited, so collections of different
            // lengths fail without a deep comparison.
            if (Roles.Count != value.Roles.Count)
            {
                return false;
            }
            // Elements are compared by position, so two models holding the same roles in a
            // different order are not structurally equal. The same holds for every collection
            // below.
            for(int i=0; i < Roles.Count; i++)                
            {            
                // Elements that are the same reference, including both null, match without a deep
                // comparison. A null element on this side with a non-null element on the other
                // side is a mismatch.
                if((object)Roles[i] != (object)value.Roles[i])
                {            
                    // The deep comparison is called on this side's element, so a null on the other
                    // side is handed to that element's StructureEquals as its argument.
                    if((object)Roles[i] == null || !Roles[i].StructureEquals(value.Roles[i]))
                    {            
                        return false;
                    }            
                }            
            }
            if (DataSources.Count != value.DataSources.Count)
            {
                return false;
            }
            for(int i=0; i < DataSources.Count; i++)                
            {            
                if((object)DataSources[i] != (object)value.DataSources[i])
                {            
                    if((object)DataSources[i] == null || !DataSources[i].StructureEquals(value.DataSources[i]))
                    {            
                        return false;
                    }            
                }            
            }
            if (Tables.Count != value.Tables.Count)
            {
                return false;
            }
            for(int i=0; i < Tables.Count; i++)                
            {            
                if((object)Tables[i] != (object)value.Tables[i])
                {            
                    if((object)Tables[i] == null || !Tables[i].StructureEquals(value.Tables[i]))
                    {            
                        return false;
                    }            
                }            
            }
            if (Relationships.Count != value.Relationships.Count)
            {
                return false;
            }
            for(int i=0; i < Relationships.Count; i++)                
            {            
                if((object)Relationships[i] != (object)value.Relationships[i])
                {            
                    if((object)Relationships[i] == null || !Relationships[i].StructureEquals(value.Relationships[i]))
                    {            
                        return false;
                    }            
                }            
            }
            // Collation compares with ==, so null and the empty string are different values here.
            if(Collation != value.Collation)
            {
                return false;
            }
            if (Cultures.Count != value.Cultures.Count)
            {
                return false;
            }
            for(int i=0; i < Cultures.Count; i++)                
            {            
                if((object)Cultures[i] != (object)value.Cultures[i])
                {            
                    if((object)Cultures[i] == null || !Cultures[i].StructureEquals(value.Cultures[i]))
                    {            
                        return false;
                    }            
                }            
            }
            // No default is taken into account here, so a model whose DefaultDataView was set to
            // null differs from a fresh one holding "full".
            if(DefaultDataView != value.DefaultDataView)
            {
                return false;
            }
            if(DefaultMode != value.DefaultMode)
            {
                return false;
            }
            if(Description != value.Description)
            {
                return false;
            }
            if(Name != value.Name)
            {
                return false;
            }
            if (Perspectives.Count != value.Perspectives.Count)
            {
                return false;
            }
            for(int i=0; i < Perspectives.Count; i++)                
            {            
                if((object)Perspectives[i] != (object)value.Perspectives[i])
                {            
                    if((object)Perspectives[i] == null || !Perspectives[i].StructureEquals(value.Perspectives[i]))
                    {            
                        return false;
                    }            
                }            
            }
            // StorageLocation is the last member checked. Reaching the final return means the base
            // and every listed member matched.
            if(StorageLocation != value.StorageLocation)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Default Instances

        

        /// <summary>
        /// These defaults must stay in line with InitializeAstNode and with the omission checks in
        /// the serializers.
        /// </summary>
        public static bool DiscourageImplicitMeasuresDefaultValue
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Null defaults also mean the setters treat a fresh model's null as unset, so assigning
        /// null again raises nothing.
        /// </summary>
        public static string CultureDefaultValue
        {
            get
            {
                return null;
            }
        }

        

        

        public static string CollationDefaultValue
        {
            get
            {
                return null;
            }
        }

        

        

        /// <summary>
        /// "full" matches both the value assigned in InitializeAstNode and the literal skipped by
        /// GetJson and GetBimlAttributeFragment.
        /// </summary>
        public static string DefaultDataViewDefaultValue
        {
            get
            {
                return "full";
            }
        }

        /// <summary>
        /// "import" matches the initial value and the literal both serializers compare against when
        /// deciding whether to omit DefaultMode.
        /// </summary>
        public static string DefaultModeDefaultValue
        {
            get
            {
                return "import";
            }
        }

        public static string DescriptionDefaultValue
        {
            get
            {
                return null;
            }
        }

        public static string NameDefaultValue
        {
            get
            {
                return null;
            }
        }

        

        

        public static string StorageLocationDefaultValue
        {
            get
            {
                return null;
            }
        }

        

        /// <summary>
        /// Only scalar properties are listed here. Collection names and unknown names fall through
        /// to the MetadataObject defaults.
        /// </summary>
        public static object GetDefaultValue(string propertyName)
        {
            // The switch is ordinal and case-sensitive. "defaultMode" is not matched here and is
            // passed to the MetadataObject lookup.
            switch (propertyName)
            {
                case "DiscourageImplicitMeasures": return DiscourageImplicitMeasuresDefaultValue;
                case "Culture": return CultureDefaultValue;
                case "Collation": return CollationDefaultValue;
                case "DefaultDataView": return DefaultDataViewDefaultValue;
                case "DefaultMode": return DefaultModeDefaultValue;
                case "Description": return DescriptionDefaultValue;
                case "Name": return NameDefaultValue;
                case "StorageLocation": return StorageLocationDefaultValue;
            }
            // Collection names such as "Roles" and unknown names get whatever the MetadataObject
            // lookup returns for them.
            return Ixvatro.Biml.SsasTabularEmitter.Model.MetadataObject.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// This is an unboxing cast. The wrong T throws InvalidCastException, and a value-type T
        /// with a null default throws NullReferenceException.
        /// </summary>
        public static T GetDefaultValue<T>(string propertyName)
        {
            return (T)GetDefaultValue(propertyName);
        }

        #endregion

        #region Biml Serialization

        /// <summary>
        /// The static form lets the type name be read without an instance. The FriendlyTypeName
        /// override below simply returns it.
        /// </summary>
        public static string FriendlyTypeNameStatic { get { return "Model"; } }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The element name is computed once and reused for the closing tag, so both tags agree
            // even when the name comes from the base.
            string schemaLocalName = GetSchemaLocalName();

            // For example, a model whose base writes no attributes, with no attributes of its own
            // set, no children and includeDefaultNamespace false, produces <Model /> followed by a
            // line break.
            builder.Append(indentCount, "<{0}", schemaLocalName);
            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                // The namespace is written after the attributes and only on this element. Children
                // are emitted with includeDefaultNamespace set to false, so it is declared once.
                builder.Append(@" xmlns=""http://schemas.ixvatro.com/biml.xsd""");
            }
            // This must agree with GetBimlChildFragment. When it returns false the element is
            // self-closed and no child fragment is written at all.
            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            // Child content is indented one level deeper than this element's own tags, which are
            // written at indentCount.
            GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
        }

        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            // Base attributes are written first, so they appear before DiscourageImplicitMeasures
            // and the other Model attributes on the tag.
            base.GetBimlAttributeFragment(builder);
            // The boolean is written only when true, and string attributes below only when
            // non-null. Values are XML-escaped.
            if (DiscourageImplicitMeasures)
            {
                // bool.ToString gives "True" or "False", which is lowercased to "true" or "false".
                // GetJson does the same to produce a JSON literal.
                builder.Append(" DiscourageImplicitMeasures=\"{0}\"", (DiscourageImplicitMeasures).ToString().ToLowerInvariant());
            }
            // Attributes are written in declaration order: Culture, then Collation,
            // DefaultDataView, DefaultMode, Description, Name and StorageLocation.
            if (this.Culture != null)
            {
                builder.Append(" Culture=\"{0}\"", UnencodedXml.EscapeXmlAttribute(this.Culture == null ? string.Empty : this.Culture.ToString()));
            }
            if (Collation != null)
            {
                builder.Append(" Collation=\"{0}\"", UnencodedXml.EscapeXmlAttribute(Collation == null ? string.Empty : Collation.ToString()));
            }
            // A null value differs from "full" too, so it is written as DefaultDataView="" by the
            // null guard below, while GetJson writes null for the same state.
            if (DefaultDataView != "full")
            {
                builder.Append(" DefaultDataView=\"{0}\"", UnencodedXml.EscapeXmlAttribute(DefaultDataView == null ? string.Empty : DefaultDataView.ToString()));
            }
            // GetJson has an includeDefaultValues switch, but this method has none, so the default
            // "import" is never written to Biml.
            if (DefaultMode != "import")
            {
                builder.Append(" DefaultMode=\"{0}\"", UnencodedXml.EscapeXmlAttribute(DefaultMode == null ? string.Empty : DefaultMode.ToString()));
            }
            if (Description != null)
            {
                builder.Append(" Description=\"{0}\"", UnencodedXml.EscapeXmlAttribute(Description == null ? string.Empty : Description.ToString()));
            }
            if (Name != null)
            {
                builder.Append(" Name=\"{0}\"", UnencodedXml.EscapeXmlAttribute(Name == null ? string.Empty : Name.ToString()));
            }
            if (StorageLocation != null)
            {
                builder.Append(" StorageLocation=\"{0}\"", UnencodedXml.EscapeXmlAttribute(StorageLocation == null ? string.Empty : StorageLocation.ToString()));
            }
        }
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // hadChildNodes starts from the base's answer and is only ever set to true below,
            // never back to false.
            bool hadChildNodes = base.GetBimlChildFragment(builder, indentCount);
            // When every collection is empty, the result is whatever the base fragment returned.
            if (Roles.Count > 0)
            {
                hadChildNodes = true;
                // Each non-empty collection gets a wrapper element named after the property, with
                // its children one indent level deeper than the wrapper.
                builder.AppendLine(indentCount, "<Roles>");
                foreach(Role child in Roles)
                {
                    child.GetBimlFragment(builder, indentCount+1, false);
                }
                builder.AppendLine(indentCount, "</Roles>");
            }
            if (DataSources.Count > 0)
            {
                hadChildNodes = true;
                builder.AppendLine(indentCount, "<DataSources>");
                foreach(DataSource child in DataSources)
                {
                    child.GetBimlFragment(builder, indentCount+1, false);
                }
                builder.AppendLine(indentCount, "</DataSources>");
            }
            if (Tables.Count > 0)
            {
                hadChildNodes = true;
                builder.AppendLine(indentCount, "<Tables>");
                foreach(Table child in Tables)
                {
                    child.GetBimlFragment(builder, indentCount+1, false);
                }
                builder.AppendLine(indentCount, "</Tables>");
            }
            if (Relationships.Count > 0)
            {
                hadChildNodes = true;
                builder.AppendLine(indentCount, "<Relationships>");
                foreach(Relationship child in Relationships)
                {
                    child.GetBimlFragment(builder, indentCount+1, false);
                }
                builder.AppendLine(indentCount, "</Relationships>");
            }
            if (Cultures.Count > 0)
            {
                hadChildNodes = true;
                builder.AppendLine(indentCount, "<Cultures>");
                foreach(Culture child in Cultures)
                {
                    child.GetBimlFragment(builder, indentCount+1, false);
                }
                builder.AppendLine(indentCount, "</Cultures>");
            }
            if (Perspectives.Count > 0)
            {
                hadChildNodes = true;
                builder.AppendLine(indentCount, "<Perspectives>");
                foreach(Perspective child in Perspectives)
                {
                    child.GetBimlFragment(builder, indentCount+1, false);
                }
                builder.AppendLine(indentCount, "</Perspectives>");
            }
            return hadChildNodes;
        }
        /// <summary>
        /// This must cover the same collections that GetBimlChildFragment writes.
        /// </summary>
        protected override bool HasAnyBimlChildNodes()
        {
            // The check short-circuits on the first non-empty collection, in the same order the
            // fragment writer uses, and asks the base last.
            return Roles.Count > 0 || DataSources.Count > 0 || Tables.Count > 0 || Relationships.Count > 0 || Cultures.Count > 0 || Perspectives.Count > 0 || base.HasAnyBimlChildNodes();
        }
        #endregion

    }
}
