/*
 * Models one data source entry of a tabular model as a tree node with seven scalar settings, and
 * turns those settings into property lookups, JSON, Biml XML attributes, structural comparison and
 * duplicates. Every setter goes through the same gate: it is ignored on a read-only node unless
 * the global override is on, and it counts the call, records whether the value really changed and
 * raises change notifications. The constructor puts initial values into ImpersonationMode and
 * Type, and these equal the static default values that the JSON and Biml writers compare against,
 * so a fresh node writes neither setting. Duplication first asks the symbol table to map this node
 * to a target and then copies the settings into it with DuplicateInto. Copying and merging are not
 * supported and throw.
 */
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Runtime;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Orm.Model;
using Ixvatro.Utility.Common;
using System.Reflection;
using Ixvatro.Utility.Linq;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.Online;
using Ixvatro.Flow.FlowFramework.Model.Frameworks;
namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
    public  class DataSource : NamedItem
    {
        /// <summary>
        /// The base constructor attaches the node to parentItem, and InitializeAstNode then sets
        /// the string settings that do not start as null.
        /// </summary>
        public  DataSource (IFrameworkItem parentItem) : base (parentItem)
        {
            // This runs before any setter can be called, so the initial ImpersonationMode and Type
            // do not count as explicit sets and raise no events.
            this.InitializeAstNode();
        }
        
     	 #region Property: Provider
        /// <summary>
        /// Backing value, returned as is by the getter; it stays null until something sets it.
        /// </summary>
        private string _provider;
        /// <summary>
        /// Becomes true only when a permitted set really changes the value, and nothing in this
        /// class sets it back to false.
        /// </summary>
        private bool _isProviderExplicitlySet;
        /// <summary>
        /// Counts every permitted set, even one that leaves the value unchanged: setting "X" twice
        /// gives a count of 2 but marks the value changed only once.
        /// </summary>
        private int _countSetProvider;
         
        [AstXNameBinding("Provider", PropertyRole.Unknown, SchemaType.Unknown, false)]
        public   string Provider {
            get {
                return _provider;
            }
            set {
                // A set on a read-only node is dropped without an exception unless the global
                // override flag is on, and then neither the count nor the value changes.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                	_countSetProvider++;
                    
                    // When the global event infrastructure is off, the value is stored without
                    // notifications, but the explicit flag still records a real change.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                    	if (_provider != value) _isProviderExplicitlySet = true;
                        _provider = value;
                    }
                    else
                    {
                    	// String == compares by value and is ordinal, so assigning an equal string
                    	// raises no event and leaves the explicit flag as it was.
                    	if (_provider != value)
	                    {
	                        // The old value is kept before the field is overwritten so the change
	                        // handler gets both the old and the new value.
	                        var oldValue = _provider;
	                        _provider = value;
	                        _isProviderExplicitlySet = true;
	                        
	                        this.VulcanOnPropertyChanged("Provider", oldValue, _provider);
	                        
	                        // The notification target is optional, so with none attached only the
	                        // node's own change handler runs.
	                        if (this.PropertyChangeNotificationTarget != null) {
	                        	this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Provider"));
	                        }
	                    }
                    }
                }
            }
        }
        #endregion
     	
     	#region Property: ConnectionString
        /// <summary>
        /// Backing value for ConnectionString, null until set; its setter follows the same gate,
        /// count and change rules as Provider.
        /// </summary>
        private string _connectionString;
        private bool _isConnectionStringExplicitlySet;
        private int _countSetConnectionString;
         
        [AstXNameBinding("ConnectionString", PropertyRole.Unknown, SchemaType.Unknown, false)]
        public   string ConnectionString {
            get {
                return _connectionString;
            }
            set {
                // The same read-only gate as the other setters: the call does nothing unless the
                // override is on or the node is writable.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                	_countSetConnectionString++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                    	if (_connectionString != value) _isConnectionStringExplicitlySet = true;
                        _connectionString = value;
                    }
                    else
                    {
                    	if (_connectionString != value)
	                    {
	                        var oldValue = _connectionString;
	                        _connectionString = value;
	                        _isConnectionStringExplicitlySet = true;
	                        
	                        this.VulcanOnPropertyChanged("ConnectionString", oldValue, _connectionString);
	                        
	                        if (this.PropertyChangeNotificationTarget != null) {
	                        	this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ConnectionString"));
	                        }
	                    }
                    }
                }
            }
        }
        #endregion
     	
     	#region Property: MaxConnections
        /// <summary>
        /// Backing value for MaxConnections; a long that starts at 0, which equals
        /// MaxConnectionsDefaultValue, so an untouched node writes no MaxConnections attribute or
        /// JSON field.
        /// </summary>
        private long _maxConnections;
        private bool _isMaxConnectionsExplicitlySet;
        private int _countSetMaxConnections;
         
        [AstXNameBinding("MaxConnections", PropertyRole.Unknown, SchemaType.Unknown, false)]
        public   long MaxConnections {
            get {
                return _maxConnections;
            }
            set {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                	_countSetMaxConnections++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                    	if (_maxConnections != value) _isMaxConnectionsExplicitlySet = true;
                        _maxConnections = value;
                    }
                    else
                    {
                    	// Compares the numbers themselves, so setting 0 on a fresh node neither
                    	// raises an event nor marks the value as set.
                    	if (_maxConnections != value)
	                    {
	                        var oldValue = _maxConnections;
	                        _maxConnections = value;
	                        _isMaxConnectionsExplicitlySet = true;
	                        
	                        this.VulcanOnPropertyChanged("MaxConnections", oldValue, _maxConnections);
	                        
	                        if (this.PropertyChangeNotificationTarget != null) {
	                        	this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("MaxConnections"));
	                        }
	                    }
                    }
                }
            }
        }
        #endregion
     	
     	#region Property: ImpersonationMode
        /// <summary>
        /// Starts as "default", put there by InitializeAstNode and not by this setter, so the
        /// explicit flag stays false until a different value is assigned.
        /// </summary>
        private string _impersonationMode;
        private bool _isImpersonationModeExplicitlySet;
        private int _countSetImpersonationMode;
         
        [AstXNameBinding("ImpersonationMode", PropertyRole.Unknown, SchemaType.Unknown, false)]
        public   string ImpersonationMode {
            get {
                return _impersonationMode;
            }
            set {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                	_countSetImpersonationMode++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                    	if (_impersonationMode != value) _isImpersonationModeExplicitlySet = true;
                        _impersonationMode = value;
                    }
                    else
                    {
                    	// Assigning "default" again to a fresh node changes nothing, so no event
                    	// is raised.
                    	if (_impersonationMode != value)
	                    {
	                        var oldValue = _impersonationMode;
	                        _impersonationMode = value;
	                        _isImpersonationModeExplicitlySet = true;
	                        
	                        this.VulcanOnPropertyChanged("ImpersonationMode", oldValue, _impersonationMode);
	                        
	                        if (this.PropertyChangeNotificationTarget != null) {
	                        	this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ImpersonationMode"));
	                        }
	                    }
                    }
                }
            }
        }
        #endregion
     	
     	#region Property: Account
        /// <summary>
        /// Backing value for Account, null until set.
        /// </summary>
        private string _account;
        private bool _isAccountExplicitlySet;
        private int _countSetAccount;
         
        [AstXNameBinding("Account", PropertyRole.Unknown, SchemaType.Unknown, false)]
        public   string Account {
            get {
                return _account;
            }
            set {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                	_countSetAccount++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                    	if (_account != value) _isAccountExplicitlySet = true;
                        _account = value;
                    }
                    else
                    {
                    	if (_account != value)
	                    {
	                        var oldValue = _account;
	                        _account = value;
	                        _isAccountExplicitlySet = true;
	                        
	                        this.VulcanOnPropertyChanged("Account", oldValue, _account);
	                        
	                        if (this.PropertyChangeNotificationTarget != null) {
	                        	this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Account"));
	                        }
	                    }
                    }
                }
            }
        }
        #endregion
     	
     	#region Property: Description
        /// <summary>
        /// Backing value for Description, null until set.
        /// </summary>
        private string _description;
        private bool _isDescriptionExplicitlySet;
        private int _countSetDescription;
         
        [AstXNameBinding("Description", PropertyRole.Unknown, SchemaType.Unknown, false)]
        public   string Description {
            get {
                return _description;
            }
            set {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                	_countSetDescription++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                    	if (_description != value) _isDescriptionExplicitlySet = true;
                        _description = value;
                    }
                    else
                    {
                    	if (_description != value)
	                    {
	                        var oldValue = _description;
	                        _description = value;
	                        _isDescriptionExplicitlySet = true;
	                        
	                        this.VulcanOnPropertyChanged("Description", oldValue, _description);
	                        
	                        if (this.PropertyChangeNotificationTarget != null) {
	                        	this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Description"));
	                        }
	                    }
                    }
                }
            }
        }
        #endregion
     	
     	#region Property: Type
        /// <summary>
        /// Starts as "provider", put there by InitializeAstNode and not by this setter; the writers
        /// compare it against TypeDefaultValue.
        /// </summary>
        private string _type;
        private bool _isTypeExplicitlySet;
        private int _countSetType;
         
        [AstXNameBinding("Type", PropertyRole.Unknown, SchemaType.Unknown, false)]
        public   string Type {
            get {
                return _type;
            }
            set {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                	_countSetType++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                    	if (_type != value) _isTypeExplicitlySet = true;
                        _type = value;
                    }
                    else
                    {
                    	// Assigning "provider" again raises no event and does not mark Type as
                    	// set.
                    	if (_type != value)
	                    {
	                        var oldValue = _type;
	                        _type = value;
	                        _isTypeExplicitlySet = true;
	                        
	                        this.VulcanOnPropertyChanged("Type", oldValue, _type);
	                        
	                        if (this.PropertyChangeNotificationTarget != null) {
	                        	this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Type"));
	                        }
	                    }
                    }
                }
            }
        }
        #endregion

        #region Generic Get/Set/Copy overrides        
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Names match exactly and are case sensitive, so "provider" falls through to the base
            // lookup. MaxConnections comes back as a boxed long.
            if(propertyName == "Provider")
                return this.Provider;
            if(propertyName == "ConnectionString")
                return this.ConnectionString;
            if(propertyName == "MaxConnections")
                return this.MaxConnections;
            if(propertyName == "ImpersonationMode")
                return this.ImpersonationMode;
            if(propertyName == "Account")
                return this.Account;
            if(propertyName == "Description")
                return this.Description;
            if(propertyName == "Type")
                return this.Type;
            // Names not listed here, for example inherited ones such as the node name, are looked
            // up by the base class.
            return base.GetPropertyValue(propertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Always throws, so callers that need a copy must use Duplicate, which goes through
            // DuplicateInto instead.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Always throws, just like CopyFrom; this node type has no merge path.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        #endregion

        #region DataSource AST methods
        #region Constructors
        /// <summary>
        /// Writes the backing fields directly, not through the setters, so no read-only check,
        /// count, explicit flag or event is involved. The two strings must equal
        /// ImpersonationModeDefaultValue and TypeDefaultValue, or a fresh node would write them
        /// into its JSON and Biml output.
        /// </summary>
        private void InitializeAstNode()
        {
                        //Initialize property data with a customized language initial value
                         this._impersonationMode = "default";
             this._type = "provider";
            
        }
        
        #endregion

	        /// <summary>
	        /// The element name depends on where the node sits, read from its XML mapping.
	        /// </summary>
	        public override string GetSchemaLocalName()
	        {
	        	// Under a DataSources collection the element is named "DataSource"; anywhere else
	        	// the base class picks the name.
	        	if (this.XmlMapping.PropertyName == "DataSources")
	        		return "DataSource";
				return base.GetSchemaLocalName();
	        }
        
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // Name binding inside this node searches only its own scope boundary.
            return new List<IScopeBoundary> { this.ScopeBoundary };
        }
        
        /// <summary>
        /// Keeps the same parent as the source and starts a new mapping by way of the overloads
        /// below.
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            return this.Duplicate(this.ParentItem);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Uses the current parent but the caller's mapping, so items already duplicated in the
            // same pass can be matched up again.
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            // A new empty mapping means nothing from an earlier duplication pass is reused.
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The symbol table call must leave an entry for this node in duplicateMapping, or the
            // dictionary lookups on the next lines throw KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // The mapped target is filled from this node, and that same mapped object is what the
            // method returns.
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        /// <summary>
        /// Utility method used to populate duplicates of <see cref="DataSource"/> nodes.
        /// </summary>
        /// <param name="targetItem">The target <see cref="IFrameworkItem"/> being populated. Must be non-null.</param>
        /// <param name="duplicateMapping">A dictionary used to link duplicated items back to their source items.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Inherited state is copied first, so the base class has already worked on the target
            // before the type check below runs.
            base.DuplicateInto(targetItem, duplicateMapping);
            

            
            // A null target, or any target that is not a DataSource or a subclass of it, is
            // rejected with an ArgumentException.
            if (targetItem == null || !typeof(DataSource).IsAssignableFrom(targetItem.GetType()))
                throw new ArgumentException("Provided target node is not of the correct type.");

            var derivedItem = (DataSource)targetItem;
            
            // These copies go through the target's public setters, so the target's read-only gate
            // applies and events fire only for values that differ. For example, a husk already
            // holds Type "provider", so copying "provider" raises nothing and leaves Type not
            // explicitly set.
            derivedItem.Provider = this.Provider;
            derivedItem.ConnectionString = this.ConnectionString;
            derivedItem.MaxConnections = this.MaxConnections;
            derivedItem.ImpersonationMode = this.ImpersonationMode;
            derivedItem.Account = this.Account;
            derivedItem.Description = this.Description;
            derivedItem.Type = this.Type;
        }

        #region AstNode Duplication Hooks
        /// <summary>
        /// Utility method used to create shell copies duplicates of <see cref="DataSource"/> nodes.
        /// This is a rudimentary node and will not include child nodes, nor will copy node properties.
        /// </summary>
        /// <param name="parentItem">The target <see cref="IFrameworkItem"/> being populated.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Builds an empty node that has only the constructor's initial values plus the
            // source's XML property and element names, so GetSchemaLocalName picks the same
            // element name for the copy.
            return new DataSource(parentItem){ XmlMapping = {PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName}};
        }
        #endregion
        #region Serialization methods
        #region JSON
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, Dictionary<String, String> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // The base writes the inherited fields and may turn includeLeadingComma on. Because it
            // is passed by ref, each field below adds a comma only when something came before it
            // and then turns the flag on for the caller.
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            
            // Null strings are left out unless includeNullValues is set. A Provider of "P" gives
            // "Provider": "P", or "provider": "P" with camelCaseNames.
            if (this.Provider != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "provider" : "Provider", (this.Provider == null ? "null" : "\"" + this.Provider.ToString().JsonEscape() + "\""));
                includeLeadingComma = true;
            }
            if (this.ConnectionString != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "connectionString" : "ConnectionString", (this.ConnectionString == null ? "null" : "\"" + this.ConnectionString.ToString().JsonEscape() + "\""));
                includeLeadingComma = true;
            }
            // MaxConnections is left out when it is 0 unless includeDefaultValues is set. It is
            // written as a bare number in invariant culture, so 25 gives "MaxConnections": 25.
            if (this.MaxConnections != DataSource.MaxConnectionsDefaultValue || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "maxConnections" : "MaxConnections", this.MaxConnections.ToString(CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }
            // The test is against the default "default", not against null. A null
            // ImpersonationMode differs from the default, so it is written as null even when
            // includeNullValues is false.
            if (this.ImpersonationMode != DataSource.ImpersonationModeDefaultValue || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "impersonationMode" : "ImpersonationMode", (this.ImpersonationMode == null ? "null" : "\"" + this.ImpersonationMode.ToString().JsonEscape() + "\""));
                includeLeadingComma = true;
            }
            if (this.Account != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "account" : "Account", (this.Account == null ? "null" : "\"" + this.Account.ToString().JsonEscape() + "\""));
                includeLeadingComma = true;
            }
            if (this.Description != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "description" : "Description", (this.Description == null ? "null" : "\"" + this.Description.ToString().JsonEscape() + "\""));
                includeLeadingComma = true;
            }
            // Type behaves like ImpersonationMode: it is left out when equal to "provider" and
            // written as JSON null when null.
            if (this.Type != DataSource.TypeDefaultValue || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "type" : "Type", (this.Type == null ? "null" : "\"" + this.Type.ToString().JsonEscape() + "\""));
                includeLeadingComma = true;
            }
        }

        #endregion

        #region XmlParsePath reflection overloads

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only single-segment paths are resolved here; a path that contains "/" or an unknown
            // name is passed to NamedItem.
            if (input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                // Each matched name returns the public property of the same name, read through
                // reflection.
                if (input == "Provider")
                    return typeof(DataSource).GetProperty("Provider"); 
                 if (input == "ConnectionString")
                    return typeof(DataSource).GetProperty("ConnectionString"); 
                 if (input == "MaxConnections")
                    return typeof(DataSource).GetProperty("MaxConnections"); 
                 if (input == "ImpersonationMode")
                    return typeof(DataSource).GetProperty("ImpersonationMode"); 
                 if (input == "Account")
                    return typeof(DataSource).GetProperty("Account"); 
                 if (input == "Description")
                    return typeof(DataSource).GetProperty("Description"); 
                 if (input == "Type")
                    return typeof(DataSource).GetProperty("Type"); 
                
            }
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // The only parent property listed is the DataSources property of Model.
            return new List<PropertyInfo> { typeof(Model).GetProperty("DataSources") };
        }
        
        public override bool StructureEquals(object value)
        {
            // A null value or an object of another type gives false without calling the typed
            // overload.
            var valueReference = value as DataSource;
            return valueReference != null && this.StructureEquals((DataSource)valueReference);
        }

        bool StructureEquals(DataSource value)
        {
            // Inherited structure is compared first, and the first difference found ends the check
            // with false.
            if (!base.StructureEquals(value))
                return false;
            
            // Strings are compared by value with ordinal ==, so settings that differ only in
            // letter case make the nodes unequal.
            if (this.Provider != value.Provider)
                return false;
            if (this.ConnectionString != value.ConnectionString)
                return false;
            if (this.MaxConnections != value.MaxConnections)
                return false;
            if (this.ImpersonationMode != value.ImpersonationMode)
                return false;
            if (this.Account != value.Account)
                return false;
            if (this.Description != value.Description)
                return false;
            if (this.Type != value.Type)
                return false;
            
            return true;
        }
        #endregion
        #endregion
        #endregion

        #region DataSource Friendly Type-name

        public static string FriendlyTypeNameStatic
        {
            // A fixed display name that does not depend on the instance.
            get { return "DataSource"; }
        }
        
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                // The instance property returns the static name, so both always agree.
                return FriendlyTypeNameStatic;
            }
        }
        #endregion

        #region DataSource Default Values

        /// <summary>
        /// ProviderDefaultValue and the default properties after it are what the JSON and Biml
        /// writers compare against to decide whether to leave a value out.
        /// </summary>
        public static string ProviderDefaultValue { get { return null; } }
        public static string ConnectionStringDefaultValue { get { return null; } }
        public static long MaxConnectionsDefaultValue { get { return 0; } }
        /// <summary>
        /// This must stay equal to the value InitializeAstNode puts into ImpersonationMode, or
        /// fresh nodes would start writing the attribute.
        /// </summary>
        public static string ImpersonationModeDefaultValue { get { return "default"; } }
        public static string AccountDefaultValue { get { return null; } }
        public static string DescriptionDefaultValue { get { return null; } }
        /// <summary>
        /// This must stay equal to the value InitializeAstNode puts into Type, for the same reason.
        /// </summary>
        public static string TypeDefaultValue { get { return "provider"; } }
        
        public static object GetDefaultValue(string propertyName)
        {
            // The lookup is exact and case sensitive; unknown names go to NamedItem's defaults.
            if (propertyName == "Provider")
                return DataSource.ProviderDefaultValue;
            if (propertyName == "ConnectionString")
                return DataSource.ConnectionStringDefaultValue;
            if (propertyName == "MaxConnections")
                return DataSource.MaxConnectionsDefaultValue;
            if (propertyName == "ImpersonationMode")
                return DataSource.ImpersonationModeDefaultValue;
            if (propertyName == "Account")
                return DataSource.AccountDefaultValue;
            if (propertyName == "Description")
                return DataSource.DescriptionDefaultValue;
            if (propertyName == "Type")
                return DataSource.TypeDefaultValue;
            return NamedItem.GetDefaultValue(propertyName);
        }
        
        public static T GetDefaultValue<T>(string propertyName)
        {
            // A plain cast of the boxed result: GetDefaultValue<long>("MaxConnections") gives 0,
            // but GetDefaultValue<int>("MaxConnections") throws InvalidCastException because a
            // boxed long cannot be unboxed as int.
            return (T)DataSource.GetDefaultValue(propertyName);
        }
        #endregion

        #region DataSource BimlParser support

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The element name is worked out once and used again for the closing tag.
            var elementName = this.GetSchemaLocalName();
            // The opening tag is indented by indentCount and left open so the attributes can be
            // added to it.
            builder.Append(indentCount, "<{0}", elementName);
            this.GetBimlAttributeFragment(builder);
            
            // The default namespace attribute is written only when the caller asks for it.
            if (includeDefaultNamespace)
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            
            // With no child nodes the element closes itself, so no separate end tag is written.
            if (!this.HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
            }
            else
            {
                builder.AppendLine(">");
                // Child elements are indented one level deeper than this element.
                this.GetBimlChildFragment(builder, indentCount + 1);
                builder.AppendLine(indentCount, "</{0}>", elementName);
            }
        }

        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            // Inherited attributes come first, followed by this node's settings in a fixed order.
            base.GetBimlAttributeFragment(builder);
            
            // Null strings are left out, and values that are written are XML-escaped for use
            // inside double quotes.
            if (this.Provider != null)
                builder.Append(" Provider=\"{0}\"", Provider == null ? string.Empty : UnencodedXml.EscapeXmlAttribute(Provider.ToString()));
            if (this.ConnectionString != null)
                builder.Append(" ConnectionString=\"{0}\"", ConnectionString == null ? string.Empty : UnencodedXml.EscapeXmlAttribute(ConnectionString.ToString()));
            // MaxConnections is written only when it is not 0, in invariant culture, so 1000 gives
            // MaxConnections="1000" with no group separators.
            if (this.MaxConnections != DataSource.MaxConnectionsDefaultValue)
                builder.Append(" MaxConnections=\"{0}\"", UnencodedXml.EscapeXmlAttribute(this.MaxConnections.ToString(CultureInfo.InvariantCulture)));
            // ImpersonationMode is written whenever it is not "default". A null value passes this
            // test and comes out as ImpersonationMode="", which is unlike the JSON output, where
            // it is written as null.
            if (this.ImpersonationMode != DataSource.ImpersonationModeDefaultValue)
                builder.Append(" ImpersonationMode=\"{0}\"", ImpersonationMode == null ? string.Empty : UnencodedXml.EscapeXmlAttribute(ImpersonationMode.ToString()));
            if (this.Account != null)
                builder.Append(" Account=\"{0}\"", Account == null ? string.Empty : UnencodedXml.EscapeXmlAttribute(Account.ToString()));
            if (this.Description != null)
                builder.Append(" Description=\"{0}\"", Description == null ? string.Empty : UnencodedXml.EscapeXmlAttribute(Description.ToString()));
            // Type follows the same rule against "provider", so a null Type is written as Type="".
            if (this.Type != DataSource.TypeDefaultValue)
                builder.Append(" Type=\"{0}\"", Type == null ? string.Empty : UnencodedXml.EscapeXmlAttribute(Type.ToString()));
        }
        #endregion
    }
}
